#!/usr/bin/env bash
# Assembles a run folder for the exporter on a machine without Windows: WTCAMInterface.exe as built,
# the stand-ins for the Access engine (JetStandIn.dll, registered by WTCAMInterface.exe.config) and the
# shape module (WTxTShape.exe), the sample LanriNor database, and WTCAMInterface.cfg pointing at it.
# Beside them the library's example Dialogs.exe with the same configuration and the stand-ins of the
# licence-server setter program (OBRETIX-SetSentinelServer.exe) and the reporting application
# (WTReporting.exe).
# Usage (after `dotnet build GalviDex.sln`): stubs/make-run-folder.sh <folder>
set -euo pipefail
[ $# -eq 1 ] || { echo "usage: $0 <folder>" >&2; exit 2; }
root="$(cd "$(dirname "$0")/.." && pwd)"
mkdir -p "$1"
run="$(cd "$1" && pwd -P)"
cp "$root"/003_GalviDex/bin/WTCAMInterface/Debug/*.exe "$root"/003_GalviDex/bin/WTCAMInterface/Debug/*.dll "$run"/
cp "$root"/stubs/JetStandIn/bin/JetStandIn/Debug/JetStandIn.dll "$root"/stubs/WTxTShape/bin/WTxTShape/Debug/WTxTShape.exe "$run"/
cp "$root"/stubs/JetStandIn/JetStandIn.config "$run"/WTCAMInterface.exe.config
cp "$root"/003_GalviDex/examples/Dialogs/bin/Dialogs/Debug/*.exe "$root"/stubs/SetSentinelServer/bin/SetSentinelServer/Debug/*.exe \
  "$root"/stubs/WTReporting/bin/WTReporting/Debug/WTReporting.exe "$run"/
cp "$root"/stubs/JetStandIn/JetStandIn.config "$run"/Dialogs.exe.config
bash "$root"/stubs/JetStandIn/sample/make-sample.sh "$run"
cat > "$run"/WTCAMInterface.cfg <<CFG
[WTCAMInterface]
LanriNorAppPath=$run/LanriNor.mde
OutputPath=$run/Exchange
UserModelsPath=$run/UserModels
SelectCutData=False
CFG
