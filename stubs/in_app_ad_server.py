#!/usr/bin/env python3
# Stand-in for the company's in-app ad server (http://company.example/in_app_ad.php and its icons),
# reached through http_proxy=http://127.0.0.1:PORT: any POST gets the '|' list of the apps in
# APPS_FILE (one app a line: name|description|icon|url), any GET a blank 1x1 PNG.
# Usage: python3 stubs/in_app_ad_server.py PORT APPS_FILE
import struct
import sys
import zlib
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


def chunk(kind, data):
    return struct.pack(">I", len(data)) + kind + data + struct.pack(">I", zlib.crc32(kind + data))


# 1x1, 8-bit RGBA, fully transparent: one scanline of filter byte 0 and four zero bytes.
PNG = (b"\x89PNG\r\n\x1a\n" + chunk(b"IHDR", struct.pack(">IIBBBBB", 1, 1, 8, 6, 0, 0, 0))
       + chunk(b"IDAT", zlib.compress(b"\x00" * 5)) + chunk(b"IEND", b""))


class Handler(BaseHTTPRequestHandler):
    def reply(self, body, content_type):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_POST(self):
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        with open(sys.argv[2], encoding="utf-8") as apps:
            lines = [line.strip() for line in apps if line.strip()]
        self.reply("|".join(lines).encode("utf-8"), "text/plain; charset=utf-8")

    def do_GET(self):
        self.reply(PNG, "image/png")

    def log_message(self, format, *args):
        pass


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
print("In-app ad server stand-in listening on 127.0.0.1:%d" % server.server_port, flush=True)
server.serve_forever()
