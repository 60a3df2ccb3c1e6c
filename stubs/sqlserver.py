#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server: answers only the TDS login (PRELOGIN, LOGIN7) that OpenDataConn needs.

python3 stubs/sqlserver.py PORT USER PASSWORD DATABASE
"""
import socket
import struct
import sys
import threading

port, user, password, database = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]


def text(value, size='B'):
    return struct.pack('<' + size, len(value)) + value.encode('utf-16-le')


def token(kind, body):
    return struct.pack('<BH', kind, len(body)) + body


def done(status):
    return struct.pack('<BHHQ', 0xFD, status, 0, 0)


def error(number, message):
    body = struct.pack('<iBB', number, 1, 14) + text(message, 'H') + text('') + text('') + struct.pack('<i', 0)
    return token(0xAA, body) + done(2)


def receive(conn):
    data = b''
    while True:
        head = conn.recv(8, socket.MSG_WAITALL)
        if len(head) < 8:
            return None, None
        kind, status, length = struct.unpack('>BBH', head[:4])
        data += conn.recv(length - 8, socket.MSG_WAITALL)
        if status & 1:
            return kind, data


def field(data, at):
    offset, length = struct.unpack_from('<HH', data, at)
    return data[offset:offset + 2 * length]


def login(data):
    name = field(data, 40).decode('utf-16-le')
    secret = bytes((b ^ 0xA5) >> 4 | ((b ^ 0xA5) & 0x0F) << 4 for b in field(data, 44)).decode('utf-16-le')
    db = field(data, 68).decode('utf-16-le')
    if (name, secret) != (user, password):
        return error(18456, "Login failed for user '%s'." % name)
    if db != database:
        return error(4060, 'Cannot open database "%s" requested by the login. The login failed.' % db)
    return (token(0xE3, b'\x01' + text(database) + text('master'))
            + token(0xAD, struct.pack('>BI', 1, 0x74000004) + text('stand-in') + bytes([15, 0, 0, 0]))
            + done(0))


def serve(conn):
    with conn:
        while True:
            kind, data = receive(conn)
            if kind is None:
                return
            if kind == 0x12:
                answer = struct.pack('>BHHBHHB', 0, 11, 6, 1, 17, 1, 0xFF) + bytes([15, 0, 0, 0, 0, 0, 2])
            elif kind == 0x10:
                answer = login(data)
            else:
                continue
            conn.sendall(struct.pack('>BBHHBB', 4, 1, 8 + len(answer), 0, 1, 0) + answer)


server = socket.create_server(('127.0.0.1', port))
print('listening on 127.0.0.1:%d' % port, flush=True)
while True:
    threading.Thread(target=serve, args=(server.accept()[0],), daemon=True).start()
