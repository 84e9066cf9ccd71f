#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which can't be had on these machines.

It speaks the part of TDS 7.4 that the .NET SqlClient uses (PRELOGIN with no
encryption, LOGIN7, SQLBatch and the RPC sp_executesql) on 127.0.0.1 and runs
every statement on a SQLite database file, made from db/channeldb.sql when the
file is new. SQLite lacks SELECT TOP n: it becomes SELECT ... LIMIT n.

Usage: python3 stubs/sqlserver.py DATABASE_FILE [PORT]   (port 1433 by default)
"""
import os, re, socketserver, sqlite3, struct, sys

SCHEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "db", "channeldb.sql")
PACKET_SIZE = 4096
COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # Latin1_General_CI_AS
NVARCHAR, MAX = 0xE7, 0xFFFF


def b_varchar(text):
	return bytes([len(text)]) + text.encode("utf-16-le")


def token(kind, body):
	return bytes([kind]) + struct.pack("<H", len(body)) + body


def done(kind, status, count=0):
	return struct.pack("<BHHQ", kind, status, 0, count)


def plp(text):
	"""A value of an NVARCHAR(MAX) column: total length, one chunk and the terminator."""
	if text is None:
		return b"\xff" * 8
	data = text.encode("utf-16-le")
	return struct.pack("<Q", len(data)) + (struct.pack("<I", len(data)) + data if data else b"") + b"\0\0\0\0"


def prelogin():
	options = [(0, b"\x0f\x00\x07\xd0\x00\x00"), (1, b"\x02"), (2, b"\x00"), (4, b"\x00")]  # version, NOT_SUP, instance, MARS
	head, body = b"", b""
	for kind, value in options:
		head += struct.pack(">BHH", kind, 5 * len(options) + 1 + len(body), len(value))
		body += value
	return head + b"\xff" + body


def login(data):
	offset, length = struct.unpack_from("<HH", data, 68)  # ibDatabase, cchDatabase
	database = data[offset:offset + 2 * length].decode("utf-16-le")
	return (token(0xE3, b"\x01" + b_varchar(database) + b_varchar("master"))
		+ token(0xE3, b"\x07\x05" + COLLATION + b"\x00")
		+ token(0xE3, b"\x04" + b_varchar(str(PACKET_SIZE)) + b_varchar(str(PACKET_SIZE)))
		+ token(0xAD, b"\x01\x74\x00\x00\x04" + b_varchar("sqlserver.py") + b"\x01\x00\x00\x00")
		+ done(0xFD, 0))


def read_value(data, pos, maxlen):
	"""An NVARCHAR value of an RPC parameter, with a 2-byte length or PLP chunks, and where it ends."""
	if maxlen != MAX:
		size, = struct.unpack_from("<H", data, pos)
		if size == MAX:
			return None, pos + 2
		return data[pos + 2:pos + 2 + size].decode("utf-16-le"), pos + 2 + size
	total, = struct.unpack_from("<Q", data, pos)
	pos += 8
	if total == 0xFFFFFFFFFFFFFFFF:
		return None, pos
	value = b""
	while True:
		size, = struct.unpack_from("<I", data, pos)
		pos += 4
		if size == 0:
			return value.decode("utf-16-le"), pos
		value += data[pos:pos + size]
		pos += size


def rpc(data):
	"""The statement of an sp_executesql request and its named values."""
	pos, = struct.unpack_from("<I", data)  # past ALL_HEADERS
	length, = struct.unpack_from("<H", data, pos)
	pos += 2 + (2 if length == MAX else 2 * length) + 2  # procedure id or name, option flags
	values = []
	while pos < len(data):
		name = data[pos + 1:pos + 1 + 2 * data[pos]].decode("utf-16-le")
		pos += 1 + 2 * data[pos] + 1  # name, status flags
		kind, maxlen = struct.unpack_from("<BH", data, pos)
		if kind != NVARCHAR:
			raise ValueError("parameter type 0x%02X is not served" % kind)
		value, pos = read_value(data, pos + 3 + len(COLLATION), maxlen)
		values.append((name, value))
	return values[0][1], {name[1:]: value for name, value in values[2:]}


def execute(db, sql, values, end):
	"""Runs one statement on SQLite: its rows as NVARCHAR(MAX) columns, then the DONE token `end`."""
	sql = re.sub(r"^\s*SELECT\s+TOP\s+(\d+)\s+(.*)$", r"SELECT \2 LIMIT \1", sql, flags=re.I | re.S)
	cursor = db.execute(sql, values)
	if cursor.description is None:
		return done(end, 0x10, cursor.rowcount)
	reply = struct.pack("<BH", 0x81, len(cursor.description))
	for column in cursor.description:
		reply += struct.pack("<IHBH", 0, 1, NVARCHAR, MAX) + COLLATION + b_varchar(column[0])
	count = 0
	for row in cursor:
		reply += b"\xd1" + b"".join(plp(None if value is None else str(value)) for value in row)
		count += 1
	return reply + done(end, 0x10, count)


def error(message, end):
	text = struct.pack("<H", len(message)) + message.encode("utf-16-le")
	body = struct.pack("<IBB", 50000, 1, 16) + text + b_varchar("sqlserver.py") + b_varchar("") + struct.pack("<I", 1)
	return token(0xAA, body) + done(end, 0x02)


class Connection(socketserver.BaseRequestHandler):
	def read(self, size):
		data = b""
		while len(data) < size:
			part = self.request.recv(size - len(data))
			if not part:
				raise EOFError
			data += part
		return data

	def receive(self):
		"""One message of the client, which may span several packets."""
		data = b""
		while True:
			kind, status, length = struct.unpack(">BBH", self.read(8)[:4])
			data += self.read(length - 8)
			if status & 1:
				return kind, data

	def send(self, data):
		"""One tabular result, split into packets of PACKET_SIZE."""
		step = PACKET_SIZE - 8
		for number, start in enumerate(range(0, len(data), step), 1):
			part = data[start:start + step]
			last = start + step >= len(data)
			self.request.sendall(struct.pack(">BBHHBB", 4, int(last), len(part) + 8, 0, number % 256, 0) + part)

	def handle(self):
		db = sqlite3.connect(self.server.path, isolation_level=None)
		try:
			while True:
				kind, data = self.receive()
				if kind == 0x12:
					self.send(prelogin())
				elif kind == 0x10:
					self.send(login(data))
				elif kind in (0x01, 0x03):
					end = 0xFD if kind == 0x01 else 0xFE
					try:
						if kind == 0x01:
							sql, values = data[struct.unpack_from("<I", data)[0]:].decode("utf-16-le"), {}
						else:
							sql, values = rpc(data)
						self.send(execute(db, sql, values, end))
					except (sqlite3.Error, ValueError) as fault:
						self.send(error(str(fault), end))
		except (EOFError, ConnectionError):
			pass
		finally:
			db.close()


def main():
	path = sys.argv[1]
	if not os.path.exists(path):
		with open(SCHEMA) as schema:
			sqlite3.connect(path).executescript(schema.read())
	socketserver.ThreadingTCPServer.allow_reuse_address = True
	socketserver.ThreadingTCPServer.daemon_threads = True
	server = socketserver.ThreadingTCPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 1433), Connection)
	server.path = path
	server.serve_forever()


if __name__ == "__main__":
	main()
