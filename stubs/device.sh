#!/bin/bash
# Stand-in NorvoLix unit on a pseudo-terminal pair, for running the program's serial jobs here.
#   stubs/device.sh build                 build the pty shim and the stand-in; print the shim path
#   stubs/device.sh start [air|standard]  (re)start the line and the stand-in in the background
#   stubs/device.sh stop                  stop them
# The program (and a test host) opens /tmp/ttyNorvoLix and must run with LD_PRELOAD=<shim path>
# (see stubs/ptyshim.c); the stand-in's output goes to /tmp/norvolix-device/standin.log.
set -e
HERE="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
PORT=/tmp/ttyNorvoLix
DEVICE_PORT=/tmp/ttyNorvoLixDevice
RUN=/tmp/norvolix-device
SHIM="$HERE/bin/ptyshim.so"
EXE="$HERE/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe"

build() {
    if [ ! -f "$SHIM" ] || [ "$HERE/ptyshim.c" -nt "$SHIM" ]; then
        mkdir -p "$HERE/bin"
        gcc -shared -fPIC -O2 -Wall -o "$SHIM" "$HERE/ptyshim.c" -ldl >&2
    fi
    if [ ! -f "$EXE" ] || [ -n "$(find "$HERE/DeviceStandIn" -maxdepth 1 -name '*.cs*' -newer "$EXE")" ]; then
        dotnet build "$HERE/DeviceStandIn" -nologo -v q >&2
    fi
}

stop() {
    for name in standin socat; do
        if [ -f "$RUN/$name.pid" ]; then
            pid=$(cat "$RUN/$name.pid")
            # Only the process this script started (its id may have been reused since); it is
            # gone once a zombie, which the reaper of orphans may take seconds to collect.
            if grep -qa -e socat -e DeviceStandIn "/proc/$pid/cmdline" 2>/dev/null; then
                kill "$pid"
                while [ -e "/proc/$pid" ] && ! grep -q '^State:.*Z' "/proc/$pid/status" 2>/dev/null; do sleep 0.05; done
            fi
            rm -f "$RUN/$name.pid"
        fi
    done
    rm -f "$PORT" "$DEVICE_PORT"
}

wait_for() {
    for _ in $(seq 1 200); do
        if eval "$1"; then return 0; fi
        sleep 0.1
    done
    echo "device.sh: timed out waiting for: $1" >&2
    cat "$RUN"/*.log >&2
    exit 1
}

case "$1" in
    build)
        build
        echo "$SHIM"
        ;;
    start)
        model="${2:-air}"
        build
        stop
        mkdir -p "$RUN"
        socat pty,raw,echo=0,link="$PORT" pty,raw,echo=0,link="$DEVICE_PORT" </dev/null >"$RUN/socat.log" 2>&1 &
        echo $! >"$RUN/socat.pid"
        wait_for '[ -e "$PORT" ] && [ -e "$DEVICE_PORT" ]'
        LD_PRELOAD="$SHIM" mono "$EXE" "$DEVICE_PORT" "$model" </dev/null >"$RUN/standin.log" 2>&1 &
        echo $! >"$RUN/standin.pid"
        wait_for 'grep -q "stand-in on" "$RUN/standin.log"'
        echo "NorvoLix $model stand-in running; the program's port is $PORT"
        ;;
    stop)
        stop
        ;;
    *)
        echo "usage: $0 build | start [air|standard] | stop" >&2
        exit 2
        ;;
esac
