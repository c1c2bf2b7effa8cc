#!/usr/bin/env bash
# Builds the site and starts it: PostgreSQL with the schema and sample rows loaded (behind the SQL Server
# stand-in), fastcgi-mono-server4 behind nginx on 127.0.0.1:8080. Stops what an earlier start started.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
run=$root/.run
mkdir -p "$run"
for pid in "$run"/*.pid; do [ -f "$pid" ] && { kill "$(cat "$pid")" 2>/dev/null || true; }; rm -f "$pid"; done
dotnet build "$root/src/Site.csproj" -nologo -v q

cluster=$(ls /etc/postgresql)
pg_ctlcluster "$cluster" main start 2>/dev/null || pg_ctlcluster "$cluster" main status >/dev/null
su postgres -c "psql -q -v ON_ERROR_STOP=1" <<'SQL'
drop database if exists reminders;
drop role if exists reminders;
create role reminders login password 'reminders';
create database reminders owner reminders;
SQL
PGPASSWORD=reminders psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U reminders reminders \
  -f "$root/stubs/SqlServerStandIn/SqlServerStandIn.sql" -f "$root/src/App_Data/schema.sql" -f "$root/src/App_Data/sample.sql"

nohup fastcgi-mono-server4 /applications=/:"$root/src" /socket=tcp:127.0.0.1:9000 > "$run/mono.log" 2>&1 &
echo $! > "$run/mono.pid"
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log off;
  server {
    listen 127.0.0.1:8080;
    location = /calendar.js { root $root/stubs; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME $root/src\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for i in $(seq 120); do
  curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx && { echo "Sign in at http://127.0.0.1:8080/Default.aspx"; exit 0; }
  sleep 1
done
cat "$run/mono.log"
exit 1
