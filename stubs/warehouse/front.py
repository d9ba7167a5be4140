#!/usr/bin/env python3
"""Stand-in for the Snowflake warehouse service behind the Snowflake ODBC driver (SnowflakeDSIIDriver).

Speaks the PostgreSQL wire protocol to the PostgreSQL ODBC driver (registered under the Snowflake
driver name) and hands every statement on to a private PostgreSQL cluster. The Snowflake statements
PelnoDor sends (USE, SHOW, DESCRIBE, GET_DDL, CURRENT_ROLE() ..., <db>.INFORMATION_SCHEMA,
QUERY_HISTORY, SELECT TOP n ...) are turned into PostgreSQL work; the answers come from PostgreSQL's
catalogs and from the stand-in's tables in the SNOWFLAKE database (warehouses, sessions, query history).

Names: an unquoted Snowflake name is upper case and is kept lower case in PostgreSQL, so names are
folded down on the way in and up on the way out.

usage: front.py LISTEN_PORT SOCKET_DIR BACKEND_PORT
"""
import hashlib, os, re, socket, socketserver, struct, sys, threading, time, uuid

CONTROL_DB = 'snowflake'
SOCKET_DIR = BACKEND_PORT = None
SESSIONS = {}
LOCK = threading.Lock()


class SFError(Exception):
    def __init__(self, message, code='02000'):
        super().__init__(message)
        self.fields = {'S': 'ERROR', 'V': 'ERROR', 'C': code, 'M': message}


# ---------------------------------------------------------------- wire protocol

def msg(t, payload=b''):
    return t + struct.pack('!i', len(payload) + 4) + payload


def cstr(s):
    return s.encode() + b'\0'


def recv_exact(sock, n):
    buf = b''
    while len(buf) < n:
        chunk = sock.recv(n - len(buf))
        if not chunk:
            raise EOFError
        buf += chunk
    return buf


def read_msg(sock):
    head = recv_exact(sock, 5)
    n = struct.unpack('!i', head[1:])[0]
    return head[:1], recv_exact(sock, n - 4)


def parse_fields(payload):
    out = {}
    for part in payload.split(b'\0'):
        if part:
            out[part[:1].decode()] = part[1:].decode(errors='replace')
    return out


def error_msg(fields):
    return msg(b'E', b''.join(cstr(k + v) for k, v in fields.items()) + b'\0')


def row_description(cols):
    """cols: list of (name, type oid)."""
    out = struct.pack('!h', len(cols))
    for name, oid in cols:
        out += cstr(name) + struct.pack('!ihihih', 0, 0, oid, -1, -1, 0)
    return msg(b'T', out)


def data_row(values):
    out = struct.pack('!h', len(values))
    for v in values:
        if v is None:
            out += struct.pack('!i', -1)
        else:
            b = str(v).encode()
            out += struct.pack('!i', len(b)) + b
    return msg(b'D', out)


def read_row(payload):
    n = struct.unpack('!h', payload[:2])[0]
    pos, vals = 2, []
    for _ in range(n):
        ln = struct.unpack('!i', payload[pos:pos + 4])[0]
        pos += 4
        if ln < 0:
            vals.append(None)
        else:
            vals.append(payload[pos:pos + ln].decode())
            pos += ln
    return vals


def upper_names(payload):
    """RowDescription with the unquoted (lower case) column names shown upper case, as Snowflake does."""
    n = struct.unpack('!h', payload[:2])[0]
    pos, out = 2, payload[:2]
    for _ in range(n):
        end = payload.index(b'\0', pos)
        name = payload[pos:end].decode()
        out += cstr(sf_name(name)) + payload[end + 1:end + 19]
        pos = end + 19
    return out


def sf_name(name):
    return name.upper() if name == name.lower() else name


def sf_ident(name):
    """Snowflake spelling of a PostgreSQL name, quoted when needed."""
    n = sf_name(name)
    return n if re.fullmatch(r'[A-Z_][A-Z0-9_$]*', n) else '"' + n.replace('"', '""') + '"'


def pg_name(ident):
    """PostgreSQL name of a Snowflake identifier as written (quoted or not)."""
    ident = ident.strip()
    if len(ident) > 1 and ident[0] == '"' and ident[-1] == '"':
        inner = ident[1:-1].replace('""', '"')
        return inner.lower() if inner == inner.upper() else inner
    return ident.lower()


class Backend:
    """One connection to the private PostgreSQL cluster (over its Unix socket)."""

    def __init__(self, user, password, database, extra=None):
        self.sock = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
        self.sock.connect(os.path.join(SOCKET_DIR, '.s.PGSQL.%d' % BACKEND_PORT))
        params = {'user': user, 'database': database}
        params.update(extra or {})
        body = struct.pack('!i', 196608) + b''.join(cstr(k) + cstr(v) for k, v in params.items()) + b'\0'
        self.sock.sendall(struct.pack('!i', len(body) + 4) + body)
        self.status, self.params, self.role = b'I', {}, None
        while True:
            t, p = read_msg(self.sock)
            if t == b'R':
                code = struct.unpack('!i', p[:4])[0]
                if code == 3:
                    self.sock.sendall(msg(b'p', cstr(password or '')))
                elif code == 5:
                    inner = hashlib.md5((password + user).encode()).hexdigest()
                    self.sock.sendall(msg(b'p', cstr('md5' + hashlib.md5(inner.encode() + p[4:8]).hexdigest())))
                elif code != 0:
                    raise SFError('Unsupported authentication method %d' % code, '28000')
            elif t == b'E':
                self.sock.close()
                raise SFErrorFields(parse_fields(p))
            elif t == b'S':
                k, v = p.split(b'\0')[:2]
                self.params[k.decode()] = v.decode()
            elif t == b'K':
                self.pid, self.key = struct.unpack('!ii', p)
            elif t == b'Z':
                return

    def exchange(self, data):
        """Sends messages ending in Sync or Query and returns every answer up to ReadyForQuery. A backend
        that has gone away (e.g. pg_terminate_backend) is answered as Snowflake answers a dropped session."""
        try:
            self.sock.sendall(data)
            out = []
            while True:
                t, p = read_msg(self.sock)
                if t == b'Z':
                    self.status = p
                    return out
                out.append((t, p))
        except (EOFError, ConnectionError):
            raise SFError('Session no longer exists. New login required to access the service.', '08001')

    def query(self, sql, params=()):
        """Runs one statement with text parameters and returns its rows; raises on error."""
        out = self.exchange(extended(sql, [None if v is None else str(v) for v in params]))
        for t, p in out:
            if t == b'E':
                raise SFErrorFields(parse_fields(p))
        return [read_row(p) for t, p in out if t == b'D']

    def cancel(self):
        s = socket.socket(socket.AF_UNIX, socket.SOCK_STREAM)
        s.connect(os.path.join(SOCKET_DIR, '.s.PGSQL.%d' % BACKEND_PORT))
        s.sendall(struct.pack('!iiii', 16, 80877102, self.pid, self.key))
        s.close()

    def close(self):
        try:
            self.sock.sendall(msg(b'X'))
            self.sock.close()
        except OSError:
            pass


class SFErrorFields(SFError):
    def __init__(self, fields):
        Exception.__init__(self, fields.get('M', ''))
        self.fields = fields


def extended(sql, values, types=(), formats=(), result_formats=(), describe=True):
    parse = cstr('') + cstr(sql) + struct.pack('!h', len(types)) + b''.join(struct.pack('!i', t) for t in types)
    bind = cstr('') + cstr('') + struct.pack('!h', len(formats)) + b''.join(struct.pack('!h', f) for f in formats)
    bind += struct.pack('!h', len(values))
    for v in values:
        if v is None:
            bind += struct.pack('!i', -1)
        else:
            b = v if isinstance(v, bytes) else v.encode()
            bind += struct.pack('!i', len(b)) + b
    bind += struct.pack('!h', len(result_formats)) + b''.join(struct.pack('!h', f) for f in result_formats)
    return (msg(b'P', parse) + msg(b'B', bind) + (msg(b'D', b'P\0') if describe else b'')
            + msg(b'E', b'\0' + struct.pack('!i', 0)) + msg(b'S'))


# ---------------------------------------------------------------- SQL tokens

TOKEN = re.compile(r"""
   (?P<ws>\s+)
 | (?P<comment>--[^\n]*|/\*.*?\*/)
 | (?P<str>[eE]?'(?:[^'\\]|''|\\.)*')
 | (?P<dollar>\$(?P<tag>[A-Za-z_]\w*)?\$.*?\$(?P=tag)?\$)
 | (?P<param>\$\d+)
 | (?P<qident>"(?:[^"]|"")*")
 | (?P<ident>[A-Za-z_][\w$]*)
 | (?P<num>\d+(?:\.\d*)?(?:[eE][-+]?\d+)?|\.\d+)
 | (?P<op>::|=>|<>|!=|>=|<=|\|\||.)
""", re.S | re.X)


class Tok:
    __slots__ = ('kind', 'text')

    def __init__(self, kind, text):
        self.kind, self.text = kind, text

    @property
    def low(self):
        return self.text.lower() if self.kind == 'ident' else self.text

    def __repr__(self):
        return self.text


def tokenize(sql):
    return [Tok(m.lastgroup if m.lastgroup != 'tag' else 'dollar', m.group()) for m in TOKEN.finditer(sql)]


