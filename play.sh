#!/usr/bin/env bash
# Starts the backend stand-in and the player together (see README).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Quatelio.sln -v q -nologo >&2
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --port 8443 >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 50); do
	(exec 3<>/dev/tcp/127.0.0.1/8443) 2>/dev/null && break
	sleep 0.2
done
dotnet player/bin/Debug/net10.0/player.dll
