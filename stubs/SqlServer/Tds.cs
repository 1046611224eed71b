// Stands in for Microsoft SQL Server: the TDS 7.4 side of one client connection (MS-TDS: PRELOGIN, LOGIN7,
// SQL batch, RPC; answered with LOGINACK, ENVCHANGE, COLMETADATA, ROW, DONE*, RETURNSTATUS and ERROR tokens).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    sealed class Tds
    {
        // SQL_Latin1_General_CP1_CI_AS: LCID 1033, ignore case/kana/width, sort id 52
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        const byte Done = 0xFD, DoneProc = 0xFE, DoneInProc = 0xFF;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;

        readonly Engine engine;
        readonly NetworkStream net;
        int packetSize = 4096;
        byte packetId;

        public Tds(Engine engine, TcpClient client) { this.engine = engine; net = client.GetStream(); }

        public void Serve()
        {
            while (true)
            {
                var (type, msg) = Receive();
                if (msg == null) return;
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(msg); break;
                    case 0x01: Batch(msg); break;
                    case 0x03: Rpc(msg); break;
                    case 0x06: Send(new Writer().DoneToken(Done, DoneAttn, 0, 0)); break;   // attention: acknowledged
                    // Bulk load and transaction manager requests, which SQL Server handles, get
                    // this error here, so a client transaction begun through the driver rather
                    // than in T-SQL fails.
                    default: Send(new Writer().Error("TDS message type " + type + " is not supported.").DoneToken(Done, DoneError, 0, 0)); break;
                }
            }
        }

        // ---- packets ----
        (byte, byte[]) Receive()
        {
            var msg = new MemoryStream();
            byte type = 0;
            var head = new byte[8];
            while (true)
            {
                if (!Fill(head)) return (0, null);
                type = head[0];
                var body = new byte[((head[2] << 8) | head[3]) - 8];
                if (!Fill(body)) return (0, null);
                msg.Write(body);
                if ((head[1] & 1) != 0) return (type, msg.ToArray());
            }
        }

        bool Fill(byte[] b)
        {
            for (int got = 0; got < b.Length;)
            {
                int n = net.Read(b, got, b.Length - got);
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        void Send(Writer w, byte type = 0x04)
        {
            byte[] data = w.ToArray();
            int room = packetSize - 8, at = 0;
            do
            {
                int n = Math.Min(room, data.Length - at);
                var head = new byte[] { type, (byte)(at + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x33, ++packetId, 0 };
                net.Write(head);
                net.Write(data, at, n);
                at += n;
            } while (at < data.Length);
        }

        // ---- PRELOGIN: version, no encryption, no instance, no MARS ----
        void PreLogin()
        {
            var w = new Writer();
            byte[][] opts = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] ids = { 0x00, 0x01, 0x02, 0x04 };                 // VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS
            int offset = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++) { w.U8(ids[i]).U8((byte)(offset >> 8)).U8((byte)offset).U8(0).U8((byte)opts[i].Length); offset += opts[i].Length; }
            w.U8(0xFF);
            foreach (var o in opts) w.Bytes(o);
            Send(w);
        }

        // ---- LOGIN7: any user; the database asked for becomes the current one ----
        void Login(byte[] m)
        {
            int size = BitConverter.ToInt32(m, 8);
            // Any database name is accepted and made current, while SQL Server rejects a login
            // whose initial database cannot be opened. The password is never read, so every login
            // succeeds.
            string database = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), 2 * BitConverter.ToUInt16(m, 70));
            if (database.Length == 0) database = "master";
            var w = new Writer();
            w.EnvChange(1, database, "master");
            w.U8(0xE3).U16(8).U8(7).U8(5).Bytes(Collation).U8(0);  // ENVCHANGE collation
            w.EnvChange(2, "us_english", "");
            string prog = "Microsoft SQL Server";
            // LOGINACK always reports TDS 7.4 and a fixed server version, whatever TDS version the
            // client asked for, whereas SQL Server answers with the version it agrees on.
            w.U8(0xAD).U16((ushort)(10 + 2 * prog.Length)).U8(1).Bytes(new byte[] { 0x74, 0, 0, 4 }).BVarChar(prog).Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            int agreed = size >= 512 && size <= 32767 ? size : 4096;
            w.EnvChange(4, agreed.ToString(), "4096");
            w.DoneToken(Done, 0, 0, 0);
            Send(w);                                                  // still in packets of the first size
            packetSize = agreed;
        }

        // ---- SQL batch ----
        void Batch(byte[] m)
        {
            int at = Headers(m);
            string sql = Encoding.Unicode.GetString(m, at, m.Length - at);
            var results = new List<Result>();
            string error = null;
            // One lock on the shared engine runs every batch and RPC from all connections one at a
            // time, where SQL Server executes sessions concurrently.
            lock (engine.Lock)
            {
                try { engine.RunBatch(sql, null, results); }
                catch (SqlError e) { error = e.Message; Log(e.Message, sql); }
            }
            Send(Answer(results, error, Done, false));
        }

        static int Headers(byte[] m)                                   // skips ALL_HEADERS
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length && total < 1000 ? total : 0;
        }

        // ---- RPC: sp_executesql or a stored procedure by name ----
        void Rpc(byte[] m)
        {
            var r = new Reader(m, Headers(m));
            ushort len = r.U16();
            // Only procedure id 10 is recognized. Other well-known ids such as sp_prepare or
            // sp_execute are not mapped and become "#proc".
            string proc = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.UStr(len);
            r.U16();                                                     // option flags
            var names = new List<string>();
            var values = new List<object>();
            string error = null;
            try
            {
                // Reading stops at the first batch separator, so only the first RPC of a batched
                // request runs, while SQL Server executes each one in turn.
                while (r.More && r.Peek != 0xFF && r.Peek != 0x80)
                {
                    names.Add(r.UStr(r.U8()));
                    // The status flags are dropped, so output parameters never come back as
                    // RETURNVALUE tokens as they do from SQL Server.
                    r.U8();                                              // status flags
                    values.Add(r.Value());
                }
            }
            catch (SqlError e) { error = e.Message; }
            var results = new List<Result>();
            bool isProc = !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            if (error == null)
                lock (engine.Lock)
                {
                    try
                    {
                        var pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        if (!isProc)
                        {
                            for (int i = 2; i < names.Count; i++) pars[names[i]] = values[i];
                            engine.RunBatch(values.Count > 0 ? values[0] as string ?? "" : "", pars, results);
                        }
                        else
                        {
                            for (int i = 0; i < names.Count; i++) pars[names[i].Length > 0 ? names[i] : "#" + i] = values[i];
                            engine.RunProc(proc, pars, results);
                        }
                    }
                    catch (SqlError e) { error = e.Message; Log(e.Message, proc + " " + (values.Count > 0 ? values[0] : "")); }
                }
            Send(Answer(results, error, DoneInProc, isProc));
        }

        // COLMETADATA + ROW for each result set, a DONE token for each statement, ERROR for an engine error.
        static Writer Answer(List<Result> results, string error, byte doneKind, bool returnStatus)
        {
            var w = new Writer();
            bool rpc = doneKind == DoneInProc;
            for (int i = 0; i < results.Count; i++)
            {
                var r = results[i];
                if (r.Cols != null) w.ResultSet(r);
                bool last = !rpc && i == results.Count - 1 && error == null;
                w.DoneToken(doneKind, (ushort)((last ? 0 : DoneMore) | (r.Count >= 0 ? DoneCount : 0)), r.CurCmd, r.Count < 0 ? 0 : r.Count);
            }
            if (error != null)
            {
                w.Error(error);
                if (!rpc) w.DoneToken(Done, DoneError, 0, 0);
            }
            else if (!rpc && results.Count == 0) w.DoneToken(Done, 0, 0, 0);
            if (rpc)
            {
                if (returnStatus) w.U8(0x79).I32(error == null ? 0 : -6);
                w.DoneToken(DoneProc, error == null ? (ushort)0 : DoneError, 0, 0);
            }
            return w;
        }

        static void Log(string error, string sql) =>
            Console.Error.WriteLine("error: " + error + "\n  in: " + (sql.Length > 400 ? sql.Substring(0, 400) + "..." : sql).Replace("\n", " "));
    }

    // ---- reading an RPC parameter: TYPE_INFO then the value, as SQLite takes it ----
    sealed class Reader
    {
        readonly byte[] b; int p;
        public Reader(byte[] b, int p) { this.b = b; this.p = p; }
        public bool More => p < b.Length;
        public byte Peek => b[p];
        public byte U8() => b[p++];
        public ushort U16() { p += 2; return BitConverter.ToUInt16(b, p - 2); }
        public int I32() { p += 4; return BitConverter.ToInt32(b, p - 4); }
        public byte[] Take(int n) { var r = new byte[n]; Array.Copy(b, p, r, 0, n); p += n; return r; }
        public string UStr(int chars) => Encoding.Unicode.GetString(Take(2 * chars));

        public object Value()
        {
            byte t = U8();
            switch (t)
            {
                case 0x1F: return null;                                              // NULL
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F:               // fixed-length ints and bit
                case 0x3B: case 0x3E: case 0x3D: case 0x3A: case 0x3C: case 0x7A:    // real, float, datetime, money
                    return Fixed(t, t switch { 0x30 or 0x32 => 1, 0x34 => 2, 0x38 or 0x3B or 0x3A or 0x7A => 4, _ => 8 });
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:    // INTN BITN FLTN DATETIMN MONEYN GUID
                {
                    U8();
                    int n = U8();
                    if (n == 0) return null;
                    if (t == 0x24) return new Guid(Take(16)).ToString();
                    byte ft = t switch { 0x26 => n == 1 ? (byte)0x30 : n == 2 ? (byte)0x34 : n == 4 ? (byte)0x38 : (byte)0x7F, 0x68 => 0x32,
                                         0x6D => n == 4 ? (byte)0x3B : (byte)0x3E, 0x6F => n == 4 ? (byte)0x3A : (byte)0x3D, _ => n == 4 ? (byte)0x7A : (byte)0x3C };
                    return Fixed(ft, n);
                }
                case 0x6A: case 0x6C:                                                // DECIMALN NUMERICN
                {
                    U8(); U8(); int scale = U8();
                    int n = U8();
                    if (n == 0) return null;
                    bool positive = U8() == 1;
                    var mag = Take(n - 1);
                    var big = new System.Numerics.BigInteger(mag, isUnsigned: true, isBigEndian: false);
                    // Decimal and numeric values become a double here, which loses digits that SQL
                    // Server keeps exactly at up to 38 digits of precision.
                    double v = (double)big / Math.Pow(10, scale);
                    return positive ? v : -v;
                }
                case 0x28:                                                           // DATE
                {
                    int n = U8();
                    return n == 0 ? null : Dialect.IsoText(new DateTime(1, 1, 1).AddDays(Take(3) is var d ? d[0] | d[1] << 8 | d[2] << 16 : 0));
                }
                case 0x29: case 0x2A: case 0x2B:                                     // TIME DATETIME2 DATETIMEOFFSET
                {
                    int scale = U8(), n = U8();
                    if (n == 0) return null;
                    int tl = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var raw = Take(n);
                    long ticks = 0;
                    for (int i = tl - 1; i >= 0; i--) ticks = ticks * 256 + raw[i];
                    var time = TimeSpan.FromTicks(ticks * (long)Math.Pow(10, 7 - scale));
                    // TIME keeps whole seconds only. For DATETIMEOFFSET the offset bytes are not
                    // read, so the stored UTC time is returned without its offset.
                    if (t == 0x29) return time.ToString(@"hh\:mm\:ss");
                    int days = raw[tl] | raw[tl + 1] << 8 | raw[tl + 2] << 16;
                    return Dialect.IsoText(new DateTime(1, 1, 1).AddDays(days).Add(time));
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:    // (N)VARCHAR (N)CHAR VARBINARY BINARY
                {
                    ushort max = U16();
                    if (t != 0xA5 && t != 0xAD) Take(5);                             // collation
                    byte[] data;
                    if (max == 0xFFFF)                                               // PLP (max types)
                    {
                        ulong total = BitConverter.ToUInt64(Take(8), 0);
                        if (total == ulong.MaxValue) return null;
                        var ms = new MemoryStream();
                        for (int c = I32(); c != 0; c = I32()) ms.Write(Take(c));
                        data = ms.ToArray();
                    }
                    else
                    {
                        ushort n = U16();
                        if (n == 0xFFFF) return null;
                        data = Take(n);
                    }
                    return Text(t, data);
                }
                case 0x63: case 0x23: case 0x22:                                     // NTEXT TEXT IMAGE
                {
                    I32();
                    if (t != 0x22) Take(5);
                    int n = I32();
                    return n == -1 ? null : Text(t, Take(n));
                }
                default: throw new SqlError("Parameter data type 0x" + t.ToString("X2") + " is not supported.");
            }
        }

        static object Text(byte t, byte[] data) =>
            t == 0xE7 || t == 0xEF || t == 0x63 ? Encoding.Unicode.GetString(data)
            : t == 0xA7 || t == 0xAF || t == 0x23 ? Encoding.Latin1.GetString(data) : data;

        object Fixed(byte t, int n)
        {
            var d = Take(n);
            switch (t)
            {
                case 0x30: return (long)d[0];
                case 0x32: return d[0] != 0 ? 1L : 0L;
                case 0x34: return (long)BitConverter.ToInt16(d, 0);
                case 0x38: return (long)BitConverter.ToInt32(d, 0);
                case 0x7F: return BitConverter.ToInt64(d, 0);
                case 0x3B: return (double)BitConverter.ToSingle(d, 0);
                case 0x3E: return BitConverter.ToDouble(d, 0);
                case 0x3C: return (((long)BitConverter.ToInt32(d, 0) << 32) | BitConverter.ToUInt32(d, 4)) / 10000.0;
                case 0x7A: return BitConverter.ToInt32(d, 0) / 10000.0;
                case 0x3A: return Dialect.IsoText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(d, 0)).AddMinutes(BitConverter.ToUInt16(d, 2)));
                default:                                                             // 0x3D DATETIME: days since 1900, 1/300 s
                    var ms = Math.Round(BitConverter.ToUInt32(d, 4) * 10 / 3.0);
                    return Dialect.IsoText(new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, 0)).AddMilliseconds(ms));
            }
        }
    }

    // ---- writing tokens ----
    sealed class Writer
    {
        readonly MemoryStream s = new MemoryStream();
        public byte[] ToArray() => s.ToArray();
        public Writer U8(byte v) { s.WriteByte(v); return this; }
        public Writer U16(ushort v) { s.Write(BitConverter.GetBytes(v)); return this; }
        public Writer I32(int v) { s.Write(BitConverter.GetBytes(v)); return this; }
        public Writer I64(long v) { s.Write(BitConverter.GetBytes(v)); return this; }
        public Writer Bytes(byte[] b) { s.Write(b); return this; }
        public Writer BVarChar(string v) { U8((byte)v.Length); return Bytes(Encoding.Unicode.GetBytes(v)); }
        public Writer UsVarChar(string v) { U16((ushort)v.Length); return Bytes(Encoding.Unicode.GetBytes(v)); }

        public Writer EnvChange(byte type, string now, string before) =>
            U8(0xE3).U16((ushort)(3 + 2 * (now.Length + before.Length))).U8(type).BVarChar(now).BVarChar(before);

        public Writer DoneToken(byte kind, ushort status, ushort curCmd, long count) => U8(kind).U16(status).U16(curCmd).I64(count);

        public Writer Error(string message)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            const string server = "SyriTiaSqlStandIn";
            U8(0xAA).U16((ushort)(4 + 1 + 1 + 2 + 2 * message.Length + 1 + 2 * server.Length + 1 + 4));
            // Every error goes out as number 50000, state 1, class 16, while SQL Server sends the
            // specific number of each error.
            return I32(50000).U8(1).U8(16).UsVarChar(message).BVarChar(server).BVarChar("").I32(1);
        }

        public void ResultSet(Result r)
        {
            U8(0x81).U16((ushort)r.Cols.Count);
            var plp = new bool[r.Cols.Count];
            for (int c = 0; c < r.Cols.Count; c++)
            {
                var col = r.Cols[c];
                I32(0).U16(0x09);                                            // user type; flags: nullable, updatable unknown
                switch (col.Type)
                {
                    case W.Int: U8(0x26).U8(4); break;
                    case W.BigInt: U8(0x26).U8(8); break;
                    case W.Bit: U8(0x68).U8(1); break;
                    case W.Float: U8(0x6D).U8(8); break;
                    case W.DateTime: U8(0x6F).U8(8); break;
                    default:
                        plp[c] = r.Rows.Exists(row => row[c] is string v && v.Length > 4000);
                        // Any type other than the five above is described as NVARCHAR of 4000
                        // characters, or NVARCHAR(max) when a value is longer, and its values are
                        // written as strings.
                        U8(0xE7).U16(plp[c] ? (ushort)0xFFFF : (ushort)8000).Bytes(Tds.Collation);
                        break;
                }
                string name = col.Name.Length > 128 ? col.Name.Substring(0, 128) : col.Name;
                BVarChar(name);
            }
            foreach (var row in r.Rows)
            {
                U8(0xD1);
                for (int c = 0; c < row.Length; c++) Value(r.Cols[c].Type, row[c], plp[c]);
            }
        }

        void Value(W type, object v, bool plp)
        {
            switch (type)
            {
                case W.Int: if (v == null) U8(0); else U8(4).I32((int)v); break;
                case W.BigInt: if (v == null) U8(0); else U8(8).I64((long)v); break;
                case W.Bit: if (v == null) U8(0); else U8(1).U8((bool)v ? (byte)1 : (byte)0); break;
                case W.Float: if (v == null) U8(0); else U8(8).Bytes(BitConverter.GetBytes((double)v)); break;
                case W.DateTime:
                    if (v == null) { U8(0); break; }
                    var t = (DateTime)v;
                    var day = new DateTime(1900, 1, 1);
                    int days = (int)Math.Floor((t.Date - day).TotalDays);
                    uint ticks = (uint)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3);
                    if (ticks >= 300u * 86400) { days++; ticks = 0; }
                    U8(8).I32(days).Bytes(BitConverter.GetBytes(ticks));
                    break;
                default:
                    if (plp)
                    {
                        if (v == null) { I64(-1); break; }
                        var b = Encoding.Unicode.GetBytes((string)v);
                        I64(b.Length);
                        if (b.Length > 0) I32(b.Length).Bytes(b);
                        I32(0);
                    }
                    else if (v == null) U16(0xFFFF);
                    else { var b = Encoding.Unicode.GetBytes((string)v); U16((ushort)b.Length).Bytes(b); }
                    break;
            }
        }
    }
}
