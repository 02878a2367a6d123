#!/usr/bin/env bash
# Starts MariaDB, which stands in for SQL Server on these machines, on loopback port 3307, and loads the
# databases of db/ with their sample data. A second run while the server is up only reloads the data.
set -euo pipefail
cd "$(dirname "$0")"
DATA=/tmp/backend-mariadb
SOCK=$DATA/mariadb.sock
if ! command -v mariadbd >/dev/null; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mariadb-server >/dev/null
fi
sql() { mariadb --no-defaults --socket="$SOCK" -uroot "$@"; }
up() { mariadb-admin --no-defaults --socket="$SOCK" -uroot ping >/dev/null 2>&1; }
if ! up; then
  rm -rf "$DATA" && mkdir -p "$DATA"
  mariadb-install-db --no-defaults --user=root --datadir="$DATA/data" --lower-case-table-names=1 --skip-test-db >"$DATA/install.log"
  mariadbd --no-defaults --user=root --datadir="$DATA/data" --socket="$SOCK" --pid-file="$DATA/mariadb.pid" \
    --bind-address=127.0.0.1 --port=3307 --lower-case-table-names=1 >"$DATA/mariadb.log" 2>&1 &
  for i in $(seq 60); do up && break; sleep 1; done
  up || { cat "$DATA/mariadb.log"; exit 1; }
fi
sql -e "CREATE USER IF NOT EXISTS 'wmapp'@'localhost' IDENTIFIED BY 'wmapp-local'"
# IFADBName of each sample advisor in wmadmin.sql decrypts to the name of its database.
for db in WMAdmin WMIFA101 WMIFA102; do
  sql -e "DROP DATABASE IF EXISTS $db; CREATE DATABASE $db; GRANT ALL ON $db.* TO 'wmapp'@'localhost'"
done
sql WMAdmin <wmadmin.sql
sql WMIFA101 <advisor.sql
sql WMIFA102 <advisor.sql
echo "MariaDB is up on localhost:3307 with WMAdmin, WMIFA101 and WMIFA102"
