#!/bin/bash
# Starts the stand-in server on 127.0.0.1:5080 and the program (under xvfb-run when there is no
# DISPLAY); the server stops when the program ends.
cd "$(dirname "$0")"
dotnet build GarraNo.slnx -nologo -v q || exit 1
export MONO_IOMAP=all
mono stubs/WebApi/bin/Debug/net48/WebApi.exe http://127.0.0.1:5080/ &
SERVIDOR=$!
trap 'kill $SERVIDOR' EXIT
sleep 2
if [ -n "$DISPLAY" ]; then mono src/bin/Debug/net48/GarraNo.exe; else xvfb-run -a mono src/bin/Debug/net48/GarraNo.exe; fi
