#!/usr/bin/env bash
# test: installs what is missing, builds, runs the tests on a fresh database
# start: starts the SQL Server stand-in (database in data/) and the program
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null && command -v xvfb-run >/dev/null || { apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth; }
dotnet build tests -c Release -v q -nologo
if [ "$1" = test ]; then data=$(mktemp -d); else data=data; fi
python3 stubs/sqlserver.py "$data" & server=$!
trap 'kill $server' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && break; sleep 0.2; done
if [ "$1" = test ]; then
  timeout 900 xvfb-run -a -s "-screen 0 1280x1024x24" mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Release/net48/Template1.Tests.dll -parallel none
else
  mono src/bin/Release/net48/Template1.exe
fi
