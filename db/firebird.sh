#!/bin/bash
# Makes sure Debian's Firebird 3 runs as a process named fbserver (as root), accepting
# SYSDBA with the program's password on localhost:3050. Idempotent; run as root.
set -euo pipefail

PASSWORD='<db-password>'              # the password in FrmStarter's connection string
FOLDER=/usr/local/lib/grain-fb/       # Firebird "instance" folder seen by FrmStarter
BIN=${FOLDER}bin/fbserver
CONF=/etc/firebird/3.0/firebird.conf
REG="/etc/mono/registry/LocalMachine/software/firebird project/firebird server/instances"
LOG=/var/log/grain-fbserver.log

say() { echo "firebird.sh: $*"; }
die() { echo "firebird.sh: ERROR: $*" >&2; exit 1; }

[ "$(id -u)" = 0 ] || die "run as root"
[ -x /usr/sbin/firebird ] && command -v isql-fb >/dev/null || die "install firebird3.0-server first"

# pids of processes with one of the given names (comm); no procps needed
pids_of() {
  local f n x out=
  for f in /proc/[0-9]*/comm; do
    read -r n < "$f" 2>/dev/null || continue
    for x; do [ "$n" = "$x" ] && { f=${f#/proc/}; out+="${out:+ }${f%/comm}"; }; done
  done
  echo "$out"
}
fb_pids() { pids_of fbserver fbserver.exe; }   # fbserver.exe when FrmStarter started it
port_open() { (exec 3<>/dev/tcp/127.0.0.1/3050) 2>/dev/null; }
login_ok() {
  fbsvcmgr localhost:service_mgr -user SYSDBA -password "$PASSWORD" -info_server_version >/dev/null 2>&1
}

# 1. A copy, not a symlink: Mono takes ProcessName from /proc/PID/exe, which resolves symlinks.
mkdir -p "${FOLDER}bin"
if ! cmp -s /usr/sbin/firebird "$BIN"; then
  install -m 0755 /usr/sbin/firebird "$BIN.new" && mv -f "$BIN.new" "$BIN"
  say "installed $BIN (copy of /usr/sbin/firebird)"
fi
# FrmStarter starts "<instance>bin\fbserver.exe" when no fbserver runs
[ "$(readlink "${BIN}.exe" 2>/dev/null)" = fbserver ] || { ln -sfn fbserver "${BIN}.exe"; say "linked ${BIN}.exe -> fbserver"; }

# 2. Mono registry key HKLM\SOFTWARE\Firebird Project\Firebird Server\Instances
VALUES="<values><value name=\"DefaultInstance\" type=\"string\">$FOLDER</value></values>"
if [ "$(cat "$REG/values.xml" 2>/dev/null)" != "$VALUES" ]; then
  mkdir -p "$REG" && printf '%s\n' "$VALUES" > "$REG/values.xml"
  say "wrote $REG/values.xml (DefaultInstance=$FOLDER)"
fi

# 3. Server settings: Srp256/Srp logins; wire encryption allowed but not required
if ! grep -q '^# grain-begin' "$CONF"; then
  printf '\n# grain-begin (db/firebird.sh)\nAuthServer = Srp256, Srp\nUserManager = Srp\nWireCrypt = Enabled\n# grain-end\n' >> "$CONF"
  say "set AuthServer = Srp256, Srp; WireCrypt = Enabled in $CONF"
  [ -z "$(fb_pids)" ] || say "WARNING: fbserver already runs; restart it to apply $CONF"
fi
install -d -o firebird -g firebird -m 0770 /run/firebird3.0 /tmp/firebird

# 4. Already running: nothing to do but check
if [ -n "$(fb_pids)" ]; then
  for _ in $(seq 30); do port_open && break; sleep 1; done
  port_open || die "fbserver runs but localhost:3050 is closed"
  login_ok || die "fbserver runs but SYSDBA/$PASSWORD cannot log in"
  say "fbserver already running (pid $(fb_pids)), login ok"
  exit 0
fi

# 5. Another Firebird (e.g. Debian's service started by apt) holds the port: stop it
if port_open; then
  say "port 3050 taken by another server; stopping Debian's firebird3.0 service"
  /etc/init.d/firebird3.0 stop >/dev/null 2>&1 || true
  for _ in $(seq 20); do port_open || [ -n "$(pids_of fbguard)" ] || break; sleep 1; done
  port_open && die "localhost:3050 is taken by another process"
fi

# 6. SYSDBA password, through an embedded connection to the security database (no server up)
isql-fb -q -bail -user SYSDBA security.db <<EOF >/dev/null || die "could not set the SYSDBA password"
create or alter user SYSDBA password '$PASSWORD' using plugin Srp;
commit;
EOF
say "SYSDBA password set in security3.fdb (Srp)"

# 7. Start in the background, detached from this shell
(cd / && exec setsid nohup "$BIN" >>"$LOG" 2>&1 </dev/null) >/dev/null 2>&1 </dev/null &
for _ in $(seq 60); do port_open && break; sleep 0.5; done
port_open || die "fbserver did not open localhost:3050 (see $LOG)"
login_ok || die "SYSDBA cannot log in over localhost"
say "started $BIN as root (pid $(fb_pids)), listening on localhost:3050, login ok"
