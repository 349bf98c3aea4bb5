using System.Net;
using System.Text.RegularExpressions;

// Platform settings: config.aspx, alarmConfig.aspx and its mail test smtpTest.aspx.
[Collection("program")]
public class SettingsTests(ProgramFixture program)
{
    // The form as the page shows it: every text/hidden input and textarea with its value.
    static async Task<Dictionary<string, string>> Form(HttpClient client, string page)
    {
        var html = await client.GetStringAsync(page);
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input type=\"(?:text|hidden|password)\" name=\"(\\w+)\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(html, "<textarea name=\"(\\w+)\"[^>]*>([^<]*)</textarea>"))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        return form;
    }

    static async Task<string> Post(HttpClient client, string page, Dictionary<string, string> form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();

    // The SMTP stand-in that start.sh runs: its port and the folder it stores each mail in.
    (string Port, string Dir) Smtp()
    {
        var m = Regex.Match(program.Output, @"smtp: 127\.0\.0\.1:(\d+) mail into (\S+)");
        Assert.True(m.Success, program.Output);
        return (m.Groups[1].Value, m.Groups[2].Value);
    }

    Dictionary<string, string> MailSettings(string port, string email) => new()
    {
        ["IsUse"] = "1", ["FormEmail"] = "ops@sms.example", ["FromName"] = "Ops", ["SmtpName"] = "ops@sms.example",
        ["SmtpPwd"] = "pw1", ["SmtpHost"] = "127.0.0.1", ["SmtpPort"] = port, ["UseSSL"] = "0", ["SendAsync"] = "0",
        ["mobile"] = "13800138000,13900139000", ["email"] = email,
    };

    int ConfigReloads()
    {
        var log = Path.Combine(program.RunDir, "clientsite", "App_Data", "logs", "info", DateTime.Now.ToString("yyyyMMdd") + ".log");
        return File.Exists(log) ? Regex.Matches(File.ReadAllText(log), "重新加载获取config").Count : 0;
    }

    [Fact]
    public async Task ConfigSavesTheSettingsAndTheCheckerReloadsThem()
    {
        using var client = await program.SignedInClient();
        var form = await Form(client, "config.aspx");
        int reloads = ConfigReloads();
        form["smslongs"] = "499";
        form["timesWhiteStartNum"] = "2";
        form["priorityKeyword"] = "kwA, kwB，kwC\r\nkwD";
        Assert.Contains("设置成功", await Post(client, "config.aspx?action=config", form));

        var saved = await Form(client, "config.aspx");
        Assert.Equal("499", saved["smslongs"]);
        Assert.Equal("kwA\r\nkwB\r\nkwC\r\nkwD", saved["priorityKeyword"].Replace("\r", "").Replace("\n", "\r\n"));
        // Application_Start's checker sees the notice and reloads Application["config"] (every ~10 s).
        await ProgramFixture.Until(() => ConfigReloads() != reloads);
        Assert.True(ConfigReloads() > reloads);
    }

    [Fact]
    public async Task ConfigRejectsOutOfRangeAndNonNumericValuesAndSavesNothing()
    {
        using var client = await program.SignedInClient();
        var form = await Form(client, "config.aspx");
        form["timesWhiteStartNum"] = "2";
        var cases = new (string Field, string Value, string Message)[]
        {
            ("timesWhiteStartNum", "1", "起始数至少大于等于2"), ("maxWhiteNum", "101", "不能大于100"),
            ("smslongs", "", "客户端发送字数不能为空"), ("smslongs", "12a", "客户端发送字数必须为数字"),
            ("mmsSizes", "x", "彩信大小必须为数字"),
        };
        foreach (var (field, value, message) in cases)
        {
            var bad = new Dictionary<string, string>(form) { [field] = value, ["sortfirstuser"] = "rejected" };
            Assert.Contains(message, await Post(client, "config.aspx?action=config", bad));
        }
        Assert.NotEqual("rejected", (await Form(client, "config.aspx"))["sortfirstuser"]);
    }

    [Fact]
    public async Task AlarmSettingsAreSavedAndShown()
    {
        using var client = await program.SignedInClient();
        var (port, _) = Smtp();
        var form = MailSettings(port, "a@x.example,b@y.example");
        form["action"] = "config";
        Assert.Contains("设置告警信息成功", await Post(client, "alarmConfig.aspx", form));

        var shown = await Form(client, "alarmConfig.aspx");
        foreach (var key in new[] { "IsUse", "SmtpHost", "SmtpPort", "mobile", "email" }) Assert.Equal(form[key], shown[key]);

        // A port that is not a number throws before anything is saved.
        Assert.DoesNotContain("成功", await Post(client, "alarmConfig.aspx", new(form) { ["SmtpPort"] = "25x", ["SmtpHost"] = "other" }));
        Assert.Equal("127.0.0.1", (await Form(client, "alarmConfig.aspx"))["SmtpHost"]);
    }

    [Fact]
    public async Task SmtpTestSendsAMailToTheServerTheSettingsName()
    {
        using var client = await program.SignedInClient();
        var (port, dir) = Smtp();
        var before = Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0;
        var form = MailSettings(port, "a@x.example,not-an-address,b@y.example");
        form["action"] = "send";
        var sent = await Post(client, "smtpTest.aspx", form);
        Assert.Contains("邮件发送完成", sent);
        Assert.DoesNotContain("邮件发送出错", sent);

        var mail = File.ReadAllText(Directory.GetFiles(dir, "*.eml").OrderBy(f => f).Last());
        Assert.Equal(before + 1, Directory.GetFiles(dir).Length);
        string Header(string name) => Regex.Match(mail, "^" + name + ": (.*?)\r?$", RegexOptions.Multiline).Groups[1].Value;
        Assert.Equal("a@x.example, b@y.example", Header("To"));
        Assert.Equal("\"Ops\" <ops@sms.example>", Header("From"));
        // The subject as an RFC 2047 encoded word, in Q or B encoding.
        var subject = Regex.Match(Header("Subject"), "^=\\?utf-8\\?([QB])\\?(.*)\\?=$", RegexOptions.IgnoreCase);
        Assert.Equal("测试邮件", subject.Groups[1].Value.ToUpper() == "B" ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(subject.Groups[2].Value))
            : Uri.UnescapeDataString(subject.Groups[2].Value.Replace('=', '%').Replace('_', ' ')));
    }

    [Fact]
    public async Task SmtpTestReportsNoAddressAndSendErrorsWithoutSending()
    {
        using var client = await program.SignedInClient();
        var (port, dir) = Smtp();
        var before = Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0;
        var form = MailSettings(port, "not-an-address");
        form["action"] = "send";
        Assert.Contains("没有email地址", await Post(client, "smtpTest.aspx", form));
        // A mail server that can't be reached: a port that nothing listens on.
        var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var closed = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
        listener.Stop();
        var body = await Post(client, "smtpTest.aspx", new Dictionary<string, string>(form) { ["SmtpPort"] = closed, ["email"] = "a@x.example" });
        Assert.Contains("邮件发送出错", body);
        Assert.DoesNotContain("邮件发送完成", body);
        Assert.Equal(before, Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0);
    }
}
