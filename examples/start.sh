#!/usr/bin/env bash
# Opens one window of the plug-in as the ERP would, on this machine's stand-ins (run as root):
#   bash examples/start.sh loja       the WooCommerce window (shop stand-in :8089, FTP for images :2121)
#   bash examples/start.sh intranet   the intranet window (stubs/intranet/start.sh: feeds, SMTP, ICP, FTP)
# The database erp_exemplo is made anew from stubs/Erp/schema.sql and examples/Host/exemplo.sql.
# The window opens under Xvfb (DISPLAY given: there instead).
set -euo pipefail
cd "$(dirname "$0")/.."
janela=${1:-loja}
export MONO_IOMAP=all
dotnet build examples/Host/Host.csproj -v q -nologo
bash stubs/Erp/pg.sh erp_exemplo
psql -q -h 127.0.0.1 -U postgres -d erp_exemplo -f examples/Host/exemplo.sql
dados=${DADOS:-/tmp/exemplo-$janela}
mkdir -p "$dados/ftp"
if [ "$janela" = intranet ]; then
  bash stubs/intranet/certs.sh
  bash stubs/intranet/start.sh "$dados"
  trap 'bash stubs/intranet/start.sh stop "$dados"' EXIT
else
  python3 stubs/shop/server.py 8089 --orders examples/Host/encomendas.json --state "$dados/loja.json" --media "$dados/media" & loja=$!
  /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$dados/ftp" -u loja -P segredo >"$dados/ftp.log" 2>&1 & ftp=$!
  trap 'kill $loja $ftp' EXIT
  sleep 1
fi
exe=examples/Host/bin/Debug/net48/Host.exe
# The ERP runs in Portuguese: the intranet feeds' numbers are read in that culture.
export LANG=pt_PT.UTF-8
if [ -n "${DISPLAY:-}" ]; then mono "$exe" "$janela"; else xvfb-run -a mono "$exe" "$janela"; fi
