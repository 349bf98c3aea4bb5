// Stand-in for Microsoft SQL Server for this project: the TDS 7.4 side (as Mono 6.8's corefx SqlClient speaks it).
using System.Globalization;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

class Tds
{
    // Chinese_PRC_CI_AS (LCID 0x0804, code page 936): varchar parameters arrive in GBK
    public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
    public const string CollationName = "Chinese_PRC_CI_AS";
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly DateTime Base = new(1900, 1, 1);
    readonly NetworkStream ns; readonly Engine e; int packet = 4096; long tranId;
    readonly Dictionary<int, (string Decl, string Stmt)> prepared = new(); int nextHandle = 1;

    public Tds(TcpClient c, string db) { ns = c.GetStream(); c.NoDelay = true; e = new Engine(db); }

    (byte Type, byte Status, byte[] Data) Read()
    {
        var ms = new MemoryStream(); byte type = 0, first = 0; bool firstPkt = true; var h = new byte[8];
        while (true)
        {
            ns.ReadExactly(h, 0, 8);
            int len = (h[2] << 8) | h[3]; type = h[0]; if (firstPkt) first = h[1]; firstPkt = false;
            var b = new byte[len - 8]; ns.ReadExactly(b, 0, b.Length); ms.Write(b);
            if ((h[1] & 1) != 0) break;
        }
        return (type, first, ms.ToArray());
    }

    void Send(byte[] data, byte type = 4)
    {
        int max = packet - 8, off = 0; byte id = 1;
        do
        {
            int n = Math.Min(max, data.Length - off); bool last = off + n >= data.Length;
            var p = new byte[n + 8]; p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[6] = id++;
            Buffer.BlockCopy(data, off, p, 8, n); ns.Write(p); off += n;
        } while (off < data.Length);
    }

