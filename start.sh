#!/usr/bin/env bash
# Starts the game server stand-in and the app through the Android launcher stand-in, with the settings pointing the app at
# the server (see README, "Start"). Standard input goes to the launcher; "restart" starts the app again with the same
# local storage and server, as the icon does after the process went. The server stops when the app or the input ends.
set -u
cd "$(dirname "$0")"
export WELNEREL_SERVER="${WELNEREL_SERVER:-http://127.0.0.1:5080}"
export WELNEREL_LOCAL_STORAGE="${WELNEREL_LOCAL_STORAGE:-${XDG_DATA_HOME:-$HOME/.local/share}/WelneRel}"
server= app= part= fifo="$(mktemp -u)"
trap 'exec 4>&- 2>/dev/null; [ -n "$app" ] && wait "$app"; [ -n "$server" ] && kill "$server" 2>/dev/null && wait "$server"; rm -f "$fifo"' EXIT
trap '' PIPE

dotnet build stubs/GameServer/GameServer.csproj -nologo -v q >&2 || exit 1
dotnet build stubs/Android/Launcher/Launcher.csproj -nologo -v q >&2 || exit 1

answers() { curl -sf -o /dev/null "$WELNEREL_SERVER/start/status.json"; }
if ! answers; then
	dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll >&2 & server=$!
	until answers; do
		kill -0 "$server" 2>/dev/null || { echo "The game server stand-in did not start." >&2; exit 1; }
		sleep 0.5
	done
	# A new server knows no player: a login saved against an earlier one would be refused, so it is dropped.
	rm -f "$WELNEREL_LOCAL_STORAGE"/Settings-*
fi
mkdir -p "$WELNEREL_LOCAL_STORAGE"

start_app() {
	mkfifo "$fifo"
	dotnet stubs/Android/Launcher/bin/Debug/net10.0/Launcher.dll < "$fifo" & app=$!
	exec 4> "$fifo"
	rm -f "$fifo"
}

start_app
while kill -0 "$app" 2>/dev/null; do
	IFS= read -r -t 1 line
	case $? in
	0) line=$part$line part= ;;
	1) break ;;
	*) part=$part$line; continue ;;
	esac
	if [ "$line" = restart ]; then
		echo quit >&4; exec 4>&-; wait "$app"
		start_app
	else
		echo "$line" >&4 2>/dev/null
	fi
done
