#!/bin/bash
# Starts the program as a user would (run as root): builds it when needed, starts Firebird as
# fbserver, creates the local database beside the program when it is missing, starts Xvfb when
# there is no display, and runs GZCT-1.exe under Mono.
set -euo pipefail
cd "$(dirname "$0")"
OUT=$PWD/src/bin/Debug/net48
dotnet build -v q -nologo src/Grain.csproj >/dev/null
db/firebird.sh
if [ ! -f "$OUT/Data/DBGRAIN.FDB" ]; then
  db/create-db.sh "$OUT/Data/DBGRAIN.FDB"
fi
# The program names the database <exe dir>\Data\DBGRAIN.FDB; Firebird takes that name literally.
ln -sfn "$OUT/Data/DBGRAIN.FDB" "$(dirname "$OUT")/net48\\Data\\DBGRAIN.FDB"
. ./xvfb.sh
cd "$OUT"
MONO_IOMAP=all exec mono GZCT-1.exe
