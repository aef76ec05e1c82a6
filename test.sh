#!/usr/bin/env bash
# Builds the suite and runs its tests on a clean checkout; installs the Debian packages it needs.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete
fi
dotnet build VmSuite.slnx
out=$(mktemp)
set +e
dotnet test VmSuite.slnx --no-build 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
grep -E '^(Passed|Failed)!' "$out" | awk '{p+=$6; f+=$4} END {printf "tests: %d passed, %d failed\n", p, f}'
exit $rc
