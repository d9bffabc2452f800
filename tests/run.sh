#!/usr/bin/env bash
# Builds the program and runs its tests under Xvfb, as on a new machine: a fresh HOME and a fresh
# Mono registry (MONO_REGISTRY_PATH), Windows paths through MONO_IOMAP, and the Explorer stand-in on PATH.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
dotnet build "$root/tests/ExcelToKml.Tests/ExcelToKml.Tests.csproj" -nologo -v q
fresh="$(mktemp -d)"
mkdir -p "$fresh/home" "$fresh/registry"
HOME="$fresh/home" MONO_REGISTRY_PATH="$fresh/registry" MONO_IOMAP=all PATH="$root/stubs/explorer:$PATH" \
  DOTNET_CLI_HOME="$fresh/home" DOTNET_NOLOGO=1 DOTNET_CLI_TELEMETRY_OPTOUT=1 \
  xvfb-run -a dotnet test "$root/tests/ExcelToKml.Tests/ExcelToKml.Tests.csproj" --no-build -nologo "$@"
