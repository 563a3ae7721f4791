#!/bin/bash
# Stand-in for the SalesForce partner SOAP API and OAuth token endpoint: builds SalesForceStub.exe (run it with mono)
# into the given bin folder, with the Lead schema SalesForceStub.Lead.xml next to it.
# Usage: bash stubs/SalesForce/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
here="$(cd "$(dirname "$0")" && pwd)"
mkdir -p "$bin"
mcs -nologo -r:System.Xml.Linq -r:System.Web -out:"$bin/SalesForceStub.exe" "$here"/*.cs
cp "$here/Lead.xml" "$bin/SalesForceStub.Lead.xml"
