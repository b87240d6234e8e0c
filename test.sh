#!/usr/bin/env bash
# Builds the solution (Release) and runs the xunit tests under Mono with a virtual display.
# Ends with a plain "N passed, N failed" line.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build UserDrivenApplications.slnx -c Release -nologo -v q || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
# the tests' own home: a registry and file-dialog settings of their own, whatever runs of the program left in the user's
HOME=$(mktemp -d) xvfb-run -a timeout 1200 mono "$runner" tests/bin/Release/net48/UserDrivenApplications.Tests.dll -parallel none -noappdomain 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
line=$(grep -E 'Total: [0-9]+' "$out" | tail -n 1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$line" ]; then echo "0 passed, 1 failed"; exit 1; fi
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
exit $rc
