#!/bin/bash
# Stand-in for the serial scale, not a real device: makes a pseudo-terminal linked at PORT and
# writes "=" followed by the text of FRAMEFILE to it every 100 ms, re-reading the file each time.
# It also builds pins.so, which the program needs (LD_PRELOAD) to open a pseudo-terminal under mono.
# Usage: scale.sh PORT FRAMEFILE, e.g. scale.sh /tmp/ttyScale /tmp/frame; echo 05.2100 > /tmp/frame
set -e
dir="$(cd "$(dirname "$0")" && pwd)"
gcc -shared -fPIC -o "$dir/pins.so" "$dir/pins.c" -ldl
export FRAMEFILE="$2"
while :; do
    socat PTY,link="$1",raw,echo=0,wait-slave \
        SYSTEM:'while true; do printf "=%s" "$(cat "$FRAMEFILE")"; sleep 0.1; done'
done
