#!/usr/bin/env bash
# Zgradi resitev in pozene teste pod Mono; na koncu izpise "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build LoPolis.sln -c Debug -nologo -v q || exit 1
# vsak zagon testov z novo bazo (stand-in ob zagonu nalozi shemo in seme)
bash stubs/stop-server.sh >/dev/null 2>&1
bash stubs/start-server.sh || exit 1
export MONO_IOMAP=all
# upravitelj oken na zaslonu testov, da se okno res pomanjsa (ce ze tece drug, se openbox sam konca)
openbox >/dev/null 2>&1 &
sleep 1
out=tests/LoPolis.Tests/bin/Debug/net48
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
cp -u "$(dirname "$runner")"/xunit.* "$out"/
mono "$out/xunit.console.exe" "$out/LoPolis.Tests.exe" -noshadow -xml "$out/tests.xml" "$@"
rc=$?
python3 - "$out/tests.xml" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $rc
