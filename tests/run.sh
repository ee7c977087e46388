#!/usr/bin/env bash
# Builds everything and runs all the tests under Mono; the last line says "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build Game.sln -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
mono "$runner" tests/bin/Debug/Tests.dll -noshadow -parallel none 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
awk '/Total:/ { gsub(",", ""); for (i = 1; i <= NF; i++) v[$i] = $(i + 1);
  t = v["Total:"]; f = v["Failed:"] + v["Errors:"]; s = v["Skipped:"];
  printf "%d passed, %d failed, %d skipped\n", t - f - s, f, s; found = 1 }
  END { if (!found) print "0 passed, 1 failed" }' "$out"
rm -f "$out"
exit "$rc"