def text(toks):
    return ''.join(t.text for t in toks)


def sig(toks):
    return [t for t in toks if t.kind not in ('ws', 'comment')]


def split_statements(sql):
    stmts, cur = [], []
    for t in tokenize(sql):
        if t.text == ';':
            if sig(cur):
                stmts.append(text(cur).strip())
            cur = []
        else:
            cur.append(t)
    if sig(cur):
        stmts.append(text(cur).strip())
    return stmts


def close_paren(toks, i):
    """Index of the ')' matching the '(' at toks[i]."""
    depth = 0
    for j in range(i, len(toks)):
        if toks[j].text == '(':
            depth += 1
        elif toks[j].text == ')':
            depth -= 1
            if depth == 0:
                return j
    return len(toks) - 1


def args_of(toks, i):
    """Top-level arguments (token lists) of the call whose '(' is at toks[i], and the closing index."""
    end = close_paren(toks, i)
    args, cur, depth = [], [], 0
    for t in toks[i + 1:end]:
        if t.text in '([':
            depth += 1
        elif t.text in ')]':
            depth -= 1
        if t.text == ',' and depth == 0:
            args.append(cur)
            cur = []
        else:
            cur.append(t)
    if sig(cur) or args:
        args.append(cur)
    return args, end


def literal(s):
    return 'NULL' if s is None else "'" + str(s).replace("'", "''") + "'"


CLAUSE_WORDS = {'where', 'group', 'order', 'join', 'inner', 'left', 'right', 'full', 'cross', 'natural', 'on',
                'limit', 'union', 'having', 'window', 'offset', 'fetch', 'for', 'except', 'intersect', 'using',
                'qualify', 'lateral'}


# ---------------------------------------------------------------- catalog SQL

def SF(col):
    return "(case when %s = lower(%s) then upper(%s) else %s end)" % (col, col, col, col)


def BASE_TYPE(t, text_name='TEXT'):
    return ("(case when {t}.typname in ('int2','int4','int8','numeric') then 'NUMBER' "
            "when {t}.typname in ('float4','float8') then 'FLOAT' "
            "when {t}.typname in ('varchar','text','bpchar','name') then '{x}' "
            "when {t}.typname = 'bool' then 'BOOLEAN' when {t}.typname = 'date' then 'DATE' "
            "when {t}.typname = 'time' then 'TIME' when {t}.typname = 'timestamp' then 'TIMESTAMP_NTZ' "
            "when {t}.typname = 'timestamptz' then 'TIMESTAMP_LTZ' when {t}.typname = 'bytea' then 'BINARY' "
            "when {t}.typname in ('json','jsonb') then 'VARIANT' when {t}.typname = 'void' then 'VARCHAR' "
            "else upper({t}.typname) end)").format(t=t, x=text_name)


def FULL_TYPE(t, a):
    return ("(case when {t}.typname in ('int2','int4','int8') then 'NUMBER(38,0)' "
            "when {t}.typname = 'numeric' then case when {a}.atttypmod > 0 then 'NUMBER(' || (({a}.atttypmod - 4) >> 16) "
            "|| ',' || (({a}.atttypmod - 4) & 65535) || ')' else 'NUMBER(38,0)' end "
            "when {t}.typname in ('varchar','bpchar') and {a}.atttypmod > 0 then 'VARCHAR(' || ({a}.atttypmod - 4) || ')' "
            "when {t}.typname in ('varchar','bpchar','text','name') then 'VARCHAR(16777216)' "
            "when {t}.typname in ('timestamp','timestamptz','time') then {base} || '(9)' "
            "else {base} end)").format(t=t, a=a, base=BASE_TYPE(t))


def COMMIT_TS(xmin):
    return "pg_xact_commit_timestamp(%s)::timestamp" % xmin


USER_SCHEMAS = "n.nspname not like 'pg\\_%' and n.nspname not in ('information_schema', 'sf$dropped')"

# Row count and time of the last change of a table, read from its rows (commit timestamps of xmin).
TABLE_STATS = ("(case when c.relkind in ('r','p') and has_table_privilege(c.oid, 'SELECT') then "
               "query_to_xml(format('select count(*) as n, max(pg_xact_commit_timestamp(xmin))::timestamp as t from %I.%I', "
               "n.nspname, c.relname), false, true, '') end)")

ARG_SIGNATURE = ("(select '(' || coalesce(string_agg(upper(coalesce(p.proargnames[i.n], 'arg' || i.n)) || ' ' || "
                 + BASE_TYPE('at', 'VARCHAR') + ", ', ' order by i.n), '') || ')' "
                 "from unnest(p.proargtypes::oid[]) with ordinality as i(typ, n) join pg_type at on at.oid = i.typ)")

INFO_SCHEMA = {
    'tables': """select {sf_db} as table_catalog, {sf_ns} as table_schema, {sf_rel} as table_name,
        {sf_owner} as table_owner, case when c.relkind = 'v' then 'VIEW' else 'BASE TABLE' end as table_type,
        'NO' as is_transient, null::text as clustering_key,
        case when c.relkind = 'v' then null else (xpath('/row/n/text()', s.x))[1]::text::bigint end as row_count,
        case when c.relkind = 'v' then null else pg_table_size(c.oid) end as bytes,
        case when c.relkind = 'v' then null else 1 end as retention_time,
        {created} as created,
        greatest({altered}, (xpath('/row/t/text()', s.x))[1]::text::timestamp) as last_altered,
        obj_description(c.oid, 'pg_class') as comment
        from pg_class c join pg_namespace n on n.oid = c.relnamespace
        cross join lateral (select {stats} as x) s
        where c.relkind in ('r','p','v') and {user_schemas}""",
    'views': """select {sf_db} as table_catalog, {sf_ns} as table_schema, {sf_rel} as table_name,
        {sf_owner} as table_owner, pg_get_viewdef(c.oid) as view_definition, 'NONE' as check_option,
        'NO' as is_updatable, 'NO' as insertable_into, 'NO' as is_secure,
        {created} as created, {altered} as last_altered, obj_description(c.oid, 'pg_class') as comment
        from pg_class c join pg_namespace n on n.oid = c.relnamespace
        where c.relkind = 'v' and {user_schemas}""",
    'columns': """select {sf_db} as table_catalog, {sf_ns} as table_schema, {sf_rel} as table_name,
        {sf_att} as column_name, a.attnum as ordinal_position, pg_get_expr(d.adbin, d.adrelid) as column_default,
        case when a.attnotnull then 'NO' else 'YES' end as is_nullable, {base_type} as data_type,
        case when t.typname in ('varchar','bpchar') and a.atttypmod > 0 then a.atttypmod - 4
             when t.typname in ('text','varchar','bpchar') then 16777216 end as character_maximum_length,
        case when t.typname in ('int2','int4','int8') then 38
             when t.typname = 'numeric' and a.atttypmod > 0 then (a.atttypmod - 4) >> 16 end as numeric_precision,
        case when t.typname in ('int2','int4','int8') then 0
             when t.typname = 'numeric' and a.atttypmod > 0 then (a.atttypmod - 4) & 65535 end as numeric_scale,
        col_description(c.oid, a.attnum) as comment
        from pg_attribute a join pg_class c on c.oid = a.attrelid join pg_namespace n on n.oid = c.relnamespace
        join pg_type t on t.oid = a.atttypid left join pg_attrdef d on d.adrelid = a.attrelid and d.adnum = a.attnum
        where a.attnum > 0 and not a.attisdropped and c.relkind in ('r','p','v') and {user_schemas}""",
    'procedures': """select {sf_db} as procedure_catalog, {sf_ns} as procedure_schema, {sf_proc} as procedure_name,
        {sf_owner_p} as procedure_owner, {arg_signature} as argument_signature, 'VARCHAR' as data_type,
        upper(l.lanname) as procedure_language, p.prosrc as procedure_definition,
        {created_p} as created, {altered_p} as last_altered, obj_description(p.oid, 'pg_proc') as comment
        from pg_proc p join pg_namespace n on n.oid = p.pronamespace join pg_language l on l.oid = p.prolang
        where p.prokind = 'p' and {user_schemas}""",
    'functions': """select {sf_db} as function_catalog, {sf_ns} as function_schema, {sf_proc} as function_name,
        {sf_owner_p} as function_owner, {arg_signature} as argument_signature, {ret_type} as data_type,
        upper(l.lanname) as function_language, p.prosrc as function_definition, 'NO' as is_secure,
        {created_p} as created, {altered_p} as last_altered, obj_description(p.oid, 'pg_proc') as comment
        from pg_proc p join pg_namespace n on n.oid = p.pronamespace join pg_language l on l.oid = p.prolang
        join pg_type rt on rt.oid = p.prorettype
        where p.prokind = 'f' and {user_schemas}""",
    'schemata': """select {sf_db} as catalog_name, {sf_ns} as schema_name, {sf_owner_n} as schema_owner,
        'NO' as is_transient, 1 as retention_time, {created_n} as created, {created_n} as last_altered,
        obj_description(n.oid, 'pg_namespace') as comment
        from pg_namespace n where {user_schemas}""",
}
FMT = dict(sf_db=SF('current_database()'), sf_ns=SF('n.nspname::text'), sf_rel=SF('c.relname::text'),
           sf_att=SF('a.attname::text'), sf_proc=SF('p.proname::text'),
           sf_owner=SF('pg_get_userbyid(c.relowner)::text'), sf_owner_p=SF('pg_get_userbyid(p.proowner)::text'),
           sf_owner_n=SF('pg_get_userbyid(n.nspowner)::text'),
           created="(select %s from pg_type rt where rt.oid = c.reltype)" % COMMIT_TS('rt.xmin'),
           altered=COMMIT_TS('c.xmin'), created_p=COMMIT_TS('p.xmin'), altered_p=COMMIT_TS('p.xmin'),
           created_n=COMMIT_TS('n.xmin'), stats=TABLE_STATS, base_type=BASE_TYPE('t'),
           arg_signature=ARG_SIGNATURE, ret_type=BASE_TYPE('rt'), user_schemas=USER_SCHEMAS)
