#!/bin/bash
# Mail servers on this machine for the mail parts (003, 005, the main program's schedule mail).
# Run as root after prepare.sh; safe to run again. Installs, configures and (re)starts:
#   Postfix  SMTP with STARTTLS and AUTH on 127.0.0.1:587 (also plain SMTP on 127.0.0.1:25)
#   Dovecot  IMAP over TLS on 127.0.0.1:993
# Mail for @localhost is delivered to ~/Maildir and read over IMAP. Users (password = name):
#   kaisuke  the suite's sender account (SMTP AUTH and the IMAP inbox kmaild reads)
#   helper   helpers and the administrator, as helper+NAME@localhost
# The certificate (CN localhost, also 127.0.0.1) is signed by a local CA that is added to the
# system's and mono's trusted roots.
set -e
PKGS="postfix dovecot-imapd openssl ca-certificates ca-certificates-mono"
if ! dpkg -s $PKGS >/dev/null 2>&1; then
  echo "postfix postfix/main_mailer_type select Local only" | debconf-set-selections
  echo "postfix postfix/mailname string localhost" | debconf-set-selections
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $PKGS >/dev/null
fi

# certificate
D=/etc/ssl/peldevex-mail
mkdir -p $D
if [ ! -f $D/mail.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=Peldevex local mail CA" \
    -keyout $D/ca.key -out $D/ca.crt 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout $D/mail.key -out $D/mail.csr 2>/dev/null
  printf "subjectAltName=DNS:localhost,IP:127.0.0.1\nbasicConstraints=CA:FALSE\nextendedKeyUsage=serverAuth\n" > $D/ext.cnf
  openssl x509 -req -in $D/mail.csr -CA $D/ca.crt -CAkey $D/ca.key -CAcreateserial -days 3650 \
    -extfile $D/ext.cnf -out $D/mail.crt 2>/dev/null
  chmod 640 $D/mail.key
fi
if ! cmp -s $D/ca.crt /usr/local/share/ca-certificates/peldevex-mail-ca.crt; then
  cp $D/ca.crt /usr/local/share/ca-certificates/peldevex-mail-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi

# users
for u in kaisuke helper; do
  id $u >/dev/null 2>&1 || useradd -m -s /usr/sbin/nologin $u
  echo "$u:$u" | chpasswd
done

# Postfix
postconf -e "myhostname = localhost" "mydomain = localdomain" "myorigin = localhost" \
  "mydestination = localhost, localhost.localdomain" "inet_interfaces = loopback-only" \
  "inet_protocols = ipv4" "mynetworks = 127.0.0.0/8" "relayhost =" "home_mailbox = Maildir/" \
  "recipient_delimiter = +" "smtpd_tls_cert_file = $D/mail.crt" "smtpd_tls_key_file = $D/mail.key" \
  "smtpd_tls_security_level = may" "smtpd_sasl_type = dovecot" "smtpd_sasl_path = private/auth" \
  "smtpd_tls_auth_only = yes"
postconf -M "submission/inet=submission inet n - y - - smtpd"
postconf -P "submission/inet/smtpd_tls_security_level=encrypt" \
  "submission/inet/smtpd_sasl_auth_enable=yes" \
  "submission/inet/smtpd_relay_restrictions=permit_sasl_authenticated,permit_mynetworks,reject_unauth_destination"
newaliases

# Dovecot
cat > /etc/dovecot/local.conf <<EOF
listen = 127.0.0.1
protocols = imap
mail_location = maildir:~/Maildir
ssl = required
ssl_cert = <$D/mail.crt
ssl_key = <$D/mail.key
auth_mechanisms = plain login
service imap-login {
  inet_listener imap {
    port = 0
  }
  inet_listener imaps {
    port = 993
    ssl = yes
  }
}
service auth {
  unix_listener /var/spool/postfix/private/auth {
    mode = 0660
    user = postfix
    group = postfix
  }
}
EOF

service dovecot restart >/dev/null
service postfix restart >/dev/null
for p in 587 993; do
  for i in $(seq 1 50); do (exec 3<>/dev/tcp/127.0.0.1/$p) 2>/dev/null && break; sleep 0.2; done
done
