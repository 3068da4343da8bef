#!/usr/bin/env bash
# Starts the program as an installation would have it here: the shared folder that holds
# ves_config.ini and the database copy (Mono's CommonApplicationData is /usr/share), the web
# stand-in as http_proxy, the Explorer stand-in on PATH, backslash paths mapped. Extra words are
# passed on to the program (toggles such as interpolation, newmap, import, wbvpath, noexit).
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
exe="$here/001_QuareTixMeteoSynModul/bin/Debug/net48/QuareTix.MeteoSynModul.exe"
[ -f "$exe" ] || dotnet build "$here/MeteoSyn.slnx" -nologo -v q
shared="/usr/share/Gardazo DalreRel"
mkdir -p "$shared/MeteoSynModul" "$shared/MeteoSyn"
# as an installer would: the WBV folder in [MeteoSyn] of ves_config.ini, when the key is missing
ini="$shared/ves_config.ini"
touch "$ini"
awk -v line="WBV=$shared/MeteoSyn" '
  /^\[/ { if (sec && !has) { print line; has = 1 } sec = tolower($0) ~ /^\[meteosyn\]/; seen = seen || sec }
  sec && tolower($0) ~ /^wbv=/ { has = 1 }
  { print }
  END { if (!seen) print "[MeteoSyn]"; if (!has) print line }' "$ini" > "$ini.new"
mv "$ini.new" "$ini"
port=${GEOSERVER_PORT:-8765}
python3 "$here/stubs/web/geoserver.py" "$port" 2>/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export MONO_IOMAP=all http_proxy="http://127.0.0.1:$port" PATH="$here/stubs/explorer:$PATH"
if [ -n "${DISPLAY:-}" ]; then
  mono "$exe" "$@"
else
  xvfb-run -a mono "$exe" "$@"
fi