INFO_SCHEMA = {k: ' '.join(v.format(**FMT).split()) for k, v in INFO_SCHEMA.items()}

# what the ODBC driver itself sends (session settings, catalog look-ups) is not the program's history
DRIVER_CHATTER = re.compile(r"^\s*(set\s+(statement_timeout|datestyle|extra_float_digits)\b|show\s+transaction_isolation|"
                            r"select\s+oid,\s*typbasetype\s+from\s+pg_type)|\bpg_catalog\.", re.I)

HISTORY_COLUMNS = """query_id, query_text, database_name, schema_name, query_type, session_id, user_name,
    role_name, warehouse_name, warehouse_size, warehouse_type, query_tag, execution_status, error_code,
    error_message, start_time, end_time, total_elapsed_time, bytes_scanned, rows_produced"""


def query_type(sql):
    words = [t.low.upper() for t in sig(tokenize(sql)) if t.kind == 'ident'][:4]
    if not words:
        return 'UNKNOWN'
    if words[0] in ('CREATE', 'DROP', 'ALTER'):
        rest = [w for w in words[1:] if w not in ('OR', 'REPLACE', 'TRANSIENT', 'TEMPORARY', 'TEMP', 'IF', 'NOT',
                                                    'EXISTS', 'SECURE')]
        return words[0] + ('_' + rest[0] if rest else '')
    if words[0] in ('DESC', 'DESCRIBE'):
        return 'DESCRIBE'
    return words[0]


# ---------------------------------------------------------------- a client session

class Plan:
    """What one client statement becomes: SQL for a backend (db None = current), or a local action."""

    def __init__(self, sql=None, db=None, local=None, upper=True):
        self.sql, self.db, self.local, self.upper = sql, db, local, upper


class Result:
    def __init__(self):
        self.rowdesc = None   # RowDescription payload, or None for NoData
        self.rows = []        # DataRow messages
        self.tag = None
        self.error = None
        self.extra = []       # notices and parameter changes to relay first


