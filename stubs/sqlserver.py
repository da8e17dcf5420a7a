#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't be installed here: a small TDS server on
127.0.0.1 that hands each statement to SQLite. One database file per Initial Catalog, made on
first use from src/Database.sql. Usage: sqlserver.py DATA_DIR"""
import datetime, os, re, socketserver, sqlite3, struct, sys, threading

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = sys.argv[1]
EPOCH = datetime.datetime(1900, 1, 1)
COLLATION = b"\x09\x04\xd0\x00\x34"
LITERAL = re.compile(r"('(?:[^']|'')*')")
lock = threading.Lock()


def translate(sql):
    """Rewrites the T-SQL this project sends that SQLite lacks, outside string literals."""
    parts = LITERAL.split(sql)
    for i in range(0, len(parts), 2):
        s = parts[i]
        if i > 0:
            s = re.sub(r"^\s*\+", " || ", s)
        if i < len(parts) - 1:
            s = re.sub(r"\+\s*$", " || ", s)
        s = re.sub(r"convert\s*\(\s*decimal\s*\(\s*\d+\s*,\s*(\d+)\s*\)\s*,", r"tsql_decimal(\1,", s, flags=re.I)
        s = re.sub(r"convert\s*\(\s*n?varchar\s*(\(\s*\d+\s*\))?\s*,", "tsql_varchar(", s, flags=re.I)
        parts[i] = re.sub(r"\bint\s+identity\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", s, flags=re.I)
    return "".join(parts)


def tsql_varchar(value, style=None):
    if value is not None and style == 101:
        return datetime.datetime.fromisoformat(str(value)).strftime("%m/%d/%Y")
    return None if value is None else str(value)


def tsql_decimal(scale, value):
    return None if value is None else "%.*f" % (scale, value)


sqlite3.register_converter("datetime", lambda b: datetime.datetime.fromisoformat(b.decode()))


def open_db(catalog):
    path = os.path.join(DATA, (catalog or "master") + ".db")
    with lock:
        fresh = not os.path.exists(path)
        db = sqlite3.connect(path, isolation_level=None, check_same_thread=False,
                             detect_types=sqlite3.PARSE_DECLTYPES, timeout=30)
        if fresh:
            with open(os.path.join(HERE, "..", "src", "Database.sql"), encoding="utf-8-sig") as f:
                db.executescript(translate(f.read()))
    db.create_function("tsql_varchar", -1, tsql_varchar)
    db.create_function("tsql_decimal", 2, tsql_decimal)
    return db


def token_done(status, count=0, cmd=0xC1):
    return struct.pack("<BHHQ", 0xFD, status, cmd, count)


def token_error(message):
    text = message.encode("utf-16-le")
    body = struct.pack("<iBBH", 50000, 1, 16, len(message)) + text + b"\x00\x00" + struct.pack("<i", 1)
    return b"\xAA" + struct.pack("<H", len(body)) + body


TYPES = {int: ("i", b"\x26\x04"), float: ("d", b"\x6D\x08"), datetime.datetime: ("t", b"\x6F\x08")}


def column_type(values):
    value = next((v for v in values if v is not None), "")
    return TYPES.get(type(value), ("s", b"\xE7\x40\x1F" + COLLATION))


def encode(kind, value):
    if kind == "s":
        if value is None:
            return b"\xFF\xFF"
        data = str(value).encode("utf-16-le")
        return struct.pack("<H", len(data)) + data
    if value is None:
        return b"\x00"
    if kind == "t":
        delta = value - EPOCH
        return struct.pack("<BiI", 8, delta.days, round((delta.seconds + delta.microseconds / 1e6) * 300))
    return struct.pack("<B" + kind, struct.calcsize(kind), value)


def results(cursor):
    if cursor.description is None:
        return token_done(0x10, max(cursor.rowcount, 0), 0xC3)
    rows = cursor.fetchall()
    kinds, out = [], bytearray(b"\x81" + struct.pack("<H", len(cursor.description)))
    for i, column in enumerate(cursor.description):
        kind, info = column_type([row[i] for row in rows])
        kinds.append(kind)
        name = column[0].encode("utf-16-le")
        out += struct.pack("<IH", 0, 1) + info + bytes([len(column[0])]) + name
    for row in rows:
        out += b"\xD1" + b"".join(encode(k, v) for k, v in zip(kinds, row))
    return bytes(out) + token_done(0x10, len(rows))


def parameter(data, pos):
    """Reads a parameter's type info and value (nvarchar, int, float or datetime): (next position, value)."""
    if data[pos] == 0xE7:
        length = struct.unpack_from("<H", data, pos + 8)[0]
        if length == 0xFFFF:
            return pos + 10, None
        return pos + 10 + length, data[pos + 10:pos + 10 + length].decode("utf-16-le")
    kind, value = data[pos], data[pos + 3:pos + 3 + data[pos + 2]]
    pos += 3 + len(value)
    if not value:
        return pos, None
    if kind == 0x6F:
        days, ticks = struct.unpack("<iI", value)
        return pos, (EPOCH + datetime.timedelta(days, milliseconds=round(ticks * 10 / 3))).isoformat(" ")
    return pos, struct.unpack("<d", value)[0] if kind == 0x6D else int.from_bytes(value, "little", signed=True)


