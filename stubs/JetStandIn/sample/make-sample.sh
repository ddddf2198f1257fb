#!/usr/bin/env bash
# Sample LanriNor database for the stand-in of the Jet/ACE OLE DB engine (Access databases) on a machine
# without it; the Access files are SQLite files:
#   <folder>/WTData.mdb    back end, schema.sql + data.sql
#   <folder>/LanriNor.mde  front end: MSysObjects with one Access link (Type 6) per back-end table
# Usage: make-sample.sh <folder>. Re-running overwrites both files. Needs the sqlite3 CLI.
set -euo pipefail
[ $# -eq 1 ] || { echo "usage: $0 <folder>" >&2; exit 2; }
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$1"
backend="$(cd "$1" && pwd -P)/WTData.mdb"
frontend="$(dirname "$backend")/LanriNor.mde"
rm -f "$backend" "$frontend"
cat "$here/schema.sql" "$here/data.sql" | sqlite3 -bail "$backend"
db="${backend//\'/\'\'}"
# ParentId 251658241 is Access's Tables container; Flags are not used.
sqlite3 -bail "$frontend" <<SQL
CREATE TABLE MSysObjects (Id INTEGER PRIMARY KEY, ParentId INTEGER, Name TEXT, Type INTEGER, Flags INTEGER,
  Connect TEXT, [Database] TEXT, ForeignName TEXT);
ATTACH '$db' AS backend;
INSERT INTO MSysObjects (ParentId, Name, Type, Flags, Connect, [Database], ForeignName)
  SELECT 251658241, name, 6, 0, ';DATABASE=$db', '$db', name FROM backend.sqlite_master
  WHERE type = 'table' AND name NOT LIKE 'sqlite%' ORDER BY name;
SQL
