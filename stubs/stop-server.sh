#!/usr/bin/env bash
# Stops the stand-in for the LoPolis server and its throwaway PostgreSQL cluster (start-server.sh).
set -u
pgdir="${LOPOLIS_PGDIR:-/tmp/lopolis-pg}"
pidfile="$pgdir/stand-in.pid"
if [ -f "$pidfile" ]; then
    pid="$(cat "$pidfile")"
    if kill "$pid" 2>/dev/null; then
        for _ in $(seq 1 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
        kill -9 "$pid" 2>/dev/null
    fi
    rm -f "$pidfile"
fi
if [ -f "$pgdir/data/PG_VERSION" ]; then
    runuser -u postgres -- /usr/lib/postgresql/15/bin/pg_ctl -D "$pgdir/data" -m fast -w stop >/dev/null 2>&1
fi
echo "stand-in stopped"
