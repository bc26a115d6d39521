#!/usr/bin/env bash
# Builds every project of the solution, then runs all tests under Mono on a virtual display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ixderia.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The tests run from a folder laid out as an install (<install>/BinA/, as setup expects), and
# Mono keeps HKCU under $HOME/.mono: the tests get a registry of their own.
export IXDERIA_ROOT="$PWD" HOME="$(mktemp -d)" MONO_IOMAP=all
bin="$HOME/install/BinA"
mkdir -p "$bin"
cp -r tests/bin/Debug/. "$(dirname "$runner")"/. "$bin"
cd "$bin"
timeout 900 xvfb-run -a mono xunit.console.exe tests.dll -noshadow -parallel none -maxthreads 1 "$@"
