#!/bin/bash
# Stand-in for the blog trackback receivers: compiles Trackback.cs with Mono's mcs into Trackback.exe
# in the given bin folder. Run it as: mono Trackback.exe [port] [record file].
# Usage: bash stubs/Trackback/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
mcs -nologo -out:"$bin/Trackback.exe" -r:System.Web.dll "$here/Trackback.cs"
