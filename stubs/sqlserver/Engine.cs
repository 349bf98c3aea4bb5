// Stand-in for Microsoft SQL Server for this project: a small T-SQL interpreter (batches and stored procedures) over SQLite.
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;

class Col { public string Name; public SqlT T; public byte Flags = 1; }
// R result set, D done, E error, I info (PRINT), S return status, P done of an EXEC'd procedure
class Ev { public char T; public List<Col> Cols; public List<object[]> Rows; public int Count = -1; public byte Cmd = 0xC1; public bool InProc; public string Msg; }
class Stmt { public char T; public List<Tok> Toks; public List<Tok> Cond; public Stmt A, B; public List<Stmt> Body; }
class Var { public SqlT T; public object V; }
class Proc { public string Name; public List<(string N, SqlT T, List<Tok> Def, bool Out)> Ps = new(); public List<Stmt> Body; }
class SqlErr : Exception { public int Num; public SqlErr(string m, int n = 50000) : base(m) { Num = n; } }
class Ret : Exception { public object V; }
class Brk : Exception { public bool Cont; }

class Engine
{
    public static Dictionary<string, Proc> Procs = new(StringComparer.OrdinalIgnoreCase);
    public static Dictionary<string, (bool Right, double[] B)> Parts = new(StringComparer.OrdinalIgnoreCase);
    public SqliteConnection Con; public int TranCount; public List<Ev> Out = new(); public string BulkTable;
    public bool FmtOnly, NoCount; public long RowCount; int depth;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public Engine(string file)
    {
        Con = new SqliteConnection("Data Source=" + file + ";Default Timeout=60;Pooling=False");
        Con.Open(); Funcs.Register(Con);
        Sql("PRAGMA journal_mode=WAL");
    }
    public int Sql(string s) { using var c = Con.CreateCommand(); c.CommandText = s; return c.ExecuteNonQuery(); }

