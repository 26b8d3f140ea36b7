#!/usr/bin/python3
"""Stand-in FTP server for the intranet window (Debian's pyftpdlib; not the real servers).

    /usr/bin/python3 ftp.py --root DIR [--port 21]

Listens on 127.0.0.1 (port 21: FluentFTP takes no port from the plug-in's "ftp://host" address,
so it needs root) with the two accounts the plug-in logs in with: ftp-site (home DIR/site, the
invoice PDFs) and ftp-icp (home DIR/icp: GT/ receives the transport guides, EF/ holds the ICP
files that "Fornecedores ICP" reads).
"""
import argparse, os
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

p = argparse.ArgumentParser()
p.add_argument('--root', required=True)
p.add_argument('--port', type=int, default=21)
args = p.parse_args()
contas = DummyAuthorizer()
for conta, senha, pasta in (('ftp-site', '<FTP_SITE_PASSWORD>', 'site'), ('ftp-icp', '<FTP_ICP_PASSWORD>', 'icp')):
    os.makedirs(os.path.join(args.root, pasta), exist_ok=True)
    contas.add_user(conta, senha, os.path.join(args.root, pasta), perm='elradfmwMT')
os.makedirs(os.path.join(args.root, 'icp', 'EF'), exist_ok=True)
FTPHandler.authorizer = contas
FTPServer(('127.0.0.1', args.port), FTPHandler).serve_forever()
