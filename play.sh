#!/usr/bin/env bash
# The start: builds the game, starts the game server stand-in on 127.0.0.1 and runs the Player
# (the console host) against it. Commands come from standard input (see README.md).
set -e
cd "$(dirname "$0")"
PORT="${PORT:-5080}"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
dotnet build Player/Player.csproj -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" >/dev/null &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
sleep 1
GAME_SERVER_URL="http://127.0.0.1:$PORT" GAME_DATA_DIR="${GAME_DATA_DIR:-$PWD/.save}" dotnet Player/bin/Debug/net10.0/Player.dll
