#!/usr/bin/env bash
# Builds the whole solution, then runs every test project (tests/*.Tests) with the xunit
# console runner under Mono and Xvfb, and prints one closing line with the counts.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The tests write the registry: they get one of their own, not the machine user's.
export MONO_REGISTRY_PATH="$(mktemp -d)"
dotnet build SpeechExec.sln -c Release -nologo -clp:ErrorsOnly || exit 1
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
passed=0; failed=0; rc=0
for dll in tests/*.Tests/bin/Release/*.Tests.dll; do
    xml="$(mktemp)"
    xvfb-run -a mono "$runner" "$dll" -noshadow -noappdomain -xml "$xml" || rc=1
    p=$(grep -o 'passed="[0-9]*"' "$xml" | head -1 | tr -dc 0-9); f=$(grep -o 'failed="[0-9]*"' "$xml" | head -1 | tr -dc 0-9)
    passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
    [ -n "$p" ] || rc=1
    rm -f "$xml"
done
echo "Tests: $passed passed, $failed failed"
[ "$failed" -eq 0 ] || rc=1
exit $rc
