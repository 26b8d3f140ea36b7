#!/usr/bin/env bash
# Builds the plug-in and its tests, starts the stand-ins the tests use, and runs the tests under Mono and Xvfb.
# Ends with a line "N passed, N failed"; exits non-zero when a test fails.
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build tests/Drarotro.Wordpress.Extensibility.Tests.csproj -v q -nologo || exit 1
# The intranet window's stand-ins (stubs/intranet: feeds :8480, SMTP :2525, ICP :8443, FTP :21) keep their data in a
# fresh temp dir (INTRANET_DADOS, where the tests write feeds and read what was sent); the tests' temp folder is there too.
intranet=$(mktemp -d)
export INTRANET_DADOS=$intranet/dados TMPDIR=$intranet/tmp
mkdir -p "$TMPDIR"
trap 'bash stubs/intranet/start.sh stop "$INTRANET_DADOS"; rm -rf "$intranet"' EXIT
bash stubs/intranet/certs.sh && bash stubs/intranet/start.sh "$INTRANET_DADOS" || { echo "0 passed, 1 failed"; exit 1; }
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
saida=$(mktemp)
xvfb-run -a mono "$runner" tests/bin/Debug/net48/Drarotro.Wordpress.Extensibility.Tests.dll -noshadow -parallel none "$@" 2>&1 | tee "$saida"
linha=$(grep -E "Total: [0-9]+" "$saida" | tail -1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$linha"); falhas=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$linha")
erros=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$linha"); saltos=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$linha")
[ -n "$linha" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - falhas - saltos)) passed, $((falhas + erros)) failed"
[ "$falhas" = 0 ] && [ "$erros" = 0 ]
