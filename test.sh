#!/bin/bash
# Builds everything (installing what is missing) and runs the xunit tests under mono and Xvfb.
set -e
cd "$(dirname "$0")"
./build.sh >/dev/null
dotnet build -nologo -v q tests/SMS_Utility.Tests/SMS_Utility.Tests.csproj >/dev/null
runner=${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
set +e
LD_PRELOAD="$PWD/stubs/ptyshim.so" xvfb-run -a -s "-screen 0 1280x1024x24" \
    mono "$runner" tests/SMS_Utility.Tests/bin/Debug/net48/SMS_Utility.Tests.dll -noshadow -parallel none "$@" | tee /tmp/sms-tests.log
rc=${PIPESTATUS[0]}
sed -n 's/.*Total: \([0-9]*\), Errors: [0-9]*, Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3/p' /tmp/sms-tests.log | tail -1 |
    while read total failed skipped; do echo "$((total - failed - skipped)) passed, $failed failed, $skipped skipped"; done
exit $rc
