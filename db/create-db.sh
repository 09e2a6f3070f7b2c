#!/bin/bash
# Usage: db/create-db.sh PATH - creates a new UTF8 Firebird database at PATH (an existing file is
# deleted) through the running server (db/firebird.sh), then applies db/*.sql in name order.
set -euo pipefail

[ $# -eq 1 ] && [ -n "$1" ] || { echo "usage: $0 PATH" >&2; exit 2; }
PASSWORD='<db-password>'
DIR=$(cd "$(dirname "$0")" && pwd)
DB=$(realpath -m "$1")

mkdir -p "$(dirname "$DB")"
# The server refuses CREATE DATABASE on a path still attached: disconnect everyone first
[ ! -f "$DB" ] || gfix -shut full -force 0 -user SYSDBA -password "$PASSWORD" "localhost:$DB" >/dev/null 2>&1 || true
rm -f "$DB"

sql() { isql-fb -q -bail -user SYSDBA -password "$PASSWORD" "$@"; }

sql <<EOF || { echo "create-db.sh: CREATE DATABASE '$DB' failed" >&2; exit 1; }
CREATE DATABASE 'localhost:$DB' PAGE_SIZE 16384 DEFAULT CHARACTER SET UTF8;
EOF
[ -f "$DB" ] || { echo "create-db.sh: $DB was not created" >&2; exit 1; }
# fbserver runs as root; the firebird user (Debian's service) may open the file as well
chown firebird:firebird "$DB" && chmod 0660 "$DB"

for f in "$DIR"/*.sql; do
  [ -e "$f" ] || continue
  out=$(sql -i "$f" "localhost:$DB" 2>&1) && ! grep -q 'Statement failed\|SQLSTATE' <<<"$out" || {
    printf '%s\n' "$out" >&2; echo "create-db.sh: $(basename "$f") failed" >&2; exit 1; }
  echo "create-db.sh: applied $(basename "$f")"
done
# The schemas received XML is checked against: a row of XSD_SCHEMA per db/xsd/*.xsd
id=0
out=$(for f in "$DIR"/xsd/*.xsd; do
  id=$((id + 1)); printf "INSERT INTO XSD_SCHEMA (ID, FILENAME, CONTENT) VALUES (%d, '%s', '%s');\n" \
    "$id" "$(basename "$f")" "$(sed "s/'/''/g" "$f")"
done | sql "localhost:$DB" 2>&1) && ! grep -q 'Statement failed\|SQLSTATE' <<<"$out" || {
  printf '%s\n' "$out" >&2; echo "create-db.sh: loading db/xsd failed" >&2; exit 1; }
echo "create-db.sh: loaded db/xsd"
echo "create-db.sh: created $DB"
