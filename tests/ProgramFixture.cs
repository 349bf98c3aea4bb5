using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;

// Starts the program once for all tests, as a user starts it (start.sh): the SQL Server stand-in on a
// fresh database, the Mono host and nginx, each on a free port, in a run folder of its own.
public sealed class ProgramFixture : IDisposable
{
    public static readonly string Root = FindRoot();
    readonly Process process;
    readonly StringBuilder output = new();
    public string RunDir { get; } = Path.Combine(Path.GetTempPath(), "smsweb-" + Guid.NewGuid().ToString("N")[..8]);
    public Uri BaseAddress { get; }
    public int SmtpPort { get; } = FreePort();

    public ProgramFixture()
    {
        int web = FreePort(), sql = FreePort(), fcgi = FreePort();
        BaseAddress = new Uri($"http://127.0.0.1:{web}/");
        var psi = new ProcessStartInfo("bash", Path.Combine(Root, "start.sh"))
        {
            RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false, WorkingDirectory = Root,
        };
        psi.Environment["WEB_PORT"] = web.ToString();
        psi.Environment["SQL_PORT"] = sql.ToString();
        psi.Environment["FCGI_PORT"] = fcgi.ToString();
        psi.Environment["SMTP_PORT"] = SmtpPort.ToString();
        psi.Environment["RUN_DIR"] = RunDir;
        var ready = new TaskCompletionSource();
        process = new Process { StartInfo = psi };
        process.OutputDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); if (e.Data?.StartsWith("ready:") == true) ready.TrySetResult(); };
        process.ErrorDataReceived += (_, e) => { lock (output) output.AppendLine(e.Data); };
        process.Exited += (_, _) => ready.TrySetException(new Exception("start.sh ended:\n" + Output));
        process.EnableRaisingEvents = true;
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        if (!ready.Task.Wait(TimeSpan.FromMinutes(5))) throw new TimeoutException("start.sh did not get ready:\n" + Output);
        ready.Task.GetAwaiter().GetResult();
    }

    public string Output { get { lock (output) return output.ToString(); } }

    // One value from the program's database (the stand-in's SQLite file): for what no page writes or shows.
    public long Sql(string sql)
    {
        using var c = new Microsoft.Data.Sqlite.SqliteConnection($"Data Source={Path.Combine(RunDir, "smsdb.db")};Pooling=False");
        c.Open();
        var cmd = c.CreateCommand();
        cmd.CommandText = sql;
        return Convert.ToInt64(cmd.ExecuteScalar() ?? 0L);
    }

    // A client with its own cookies (its own session), as one browser.
    public HttpClient NewClient() =>
        new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = BaseAddress, Timeout = TimeSpan.FromMinutes(2) };

    // A client signed in as the README's first account, through chklogin's houtailogin path (no picture code).
    public async Task<HttpClient> SignedInClient()
    {
        var client = NewClient();
        var body = await client.GetStringAsync("chklogin.aspx?action=houtailogin&account=admin&password=admin123&userid=10");
        Assert.Contains("Index.aspx", body);
        return client;
    }

    // A staff account of the operator's (manageradd.aspx) of the given usertype with only the given rights, signed in.
    public async Task<HttpClient> Staff(HttpClient admin, string account, string usertype, string rights)
    {
        async Task<string> Post(string url, params (string, string)[] form) =>
            await (await admin.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Item1, f.Item2))))).Content.ReadAsStringAsync();
        Assert.Contains("添加员工成功", await Post("manageradd.aspx?action=add", ("account", account), ("password", "s123456"), ("realname", "S"), ("usertype", usertype)));
        var id = System.Text.RegularExpressions.Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + account), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post("managerpower.aspx?action=edit&userid=" + id, ("menuid", rights)));
        var staff = NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={account}&password=s123456&userid={id}"));
        return staff;
    }

    // Asks again every half second, for at most a minute, until done: for what the gateway stand-in (it works once
    // a second), the SMTP stand-in or the site's config checker does in the background.
    public static async Task<T> Until<T>(Func<Task<T>> get, Func<T, bool> done)
    {
        var value = await get();
        for (var end = DateTime.Now.AddMinutes(1); !done(value) && DateTime.Now < end; value = await get()) await Task.Delay(500);
        return value;
    }

    public static Task Until(Func<bool> done) => Until(() => Task.FromResult(done()), d => d);

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string source = "") =>
        Path.GetDirectoryName(Path.GetDirectoryName(source))!;

    public void Dispose()
    {
        try { process.Kill(entireProcessTree: true); process.WaitForExit(10000); } catch { }
        try { Directory.Delete(RunDir, true); } catch { }
    }
}

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramFixture> { }
