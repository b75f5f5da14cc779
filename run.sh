#!/usr/bin/env bash
# ./run.sh test   builds everything and runs the tests (under xvfb-run)
# ./run.sh start  builds, starts the DataSvr and media-server stand-ins on the sample data, then ImportStream
set -e
cd "$(dirname "$0")"
dotnet build tests/ImportStream.Tests.csproj -nologo -v q
cd bin
case "$1" in
test)
    packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
    xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" ImportStream.Tests.dll -noshadow -parallel none
    ;;
start)
    trap 'kill $(jobs -p) 2>/dev/null' EXIT
    mono DataSvrServer.exe ImportStream.db3 &
    mono MediaServer.exe admin admin cam101 cam201 spare1 spare2 &
    sleep 1
    if [ -n "$DISPLAY" ]; then mono ImportStream.exe; else xvfb-run -a mono ImportStream.exe; fi
    ;;
*)
    echo "usage: $0 test|start"
    exit 1
    ;;
esac
