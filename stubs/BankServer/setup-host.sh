#!/usr/bin/env bash
# Stand-in for the bank's server (not the real server): run setup for stubs/BankServer. As root, and
# safe to run again: maps the app's three environment hosts to 127.0.0.1 in /etc/hosts, makes a small
# CA and a server certificate for those names with openssl, and trusts the CA system-wide so .NET's
# HttpClient on this machine accepts the server. Prints the server certificate path (its key is beside
# it as .key); the server reads it from there by default (BANKSERVER_CERT_DIR / BANKSERVER_CERT move it).
set -euo pipefail
DIR="${BANKSERVER_CERT_DIR:-/tmp/bankserver-cert}"
HOSTS=(app.customer.example app.staging.customer.example app.testqa.customer.example)

[ "$(id -u)" -eq 0 ] || { echo "setup-host.sh: run as root" >&2; exit 1; }
if ! command -v openssl >/dev/null || ! command -v update-ca-certificates >/dev/null; then
  apt-get update -qq >&2 && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq openssl ca-certificates >&2
fi

for h in "${HOSTS[@]}"; do
  awk -v h="$h" '$1 == "127.0.0.1" { for (i = 2; i <= NF; i++) if ($i == h) f = 1 } END { exit !f }' /etc/hosts \
    || echo "127.0.0.1 $h" >> /etc/hosts
done

mkdir -p "$DIR"
cd "$DIR"
sans="DNS:localhost,IP:127.0.0.1$(printf ',DNS:%s' "${HOSTS[@]}")"
if ! { [ -s server.crt ] && [ -s server.key ] && [ -s ca.crt ] && openssl x509 -checkend 86400 -noout -in server.crt >/dev/null \
       && openssl verify -CAfile ca.crt server.crt >/dev/null 2>&1 \
       && [ "$(cat sans.txt 2>/dev/null)" = "$sans" ]; }; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=BankServer stand-in CA" \
    -addext "basicConstraints=critical,CA:TRUE" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout ca.key -out ca.crt 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=${HOSTS[0]}" -keyout server.key -out server.csr 2>/dev/null
  printf 'subjectAltName=%s\nbasicConstraints=CA:FALSE\nkeyUsage=digitalSignature,keyEncipherment\nextendedKeyUsage=serverAuth\n' "$sans" > server.ext
  openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 825 -extfile server.ext -out server.crt 2>/dev/null
  echo "$sans" > sans.txt
  chmod 644 server.key server.crt ca.crt
fi

if ! cmp -s ca.crt /usr/local/share/ca-certificates/bankserver-ca.crt; then
  cp ca.crt /usr/local/share/ca-certificates/bankserver-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi
echo "$DIR/server.crt"
