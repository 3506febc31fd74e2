#!/usr/bin/env bash
# Starts the Zaltarex service replacement in the background and the device in the foreground (its options pass on:
# --sdk N, --datos DIR); the service stops when the device ends.
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo stubs/ZaltarexServiceJS >/dev/null
dotnet build -v q -nologo stubs/Dispositivo >/dev/null
dotnet stubs/ZaltarexServiceJS/bin/Debug/net10.0/ZaltarexServiceJS.dll >/dev/null &
servicio=$!
trap 'kill $servicio 2>/dev/null' EXIT
until (exec 3<>/dev/tcp/127.0.0.1/8790) 2>/dev/null; do sleep 0.2; done
dotnet stubs/Dispositivo/bin/Debug/net10.0/Dispositivo.dll "$@"
