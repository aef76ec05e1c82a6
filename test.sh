#!/usr/bin/env bash
# Builds the suite, starts the site (installing the Debian packages it needs), runs the tests
# against it and stops it again.
set -euo pipefail
cd "$(dirname "$0")"
./start.sh
trap './start.sh stop' EXIT
out=$(mktemp)
set +e
dotnet test VmSuite.slnx --no-build 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
grep -E '^(Passed|Failed)!' "$out" | awk '{p+=$6; f+=$4} END {printf "tests: %d passed, %d failed\n", p, f}'
exit $rc