    // ---------- statement parsing ----------
    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase) { "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "WHILE", "BEGIN", "END",
        "RETURN", "EXEC", "EXECUTE", "PRINT", "COMMIT", "ROLLBACK", "ELSE", "CREATE", "DROP", "ALTER", "TRUNCATE", "USE", "BREAK", "CONTINUE", "RAISERROR", "WAITFOR", "GO" };
    public static List<Stmt> Parse(List<Tok> t) { int i = 0; var r = new List<Stmt>(); while (i < t.Count) { var s = One(t, ref i); if (s != null) r.Add(s); } return r; }
    static Stmt One(List<Tok> t, ref int i)
    {
        while (i < t.Count && t[i].Is(";")) i++;
        if (i >= t.Count) return null;
        var x = t[i];
        if (x.Is("IF") || x.Is("WHILE"))
        {
            i++; var s = new Stmt { T = x.U[0], Cond = Until(t, ref i, null) };
            s.A = One(t, ref i);
            while (i < t.Count && t[i].Is(";")) i++;
            if (x.Is("IF") && i < t.Count && t[i].Is("ELSE")) { i++; s.B = One(t, ref i); }
            return s;
        }
        if (x.Is("BEGIN") && i + 1 < t.Count && !t[i + 1].Is("TRAN") && !t[i + 1].Is("TRANSACTION"))
        {
            bool isTry = t[i + 1].Is("TRY"); i += isTry ? 2 : 1;
            var s = new Stmt { T = 'B', Body = new() };
            while (i < t.Count && !t[i].Is("END")) { var y = One(t, ref i); if (y != null) s.Body.Add(y); }
            i++;
            if (isTry)
            {
                i++; var c = new Stmt { T = 'B', Body = new() }; i += 2; // TRY, BEGIN CATCH
                while (i < t.Count && !t[i].Is("END")) { var y = One(t, ref i); if (y != null) c.Body.Add(y); }
                i += 2; return new Stmt { T = 'Y', A = s, B = c };
            }
            return s;
        }
        if (x.Is("END") || x.Is("ELSE")) throw new SqlErr("Incorrect syntax near '" + x.S + "'.", 156);
        var toks = new List<Tok> { x }; i++;
        toks.AddRange(Until(t, ref i, x.U));
        return new Stmt { T = 'S', Toks = toks };
    }
    static List<Tok> Until(List<Tok> t, ref int i, string kw)
    {
        var r = new List<Tok>(); int d = 0, cs = 0; bool sel = false, set = false;
        for (; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Is("(")) d++; else if (x.Is(")")) d--;
            else if (x.Is("CASE")) cs++;
            else if (x.Is("END") && cs > 0) { cs--; r.Add(x); continue; }
            else if (d == 0 && x.Is(";")) { i++; break; }
            else if (d == 0 && kw == "INSERT" && x.Is("VALUES")) sel = true;
            else if (d == 0 && cs == 0 && x.K == K.Word && Starts.Contains(x.S) && !(r.Count > 0 && r[^1].Is(".")))
            {
                var u = x.U; var p = r.Count > 0 ? r[^1] : null;
                if (kw == null) break;
                if (u == "SELECT" && p != null && (p.Is("UNION") || p.Is("ALL") || p.Is("EXCEPT") || p.Is("INTERSECT"))) { }
                else if (u == "SELECT" && kw == "INSERT" && !sel) sel = true;
                else if ((u == "EXEC" || u == "EXECUTE") && kw == "INSERT" && !sel) sel = true;
                else if (u == "SET" && kw == "UPDATE" && !set) set = true;
                else break;
            }
            r.Add(x);
        }
        return r;
    }

    // ---------- running ----------
    public void Batch(string text, Dictionary<string, Var> vars = null)
    {
        var t = TSql.Lex(text);
        if (t.Count >= 3 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && (t[1].Is("PROC") || t[1].Is("PROCEDURE") || t[1].Is("VIEW") || t[1].Is("FUNCTION") || t[1].Is("TRIGGER")))
        { Ddl(t, text); return; }
        var sc = vars ?? new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        foreach (var s in Parse(t)) Run(s, sc);
    }

    void Run(Stmt s, Dictionary<string, Var> v)
    {
        switch (s.T)
        {
            case 'B': foreach (var y in s.Body) Run(y, v); return;
            case 'I': if (Bool(s.Cond, v)) Run(s.A, v); else if (s.B != null) Run(s.B, v); return;
            case 'W':
                while (Bool(s.Cond, v))
                    try { Run(s.A, v); } catch (Brk b) { if (!b.Cont) break; }
                return;
            case 'Y':
                try { Run(s.A, v); } catch (SqlErr) { Run(s.B, v); } catch (SqliteException) { Run(s.B, v); }
                return;
        }
        var t = s.Toks; var k = t[0].U;
        switch (k)
        {
            case "SELECT": Select(t, v); break;
            case "INSERT":
                if (t.Count > 2 && t[1].Is("BULK")) { var c = TSql.Clean(t); BulkTable = c[2].S; Out.Add(new Ev { T = 'D', Cmd = 0xF0, InProc = depth > 0 }); break; }
                if (!t[1].Is("INTO")) t.Insert(1, new Tok(K.Word, "INTO"));
                Dml(t, v, 0xC3); break;
            case "UPDATE": Dml(t, v, 0xC5); break;
            case "DELETE":
                if (!t[1].Is("FROM")) t.Insert(1, new Tok(K.Word, "FROM"));
                Dml(t, v, 0xC4); break;
            case "TRUNCATE": Exec1("DELETE FROM " + TSql.Tr(t.Skip(2).ToList(), Ctx(v)), null); break;
            case "DECLARE": Declare(t, v); break;
            case "SET": SetStmt(t, v); break;
            case "EXEC": case "EXECUTE": ExecStmt(t, v); break;
            case "RETURN": throw new Ret { V = t.Count > 1 ? Eval(t.Skip(1).ToList(), v) : 0L };
            case "PRINT": Out.Add(new Ev { T = 'I', Msg = Convert.ToString(Eval(t.Skip(1).ToList(), v), Inv) ?? "" }); break;
            case "BEGIN": Begin(); break;
            case "COMMIT": Commit(); break;
            case "ROLLBACK": Rollback(); break;
            case "CREATE": case "DROP": case "ALTER": Ddl(t, null); break;
            case "USE": case "WAITFOR": case "GO": break;
            case "BREAK": throw new Brk();
            case "CONTINUE": throw new Brk { Cont = true };
            case "RAISERROR":
                var a = TSql.Args(t, 2, t.FindLastIndex(x => x.Is(")")));
                throw new SqlErr(Convert.ToString(Eval(a[0], v), Inv));
            default: throw new SqlErr("Incorrect syntax near '" + t[0].S + "'.", 102);
        }
    }

    public void Reset() // RESETCONNECTION: a pooled connection starts clean, as after sp_reset_connection
    {
        Rollback(); FmtOnly = NoCount = false;
        var l = new List<string>();
        using (var c = Con.CreateCommand()) { c.CommandText = "SELECT name FROM sqlite_temp_master WHERE type='table'"; using var r = c.ExecuteReader(); while (r.Read()) l.Add(r.GetString(0)); }
        foreach (var n in l) Sql("DROP TABLE temp.\"" + n.Replace("\"", "\"\"") + "\"");
    }
    public void Begin() { if (TranCount++ == 0) Sql("BEGIN IMMEDIATE"); }
    public void Commit() { if (TranCount > 0 && --TranCount == 0) Sql("COMMIT"); }
    public void Rollback() { if (TranCount > 0) { TranCount = 0; Sql("ROLLBACK"); } }

    TSql.Ctx Ctx(Dictionary<string, Var> v) => new TSql.Ctx
    {
        Sys = n => n switch { "ROWCOUNT" => RowCount.ToString(), "TRANCOUNT" => TranCount.ToString(), "ERROR" or "FETCH_STATUS" => "0", "SPID" => "51",
            "VERSION" => "'Microsoft SQL Server 2019 (stand-in)'", "SERVERNAME" => "'localhost'", _ => throw new SqlErr("Unknown global variable @@" + n) }
    };

    SqliteCommand Cmd(string sql, TSql.Ctx c, Dictionary<string, Var> v)
    {
        var cmd = Con.CreateCommand(); cmd.CommandText = sql;
        foreach (var n in c.Vars)
        {
            if (v == null || !v.TryGetValue(n, out var x)) throw new SqlErr("Must declare the scalar variable \"@" + n + "\".", 137);
            cmd.Parameters.AddWithValue("@" + n, Bind(x.V));
        }
        return cmd;
    }
    static object Bind(object o) => o switch { null => DBNull.Value, bool b => b ? 1L : 0L, decimal d => (double)d, DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", Inv), Guid g => g.ToString().ToUpperInvariant(), _ => o };

    int Exec1(string sql, Dictionary<string, Var> v, TSql.Ctx c = null)
    {
        using var cmd = Cmd(sql, c ?? new TSql.Ctx(), v);
        return cmd.ExecuteNonQuery();
    }

    void Dml(List<Tok> t, Dictionary<string, Var> v, byte cmd)
    {
        var c = Ctx(v); var sql = TSql.Tr(t, c);
        int n = Exec1(sql, v, c); RowCount = n;
        Out.Add(new Ev { T = 'D', Count = NoCount ? -1 : n, Cmd = cmd, InProc = depth > 0 });
    }

    public object Eval(List<Tok> e, Dictionary<string, Var> v)
    {
        if (e.Count == 1 && e[0].K == K.Var && v.TryGetValue(e[0].S, out var x)) return x.V;
        var c = Ctx(v);
        using var cmd = Cmd("SELECT " + TSql.Tr(e, c), c, v);
        var r = cmd.ExecuteScalar();
        return r is DBNull ? null : r;
    }
    bool Bool(List<Tok> e, Dictionary<string, Var> v)
    {
        var c = Ctx(v);
        using var cmd = Cmd("SELECT CASE WHEN (" + TSql.Tr(e, c) + ") THEN 1 ELSE 0 END", c, v);
        return Convert.ToInt64(cmd.ExecuteScalar()) == 1;
    }

    public static object Coerce(object o, SqlT t)
    {
        if (o == null || o is DBNull) return null;
        if (t == null) return o;
        switch (t.Kind)
        {
            case 'i': case 'b':
                if (o is string s) { s = s.Trim(); if (s == "") return 0L; if (long.TryParse(s, out var l)) return l; if (double.TryParse(s, NumberStyles.Float, Inv, out var dd)) return (long)dd; if (t.Kind == 'b' && bool.TryParse(s, out var bb)) return bb ? 1L : 0L; throw new SqlErr("Conversion failed when converting the varchar value '" + s + "' to data type int.", 245); }
                if (o is bool b) return b ? 1L : 0L;
                var n = Convert.ToInt64(o is double d2 ? Math.Truncate(d2) : o, Inv);
                return t.Kind == 'b' ? (n != 0 ? 1L : 0L) : n;
            case 'f': case 'd':
                if (o is string s2) return double.TryParse(s2.Trim(), NumberStyles.Float, Inv, out var d3) ? d3 : throw new SqlErr("Error converting data type varchar to numeric.", 8114);
                var dv = Convert.ToDouble(o is bool b2 ? (b2 ? 1 : 0) : o, Inv); return t.Kind == 'd' ? Math.Round(dv, t.S) : dv;
            case 't':
                if (o is DateTime dt) return dt.ToString("yyyy-MM-dd HH:mm:ss", Inv);
                return o is string s3 ? (s3.Trim() == "" ? "1900-01-01 00:00:00" : TSql.NormDate(s3)) : o;
            case 'g': return o.ToString();
            case 'x': return o is string s4 ? Encoding.UTF8.GetBytes(s4) : o;
            default:
                return o switch { string s5 => s5, double d4 => d4.ToString(Inv), decimal m => m.ToString(Inv), bool b3 => b3 ? "1" : "0", DateTime d5 => d5.ToString("yyyy-MM-dd HH:mm:ss", Inv), byte[] by => Encoding.UTF8.GetString(by), _ => Convert.ToString(o, Inv) };
        }
    }

    void Declare(List<Tok> t, Dictionary<string, Var> v)
    {
        foreach (var a in TSql.Args(t, 1, t.Count))
        {
            if (a.Count < 2 || a[0].K != K.Var) throw new SqlErr("Incorrect syntax near 'DECLARE'.", 102);
            int eq = a.FindIndex(x => x.Is("=")); int ts = a[1].Is("AS") ? 2 : 1;
            if (a[ts].Is("TABLE")) throw new SqlErr("table variables are not supported by the stand-in");
            var ty = SqlT.Parse(string.Join("", a.Skip(ts).Take((eq < 0 ? a.Count : eq) - ts).Select(x => x.S)));
            v[a[0].S] = new Var { T = ty, V = eq < 0 ? null : Coerce(Eval(a.Skip(eq + 1).ToList(), v), ty) };
        }
    }

    void SetVar(Dictionary<string, Var> v, string n, object val)
    {
        if (!v.TryGetValue(n, out var x)) throw new SqlErr("Must declare the scalar variable \"@" + n + "\".", 137);
        x.V = Coerce(val, x.T);
    }

    void SetStmt(List<Tok> t, Dictionary<string, Var> v)
    {
        if (t.Count > 2 && t[1].K == K.Var)
        {
            var e = t.Skip(3).ToList();
            if (t[2].S.Length == 2) e = new List<Tok> { t[1], new Tok(K.Op, t[2].S[..1]), new Tok(K.Op, "(") }.Concat(e).Append(new Tok(K.Op, ")")).ToList();
            SetVar(v, t[1].S, Eval(e, v)); return;
        }
        var opt = t.Count > 1 ? t[1].U : ""; bool on = t.Count > 2 && t[^1].Is("ON");
        if (opt == "FMTONLY") FmtOnly = on;
        else if (opt == "NOCOUNT") NoCount = on;
        // other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, NO_BROWSETABLE, TRANSACTION ISOLATION LEVEL, ROWCOUNT, XACT_ABORT...) change nothing here
    }

    void Select(List<Tok> t, Dictionary<string, Var> v)
    {
        int k = 1;
        if (k < t.Count && t[k].Is("DISTINCT")) k++;
        if (k < t.Count && t[k].Is("TOP")) k += t[k + 1].Is("(") ? 0 : 2;
        if (k < t.Count && t[k].Is("TOP")) { int d = 0; for (k++; k < t.Count; k++) { if (t[k].Is("(")) d++; else if (t[k].Is(")") && --d == 0) { k++; break; } } }
        // select list end
        int end = k, dd = 0, into = -1;
        for (; end < t.Count; end++)
        {
            if (t[end].Is("(")) dd++; else if (t[end].Is(")")) dd--;
            else if (dd == 0 && t[end].K == K.Word && (t[end].Is("FROM") || t[end].Is("WHERE") || t[end].Is("GROUP") || t[end].Is("ORDER") || t[end].Is("HAVING") || t[end].Is("UNION") || t[end].Is("INTO"))) { if (t[end].Is("INTO")) into = end; break; }
        }
        if (k + 1 < t.Count && t[k].K == K.Var && (t[k + 1].Is("=") || t[k + 1].S is "+=" or "-="))
        {
            var names = new List<string>(); var items = new List<Tok>(t.Take(k));
            foreach (var a in TSql.Args(t, k, end))
            {
                names.Add(a[0].S); if (items.Count > k) items.Add(new Tok(K.Op, ","));
                if (a[1].S.Length == 2) { items.Add(a[0]); items.Add(new Tok(K.Op, a[1].S[..1])); items.Add(new Tok(K.Op, "(")); items.AddRange(a.Skip(2)); items.Add(new Tok(K.Op, ")")); }
                else items.AddRange(a.Skip(2));
            }
            items.AddRange(t.Skip(end));
            var c = Ctx(v); using var cmd = Cmd(TSql.Tr(items, c), c, v); using var r = cmd.ExecuteReader();
            long n = 0;
            while (r.Read()) { n++; for (int j = 0; j < names.Count; j++) SetVar(v, names[j], r.IsDBNull(j) ? null : r.GetValue(j)); }
            RowCount = n; return;
        }
        if (into >= 0)
        {
            var target = TSql.Clean(t.Skip(into + 1).Take(1).ToList())[0];
            var rest = t.Take(into).Concat(t.Skip(into + 2)).ToList();
            var c = Ctx(v);
            int n = Exec1("CREATE " + (target.S.StartsWith('#') ? "TEMP " : "") + "TABLE " + target + " AS " + TSql.Tr(rest, c), v, c);
            RowCount = 0;
            Out.Add(new Ev { T = 'D', Count = -1, Cmd = 0xC3, InProc = depth > 0 }); return;
        }
        var cx = Ctx(v); var sql = TSql.Tr(t, cx);
        Query(sql, cx, v);
    }

    public void Query(string sql, TSql.Ctx c, Dictionary<string, Var> v)
    {
        using var cmd = Cmd(sql, c, v); using var r = cmd.ExecuteReader();
        var cols = new List<Col>(); var decl = new string[r.FieldCount];
        for (int i = 0; i < r.FieldCount; i++)
        {
            var name = r.GetName(i);
            if (name.IndexOfAny("( +-*/'\",".ToCharArray()) >= 0 || name.Length == 0 || char.IsDigit(name[0])) name = "";
            cols.Add(new Col { Name = name });
            try { decl[i] = r.GetDataTypeName(i); } catch { }
        }
        var rows = new List<object[]>(); SqlT[] hints = null;
        if (!FmtOnly) while (r.Read()) { var row = new object[r.FieldCount]; for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i); rows.Add(row); }
        for (int i = 0; i < cols.Count; i++)
        {
            var d = decl[i];
            if (d is null or "INTEGER" or "REAL" or "TEXT" or "BLOB" or "" or "INT" or "NUM")
            {
                bool s = false, f = false, x = false, big = false, any = false;
                foreach (var row in rows)
                    switch (row[i]) { case null: break; case string: s = true; any = true; break; case double: f = true; any = true; break; case byte[]: x = true; any = true; break; case long l: any = true; if (l > int.MaxValue || l < int.MinValue) big = true; break; }
                bool ident = d == "INTEGER";   // only an IDENTITY key is declared INTEGER (PRIMARY KEY AUTOINCREMENT)
                if (d == "INT") d = "INTEGER"; else if (d == "NUM") d = null;
                if (!any && ident && FmtOnly) { cols[i].T = SqlT.Parse("int"); cols[i].Flags = 0x11; continue; }
                if (!any && d != null && d != "BLOB") s = d == "TEXT"; else if (!any) s = d == null || d == "BLOB";
                if (!any && d == "REAL") f = true;
                bool dt = s && any && rows.All(row => row[i] == null || row[i] is string z && z.Length == 19 && TSql.TryDate(z, out _));
                cols[i].T = SqlT.Parse(x ? "varbinary(max)" : dt ? "datetime" : s ? "nvarchar" : f ? "float" : big ? "bigint" : "int");
                if (!any && d == "INTEGER") cols[i].T = SqlT.Parse("int");
                var h = (hints ??= Hints(sql, cols.Count))[i];
                if (h != null && (h.Kind is 'd' or 'f' ? rows.All(row => row[i] is null or long or double) : !any && h.Kind is 'i' or 't')) cols[i].T = h;
            }
            else cols[i].T = SqlT.Parse(d);
            if (cols[i].T.Kind == 's' && cols[i].T.Len != -1 && rows.Any(row => row[i] is string z && z.Length > 4000)) cols[i].T.Len = -1;
        }
        RowCount = rows.Count;
        Out.Add(new Ev { T = 'R', Cols = cols, Rows = rows });
        Out.Add(new Ev { T = 'D', Count = NoCount || FmtOnly ? -1 : rows.Count, Cmd = 0xC1, InProc = depth > 0 });
    }

    // ---------- EXEC ----------
    void ExecStmt(List<Tok> t, Dictionary<string, Var> v)
    {
        int i = 1; string retVar = null;
        if (t[i].Is("("))
        {
            var sql = Convert.ToString(Eval(t.GetRange(i + 1, t.FindLastIndex(x => x.Is(")")) - i - 1), v), Inv);
            Batch(sql); return;
        }
        if (t[i].K == K.Var && t[i + 1].Is("=")) { retVar = t[i].S; i += 2; }
        var nameToks = new List<Tok>();
        while (i < t.Count && (t[i].K is K.Word or K.QId || t[i].Is("."))) nameToks.Add(t[i++]);
        var name = nameToks.LastOrDefault(x => !x.Is("."))?.S ?? "";
        if (nameToks.Count == 0 && t[i].K == K.Var) { Batch(Convert.ToString(v[t[i].S].V, Inv)); return; }
        var args = new List<(string N, List<Tok> E, bool Out)>();
        foreach (var a in TSql.Args(t, i, t.Count))
        {
            bool o = a.Count > 1 && (a[^1].Is("OUTPUT") || a[^1].Is("OUT"));
            var e = o ? a.Take(a.Count - 1).ToList() : a;
            if (e.Count > 2 && e[0].K == K.Var && e[1].Is("=")) args.Add((e[0].S, e.Skip(2).ToList(), o)); else args.Add((null, e, o));
        }
        var pass = args.Select(a => new RpcArg { Name = a.N, Value = a.E.Count == 1 && a.E[0].Is("DEFAULT") ? null : Eval(a.E, v), Out = a.Out, Default = a.E.Count == 1 && a.E[0].Is("DEFAULT") }).ToList();
        var ret = Call(name, pass);
        if (depth == 0) { Out.Add(new Ev { T = 'S', Count = Convert.ToInt32(ret ?? 0L) }); Out.Add(new Ev { T = 'P' }); }
        if (retVar != null) SetVar(v, retVar, ret);
        for (int j = 0; j < args.Count; j++)
            if (args[j].Out && args[j].E.Count == 1 && args[j].E[0].K == K.Var) SetVar(v, args[j].E[0].S, pass[j].Value);
    }

    public class RpcArg { public string Name; public object Value; public bool Out; public bool Default; public SqlT T; }

    // Runs a procedure (or sp_executesql / a system procedure); output values are written back into args. Returns the RETURN value.
    public object Call(string name, List<RpcArg> args)
    {
        var v = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        List<(string N, SqlT T, List<Tok> Def, bool Out)> ps; List<Stmt> body = null; string text = null;
        if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            text = Convert.ToString(args[0].Value, Inv);
            ps = args.Count > 1 ? DeclList(TSql.Lex(Convert.ToString(args[1].Value, Inv) ?? ""), 0) : new();
            args = args.Skip(2).ToList();
        }
        else if (name.Equals("sp_tablecollations_100", StringComparison.OrdinalIgnoreCase)) { Collations(Convert.ToString(args[0].Value, Inv)); return 0L; }
        else if (Procs.TryGetValue(name, out var p)) { ps = p.Ps; body = p.Body; }
        else throw new SqlErr("Could not find stored procedure '" + name + "'.", 2812);
        for (int i = 0; i < ps.Count; i++)
        {
            var a = args.FirstOrDefault(x => x.Name != null && x.Name.TrimStart('@').Equals(ps[i].N, StringComparison.OrdinalIgnoreCase)) ?? (i < args.Count && args[i].Name == null ? args[i] : null);
            object val = a != null && !a.Default ? a.Value : ps[i].Def != null ? Eval(ps[i].Def, v) : null;
            if (a == null && ps[i].Def == null && body != null) throw new SqlErr("Procedure or function '" + name + "' expects parameter '@" + ps[i].N + "', which was not supplied.", 201);
            v[ps[i].N] = new Var { T = ps[i].T, V = val is long && ps[i].T.Kind == 's' ? val : Coerce(val, ps[i].T) }; // a number sent as varchar compares as a number
            if (a != null) a.T = ps[i].T;
        }
        object ret = 0L; depth++; bool nc = NoCount;
        try { if (body != null) foreach (var s in body) Run(s, v); else Batch(text, v); }
        catch (Ret r) { ret = r.V; }
        finally { depth--; NoCount = nc; }
        foreach (var a in args)
            if (a.Out)
            {
                var n = a.Name?.TrimStart('@') ?? ps[args.IndexOf(a)].N;
                if (v.TryGetValue(n, out var x)) { a.Value = x.V; a.T ??= x.T; }
            }
        return ret;
    }

    static List<(string, SqlT, List<Tok>, bool)> DeclList(List<Tok> t, int from)
    {
        var r = new List<(string, SqlT, List<Tok>, bool)>();
        foreach (var a in TSql.Args(t, from, t.Count))
        {
            if (a.Count == 0) continue;
            bool o = a[^1].Is("OUTPUT") || a[^1].Is("OUT"); var e = o ? a.Take(a.Count - 1).ToList() : a;
            if (e.Count > 0 && e[^1].Is("READONLY")) e.RemoveAt(e.Count - 1);
            int eq = e.FindIndex(x => x.Is("=")); int ts = e.Count > 1 && e[1].Is("AS") ? 2 : 1;
            r.Add((e[0].S, SqlT.Parse(string.Join("", e.Skip(ts).Take((eq < 0 ? e.Count : eq) - ts).Select(x => x.S))), eq < 0 ? null : e.Skip(eq + 1).ToList(), o));
        }
        return r;
    }

    void Collations(string table)
    {
        table = table.Split('.').Last().Trim('[', ']');
        var cols = new List<Col> { new() { Name = "colid", T = SqlT.Parse("int") }, new() { Name = "name", T = SqlT.Parse("nvarchar(128)") }, new() { Name = "tds_collation_100", T = SqlT.Parse("varbinary(5)") }, new() { Name = "collation_name", T = SqlT.Parse("nvarchar(128)") } };
        var rows = new List<object[]>();
        foreach (var (n, ty, _) in Columns(table))
        {
            bool s = SqlT.Parse(ty).Kind == 's';
            rows.Add(new object[] { (long)rows.Count + 1, n, s ? Tds.Collation : null, s ? Tds.CollationName : null });
        }
        Out.Add(new Ev { T = 'R', Cols = cols, Rows = rows }); Out.Add(new Ev { T = 'D', Count = rows.Count, InProc = true });
    }

    // The types SQL Server gives CAST/CONVERT, COUNT, SUM/AVG/MIN/MAX and ISNULL, which SQLite declares for none of them (an empty
    // result would come back as text, a sum of decimals as a plain number): read from the statement and the views it reads.
    SqlT[] Hints(string sql, int n)
    {
        var r = new SqlT[n];
        try { var (items, src) = SelectList(TSql.Lex(sql)); if (items.Count == n) for (int i = 0; i < n; i++) r[i] = Infer(items[i].E, src, 0); } catch (Exception) { } // no hint: the type comes from the values as before
        return r;
    }
    (List<(string N, List<Tok> E)>, List<(string N, string A)>) SelectList(List<Tok> t)
    {
        int d = 0, sel = -1, from = t.Count;
        for (int i = 0; i < t.Count; i++)
        {
            if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
            else if (d == 0 && sel < 0 && t[i].Is("SELECT")) sel = i + (i + 1 < t.Count && t[i + 1].Is("DISTINCT") ? 2 : 1);
            else if (d == 0 && sel >= 0 && t[i].Is("FROM")) { from = i; break; }
        }
        var src = new List<(string N, string A)>(); var items = new List<(string, List<Tok>)>();
        for (int i = from; i + 1 < t.Count; i++)
        {
            if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
            if (d < 0 || d == 0 && (t[i].Is("WHERE") || t[i].Is("GROUP") || t[i].Is("ORDER") || t[i].Is("UNION") || t[i].Is("LIMIT"))) break;
            if (d != 0 || !(t[i].Is("FROM") || t[i].Is("JOIN") || t[i].Is(",")) || !(t[i + 1].K is K.Word or K.QId)) continue;
            int a = i + 2 < t.Count && t[i + 2].Is("AS") ? i + 3 : i + 2;
            src.Add((t[i + 1].S, a < t.Count && t[a].K is K.Word or K.QId && !TSql.Reserved.Contains(t[a].S) && !t[a].Is("LEFT") && !t[a].Is("RIGHT") ? t[a].S : t[i + 1].S));
        }
        if (sel < 0) return (items, src);
        foreach (var e in TSql.Args(t, sel, from))
        {
            if (e.Count > 0 && e[^1].Is("*"))
            {
                foreach (var s in src.Where(s => e.Count == 1 || s.A.Equals(e[0].S, StringComparison.OrdinalIgnoreCase)))
                    foreach (var c in Columns(s.N)) items.Add((c.N, new List<Tok> { new(K.QId, s.A), new(K.Op, "."), new(K.QId, c.N) }));
                continue;
            }
            bool al = e.Count > 1 && e[^1].K is K.Word or K.QId && !e[^2].Is(".") && (e[^2].Is("AS") || e[^2].K is K.Word or K.QId || e[^2].Is(")"));
            var x = al ? e.Take(e.Count - (e[^2].Is("AS") ? 2 : 1)).ToList() : e;
            items.Add((al ? e[^1].S : x[^1].S, x));
        }
        return (items, src);
    }
    SqlT Infer(List<Tok> e, List<(string N, string A)> src, int depth)
    {
        if (e.Count == 0 || depth > 4) return null;
        if (e.Count > 2 && e[0].K == K.Word && e[1].Is("("))
        {
            int d = 0, close = 1; for (; close < e.Count; close++) { if (e[close].Is("(")) d++; else if (e[close].Is(")") && --d == 0) break; }
            var args = TSql.Args(e, 2, close); var a = args.Count > 0 ? args[0] : new List<Tok>();
            switch (e[0].S.ToLowerInvariant())
            {
                case "tsql_convert": return a.Count == 1 && a[0].K == K.Str ? SqlT.Parse(a[0].S) : null;
                case "count": return SqlT.Parse("int");
                case "ifnull": case "min": case "max": return Infer(a, src, depth);
                case "sum": case "avg":
                    var t = Infer(a, src, depth);
                    return t?.Kind == 'd' ? SqlT.Parse("decimal(38," + (e[0].Is("avg") ? Math.Max(6, t.S) : t.S) + ")") : t?.Kind == 'i' && e[0].Is("sum") ? t : null;
            }
            return null;
        }
        if (e[0].Is("(") && e.Count > 2 && e[1].Is("SELECT") && e[^1].Is(")"))
        {
            var (items, s2) = SelectList(e.GetRange(1, e.Count - 2)); return items.Count > 0 ? Infer(items[0].E, s2, depth + 1) : null;
        }
        if (!(e.Count == 1 || e.Count == 3 && e[1].Is(".")) || !(e[^1].K is K.Word or K.QId)) return null;
        foreach (var s in src.Where(s => e.Count == 1 || s.A.Equals(e[0].S, StringComparison.OrdinalIgnoreCase)))
        {
            var c = Columns(s.N).FirstOrDefault(c => c.N.Equals(e[^1].S, StringComparison.OrdinalIgnoreCase));
            if (c.N == null) continue;
            if (!(c.T is "" or "INT" or "INTEGER" or "NUM" or "NUMERIC" or "REAL" or "TEXT" or "BLOB")) return SqlT.Parse(c.T);
            using var q = Con.CreateCommand(); q.CommandText = "SELECT sql FROM sqlite_master WHERE type='view' AND name=$n COLLATE NOCASE"; q.Parameters.AddWithValue("$n", s.N);
            if (q.ExecuteScalar() is not string v) return null;
            var vt = TSql.Lex(v); var (items, vs) = SelectList(vt.Skip(vt.FindIndex(x => x.Is("AS")) + 1).ToList());
            var it = items.FirstOrDefault(x => x.N.Equals(c.N, StringComparison.OrdinalIgnoreCase));
            return it.E == null ? null : Infer(it.E, vs, depth + 1);
        }
        return null;
    }

    public List<(string N, string T, bool Pk)> Columns(string table)
    {
        var r = new List<(string, string, bool)>();
        using var c = Con.CreateCommand(); c.CommandText = "SELECT name, type, pk FROM pragma_table_info($t)"; c.Parameters.AddWithValue("$t", table);
        using var rd = c.ExecuteReader();
        while (rd.Read()) r.Add((rd.GetString(0), rd.GetString(1), rd.GetInt64(2) > 0));
        if (r.Count == 0) throw new SqlErr("Invalid object name '" + table + "'.", 208);
        return r;
    }

    // ---------- DDL ----------
    void Ddl(List<Tok> t, string text)
    {
        var what = t[1].U; var c = TSql.Clean(t);
        if (what is "PROC" or "PROCEDURE")
        {
            var p = new Proc { Name = c[2].S }; int i = 3, d = 0, asAt = -1;
            for (int j = i; j < c.Count; j++) { if (c[j].Is("(")) d++; else if (c[j].Is(")")) d--; else if (d == 0 && c[j].Is("AS")) { asAt = j; break; } }
            var pt = c.GetRange(i, asAt - i);
            if (pt.Count > 0 && pt[0].Is("(")) pt = pt.GetRange(1, pt.Count - 2);
            int w = pt.FindIndex(x => x.Is("WITH")); if (w >= 0) pt = pt.Take(w).ToList();
            p.Ps = DeclList(pt, 0).Select(x => (x.Item1, x.Item2, x.Item3, x.Item4)).ToList();
            p.Body = Parse(c.Skip(asAt + 1).ToList());
            Procs[p.Name] = p;
            if (text != null) { Sql("CREATE TABLE IF NOT EXISTS __tsql(name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, body TEXT)"); Save(p.Name, "P", text); }
            return;
        }
        if (what == "VIEW")
        {
            int asAt = c.FindIndex(x => x.Is("AS"));
            if (t[0].Is("ALTER")) Sql("DROP VIEW IF EXISTS " + c[2]);
            Sql("CREATE VIEW " + c[2] + " AS " + TSql.Tr(c.Skip(asAt + 1).ToList(), Ctx(null))); return;
        }
        if (what == "PARTITION" && t[2].Is("FUNCTION"))
        {
            int f = c.FindIndex(x => x.Is("FOR")); var vals = TSql.Args(c, f + 3, c.Count - 1).Select(a => double.Parse(a[0].S, Inv)).OrderBy(x => x).ToArray();
            Parts[c[3].S] = (c.Any(x => x.Is("RIGHT")), vals);
            Sql("CREATE TABLE IF NOT EXISTS __tsql(name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, body TEXT)"); Save(c[3].S, "F", text ?? string.Join(" ", t)); return;
        }
        if (what == "TRIGGER" && !t[0].Is("DROP")) { Trigger(c, t[0].Is("ALTER")); return; }
        if (what == "PARTITION" || what is "FUNCTION" or "SCHEMA" || what == "STATISTICS") return;
        if (t[0].Is("CREATE") && what == "TABLE") { Sql(CreateTable(c)); return; }
        if (t[0].Is("CREATE") && (what is "INDEX" or "UNIQUE" or "CLUSTERED" or "NONCLUSTERED"))
        {
            var r = new List<string> { "CREATE" }; if (c.Any(x => x.Is("UNIQUE"))) r.Add("UNIQUE");
            int ix = c.FindIndex(x => x.Is("INDEX")), on = c.FindIndex(x => x.Is("ON")), close = c.FindIndex(on, x => x.Is(")"));
            r.Add("INDEX IF NOT EXISTS " + c[ix + 1] + " ON " + c[on + 1] + "(" + string.Join(",", TSql.Args(c, on + 3, close).Select(a => a[0].ToString())) + ")");
            Sql(string.Join(" ", r)); return;
        }
        if (t[0].Is("DROP"))
        {
            bool ie = c.Count > 3 && c[2].Is("IF"); var n = c[ie ? 4 : 2];
            if (what is "PROC" or "PROCEDURE") { Procs.Remove(n.S); Sql("DELETE FROM __tsql WHERE name='" + n.S.Replace("'", "''") + "'"); return; }
            if (what is "TABLE" or "VIEW" or "INDEX" or "TRIGGER") { Sql("DROP " + what + " IF EXISTS " + n); return; }
            return;
        }
        if (t[0].Is("ALTER") && what == "TABLE")
        {
            int add = c.FindIndex(x => x.Is("ADD"));
            if (add > 0 && !c[add + 1].Is("CONSTRAINT") && !c[add + 1].Is("PRIMARY") && !c[add + 1].Is("DEFAULT"))
                foreach (var a in TSql.Args(c, add + 1, c.Count)) Sql("ALTER TABLE " + c[2] + " ADD COLUMN " + ColDef(a, out _));
            return;
        }
        throw new SqlErr("The stand-in does not support " + t[0].S + " " + t[1].S, 102);
    }
    // CREATE TRIGGER name ON table AFTER|FOR INSERT, UPDATE, DELETE AS statements: a SQLite trigger FOR EACH ROW per event, in which
    // the tables inserted and deleted are the row's NEW / OLD columns (a set-based body comes to the same, row by row).
    void Trigger(List<Tok> c, bool alter)
    {
        int on = c.FindIndex(x => x.Is("ON")), asAt = c.FindIndex(on, x => x.Is("AS"));
        var head = c.GetRange(on + 2, asAt - on - 2);
        if (head.Any(x => x.Is("INSTEAD"))) throw new SqlErr("INSTEAD OF triggers are not supported by the stand-in");
        var evs = head.Where(x => x.Is("INSERT") || x.Is("UPDATE") || x.Is("DELETE")).Select(x => x.U).ToList();
        var cols = Columns(c[on + 1].S).Select(x => "\"" + x.N + "\"").ToList();
        var body = new List<Stmt>();
        void Flat(Stmt s) { if (s.T == 'B') s.Body.ForEach(Flat); else if (s.T == 'S') body.Add(s); else throw new SqlErr("IF/WHILE in a trigger are not supported by the stand-in"); }
        Parse(c.Skip(asAt + 1).ToList()).ForEach(Flat);
        foreach (var ev in evs)
        {
            string Rows(string w) => "(SELECT " + string.Join(", ", cols.Select(n => (w == null ? "NULL" : w + "." + n) + " AS " + n)) + (w == null ? " LIMIT 0)" : ")");
            string ins = Rows(ev == "DELETE" ? null : "NEW"), del = Rows(ev == "INSERT" ? null : "OLD"), name = evs.Count == 1 ? c[2].ToString() : "\"" + c[2].S + "_" + ev.ToLowerInvariant() + "\"";
            var sb = new StringBuilder();
            foreach (var s in body.Where(s => !s.Toks[0].Is("SET") && !s.Toks[0].Is("PRINT"))) // SET NOCOUNT ON: the trigger's counts are not reported here
            {
                var ts = new List<Tok>();
                for (int j = 0; j < s.Toks.Count; j++)
                {
                    var x = s.Toks[j]; var nx = j + 1 < s.Toks.Count ? s.Toks[j + 1] : new Tok(K.Op, ";");
                    if (x.K != K.Word || !(x.Is("inserted") || x.Is("deleted")) || nx.Is(".")) { ts.Add(x); continue; }
                    ts.Add(new Tok(K.Word, x.Is("inserted") ? ins : del));
                    if (!(nx.Is("AS") || nx.K == K.QId || nx.K == K.Word && !TSql.Reserved.Contains(nx.S) && !nx.Is("LEFT") && !nx.Is("RIGHT"))) ts.Add(x);
                }
                if (ts[0].Is("INSERT") && !ts[1].Is("INTO")) ts.Insert(1, new Tok(K.Word, "INTO"));
                if (ts[0].Is("DELETE") && !ts[1].Is("FROM")) ts.Insert(1, new Tok(K.Word, "FROM"));
                var cx = Ctx(null); sb.Append(TSql.Tr(ts, cx)).Append("; ");
                if (cx.Vars.Count > 0) throw new SqlErr("variables in a trigger are not supported by the stand-in");
            }
            if (alter) Sql("DROP TRIGGER IF EXISTS " + name);
            Sql("CREATE TRIGGER " + name + " AFTER " + ev + " ON " + c[on + 1] + " FOR EACH ROW BEGIN " + sb + "END");
        }
    }
    void Save(string n, string k, string body)
    {
        using var c = Con.CreateCommand(); c.CommandText = "INSERT OR REPLACE INTO __tsql VALUES($n,$k,$b)";
        c.Parameters.AddWithValue("$n", n); c.Parameters.AddWithValue("$k", k); c.Parameters.AddWithValue("$b", body); c.ExecuteNonQuery();
    }
    public void Load()
    {
        Sql("CREATE TABLE IF NOT EXISTS __tsql(name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, body TEXT)");
        var l = new List<string>();
        using (var c = Con.CreateCommand()) { c.CommandText = "SELECT body FROM __tsql"; using var r = c.ExecuteReader(); while (r.Read()) l.Add(r.GetString(0)); }
        foreach (var b in l) { var t = TSql.Lex(b); Ddl(t, null); }
    }

    static string CreateTable(List<Tok> c)
    {
        int open = c.FindIndex(x => x.Is("(")); int close = open; int d = 0;
        for (int j = open; j < c.Count; j++) { if (c[j].Is("(")) d++; else if (c[j].Is(")") && --d == 0) { close = j; break; } }
        var defs = new List<string>(); string ident = null; var pk = new List<string>();
        var items = TSql.Args(c, open + 1, close);
        foreach (var a in items)
        {
            int k = a[0].Is("CONSTRAINT") ? 2 : 0;
            if (a[k].Is("PRIMARY") || a[k].Is("UNIQUE"))
            {
                int o = a.FindIndex(x => x.Is("(")); int cl = a.FindIndex(o, x => x.Is(")"));
                var cols = TSql.Args(a, o + 1, cl).Select(x => x[0].ToString()).ToList();
                if (a[k].Is("PRIMARY")) pk.AddRange(cols); else defs.Add("UNIQUE(" + string.Join(",", cols) + ")");
                continue;
            }
            if (a[k].Is("FOREIGN") || a[k].Is("CHECK") || a[0].Is("INDEX")) continue;
            defs.Add(ColDef(a, out var id)); if (id) ident = a[0].ToString();
            if (a.Any(x => x.Is("PRIMARY"))) pk.Add(a[0].ToString());
        }
        if (ident != null) { if (pk.Count > 0 && !(pk.Count == 1 && pk[0].Equals(ident, StringComparison.OrdinalIgnoreCase))) defs.Add("UNIQUE(" + string.Join(",", pk) + ")"); }
        else if (pk.Count > 0) defs.Add("PRIMARY KEY(" + string.Join(",", pk) + ")");
        return "CREATE TABLE " + c[2] + " (" + string.Join(", ", defs) + ")";
    }

    static string ColDef(List<Tok> a, out bool ident)
    {
        ident = a.Any(x => x.Is("IDENTITY"));
        var tt = new StringBuilder(); int i = 1;
        if (i < a.Count && a[i].Is("AS")) throw new SqlErr("computed columns are not supported by the stand-in");
        tt.Append(a[i++].S);
        if (i < a.Count && a[i].Is("(")) { while (i < a.Count && !a[i].Is(")")) tt.Append(a[i++].S); tt.Append(a[i++].S); }
        var ty = SqlT.Parse(tt.ToString());
        if (ident) return a[0] + " INTEGER PRIMARY KEY AUTOINCREMENT";
        var r = new StringBuilder(a[0] + " " + ty.Decl);
        for (; i < a.Count; i++)
        {
            if (a[i].Is("NOT") && i + 1 < a.Count && a[i + 1].Is("NULL")) { r.Append(" NOT NULL"); i++; }
            else if (a[i].Is("DEFAULT"))
            {
                var e = new List<Tok>(); int d = 0; i++;
                for (; i < a.Count; i++) { if (a[i].Is("(")) d++; else if (a[i].Is(")")) d--; e.Add(a[i]); if (d == 0 && !(i + 1 < a.Count && (a[i + 1].Is("(") || a[i].Is("-") || a[i].Is("+")))) break; }
                var x = TSql.Tr(e, new TSql.Ctx { NoCollate = true });
                r.Append(" DEFAULT (" + x.Replace("tsql_getdate()", "datetime('now','localtime')") + ")");
            }
        }
        if (ty.Kind == 's') r.Append(" COLLATE NOCASE");
        return r.ToString();
    }
}
