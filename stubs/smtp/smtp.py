# Stand-in for the outside SMTP mail server that the platform's mail settings (tbl_smtp_config) name.
# It can't be had here; this one takes each mail on 127.0.0.1 (EHLO/HELO, AUTH PLAIN/LOGIN with any
# account, MAIL FROM, RCPT TO, DATA, RSET, NOOP, QUIT) and stores it as a file in a folder.
# Usage: python3 smtp.py --port N --dir FOLDER
import argparse, base64, os, socketserver, time

class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())

    def readline(self):
        line = self.rfile.readline()
        if not line:
            raise EOFError
        return line.decode("utf-8", "replace").rstrip("\r\n")

    def handle(self):
        self.reply("220 127.0.0.1 ESMTP stand-in")
        user, sender, rcpts = "", "", []
        try:
            while True:
                line = self.readline()
                cmd, _, arg = line.partition(" ")
                cmd = cmd.upper()
                if cmd == "EHLO":
                    self.reply("250-127.0.0.1")
                    self.reply("250-AUTH PLAIN LOGIN")
                    self.reply("250 8BITMIME")
                elif cmd == "HELO":
                    self.reply("250 127.0.0.1")
                elif cmd == "AUTH":
                    mech, _, first = arg.partition(" ")
                    if mech.upper() == "PLAIN":
                        if not first:
                            self.reply("334 ")
                            first = self.readline()
                        user = base64.b64decode(first).split(b"\0")[1].decode()
                    else:
                        if not first:
                            self.reply("334 VXNlcm5hbWU6")
                            first = self.readline()
                        user = base64.b64decode(first).decode()
                        self.reply("334 UGFzc3dvcmQ6")
                        self.readline()
                    self.reply("235 2.7.0 Authentication successful")
                elif cmd == "MAIL":
                    sender, rcpts = arg.partition(":")[2].strip(), []
                    self.reply("250 OK")
                elif cmd == "RCPT":
                    rcpts.append(arg.partition(":")[2].strip())
                    self.reply("250 OK")
                elif cmd == "DATA":
                    self.reply("354 End data with <CR><LF>.<CR><LF>")
                    lines = []
                    while (line := self.readline()) != ".":
                        lines.append(line[1:] if line.startswith("..") else line)
                    self.store(user, sender, rcpts, lines)
                    sender, rcpts = "", []
                    self.reply("250 OK stored")
                elif cmd in ("RSET", "NOOP"):
                    if cmd == "RSET":
                        sender, rcpts = "", []
                    self.reply("250 OK")
                elif cmd == "QUIT":
                    self.reply("221 Bye")
                    return
                else:
                    self.reply("502 Command not implemented")
        except EOFError:
            pass

    def store(self, user, sender, rcpts, lines):
        name = "%s-%d" % (time.strftime("%Y%m%d%H%M%S"), time.time_ns() % 1000000000)
        head = ["X-Auth-User: " + user, "X-Mail-From: " + sender] + ["X-Rcpt-To: " + r for r in rcpts]
        tmp = os.path.join(self.server.dir, name + ".tmp")
        with open(tmp, "w", encoding="utf-8") as f:
            f.write("\r\n".join(head + lines) + "\r\n")
        os.rename(tmp, os.path.join(self.server.dir, name + ".eml"))

class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True

if __name__ == "__main__":
    p = argparse.ArgumentParser()
    p.add_argument("--port", type=int, default=2525)
    p.add_argument("--dir", default="mail")
    a = p.parse_args()
    os.makedirs(a.dir, exist_ok=True)
    server = Server(("127.0.0.1", a.port), Session)
    server.dir = a.dir
    print("listening on 127.0.0.1:%d, mail into %s" % (a.port, a.dir), flush=True)
    server.serve_forever()
