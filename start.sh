#!/usr/bin/env bash
# Starts the SQL Server stand-in on db/schema.sql and the .sql files named here, waits for its port,
# then starts SyriTia Inquiry. Usage: bash start.sh [data.sql ...]
set -eu
cd "$(dirname "$0")"
dotnet build SyriTia.sln -nologo -v q
port=$(sed -n 's/.*key="SqlServer" value="[^,]*,\([0-9]*\)".*/\1/p' src/App.config)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$port" db/schema.sql "$@" &
server=$!
trap 'kill $server' EXIT
until (echo > /dev/tcp/127.0.0.1/"$port") 2>/dev/null; do
    kill -0 $server
    sleep 0.5
done
mono src/bin/Debug/net48/SyriTia.Inquiry.exe
