#!/usr/bin/env bash
# ./run.sh start: builds and starts the storage emulator, the sites and the link validator; Ctrl-C stops them.
# ./run.sh test:  installs what is missing, builds, starts what the tests need, runs the tests, stops it all.
set -euo pipefail
cd "$(dirname "$0")"
RUN=$PWD/.run
export MONO_IOMAP=all

install() {
    local missing=""
    for package in mono-complete mono-fastcgi-server4 nginx-light sqlite3 curl; do
        dpkg -s $package > /dev/null 2>&1 || missing="$missing $package"
    done
    if [ -n "$missing" ]; then
        apt-get update
        DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
    fi
    [ -x node_modules/.bin/azurite ] || npm ci --no-fund --no-audit
}

wait_for() {
    for _ in $(seq 60); do
        (echo > /dev/tcp/127.0.0.1/$1) 2> /dev/null && return 0
        sleep 1
    done
    echo "nothing listens on port $1" >&2
    return 1
}

start_services() {
    mkdir -p "$RUN"
    local db=WebRole1/App_Data/aspnetdb
    [ -f $db.sqlite ] || sqlite3 $db.sqlite < $db.sql
    node_modules/.bin/azurite --silent --skipApiVersionCheck --disableTelemetry "$@" \
        > "$RUN/azurite.log" 2>&1 &
    for site in 9001:LinkShareSite 9005:ReminderService_WebRole 9006:WebRole1; do
        fastcgi-mono-server4 /applications=/:"$PWD/${site#*:}" /socket=tcp:127.0.0.1:${site%%:*} \
            > "$RUN/fastcgi-${site%%:*}.log" 2>&1 &
    done
    nginx -p "$PWD/" -c nginx.conf &
    for port in 10000 10001 10002 9001 9005 9006 8001; do wait_for $port; done
    # The first request compiles a site's pages, and LinkShareSite's creates the links table for the validator.
    for page in 8001/Default.aspx 8005/_Default.aspx 8006/Default.aspx; do
        curl -s -o /dev/null http://127.0.0.1:$page
    done
}

stop_services() {
    kill $(jobs -p) 2> /dev/null || true
    wait 2> /dev/null || true
}

case "${1:-}" in
    start)
        dotnet build LinkShare.slnx
        trap stop_services EXIT
        start_services --location "$RUN/azurite"
        mono LinkValidatorHost/bin/Debug/net48/LinkValidatorHost.exe &
        echo "Sites: http://127.0.0.1:8001/Default.aspx http://127.0.0.1:8005/_Default.aspx http://127.0.0.1:8006/"
        wait
        ;;
    test)
        install
        dotnet build LinkShare.slnx
        trap stop_services EXIT
        # The tests start from empty storage each run.
        start_services --inMemoryPersistence
        dotnet test LinkShare.slnx --no-build
        ;;
    *)
        echo "usage: $0 start|test" >&2
        exit 2
        ;;
esac
