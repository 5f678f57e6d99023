#!/usr/bin/env bash
# Builds everything, brings up MariaDB and the gateway stand-in, runs the tests, then stops them.
set -euo pipefail
cd "$(dirname "$0")"
unset http_proxy HTTP_PROXY
dotnet build Game.sln
run=.run/test
# The tests start from a new database each run.
bash db/server.sh stop "$run"
rm -rf "$run/data"
bash db/server.sh start "$run"
trap 'bash db/server.sh stop "$run"' EXIT
# http_proxy is set for the test run only, never around restore or apt-get.
( . "$run/env.sh" && dotnet test Game.sln --no-build "$@" )
