#!/usr/bin/python3
"""Stand-in SMTP sink for the intranet window's e-mails (not a real mail server), on Debian's aiosmtpd.

    /usr/bin/python3 smtp.py --out DIR --cert cert.pem --key key.pem [--port 2525]

Listens on 127.0.0.1, offers STARTTLS (required before MAIL) and AUTH PLAIN/LOGIN (required,
any login accepted), and keeps each message with its attachments as DIR/NNNN.eml, with the
envelope in X-MailFrom/X-RcptTo headers (Bcc recipients only appear there).
"""
import argparse, os, ssl, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Message
from aiosmtpd.smtp import AuthResult


class Guarda(Message):
    def handle_message(self, message):
        n = len(os.listdir(args.out)) + 1
        with open(os.path.join(args.out, '%04d.eml' % n), 'wb') as f:
            f.write(message.as_bytes())


if __name__ == '__main__':
    p = argparse.ArgumentParser()
    p.add_argument('--out', required=True)
    p.add_argument('--cert', required=True)
    p.add_argument('--key', required=True)
    p.add_argument('--port', type=int, default=2525)
    args = p.parse_args()
    os.makedirs(args.out, exist_ok=True)
    tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
    tls.load_cert_chain(args.cert, args.key)
    # Mono's SmtpClient asks for SslProtocols.Default (TLS 1.0), which OpenSSL 3 refuses by default.
    tls.minimum_version = ssl.TLSVersion.TLSv1
    tls.set_ciphers('DEFAULT:@SECLEVEL=0')
    Controller(Guarda(), hostname='127.0.0.1', port=args.port, tls_context=tls, require_starttls=True,
               auth_required=True, authenticator=lambda *a: AuthResult(success=True)).start()
    while True:
        time.sleep(3600)
