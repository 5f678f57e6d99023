#!/usr/bin/env bash
# Brings up (or stops) MariaDB with the game's database and the gateway stand-in (stubs/GameServer).
#   db/server.sh start <dir>   installs mariadb-server if absent, starts mysqld on <dir>/data with its socket at <dir>/mysqld.sock,
#                              loads db/schema.sql into a new data folder, starts the gateway on a free port of 127.0.0.1 and writes <dir>/env.sh
#                              (export http_proxy=http://127.0.0.1:<port> and GAME_DB_SOCKET) for the game or the tests to source.
#   db/server.sh stop <dir>    stops both.
set -euo pipefail

cmd="${1:?usage: db/server.sh start|stop <dir>}"
dir="${2:?usage: db/server.sh start|stop <dir>}"
root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
mkdir -p "$dir"
dir="$(cd "$dir" && pwd)"
socket="$dir/mysqld.sock"
# Never send the package managers' own traffic through the gateway.
unset http_proxy HTTP_PROXY

stop_pid()
{
	local file="$1"
	if [ -f "$file" ]; then
		local pid
		pid="$(cat "$file")"
		if kill "$pid" 2>/dev/null; then
			for _ in $(seq 1 100); do
				kill -0 "$pid" 2>/dev/null || break
				sleep 0.1
			done
		fi
		rm -f "$file"
	fi
}

case "$cmd" in
start)
	if ! command -v mariadbd >/dev/null && ! command -v mysqld >/dev/null && [ ! -x /usr/sbin/mariadbd ]; then
		apt-get update
		DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server </dev/null
	fi
	export PATH="$PATH:/usr/sbin"
	mysqld_bin="$(command -v mariadbd || command -v mysqld)"

	stop_pid "$dir/gateway.pid"
	stop_pid "$dir/mysqld.pid"

	if [ ! -d "$dir/data/mysql" ]; then
		mkdir -p "$dir/data"
		mariadb-install-db --no-defaults --datadir="$dir/data" --user="$(id -un)" --auth-root-authentication-method=normal >"$dir/install-db.log" 2>&1
	fi
	"$mysqld_bin" --no-defaults --datadir="$dir/data" --socket="$socket" --pid-file="$dir/mysqld.pid" --skip-networking \
		--user="$(id -un)" --log-error="$dir/mysqld.err" </dev/null >/dev/null 2>&1 &
	for _ in $(seq 1 300); do
		mariadb-admin --no-defaults --socket="$socket" -uroot ping >/dev/null 2>&1 && break
		sleep 0.1
	done
	mariadb-admin --no-defaults --socket="$socket" -uroot ping >/dev/null || { cat "$dir/mysqld.err"; exit 1; }
	# The schema is loaded into a new data folder only, so the accounts stay from one start to the next.
	if ! mariadb --no-defaults --socket="$socket" -uroot -e "USE compass2012" 2>/dev/null; then
		mariadb --no-defaults --socket="$socket" -uroot <"$root/db/schema.sql"
	fi

	dotnet build "$root/stubs/GameServer/GameServer.csproj" --artifacts-path "$dir/build" >"$dir/gateway-build.log" 2>&1 || { cat "$dir/gateway-build.log"; exit 1; }
	GAME_DB_SOCKET="$socket" nohup dotnet "$dir/build/bin/GameServer/debug/GameServer.dll" 0 </dev/null >"$dir/gateway.log" 2>&1 &
	echo $! >"$dir/gateway.pid"
	port=""
	for _ in $(seq 1 300); do
		port="$(sed -n 's/^listening \([0-9]*\)$/\1/p' "$dir/gateway.log")"
		[ -n "$port" ] && break
		sleep 0.1
	done
	[ -n "$port" ] || { cat "$dir/gateway.log"; exit 1; }
	printf 'export http_proxy=http://127.0.0.1:%s\nexport GAME_DB_SOCKET=%s\n' "$port" "$socket" >"$dir/env.sh"
	echo "gateway on 127.0.0.1:$port, database socket $socket; source $dir/env.sh"
	;;
stop)
	stop_pid "$dir/gateway.pid"
	stop_pid "$dir/mysqld.pid"
	;;
*)
	echo "usage: db/server.sh start|stop <dir>" >&2
	exit 2
	;;
esac
