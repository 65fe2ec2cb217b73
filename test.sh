#!/bin/bash
# Builds everything and runs the tests under mono (needs an X display: DISPLAY, or xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build GarraNo.slnx -nologo -v q
export MONO_IOMAP=all
set +e
log=$(mktemp)
timeout 1800 mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/GarraNo.Tests/bin/Debug/net48/GarraNo.Tests.dll -parallel none -noappdomain | tee "$log"
resultado=${PIPESTATUS[0]}
# The closing line that CI reads: "N passed, N failed".
grep -oE "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" "$log" | tail -1 | \
  awk -F'[:,] *' '{ printf "%d passed, %d failed, %d skipped\n", $2-$4-$6-$8, $4+$6, $8 }'
rm -f "$log"
exit $resultado
