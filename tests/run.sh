#!/bin/sh
# Builds the launcher and runs it as a user would, with the stand-in installer in its archive.
cd "$(dirname "$0")/.." || exit 1
dotnet build src || exit 1
tmp=$(mktemp -d)
got=$(TMPDIR=$tmp mono src/bin/Debug/net48/IB8SetupAutoExtract.exe plain "my arg" "-dir=C:\My Files")
want="-exePath=$(pwd -P)/src/bin/Debug/net48
plain
my arg
-dir=C:\My Files"
if [ "$got" = "$want" ] && [ -z "$(ls -A "$tmp")" ]; then
    rmdir "$tmp"
    echo "1 passed, 0 failed"
else
    printf 'got:\n%s\nleft in the temporary folder:\n' "$got"
    ls -A "$tmp"
    echo "0 passed, 1 failed"
    exit 1
fi
