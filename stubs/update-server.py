#!/usr/bin/env python3
"""Stand-in for the program's update server, which can't be had here: answers every GET on
127.0.0.1 with the version number it is given, as the web site publishes the newest version.
Usage: python3 stubs/update-server.py PORT VERSION
Point the setting UpdateUrl (AODD.exe.config, applicationSettings) at http://127.0.0.1:PORT/version."""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

port, version = int(sys.argv[1]), sys.argv[2]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        body = version.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), Handler).serve_forever()
