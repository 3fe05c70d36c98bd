#!/usr/bin/env bash
# Starts the program the way its users meet it: builds if needed, starts the instrument stand-in on
# 127.0.0.1:80 in the background, runs the example host (stand-in for the chromatography data system)
# and stops the stand-in at the end. Arguments go to the example host, e.g. --window [shot.png].
set -e
cd "$(dirname "$0")"
out=stubs/ExampleHost/bin/Release/net48
[ -f "$out/ExampleHost.exe" ] || dotnet build FusionGC.sln -c Release -nologo -v q
export MONO_IOMAP=all
mono stubs/Instrument/bin/Release/net48/InstrumentStandIn.exe < /dev/null > /tmp/instrument-stand-in.log 2>&1 &
instrument=$!
trap 'kill $instrument 2>/dev/null' EXIT
sleep 1
launch=()
[ -z "$DISPLAY" ] && launch=(xvfb-run -a)
"${launch[@]}" mono "$out/ExampleHost.exe" 127.0.0.1 "$@"
