#!/usr/bin/env bash
# Starts the stand-in Unity Connection server on 127.0.0.1 (a whole host program, not rebuilt):
# a PostgreSQL database "unitydirdb" (schema.sql: the views and procedures the program uses, plus
# seed data), reached by the program through unixODBC and psqlODBC, and the HTTP receiver that
# stores uploaded WAV stream files (wav_receiver.py). Running it again leaves what runs and its
# data alone; "start.sh reset" also reloads schema.sql, which puts the seed data back.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
LOGIN=${DORDARA_LOGIN:-dordara}
PASSWORD=${DORDARA_PASSWORD:-dordara}
DATA=${DORDARA_STANDIN_DIR:-/tmp/dordara-standin}
WAV_PORT=8088
mkdir -p "$DATA/streamfiles"

admin() { runuser -u postgres -- psql -qAt -v ON_ERROR_STOP=1 "$@"; }

read -r version cluster _ < <(pg_lsclusters -h | head -n 1)
pg_ctlcluster "$version" "$cluster" status >/dev/null 2>&1 || pg_ctlcluster "$version" "$cluster" start
for _ in $(seq 30); do admin -c 'SELECT 1' >/dev/null 2>&1 && break; sleep 1; done

if [ -z "$(admin -c "SELECT 1 FROM pg_roles WHERE rolname = '$LOGIN'")" ]; then
    admin -c "CREATE ROLE \"$LOGIN\" LOGIN PASSWORD '$PASSWORD'"
fi
load=${1:-}
if [ -z "$(admin -c "SELECT 1 FROM pg_database WHERE datname = 'unitydirdb'")" ]; then
    admin -c "CREATE DATABASE unitydirdb OWNER \"$LOGIN\""
    load=reset
fi
if [ "$load" = reset ]; then
    PGPASSWORD=$PASSWORD PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -U "$LOGIN" -d unitydirdb -q -v ON_ERROR_STOP=1 -f "$here/schema.sql" >/dev/null
    rm -f "$DATA"/streamfiles/*
fi

if ! (exec 3<>"/dev/tcp/127.0.0.1/$WAV_PORT") 2>/dev/null; then
    DORDARA_LOGIN=$LOGIN DORDARA_PASSWORD=$PASSWORD nohup python3 "$here/wav_receiver.py" "$WAV_PORT" "$DATA/streamfiles" \
        >"$DATA/wav_receiver.log" 2>&1 &
    for _ in $(seq 30); do (exec 3<>"/dev/tcp/127.0.0.1/$WAV_PORT") 2>/dev/null && break; sleep 0.2; done
fi
echo "stand-in server up: database unitydirdb on 127.0.0.1:5432 (login $LOGIN), WAV store on 127.0.0.1:$WAV_PORT ($DATA/streamfiles)"
