#!/usr/bin/env bash
# Builds the solution and runs every test under Mono inside Xvfb, with the web stand-in as proxy.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MeteoSyn.slnx -nologo -v q
port=${GEOSERVER_PORT:-8766}
python3 stubs/web/geoserver.py "$port" 2>/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
cd tests/bin/Debug/net48
MONO_IOMAP=all http_proxy="http://127.0.0.1:$port" xvfb-run -a mono xunit.console.exe tests.dll -noshadow | tee runner.log
awk '/Total:/ { gsub(",", ""); print $3 - $5 - $7 - $9 " passed, " $5 + $7 " failed, " $9 " skipped" }' runner.log
