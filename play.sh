#!/usr/bin/env bash
# Starts the game: the server stand-in (stubs/GameServer) and the start (host/), pointed at each
# other on loopback. Commands are read from standard input, or from the file named as argument.
# Settings: GAME_DATA_DIR (save folder, default ./data), GAME_PORT (server port, default 7777).
set -e
cd "$(dirname "$0")"
dotnet build Game.slnx -v q --nologo -clp:ErrorsOnly >&2
export GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/data}"
export GAME_SERVER="127.0.0.1:${GAME_PORT:-7777}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$GAME_SERVER" >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet host/bin/Debug/net10.0/Host.dll "$@"
