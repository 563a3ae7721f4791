#!/bin/bash
# Stand-in for the Translations.com SOAP services: builds TranslationsComStub.exe (run it with mono) into the
# given bin folder, with the apertium runner of stubs/MicrosoftTranslator.
# Usage: bash stubs/TranslationsCom/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
mcs -nologo -r:System.Xml.Linq -out:"$bin/TranslationsComStub.exe" "$here"/*.cs "$here/../MicrosoftTranslator/Apertium.cs"
