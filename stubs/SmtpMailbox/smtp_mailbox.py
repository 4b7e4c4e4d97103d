# Stand-in for the SMTP mail server that EmailSender (part 011, CabinetCBR) sends its notices through.
# Hands on to aiosmtpd (Debian: python3-aiosmtpd): STARTTLS with a self-signed certificate made by openssl at
# start, AUTH with the given login and password, every mail kept as a file in a Maildir folder.
# Usage: /usr/bin/python3 smtp_mailbox.py PORT FOLDER LOGIN PASSWORD   (listens on 127.0.0.1)
import os, ssl, subprocess, sys, tempfile, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

port, folder, login, password = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
tmp = tempfile.mkdtemp()
key, cert = os.path.join(tmp, "key.pem"), os.path.join(tmp, "cert.pem")
subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-keyout", key, "-out", cert,
                "-days", "1", "-subj", "/CN=localhost"], check=True, capture_output=True)
ctx = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
ctx.minimum_version = ssl.TLSVersion.TLSv1  # Mono's SmtpClient offers only old protocol versions and ciphers
ctx.set_ciphers("ALL:@SECLEVEL=0")
ctx.load_cert_chain(cert, key)

def authenticate(server, session, envelope, mechanism, data):
    ok = data.login.decode() == login and data.password.decode() == password
    return AuthResult(success=ok, handled=False)  # not handled: the server answers 235 or 535 itself

Controller(Mailbox(folder), hostname="127.0.0.1", port=port, tls_context=ctx, require_starttls=True,
           authenticator=authenticate).start()
print("ready", flush=True)
while True:
    time.sleep(3600)