class Session:
    def __init__(self, sock):
        self.sock = sock
        self.out = []
        self.backends = {}
        self.stmts = {}
        self.portals = {}
        self.admin = None
        self.id = None
        self.running = None

    # -- plumbing
    def send(self, data):
        self.out.append(data)

    def flush(self):
        if self.out:
            self.sock.sendall(b''.join(self.out))
            self.out = []

    def backend(self, db=None):
        db = db or self.db
        be = self.backends.get(db)
        if be is None:
            be = Backend(self.user, self.password, db, self.startup_extra)
            self.backends[db] = be
            be.role = None
        if be.role != self.role and self.role:
            be.query('set role ' + quote_pg(self.role))
            be.role = self.role
        return be

    def control(self):
        if self.admin is None:
            self.admin = Backend('postgres', '', CONTROL_DB)
        return self.admin

    def databases(self):
        rows = self.control().query("select datname from pg_database where not datistemplate and datallowconn "
                                    "and datname <> 'postgres' order by datname")
        return [r[0] for r in rows]

    # -- start-up
    def start(self):
        while True:
            n = struct.unpack('!i', recv_exact(self.sock, 4))[0]
            body = recv_exact(self.sock, n - 4)
            code = struct.unpack('!i', body[:4])[0]
            if code in (80877103, 80877104):      # SSL / GSSAPI encryption request: not offered
                self.sock.sendall(b'N')
                continue
            if code == 80877102:                  # cancel request
                pid, key = struct.unpack('!ii', body[4:12])
                with LOCK:
                    s = SESSIONS.get(pid)
                if s and s.key == key and s.running:
                    s.running.cancel()
                return False
            break
        parts = body[4:].split(b'\0')
        params = {parts[i].decode(): parts[i + 1].decode() for i in range(0, len(parts) - 1, 2) if parts[i]}
        self.user = pg_name(params.pop('user', ''))
        db = params.pop('database', '')
        self.startup_extra = {k: v for k, v in params.items() if k in ('application_name', 'client_encoding',
                                                                          'DateStyle', 'TimeZone', 'extra_float_digits')}
        self.sock.sendall(msg(b'R', struct.pack('!i', 3)))
        t, p = read_msg(self.sock)
        self.password = p.rstrip(b'\0').decode()
        try:
            # like Snowflake, an unknown or missing database leaves the session without one of its own
            self.db = pg_name(db) if pg_name(db) in self.databases() else CONTROL_DB
            first = Backend(self.user, self.password, self.db, self.startup_extra)
            self.backends[self.db] = first
            defaults = first.query("select current_setting('snowflake.default_role', true), "
                                   "current_setting('snowflake.default_warehouse', true)")[0]
            self.role = None
            if defaults[0]:
                first.query('set role ' + quote_pg(defaults[0]))
                self.role = first.role = defaults[0]
            self.schema = 'public' if first.query("select 1 from pg_namespace where nspname = 'public'") else None
            self.id = self.control().query(
                "insert into account_usage.sessions (user_name, role_name, warehouse_name, database_name, schema_name) "
                "values ($1, $2, $3, $4, $5) returning session_id",
                [sf_name(self.user), sf_name(self.role) if self.role else None,
                 sf_name(defaults[1]) if defaults[1] else None, sf_name(self.db),
                 sf_name(self.schema) if self.schema else None])[0][0]
        except SFError as e:
            self.sock.sendall(error_msg(e.fields))
            return False
        self.key = struct.unpack('!i', os.urandom(4))[0]
        self.id = int(self.id)
        with LOCK:
            SESSIONS[self.id] = self
        out = msg(b'R', struct.pack('!i', 0))
        for k, v in first.params.items():
            out += msg(b'S', cstr(k) + cstr(v))
        out += msg(b'K', struct.pack('!ii', self.id, self.key)) + msg(b'Z', b'I')
        self.sock.sendall(out)
        return True

    def session_row(self):
        return self.control().query("select s.warehouse_name, w.size from account_usage.sessions s left join "
                                    "account_usage.warehouses w on w.name = s.warehouse_name where s.session_id = $1",
                                    [self.id])[0]

    # -- main loop
    def run(self):
        try:
            if not self.start():
                return
            skipping = False
            while True:
                t, p = read_msg(self.sock)
                if t == b'X':
                    return
                if t == b'Q':
                    self.simple_query(p.rstrip(b'\0').decode())
                    self.send(msg(b'Z', self.status()))
                    self.flush()
                elif t == b'S':
                    skipping = False
                    self.send(msg(b'Z', self.status()))
                    self.flush()
                elif t == b'H':
                    self.flush()
                elif not skipping:
                    try:
                        self.extended_message(t, p)
                    except SFError as e:
                        self.send(error_msg(e.fields))
                        skipping = True
        except (EOFError, ConnectionError):
            pass
        finally:
            with LOCK:
                SESSIONS.pop(self.id, None)
            for be in list(self.backends.values()) + [self.admin]:
                if be:
                    be.close()

    def status(self):
        be = self.backends.get(self.db)
        return be.status if be else b'I'

    # -- simple query protocol
    def simple_query(self, sql):
        stmts = split_statements(sql)
        if not stmts:
            self.send(msg(b'I'))
        for stmt in stmts:
            r = self.execute(stmt, [], [], [], [])
            self.out.extend(r.extra)
            if r.error:
                self.send(error_msg(r.error))
                return
            if r.rowdesc is not None:
                self.send(msg(b'T', r.rowdesc))
            self.out.extend(r.rows)
            self.send(msg(b'C', cstr(r.tag)) if r.tag is not None else msg(b'I'))

    # -- extended query protocol
    def extended_message(self, t, p):
        if t == b'P':
            name, rest = p.split(b'\0', 1)
            sql, rest = rest.split(b'\0', 1)
            n = struct.unpack('!h', rest[:2])[0]
            types = list(struct.unpack('!%di' % n, rest[2:2 + 4 * n]))
            self.stmts[name] = (sql.decode(), types)
            self.send(msg(b'1'))
        elif t == b'B':
            portal, rest = p.split(b'\0', 1)
            stmt, rest = rest.split(b'\0', 1)
            pos = 0
            nf = struct.unpack('!h', rest[pos:pos + 2])[0]
            formats = list(struct.unpack('!%dh' % nf, rest[pos + 2:pos + 2 + 2 * nf]))
            pos += 2 + 2 * nf
            nv = struct.unpack('!h', rest[pos:pos + 2])[0]
            pos += 2
            values = []
            for _ in range(nv):
                ln = struct.unpack('!i', rest[pos:pos + 4])[0]
                pos += 4
                values.append(None if ln < 0 else rest[pos:pos + ln])
                pos += max(ln, 0)
            nr = struct.unpack('!h', rest[pos:pos + 2])[0]
            rformats = list(struct.unpack('!%dh' % nr, rest[pos + 2:pos + 2 + 2 * nr]))
            if stmt not in self.stmts:
                raise SFError('prepared statement "%s" does not exist' % stmt.decode(), '26000')
            self.portals[portal] = [stmt, formats, values, rformats, None]
            self.send(msg(b'2'))
        elif t == b'D':
            kind, name = p[:1], p[1:].rstrip(b'\0')
            if kind == b'S':
                self.describe_statement(name)
            else:
                portal = self.portals.get(name)
                if portal is None:
                    raise SFError('portal "%s" does not exist' % name.decode(), '34000')
                sql, types = self.stmts[portal[0]]
                r = portal[4] = self.execute(sql, types, portal[1], portal[2], portal[3])
                self.out.extend(r.extra)
                if r.error:
                    raise SFErrorFields(r.error)
                self.send(msg(b'T', r.rowdesc) if r.rowdesc is not None else msg(b'n'))
        elif t == b'E':
            name = p.split(b'\0', 1)[0]
            portal = self.portals.get(name)
            if portal is None:
                raise SFError('portal "%s" does not exist' % name.decode(), '34000')
            r = portal[4]
            if r is None:
                sql, types = self.stmts[portal[0]]
                r = self.execute(sql, types, portal[1], portal[2], portal[3])
                self.out.extend(r.extra)
            portal[4] = None
            if r.error:
                raise SFErrorFields(r.error)
            self.out.extend(r.rows)
            self.send(msg(b'C', cstr(r.tag)) if r.tag is not None else msg(b'I'))
        elif t == b'C':
            (self.stmts if p[:1] == b'S' else self.portals).pop(p[1:].rstrip(b'\0'), None)
            self.send(msg(b'3'))
        else:
            raise SFError('unsupported message %r' % t, '08P01')

    def describe_statement(self, name):
        if name not in self.stmts:
            raise SFError('prepared statement "%s" does not exist' % name.decode(), '26000')
        sql, types = self.stmts[name]
        plan = self.translate(sql, types)
        if plan.local:
            n = max([int(t.text[1:]) for t in tokenize(sql) if t.kind == 'param'] + [0])
            self.send(msg(b't', struct.pack('!h', n) + b''.join(struct.pack('!i', (types[i] if i < len(types) and types[i]
                                                                                    else 25)) for i in range(n))))
            self.send(row_description([(plan.local[0], 25)]))
            return
        be = self.backend(plan.db)
        parse = cstr('') + cstr(plan.sql) + struct.pack('!h', len(types)) + b''.join(struct.pack('!i', x) for x in types)
        for t, p in be.exchange(msg(b'P', parse) + msg(b'D', b'S\0') + msg(b'S')):
            if t == b'E':
                raise SFErrorFields(parse_fields(p))
            if t == b't':
                self.send(msg(t, p))
            elif t == b'T':
                self.send(msg(t, upper_names(p) if plan.upper else p))
            elif t == b'n':
                self.send(msg(t, p))

    # -- running one statement
    def execute(self, sql, types, formats, values, rformats):
        start = time.time()
        ctx = (sf_name(self.db), sf_name(self.schema) if self.schema else None,
               sf_name(self.role) if self.role else None)
        r = Result()
        try:
            plan = self.translate(sql, types or values)
            if plan.local:
                args = [bind_value(v, f) for v, f in zip(values, (formats * len(values)) if len(formats) == 1 else
                                                         formats or [0] * len(values))]
                cols, rows = plan.local[1](*[a(args) if callable(a) else a for a in plan.local[2:]])
                r.rowdesc = row_description(cols)[5:]
                r.rows = [data_row(row) for row in rows]
                r.tag = 'SELECT %d' % len(rows)
            else:
                be = self.running = self.backend(plan.db)
                for t, p in be.exchange(extended(plan.sql, values, types, formats, rformats)):
                    if t == b'T':
                        r.rowdesc = upper_names(p) if plan.upper else p
                    elif t == b'D':
                        r.rows.append(msg(t, p))
                    elif t == b'C':
                        r.tag = p.rstrip(b'\0').decode()
                    elif t == b'E':
                        r.error = parse_fields(p)
                    elif t in (b'N', b'S'):
                        r.extra.append(msg(t, p))
        except SFError as e:
            r.error = e.fields
        finally:
            self.running = None
        denied = re.search(r'permission denied for \w+ (\S+)', r.error.get('M', '')) if r.error else None
        if denied:      # Snowflake does not tell a missing object from one the role may not see
            r.error = SFError("SQL compilation error:\nObject '%s' does not exist or not authorized."
                              % sf_name(denied.group(1))).fields
        self.record(sql, ctx, start, r)
        return r

    def record(self, sql, ctx, start, r):
        """Adds the statement to the query history (SNOWFLAKE.ACCOUNT_USAGE.QUERY_HISTORY)."""
        if DRIVER_CHATTER.search(sql):
            return
        end = time.time()
        shown = ''.join('?' if t.kind == 'param' else t.text for t in tokenize(sql))
        rows = int(r.tag.split()[-1]) if r.tag and r.tag.split()[-1].isdigit() else 0
        wh, size = self.session_row()
        self.control().query(
            "insert into account_usage.query_history (" + HISTORY_COLUMNS + ") values ($1, $2, $3, $4, $5, $6, $7, $8, "
            "$9::text, $10, case when $9::text is null then null else 'STANDARD' end, '', $11, $12, $13, "
            "to_timestamp($14::float8), to_timestamp($15::float8), $16, 0, $17)",
            [str(uuid.uuid4()), shown, ctx[0], ctx[1], query_type(sql), self.id, sf_name(self.user), ctx[2], wh, size,
             'FAIL' if r.error else 'SUCCESS', r.error.get('C') if r.error else None,
             r.error.get('M') if r.error else None, '%.6f' % start, '%.6f' % end, int((end - start) * 1000), rows])

    # -- the Snowflake statements
    def translate(self, sql, binds=True):
        toks = tokenize(sql)
        s = sig(toks)
        words = [t.low for t in s]
        if not s:
            return Plan(sql)
        if words[0] == 'use':
            kind = words[1] if len(s) > 2 and words[1] in ('database', 'schema', 'role', 'warehouse') else 'database'
            name = text(s[2:] if len(s) > 2 and words[1] == kind else s[1:]).strip()
            return Plan(local=('status', self.use, kind, name))
        if words[0] == 'show':
            return self.show(s, words, sql)
        if words[0] in ('describe', 'desc') and len(s) > 2 and words[1] in ('table', 'view'):
            return self.describe(text(s[2:]))
        renamed = re.search(r'(?is)\brename\s+to\s+(\S+)\s*$', sql) if words[:2] == ['alter', 'table'] else None
        if renamed and len(split_name(renamed.group(1))) > 1:     # Snowflake names the new table in full
            return self.rewrite(tokenize(sql[:renamed.start(1)] + split_name(renamed.group(1))[-1]))
        column = re.match(r'(?is)\s*alter\s+table\s+((?:"(?:[^"]|"")*"|[^"\s])+)\s+alter\s+column\s+'
                          r'((?:"(?:[^"]|"")*"|[^"\s])+)\s+(?:unset\s+comment|comment\s+(.*?))\s*$', sql)
        if column:      # a column's comment: PostgreSQL's COMMENT ON COLUMN
            return Plan(self.rewrite(tokenize('comment on column %s.%s is %s' % (column.group(1), column.group(2),
                        column.group(3) or 'null'))).sql, self.rewrite(tokenize(column.group(1))).db)
        pk = re.match(r'(?is)\s*alter\s+table\s+(.+?)\s+drop\s+primary\s+key\s*$', sql)
        if pk:          # PostgreSQL drops a primary key by its constraint's name
            rel = self.rewrite(tokenize(pk.group(1)))
            con = self.backend(rel.db).query("select conname from pg_constraint where conrelid = $1::regclass and "
                                             "contype = 'p'", [rel.sql])
            if not con:
                raise SFError("SQL compilation error:\nTable '%s' has no primary key." % pk.group(1).upper())
            return Plan('alter table %s drop constraint %s' % (rel.sql, quote_pg(con[0][0])), rel.db)
        if words[:2] in (['drop', 'table'], ['undrop', 'table']):
            return Plan(local=('status', self.drop_table, words[0], text(s[2:])))
        schema = re.match(r'(?is)(\s*(?:create|drop)\s+schema\s+(?:if\s+(?:not\s+)?exists\s+)?)'
                          r'("(?:[^"]|"")*"|[^."\s]+)\s*\.', sql)
        if schema:      # db.schema: made or dropped in that database
            return Plan(self.rewrite(tokenize(schema.group(1) + sql[schema.end():])).sql, pg_name(schema.group(2)))
        if words[:3] == ['select', 'get_ddl', '('] and s[-1].text == ')':
            a, end = args_of(s, 2)
            if end == len(s) - 1 and len(a) == 2:
                return Plan(local=('GET_DDL', self.get_ddl, arg_getter(a[0]), arg_getter(a[1])))
        toks, after = column_extras(toks)
        plan = self.rewrite(column_types(toks))
        if after:
            return Plan(local=('status', self.run_all, plan.db,
                               [plan.sql] + [self.rewrite(column_types(tokenize(x))).sql for x in after]))
        return plan if binds else self.positional(plan)

    def run_all(self, db, stmts):
        """The PostgreSQL statements one Snowflake statement takes, run in turn."""
        for stmt in stmts:
            self.backend(db).query(stmt)
        return [('status', 25)], [['Statement executed successfully.']]

    def positional(self, plan):
        """$n in a statement sent without binds: the n-th column of the table in FROM, as in Snowflake."""
        toks = tokenize(plan.sql)
        s = sig(toks)
        f = e = next((k for k, t in enumerate(s) if t.low == 'from'), len(s) - 1) + 1
        while e + 2 < len(s) and s[e + 1].text == '.':
            e += 2
        name = text(s[f:e + 1]) if f < len(s) and s[f].kind in ('ident', 'qident') else ''
        if not name or not any(t.kind == 'param' for t in s):
            return plan
        cols = [c[0] for c in self.backend(plan.db).query("select attname from pg_attribute where attrelid = $1::regclass "
                                                          "and attnum > 0 and not attisdropped order by attnum", [name])]
        return Plan(''.join(quote_pg(cols[int(t.text[1:]) - 1]) if t.kind == 'param' and int(t.text[1:]) <= len(cols)
                            else t.text for t in toks), plan.db, upper=plan.upper)

    def rewrite(self, toks):
        """SQL that PostgreSQL runs as it is, once the Snowflake-only pieces are replaced."""
        target = None
        out = []
        i = 0
        dbs = None
        while i < len(toks):
            t = toks[i]
            low = t.low
            nxt = next_sig(toks, i)
            if t.kind == 'ident' and (low in ('current_role', 'current_warehouse', 'current_available_roles',
                                               'current_database', 'current_schema', 'to_timestamp_ltz', 'dateadd',
                                               'table', 'top', 'transient', 'current_timestamp', 'current_date')
                                               and nxt is not None):
                j = nxt
                if low in ('current_timestamp', 'current_date') and toks[j].text == '(' and close_paren(toks, j) == \
                        next_sig(toks, j):
                    out.append(t)
                    i = close_paren(toks, j) + 1
                    continue
                if low == 'top' and toks[j].kind == 'num' and prev_sig_low(out) in ('select', 'distinct'):
                    limit = toks[j].text
                    rest = self.rewrite(toks[j + 1:])
                    target = rest.db or target
                    out.append(Tok('raw', rest.sql + ' limit ' + limit))
                    i = len(toks)
                    continue
                if low == 'transient' and toks[j].low == 'table':
                    i = j
                    continue
                if toks[j].text != '(':
                    out.append(t)
                    i += 1
                    continue
                args, end = args_of(toks, j)
                if low == 'current_role':
                    out.append(Tok('raw', SF('current_role::text')))
                elif low == 'current_database':
                    out.append(Tok('raw', SF('current_database()::text')))
                elif low == 'current_schema':
                    out.append(Tok('raw', SF('current_schema()::text')))
                elif low == 'current_warehouse':
                    out.append(Tok('raw', literal(self.session_row()[0]) + '::text'))
                elif low == 'current_available_roles':
                    out.append(Tok('raw', "(select '[' || string_agg('\"' || " + SF('rolname::text') + " || '\"', ',' "
                                          "order by rolname) || ']' from pg_roles where not rolcanlogin and rolname not "
                                          "like 'pg\\_%' and pg_has_role(session_user, oid, 'MEMBER'))"))
                elif low == 'to_timestamp_ltz' and len(args) == 1:
                    out.append(Tok('raw', '(' + self.rewrite(args[0]).sql + ')::timestamptz'))
                elif low == 'dateadd' and len(args) == 3:
                    out.append(Tok('raw', "(%s + (%s) * interval '1 %s')" % (self.rewrite(args[2]).sql,
                                                                            self.rewrite(args[1]).sql,
                                                                            text(args[0]).strip().lower())))
                elif low == 'table' and len(args) == 1 and [x.low for x in sig(args[0])][:4] == \
                        ['information_schema', '.', 'query_history', '(']:
                    out.append(Tok('raw', self.history_function(sig(args[0])) + ' as query_history'))
                    target = CONTROL_DB
                else:
                    out.append(t)
                    i += 1
                    continue
                i = end + 1
                continue
            elif t.kind == 'str' and t.text[0] == "'" and '\\' in t.text:
                out.append(Tok('raw', ' E' + t.text))     # Snowflake reads backslash escapes in '...', as E'...' does
            elif t.kind == 'qident' or (t.kind == 'ident' and low not in CLAUSE_WORDS):
                # a dotted name: db.schema.object and information_schema views
                chain, j = [t], i
                while True:
                    k = next_sig(toks, j)
                    if k is not None and toks[k].text == '.':
                        k2 = next_sig(toks, k)
                        if k2 is not None and toks[k2].kind in ('ident', 'qident'):
                            chain.append(toks[k2])
                            j = k2
                            continue
                    break
                names = [pg_name(x.text) for x in chain]
                view = None
                if len(chain) >= 2 and names[-2] == 'information_schema' and names[-1] in INFO_SCHEMA:
                    view = names[-1]
                if len(chain) == 3:
                    if dbs is None:
                        dbs = self.databases()
                    if names[0] in dbs and names[0] != self.db:
                        target = names[0]
                if view and len(chain) in (2, 3):
                    after = next_sig(toks, j)
                    alias = '' if after is not None and (toks[after].kind == 'qident' or toks[after].low == 'as' or (
                        toks[after].kind == 'ident' and toks[after].low not in CLAUSE_WORDS)) else ' as ' + view
                    out.append(Tok('raw', '(' + INFO_SCHEMA[view] + ')' + alias))
                    i = j + 1
                    continue
                if len(chain) > 1 or t.kind == 'qident':
                    out.append(Tok('raw', '.'.join('"' + n.replace('"', '""') + '"' if x.kind == 'qident' else x.text
                                                   for n, x in zip(names, chain))))
                    i = j + 1
                    continue
                out.append(t)
            else:
                out.append(t)
            i += 1
        toks = out
        toks = alias_subqueries(toks)
        toks = having_aliases(toks)
        toks = qualify_rows(toks)
        return Plan(text(toks), target)

    def history_function(self, s):
        """TABLE(INFORMATION_SCHEMA.QUERY_HISTORY(...)): the current user's statements, newest first."""
        args, _ = args_of(s, 3)
        named, pos = {}, []
        for a in args:
            a = sig(a)
            if len(a) > 2 and a[1].text == '=>':
                named[a[0].low] = self.rewrite(a[2:]).sql
            elif a:
                pos.append(self.rewrite(a).sql)
        for k, v in zip(('end_time_range_start', 'end_time_range_end', 'result_limit'), pos):
            named[k] = v
        return ("(select * from account_usage.user_query_history where user_name = %s and end_time >= coalesce(%s, "
                "now() - interval '7 days') and end_time <= coalesce(%s, now()) order by end_time desc limit %s)" % (
                    literal(sf_name(self.user)), named.get('end_time_range_start', 'NULL') + '::timestamptz',
                    named.get('end_time_range_end', 'NULL') + '::timestamptz', named.get('result_limit', '100')))

    def use(self, kind, name):
        ok = ([('status', 25)], [['Statement executed successfully.']])
        parts = split_name(name)
        if kind == 'database':
            db = pg_name(parts[0])
            if db not in self.databases():
                raise SFError("Object does not exist, or operation cannot be performed.")
            self.db = db
            be = self.backend()
            be.query('reset search_path')
            self.schema = 'public' if be.query("select 1 from pg_namespace where nspname = 'public'") else None
        elif kind == 'schema':
            if len(parts) == 2:
                self.use('database', parts[0])
            schema = pg_name(parts[-1])
            be = self.backend()
            if not be.query('select 1 from pg_namespace where nspname = $1', [schema]):
                raise SFError("Object does not exist, or operation cannot be performed.")
            be.query('select set_config($1, $2, false)', ['search_path', quote_pg(schema) + ', public'])
            self.schema = schema
        elif kind == 'role':
            role = pg_name(parts[0])
            try:
                self.backend().query('set role ' + quote_pg(role))
            except SFError:
                raise SFError("Role '%s' specified in the connect string does not exist or not authorized."
                              % sf_name(role))
            for be in self.backends.values():
                be.role = None
            self.role = role
        elif kind == 'warehouse':
            wh = self.control().query('select name from account_usage.warehouses where name = $1',
                                      [sf_name(pg_name(parts[0]))])
            if not wh:
                raise SFError("Object does not exist, or operation cannot be performed.")
            self.control().query('update account_usage.sessions set warehouse_name = $1 where session_id = $2',
                                 [wh[0][0], self.id])
        self.control().query('update account_usage.sessions set role_name = $1, database_name = $2, schema_name = $3 '
                             'where session_id = $4', [sf_name(self.role) if self.role else None, sf_name(self.db),
                                                       sf_name(self.schema) if self.schema else None, self.id])
        return ok

    def drop_table(self, how, name):
        """DROP TABLE keeps the table (Time Travel) in the database's schema sf$dropped, named
        schema.table.<microseconds>; UNDROP TABLE brings the latest one of that name back."""
        m = re.match(r'(?is)\s*if\s+exists\s+(.*)', name)
        name = m.group(1) if m else name
        ok = ([('status', 25)], [['Statement executed successfully.']])
        parts = split_name(name)
        be = self.backend(pg_name(parts[0]) if len(parts) == 3 else None)
        schema = pg_name(parts[-2]) if len(parts) > 1 else be.query('select current_schema()')[0][0]
        rel = pg_name(parts[-1])
        exists = be.query('select 1 from pg_tables where schemaname = $1 and tablename = $2', [schema, rel])
        owned = lambda table: [r[0] for r in be.query(
            "select relname from pg_class where oid in (select indexrelid from pg_index where indrelid = $1::regclass) or "
            "(relkind = 'S' and oid in (select objid from pg_depend where refobjid = $1::regclass and deptype = 'a'))",
            [quote_pg(schema) + '.' + quote_pg(table)])]
        if how == 'drop':
            if not exists:
                if m:
                    return ok
                raise SFError("SQL compilation error:\nTable '%s' does not exist or not authorized." % name.strip().upper())
            stamp = '.%d' % (time.time() * 1e6)
            kept = schema + '.' + rel + stamp
            be.query('create schema if not exists "sf$dropped"')
            for part in owned(rel):     # its key indexes and sequences go along, named apart from earlier ones
                be.query('alter table %s.%s rename to %s' % (quote_pg(schema), quote_pg(part), quote_pg(part + stamp)))
            be.query('alter table %s.%s rename to %s' % (quote_pg(schema), quote_pg(rel), quote_pg(kept)))
            be.query('alter table %s.%s set schema "sf$dropped"' % (quote_pg(schema), quote_pg(kept)))
            return ok
        if exists:
            raise SFError("Object '%s' already exists." % name.strip().upper())
        kept = be.query("select tablename from pg_tables where schemaname = 'sf$dropped' and starts_with(tablename, $1) "
                        "order by tablename desc limit 1", ['%s.%s.' % (schema, rel)])
        if not kept:
            raise SFError('Table %s did not exist or was purged.' % name.strip().upper())
        be.query('alter table "sf$dropped".%s set schema %s' % (quote_pg(kept[0][0]), quote_pg(schema)))
        be.query('alter table %s.%s rename to %s' % (quote_pg(schema), quote_pg(kept[0][0]), quote_pg(rel)))
        stamp = kept[0][0][kept[0][0].rindex('.'):]
        for part in owned(rel):
            if part.endswith(stamp):
                be.query('alter table %s.%s rename to %s' % (quote_pg(schema), quote_pg(part), quote_pg(part[:-len(stamp)])))
        return ok

    def show(self, s, words, sql):
        rest = words[1:]
        terse = rest[:1] == ['terse']
        if terse:
            rest = rest[1:]
        what = rest[0] if rest else ''
        in_db = None
        if 'in' in rest:
            k = rest.index('in')
            scope = rest[k + 1:k + 2]
            if scope == ['database'] and len(rest) > k + 2:
                in_db = pg_name(s[words.index('database', k + 1) + 1].text)
            elif scope and scope[0] not in ('account', 'database', 'schema'):
                in_db = pg_name(s[k + 2].text)
        if what == 'databases':
            return Plan("select %s as created_on, %s as name, 'N' as is_default, "
                        "case when datname = %s then 'Y' else 'N' end as is_current, '' as origin, "
                        "%s as owner, shobj_description(oid, 'pg_database') as comment, '' as options, "
                        "1 as retention_time, 'STANDARD' as kind from pg_database where not datistemplate "
                        "and datallowconn and datname <> 'postgres' order by datname"
                        % (COMMIT_TS('xmin'), SF('datname::text'), literal(self.db),
                           SF('pg_get_userbyid(datdba)::text')), CONTROL_DB, upper=False)
        if what == 'schemas':
            dbs = [in_db] if in_db else (self.databases() if 'account' in rest else [self.db])
            return self.show_schemas(dbs, terse)
        if what == 'warehouses':
            return Plan("select w.name, w.state, w.type, w.size, w.min_cluster_count, w.max_cluster_count, "
                        "w.started_clusters, 0 as running, 0 as queued, 'N' as is_default, "
                        "case when w.name = s.warehouse_name then 'Y' else 'N' end as is_current, w.auto_suspend, "
                        "w.auto_resume, w.created_on, w.owner, w.comment from account_usage.warehouses w "
                        "left join account_usage.sessions s on s.session_id = %d order by w.name" % self.id,
                        CONTROL_DB, upper=False)
        if what in ('procedures', 'functions', 'user'):
            kind = 'p' if what == 'procedures' else 'f'
            types = ("(select coalesce(string_agg(" + BASE_TYPE('at', 'VARCHAR') + ", ', ' order by i.n), '') from "
                     "unnest(p.proargtypes::oid[]) with ordinality as i(typ, n) join pg_type at on at.oid = i.typ)")
            # like Snowflake, SHOW FUNCTIONS also lists built-in functions (here two of them)
            where = USER_SCHEMAS if what != 'functions' else \
                "(%s or n.nspname = 'pg_catalog' and p.proname in ('lower', 'upper'))" % USER_SCHEMAS
            sql = ("select %s as created_on, %s as name, %s as schema_name, "
                   "case when n.nspname = 'pg_catalog' then 'Y' else 'N' end as is_builtin, "
                   "case when p.prokind = 'a' then 'Y' else 'N' end as is_aggregate, 'N' as is_ansi, "
                   "p.pronargs - p.pronargdefaults as min_num_arguments, p.pronargs as max_num_arguments, "
                   "%s || '(' || %s || ') RETURN ' || %s as arguments, "
                   "coalesce(obj_description(p.oid, 'pg_proc'), 'user-defined function') as description, "
                   "%s as catalog_name, case when p.proretset then 'Y' else 'N' end as is_table_function, "
                   "'N' as valid_for_clustering, 'N' as is_secure, upper(l.lanname) as language "
                   "from pg_proc p join pg_namespace n on n.oid = p.pronamespace join pg_language l on l.oid = p.prolang "
                   "join pg_type rt on rt.oid = p.prorettype where p.prokind = '%s' and %s order by 3, 2"
                   % (COMMIT_TS('p.xmin'), SF('p.proname::text'), SF('n.nspname::text'), SF('p.proname::text'),
                      types, BASE_TYPE('rt', 'VARCHAR'), SF('current_database()::text'), kind, where))
            return Plan(sql, in_db if in_db != self.db else None, upper=False)
        return Plan(sql)     # SHOW of a PostgreSQL setting

    def show_schemas(self, dbs, terse):
        def run():
            rows = []
            for db in dbs:
                rows += self.backend(db).query(
                    "select %s::text, %s, 'SCHEMA', %s, null from pg_namespace n where %s or n.nspname = "
                    "'information_schema' order by n.nspname" % (COMMIT_TS('n.xmin'), SF('n.nspname::text'),
                                                                  SF('current_database()'), USER_SCHEMAS))
            for r in rows:
                r[4] = r[1]
            if terse:
                return [('created_on', 1114), ('name', 25), ('kind', 25), ('database_name', 25),
                        ('schema_name', 25)], rows
            return [('created_on', 1114), ('name', 25), ('is_default', 25), ('is_current', 25), ('database_name', 25),
                    ('owner', 25), ('comment', 25), ('options', 25), ('retention_time', 25)], [
                [r[0], r[1], 'N', 'Y' if r[3] == sf_name(self.db) and r[1] == sf_name(self.schema or '') else 'N',
                 r[3], None, None, '', '1'] for r in rows]
        return Plan(local=('name', run))

    def describe(self, name):
        parts = split_name(name)
        db = pg_name(parts[0]) if len(parts) == 3 else None
        reg = literal('.'.join('"' + pg_name(p).replace('"', '""') + '"' for p in parts[-2:]))
        sql = ("select {att} as name, {typ} as type, 'COLUMN' as kind, case when a.attnotnull then 'N' else 'Y' end "
               "as \"null?\", pg_get_expr(d.adbin, d.adrelid) as default, case when exists (select 1 from pg_constraint k "
               "where k.conrelid = a.attrelid and k.contype = 'p' and a.attnum = any(k.conkey)) then 'Y' else 'N' end "
               "as \"primary key\", case when exists (select 1 from pg_constraint k where k.conrelid = a.attrelid and "
               "k.contype = 'u' and a.attnum = any(k.conkey)) then 'Y' else 'N' end as \"unique key\", null::text as "
               "check, null::text as expression, col_description(a.attrelid, a.attnum) as comment, null::text as "
               "\"policy name\" from pg_attribute a join pg_type t on t.oid = a.atttypid left join pg_attrdef d on "
               "d.adrelid = a.attrelid and d.adnum = a.attnum where a.attrelid = {reg}::regclass and a.attnum > 0 and "
               "not a.attisdropped order by a.attnum").format(att=SF('a.attname::text'), typ=FULL_TYPE('t', 'a'), reg=reg)
        return Plan(sql, db if db != self.db else None, upper=False)

    def get_ddl(self, kind, name):
        if kind is None or name is None:
            return [('GET_DDL', 25)], []
        kind = kind.strip().upper()
        sig_part = ''
        m = re.match(r'^(.*?[^"])(\(.*\))\s*$', name.strip(), re.S)
        if m and kind in ('PROCEDURE', 'FUNCTION'):
            name, sig_part = m.group(1), m.group(2)
        parts = split_name(name)
        db = pg_name(parts[0]) if len(parts) == 3 else self.db
        be = self.backend(db)
        schema = pg_name(parts[-2]) if len(parts) > 1 else None
        obj = pg_name(parts[-1])
        missing = SFError("SQL compilation error:\n%s '%s' does not exist or not authorized."
                          % (kind.capitalize(), name.strip().upper()))
        if kind in ('TABLE', 'VIEW'):
            rows = be.query("select c.oid, c.relkind, n.nspname from pg_class c join pg_namespace n on n.oid = "
                            "c.relnamespace where c.relname = $1 and (n.nspname = $2 or ($2 is null and "
                            "pg_table_is_visible(c.oid))) and c.relkind in ('r','p','v')", [obj, schema])
            if not rows or (kind == 'VIEW' and rows[0][1] != 'v'):     # TABLE also answers for a view
                raise missing
            oid = rows[0][0]
            if rows[0][1] == 'v':
                cols = be.query("select attname from pg_attribute where attrelid = $1 and attnum > 0 and not "
                                "attisdropped order by attnum", [oid])
                body = be.query("select pg_get_viewdef($1::oid) from (select set_config('search_path', '', true)) "
                                "qualified", [oid])[0][0].strip().rstrip(';')
                body = unwrap_joins(body)
                return [('GET_DDL', 25)], [['create or replace view %s(\n%s\n) as\n%s;' % (
                    sf_ident(obj), ',\n'.join('\t' + sf_ident(c[0]) for c in cols), body)]]
            lines = []
            for att, typ, notnull, default, ident, comment in be.query(
                    "select a.attname, %s, a.attnotnull, pg_get_expr(d.adbin, d.adrelid), a.attidentity, "
                    "col_description(a.attrelid, a.attnum) from pg_attribute a join pg_type t on t.oid = a.atttypid "
                    "left join pg_attrdef d on d.adrelid = a.attrelid and d.adnum = a.attnum where a.attrelid = $1 and "
                    "a.attnum > 0 and not a.attisdropped order by a.attnum" % FULL_TYPE('t', 'a'), [oid]):
                line = '\t%s %s' % (sf_ident(att), typ)
                if notnull == 't':
                    line += ' NOT NULL'
                if comment:
                    line += " COMMENT '%s'" % comment.replace("'", "\\'")
                if ident or (default or '').startswith('nextval('):
                    line += ' autoincrement start 1 increment 1'
                elif default is not None:
                    line += ' default ' + default
                lines.append(line)
            for con, contype, cols, fdb, fns, frel, fcols in be.query(
                    "select k.conname, k.contype, (select string_agg(attname, ',' order by u.n) from unnest(k.conkey) "
                    "with ordinality u(a, n) join pg_attribute on attrelid = k.conrelid and attnum = u.a), "
                    "current_database(), fn.nspname, fc.relname, (select string_agg(attname, ',' order by u.n) from "
                    "unnest(k.confkey) with ordinality u(a, n) join pg_attribute on attrelid = k.confrelid and "
                    "attnum = u.a) from pg_constraint k left join pg_class fc on fc.oid = k.confrelid left join "
                    "pg_namespace fn on fn.oid = fc.relnamespace where k.conrelid = $1 and k.contype in ('p','u','f') "
                    "order by case k.contype when 'p' then 0 when 'u' then 1 else 2 end, k.conname", [oid]):
                collist = ','.join(sf_ident(c) for c in cols.split(','))
                if contype == 'p':
                    lines.append('\tconstraint %s primary key (%s)' % (sf_ident(con), collist))
                elif contype == 'u':
                    lines.append('\tconstraint %s unique (%s)' % (sf_ident(con), collist))
                else:
                    lines.append('\tconstraint %s foreign key (%s) references %s.%s.%s(%s)' % (
                        sf_ident(con), collist, sf_ident(fdb), sf_ident(fns), sf_ident(frel),
                        ','.join(sf_ident(c) for c in fcols.split(','))))
            comment = be.query("select obj_description($1::oid, 'pg_class')", [oid])[0][0]
            tail = " COMMENT='%s'" % comment.replace("'", "\\'") if comment else ''
            return [('GET_DDL', 25)], [['create or replace TABLE %s (\n%s\n)%s;' % (sf_ident(obj), ',\n'.join(lines),
                                                                                  tail)]]
        if kind in ('PROCEDURE', 'FUNCTION'):
            rows = be.query("select p.oid, " + ARG_SIGNATURE + " from pg_proc p join pg_namespace n on n.oid = "
                            "p.pronamespace where p.proname = $1 and (n.nspname = $2 or ($2 is null and "
                            "pg_function_is_visible(p.oid))) and p.prokind = $3 order by p.oid",
                            [obj, schema, 'p' if kind == 'PROCEDURE' else 'f'])
            if sig_part:
                want = [x.strip().upper() for x in sig_part.strip()[1:-1].split(',') if x.strip()]
                rows = [r for r in rows if [a.strip().split(' ')[-1] for a in r[1][1:-1].split(',') if a.strip()] == want]
            if not rows:
                raise missing
            ddl = be.query('select pg_get_functiondef($1::oid)', [rows[0][0]])[0][0]
            ddl = re.sub(r'^(CREATE OR REPLACE (?:PROCEDURE|FUNCTION) )(?:"(?:[^"]|"")*"|[^.(]+)\.(?:"(?:[^"]|"")*"|[^(]+)\(',
                         lambda mm: mm.group(1) + '"' + sf_name(obj) + '"(', ddl, count=1)
            return [('GET_DDL', 25)], [[ddl.rstrip() + ';']]
        if kind == 'SCHEMA' and len(parts) <= 2:
            # the schema and the DDL of every table, view, procedure and function in it
            schema = obj
            if len(parts) == 2:
                be = self.backend(pg_name(parts[0]))
            if not be.query("select 1 from pg_namespace where nspname = $1", [schema]):
                raise missing
            dbs = sf_ident(parts[0]) + '.' if len(parts) == 2 else ''
            out = ['create or replace schema %s;' % sf_ident(schema)]
            for rel, relkind in be.query("select c.relname, c.relkind from pg_class c join pg_namespace n on n.oid = "
                                         "c.relnamespace where n.nspname = $1 and c.relkind in ('r','p','v') order by "
                                         "c.relkind <> 'v' desc, c.relname", [schema]):
                out.append(self.get_ddl('VIEW' if relkind == 'v' else 'TABLE', dbs + sf_ident(schema) + '.' +
                                        sf_ident(rel))[1][0][0])
            for proname, prokind in be.query("select p.proname, p.prokind from pg_proc p join pg_namespace n on n.oid = "
                                             "p.pronamespace where n.nspname = $1 and p.prokind in ('p','f') order by "
                                             "p.prokind desc, p.proname", [schema]):
                out.append(self.get_ddl('PROCEDURE' if prokind == 'p' else 'FUNCTION', dbs + sf_ident(schema) + '.' +
                                        sf_ident(proname))[1][0][0])
            return [('GET_DDL', 25)], [['\n\n'.join(out)]]
        if kind == 'DATABASE' and len(parts) == 1:
            be = self.backend(obj)
            out = ['create or replace database %s;' % sf_ident(obj)]
            for (nsp,) in be.query("select nspname from pg_namespace where nspname not like 'pg\\_%' and nspname <> "
                                   "'information_schema' order by nspname"):
                out.append(self.get_ddl('SCHEMA', sf_ident(obj) + '.' + sf_ident(nsp))[1][0][0])
            return [('GET_DDL', 25)], [['\n\n'.join(out)]]
        raise SFError("SQL compilation error:\nInvalid object type '%s'." % kind, '22023')


