#!/bin/bash
# Stand-in for msvcrt.dll (_mkdir, _rmdir, _unlink) for 035_CMSDirectoryProviderWin32:
# compiles msvcrt.c into $1/libmsvcrt-stub.so and maps msvcrt.dll to it in $1/CMS.dll.config.
# Usage: bash stubs/Msvcrt/build.sh <bin folder>
set -e
bin="${1:?usage: build.sh <bin folder>}"
mkdir -p "$bin"
gcc -shared -fPIC -O2 -o "$bin/libmsvcrt-stub.so" "$(dirname "$0")/msvcrt.c"
cat > "$bin/CMS.dll.config" <<'XML'
<configuration>
  <dllmap dll="msvcrt.dll" target="libmsvcrt-stub.so" />
</configuration>
XML
