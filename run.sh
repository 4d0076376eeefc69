#!/usr/bin/env bash
# Starts the setup program with the stand-ins it needs: bash run.sh
# Under Xvfb when there is no display. UPDATES=folder names the update packages' folder.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build TELTETEC.sln -nologo -v q || exit 1
bin=TELTETEC.Setup/bin/Debug/net48
cp stubs/CassiniDev4/bin/Debug/net48/CassiniDev4.exe "$bin/"
mono stubs/InstallationService/bin/Debug/net48/InstallationService.exe 8091 & p1=$!
UPDATES=${UPDATES:-stubs/UpdateService/bin/Debug/net48/packages}
mkdir -p "$UPDATES"
mono stubs/UpdateService/bin/Debug/net48/UpdateService.exe "$UPDATES" 8092 & p2=$!
p3=
if [ -z "${DISPLAY:-}" ]; then
  Xvfb :77 -screen 0 1280x1024x24 & p3=$!
  export DISPLAY=:77
fi
trap 'kill $p1 $p2 $p3 2>/dev/null' EXIT
sleep 1
mono "$bin/TELTETEC.Setup.exe"