def bind_value(v, fmt):
    return None if v is None else v.decode()


def arg_getter(toks):
    s = sig(toks)
    if len(s) == 1 and s[0].kind == 'param':
        n = int(s[0].text[1:]) - 1
        return lambda args: args[n] if n < len(args) else None
    if len(s) == 1 and s[0].kind == 'str':
        return s[0].text[1:-1].replace("''", "'")
    raise SFError('SQL compilation error: GET_DDL takes string arguments', '42601')


def split_name(name):
    return [m.group() for m in re.finditer(r'"(?:[^"]|"")*"|[^."\s]+', name.strip())]


def quote_pg(name):
    return '"' + name.replace('"', '""') + '"'


def next_sig(toks, i):
    for j in range(i + 1, len(toks)):
        if toks[j].kind not in ('ws', 'comment'):
            return j
    return None


def prev_sig_low(toks):
    for t in reversed(toks):
        if t.kind not in ('ws', 'comment'):
            return t.low
    return None


# Snowflake's type names PelnoDor writes (Data Modeler) and reads back (GET_DDL), as PostgreSQL's types
SF_TYPES = {'number': 'numeric', 'decimal': 'numeric', 'string': 'varchar', 'text': 'varchar', 'double': 'float8',
            'tinyint': 'smallint', 'byteint': 'smallint', 'datetime': 'timestamp', 'timestamp_ntz': 'timestamp',
            'timestamp_ltz': 'timestamptz', 'timestamp_tz': 'timestamptz', 'binary': 'bytea', 'varbinary': 'bytea',
            'variant': 'jsonb', 'object': 'jsonb', 'array': 'jsonb', 'geography': 'text'}


