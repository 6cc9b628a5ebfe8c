#!/usr/bin/env bash
# Stand-in for the media (RTMP) server the broadcasts push to, on 127.0.0.1:1935 (app "videochat"):
# socat takes each connection and hands it to its own Debian ffmpeg listener, so a push that restarts at
# once, or a second push, is taken too. Each received stream is kept as a file in the folder given as the
# first argument (default /tmp/cytavio-streams), written out as it arrives.
out=${1:-/tmp/cytavio-streams}
mkdir -p "$out"
if [ "${2:-}" = --receive ]; then
  port=$((20000 + RANDOM % 20000))
  ffmpeg -nostdin -hide_banner -loglevel error -listen 1 -i "rtmp://127.0.0.1:$port/videochat" \
    -c copy -max_interleave_delta 0 -flush_packets 1 -f flv "$out/$(date +%Y%m%d%H%M%S%N).flv" < /dev/null >&2 &
  for i in $(seq 1 50); do
    sleep 0.1
    socat STDIO "TCP:127.0.0.1:$port" 2> /dev/null && exit 0
  done
  exit 1
fi
exec socat TCP-LISTEN:1935,bind=127.0.0.1,reuseaddr,fork EXEC:"bash $0 $out --receive"