    public void Serve()
    {
        try { Loop(); } finally { try { e.Rollback(); } catch (SqliteException) { } e.Con.Dispose(); }
    }
    void Loop()
    {
        while (true)
        {
            var (type, status, d) = Read();
            if ((status & 0x08) != 0) e.Reset(); else if ((status & 0x10) != 0) e.FmtOnly = e.NoCount = false;
            var w = new W();
            try
            {
            switch (type)
            {
                case 0x12: // PRELOGIN
                    Send(new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF, 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 }); continue;
                case 0x10: Login(d, w); break;
                case 0x01: Request(w, () => { e.Batch(Encoding.Unicode.GetString(d, Hdr(d), d.Length - Hdr(d))); return 0L; }, false, null); break;
                case 0x03: Rpc(d, w); break;
                case 0x0E: Tm(d, w); break;
                case 0x07: Bulk(d, w); break;
                case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
                default: Error(w, "unsupported TDS packet type " + type, 50000); w.Done(0xFD, 2, 0, 0); break;
            }
            }
            catch (Exception x) when (x is not IOException and not SocketException) { w = new W(); Error(w, "stand-in: " + x.Message, 50000); w.Done(0xFD, 2, 0, 0); }
            Send(w.Bytes());
        }
    }
    static int Hdr(byte[] d) => BitConverter.ToInt32(d, 0);

    void Login(byte[] d, W w)
    {
        int ib = BitConverter.ToUInt16(d, 68), cch = BitConverter.ToUInt16(d, 70);
        var db = cch > 0 ? Encoding.Unicode.GetString(d, ib, cch * 2) : "master";
        packet = Math.Max(512, Math.Min(32767, BitConverter.ToInt32(d, 8) is var ps && ps > 0 ? ps : 4096));
        w.EnvB(1, db, "master");
        w.B(0xE3); w.U16(8); w.B(7); w.B(5); w.Raw(Collation); w.B(0);
        var prog = "Microsoft SQL Server";
        w.B(0xAD); w.U16((ushort)(1 + 4 + 1 + prog.Length * 2 + 4)); w.B(1); w.Raw(new byte[] { 0x74, 0, 0, 4 }); w.BStr(prog); w.Raw(new byte[] { 15, 0, 0x07, 0xD0 });
        w.EnvB(4, packet.ToString(), "4096");
        w.Done(0xFD, 0, 0, 0);
    }

    void Tm(byte[] d, W w)
    {
        int o = Hdr(d); int kind = BitConverter.ToUInt16(d, o);
        var old = BitConverter.GetBytes(tranId);
        try
        {
            if (kind == 5) { e.Begin(); tranId++; w.B(0xE3); w.U16(11); w.B(8); w.B(8); w.Raw(BitConverter.GetBytes(tranId)); w.B(0); }
            else if (kind == 7 || kind == 8)
            {
                if (kind == 7) { e.TranCount = Math.Min(e.TranCount, 1); e.Commit(); } else e.Rollback();
                w.B(0xE3); w.U16(11); w.B((byte)(kind == 7 ? 9 : 10)); w.B(0); w.B(8); w.Raw(old);
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception x) { Error(w, x.Message, 50000); w.Done(0xFD, 2, 0, 0); }
    }

    // ---- RPC ----
    class P { public string Name; public bool Out; public SqlT T; public object V; public byte[] TypeInfo; }

    void Rpc(byte[] d, W w)
    {
        var r = new R(d, Hdr(d));
        int nl = r.U16(); string name; int procId = 0;
        if (nl == 0xFFFF) { procId = r.U16(); name = procId switch { 10 => "sp_executesql", 13 => "sp_prepexec", 12 => "sp_execute", 15 => "sp_unprepare", 11 => "sp_prepare", _ => "proc" + procId }; }
        else name = r.Str(nl);
        r.U16();
        var ps = new List<P>();
        while (r.Pos < d.Length)
        {
            var p = new P(); p.Name = r.Str(r.B()); p.Out = (r.B() & 1) != 0;
            int ts = r.Pos; var ti = r.TypeInfo(); p.T = ti.T; p.V = r.Value(ti); p.TypeInfo = d[ts..(ts + ti.Len)];
            if (p.V is string s && ti.Str) p.V = System.Text.RegularExpressions.Regex.IsMatch(s, @"^-?[1-9]\d{0,17}$|^0$") ? long.Parse(s) : TSql.NormDate(s);
            ps.Add(p);
        }
        if (name.Contains('.')) name = name.Split('.').Last();
        name = name.Trim('[', ']');
        var outs = new List<P>();
        Request(w, () =>
        {
            List<P> call = ps;
            if (procId is 13 or 12 or 11 or 15)
            {
                int h;
                if (procId == 15) { prepared.Remove(Convert.ToInt32(ps[0].V)); return 0L; }
                if (procId != 12) { h = nextHandle++; prepared[h] = (Convert.ToString(ps[1].V, Inv), Convert.ToString(ps[2].V, Inv)); ps[0].V = (long)h; outs.Add(ps[0]); if (procId == 11) return 0L; }
                else h = Convert.ToInt32(ps[0].V);
                var (decl, stmt) = prepared[h];
                call = new List<P> { new() { V = stmt }, new() { V = decl } }; call.AddRange(ps.Skip(procId == 12 ? 1 : 3));
                name = "sp_executesql";
            }
            var args = call.Select(p => new Engine.RpcArg { Name = p.Name == "" ? null : p.Name, Value = p.V, Out = p.Out }).ToList();
            var ret = e.Call(name, args);
            for (int i = 0; i < call.Count; i++) if (call[i].Out) { call[i].V = args[i].Value; call[i].T = args[i].T ?? call[i].T; outs.Add(call[i]); }
            return ret;
        }, true, outs);
    }

    // Runs one request and writes its token stream: results, DONE(IN)(PROC) tokens, RETURNSTATUS/RETURNVALUEs, errors.
    void Request(W w, Func<object> run, bool rpc, List<P> outs)
    {
        e.Out.Clear(); int tc = e.TranCount; string err = null; int num = 0; object ret = 0L;
        try { ret = run(); }
        catch (Ret r) { ret = r.V; }
        catch (SqlErr x) { err = x.Message; num = x.Num; }
        catch (SqliteException x) { err = Msg(x, out num); }
        catch (Exception x) when (x is not IOException and not SocketException) { err = "stand-in: " + x.Message; num = 50000; }
        if (err != null && e.TranCount > tc) { e.Rollback(); if (tc > 0) e.Begin(); }
        e.FmtOnly = false;
        foreach (var v in e.Out)
            switch (v.T)
            {
                case 'R': w.ColMeta(v.Cols); foreach (var row in v.Rows) w.Row(v.Cols, row); break;
                case 'D': w.Done(rpc || v.InProc ? (byte)0xFF : (byte)0xFD, (ushort)(1 | (v.Count >= 0 ? 0x10 : 0)), v.Cmd, v.Count < 0 ? 0 : v.Count); break;
                case 'I': Error(w, v.Msg, 0, 0xAB); break;
                case 'S': w.B(0x79); w.I32(v.Count); break;
                case 'P': w.Done(0xFE, 1, 0xE0, 0); break;
            }
        if (err != null) Error(w, err, num);
        if (rpc)
        {
            if (err == null)
            {
                w.B(0x79); w.I32(Convert.ToInt32(ret ?? 0L, Inv));
                foreach (var p in outs)
                {
                    w.B(0xAC); w.U16((ushort)0); w.BStr(p.Name); w.B(1); w.I32(0); w.U16(1);
                    var t = p.T ?? SqlT.Parse("nvarchar"); w.TypeInfo(t); w.Value(t, p.V);
                }
            }
            w.Done(0xFE, (ushort)(err != null ? 2 : 0), 0, 0);
        }
        else w.Done(0xFD, (ushort)(err != null ? 2 : 0), 0, 0);
        e.Out.Clear();
    }

    static string Msg(SqliteException x, out int num)
    {
        var m = x.Message; num = 50000;
        var w = System.Text.RegularExpressions.Regex.Match(m, @"^SQLite Error \d+: '(.*)'\.?$", System.Text.RegularExpressions.RegexOptions.Singleline);
        if (w.Success) m = w.Groups[1].Value;
        var nt = System.Text.RegularExpressions.Regex.Match(m, "no such table: ([\\w.$#]+)");
        if (nt.Success) { num = 208; return "Invalid object name '" + nt.Groups[1].Value + "'."; }
        var nc = System.Text.RegularExpressions.Regex.Match(m, "no such column: ([\\w.$#]+)");
        if (nc.Success) { num = 207; return "Invalid column name '" + nc.Groups[1].Value.Split('.').Last() + "'."; }
        if (m.Contains("UNIQUE constraint")) { num = 2627; return "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key. (" + m + ")"; }
        if (m.Contains("NOT NULL constraint")) { num = 515; return "Cannot insert the value NULL into column. (" + m + ")"; }
        return m;
    }

    static void Error(W w, string msg, int num, byte tok = 0xAA)
    {
        var b = new W(); b.I32(num); b.B(1); b.B((byte)(tok == 0xAA ? 16 : 0)); b.U16((ushort)msg.Length); b.Raw(Encoding.Unicode.GetBytes(msg)); b.BStr("sqlserver-standin"); b.BStr(""); b.I32(1);
        var bytes = b.Bytes(); w.B(tok); w.U16((ushort)bytes.Length); w.Raw(bytes);
    }

    // ---- SqlBulkCopy: BULK LOAD packet ----
    void Bulk(byte[] d, W w)
    {
        var r = new R(d, 0); int n = 0; string err = null;
        var table = e.BulkTable;
        bool own = e.TranCount == 0;
        try
        {
            if (own) e.Begin();
            if (r.B() != 0x81) throw new SqlErr("bad bulk load");
            int cnt = r.U16(); var cols = new List<(string N, R.TI T)>();
            for (int i = 0; i < cnt; i++) { r.U32(); r.U16(); var ti = r.TypeInfo(); if (ti.Tds is 0x22 or 0x23 or 0x63) { int parts = r.B(); for (int k = 0; k < parts; k++) r.Str(r.U16()); } cols.Add((r.Str(r.B()), ti)); }
            var types = e.Columns(table).ToDictionary(x => x.N, x => SqlT.Parse(x.T), StringComparer.OrdinalIgnoreCase);
            using var cmd = e.Con.CreateCommand();
            cmd.CommandText = "INSERT INTO \"" + table + "\" (" + string.Join(",", cols.Select(c => "\"" + c.N + "\"")) + ") VALUES (" + string.Join(",", cols.Select((c, i) => "$p" + i)) + ")";
            while (r.Pos < d.Length)
            {
                byte tok = r.B();
                if (tok != 0xD1) break;
                cmd.Parameters.Clear();
                for (int i = 0; i < cols.Count; i++)
                {
                    var v = r.Value(cols[i].T, true);
                    cmd.Parameters.AddWithValue("$p" + i, Engine.Coerce(v, types.TryGetValue(cols[i].N, out var ct) ? ct : cols[i].T.T) is var cv && cv != null ? (cv is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss", Inv) : cv) : DBNull.Value);
                }
                cmd.ExecuteNonQuery(); n++;
            }
            if (own) e.Commit();
        }
        catch (Exception x) when (x is SqlErr or SqliteException or InvalidCastException or FormatException) { err = x.Message; if (own) e.Rollback(); }
        e.BulkTable = null;
        if (err != null) { Error(w, err, 4866); w.Done(0xFD, 2, 0, 0); }
        else w.Done(0xFD, 0x10, 0xF0, n);
    }

    // ---- reading ----
    class R
    {
        readonly byte[] d; public int Pos;
        public R(byte[] d, int pos) { this.d = d; Pos = pos; }
        public byte B() => d[Pos++];
        public int U16() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public uint U32() { var v = BitConverter.ToUInt32(d, Pos); Pos += 4; return v; }
        public byte[] Bytes(int n) { var b = d[Pos..(Pos + n)]; Pos += n; return b; }
        public string Str(int chars) { var s = Encoding.Unicode.GetString(d, Pos, chars * 2); Pos += chars * 2; return s; }
        public class TI { public byte Tds; public int Max; public byte P, S; public byte[] Coll; public SqlT T; public bool Str; public int Len; public bool Plp => Max == 0xFFFF && Tds is 0xA7 or 0xAF or 0xE7 or 0xEF or 0xA5 or 0xAD; }
        public TI TypeInfo()
        {
            int start = Pos; var t = new TI { Tds = B() };
            switch (t.Tds)
            {
                case 0x30: t.Max = 1; break; case 0x32: t.Max = 1; break; case 0x34: t.Max = 2; break; case 0x38: t.Max = 4; break; case 0x7F: t.Max = 8; break;
                case 0x3B: t.Max = 4; break; case 0x3E: t.Max = 8; break; case 0x3D: t.Max = 8; break; case 0x3A: t.Max = 4; break; case 0x3C: t.Max = 8; break; case 0x7A: t.Max = 4; break; case 0x1F: break;
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: t.Max = B(); break;
                case 0x6A: case 0x6C: t.Max = B(); t.P = B(); t.S = B(); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: t.S = B(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Max = U16(); t.Coll = Bytes(5); t.Str = true; break;
                case 0xA5: case 0xAD: t.Max = U16(); break;
                case 0x23: case 0x63: t.Max = (int)U32(); t.Coll = Bytes(5); t.Str = true; break;
                case 0x22: t.Max = (int)U32(); break;
                default: throw new SqlErr("unsupported parameter type 0x" + t.Tds.ToString("X2"));
            }
            t.T = SqlT.Parse(t.Tds switch
            {
                0x30 => "tinyint", 0x34 => "smallint", 0x38 => "int", 0x7F => "bigint", 0x26 => t.Max switch { 1 => "tinyint", 2 => "smallint", 8 => "bigint", _ => "int" },
                0x32 or 0x68 => "bit", 0x3B or 0x3E or 0x6D => "float", 0x3C or 0x7A or 0x6E => "money", 0x6A or 0x6C => "decimal(" + t.P + "," + t.S + ")",
                0x3D or 0x3A or 0x6F or 0x28 or 0x2A or 0x2B => "datetime", 0x24 => "uniqueidentifier", 0xA5 or 0xAD or 0x22 => "varbinary(max)",
                0x29 => "nvarchar", _ => t.Max == 0xFFFF || t.Tds is 0x23 or 0x63 ? "nvarchar(max)" : "nvarchar(" + Math.Max(1, t.Tds is 0xE7 or 0xEF ? t.Max / 2 : t.Max) + ")"
            });
            t.Len = Pos - start; return t;
        }
        Encoding Enc(byte[] coll)
        {
            int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
            return Encoding.GetEncoding(coll[4] != 0 ? 1252 : (lcid & 0xFFFF) switch { 0x0804 or 0x1004 => 936, 0x0404 or 0x0C04 => 950, 0x0411 => 932, 0x0412 => 949, _ => 1252 });
        }
        public object Value(TI t, bool bulk = false)
        {
            int len;
            switch (t.Tds)
            {
                case 0x1F: return null;
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x3B: case 0x3E: case 0x3D: case 0x3A: case 0x3C: case 0x7A: len = t.Max; break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    if (t.Plp) return Plp(t);
                    len = U16(); if (len == 0xFFFF) return null; break;
                case 0x23: case 0x63: case 0x22:
                    if (bulk) { int tp = B(); if (tp == 0) return null; Pos += tp + 8; }
                    len = (int)U32(); if (len == -1 || (uint)len == 0xFFFFFFFF) return null; break;
                default: len = B(); if (len == 0) return null; break;
            }
            var b = Bytes(len);
            switch (t.Tds)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26:
                    return len switch { 1 => (long)b[0], 2 => (long)BitConverter.ToInt16(b), 4 => (long)BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) };
                case 0x68: return b[0] != 0 ? 1L : 0L;
                case 0x3B: case 0x3E: case 0x6D: return len == 4 ? (double)BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
                case 0x3C: case 0x7A: case 0x6E: return len == 4 ? BitConverter.ToInt32(b) / 10000.0 : (double)(((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m);
                case 0x3D: case 0x3A: case 0x6F:
                    return len == 4 ? Base.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2)) : Base.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
                case 0x6A: case 0x6C:
                    var mag = new BigInteger(b.AsSpan(1), true); var dv = (decimal)mag / (decimal)BigInteger.Pow(10, t.S); return (double)(b[0] == 1 ? dv : -dv);
                case 0x24: return new Guid(b).ToString().ToUpperInvariant();
                case 0x28: return new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);
                case 0x2A: case 0x2B:
                    { int tl = t.S <= 2 ? 3 : t.S <= 4 ? 4 : 5; long tv = 0; for (int i = tl - 1; i >= 0; i--) tv = tv << 8 | b[i]; int days = b[tl] | b[tl + 1] << 8 | b[tl + 2] << 16; return new DateTime(1, 1, 1).AddDays(days).AddTicks(tv * (long)Math.Pow(10, 7 - t.S)); }
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(b);
                case 0xA7: case 0xAF: case 0x23: return Enc(t.Coll).GetString(b);
                default: return b;
            }
        }
        object Plp(TI t)
        {
            ulong total = BitConverter.ToUInt64(d, Pos); Pos += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true) { int n = (int)U32(); if (n == 0) break; ms.Write(d, Pos, n); Pos += n; }
            var b = ms.ToArray();
            return t.Tds switch { 0xE7 or 0xEF => Encoding.Unicode.GetString(b), 0xA7 or 0xAF => Enc(t.Coll).GetString(b), _ => b };
        }
    }

    // ---- writing ----
    public class W
    {
        readonly MemoryStream m = new();
        public byte[] Bytes() => m.ToArray();
        public void B(byte b) => m.WriteByte(b);
        public void Raw(byte[] b) => m.Write(b);
        public void U16(ushort v) => m.Write(BitConverter.GetBytes(v));
        public void I32(int v) => m.Write(BitConverter.GetBytes(v));
        public void BStr(string s) { B((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
        public void EnvB(byte type, string nv, string ov) { B(0xE3); U16((ushort)(3 + 2 * nv.Length + 2 * ov.Length)); B(type); BStr(nv); BStr(ov); }
        public void Done(byte tok, ushort status, ushort cmd, long count) { B(tok); U16(status); U16(cmd); m.Write(BitConverter.GetBytes(count)); }

        public void TypeInfo(SqlT t)
        {
            switch (t.Kind)
            {
                case 'i': B(0x26); B((byte)(t.Name switch { "tinyint" => 1, "smallint" => 2, "bigint" => 8, _ => 4 })); break;
                case 'b': B(0x68); B(1); break;
                case 'f': B(0x6D); B(8); break;
                case 'd': B(0x6A); B(17); B((byte)Math.Min(38, Math.Max(1, t.P))); B((byte)t.S); break;
                case 't': B(0x6F); B(8); break;
                case 'g': B(0x24); B(16); break;
                case 'x': B(0xA5); U16((ushort)(t.Len == -1 || t.Len > 8000 ? 0xFFFF : 8000)); break;
                default: B(0xE7); U16((ushort)(Plp(t) ? 0xFFFF : 8000)); Raw(Collation); break;
            }
        }
        static bool Plp(SqlT t) => t.Len == -1 || t.Len > 4000;

        public void ColMeta(List<Col> cols)
        {
            B(0x81); U16((ushort)cols.Count);
            foreach (var c in cols) { I32(0); U16(c.Flags); TypeInfo(c.T); BStr(c.Name); }
        }
        public void Row(List<Col> cols, object[] row) { B(0xD1); for (int i = 0; i < cols.Count; i++) Value(cols[i].T, row[i]); }

        public void Value(SqlT t, object v)
        {
            try { v = Conv(t, v); } catch (Exception x) when (x is FormatException or InvalidCastException or OverflowException or SqlErr) { v = null; }
            switch (t.Kind)
            {
                case 'i':
                    if (v == null) { B(0); return; }
                    long l = (long)v;
                    switch (t.Name) { case "tinyint": B(1); B((byte)l); break; case "smallint": B(2); U16((ushort)(short)l); break; case "bigint": B(8); m.Write(BitConverter.GetBytes(l)); break; default: B(4); I32((int)l); break; }
                    return;
                case 'b': if (v == null) B(0); else { B(1); B((byte)((long)v != 0 ? 1 : 0)); } return;
                case 'f': if (v == null) B(0); else { B(8); m.Write(BitConverter.GetBytes((double)v)); } return;
                case 'd':
                    if (v == null) { B(0); return; }
                    var dv = Math.Round((decimal)v, t.S, MidpointRounding.AwayFromZero);
                    var mag = BigInteger.Abs(new BigInteger(dv * (decimal)BigInteger.Pow(10, t.S)));
                    var mb = new byte[16]; mag.TryWriteBytes(mb, out _, true);
                    B(17); B((byte)(dv < 0 ? 0 : 1)); Raw(mb); return;
                case 't':
                    if (v == null) { B(0); return; }
                    var dt = (DateTime)v; var days = (dt.Date - Base).Days; var ticks = (uint)Math.Round(dt.TimeOfDay.TotalMilliseconds * 3 / 10);
                    B(8); I32(days); m.Write(BitConverter.GetBytes(ticks)); return;
                case 'g': if (v == null) B(0); else { B(16); Raw(((Guid)v).ToByteArray()); } return;
                case 'x': Var(t.Len == -1 || t.Len > 8000, (byte[])v); return;
                default: Var(Plp(t), v == null ? null : Encoding.Unicode.GetBytes((string)v)); return;
            }
        }
        void Var(bool plp, byte[] b)
        {
            if (!plp) { if (b == null) U16(0xFFFF); else { U16((ushort)b.Length); Raw(b); } return; }
            if (b == null) { m.Write(BitConverter.GetBytes(ulong.MaxValue)); return; }
            m.Write(BitConverter.GetBytes((ulong)b.Length)); if (b.Length > 0) { I32(b.Length); Raw(b); } I32(0);
        }
        static object Conv(SqlT t, object v)
        {
            if (v == null || v is DBNull) return null;
            switch (t.Kind)
            {
                case 'i': case 'b': return (long)Engine.Coerce(v, t);
                case 'f': return Convert.ToDouble(Engine.Coerce(v, t), Inv);
                case 'd': return v is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : Convert.ToDecimal(v, Inv);
                case 't': return v is DateTime d ? d : v is string s1 && s1.Trim() == "" ? Base : v is string s2 && TSql.TryDate(s2, out var d2) ? d2 : v is string s3 && DateTime.TryParse(s3, Inv, DateTimeStyles.None, out var d3) ? d3 : null;
                case 'g': return v is byte[] gb ? new Guid(gb) : Guid.Parse(v.ToString());
                case 'x': return v is byte[] ? v : Encoding.UTF8.GetBytes(Convert.ToString(v, Inv));
                default: return (string)Engine.Coerce(v, t);
            }
        }
    }
}
