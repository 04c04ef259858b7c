#!/bin/bash
# Starts the program against the device stand-in: a socat pty pair whose program end is
# /dev/ttyUSB0, the stand-in (DeviceStandIn, options passed on) on the other end, and the program
# with the pty shim preloaded. Everything it starts ends when the program closes.
set -e
cd "$(dirname "$0")/.."
./build.sh >/dev/null
PORT=${PORT:-/dev/ttyUSB0}
DEVICE_END=$(mktemp -u /tmp/sms-device.XXXXXX)
socat pty,raw,echo=0,link="$PORT" pty,raw,echo=0,link="$DEVICE_END" &
pids=$!
trap 'kill $pids 2>/dev/null; rm -f "$DEVICE_END"' EXIT
while [ ! -e "$PORT" ] || [ ! -e "$DEVICE_END" ]; do sleep 0.1; done
mono stubs/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe --port "$DEVICE_END" "$@" &
pids="$pids $!"
LD_PRELOAD="$PWD/stubs/ptyshim.so" mono src/bin/Debug/net48/SMS_Utility.exe
