#!/usr/bin/env bash
# Stand-in for the media (RTMP) server the broadcasts push to: Debian's ffmpeg listening on
# 127.0.0.1:1935, app "videochat", in a loop; each stream it receives is kept as a file in the folder
# given as the first argument (default /tmp/cytavio-streams).
out=${1:-/tmp/cytavio-streams}
mkdir -p "$out"
while true; do
  ffmpeg -nostdin -hide_banner -loglevel error -listen 1 -i rtmp://127.0.0.1:1935/videochat -c copy -max_interleave_delta 0 -flush_packets 1 -f flv \
    "$out/$(date +%Y%m%d%H%M%S%N).flv"
  sleep 0.2
done
