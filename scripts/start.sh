#!/bin/bash
# Serves web/ on http://127.0.0.1:${CMS_PORT:-8080}/ with fastcgi-mono-server4 behind nginx, with the stand-ins.
# Runs in the foreground; Ctrl-C or TERM stops both. Run ./build.sh start to build first.
#   CMS_PORT       nginx port (default 8080)
#   CMS_FCGI_PORT  fastcgi port on 127.0.0.1 between nginx and Mono (default 9000)
#   CMS_RUN_DIR    nginx pid/log/temp dir and generated config (default /tmp/cms-nginx)
#   CMS_WEB        site folder (default web/): a second web farm server serves a copy of web/ with its own
#                  CMSWebFarmServerName and ports, whose connection string names the first one's database file
set -e
cd "$(dirname "$0")/.."
WEB="${CMS_WEB:-$(pwd)/web}"
PORT="${CMS_PORT:-8080}"
FCGI_PORT="${CMS_FCGI_PORT:-9000}"
RUN="${CMS_RUN_DIR:-/tmp/cms-nginx}"
export MONO_IOMAP=all

mkdir -p "$RUN"
sed -e "s|@RUN@|$RUN|g" -e "s|@WEB@|$WEB|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
    scripts/nginx.conf > "$RUN/nginx.conf"

# Stand-ins of the outside services the site calls (stubs/*/build.sh builds them into web/bin as *Stub.exe)
STUB_PIDS=()
for stub in "$WEB"/bin/*Stub.exe; do
    if [ -f "$stub" ]; then mono "$stub" & STUB_PIDS+=($!); fi
done

fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
    /printlog /loglevels=Standard &
MONO_PID=$!
nginx -c "$RUN/nginx.conf" -p "$RUN" &
NGINX_PID=$!

stop() {
    trap - INT TERM EXIT
    kill "$NGINX_PID" "$MONO_PID" "${STUB_PIDS[@]}" 2>/dev/null || true
    wait 2>/dev/null || true
}
trap 'stop; exit 0' INT TERM
trap stop EXIT

echo "Serving $WEB on http://127.0.0.1:$PORT/ (Ctrl-C to stop)"
# Stop when either process ends.
wait -n "$NGINX_PID" "$MONO_PID"
