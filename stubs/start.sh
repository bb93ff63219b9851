#!/usr/bin/env bash
# Starts the stand-ins here: OberonServer (the OBERON web service) on 127.0.0.1:21002 and
# SmartDisplay.Host (the MAUI shell) on 127.0.0.1:5080. Ctrl+C stops both.
set -euo pipefail
cd "$(dirname "$0")/.."

dotnet build stubs/OberonServer/OberonServer.csproj
dotnet build stubs/SmartDisplay.Host/SmartDisplay.Host.csproj

dotnet stubs/OberonServer/bin/Debug/net10.0/OberonServer.dll --urls http://127.0.0.1:21002 --Logging:LogLevel:Default=Warning &
OBERON_PID=$!
trap 'kill $OBERON_PID 2>/dev/null' EXIT

dotnet stubs/SmartDisplay.Host/bin/Debug/net10.0/SmartDisplay.Host.dll --urls http://127.0.0.1:5080
