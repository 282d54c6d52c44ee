#!/usr/bin/env bash
# Starts TaltaDex the way a user does, on this machine's stand-ins: MariaDB, then the program with
# stubs/bin first on PATH. Arguments are passed to TaltaDex (-hidesplash, -startbuffet, ...).
set -eu
cd "$(dirname "$0")"
bash .ci/mariadb
export PATH="$PWD/stubs/bin:$PATH" MONO_IOMAP=all
exec mono 002_TaltaDex/bin/TaltaDex.exe "$@"