def column_types(toks):
    """The column types of CREATE / ALTER TABLE in PostgreSQL's names: NUMBER alone is NUMBER(38,0); PostgreSQL
    takes no length for BINARY, nor one above 10485760 (Snowflake's VARCHAR(16777216)) for VARCHAR."""
    s = [i for i, t in enumerate(toks) if t.kind not in ('ws', 'comment')]
    words = [toks[i].low for i in s]
    if words[:1] not in (['create'], ['alter']) or 'table' not in words[:5]:
        return toks
    out, depth = list(toks), 0
    for k, i in enumerate(s):
        depth += (words[k] == '(') - (words[k] == ')')
        if depth == 0 and words[k] in ('as', 'select'):     # CREATE TABLE ... AS SELECT: no column types after this
            break
        nxt = s[k + 1] if k + 1 < len(s) else None
        if toks[i].kind != 'ident' or k < 2 or not (words[k - 1] == 'type' or toks[s[k - 1]].kind in ('ident', 'qident')
                                                     and words[k - 2] in ('(', ',', 'column', 'add')) or \
                (words[k] == 'double' and nxt is not None and words[k + 1] == 'precision'):
            continue
        pg = SF_TYPES.get(words[k], words[k])
        end = close_paren(toks, nxt) if nxt is not None and toks[nxt].text == '(' else None
        size = text(sig(toks[nxt + 1:end])) if end else ''
        if end and (pg == 'bytea' or pg == 'varchar' and size.isdigit() and int(size) > 10485760):
            out[nxt:end + 1] = [Tok('raw', '')] * (end + 1 - nxt)
        elif end is None and pg == 'numeric':
            pg = 'numeric(38,0)'
        if pg != words[k]:
            out[i] = Tok('raw', pg)
    return out


