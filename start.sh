#!/usr/bin/env bash
# Builds and starts the radiology site at http://127.0.0.1:$PORT/radiologyhome.aspx (PORT 8080 unless set):
# fastcgi-mono-server4 runs the site folder (SITE, src unless set) on 127.0.0.1:$PORT+1, and nginx answers
# in front of it, with its files in RUN (run unless set). The database App_Data/radiology.db is created
# from App_Data/schema.sql when it is missing. Ctrl-C, or a TERM, stops both.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
SITE=$(realpath "${SITE:-src}")
RUN=$(realpath -m "${RUN:-run}")
PORT=${PORT:-8080}
mkdir -p "$RUN"
[ -f "$SITE/App_Data/radiology.db" ] || sqlite3 "$SITE/App_Data/radiology.db" < "$SITE/App_Data/schema.sql"
sed -e "s|@SITE@|$SITE|" -e "s/@PORT@/$PORT/" -e "s/@FASTCGI@/$((PORT + 1))/" nginx.conf > "$RUN/nginx.conf"
fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:$((PORT + 1)) &
fastcgi=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" -g 'daemon off;' &
nginx=$!
trap 'kill $fastcgi $nginx 2>/dev/null' EXIT
trap 'exit 0' INT TERM
echo "Serving http://127.0.0.1:$PORT/radiologyhome.aspx"
wait
