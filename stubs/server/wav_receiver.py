#!/usr/bin/env python3
"""Stand-in for the Unity Connection server's stream file store (part of a whole host program, not
rebuilt): stores each WAV file uploaded with PUT /streamfiles/<name> in a folder. Uploads must log in
with the server's login (HTTP basic authentication).

Usage: wav_receiver.py PORT FOLDER   (login and password from DORDARA_LOGIN / DORDARA_PASSWORD)
"""
import base64
import os
import re
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT, FOLDER = int(sys.argv[1]), sys.argv[2]
EXPECTED = "Basic " + base64.b64encode(
    (os.environ["DORDARA_LOGIN"] + ":" + os.environ["DORDARA_PASSWORD"]).encode()).decode()


class Receiver(BaseHTTPRequestHandler):
    def do_PUT(self):
        if self.headers.get("Authorization") != EXPECTED:
            self.send_response(401)
            self.send_header("WWW-Authenticate", 'Basic realm="streamfiles"')
            self.end_headers()
            return
        match = re.fullmatch(r"/streamfiles/([A-Za-z0-9_.-]+\.wav)", self.path)
        if not match:
            self.send_error(400, "expected /streamfiles/<name>.wav")
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if body[:4] != b"RIFF" or body[8:12] != b"WAVE":
            self.send_error(415, "not a WAV file")
            return
        with open(os.path.join(FOLDER, match.group(1)), "wb") as out:
            out.write(body)
        self.send_response(201)
        self.end_headers()


ThreadingHTTPServer(("127.0.0.1", PORT), Receiver).serve_forever()
