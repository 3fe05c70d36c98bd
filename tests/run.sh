#!/usr/bin/env bash
# Builds everything, runs the xunit tests under Mono (inside xvfb-run where there is no display)
# and ends with the line "N passed, N failed". Exits non-zero when a test fails or none ran.
set -e
cd "$(dirname "$0")/.."
dotnet build FusionGC.sln -c Release -nologo -v q
export MONO_IOMAP=all
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48" -name xunit.console.exe | head -n 1)
result=tests/TestResults.xml
rm -f "$result"
launch=()
[ -z "$DISPLAY" ] && launch=(xvfb-run -a)
set +e
"${launch[@]}" mono "$runner" tests/FusionGC.Tests/bin/Release/net48/FusionGC.Tests.dll -noshadow -parallel none -xml "$result" "$@"
set -e
[ -f "$result" ] || { echo "0 passed, 0 failed"; exit 1; }
passed=$(grep -o 'passed="[0-9]*"' "$result" | head -n 1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' "$result" | head -n 1 | grep -o '[0-9]*')
echo "$passed passed, $failed failed"
[ "$failed" = 0 ] && [ "$passed" -gt 0 ]
