#!/bin/bash
# Builds and runs every test (as root): starts Firebird as fbserver and, with no display, Xvfb;
# the tests create their own database from db/.
set -euo pipefail
cd "$(dirname "$0")"
db/firebird.sh
. ./xvfb.sh
export MONO_IOMAP=all
dotnet test Grain.sln
