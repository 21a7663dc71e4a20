#!/usr/bin/env bash
# Starts the stand-in servers on 127.0.0.1, then the app on the phone stand-in with its settings pointed at them.
# The phone reads one action a line from standard input (tap TEXT, type PLACEHOLDER=TEXT, pick N, choose ITEM, back).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Phone/Phone.csproj -nologo -v q >&2
dotnet build stubs/Servers/Servers.csproj -nologo -v q >&2
port=${VELDARA_PORT:-5080}
dotnet stubs/Servers/bin/Debug/net10.0/Servers.dll --urls "http://127.0.0.1:$port" >/dev/null &
servers=$!
trap 'kill $servers' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do sleep 0.2; done
VELDARA_WHEELSIZE_URL="http://127.0.0.1:$port/v1/" \
VELDARA_ACTIVATION_URL="http://127.0.0.1:$port/QuaviRoWS/WebServiceVeldaRa.dll/" \
dotnet stubs/Phone/bin/Debug/net10.0/Phone.dll "$@"
