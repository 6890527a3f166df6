#!/usr/bin/env bash
# ./run.sh --test     installs what is missing, builds, and runs the tests
# ./run.sh [args...]  builds when the sources changed, then starts the program with those arguments
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
EXE=$ROOT/src/bin/Debug/net48/ALMUninstaller.exe
export PATH="$ROOT/stubs:$PATH" LD_LIBRARY_PATH="$ROOT/stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
build() { local log; log=$(dotnet build -nologo -v q "$1" 2>&1) || { echo "$log" >&2; exit 1; }; }

STAMP=$ROOT/stubs/bin/built
if [ "${1:-}" = --test ] || [ ! -f "$STAMP" ] ||
   [ -n "$(find "$ROOT/src" "$ROOT/stubs" \( -name bin -o -name obj \) -prune -o -newer "$STAMP" -print -quit)" ]; then
  if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v gcc >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb gcc
  fi
  mkdir -p "$ROOT/stubs/bin"
  gcc -shared -fPIC -o "$ROOT/stubs/bin/libkernel32.so" "$ROOT/stubs/kernel32.c"
  # RegAsm is looked up in the framework's runtime folder, as on Windows.
  cp "$ROOT/stubs/RegAsm.exe" /usr/lib/mono/4.5/
  build "$ROOT/src"
  touch "$STAMP"
fi

if [ "${1:-}" = --test ]; then
  build "$ROOT/tests"
  XUNIT=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
  T=$(mktemp -d)
  trap 'rm -rf "$T"' EXIT
  HOME=$T MONO_REGISTRY_PATH=$T/registry TMPDIR=$T xvfb-run -a mono "$XUNIT" "$ROOT/tests/bin/Debug/net48/ALMUninstaller.Tests.dll" -parallel none
else
  exec mono "$EXE" "$@"
fi
