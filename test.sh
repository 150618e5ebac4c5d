#!/usr/bin/env bash
# Installs what is missing, builds, starts the NorviRa stand-in and runs the tests under Xvfb.
# The tests start the printer stand-in themselves, on /dev/ttyUSB90 and /dev/ttyUSB91.
set -e
cd "$(dirname "$0")"
bash setup.sh
dotnet stubs/norvira-server/bin/Debug/net10.0/norvira-server.dll > norvira-server.log 2>&1 &
trap "kill $! 2>/dev/null || true" EXIT
LD_PRELOAD=$PWD/stubs/hka-printer/libptyfix.so xvfb-run -a dotnet test tests/RalveNex.Tests --no-build
