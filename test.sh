#!/usr/bin/env bash
# Builds every project (program, stubs, tests) and runs the tests under Mono and Xvfb.
set -eu
cd "$(dirname "$0")"
dotnet build SyriTia.sln -nologo -v q
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# the tests start the SQL Server stand-in on a free local port: point the tests' settings at it
port=$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')
sed -i "s/key=\"SqlServer\" value=\"[^\"]*\"/key=\"SqlServer\" value=\"127.0.0.1,$port\"/" tests/bin/Debug/net48/SyriTia.Inquiry.Tests.dll.config
status=0
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/bin/Debug/net48/SyriTia.Inquiry.Tests.dll \
    -parallel none -xml tests/bin/results.xml || status=$?
python3 - tests/bin/results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print("%d passed, %d failed" % (int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", "0"))))
PY
exit $status
