#!/usr/bin/env bash
# The start: maps the app's hosts to this machine and trusts the server stand-in's certificate, starts
# the bank-server stand-in (stubs/BankServer) on https://127.0.0.1:443, then launches the app from its
# launcher activity (examples/Start) and prints the sign-on screen. Pass --keep-running to keep it up.
set -euo pipefail
cd "$(dirname "$0")/.."
bash stubs/BankServer/setup-host.sh >/dev/null
if ! out=$(dotnet build LORVAZO.slnx -v q -nologo 2>&1); then echo "$out" | grep -E ' error ' | sort -u; exit 1; fi
dotnet run --no-build --project stubs/BankServer -- --urls https://127.0.0.1:443 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 100); do
  curl -s -o /dev/null https://app.customer.example/ && break
  sleep 0.2
done
dotnet run --no-build --project examples/Start -- "$@"
