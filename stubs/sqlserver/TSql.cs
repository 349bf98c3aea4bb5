// Stand-in for Microsoft SQL Server for this project: T-SQL lexer and T-SQL -> SQLite translation.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

enum K { Word, QId, Str, Num, Var, Sys, Op }

class Tok
{
    public K K; public string S;
    public Tok(K k, string s) { K = k; S = s; }
    public bool Is(string w) => (K == K.Word || K == K.Op) && string.Equals(S, w, StringComparison.OrdinalIgnoreCase);
    public string U => S.ToUpperInvariant();
    public override string ToString() => K switch
    {
        K.QId => "\"" + S.Replace("\"", "\"\"") + "\"",
        K.Str => "'" + S.Replace("'", "''") + "'",
        K.Var => "@" + S.ToLowerInvariant(),
        K.Sys => "@@" + S,
        _ => S
    };
}

// A T-SQL type as declared: name, length (-1 = max), precision, scale.
class SqlT
{
    public string Name = "nvarchar"; public int Len = 4000; public int P = 18, S = 0;
    public static SqlT Parse(string t)
    {
        var r = new SqlT();
        if (string.IsNullOrWhiteSpace(t)) return null;
        var m = Regex.Match(t.Trim().ToLowerInvariant(), @"^([a-z0-9]+(?: [a-z]+)*?)\s*(?:[(_]\s*(max|\d+)\s*(?:[,_]\s*(\d+))?\s*\)?)?$");
        if (!m.Success) { r.Name = t.Trim().ToLowerInvariant(); return r; }
        r.Name = m.Groups[1].Value;
        if (m.Groups[2].Success) { if (m.Groups[2].Value == "max") r.Len = -1; else r.Len = r.P = int.Parse(m.Groups[2].Value); }
        else r.Len = r.Name is "text" or "ntext" or "image" or "xml" ? -1 : r.Name is "char" or "nchar" or "varchar" or "nvarchar" or "binary" or "varbinary" ? (t.Contains('(') ? 1 : 30) : 4000;
        if (m.Groups[3].Success) r.S = int.Parse(m.Groups[3].Value);
        if (r.Name == "numeric") r.Name = "decimal";
        if (r.Name == "decimal" && !m.Groups[2].Success) { r.P = 18; r.S = 0; }
        if (r.Name is "money" or "smallmoney") { r.P = 19; r.S = 4; }
        return r;
    }
    // type name stored in SQLite (no parentheses, so the declared type survives sqlite3_column_decltype)
    public string Decl => Name + (Name == "decimal" ? "_" + P + "_" + S : Len == -1 ? "_max" : Kind == 's' && Len != 4000 ? "_" + Len : "");
    // i int, b bit, f float, d decimal, t datetime, g guid, x binary, s string
    public char Kind => Name switch
    {
        "int" or "bigint" or "smallint" or "tinyint" or "integer" => 'i',
        "bit" => 'b',
        "float" or "real" or "double" => 'f',
        "decimal" or "money" or "smallmoney" => 'd',
        "datetime" or "smalldatetime" or "date" or "datetime2" => 't',
        "uniqueidentifier" => 'g',
        "image" or "varbinary" or "binary" or "timestamp" or "rowversion" or "blob" => 'x',
        _ => 's'
    };
    public static SqlT Of(string name) => Parse(name);
}

