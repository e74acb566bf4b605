#!/usr/bin/env bash
# Builds the page and serves it at http://127.0.0.1:8080/ until stopped: nginx in front of fastcgi-mono-server4.
set -e
cd "$(dirname "$0")"
dotnet build src/Ex.01.csproj
mkdir -p run/tmp
trap 'kill $pids 2>/dev/null' EXIT
trap 'exit 143' INT TERM
# Mono keeps the pages it compiles under TMPDIR, and its registry (keys of view state) under HOME.
HOME="$PWD/run" TMPDIR="$PWD/run/tmp" fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:9000 & pids=$!
nginx -p "$PWD/" -c nginx.conf & pids="$pids $!"
wait -n
