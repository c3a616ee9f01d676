#!/usr/bin/env bash
# Starts the site: builds if needed, creates the database when absent, then the FastCGI server
# (Mono) behind nginx and the SMTP sink, all on 127.0.0.1.   bash start.sh   start on port 8080
#                                                             bash start.sh stop   stop them
# SITE_DIR, PORT, FCGI_PORT, SMTP_PORT and RUN_DIR may be set (the tests start their own copy).
set -e
top=$(cd "$(dirname "$0")" && pwd)
SITE_DIR=${SITE_DIR:-$top/site}
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
SMTP_PORT=${SMTP_PORT:-2525}
RUN_DIR=${RUN_DIR:-$top/.run}
mkdir -p "$RUN_DIR"

stop() {
  for p in fcgi smtp; do
    [ -f "$RUN_DIR/$p.pid" ] && kill "$(cat "$RUN_DIR/$p.pid")" 2>/dev/null || true
    rm -f "$RUN_DIR/$p.pid"
  done
  [ -f "$RUN_DIR/nginx.pid" ] && nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR" -s stop 2>/dev/null || true
  return 0
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi
stop

[ -f "$top/site/bin/Site.dll" ] || dotnet build "$top/Site.csproj" -nologo -v q
[ -f "$SITE_DIR/App_Data/site.db" ] || sqlite3 "$SITE_DIR/App_Data/site.db" < "$SITE_DIR/App_Data/schema.sql" > /dev/null

cat > "$RUN_DIR/nginx.conf" <<CONF
worker_processes 1;
pid $RUN_DIR/nginx.pid;
error_log $RUN_DIR/nginx-error.log;
events { worker_connections 64; }
http {
  include /etc/nginx/mime.types;
  charset utf-8;
  access_log off;
  client_max_body_size 20m;
  client_body_temp_path $RUN_DIR/body;
  fastcgi_temp_path $RUN_DIR/fastcgi;
  proxy_temp_path $RUN_DIR/proxy;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE_DIR;
    index Default.aspx default.aspx Default.html;
    location ~ \.(aspx|ashx)\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
    location ~ ^/(App_Data|bin)/ { deny all; }
  }
}
CONF

cd "$SITE_DIR"
sed -i "s|key=\"SmtpPort\" value=\"[0-9]*\"|key=\"SmtpPort\" value=\"$SMTP_PORT\"|" web.config
nohup python3 "$top/stubs/smtp_sink.py" "$SMTP_PORT" "$RUN_DIR/mail" > "$RUN_DIR/smtp.log" 2>&1 &
echo $! > "$RUN_DIR/smtp.pid"
MONO_IOMAP=all LANG=C.UTF-8 nohup fastcgi-mono-server4 /applications=/:"$SITE_DIR" /socket=tcp:127.0.0.1:$FCGI_PORT \
  > "$RUN_DIR/fcgi.log" 2>&1 &
echo $! > "$RUN_DIR/fcgi.pid"
nginx -c "$RUN_DIR/nginx.conf" -p "$RUN_DIR"
echo "site: http://127.0.0.1:$PORT/"
