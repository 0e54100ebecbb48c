#!/usr/bin/env bash
# Builds the site if needed and starts it: fastcgi-mono-server4 behind nginx on 127.0.0.1.
# Ports come from deploy/start.conf (HTTP_PORT and FASTCGI_PORT may also be set in the environment).
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
ENV_HTTP_PORT="${PORT:-${HTTP_PORT:-}}"
ENV_FASTCGI_PORT="${FASTCGI_PORT:-}"
source "$ROOT/deploy/start.conf"
HTTP_PORT="${ENV_HTTP_PORT:-$HTTP_PORT}"
FASTCGI_PORT="${ENV_FASTCGI_PORT:-$FASTCGI_PORT}"
SITE="$ROOT/site"
RUN="$ROOT/run"
[ -f "$SITE/bin/Lanravia.Link.dll" ] || dotnet build "$ROOT/src/Lanravia.Link.csproj" -nologo -v q
"$ROOT/scripts/stop.sh" 2>/dev/null || true
mkdir -p "$RUN/tmp" "$SITE/App_Data"
[ "$(id -u)" = 0 ] && DROP_USER="" || DROP_USER="/^user /d;"
sed -e "$DROP_USER s#@RUN@#$RUN#g; s#@SITE@#$SITE#g; s#@HTTP_PORT@#$HTTP_PORT#g; s#@FASTCGI_PORT@#$FASTCGI_PORT#g" \
    "$ROOT/deploy/nginx.conf.in" > "$RUN/nginx.conf"
# ASP.NET keeps its compile cache in TMPDIR; e_sqlite3 is found next to the assemblies in bin/.
TMPDIR="$RUN/tmp" LD_LIBRARY_PATH="$SITE/bin" MONO_IOMAP=all nohup fastcgi-mono-server4 \
    /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nginx -c "$RUN/nginx.conf" -p "$RUN"
for i in $(seq 1 60); do
    # nginx answers 502 until fastcgi-mono-server4 listens
    case "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$HTTP_PORT/")" in 000|502) ;; *) break ;; esac
    sleep 1
done
echo "Serving on http://127.0.0.1:$HTTP_PORT/Manager/1/Link_Manager/LinkList"
