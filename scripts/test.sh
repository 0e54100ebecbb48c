#!/usr/bin/env bash
# Builds everything and runs every test (xunit 2.9.3 console runner under Mono).
set -uo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
dotnet build "$ROOT/tests/Lanravia.Link.Tests.csproj" -nologo -v q || exit 1
OUT="$ROOT/tests/bin/Debug/net48"
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
LOG="$(mktemp)"
(cd "$OUT" && LD_LIBRARY_PATH="$OUT" mono "$RUNNER" Lanravia.Link.Tests.dll -noshadow -parallel none) 2>&1 | tee "$LOG"
status=${PIPESTATUS[0]}
summary=$(grep -E "Total: [0-9]+" "$LOG" | tail -1)
rm -f "$LOG"
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$total" -gt 0 ]
