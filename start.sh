#!/bin/bash
# Builds the program, starts the SQL Server stand-in on channeldb.db unless a server listens on port 1433, then the program.
set -e
cd "$(dirname "$0")"
xbuild /nologo /verbosity:quiet Solrivan.sln
if ! (echo > /dev/tcp/127.0.0.1/1433) 2> /dev/null; then
	python3 stubs/sqlserver.py channeldb.db &
	until (echo > /dev/tcp/127.0.0.1/1433) 2> /dev/null; do sleep 0.2; done
fi
cd src/bin
exec mono Solrivan.exe
