#!/usr/bin/env bash
# Builds the suite, lays out the site, creates the database when it is missing, and starts
# fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/vm/.  "./start.sh stop" stops both.
# VM_PORT and VM_FCGI_PORT choose other ports than 8080 and 9000, VM_IO_PORT the I/O listener's (8090).
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd); SITE=$ROOT/site; RUN=$ROOT/run; PORT=${VM_PORT:-8080}; FCGI=${VM_FCGI_PORT:-9000}; IOPORT=${VM_IO_PORT:-8090}

stop() {
  for p in nginx fastcgi; do
    [ -f "$RUN/$p.pid" ] && kill "$(cat "$RUN/$p.pid")" 2>/dev/null || true
    rm -f "$RUN/$p.pid"
  done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null || ! command -v sqlite3 >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mono-fastcgi-server4 nginx-light sqlite3
fi
dotnet build VmSuite.slnx

# The site: web/ (settings and site-wide pages), every module's pages/, and bin/ with every assembly.
rm -rf "$SITE"; mkdir -p "$SITE/bin" "$RUN/tmp" "$RUN/mail"
cp -r web/. "$SITE/"
for d in [0-9][0-9][0-9]_*/pages; do [ -d "$d" ] && cp -r "$d/." "$SITE/"; done
for d in [0-9][0-9][0-9]_*/bin/Debug/net48 stubs/bin/Debug/net48; do [ -d "$d" ] && cp "$d"/*.dll "$SITE/bin/"; done
mkdir -p "$SITE/scripts"; cp stubs/*.js "$SITE/scripts/"
sed -i "s#@RUN@#$RUN#g" "$SITE/web.config"
sed "s#@RUN@#$RUN#g; s#@SITE@#$SITE#g; s#@PORT@#$PORT#g; s#@FCGI@#$FCGI#g" host/nginx.conf > "$RUN/nginx.conf"

if [ ! -f "$RUN/vm.db" ]; then
  cat db/schema.sql $(ls [0-9][0-9][0-9]_*/schema.sql 2>/dev/null) | sed "s#@IO_PORT@#$IOPORT#g" | sqlite3 "$RUN/vm.db" >/dev/null
fi
# 012's recorded bed data, one file per bed (db/HospitalBed<N>.config below the site), kept in run/db.
mkdir -p "$RUN/db"; ln -sfn "$RUN/db" "$SITE/db"
for n in 1 2 3 4 5 6 7 8; do
  [ -f "$RUN/db/HospitalBed$n.config" ] || sqlite3 "$RUN/db/HospitalBed$n.config" "CREATE TABLE VM_Data2 (ID SMALLINT, Date_Time DATETIME, DataL SMALLINT, DataH SMALLINT);"
done

stop
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/vm:"$SITE"/ /socket=tcp:127.0.0.1:$FCGI > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
nohup nginx -c "$RUN/nginx.conf" > "$RUN/nginx.log" 2>&1 &
echo $! > "$RUN/nginx.pid"
for i in $(seq 1 60); do
  curl -sf -o /dev/null http://127.0.0.1:$PORT/vm/index.htm && break
  sleep 1
done
echo "The suite runs at http://127.0.0.1:$PORT/vm/ : sign in as Administrator, password admin (or guest/guest)."
echo "Stop it with: ./start.sh stop"