static class TSql
{
    public static List<Tok> Lex(string s)
    {
        var r = new List<Tok>(); int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok(K.Str, sb.ToString())); continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; } sb.Append(s[i++]); }
                r.Add(new Tok(K.QId, sb.ToString())); continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
            {
                int st = i;
                if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; r.Add(new Tok(K.Num, "X'" + s.Substring(st + 2, i - st - 2) + "'")); continue; }
                while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                r.Add(new Tok(K.Num, s.Substring(st, i - st))); continue;
            }
            if (c == '@')
            {
                bool sys = i + 1 < n && s[i + 1] == '@'; int st = i += sys ? 2 : 1;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                r.Add(new Tok(sys ? K.Sys : K.Var, s.Substring(st, i - st))); continue;
            }
            if (char.IsLetter(c) || c == '_' || c == '#' || c == '$')
            {
                int st = i;
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$' || s[i] == '@')) i++;
                var w = s.Substring(st, i - st);
                r.Add(w[0] == '#' ? new Tok(K.QId, w) : new Tok(K.Word, w)); continue;
            }
            if (i + 1 < n && "<> <= >= != !< !> += -= *= /=".Contains(s.Substring(i, 2)) && s.Substring(i, 2).Trim().Length == 2)
            { r.Add(new Tok(K.Op, s.Substring(i, 2))); i += 2; continue; }
            r.Add(new Tok(K.Op, c.ToString())); i++;
        }
        return r;
    }

    static readonly string[] Dfmt = { "yyyy-M-d", "yyyy/M/d", "yyyy-M-d H:m", "yyyy/M/d H:m", "yyyy-M-d H:m:s", "yyyy/M/d H:m:s", "yyyy-M-d H:m:s.FFFFFFF",
        "yyyy/M/d H:m:s.FFFFFFF", "M/d/yyyy H:m:s", "M/d/yyyy h:m:s tt", "M/d/yyyy", "yyyy-M-dTH:m:s", "yyyy-M-dTH:m:s.FFFFFFF", "yyyy-M-d h:m:s tt" };
    static readonly Regex DateLike = new(@"^\s*(\d{4}[-/]\d{1,2}[-/]\d{1,2}([ T]\d{1,2}:\d{1,2}(:\d{1,2}(\.\d+)?)?(\s*[AP]M)?)?|\d{1,2}/\d{1,2}/\d{4}( \d{1,2}:\d{1,2}(:\d{1,2})?(\s*[AP]M)?)?)\s*$", RegexOptions.IgnoreCase);
    public static bool TryDate(string s, out DateTime d)
    {
        d = default;
        return s != null && DateLike.IsMatch(s) && DateTime.TryParseExact(s.Trim(), Dfmt, CultureInfo.InvariantCulture, DateTimeStyles.AllowInnerWhite, out d);
    }
    public static string Iso(DateTime d) => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    // the date strings the code writes ('2018-3-1', '2018/3/1 9:05:00') are stored and compared as ISO text
    public static string NormDate(string s) => s != null && s.Length >= 8 && s.Length <= 30 && DateLike.IsMatch(s) && TryDate(s, out var d) ? (s.Contains(':') ? d.ToString("yyyy-MM-dd HH:mm:ss.FFF", CultureInfo.InvariantCulture) : Iso(d)) : s;

    public static readonly HashSet<string> Reserved = new(StringComparer.OrdinalIgnoreCase) {
        "SELECT","FROM","WHERE","AND","OR","NOT","LIKE","IS","IN","BETWEEN","THEN","ELSE","WHEN","END","AS","ON","BY","ORDER","GROUP","HAVING",
        "ASC","DESC","UNION","ALL","DISTINCT","TOP","LIMIT","JOIN","INNER","OUTER","CROSS","FULL","SET","VALUES","INTO","INSERT","UPDATE","DELETE",
        "EXISTS","ESCAPE","COLLATE","OFFSET","OVER","PARTITION","EXCEPT","INTERSECT","RETURN","IF","WHILE","DECLARE","PRINT","EXEC","EXECUTE","CASE","NOCASE" };
    static readonly HashSet<string> Hints = new(StringComparer.OrdinalIgnoreCase) { "NOLOCK", "INDEX", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "NOWAIT", "READUNCOMMITTED", "XLOCK", "FORCESEEK", "READCOMMITTED", "SERIALIZABLE", "REPEATABLEREAD" };
    static readonly Dictionary<string, string> Fn = new(StringComparer.OrdinalIgnoreCase) {
        ["ISNULL"] = "ifnull", ["LEN"] = "tsql_len", ["CHARINDEX"] = "tsql_charindex", ["LEFT"] = "tsql_left", ["RIGHT"] = "tsql_right",
        ["SUBSTRING"] = "substr", ["SCOPE_IDENTITY"] = "last_insert_rowid", ["IDENT_CURRENT"] = "tsql_identcurrent", ["NEWID"] = "tsql_newid", ["GETDATE"] = "tsql_getdate",
        ["SYSDATETIME"] = "tsql_getdate", ["CURRENT_TIMESTAMP"] = "tsql_getdate", ["DATALENGTH"] = "length", ["CEILING"] = "tsql_ceiling", ["FLOOR"] = "tsql_floor",
        ["ISNUMERIC"] = "tsql_isnumeric", ["REPLICATE"] = "tsql_replicate", ["SPACE"] = "tsql_space", ["STR"] = "tsql_str", ["POWER"] = "tsql_power", ["SQUARE"] = "tsql_square", ["OBJECT_ID"] = "tsql_object_id" };

    // Drop table hints and dbo./db.. prefixes; map the table-name forms SQLite does not know.
    public static List<Tok> Clean(List<Tok> t)
    {
        var r = new List<Tok>();
        for (int i = 0; i < t.Count; i++)
        {
            var x = t[i];
            if (x.Is("WITH") && i + 2 < t.Count && t[i + 1].Is("(") && Hints.Contains(t[i + 2].S)) { i = Skip(t, i + 1); continue; }
            if (x.Is("(") && i + 2 < t.Count && Hints.Contains(t[i + 1].S) && t[i + 1].K == K.Word && (t[i + 2].Is(")") || t[i + 2].Is(",")) && i > 0 && (t[i - 1].K is K.Word or K.QId) && !Reserved.Contains(t[i - 1].S)) { i = Skip(t, i); continue; }
            if ((x.K is K.Word or K.QId) && x.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 1 < t.Count && t[i + 1].Is(".")) { i++; continue; }
            if ((x.K is K.Word or K.QId) && i + 2 < t.Count && t[i + 1].Is(".") && (t[i + 2].Is(".") || (t[i + 2].S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 3 < t.Count && t[i + 3].Is(".")))) { i += t[i + 2].Is(".") ? 2 : 3; continue; }
            if (x.Is(".") && i + 1 < t.Count && t[i + 1].Is(".") && (i == 0 || !(t[i - 1].K is K.Word or K.QId))) { i++; continue; }
            if (x.Is("COLLATE") && i + 1 < t.Count) { r.Add(x); r.Add(new Tok(K.Word, "NOCASE")); i++; continue; }
            r.Add(x);
        }
        return r;
    }
    static int Skip(List<Tok> t, int open) { int d = 0; for (int i = open; i < t.Count; i++) { if (t[i].Is("(")) d++; else if (t[i].Is(")") && --d == 0) return i; } return t.Count - 1; }

    public class Ctx { public Func<string, string> Sys; public HashSet<string> Vars = new(); public bool NoCollate; }

    // Translate one T-SQL statement/expression (tokens) to SQLite text.
    public static string Tr(List<Tok> toks, Ctx c)
    {
        var t = Clean(toks); int i = 0;
        var r = Level(t, ref i, c, false);
        if (i < t.Count) throw new Exception("Incorrect syntax near ')'.");
        return r;
    }

    static string Level(List<Tok> t, ref int i, Ctx c, bool stopEnd)
    {
        var u = new List<string>(); var kind = new List<int>(); string limit = null; // kind: 0 operand, 1 arith op, 2 other
        while (i < t.Count && !t[i].Is(")") && !(stopEnd && t[i].Is("END")))
        {
            var x = t[i];
            if (x.Is("("))
            {
                i++; var inner = Level(t, ref i, c, false); i++;
                if (u.Count > 0 && kind[^1] == 0 && u[^1].EndsWith("\x01")) { u[^1] = u[^1].TrimEnd('\x01') + "(" + inner + ")"; continue; }
                u.Add("(" + inner + ")"); kind.Add(0); continue;
            }
            if (x.Is("CASE")) { i++; var inner = Level(t, ref i, c, true); i++; u.Add("CASE " + inner + " END"); kind.Add(0); continue; }
            if (x.Is("TOP") && u.Count > 0 && (u[^1].Equals("SELECT", StringComparison.OrdinalIgnoreCase) || u[^1].Equals("DISTINCT", StringComparison.OrdinalIgnoreCase)))
            {
                i++;
                if (t[i].Is("(")) { i++; limit = Level(t, ref i, c, false); i++; }
                else limit = Tr1(t[i++], c);
                if (i < t.Count && t[i].Is("PERCENT")) throw new Exception("TOP PERCENT is not supported by the stand-in");
                continue;
            }
            if (x.K == K.Word && i + 1 < t.Count && t[i + 1].Is("(") && !Reserved.Contains(x.S))
            {
                var fn = x.U; int close = Skip(t, i + 1); var args = Args(t, i + 2, close);
                string call = null;
                if (fn is "DATEADD" or "DATEDIFF" or "DATEPART" or "DATENAME" && args.Count > 0 && args[0].Count == 1)
                    call = "tsql_" + fn.ToLowerInvariant() + "('" + args[0][0].S.ToLowerInvariant() + "'" + string.Concat(args.Skip(1).Select(a => "," + Tr(a, c))) + ")";
                else if (fn is "YEAR" or "MONTH" or "DAY") call = "tsql_datepart('" + fn.ToLowerInvariant() + "'," + Tr(args[0], c) + ")";
                else if (fn == "CONVERT" && args.Count >= 2)
                    call = "tsql_convert('" + string.Join("", args[0].Select(a => a.S)).ToLowerInvariant() + "'," + Tr(args[1], c) + "," + (args.Count > 2 ? Tr(args[2], c) : "0") + ")";
                else if (fn == "CAST")
                {
                    int asi = args[0].FindLastIndex(a => a.Is("AS"));
                    call = "tsql_convert('" + string.Join("", args[0].Skip(asi + 1).Select(a => a.S)).ToLowerInvariant() + "'," + Tr(args[0].Take(asi).ToList(), c) + ",0)";
                }
                if (call != null) { u.Add(call); kind.Add(0); i = close + 1; continue; }
                u.Add((Fn.TryGetValue(fn, out var f) ? f : x.S) + "\x01"); kind.Add(0); i++; continue;
            }
            if (x.K == K.Word && x.S.Equals("$PARTITION", StringComparison.OrdinalIgnoreCase) && i + 3 < t.Count && t[i + 1].Is("."))
            {
                int close = Skip(t, i + 3); u.Add("tsql_partition('" + t[i + 2].S + "'," + Tr(t.GetRange(i + 4, close - i - 4), c) + ")"); kind.Add(0); i = close + 1; continue;
            }
            if (x.K == K.Word && (x.Is("GETDATE") || x.Is("CURRENT_TIMESTAMP"))) { u.Add("tsql_getdate()"); kind.Add(0); i++; continue; }
            if (x.K == K.Op && (x.S is "+" or "-" or "*" or "/" or "%")) { u.Add(x.S); kind.Add(1); i++; continue; }
            if (x.K == K.Op && x.S == "." && u.Count > 0 && kind[^1] == 0 && i + 1 < t.Count) { u[^1] += "." + Tr1(t[i + 1], c); i += 2; continue; }
            bool operand = x.K is K.Str or K.Num or K.Var or K.Sys or K.QId || (x.K == K.Word && !Reserved.Contains(x.S));
            if (x.K == K.Str && u.Count > 0 && u[^1].Equals("AS", StringComparison.OrdinalIgnoreCase)) { u.Add(x.ToString()); kind.Add(2); i++; continue; }
            u.Add(Tr1(x, c)); kind.Add(operand ? 0 : 2); i++;
        }
        for (int k = 0; k < u.Count; k++) u[k] = u[k].TrimEnd('\x01');
        // fold additive chains: + / - become tsql_add / tsql_sub (string concatenation, date arithmetic, numbers)
        var o = new StringBuilder();
        for (int k = 0; k < u.Count;)
        {
            if (kind[k] == 2 || kind[k] == 1 && !(u[k] == "-" || u[k] == "+")) { o.Append(u[k]).Append(' '); k++; continue; }
            int e = k; var terms = new List<string>(); var ops = new List<string>(); var cur = new StringBuilder(); bool expectOperand = true;
            while (e < u.Count && kind[e] != 2)
            {
                if (kind[e] == 0) { if (!expectOperand) break; cur.Append(u[e]).Append(' '); expectOperand = false; }
                else if (expectOperand) { if (u[e] is "+" or "-") cur.Append(u[e]); else break; }
                else if (u[e] is "+" or "-") { terms.Add(cur.ToString().Trim()); cur.Clear(); ops.Add(u[e]); expectOperand = true; }
                else { cur.Append(u[e]).Append(' '); expectOperand = true; }
                e++;
            }
            if (e == k) { o.Append(u[k]).Append(' '); k++; continue; }
            terms.Add(cur.ToString().Trim());
            string acc = terms[0];
            for (int j = 0; j < ops.Count; j++) acc = (ops[j] == "+" ? "tsql_add(" : "tsql_sub(") + acc + "," + terms[j + 1] + ")";
            o.Append(acc).Append(' '); k = e;
        }
        if (limit != null) o.Append("LIMIT ").Append(limit);
        return o.ToString().Trim();
    }

    static string Tr1(Tok x, Ctx c)
    {
        switch (x.K)
        {
            case K.Str: return new Tok(K.Str, NormDate(x.S)) + (c.NoCollate ? "" : " COLLATE NOCASE"); // string comparison is case-insensitive as on SQL Server
            case K.Var: c.Vars.Add(x.S.ToLowerInvariant()); return x.ToString();
            case K.Sys: return x.U == "IDENTITY" ? "last_insert_rowid()" : c.Sys(x.U);
            default: return x.ToString();
        }
    }

    public static List<List<Tok>> Args(List<Tok> t, int from, int to)
    {
        var r = new List<List<Tok>> { new() }; int d = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
            if (d == 0 && t[i].Is(",")) { r.Add(new()); continue; }
            r[^1].Add(t[i]);
        }
        if (r.Count == 1 && r[0].Count == 0) r.Clear();
        return r;
    }
}
