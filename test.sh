#!/bin/bash
# Builds the solution and runs the tests under Xvfb, on a SQL Server stand-in with a database file of their own.
set -e
cd "$(dirname "$0")"
xbuild /nologo /verbosity:quiet Solrivan.sln
rm -f tests/bin/test.db
python3 stubs/sqlserver.py tests/bin/test.db 14330 &
trap 'kill $!' EXIT
until (echo > /dev/tcp/127.0.0.1/14330) 2> /dev/null; do sleep 0.2; done
cd tests/bin
if [ -z "$DISPLAY" ]; then run="xvfb-run -a"; fi
$run nunit-console -nologo Solrivan.Tests.dll
