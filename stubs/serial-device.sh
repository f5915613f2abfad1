#!/usr/bin/env bash
# Stand-in for a serial device, for tests and tries only: this machine has no serial hardware.
# socat joins two pseudo-terminals: the port side is linked as /dev/ttyUSB<n>, where Mono's
# SerialPort.GetPortNames lists it, and the device side as $SERIAL_DEVICE (default
# /tmp/x-serialport-device), which a person or a test reads and writes. The command given is run
# with modem-lines.c preloaded, so that Mono can open the pty as a serial port, and with
# SERIAL_PORT and SERIAL_DEVICE set; without a command, it waits until stopped (Ctrl+C).
# Usage: stubs/serial-device.sh [command ...]
set -eu
here=$(cd "$(dirname "$0")" && pwd)
lib=$here/bin/libmodemlines.so
mkdir -p "$here/bin"
[ "$lib" -nt "$here/modem-lines.c" ] || gcc -shared -fPIC -O2 -o "$lib" "$here/modem-lines.c" -ldl

n=0
while [ -e "/dev/ttyUSB$n" ] || [ -L "/dev/ttyUSB$n" ]; do n=$((n + 1)); done
export SERIAL_PORT=/dev/ttyUSB$n
export SERIAL_DEVICE=${SERIAL_DEVICE:-/tmp/x-serialport-device}

socat "pty,raw,echo=0,link=$SERIAL_PORT" "pty,raw,echo=0,link=$SERIAL_DEVICE" &
pid=$!
trap 'kill $pid 2>/dev/null; rm -f "$SERIAL_PORT" "$SERIAL_DEVICE"' EXIT
for _ in $(seq 50); do [ -e "$SERIAL_PORT" ] && [ -e "$SERIAL_DEVICE" ] && break; sleep 0.1; done
# Both ends stay open here, so that closing the port or the device side does not end socat.
exec 3<>"$SERIAL_PORT" 4<>"$SERIAL_DEVICE"
echo "serial device: port $SERIAL_PORT, device side $SERIAL_DEVICE"

if [ $# -gt 0 ]; then
    LD_PRELOAD=$lib "$@"
else
    wait $pid
fi
