#!/usr/bin/env bash
# Runs the xunit tests from the test output folder (Application.StartupPath is the runner's folder), in
# the runner's own domain (its BaseDirectory ends with a slash, as a program's does), with the server and
# media-server stand-ins they need, and ends with a line "N passed, N failed".
set -u
here=$(cd "$(dirname "$0")" && pwd)
export MONO_IOMAP=all http_proxy=http://127.0.0.1:18080 no_proxy=127.0.0.1,localhost
export MEDIA_STREAMS="$here/bin/streams"
# Each background job gets a process group of its own, so that the end kills this run's processes only.
set -m
mono "$here/../stubs/LiveServer/bin/Debug/LiveServer.exe" --port 18080 > "$here/bin/liveserver.log" 2>&1 &
server=$!
bash "$here/../stubs/ffmpeg/media-server.sh" "$MEDIA_STREAMS" > "$here/bin/media-server.log" 2>&1 &
media=$!
# A push a failed test left running is an orphan ffmpeg by now, still in the tests' group.
trap 'kill -- -$server -$media ${tests:+-$tests} 2>/dev/null' EXIT
sleep 2
cd "$here/bin/Debug" || exit 1
(mono xunit.console.exe CYTAVIO.Tests.dll -noshadow -noappdomain "$@" 2>&1 | tee test-output.log) &
tests=$!
wait $tests
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' test-output.log | tail -1)
if [ -z "$summary" ]; then echo "0 passed, 1 failed"; exit 1; fi
read -r total errors failed skipped < <(echo "$summary" | tr -cd '0-9 ,' | tr ',' ' ')
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed"
[ "$((failed + errors))" -eq 0 ]
