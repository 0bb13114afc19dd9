"""Stands in for the Bing site (www.bing.com) as an HTTP proxy on 127.0.0.1.

Usage: python3 stubs/bing.py PORT FOLDER. The page names the newest .jpg in FOLDER as the image of the
day, so a file added later becomes the next one; /az/NAME answers that file's bytes.
"""
import http.server
import os
import sys
import urllib.parse


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        # A proxied request line carries the whole URL; only its path matters here.
        path = urllib.parse.urlsplit(self.path).path or "/"
        folder = sys.argv[2]
        images = sorted((name for name in os.listdir(folder) if name.endswith(".jpg")),
                        key=lambda name: os.path.getmtime(os.path.join(folder, name)))
        if path == "/" and images:
            page = '<html><script>g_img={url:"\\/az\\/%s",id:"bgDiv"};</script></html>' % images[-1]
            self.answer("text/html; charset=utf-8", page.encode("utf-8"))
        elif path.startswith("/az/") and path[4:] in images:
            with open(os.path.join(folder, path[4:]), "rb") as image:
                self.answer("image/jpeg", image.read())
        else:
            self.send_error(404)

    def answer(self, content_type, body):
        self.send_response(200)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    http.server.ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