def column_extras(toks):
    """A column's COMMENT '...' and AUTOINCREMENT in CREATE TABLE / ADD COLUMN, taken out of the statement: the
    statement and the ones to run after it, COMMENT ON COLUMN and, for AUTOINCREMENT (a bigserial column, for its
    own sequence), the column's type and nullability given back."""
    s = [i for i, t in enumerate(toks) if t.kind not in ('ws', 'comment')]
    words = [toks[i].low for i in s]
    if words[:1] not in (['create'], ['alter']) or 'table' not in words[:5]:
        return toks, []
    f = e = words.index('table') + 1
    while e + 2 < len(s) and words[e + 1] == '.':
        e += 2
    table, out, after, col, colk, depth = text(toks[x] for x in s[f:e + 1]), list(toks), [], None, None, 0
    keys, nullable = [], []     # primary-key columns stay NOT NULL
    for k, i in enumerate(s):
        depth += (words[k] == '(') - (words[k] == ')')
        if words[k - 1:k + 1] == ['primary', 'key']:
            keys += [words[x] for x in range(k + 2, len(s)) if toks[s[x]].kind in ('ident', 'qident') and
                     ')' not in words[k + 2:x]] if words[k + 1:k + 2] == ['('] else [colk]
        elif k and toks[i].kind in ('ident', 'qident') and (words[k - 1] == 'column' or words[k - 1] in ('(', ',')
                                                            and depth == 1):
            j = s[k + 1] if k + 1 < len(s) else i
            col, colk, typ = toks[i].text, words[k], (j, close_paren(toks, s[k + 2]) if k + 2 < len(s) and words[k + 2] == '(' else j)
        elif words[k] == 'autoincrement' and col:
            after.append('alter table %s alter column %s type %s' % (table, col, text(toks[typ[0]:typ[1] + 1])))
            nullable += [] if words[k - 1] == 'null' else [(col, colk)]
            out[typ[0]:typ[1] + 1] = [Tok('raw', 'bigserial')] + [Tok('raw', '')] * (typ[1] - typ[0])
            out[i] = Tok('raw', '')
        elif words[k] == 'comment' and col and k + 1 < len(s) and toks[s[k + 1]].kind == 'str':
            after.append('comment on column %s.%s is %s' % (table, col, toks[s[k + 1]].text))
            out[i] = out[s[k + 1]] = Tok('raw', '')
    after += ['alter table %s alter column %s drop not null' % (table, c) for c, ck in nullable if ck not in keys]
    return out, after


