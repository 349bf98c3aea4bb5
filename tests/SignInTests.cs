using System.Net;
using System.Text.RegularExpressions;

// Sign in, the main frame and the menu: login/chklogin/logout, Index/left/Default, my account, registration.
[Collection("program")]
public class SignInTests(ProgramFixture program)
{
    static FormUrlEncodedContent Form(params (string Key, string Value)[] fields) =>
        new(fields.Select(f => new KeyValuePair<string, string>(f.Key, f.Value)));

    static async Task<string> Post(HttpClient client, string url, params (string, string)[] fields) =>
        await (await client.PostAsync(url, Form(fields))).Content.ReadAsStringAsync();

    [Fact]
    public async Task SignInGoesThroughTheLoginFormAndRefusesAWrongPictureCode()
    {
        using var client = program.NewClient();
        var login = await client.GetAsync("login.aspx");
        Assert.Equal("/logins.html", login.Headers.Location?.OriginalString);
        var form = await client.GetStringAsync("logins.html");
        Assert.Contains("action=\"chklogin.aspx?action=login\"", form);
        Assert.Contains("src=\"code.aspx\"", form);

        // No picture asked for yet: the code has expired; then a wrong one is refused, and no session is made.
        Assert.Contains("导致验证码失效", await Post(client, "chklogin.aspx?action=login", ("account", "admin"), ("password", "admin123"), ("code", "abcd")));
        await client.GetByteArrayAsync("code.aspx");
        Assert.Contains("验证码错误", await Post(client, "chklogin.aspx?action=login", ("account", "admin"), ("password", "admin123"), ("code", "0000")));
        Assert.Contains("登陆失效", await client.GetStringAsync("Index.aspx"));
    }

    [Fact]
    public async Task SignInRefusesAWrongPasswordOrUserAndSignOutEndsTheSession()
    {
        using var client = program.NewClient();
        Assert.Contains("用户名或密码错误", await client.GetStringAsync("chklogin.aspx?action=houtailogin&account=admin&password=nope&userid=10"));
        Assert.Contains("非法登陆", await client.GetStringAsync("chklogin.aspx?action=houtailogin&account=admin&password=admin123&userid=3"));
        Assert.Contains("请重新登录", await client.GetStringAsync("chklogin.aspx"));

        using var admin = await program.SignedInClient();
        var logout = await admin.GetAsync("logout.aspx");
        Assert.Equal("/login.aspx", logout.Headers.Location?.OriginalString);
        foreach (var page in new[] { "Index.aspx", "left.aspx", "Default.aspx", "myinfo.aspx" })
            Assert.Contains("login.aspx", await admin.GetStringAsync(page));
    }

    [Fact]
    public async Task TheMainFrameShowsTheMenuAndTheHomePane()
    {
        using var admin = await program.SignedInClient();
        var index = await admin.GetStringAsync("Index.aspx");
        Assert.Contains("<frame src=\"left.aspx\"", index);
        Assert.Contains("<frame src=\"Default.aspx\" name=\"mainFrame\"", index);
        var left = await admin.GetStringAsync("left.aspx");
        Assert.Contains("admin 系统管理员", left);
        // CopyID EE-0-0-E, and the account has ismms 0 and Isvms 1: SMS, MMS and voice are all on.
        Assert.Contains("<h4>SMS</h4>", left);
        Assert.Contains("<h4>MMS</h4>", left);
        Assert.Contains("<h4>Voice</h4>", left);
        Assert.Contains("href=\"myinfo.aspx\" target=\"mainFrame\"", left);
        Assert.Contains("最新公告", await admin.GetStringAsync("Default.aspx"));
        Assert.Contains("可用配额", await admin.GetStringAsync("Default_Blank.aspx"));
        Assert.Contains("<td>admin</td>", await admin.GetStringAsync("myinfo.aspx"));
    }

    [Fact]
    public async Task APasswordIsChangedUnderItsRulesAndThenSignsIn()
    {
        using var admin = await program.SignedInClient();
        const string add = "pass.aspx?action=add";
        Assert.Contains("旧密码不能为空", await Post(admin, add, ("oldpassword", ""), ("password", "newpass99"), ("password1", "newpass99")));
        Assert.Contains("旧密码和原密码不一致", await Post(admin, add, ("oldpassword", "bad"), ("password", "newpass99"), ("password1", "newpass99")));
        Assert.Contains("不能少于8个字符", await Post(admin, add, ("oldpassword", "admin123"), ("password", "short"), ("password1", "short")));
        Assert.Contains("必须和新密码一致", await Post(admin, add, ("oldpassword", "admin123"), ("password", "newpass99"), ("password1", "newpass98")));
        Assert.Contains("修改密码成功", await Post(admin, add, ("oldpassword", "admin123"), ("password", "newpass99"), ("password1", "newpass99")));
        using var client = program.NewClient();
        try
        {
            Assert.Contains("用户名或密码错误", await client.GetStringAsync("chklogin.aspx?action=houtailogin&account=admin&password=admin123&userid=10"));
            Assert.Contains("Index.aspx", await client.GetStringAsync("chklogin.aspx?action=houtailogin&account=admin&password=newpass99&userid=10"));
        }
        finally
        {
            Assert.Contains("修改密码成功", await Post(client, add, ("oldpassword", "newpass99"), ("password", "admin123"), ("password1", "admin123")));
        }
    }

