// Stand-in for Microsoft SQL Server for this project.
// SQL Server can't run here; the program keeps talking to it through Mono's System.Data.SqlClient (TDS 7.4), and this
// server answers that protocol and runs the work in SQLite (Microsoft.Data.Sqlite), translating the T-SQL it is sent.
// Usage: dotnet sqlserver.dll --port N --db FILE --schema db/schema.sql --data db/data.sql
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

static class Program
{
    static int Main(string[] args)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        string A(string n) { int i = Array.IndexOf(args, n); return i >= 0 && i + 1 < args.Length ? args[i + 1] : null; }
        int port = int.Parse(A("--port") ?? "14330"); string db = Path.GetFullPath(A("--db") ?? "sms.db");
        if (!File.Exists(db))
        {
            var tmp = db + ".new"; File.Delete(tmp);
            var e = new Engine(tmp); int bad = 0; e.Begin();
            foreach (var f in new[] { A("--schema"), A("--data") })
                if (f != null)
                    foreach (var b in Regex.Split(File.ReadAllText(f), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        if (b.Trim().Length == 0) continue;
                        try { e.Batch(b); e.Out.Clear(); }
                        catch (Exception x) when (x is SqlErr or Microsoft.Data.Sqlite.SqliteException) { bad++; Console.Error.WriteLine(Path.GetFileName(f) + ": " + x.Message + "\n  in: " + b.Trim()[..Math.Min(300, b.Trim().Length)]); }
                    }
            e.Commit(); e.Sql("PRAGMA wal_checkpoint(TRUNCATE)"); e.Con.Close(); Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            foreach (var x in new[] { "-wal", "-shm" }) File.Delete(tmp + x);
            File.Move(tmp, db);
            if (bad > 0) Console.Error.WriteLine(bad + " statement(s) of the schema/data failed");
        }
        new Engine(db).Load();
        var l = new TcpListener(IPAddress.Loopback, port); l.Start();
        Console.WriteLine("listening 127.0.0.1:" + port); Console.Out.Flush();
        while (true)
        {
            var c = l.AcceptTcpClient();
            new Thread(() => { try { new Tds(c, db).Serve(); } catch (Exception x) when (x is IOException or SocketException or EndOfStreamException) { } catch (Exception x) { Console.Error.WriteLine(x); } finally { c.Close(); } }) { IsBackground = true }.Start();
        }
    }
}
