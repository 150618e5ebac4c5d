#!/usr/bin/env bash
# Starts RalveNex with its stand-ins: the NorviRa server on 127.0.0.1:8010 and the HKA printer
# on /dev/ttyUSB0, which prints to hka-paper.txt. Needs a display (DISPLAY), or run it under xvfb-run.
set -e
cd "$(dirname "$0")"
bash setup.sh
dotnet stubs/norvira-server/bin/Debug/net10.0/norvira-server.dll > norvira-server.log 2>&1 &
server=$!
socat pty,link=/dev/ttyUSB0,raw,echo=0 \
    SYSTEM:"exec 3</dev/ttyUSB0; exec python3 stubs/hka-printer/hka_printer.py --paper hka-paper.txt" &
trap "kill $server $!" EXIT
LD_PRELOAD=$PWD/stubs/hka-printer/libptyfix.so mono src/bin/Debug/net48/RalveNex.exe
