#!/bin/bash
# Builds everything and runs the tests under mono (needs an X display: DISPLAY, or xvfb-run).
set -e
cd "$(dirname "$0")"
dotnet build GarraNo.slnx -nologo -v q
export MONO_IOMAP=all
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/GarraNo.Tests/bin/Debug/net48/GarraNo.Tests.dll -parallel none
