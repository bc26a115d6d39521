#!/usr/bin/env bash
# Builds every project of the solution, then runs all tests under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ixderia.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# Mono keeps HKCU under $HOME/.mono: the tests get a registry of their own.
export HOME="$(mktemp -d)" MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/bin/Debug/tests.dll
