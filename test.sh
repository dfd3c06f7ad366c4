#!/usr/bin/env bash
# Builds the site and its tests, and runs the tests under Mono with xunit's console runner.
set -e
cd "$(dirname "$0")"
dotnet build tests/Radiology.Tests -v q -nologo
rm -rf run/tests
mkdir -p run/tests
set +e
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/Radiology.Tests/bin/Debug/net48/Radiology.Tests.dll -noshadow -xml run/tests.xml
status=$?
set -e
passed=$(grep -o 'passed="[0-9]*"' run/tests.xml | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' run/tests.xml | head -1 | tr -dc 0-9)
echo "tests: ${passed:-0} passed, ${failed:-0} failed"
exit $status
