#!/usr/bin/env bash
# Lays out a sample deployment share in the folder given: the stand-in installers and MSIs under
# EvteTo/<product>/ (no msi/ folders: the pages extract on first open) and a task sequence with
# the plug-in's four steps in Control/TS001/ts.xml. Needs wixl and mcs.
set -euo pipefail
share=${1:?usage: make-share.sh <folder>}
here=$(cd "$(dirname "$0")" && pwd)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
mkdir -p "$share"/EvteTo/{HorizonAgent,EvteToTools,AppVolumesAgent,OSOT} "$share/Control/TS001"

agent=EvteTo-Horizon-Agent-x86_64-8.0.0
tools="EvteTo Tools64"
wixl -o "$work/$agent.msi" "$here/msi/HorizonAgent.wxs"
wixl -o "$work/$tools.msi" "$here/msi/EvteToTools.wxs"
wixl -o "$share/EvteTo/AppVolumesAgent/App Volumes Agent.msi" "$here/msi/AppVolumesAgent.wxs"
mcs -nologo -d:HORIZON_AGENT -resource:"$work/$agent.msi,$agent.msi" -out:"$share/EvteTo/HorizonAgent/$agent.exe" "$here/installer/Installer.cs"
mcs -nologo -d:EVTETO_TOOLS -resource:"$work/$tools.msi,$tools.msi" -out:"$share/EvteTo/EvteToTools/EvteTo-Tools-12.1.0-x86_64.exe" "$here/installer/Installer.cs"
mcs -nologo -d:OSOT -out:"$share/EvteTo/OSOT/EvteToHorizonOSOptimizationTool-x86_64-1.0_0.exe" "$here/installer/Installer.cs"
# LGPO and sdelete are other makers' tools: placeholders that are programs with no version info.
echo 'static class Placeholder { static void Main() { } }' > "$work/placeholder.cs"
mcs -nologo -out:"$share/EvteTo/OSOT/LGPO.exe" "$work/placeholder.cs"
cp "$share/EvteTo/OSOT/LGPO.exe" "$share/EvteTo/OSOT/sdelete64.exe"

cat > "$share/Control/TS001/ts.xml" <<'XML'
<?xml version="1.0"?>
<sequence version="3.00" name="Sample" description="The plug-in's steps on the sample share">
  <group name="EvteTo" description="">
    <step type="SMS_TaskSequence_SetVariableAction" name="Security" description="">
      <defaultVarList>
        <variable name="SecurityCfg" property="SecurityCfg">-antivirus disable</variable>
      </defaultVarList>
    </step>
    <step type="HorizonAgentControl" name="Horizon Agent" description="" />
    <step type="EvteToToolsControl" name="EvteTo Tools" description="" />
    <step type="AppVolumesAgentControl" name="App Volumes Agent" description="" />
    <step type="GeneralizeControl" name="Generalize" description="" />
  </group>
</sequence>
XML
