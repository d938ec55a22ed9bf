#!/usr/bin/env bash
# ./run.sh start: installs what is missing, builds, loads the database and serves the site, printing the page's address.
# ./run.sh test:  the same, then runs the tests.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
RUN=$ROOT/.run
PORT=${PORT:-8080}

install() {
    if ! type -P fastcgi-mono-server4 mcs nginx mariadbd node >/dev/null; then
        apt-get update -q
        DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-devel mono-fastcgi-server4 nginx mariadb-server nodejs
    fi
}

start() {
    install
    dotnet build "$ROOT/PMS.csproj" -nologo -v q
    service mariadb start >/dev/null
    mysql < "$ROOT/src/PMS.sql"
    mkdir -p "$RUN"
    [ -f "$RUN/nginx.pid" ] && nginx -p "$RUN" -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
    pkill -f fastcgi-mono-server4 || true
    cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    include /etc/nginx/mime.types;
    server {
        listen 127.0.0.1:$PORT;
        root $ROOT/src;
        location ~ \.(js|css|svg)$ {}
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
    nohup fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 > "$RUN/mono.log" 2>&1 &
    nginx -p "$RUN" -c "$RUN/nginx.conf"
    URL=http://127.0.0.1:$PORT/PMS/frmAddTransaction.aspx
    for i in $(seq 120); do curl -sf -o /dev/null "$URL" && break; sleep 1; done
    echo "$URL"
}

case "${1:-}" in
    start) start ;;
    test) start; cd "$ROOT" && PAGE_URL=$URL node --test tests/ ;;
    *) echo "usage: $0 start|test" >&2; exit 2 ;;
esac
