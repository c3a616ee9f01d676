#!/usr/bin/env python3
"""Stand-in for an outside mail server: an SMTP sink on 127.0.0.1 for the start command and the tests.

It speaks enough SMTP for PublicClass.SendMail (EHLO/HELO, AUTH accepted, MAIL, RCPT, DATA, RSET, NOOP,
QUIT), sends nothing on, and writes each message it receives, as received, to DIR/<n>.eml.
Python 3 standard library only.   usage: python3 smtp_sink.py PORT DIR
"""
import os
import socketserver
import sys
import threading

PORT, DIR = int(sys.argv[1]), sys.argv[2]
lock = threading.Lock()


def save(data):
    with lock:
        n = len([f for f in os.listdir(DIR) if f.endswith(".eml")]) + 1
        with open(os.path.join(DIR, "%d.eml" % n), "wb") as f:
            f.write(data)


class Handler(socketserver.StreamRequestHandler):
    def say(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        self.say("220 localhost SMTP sink")
        while True:
            line = self.rfile.readline()
            if not line:
                return
            cmd = line.decode("utf-8", "replace").strip()
            verb = cmd.split(" ")[0].upper()
            if verb == "EHLO":
                self.say("250-localhost")
                self.say("250 AUTH LOGIN PLAIN")
            elif verb == "AUTH":
                # AUTH LOGIN asks for the user name and the password; AUTH PLAIN without its
                # credentials asks once. Whatever comes is accepted.
                asks = 2 if cmd.upper().startswith("AUTH LOGIN") else (1 if len(cmd.split()) < 3 else 0)
                for _ in range(asks):
                    self.say("334 ")
                    self.rfile.readline()
                self.say("235 accepted")
            elif verb == "DATA":
                self.say("354 end with <CRLF>.<CRLF>")
                data = b""
                while True:
                    l = self.rfile.readline()
                    if not l or l in (b".\r\n", b".\n"):
                        break
                    data += l[1:] if l.startswith(b"..") else l
                save(data)
                self.say("250 queued")
            elif verb == "QUIT":
                self.say("221 bye")
                return
            elif verb in ("HELO", "MAIL", "RCPT", "RSET", "NOOP"):
                self.say("250 ok")
            else:
                self.say("502 not implemented")


class Server(socketserver.ThreadingMixIn, socketserver.TCPServer):
    allow_reuse_address = True
    daemon_threads = True


os.makedirs(DIR, exist_ok=True)
Server(("127.0.0.1", PORT), Handler).serve_forever()
