#!/bin/bash
# Sensor stand-in start (not part of the program). Builds what is missing (the preload library
# ptymodem.so, the stand-in, the program), covers /dev/ttyS0 with /dev/null in a private mount
# namespace so the program's port search never opens the machine's console, starts the simulated
# sensor (stubs/SensorStandIn) with the given options, runs the command (by default the program,
# in the current folder) with the preload library, then stops the stand-in.
#   stubs/run.sh [--no-sensor] [stand-in options...] [-- command...]
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(dirname "$here")
if [ -z "$SENSOR_PRIVATE_NS" ]; then
    exec env SENSOR_PRIVATE_NS=1 unshare -m --propagation private "$0" "$@"
fi
[ -e /dev/ttyS0 ] && mount --bind /dev/null /dev/ttyS0

sensor=1; link=/dev/ttyUSB0; opts=()
while [ $# -gt 0 ] && [ "$1" != "--" ]; do
    case "$1" in
        --no-sensor) sensor=0; shift ;;
        --link) link=$2; opts+=("$1" "$2"); shift 2 ;;
        *) opts+=("$1" "$2"); shift 2 ;;
    esac
done
[ "$1" = "--" ] && shift

[ "$here/ptymodem.so" -nt "$here/ptymodem.c" ] || gcc -shared -fPIC -o "$here/ptymodem.so" "$here/ptymodem.c" -ldl
standin=$here/SensorStandIn/bin/Release/net48/SensorStandIn.exe
program=$root/src/bin/Release/net48/HeliosControlApplication.exe
[ -f "$standin" ] || dotnet build -c Release -v q "$here/SensorStandIn" >/dev/null
[ -f "$program" ] || dotnet build -c Release -v q "$root/src" >/dev/null
[ $# -gt 0 ] || set -- mono "$program"

pid=
stop() { if [ -n "$pid" ]; then kill "$pid" 2>/dev/null; wait "$pid" 2>/dev/null || true; fi; rm -f "$link"; }
trap stop EXIT
trap "exit 143" TERM INT
if [ $sensor = 1 ]; then
    mono "$standin" "${opts[@]}" &
    pid=$!
    for i in $(seq 100); do [ -L "$link" ] && break; sleep 0.1; done
fi
status=0
LD_PRELOAD=$here/ptymodem.so "$@" || status=$?
exit $status
