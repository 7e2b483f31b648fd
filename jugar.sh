#!/usr/bin/env bash
# The game's start: builds it, starts the server stand-in on 127.0.0.1 with the accounts given
# here (usuario contraseña merlines ...), and runs the example with the game's origin pointed at it.
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo example/Ejemplo.csproj > /dev/null
dotnet build -v q -nologo stubs/Servidor/Servidor.csproj > /dev/null
puerto=${PUERTO:-5080}
dotnet stubs/Servidor/bin/Debug/net10.0/Servidor.dll "$puerto" "$@" &
servidor=$!
trap 'kill $servidor' EXIT
until (echo > /dev/tcp/127.0.0.1/$puerto) 2> /dev/null; do sleep 0.2; done
SOLRENIA_ORIGEN=http://127.0.0.1:$puerto dotnet example/bin/Debug/net10.0/Ejemplo.dll
