#!/bin/sh
# Stand-in for the ERP host's database server (not the real product): makes sure a local PostgreSQL
# cluster runs on 127.0.0.1 (its port, 5432 by default) with trust auth for local TCP, then recreates database <dbname> from
# schema.sql (dropping it first if it exists). Installs nothing. Run as root.
# Usage: stubs/Erp/pg.sh <dbname>        then: ERP_PG="Host=127.0.0.1;Username=postgres;Database=<dbname>"
set -e
DB=${1:?usage: pg.sh <dbname>}
DIR=$(cd "$(dirname "$0")" && pwd)
if [ -z "$(pg_lsclusters -h)" ]; then
  pg_createcluster "$(ls /usr/lib/postgresql | sort -n | tail -1)" main
fi
set -- $(pg_lsclusters -h | head -1)
VER=$1 NAME=$2 PORT=$3 STATUS=$4
HBA=/etc/postgresql/$VER/$NAME/pg_hba.conf
if ! grep -q '^host all all 127.0.0.1/32 trust' "$HBA"; then
  sed -i '1i host all all 127.0.0.1/32 trust' "$HBA"
  [ "$STATUS" = online ] && pg_ctlcluster "$VER" "$NAME" reload
fi
[ "$STATUS" = online ] || pg_ctlcluster "$VER" "$NAME" start
i=0; until pg_isready -q -h 127.0.0.1 -p "$PORT"; do i=$((i+1)); [ $i -lt 60 ] || exit 1; sleep 1; done
PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -p "$PORT" -U postgres -d postgres -q -v ON_ERROR_STOP=1 \
  -c "DROP DATABASE IF EXISTS \"$DB\" WITH (FORCE)" \
  -c "CREATE DATABASE \"$DB\" TEMPLATE template0 ENCODING 'UTF8' LC_COLLATE 'C.UTF-8' LC_CTYPE 'C.UTF-8'"
PGOPTIONS="-c client_min_messages=warning" psql -h 127.0.0.1 -p "$PORT" -U postgres -d "$DB" -q -v ON_ERROR_STOP=1 -f "$DIR/schema.sql"
