#!/usr/bin/env bash
# Builds the stand-in, the plug-in and the tests, then runs the tests under Mono (inside Xvfb when no display is set).
set -euo pipefail
cd "$(dirname "$0")"
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a "$0" "$@"
dotnet build tests/BusContextMenuProvider.Tests.csproj -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/BusContextMenuProvider.Tests.dll -noshadow "$@"
