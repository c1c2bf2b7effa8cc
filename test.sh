#!/usr/bin/env bash
# Installs what the site needs, builds and starts it afresh (start.sh), then runs the tests against it.
set -euo pipefail
cd "$(dirname "$0")"
apt-get update -qq
DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel mono-fastcgi-server4 nginx-light postgresql curl > /dev/null
bash start.sh
dotnet test tests/Tests.csproj
