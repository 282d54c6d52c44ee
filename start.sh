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
# Run by a copy of the Mono runtime named TaltaDex.exe, every copy of the program is listed as
# TaltaDex, so a second copy finds the first and hands its switches on (Program.Main).
mkdir -p mono && cp -u "$(readlink -f "$(command -v mono)")" mono/TaltaDex.exe
mono/TaltaDex.exe TaltaDex.exe "$@"
