#!/usr/bin/python3
"""For the tests: an FTP server (Debian's pyftpdlib) on 127.0.0.1 that takes an upload and then refuses it in
its final reply, as a server over its quota does.   ftp_recusa.py PORT DIR   (account u / p)"""
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class Recusa(FTPHandler):
    def respond(self, resp, logfun=None):
        return super().respond('552 Exceeded storage allocation.' if resp.startswith('226') else resp)


Recusa.authorizer = DummyAuthorizer()
Recusa.authorizer.add_user('u', 'p', sys.argv[2], perm='elradfmw')
FTPServer(('127.0.0.1', int(sys.argv[1])), Recusa).serve_forever()
