#!/usr/bin/env bash
# Installs what RalveNex needs on Debian (as root) when it is missing, and builds the program,
# the stand-ins of stubs/ and the tests.
set -e
cd "$(dirname "$0")"
packages="mono-devel libmono-system-windows-forms4.0-cil xvfb xauth socat gcc python3 openssl"
dpkg -s $packages >/dev/null 2>&1 || { apt-get update && apt-get install -y $packages; }
gcc -shared -fPIC -o stubs/hka-printer/libptyfix.so stubs/hka-printer/ptyfix.c -ldl
# the NorviRa host name that Form1 names, pointed at the stand-in on this machine
grep -q "wsocket.fiscal-bridge.example" /etc/hosts || echo "127.0.0.1 wsocket.fiscal-bridge.example" >> /etc/hosts
# its certificate for wss, made once on this machine and trusted by it and, through update-ca-certificates, by Mono
cert=/usr/local/share/ca-certificates/norvira-stand-in.crt
[ -f $cert ] || { openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=wsocket.fiscal-bridge.example \
    -addext subjectAltName=DNS:wsocket.fiscal-bridge.example -keyout /etc/ssl/private/norvira-stand-in.key -out $cert &&
    update-ca-certificates; }
dotnet build stubs/norvira-server
dotnet build tests/RalveNex.Tests