    [Fact]
    public async Task TheRegistrationTemplateOpensSignUpWhichAsksForThePictureCode()
    {
        using var admin = await program.SignedInClient();
        var html = await admin.GetStringAsync("regmodel.aspx");
        var fields = Regex.Matches(html, "name=\"(\\w+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(Regex.Matches(html, "<select name=\"(\\w+)\">(?:<option value=\"(\\d*)\")?").Select(m => (m.Groups[1].Value, m.Groups[2].Value)))
            .Select(f => f.Item1 == "isopen" ? ("isopen", "1") : f.Item1 == "point" ? ("point", "50") : f).ToArray();
        Assert.Contains("编辑注册模板成功", await Post(admin, "regmodel.aspx?action=edit", fields));
        Assert.Contains("name=\"point\" value=\"50\"", await admin.GetStringAsync("regmodel.aspx"));

        // opening the sign-up page adds no announcement links (tbl_news_relation) for anyone
        Assert.Contains("添加公告成功", await Post(admin, "newsadd.aspx", ("action", "add"), ("title", "reg"), ("userid", "10"), ("issees", "0"), ("content", "c")));
        var relations = program.Sql("select count(*) from tbl_news_relation");
        using var visitor = program.NewClient();
        var reg = await visitor.GetStringAsync("reg.aspx");
        Assert.Equal(relations, program.Sql("select count(*) from tbl_news_relation"));
        Assert.Contains("action=\"reg.aspx?action=reg\"", reg);
        await visitor.GetByteArrayAsync("code.aspx");
        Assert.Contains("验证码错误", await Post(visitor, "reg.aspx?action=reg", ("account", "newuser1"), ("password", "newuser123"), ("mobile", "13900000001"), ("code", "0000")));
        // The licence check refuses here, so help.aspx shows its page instead of sending the visitor to login.
        var help = await visitor.GetStringAsync("help.aspx");
        Assert.Contains("<title>帮助</title>", help);
        Assert.DoesNotContain("window.location.href='login.aspx'", help);
    }

    [Fact]
    public async Task TheRegistrationCodeGoesOutBySmsToTheNumber()
    {
        using var admin = await program.SignedInClient();
        // the code goes out on an enabled SMS channel of type 1 (interfaceadd.aspx, then interface.aspx "use")
        var channel = "regcode" + DateTime.Now.Ticks % 100000;
        Assert.Contains("添加通道成功", await Post(admin, "interfaceadd.aspx", ("action", "add"), ("template", "1"), ("interfaceName", channel), ("ismms", "0"),
            ("interfacetype", "1"), ("manageuserid", "10"), ("payinfo", "1"), ("point", "1000"), ("priority", "3"), ("bc_URL", "http://127.0.0.1/sms"), ("bc_ACCOUNT", "a"), ("bc_PASSWORD", "p")));
        var id = Regex.Match(System.Text.Encoding.Latin1.GetString(await admin.GetByteArrayAsync("excelInterface.aspx")), "^(\\d+)," + channel + ",", RegexOptions.Multiline).Groups[1].Value;
        await admin.GetStringAsync("interface.aspx?action=use&interfaceid=" + id);
        var html = await admin.GetStringAsync("regmodel.aspx");
        var fields = Regex.Matches(html, "name=\"(\\w+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(Regex.Matches(html, "<select name=\"(\\w+)\">(?:<option value=\"(\\d*)\")?").Select(m => (m.Groups[1].Value, m.Groups[2].Value))).ToArray();
        Assert.Contains("编辑注册模板成功", await Post(admin, "regmodel.aspx?action=edit", fields.Select(f => f.Item1 switch
        {
            "isopen" => ("isopen", "1"), "usephone" => ("usephone", "1"), "regvalicode" => ("regvalicode", "rc"), "regmsg" => ("regmsg", "注册验证码{code}【平台】"), _ => f,
        }).ToArray()));
        try
        {
            var mobile = "1390" + (DateTime.Now.Ticks % 1000000).ToString("D6") + "1";
            await program.NewClient().GetStringAsync($"reg_api.aspx?action=reg_code&reg_mobile={mobile}&reg_valicode=rc");
            var sent = await ProgramFixture.Until(() => admin.GetStringAsync("statustask.aspx?mobile=" + mobile), s => s.Contains("DELIVRD"));
            Assert.Matches($"<td>{mobile}</td>.*?DELIVRD.*?</TR><tr><td[^>]*>注册验证码\\d{{6}}【平台】<", sent);
        }
        finally
        {
            await Post(admin, "regmodel.aspx?action=edit", fields);
        }
    }

    // A lost session answers a top-level alert, so its page names the site's charset (Web.config globalization).
    [Fact]
    public async Task ALostSessionAnswersInTheSiteCharset()
    {
        using var client = program.NewClient();
        var response = await client.GetAsync("session.aspx");
        Assert.Equal("utf-8", response.Content.Headers.ContentType?.CharSet);
        Assert.Contains("登陆失效", await response.Content.ReadAsStringAsync());
    }
}
