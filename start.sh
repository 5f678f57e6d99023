#!/usr/bin/env bash
# The start: brings up MariaDB and the gateway stand-in, then runs the game's player with the given settings folder.
# Usage: ./start.sh [settings-folder]   (input lines on standard input: click, type, drag, key, touch, wait, screen)
set -euo pipefail
cd "$(dirname "$0")"
unset http_proxy HTTP_PROXY
settings=$(realpath -m "${1:-.run/settings}")
dotnet build player/Player.csproj >&2
run=.run/start
bash db/server.sh start "$run" >&2
trap 'bash db/server.sh stop "$run" >&2' EXIT
( . "$run/env.sh" && dotnet player/bin/Debug/net10.0/Player.dll "$settings" )
