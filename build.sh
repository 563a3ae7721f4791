#!/bin/bash
# Builds, tests and starts the site.
#   ./build.sh test    install what is missing, build, run the tests; ends with "N passed, N failed"
#   ./build.sh start   build, then serve web/ on http://127.0.0.1:${CMS_PORT:-8080}/ (fastcgi-mono-server4 behind nginx)
#                      with the SMTP receiver on 127.0.0.1:${CMS_SMTP_PORT:-2525} (mails in ${CMS_MAIL_DIR:-/tmp/cms-mail}/new/)
set -e
cd "$(dirname "$0")"
ROOT="$(pwd)"
export MONO_IOMAP=all

install() {
    local missing=()
    command -v mono >/dev/null && command -v mcs >/dev/null || missing+=(mono-complete)
    command -v fastcgi-mono-server4 >/dev/null || missing+=(mono-fastcgi-server4)
    command -v nginx >/dev/null || missing+=(nginx-light)
    command -v gcc >/dev/null || missing+=(gcc)
    /usr/bin/python3 -c 'import aiosmtpd' 2>/dev/null || missing+=(python3-aiosmtpd)
    # The translation stand-ins (stubs/MicrosoftTranslator, stubs/TranslationsCom) translate, detect and speak with these
    for package in apertium apertium-eng-spa espeak-ng libexttextcat-data; do
        dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y "${missing[@]}"
    fi
    # The Azure storage emulator (npm azurite), into .azurite/
    [ -x .azurite/node_modules/.bin/azurite ] || npm install --no-audit --no-fund --prefix .azurite azurite@3.37.0
}

# The Azure storage emulator on 127.0.0.1: blob ${CMS_AZURITE_BLOB_PORT:-8160}, queue ${CMS_AZURITE_QUEUE_PORT:-8161},
# table ${CMS_AZURITE_TABLE_PORT:-8162}, data in memory
azurite() {
    .azurite/node_modules/.bin/azurite --silent --inMemoryPersistence --skipApiVersionCheck --loose \
        --blobHost 127.0.0.1 --blobPort "${CMS_AZURITE_BLOB_PORT:-8160}" --queueHost 127.0.0.1 --queuePort "${CMS_AZURITE_QUEUE_PORT:-8161}" \
        --tableHost 127.0.0.1 --tablePort "${CMS_AZURITE_TABLE_PORT:-8162}" &
    AZURITE_PID=$!
}

build() {
    dotnet build CMS.csproj -nologo -v q
    for stub in stubs/*/build.sh; do
        if [ -f "$stub" ]; then bash "$stub" "$ROOT/web/bin"; fi
    done
}

# The SMTP receiver (Debian's python3-aiosmtpd, run by Debian's own python3): each mail a file in
# ${CMS_MAIL_DIR:-/tmp/cms-mail}/new/ (the folder is made as a maildir when absent).
smtp() {
    /usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:"${CMS_SMTP_PORT:-2525}" -c aiosmtpd.handlers.Mailbox "${CMS_MAIL_DIR:-/tmp/cms-mail}" &
    SMTP_PID=$!
    trap 'kill $SMTP_PID 2>/dev/null || true' EXIT
}

case "$1" in
    test)
        install
        build
        dotnet build tests/CMS.Tests.csproj -nologo -v q
        for stub in stubs/*/build.sh; do
            if [ -f "$stub" ]; then bash "$stub" "$ROOT/tests/bin"; fi
        done
        # The test sites don't need their files watched; many watchers would pass the inotify limit
        export MONO_MANAGED_WATCHER=disabled
        smtp
        runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48 -name xunit.console.exe | head -1)
        set +e
        log=$(mktemp)
        mono "$runner" tests/bin/CMS.Tests.dll -noappdomain -parallel none | tee "$log"
        status=${PIPESTATUS[0]}
        # Stand-ins the tests started and that outlived the runner
        pkill -f "$ROOT/tests/bin/[A-Za-z]*Stub.exe" || true
        set -e
        summary=$(grep -E "Total: [0-9]+" "$log" | tail -1)
        total=$(echo "$summary" | sed -E 's/.*Total: ([0-9]+).*/\1/')
        failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
        errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
        skipped=$(echo "$summary" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
        failed=$((${failed:-0} + ${errors:-0}))
        echo "$((${total:-0} - failed - ${skipped:-0})) passed, $failed failed"
        [ "$status" -eq 0 ] && [ -n "$summary" ] && [ "$failed" -eq 0 ]
        ;;
    start)
        install
        build
        smtp
        azurite
        trap 'kill $SMTP_PID $AZURITE_PID 2>/dev/null || true' EXIT
        bash scripts/start.sh
        ;;
    *)
        echo "usage: $0 test|start" >&2
        exit 2
        ;;
esac
