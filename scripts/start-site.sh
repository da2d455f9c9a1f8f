#!/usr/bin/env bash
# Starts the Cell Supervisor web site on 127.0.0.1 with its stand-ins: builds the site and the stand-ins,
# lays out the site folder, starts the event-bus stand-in, the Options Manager and Cell Supervisor WCF
# stand-ins, fastcgi-mono-server4 and nginx (own config, pid and temp paths), and prints the URL.
# Everything of the run (site folder, data files, logs, pids) is in RUN_DIR (default ./run/site).
# Stop with scripts/stop-site.sh. Ports from PORT_BASE (46600): site +0, event bus +1, fastcgi +5,
# Options Manager +10, Cell Supervisor +20 (written into the run's copy of the bus's ConnectionTable.xml).
set -eu
cd "$(dirname "$0")/.."
ROOT=$(pwd)
RUN=${RUN_DIR:-$ROOT/run/site}
PORT_BASE=${PORT_BASE:-46600}
SITE_PORT=$PORT_BASE; BUS_PORT=$((PORT_BASE + 1)); FCGI_PORT=$((PORT_BASE + 5)); OPTIONS_PORT=$((PORT_BASE + 10)); CS_PORT=$((PORT_BASE + 20))
"$ROOT/scripts/stop-site.sh" >/dev/null 2>&1 || true

for p in CellSupervisor/CellSupervisor.csproj stubs/EventBusServer/EventBusServer.csproj \
         stubs/OptionsManagerService/OptionsManagerService.csproj stubs/CellSupervisorService/CellSupervisorService.csproj; do
    dotnet build "$p" -nologo -v q -clp:ErrorsOnly >/dev/null
done

rm -rf "$RUN"; mkdir -p "$RUN/logs" "$RUN/data" "$RUN/nginx"
cp -r CellSupervisor/site "$RUN/site"
mkdir -p "$RUN/site/bin"
cp CellSupervisor/bin/Debug/net48/*.dll "$RUN/site/bin/"
sed -i "s/key=\"EventBusPort\" value=\"[0-9]*\"/key=\"EventBusPort\" value=\"$BUS_PORT\"/" "$RUN/site/Web.config"
cp stubs/OptionsManagerService/Data/*.xml stubs/CellSupervisorService/Data/*.xml "$RUN/data/"
sed "s/\"46610\"/\"$OPTIONS_PORT\"/; s/\"46620\"/\"$CS_PORT\"/" stubs/EventBusServer/ConnectionTable.xml >"$RUN/data/ConnectionTable.xml"

start() { # name, command...
    local name=$1; shift
    setsid "$@" >"$RUN/logs/$name.log" 2>&1 < /dev/null &
    echo $! >>"$RUN/pids"
}
start bus mono stubs/EventBusServer/bin/Debug/net48/EventBusServer.exe $BUS_PORT "$RUN/data/ConnectionTable.xml"
start options mono stubs/OptionsManagerService/bin/Debug/net48/OptionsManagerService.exe $OPTIONS_PORT "$RUN/data/options.xml"
start cellsupervisor mono stubs/CellSupervisorService/bin/Debug/net48/CellSupervisorService.exe $CS_PORT "$RUN/data/cellsupervisor.xml" "$RUN/data/options.xml"
start fastcgi fastcgi-mono-server4 /applications=/:"$RUN/site" /socket=tcp:127.0.0.1:$FCGI_PORT

cat >"$RUN/nginx/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx/nginx.pid;
error_log $RUN/logs/nginx-error.log;
events { worker_connections 64; }
http {
    access_log $RUN/logs/nginx-access.log;
    client_body_temp_path $RUN/nginx/body; proxy_temp_path $RUN/nginx/proxy; fastcgi_temp_path $RUN/nginx/fastcgi;
    uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:$SITE_PORT;
        root $RUN/site;
        location ~* \.(png|css)\$ { }
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c "$RUN/nginx/nginx.conf" -p "$RUN/nginx" -e "$RUN/logs/nginx-error.log"

URL="http://127.0.0.1:$SITE_PORT/"
for i in $(seq 1 120); do
    code=$( (exec 3<>/dev/tcp/127.0.0.1/$SITE_PORT && printf 'GET /Account/CustomLogin.aspx HTTP/1.0\r\nHost: 127.0.0.1\r\n\r\n' >&3 && head -n 1 <&3 | cut -d' ' -f2) 2>/dev/null || true)
    [ "$code" = 200 ] && break
    sleep 1
done
[ "$code" = 200 ] || { echo "site did not answer (HTTP $code); logs in $RUN/logs" >&2; exit 1; }
echo "$URL"
