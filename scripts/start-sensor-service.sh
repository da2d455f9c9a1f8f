#!/usr/bin/env bash
# Starts the event-bus stand-in on 127.0.0.1:PORT (default 4561) and the Fixed Sensor Manager
# service (018) under mono-service, its folders laid out in run/fsm from PelveTor/data and
# the stand-in sensor DLL. "start-sensor-service.sh stop" stops both.
set -eu
cd "$(dirname "$0")/.."
dir=$PWD/run/fsm
if [ "${1:-}" = stop ]; then
  kill "$(cat "$dir/service.lock")" "$(cat "$dir/eventbus.pid")"
  exit 0
fi
port=${1:-4561}
for p in PelveTor/PelveTor.csproj stubs/EventBusServer/EventBusServer.csproj stubs/InlineSensor/InlineSensor.csproj examples/SensorCommand/SensorCommand.csproj; do
  dotnet build "$p" -nologo -v q -clp:ErrorsOnly
done
rm -rf "$dir" && mkdir -p "$dir" && cp -r PelveTor/data/* "$dir/"
sed -i "s|<Name>Message Port</Name><Value>[0-9]*</Value>|<Name>Message Port</Name><Value>$port</Value>|" "$dir/EventBus/config.xml"
cp stubs/InlineSensor/bin/Debug/net48/InlineSensor.dll "$dir/ASSensors/"
mono stubs/EventBusServer/bin/Debug/net48/EventBusServer.exe "$port" stubs/EventBusServer/ConnectionTable.xml >"$dir/eventbus.log" 2>&1 &
echo $! >"$dir/eventbus.pid"
sleep 1
bin=$PWD/PelveTor/bin/Debug/net48
WAIAS_DATA_DIR=$dir mono-service -l:"$dir/service.lock" -d:"$bin" "$bin/PelveTor.exe"
echo "event bus on 127.0.0.1:$port, service started; try: mono examples/SensorCommand/bin/Debug/net48/SensorCommand.exe $port SENSOR1 T1 P1"
