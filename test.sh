#!/usr/bin/env bash
# Builds the solution and runs every test under Mono inside Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build MeteoSyn.slnx -nologo -v q
cd tests/bin/Debug/net48
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe tests.dll -noshadow | tee runner.log
awk '/Total:/ { gsub(",", ""); print $3 - $5 - $7 - $9 " passed, " $5 + $7 " failed, " $9 " skipped" }' runner.log
