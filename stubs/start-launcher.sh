#!/usr/bin/env bash
# Zazene vse, kar zaganjalnik potrebuje iz stubs/ (PostgreSQL, shemo in seme, nadomestni streznik,
# vrstico v /etc/hosts), nato zaganjalnik LoPolis_1.exe; brez zaslona (DISPLAY) pod Xvfb :99.
# Argumenti gredo zaganjalniku (npr. uporabnik geslo UporabID x). Kot root.
set -eu
top="$(cd "$(dirname "$0")/.." && pwd)"
exe="$top/002_LoPolisLoPolisMain/src/bin/Debug/net48/LoPolis_1.exe"
[ -f "$exe" ] || dotnet build "$top/LoPolis.sln" -c Debug -nologo -v q
bash "$top/stubs/start-server.sh"
if [ -z "${DISPLAY:-}" ]; then
    pgrep -x Xvfb >/dev/null || { Xvfb :99 -screen 0 1280x1024x24 >/tmp/xvfb.log 2>&1 & sleep 1; }
    export DISPLAY=:99
fi
MONO_IOMAP=all exec mono "$exe" "$@"
