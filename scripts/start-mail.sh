#!/usr/bin/env bash
# Runs the mail servers of the alert mails and the helpdesk mailbox on 127.0.0.1 in the foreground until Ctrl+C or
# SIGTERM: Debian's aiosmtpd (package python3-aiosmtpd) as the SMTP server on $SMTP_PORT, keeping every mail it takes
# in the Maildir $MAIL_RUN_DIR/mail/smtp, and Dovecot (dovecot-imapd, dovecot-pop3d) serving the mailbox user
# $MAIL_USER (password $MAIL_PASSWORD, Maildir $MAIL_RUN_DIR/mail/$MAIL_USER) over IMAP on $IMAP_PORT and POP3 on
# $POP3_PORT, plain text, no TLS. The user "smtp" (same password) reads the SMTP server's mails over IMAP too.
# Everything lives in the run directory with its own configuration; no system file is used or changed.
# A mail is delivered into the mailbox with Dovecot's LDA:
#   /usr/lib/dovecot/dovecot-lda -c $MAIL_RUN_DIR/dovecot.conf -d $MAIL_USER < mail.eml
set -euo pipefail
# Dovecot's auth process runs as its own user and reads the run directory's users file: what is made here stays
# readable to it whatever the caller's umask.
umask 022
SMTP_PORT=${SMTP_PORT:-2525}
IMAP_PORT=${IMAP_PORT:-1143}
POP3_PORT=${POP3_PORT:-1110}
MAIL_USER=${MAIL_USER:-helpdesk}
MAIL_PASSWORD=${MAIL_PASSWORD:-helpdesk}
run=${MAIL_RUN_DIR:-${TMPDIR:-/tmp}/mail-servers-$SMTP_PORT}

# Run as root, Dovecot keeps to its own users and both servers store mail as "nobody"; otherwise all runs as the caller.
if [ "$(id -u)" = 0 ]; then
    owner=nobody internal=dovecot login=dovenull smtp_flags=()
else
    owner=$(id -un) internal=$(id -un) login=$(id -un) smtp_flags=(-n)
fi
uid=$(id -u "$owner") gid=$(id -g "$owner")

mkdir -p "$run/dovecot" "$run/mail/$MAIL_USER" "$run/mail/smtp/cur" "$run/mail/smtp/new" "$run/mail/smtp/tmp"
chown -R "$uid:$gid" "$run/mail"
printf '%s:{PLAIN}%s\nsmtp:{PLAIN}%s\n' "$MAIL_USER" "$MAIL_PASSWORD" "$MAIL_PASSWORD" > "$run/users"
cat > "$run/dovecot.conf" <<CONF
base_dir = $run/dovecot
state_dir = $run/dovecot
log_path = $run/dovecot.log
protocols = imap pop3
listen = 127.0.0.1
ssl = no
disable_plaintext_auth = no
auth_mechanisms = plain login
default_internal_user = $internal
default_login_user = $login
first_valid_uid = $uid
first_valid_gid = $gid
mail_location = maildir:$run/mail/%u
pop3_uidl_format = %08Xu%08Xv
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $run/users
}
userdb {
  driver = static
  args = uid=$uid gid=$gid home=$run/mail/%u
}
service imap-login {
  chroot =
  inet_listener imap {
    port = $IMAP_PORT
  }
  inet_listener imaps {
    port = 0
  }
}
service pop3-login {
  chroot =
  inet_listener pop3 {
    port = $POP3_PORT
  }
  inet_listener pop3s {
    port = 0
  }
}
CONF

pids=()
trap 'kill "${pids[@]}" 2>/dev/null; wait' EXIT INT TERM
dovecot -F -c "$run/dovecot.conf" &
pids+=($!)
aiosmtpd "${smtp_flags[@]}" -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$run/mail/smtp" &
pids+=($!)
# Ready when Dovecot's auth service answers the mailbox user's userdb lookup, which each delivery makes first.
until doveadm -c "$run/dovecot.conf" user "$MAIL_USER" >/dev/null 2>&1; do
    kill -0 "${pids[@]}" 2>/dev/null || exit 1
    sleep 0.2
done
echo "mail servers: SMTP 127.0.0.1:$SMTP_PORT, IMAP 127.0.0.1:$IMAP_PORT, POP3 127.0.0.1:$POP3_PORT, user $MAIL_USER, run directory $run"
wait -n "${pids[@]}"
