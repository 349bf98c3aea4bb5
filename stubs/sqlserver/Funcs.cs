// Stand-in for Microsoft SQL Server for this project: the T-SQL built-in functions, as SQLite functions.
using System.Globalization;
using Microsoft.Data.Sqlite;

static class Funcs
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static object N(object o) => o is DBNull ? null : o;
    static bool Num(object o, out double d)
    {
        d = 0;
        switch (o) { case long l: d = l; return true; case double x: d = x; return true; case string s: return double.TryParse(s.Trim(), NumberStyles.Float, Inv, out d) && s.Trim().Length > 0; }
        return false;
    }
    static object NumOut(double d, object a, object b) => (a is long || a is string sa && long.TryParse(sa.Trim(), out _)) && (b is long || b is string sb && long.TryParse(sb.Trim(), out _)) ? (object)(long)d : d;
    static string Str(object o) => o switch { null => null, double d => d.ToString(Inv), byte[] b => System.Text.Encoding.UTF8.GetString(b), _ => Convert.ToString(o, Inv) };
    static bool Dt(object o, out DateTime d) { d = default; return o is string s && TSql.TryDate(s, out d); }
    static string Fmt(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", Inv);

    static object Add(object a, object b, int sign)
    {
        a = N(a); b = N(b);
        if (a == null || b == null) return null;
        if (a is string && b is string && sign > 0) return (string)a + (string)b;
        if (Dt(a, out var d) && !(b is string) && Num(b, out var days)) return Fmt(d.AddDays(sign * days));
        if (Num(a, out var x) && Num(b, out var y)) return NumOut(x + sign * y, a, b);
        if (sign > 0) return Str(a) + Str(b);
        throw new SqlErr("Conversion failed when converting the varchar value to data type int.", 245);
    }

    static DateTime AddPart(string p, double n, DateTime d) => p switch
    {
        "year" or "yy" or "yyyy" => d.AddYears((int)n), "quarter" or "qq" or "q" => d.AddMonths(3 * (int)n), "month" or "mm" or "m" => d.AddMonths((int)n),
        "week" or "wk" or "ww" => d.AddDays(7 * (int)n), "hour" or "hh" => d.AddHours((int)n), "minute" or "mi" or "n" => d.AddMinutes((int)n),
        "second" or "ss" or "s" => d.AddSeconds((int)n), "millisecond" or "ms" => d.AddMilliseconds((int)n), _ => d.AddDays((int)n)
    };
    static long Diff(string p, DateTime a, DateTime b) => p switch
    {
        "year" or "yy" or "yyyy" => b.Year - a.Year, "quarter" or "qq" or "q" => (b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3),
        "month" or "mm" or "m" => (b.Year * 12 + b.Month) - (a.Year * 12 + a.Month),
        "week" or "wk" or "ww" => (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7),
        "hour" or "hh" => (long)(Math.Floor(b.Ticks / (double)TimeSpan.TicksPerHour) - Math.Floor(a.Ticks / (double)TimeSpan.TicksPerHour)),
        "minute" or "mi" or "n" => (long)(Math.Floor(b.Ticks / (double)TimeSpan.TicksPerMinute) - Math.Floor(a.Ticks / (double)TimeSpan.TicksPerMinute)),
        "second" or "ss" or "s" => (long)(Math.Floor(b.Ticks / (double)TimeSpan.TicksPerSecond) - Math.Floor(a.Ticks / (double)TimeSpan.TicksPerSecond)),
        "millisecond" or "ms" => (long)(b - a).TotalMilliseconds,
        _ => (b.Date - a.Date).Days
    };
    static long Part(string p, DateTime d) => p switch
    {
        "year" or "yy" or "yyyy" => d.Year, "quarter" or "qq" or "q" => (d.Month - 1) / 3 + 1, "month" or "mm" or "m" => d.Month,
        "dayofyear" or "dy" or "y" => d.DayOfYear, "weekday" or "dw" => (int)d.DayOfWeek + 1,
        "week" or "wk" or "ww" => (d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1,
        "hour" or "hh" => d.Hour, "minute" or "mi" or "n" => d.Minute, "second" or "ss" or "s" => d.Second, "millisecond" or "ms" => d.Millisecond,
        _ => d.Day
    };
    static DateTime D(object o) => o is string s && TSql.TryDate(s, out var d) ? d : Num(o, out var x) ? new DateTime(1900, 1, 1).AddDays(x) : throw new SqlErr("Conversion failed when converting date and/or time from character string.", 241);

    static object Convert1(string type, object x, long style)
    {
        x = N(x); if (x == null) return null;
        var t = SqlT.Parse(type);
        switch (t.Kind)
        {
            case 's':
                string s;
                if (style != 0 && Dt(x, out var d))
                    s = style switch { 120 or 20 => Fmt(d), 121 or 21 => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv), 23 => d.ToString("yyyy-MM-dd", Inv), 111 => d.ToString("yyyy/MM/dd", Inv),
                        112 => d.ToString("yyyyMMdd", Inv), 102 => d.ToString("yyyy.MM.dd", Inv), 108 or 8 => d.ToString("HH:mm:ss", Inv), 101 => d.ToString("MM/dd/yyyy", Inv),
                        103 => d.ToString("dd/MM/yyyy", Inv), 104 => d.ToString("dd.MM.yyyy", Inv), 126 => d.ToString("yyyy-MM-ddTHH:mm:ss.fff", Inv), _ => Fmt(d) };
                else s = Str(x);
                return t.Len > 0 && s.Length > t.Len && type.Contains('(') ? s[..t.Len] : s;
            case 't': return Dt(x, out var d2) ? Fmt(d2) : x is string sx && sx.Trim() == "" ? "1900-01-01 00:00:00" : x is string ? throw new SqlErr("Conversion failed when converting date and/or time from character string.", 241) : Fmt(D(x));
            default: return Engine.Coerce(x, t);
        }
    }

    static void F(SqliteConnection c, string name, Func<object[], object> f) => c.CreateFunction(name, (object[] a) => f(a.Select(N).ToArray()) ?? DBNull.Value, false);

    public static void Register(SqliteConnection c)
    {
        F(c, "tsql_add", a => Add(a[0], a[1], 1));
        F(c, "tsql_sub", a => Add(a[0], a[1], -1));
        F(c, "tsql_getdate", a => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF", Inv)); // keeps milliseconds, as SQL Server's datetime does
        F(c, "tsql_newid", a => Guid.NewGuid().ToString().ToUpperInvariant());
        F(c, "tsql_len", a => a[0] == null ? null : (long)Str(a[0]).TrimEnd(' ').Length);
        F(c, "tsql_charindex", a => a[0] == null || a[1] == null ? null : (long)(Str(a[1]).IndexOf(Str(a[0]), Math.Max(0, (int)(a.Length > 2 && a[2] != null ? Convert.ToInt64(a[2]) - 1 : 0)), StringComparison.OrdinalIgnoreCase) + 1));
        F(c, "tsql_left", a => a[0] == null || a[1] == null ? null : Str(a[0]) is var s && s.Length > Convert.ToInt32(a[1]) ? s[..Convert.ToInt32(a[1])] : Str(a[0]));
        F(c, "tsql_right", a => a[0] == null || a[1] == null ? null : Str(a[0]) is var s && s.Length > Convert.ToInt32(a[1]) ? s[^Convert.ToInt32(a[1])..] : Str(a[0]));
        F(c, "tsql_dateadd", a => a[1] == null || a[2] == null ? null : Fmt(AddPart((string)a[0], Convert.ToDouble(a[1], Inv), D(a[2]))));
        F(c, "tsql_datediff", a => a[1] == null || a[2] == null ? null : Diff((string)a[0], D(a[1]), D(a[2])));
        F(c, "tsql_datepart", a => a[1] == null ? null : Part((string)a[0], D(a[1])));
        F(c, "tsql_datename", a => a[1] == null ? null : (string)a[0] is "month" or "mm" or "m" ? D(a[1]).ToString("MMMM", Inv) : (string)a[0] is "weekday" or "dw" ? D(a[1]).DayOfWeek.ToString() : Part((string)a[0], D(a[1])).ToString());
        F(c, "tsql_convert", a => Convert1((string)a[0], a[1], a[2] == null ? 0 : Convert.ToInt64(a[2])));
        F(c, "tsql_partition", a =>
        {
            var p = Engine.Parts[(string)a[0]]; Num(a[1], out var x);
            return (long)(1 + p.B.Count(b => p.Right ? b <= x : b < x));
        });
        F(c, "tsql_ceiling", a => Num(a[0], out var x) ? Math.Ceiling(x) : null);
        F(c, "tsql_floor", a => Num(a[0], out var x) ? Math.Floor(x) : null);
        F(c, "tsql_isnumeric", a => Num(a[0], out _) ? 1L : 0L);
        F(c, "tsql_replicate", a => a[0] == null ? null : string.Concat(Enumerable.Repeat(Str(a[0]), (int)Convert.ToInt64(a[1]))));
        F(c, "tsql_space", a => new string(' ', (int)Convert.ToInt64(a[0])));
        F(c, "tsql_str", a => Num(a[0], out var x) ? Math.Round(x).ToString(Inv).PadLeft(10) : null);
        F(c, "tsql_power", a => Num(a[0], out var x) && Num(a[1], out var y) ? Math.Pow(x, y) : null);
        F(c, "tsql_square", a => Num(a[0], out var x) ? x * x : null);
        F(c, "tsql_object_id", a =>
        {
            var n = Str(a[0])?.Split('.').Last().Trim('[', ']');
            using var q = c.CreateCommand(); q.CommandText = "SELECT rowid FROM sqlite_master WHERE name=$n COLLATE NOCASE UNION ALL SELECT -rowid FROM sqlite_temp_master WHERE name=$n COLLATE NOCASE";
            q.Parameters.AddWithValue("$n", (object)n ?? DBNull.Value); return q.ExecuteScalar() ?? (Engine.Procs.ContainsKey(n ?? "") ? 1L : null);
        });
        F(c, "tsql_identcurrent", a => { using var q = c.CreateCommand(); q.CommandText = "SELECT seq FROM sqlite_sequence WHERE name=$n"; q.Parameters.AddWithValue("$n", a[0]); return q.ExecuteScalar(); });
    }
}
