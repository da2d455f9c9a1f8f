#!/usr/bin/env bash
# Stops what scripts/start-site.sh started (the processes in RUN_DIR/pids and its nginx).
cd "$(dirname "$0")/.."
RUN=${RUN_DIR:-$(pwd)/run/site}
[ -f "$RUN/nginx/nginx.pid" ] && nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx" -e "$RUN/logs/nginx-error.log" -s stop
if [ -f "$RUN/pids" ]; then
    while read -r pid; do kill -- -"$pid" 2>/dev/null || kill "$pid" 2>/dev/null; done <"$RUN/pids"
    rm -f "$RUN/pids"
fi
true