class Handler(socketserver.BaseRequestHandler):
    def read_message(self):
        data = b""
        while True:
            kind, status, length = struct.unpack(">BBH", self.receive(8)[:4])
            data += self.receive(length - 8)
            if status & 1:
                return kind, data

    def receive(self, n):
        data = b""
        while len(data) < n:
            chunk = self.request.recv(n - len(data))
            if not chunk:
                raise EOFError
            data += chunk
        return data

    def send(self, payload):
        chunks = [payload[i:i + 4088] for i in range(0, len(payload), 4088)] or [b""]
        self.request.sendall(b"".join(struct.pack(">BBHHBB", 4, n == len(chunks) - 1, len(c) + 8, 0, n % 255 + 1, 0) + c
                                      for n, c in enumerate(chunks)))

    def handle(self):
        db = None
        try:
            while True:
                kind, data = self.read_message()
                if kind == 0x12:
                    self.send(b"\x00\x00\x0B\x00\x06\x01\x00\x11\x00\x01\xFF\x0F\x00\x07\xD0\x00\x00\x02")
                elif kind == 0x10:
                    offset, length = struct.unpack("<HH", data[68:72])
                    db = open_db(data[offset:offset + length * 2].decode("utf-16-le"))
                    name = "SQL Server".encode("utf-16-le")
                    ack = b"\x01\x74\x00\x00\x04" + bytes([len(name) // 2]) + name + b"\x0F\x00\x07\xD0"
                    self.send(b"\xE3\x08\x00\x07\x05" + COLLATION + b"\x00"
                              + b"\xAD" + struct.pack("<H", len(ack)) + ack + token_done(0))
                elif kind in (0x01, 0x03):
                    self.send(self.execute(db, kind, data))
        except (EOFError, OSError):
            pass
        finally:
            if db:
                db.close()

    def execute(self, db, kind, data):
        pos = struct.unpack_from("<I", data)[0]
        params = {}
        if kind == 0x01:
            sql = data[pos:].decode("utf-16-le")
        else:
            pos, values = pos + 6, []
            while pos < len(data):
                name = data[pos + 1:pos + 1 + data[pos] * 2].decode("utf-16-le")
                pos, value = parameter(data, pos + 2 + data[pos] * 2)
                values.append((name, value))
            sql = values[0][1]
            params = {name.lstrip("@"): value for name, value in values[2:]}
        try:
            return results(db.execute(translate(sql), params))
        except Exception as error:
            return token_error(str(error)) + token_done(0x02)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    os.makedirs(DATA, exist_ok=True)
    Server(("127.0.0.1", 1433), Handler).serve_forever()
