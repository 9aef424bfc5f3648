#!/bin/bash
# Arranca el servidor SMTP local, fastcgi-mono-server4 y nginx; el sitio queda en http://127.0.0.1:8080/
# Ctrl+C (o la señal TERM) detiene los tres.
cd "$(dirname "$0")"
mkdir -p mail/cur mail/new mail/tmp tmp
trap 'kill $(jobs -p) 2>/dev/null' EXIT INT TERM
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox mail &
fastcgi-mono-server4 /applications=/:"$PWD/src/WebSiteBralazo" /socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD/" -c nginx.conf &
wait
