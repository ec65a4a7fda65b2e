#!/usr/bin/env python3
"""Stand-in for the two web hosts that SolvaFen talks to and that cannot be had here: the client's
update check (ver.php) and the service's usage upload (upr.php, up.php). Both programs reach it as
their HTTP proxy (http_proxy), so the host names in their URLs are never looked up. It listens on
127.0.0.1 only and prints its port first.

  ver.php?v=VERSION          -> "1,LATEST,FLAG": FLAG is cl below --minimum, nv below --latest, else empty
  upr.php?d=CID:VERSION      -> "1 N", a fresh N for each request
  up.php?d=KEY:SENT:RECV:VER -> "1" when KEY is md5(CID + secret + (N - 3912)) for an N handed out and
                                not yet used; the bytes are added to that CID's totals, which are printed.
                                "0" for any other key.
"""
import argparse
import hashlib
import http.server
import random
import urllib.parse


def version(text):
    return tuple(int(part) for part in text.split('.'))


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        query = urllib.parse.parse_qs(url.query)
        page = url.path.rsplit('/', 1)[-1]
        if page == 'ver.php':
            asked = version(query['v'][0])
            flag = 'cl' if asked < version(args.minimum) else 'nv' if asked < version(args.latest) else ''
            self.answer('1,%s,%s' % (args.latest, flag))
        elif page == 'upr.php':
            cid = query['d'][0].split(':')[0]
            number = next_number()
            keys[md5(cid + args.secret + str(number - 3912))] = cid
            self.answer('1 %d' % number)
        elif page == 'up.php':
            key, sent, received = query['d'][0].split(':')[:3]
            cid = keys.pop(key, None)
            if cid is None:
                self.answer('0')
                return
            total = totals.setdefault(cid, [0.0, 0.0])
            total[0] += float(sent)
            total[1] += float(received)
            print('cid %s: sent %.0f, received %.0f' % (cid, total[0], total[1]), flush=True)
            self.answer('1')
        else:
            self.send_error(404)

    def answer(self, text):
        body = text.encode('ascii')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, format, *arguments):
        pass


def md5(text):
    return hashlib.md5(text.encode('utf-8')).hexdigest()


def next_number():
    global number
    number += random.randint(1, 1000)
    return number


parser = argparse.ArgumentParser(description=__doc__.split('\n')[0])
parser.add_argument('--port', type=int, default=0)
parser.add_argument('--latest', default='1.2.0.0', help='the newest client version')
parser.add_argument('--minimum', default='1.2.0.0', help='the oldest client version still allowed')
parser.add_argument('--secret', required=True, help='the secret that SolvaFenSrvc.postData puts into its key')
args = parser.parse_args()
keys = {}
totals = {}
number = random.randint(10000, 99999)
server = http.server.ThreadingHTTPServer(('127.0.0.1', args.port), Handler)
print(server.server_address[1], flush=True)
server.serve_forever()
