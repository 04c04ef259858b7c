#!/bin/bash
# Installs what is missing (Debian packages), then builds the program, the device stand-in and the pty shim.
set -e
cd "$(dirname "$0")"
need=""
command -v mono >/dev/null || need="$need mono-complete"
command -v xvfb-run >/dev/null || need="$need xvfb"
command -v xauth >/dev/null || need="$need xauth"
command -v socat >/dev/null || need="$need socat"
command -v gcc >/dev/null || need="$need gcc"
if [ -n "$need" ]; then
    apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
dotnet build -nologo -v q src/SMS_Utility.csproj
dotnet build -nologo -v q stubs/DeviceStandIn/DeviceStandIn.csproj
gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl
