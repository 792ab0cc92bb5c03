#!/bin/bash
# Builds the launcher and runs it as a user would, in copies of its output folder.
cd "$(dirname "$0")/.." || exit 1
dotnet build src/haven-only-native -o out/app || exit 1
T=$(pwd -P)/out/t
pass=0 fail=0

run() {
    rm -rf "$T" && cp -a out/app "$T" && eval "$1"
    out=$(PYTHONPATH=/x PYTHONHOME=/x "$T/haven-only-native" "${@:2}" 2>&1)
    code=$?
}

expect() {
    if [ "$code" = "$1" ] && [[ $out == $2 ]]; then
        pass=$((pass + 1))
    else
        fail=$((fail + 1))
        printf 'FAILED: %s (exit %s)\n%s\n' "$3" "$code" "$out"
    fi
}

run : --profile "my demo"
expect 0 "haven.desktop --profile my demo --native-path $T/native/Haven.Desktop.exe
HAVEN_NATIVE_CLIENT=$T/native/Haven.Desktop.exe
HAVEN_SKIP_NATIVE_BUILD=1
PYTHONPATH=
PYTHONHOME=
cwd=$T" "start hands on arguments and environment"

run 'rm -r "$T/haven"'
expect 1 "*No module named 'haven'*" "core's exit code handed on"

run 'rm "$T/native/Haven.Desktop.exe"'
expect 2 "*HAVEN: [[]HAVEN.CORE.STARTUP_FAILED] The packaged runtime or native client is missing. Restore the verified package.*" "missing package reported"

run 'chmod -x "$T/runtime/pythonw.exe"'
expect 2 "*HAVEN: [[]HAVEN.CORE.STARTUP_FAILED] Core could not be started. Inspect the selected installation's private diagnostics.*" "failed start reported"

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
