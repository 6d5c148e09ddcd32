#!/usr/bin/env bash
# Starts the stand-in for the LoPolis server (the real one cannot be had): a throwaway PostgreSQL
# cluster loaded with stubs/Server/sql/schema.sql + seed.sql, and the stand-in program (remoting on
# 9008/9009, update files on port 80). Builds nothing: run `dotnet build stubs/Server` first.
# Idempotent: with the stand-in already answering it only says so. Run as root.
# Settings (environment): LOPOLIS_PGDIR (cluster, default /tmp/lopolis-pg), LOPOLIS_PGPORT (5433),
# LOPOLIS_FILES (served folders, ':'-separated, default stubs/Server/files, the build output of
# stubs/Modul, the module stand-in, and of stubs/OsnUpdate, the updater stand-in that lies beside
# LoPolis_1.exe), LOPOLIS_LOG,
# LOPOLIS_HOST (the name clients reach the stand-in by; default updates.example).
set -eu
here="$(cd "$(dirname "$0")" && pwd)"
pgbin=/usr/lib/postgresql/15/bin
pgdir="${LOPOLIS_PGDIR:-/tmp/lopolis-pg}"
pgport="${LOPOLIS_PGPORT:-5433}"
log="${LOPOLIS_LOG:-/tmp/lopolis-server.log}"
files="${LOPOLIS_FILES:-$here/Server/files:$here/Modul/bin/Debug/net48:$here/OsnUpdate/bin/Debug/net48}"
host="${LOPOLIS_HOST:-updates.example}"
exe="$here/Server/bin/Debug/net48/LoPolis.Stub.Server.exe"
pidfile="$pgdir/stand-in.pid"

answers() { (exec 3<>/dev/tcp/127.0.0.1/9008) 2>/dev/null; }

if answers; then
    echo "stand-in already answers on port 9008; log: $log"
    exit 0
fi
[ -f "$exe" ] || { echo "missing $exe: run 'dotnet build $here/Server' first" >&2; exit 1; }

grep -q 'updates\.example' /etc/hosts || echo '127.0.0.1 updates.example test.example' >> /etc/hosts

# PostgreSQL: a cluster of its own, socket inside it, owned by postgres.
if [ ! -f "$pgdir/data/PG_VERSION" ]; then
    mkdir -p "$pgdir/data"
    chown -R postgres:postgres "$pgdir"
    runuser -u postgres -- "$pgbin/initdb" -D "$pgdir/data" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >/dev/null
fi
if ! runuser -u postgres -- "$pgbin/pg_ctl" -D "$pgdir/data" status >/dev/null 2>&1; then
    runuser -u postgres -- "$pgbin/pg_ctl" -D "$pgdir/data" -l "$pgdir/postgres.log" \
        -o "-p $pgport -k $pgdir -c listen_addresses=127.0.0.1" -w start >/dev/null
fi

# A fresh database on every start: same data for every run.
psql=(psql -h 127.0.0.1 -p "$pgport" -U postgres -v ON_ERROR_STOP=1 -q)
"${psql[@]}" -d postgres -c "DROP DATABASE IF EXISTS lopolis WITH (FORCE)" -c "CREATE DATABASE lopolis"
"${psql[@]}" -d lopolis -f "$here/Server/sql/schema.sql" -f "$here/Server/sql/seed.sql" >/dev/null

mkdir -p "$(dirname "$log")"
nohup mono --debug "$exe" --db "Host=127.0.0.1;Port=$pgport;Username=postgres;Database=lopolis" \
    --files "$files" --host "$host" >"$log" 2>&1 &
echo $! > "$pidfile"

for _ in $(seq 1 60); do
    if answers; then
        echo "stand-in answers on port 9008 (pid $(cat "$pidfile")); log: $log"
        exit 0
    fi
    kill -0 "$(cat "$pidfile")" 2>/dev/null || break
    sleep 0.5
done
echo "stand-in did not start; log: $log" >&2
tail -20 "$log" >&2
exit 1
