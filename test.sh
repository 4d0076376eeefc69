#!/usr/bin/env bash
# Builds everything and runs all tests: bash test.sh
# Needs mono, and MariaDB and PostgreSQL on 127.0.0.1 (started here when installed and stopped).
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all

# The test databases: user teltetec / password teltetec, database teltetec_test on both servers.
if command -v mysqld >/dev/null 2>&1 || command -v mariadbd >/dev/null 2>&1; then
  mysqladmin ping >/dev/null 2>&1 || { service mariadb start || service mysql start; } >/dev/null 2>&1
  mysql -e "CREATE DATABASE IF NOT EXISTS teltetec_test; CREATE USER IF NOT EXISTS 'teltetec'@'%' IDENTIFIED BY 'teltetec'; CREATE USER IF NOT EXISTS 'teltetec'@'localhost' IDENTIFIED BY 'teltetec'; GRANT ALL ON *.* TO 'teltetec'@'%'; GRANT ALL ON *.* TO 'teltetec'@'localhost';" 2>/dev/null
fi
if command -v pg_ctlcluster >/dev/null 2>&1; then
  su postgres -c "psql -c 'select 1'" >/dev/null 2>&1 || service postgresql start >/dev/null 2>&1
  su postgres -c "psql -tc \"SELECT 1 FROM pg_roles WHERE rolname='teltetec'\" | grep -q 1 || psql -c \"CREATE USER teltetec SUPERUSER PASSWORD 'teltetec'\"" >/dev/null 2>&1
  su postgres -c "psql -tc \"SELECT 1 FROM pg_database WHERE datname='teltetec_test'\" | grep -q 1 || createdb -O teltetec teltetec_test" >/dev/null 2>&1
fi

dotnet build TELTETEC.sln -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
out=$(mktemp)
# A home of their own keeps the tests' registry values (~/.mono/registry) out of the user's.
home=$(mktemp -d)
HOME="$home" mono "$runner" tests/bin/Debug/net48/TELTETEC.Tests.dll -parallel none 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
total=$(grep -Eo 'Total: [0-9]+' "$out" | tail -1 | grep -Eo '[0-9]+')
failed=$(grep -Eo 'Failed: [0-9]+' "$out" | tail -1 | grep -Eo '[0-9]+')
errors=$(grep -Eo 'Errors: [0-9]+' "$out" | tail -1 | grep -Eo '[0-9]+')
skipped=$(grep -Eo 'Skipped: [0-9]+' "$out" | tail -1 | grep -Eo '[0-9]+')
rm -rf "$out" "$home"
[ -n "$total" ] || { echo "0 passed, 1 failed"; exit 1; }
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit $rc
