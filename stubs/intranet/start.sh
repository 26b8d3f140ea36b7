#!/bin/bash
# Starts the intranet window's stand-ins (not the real servers) in the background on 127.0.0.1:
# intranet feeds http :8480, SMTP (STARTTLS) :2525, ICP SOAP https :8443, FTP :21 (run as root).
#   start.sh [DIR]       DIR (default /tmp/intranet): feeds *.xml + marks.json, mail/ (*.eml),
#                        icp/ (requests), ftp/site, ftp/icp/{GT,EF}, *.pid, *.log. Feeds and
#                        ftp/icp/EF are copied from exemplo/ when DIR has no suppliers.xml.
#                        The certificate is made once (certs.sh) in /tmp/intranet-certs.
#   start.sh stop [DIR]  stops them.
aqui=$(cd "$(dirname "$0")" && pwd)
C=/tmp/intranet-certs
if [ "$1" = stop ]; then
  D=${2:-/tmp/intranet}
  for f in "$D"/*.pid; do [ -e "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done
  exit 0
fi
D=${1:-/tmp/intranet}
for p in 8480 2525 8443 21; do
  (echo >/dev/tcp/127.0.0.1/$p) 2>/dev/null && { echo "port $p is already in use (start.sh stop DIR?)"; exit 1; }
done
mkdir -p "$D"
[ -e "$C/cert.pem" ] || "$aqui/certs.sh" "$C" || exit 1
[ -e "$D/suppliers.xml" ] || cp -r "$aqui/exemplo/." "$D/"
py="/usr/bin/python3 -W ignore"
arranca() { nome=$1; shift; $py "$@" >"$D/$nome.log" 2>&1 & echo $! >"$D/$nome.pid"; }
arranca intranet "$aqui/intranet.py" --data "$D" --port 8480
arranca smtp "$aqui/smtp.py" --out "$D/mail" --cert "$C/cert.pem" --key "$C/key.pem" --port 2525
arranca icp "$aqui/icp.py" --out "$D/icp" --cert "$C/cert.pem" --key "$C/key.pem" --port 8443
arranca ftp "$aqui/ftp.py" --root "$D/ftp" --port 21
for p in 8480 2525 8443 21; do
  for i in $(seq 50); do (echo >/dev/tcp/127.0.0.1/$p) 2>/dev/null && break; sleep 0.1; done
done
for f in "$D"/*.pid; do
  kill -0 "$(cat "$f")" 2>/dev/null || { echo "$(basename "$f" .pid) did not start, see ${f%.pid}.log"; exit 1; }
done
echo "Intranet (InitializeIntranet URL): http://127.0.0.1:8480/melribex/   marks: http://127.0.0.1:8480/_marks"
echo "SMTP 127.0.0.1:2525 (STARTTLS) -> $D/mail   ICP https://127.0.0.1:8443/WS_I2C/Servicios.svc -> $D/icp"
echo "FTP ftp://127.0.0.1 (ftp-site -> $D/ftp/site, ftp-icp -> $D/ftp/icp)"
