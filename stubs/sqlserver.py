#!/usr/bin/env python3
# SQL Server stand-in for SetupGrid's SQLScriptCommand (there is no SQL Server on these machines).
# It speaks just enough of TDS 7.4 for System.Data.SqlClient's Open, BeginTransaction,
# ExecuteNonQuery, Commit and Rollback, and hands every statement to a SQLite file: no result
# sets, no parameters, no encryption, SQL authentication with any user and password.
# Usage: python3 stubs/sqlserver.py PORT SQLITE_FILE   (listens on 127.0.0.1:PORT)
import socketserver
import sqlite3
import struct
import sys

PRELOGIN, LOGIN7, SQLBATCH, TRANSACTION = 0x12, 0x10, 0x01, 0x0E
DONE_MORE, DONE_ERROR, DONE_COUNT = 0x01, 0x02, 0x10


def done(status=0, count=0):
    return struct.pack('<BHHQ', 0xFD, status, 0, count)


def b_varchar(text):
    return struct.pack('<B', len(text)) + text.encode('utf-16-le')


def error(message):
    body = (struct.pack('<iBB', 50000, 1, 16) + struct.pack('<H', len(message)) + message.encode('utf-16-le')
            + b_varchar('sqlserver.py') + b_varchar('') + struct.pack('<i', 1))
    return struct.pack('<BH', 0xAA, len(body)) + body


def envchange(kind, new, old):
    body = struct.pack('<BB', kind, len(new)) + new + struct.pack('<B', len(old)) + old
    return struct.pack('<BH', 0xE3, len(body)) + body


class Connection(socketserver.BaseRequestHandler):
    def handle(self):
        self.db = sqlite3.connect(self.server.path, isolation_level=None, timeout=30)
        self.descriptor = 0
        try:
            while True:
                kind, data = self.receive()
                if kind is None:
                    break
                self.send(self.answer(kind, data))
        finally:
            # A dropped connection keeps nothing that was not committed.
            if self.db.in_transaction:
                self.db.execute('ROLLBACK')
            self.db.close()

    def receive(self):
        kind, data, status = None, b'', 0
        while not status & 0x01:
            header = self.read(8)
            if header is None:
                return None, None
            kind, status, length = struct.unpack('>BBH', header[:4])
            data += self.read(length - 8) or b''
        return kind, data

    def read(self, size):
        data = b''
        while len(data) < size:
            part = self.request.recv(size - len(data))
            if not part:
                return None
            data += part
        return data

    def send(self, reply):
        size = 4096 - 8
        for start in range(0, max(len(reply), 1), size):
            last = start + size >= len(reply)
            part = reply[start:start + size]
            self.request.sendall(struct.pack('>BBHHBB', 0x04, 0x01 if last else 0x00, len(part) + 8, 0, 1, 0) + part)

    def answer(self, kind, data):
        if kind == PRELOGIN:
            # VERSION and ENCRYPTION (not supported), then the terminator and their values.
            return bytes([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF]) + bytes([16, 0, 0, 0, 0, 0, 0x02])
        if kind == LOGIN7:
            body = b'\x01' + bytes([0x74, 0, 0, 4]) + b_varchar('sqlserver.py') + bytes([16, 0, 0, 0])
            return struct.pack('<BH', 0xAD, len(body)) + body + done()
        headers = struct.unpack('<I', data[:4])[0]
        if kind == SQLBATCH:
            return self.batch(data[headers:].decode('utf-16-le'))
        if kind == TRANSACTION:
            return self.transaction(struct.unpack('<H', data[headers:headers + 2])[0])
        return error('sqlserver.py: request type %d is not served' % kind) + done(DONE_ERROR)

    def batch(self, text):
        # SQLite runs one statement a call: split at each semicolon that ends one.
        statements, pending = [], ''
        for piece in text.split(';'):
            pending += piece
            if sqlite3.complete_statement(pending + ';'):
                statements.append(pending)
                pending = ''
            else:
                pending += ';'
        statements = [s for s in statements + [pending] if s.strip()]
        reply = b''
        for number, statement in enumerate(statements):
            more = DONE_MORE if number < len(statements) - 1 else 0
            try:
                count = self.db.execute(statement).rowcount
            except sqlite3.Error as e:
                return reply + error(str(e)) + done(DONE_ERROR)
            reply += done(more | DONE_COUNT, count) if count >= 0 else done(more)
        return reply or done()

    def transaction(self, request):
        old = struct.pack('<Q', self.descriptor)
        if request == 5:
            self.db.execute('BEGIN IMMEDIATE')
            self.descriptor += 1
            return envchange(8, struct.pack('<Q', self.descriptor), b'') + done()
        if request in (7, 8):
            if self.db.in_transaction:
                self.db.execute('COMMIT' if request == 7 else 'ROLLBACK')
            return envchange(9 if request == 7 else 10, b'', old) + done()
        return error('sqlserver.py: transaction request %d is not served' % request) + done(DONE_ERROR)


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


if __name__ == '__main__':
    server = Server(('127.0.0.1', int(sys.argv[1])), Connection)
    server.path = sys.argv[2]
    server.serve_forever()
