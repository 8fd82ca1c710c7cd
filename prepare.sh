#!/bin/bash
# Prepares this machine: Debian packages, MariaDB with the suite's database, user and schema.
set -e
cd "$(dirname "$0")"
PKGS="mono-complete xvfb xauth mariadb-server ca-certificates-mono"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi
service mariadb start >/dev/null || service mysql start >/dev/null
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS peldevex CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'peldevex'@'localhost' IDENTIFIED BY 'peldevex';
CREATE USER IF NOT EXISTS 'peldevex'@'127.0.0.1' IDENTIFIED BY 'peldevex';
GRANT ALL ON *.* TO 'peldevex'@'localhost';
GRANT ALL ON *.* TO 'peldevex'@'127.0.0.1';
SQL
if [ -f SynoTec/schema.sql ] && ! mysql -uroot peldevex -e 'SELECT 1 FROM helper LIMIT 1' >/dev/null 2>&1; then
  mysql -uroot peldevex < SynoTec/schema.sql
fi