def alias_subqueries(toks):
    """Snowflake allows a subquery in FROM without an alias; PostgreSQL 15 does not."""
    out = list(toks)
    n = 0
    i = 0
    while i < len(out):
        if out[i].text == '(' and prev_sig_low(out[:i]) in ('from', 'join', ','):
            j = next_sig(out, i)
            if j is not None and out[j].low in ('select', 'with'):
                end = close_paren(out, i)
                k = next_sig(out, end)
                if k is None or not (out[k].kind == 'qident' or out[k].low == 'as' or
                                     (out[k].kind == 'ident' and out[k].low not in CLAUSE_WORDS)):
                    n += 1
                    out.insert(end + 1, Tok('raw', ' as sq%d' % n))
        i += 1
    return out


def having_aliases(toks):
    """Snowflake lets HAVING name a select-list alias (having count > 1); PostgreSQL needs the expression."""
    s = [t for t in toks if t.kind not in ('ws', 'comment')]
    if not any(t.low == 'having' for t in s):
        return toks
    depth, level_of = 0, []
    for t in toks:
        if t.text == '(':
            depth += 1
        level_of.append(depth)
        if t.text == ')':
            depth -= 1
    out = list(toks)
    for h, t in enumerate(toks):
        if t.low != 'having':
            continue
        d = level_of[h]
        # the select list of this level: from the last 'select' at this depth before HAVING
        sel = max((i for i in range(h) if toks[i].low == 'select' and level_of[i] == d), default=None)
        if sel is None:
            continue
        aliases, start = {}, sel + 1
        for i in range(sel + 1, h):
            if level_of[i] != d:
                continue
            if toks[i].low == 'from':
                break
            if toks[i].text == ',':
                start = i + 1
            if toks[i].low == 'as':
                k = next_sig(toks, i)
                if k is not None:
                    aliases[toks[k].low] = '(' + text(toks[start:i]).strip() + ')'
        for i in range(h + 1, len(toks)):
            if level_of[i] < d or (level_of[i] == d and toks[i].low in ('order', 'limit', 'union', 'qualify')):
                break
            k = next_sig(toks, i)
            if toks[i].kind == 'ident' and toks[i].low in aliases and level_of[i] == d and \
                    (k is None or toks[k].text not in ('(', '.')):
                out[i] = Tok('raw', aliases[toks[i].low])
    return out


def qualify_rows(toks):
    """Snowflake's QUALIFY (a filter on window functions) over one table: the rows it keeps, by ctid."""
    level, d = [], 0
    for t in toks:
        d += t.text == '('
        level.append(d)
        d -= t.text == ')'
    for q, t in enumerate(toks):
        if t.low != 'qualify':
            continue
        d = level[q]
        sel = max((i for i in range(q) if toks[i].low == 'select' and level[i] == d), default=None)
        frm = next((i for i in range(sel or 0, q) if toks[i].low == 'from' and level[i] == d), None)
        if sel is None or frm is None:
            continue
        end = next((i for i in range(q + 1, len(toks)) if level[i] < d or (level[i] == d and toks[i].text in ');')),
                   len(toks))
        where = next((i for i in range(frm, q) if toks[i].low == 'where' and level[i] == d), q)
        keep = Tok('raw', ' ctid in (select ctid from (select ctid, (%s) as keep from %s) qualified where keep) '
                   % (text(toks[q + 1:end]), text(toks[frm + 1:q])))
        cond = [Tok('raw', ' where (')] + toks[where + 1:q] + [Tok('raw', ') and')] if where < q else [Tok('raw', ' where')]
        return toks[:where] + cond + [keep] + toks[end:]
    return toks


def unwrap_joins(sql):
    """FROM (a JOIN b ON ...) as PostgreSQL prints a view, written as Snowflake keeps it: FROM a JOIN b ON ..."""
    toks = tokenize(sql)
    i = 0
    while i < len(toks):
        j = next_sig(toks, i)
        if toks[i].text == '(' and prev_sig_low(toks[:i]) in ('from', 'join') and j is not None and \
                toks[j].low not in ('select', 'with'):
            end = close_paren(toks, i)
            toks = toks[:i] + toks[i + 1:end] + toks[end + 1:]
            continue
        i += 1
    return text(toks)


class Handler(socketserver.BaseRequestHandler):
    def handle(self):
        self.request.setsockopt(socket.IPPROTO_TCP, socket.TCP_NODELAY, 1)
        Session(self.request).run()


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = True
    allow_reuse_address = True


if __name__ == '__main__':
    port, SOCKET_DIR, BACKEND_PORT = int(sys.argv[1]), sys.argv[2], int(sys.argv[3])
    Server(('127.0.0.1', port), Handler).serve_forever()
