#!/bin/bash
# Stand-in for the blog trackback receivers: compiles Trackback.cs with Mono's mcs into TrackbackStub.exe
# in the given bin folder. Run it as: mono TrackbackStub.exe [port] [record file].
# Usage: bash stubs/Trackback/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
mcs -nologo -out:"$bin/TrackbackStub.exe" -r:System.Web.dll "$here/Trackback.cs"
