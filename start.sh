#!/usr/bin/env bash
# Starts TaltaDex the way a user does, on this machine's stand-ins: MariaDB, the school-site
# stand-in (port $SITE_PORT, default 8590), then the program with stubs/bin first on PATH, from
# the folder of TaltaDex.exe. Arguments are passed to TaltaDex (-hidesplash, -startbuffet, ...).
# The site stand-in is stopped when TaltaDex exits.
set -eu
cd "$(dirname "$0")"
bash .ci/mariadb
export PATH="$PWD/stubs/bin:$PATH" MONO_IOMAP=all
mono stubs/out/Stubs.exe site "${SITE_PORT:-8590}" &
site=$!
trap 'kill $site 2>/dev/null || true' EXIT
cd 002_TaltaDex/bin
mono TaltaDex.exe "$@"
