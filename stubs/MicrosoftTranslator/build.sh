#!/bin/bash
# Stand-in for Microsoft Translator: builds MicrosoftTranslatorStub.exe (run it with mono) into the given bin folder.
# Usage: bash stubs/MicrosoftTranslator/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
mcs -nologo -r:System.Web -out:"$bin/MicrosoftTranslatorStub.exe" "$here"/*.cs
