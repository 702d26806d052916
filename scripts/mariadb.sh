#!/usr/bin/env bash
# Installs (when missing) and starts MariaDB, and sets up the login that DataContext uses:
# root / your_password on localhost:3306 over TCP, with the database pmsv4. Run as root; it can run twice.
set -euo pipefail
if ! command -v mariadbd >/dev/null 2>&1 && [ ! -x /usr/sbin/mariadbd ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin ping --silent >/dev/null 2>&1; then
    service mariadb start || (mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld && (mysqld_safe >/dev/null 2>&1 &))
    for i in $(seq 1 60); do mariadb-admin ping --silent >/dev/null 2>&1 && break; sleep 1; done
fi
# The root login over the socket works before the password is set, and with the password after it.
if mariadb -uroot -e "select 1" >/dev/null 2>&1; then login=(-uroot); else login=(-uroot -pyour_password); fi
mariadb "${login[@]}" <<'SQL'
ALTER USER 'root'@'localhost' IDENTIFIED VIA mysql_native_password USING PASSWORD('your_password') OR unix_socket;
CREATE DATABASE IF NOT EXISTS pmsv4;
SQL
mariadb -h127.0.0.1 -P3306 -uroot -pyour_password -e "select 1" pmsv4 >/dev/null
echo "MariaDB ready: root@localhost:3306/pmsv4"
