#!/bin/bash
# Stand-in for SQL Server: builds stubs/SqlServer/SqlServer.csproj (CMS.SqlServerStub.dll, a data
# provider over SQLite through Mono's Mono.Data.Sqlite) into the given bin folder.
# CMS.dll must already be built there by the root build.sh; --no-dependencies keeps this build from
# rebuilding CMS.csproj or copying another CMS.dll over it. Mono.Data.Sqlite.dll comes from the GAC
# (package libmono-sqlite4.0-cil, pulled in by mono-complete, which needs libsqlite3-0).
# Usage: bash stubs/SqlServer/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
dotnet build "$here/SqlServer.csproj" -nologo -v q --no-dependencies -p:StubBin="$(cd "$bin" && pwd)/"
