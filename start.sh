#!/usr/bin/env bash
# Builds the site, then starts the SQL Server stand-in (a fresh database from db/ when there is none),
# the Mono FastCGI host and nginx in front of it, all on 127.0.0.1, and stays in the foreground.
# Settings (environment): WEB_PORT (8080), SQL_PORT (14330), FCGI_PORT (9000), RUN_DIR (./run),
# SMTP_PORT (2525: the SMTP stand-in, stubs/smtp, which stores each mail in $RUN_DIR/mail).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
WEB_PORT=${WEB_PORT:-8080}
SQL_PORT=${SQL_PORT:-14330}
FCGI_PORT=${FCGI_PORT:-9000}
SMTP_PORT=${SMTP_PORT:-2525}
RUN_DIR=$(mkdir -p "${RUN_DIR:-run}" && cd "${RUN_DIR:-run}" && pwd)

host/packages.sh

dotnet build Web.csproj -nologo -v q
if [ ! -f stubs/sqlserver/bin/sqlserver.dll ] || [ -n "$(find stubs/sqlserver -name '*.cs*' -newer stubs/sqlserver/bin/sqlserver.dll -not -path '*/obj/*')" ]; then
  dotnet build stubs/sqlserver/sqlserver.csproj -nologo -v q
fi

# The site runs from a copy, so that its settings, uploads and logs stay out of the checkout
# and the host never sees bin/ or Web.config change under it.
rm -rf "$RUN_DIR/clientsite" && cp -r web "$RUN_DIR/clientsite"
cp stubs/dtree/dtree.js "$RUN_DIR/clientsite/js/dtree.js"
sed -i -e "s/127\.0\.0\.1,14330/127.0.0.1,$SQL_PORT/" -e "s/127\.0\.0\.1:8080/127.0.0.1:$WEB_PORT/" "$RUN_DIR/clientsite/Web.config"

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait 2>/dev/null' EXIT INT TERM

dotnet stubs/sqlserver/bin/sqlserver.dll --port "$SQL_PORT" --db "$RUN_DIR/smsdb.db" \
  --schema db/schema.sql --data db/data.sql > "$RUN_DIR/sqlserver.log" 2>&1 &
pids+=($!)
for _ in $(seq 1 100); do grep -q listening "$RUN_DIR/sqlserver.log" && break; sleep 0.2; done
grep -q listening "$RUN_DIR/sqlserver.log" || { cat "$RUN_DIR/sqlserver.log"; exit 1; }

# The mail server that the mail settings name (alarmConfig.aspx): host 127.0.0.1, port SMTP_PORT.
python3 stubs/smtp/smtp.py --port "$SMTP_PORT" --dir "$RUN_DIR/mail" > "$RUN_DIR/smtp.log" 2>&1 &
smtp_pid=$!
for _ in $(seq 1 50); do grep -q listening "$RUN_DIR/smtp.log" && break; sleep 0.1; done
if grep -q listening "$RUN_DIR/smtp.log"; then pids+=($smtp_pid); echo "smtp: 127.0.0.1:$SMTP_PORT mail into $RUN_DIR/mail"
else echo "smtp stand-in did not start (port $SMTP_PORT):"; cat "$RUN_DIR/smtp.log"; fi

# The SMS gateway stand-in (stubs/gateway): sends the tasks the site writes and writes back status and replies.
mcs -nologo -out:"$RUN_DIR/gateway.exe" -r:System.Data.dll stubs/gateway/gateway.cs
mono "$RUN_DIR/gateway.exe" --port "$SQL_PORT" > "$RUN_DIR/gateway.log" 2>&1 &
pids+=($!)
for _ in $(seq 1 100); do grep -q "month tables" "$RUN_DIR/gateway.log" && break; sleep 0.2; done

MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$RUN_DIR/clientsite" /socket=tcp:127.0.0.1:"$FCGI_PORT" \
  > "$RUN_DIR/host.log" 2>&1 &
pids+=($!)

mkdir -p "$RUN_DIR/nginx"
sed -e "s|@RUN@|$RUN_DIR|g" -e "s|@WEB_PORT@|$WEB_PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" \
  host/nginx.conf > "$RUN_DIR/nginx/nginx.conf"
nginx -p "$RUN_DIR/nginx" -c "$RUN_DIR/nginx/nginx.conf" &
pids+=($!)

for _ in $(seq 1 150); do
  (exec 3<>/dev/tcp/127.0.0.1/"$WEB_PORT") 2>/dev/null && (exec 3<>/dev/tcp/127.0.0.1/"$FCGI_PORT") 2>/dev/null && break
  sleep 0.2
done
echo "ready: http://127.0.0.1:$WEB_PORT/login.aspx  (first account: admin / admin123)"
wait -n "${pids[@]}"
