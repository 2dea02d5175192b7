#!/usr/bin/env bash
# Starts the settings site on http://127.0.0.1:$PORT (setting PORT, default 8080; FASTCGI_PORT, default 9000):
# builds it, makes its database from schema.sql when missing, and serves it with fastcgi-mono-server4
# behind nginx. "./start.sh stop" stops both.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080} FASTCGI_PORT=${FASTCGI_PORT:-9000}
site=$PWD/norreVel.Web run=$PWD/.run
mkdir -p "$run" "$site/App_Data"
[ -f "$run/nginx.pid" ] && nginx -p "$run" -c "$run/nginx.conf" -e "$run/nginx.log" -s stop || true
[ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
rm -f "$run"/*.pid
[ "${1:-}" = stop ] && exit 0
dotnet build Program.slnx
[ -f "$site/App_Data/norreVel.db" ] || sqlite3 "$site/App_Data/norreVel.db" < schema.sql
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$PORT;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
        }
    }
}
CONF
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:$FASTCGI_PORT > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run" -c "$run/nginx.conf" -e "$run/nginx.log"
for i in $(seq 60); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/SignIn.ashx?ReturnUrl=SignIn.ashx" && break
    sleep 1
done
echo "Site: http://127.0.0.1:$PORT/FrmnorreVel_cysalinOpenEstimateSetting/Default.aspx?MenuID=..."
