#!/usr/bin/env bash
# Starts the stand-in game server on 127.0.0.1 and the player pointed at it (DUMMY_MASTER_SERVER).
# The player reads typed lines: screen, click NAME, type TEXT, wait SECONDS, quit.
# The server's console commands (announce, gift, kick, alert, maintenance, busy) go to the fifo it prints.
set -euo pipefail
cd "$(dirname "$0")"
port=${DUMMY_PORT:-20004}
dotnet build -v q --nologo stubs/Server/DummyServer.csproj >/dev/null
dotnet build -v q --nologo player/Player.csproj >/dev/null
console=$(mktemp -u /tmp/dummy-server-console.XXXX)
mkfifo "$console"
exec 3<>"$console"
dotnet stubs/Server/bin/Debug/net10.0/DummyServer.dll "$port" <&3 > dummy-server.log 2>&1 &
server=$!
trap 'kill $server; rm -f "$console"' EXIT
echo "server log: dummy-server.log; server console: echo 'announce TEXT' > $console"
sleep 1
# The player runs as a phone in Thailand (UTC+7): the lotto's countdowns read the device's local time.
TZ=Asia/Bangkok DUMMY_MASTER_SERVER=127.0.0.1:$port dotnet player/bin/Debug/net10.0/Dummy.Player.dll
