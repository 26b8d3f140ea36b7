#!/bin/sh
# Stand-in support, not part of the real product: makes a self-signed certificate for
# 127.0.0.1/localhost (used by the SMTP and ICP stand-ins) and makes the system and Mono trust it.
# Usage (as root): certs.sh [DIR]   -> DIR/cert.pem, DIR/key.pem (DIR defaults to /tmp/intranet-certs)
# Only the last certificate made is trusted, so keep one DIR.
set -e
D=${1:-/tmp/intranet-certs}
mkdir -p "$D"
openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=localhost" \
  -addext "subjectAltName=DNS:localhost,IP:127.0.0.1,DNS:127.0.0.1" -keyout "$D/key.pem" -out "$D/cert.pem" 2>/dev/null
cp "$D/cert.pem" /usr/local/share/ca-certificates/intranet-standin.crt
update-ca-certificates >/dev/null 2>&1
cert-sync --quiet /etc/ssl/certs/ca-certificates.crt
