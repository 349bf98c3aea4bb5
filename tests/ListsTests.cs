using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// Black lists, white lists and keywords.
[Collection("program")]
public class ListsTests(ProgramFixture program)
{
    static readonly Random Rnd = new();
    static string Mobile(string prefix = "139") => prefix + Rnd.Next(10000000, 99999999);

    static async Task<string> Post(HttpClient client, string url, params (string Key, string Value)[] form) =>
        await (await client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))))).Content.ReadAsStringAsync();

    // Posts a text file through the page's server form as a browser does: its view state, its fields and the input file1.
    static async Task<HttpResponseMessage> Upload(HttpClient client, string page, string action, string fileName, string text, params (string Key, string Value)[] fields)
    {
        var html = await client.GetStringAsync(page);
        var content = new MultipartFormDataContent { { new StringContent(Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value), "__VIEWSTATE" } };
        foreach (var (k, v) in fields) content.Add(new StringContent(v), k);
        content.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(text)), "file1", fileName);
        return await client.PostAsync(action, content);
    }

    // The first customer that a "choose a customer" select offers: (userid, account).
    static async Task<(string Id, string Account)> Offered(HttpClient client, string page)
    {
        var m = Regex.Match(await client.GetStringAsync(page), "<option value=\"(\\d+)\">([^<]+)</option>");
        Assert.True(m.Success);
        return (m.Groups[1].Value, m.Groups[2].Value);
    }

    [Fact]
    public async Task BlackListsOfThePlatformAndOfCustomersAreSavedImportedEditedAndDeleted()
    {
        using var admin = await program.SignedInClient();
        string a = Mobile(), b = Mobile(), c = Mobile();
        await Post(admin, "black.aspx?action=add", ("edituserid", "10"), ("mobile", $"{a}\r\n{b}\r\nabc\r\n{a}"));
        Assert.Contains($">{a},{b}</textarea>", await admin.GetStringAsync("black.aspx"));
        Assert.Contains("导入黑名单成功", await (await Upload(admin, "importblank.aspx", "importblank.aspx?action=upload", "b.txt", $"{c}\r\n{b}\r\n")).Content.ReadAsStringAsync());
        Assert.Contains($">{a},{b},{c}</textarea>", await admin.GetStringAsync("black.aspx"));
        // A file with line-feed line ends; a number within a longer one already listed is a number of its own.
        string d = Mobile();
        Assert.Contains("导入黑名单成功", await (await Upload(admin, "importblank.aspx", "importblank.aspx?action=upload", "b.txt", $"{d}\n{d[..7]}\n")).Content.ReadAsStringAsync());
        Assert.Contains($">{a},{b},{c},{d},{d[..7]}</textarea>", await admin.GetStringAsync("black.aspx"));

        var (userid, account) = await Offered(admin, "blackuseradd.aspx?action=adblackuser");
        Assert.Contains("添加黑名单成功", await Post(admin, "blackuseradd.aspx?action=add", ("suisuse", userid), ("mobile", $"{a}\r\n1380000\r\nxyz")));
        var list = await admin.GetStringAsync("blackuser.aspx?account=" + Uri.EscapeDataString(account));
        Assert.Matches($"title='{a},1380000'>.*?<td[^>]*>2</td>", list);
        var id = Regex.Match(list, "blackuseredit.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("编辑黑名单成功", await Post(admin, $"blackuseredit.aspx?action=edit&id={id}", ("mobile", $"{c}\r\n{c}")));
        Assert.Contains($"title='{c}'", await admin.GetStringAsync("blackuser.aspx?account=" + Uri.EscapeDataString(account)));
        Assert.Contains("暂无黑名单", await admin.GetStringAsync($"blackuser.aspx?action=del&ids={id}&account={Uri.EscapeDataString(account)}"));
        // A staff account without the black-list right (6017) may not add one.
        string st = "bn" + Rnd.Next(100000);
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "S"), ("usertype", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.Contains("无访问权限", await Post(staff, "blackuseradd.aspx?action=add", ("suisuse", userid), ("mobile", b)));
    }

    [Fact]
    public async Task NumbersOnABlackListAreRefusedWhenSending()
    {
        using var admin = await program.SignedInClient();
        // a customer whose sends are checked against the black lists (useBlack 1): its own and the platform's (admin's, the one black.aspx edits)
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(await admin.GetStringAsync("useraddFast.aspx"), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        var account = "blk" + Rnd.Next(100000);
        foreach (var (k, v) in new[] { ("account", account), ("password", "t123456"), ("realname", "黑名单"), ("company", "黑名单公司"), ("payinfo", "1"), ("isaudit", "0"), ("mobile", Mobile()), ("useBlack", "1") }) form[k] = v;
        Assert.Contains("添加客户成功", await Post(admin, "useraddFast.aspx?action=add", form.Select(f => (f.Key, f.Value)).ToArray()));
        var userid = Regex.Match(await admin.GetStringAsync("user.aspx"), $"value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>{account}<").Groups[1].Value;
        string own = Mobile(), large = Mobile(), other = Mobile()[..10] + "1";
        await Post(admin, "black.aspx?action=add", ("edituserid", "10"), ("mobile", own));
        await Post(admin, "largeBlack.aspx", ("action", "add"), ("phone", large));
        var sent = await Post(program.NewClient(), "smsapis.aspx", ("action", "send"), ("userid", userid), ("account", account), ("password", "t123456"),
            ("mobile", $"{own},{large},{other}"), ("content", "黑名单测试【测试】"), ("sendTime", ""));
        var task = Regex.Match(sent, "<taskID>(\\d+)</taskID>").Groups[1].Value;
        var status = await ProgramFixture.Until(async () => await (await admin.GetAsync($"status.aspx?taskid={task}")).Content.ReadAsStringAsync(), s => s.Contains("发送成功"));
        Assert.Matches($"{other}</td>.*?发送成功", status);
        Assert.DoesNotContain(own, status);
        Assert.DoesNotContain(large, status);
        Assert.Contains("name='BlackNum_1' value='2'", await admin.GetStringAsync($"parenttaskEdit.aspx?taskid={task}"));
        Assert.Contains($">{own}\r\n{large}</textarea>", await admin.GetStringAsync($"getMobiles.aspx?action=black&getType=log&taskid={task}"));
    }

    [Fact]
    public async Task NumberSegmentFileAndLargeBlackListsAreKept()
    {
        using var admin = await program.SignedInClient();
        string a = Mobile("135"), b = Mobile("135");
        await Post(admin, "blackphones.aspx?action=addblacks", ("blackphonees", a));
        await Post(admin, "blackphones.aspx?action=addblacks", ("blackphonees", b));
        Assert.Contains($"value='{a}'", await admin.GetStringAsync("blackphones.aspx?mobiles=" + a));
        var left = await admin.GetStringAsync($"blackphones.aspx?action=delcheck&ids={a}&mobiles=135");
        Assert.DoesNotContain($"value='{a}'", left);
        Assert.Contains($"value='{b}'", left);

        Assert.Contains("设置屏蔽号段成功", await Post(admin, "blackSeg.aspx?action=config", ("mobile", "170\r\n171")));
        Assert.Contains(">170\r\n171</textarea>", await admin.GetStringAsync("blackSeg.aspx"));

        var name = "bl" + Rnd.Next(100000) + ".txt";
        Assert.Equal(HttpStatusCode.Found, (await Upload(admin, "blackFile.aspx", "blackFile.aspx", name, a + "\r\n", ("action", "add"))).StatusCode);
        var files = await admin.GetStringAsync("blackFile.aspx");
        Assert.Contains($"delblack(\"{name}\")", files);
        Assert.Equal(a + "\r\n", await admin.GetStringAsync(Regex.Match(files, "href='([^']*black/black/" + name + ")'").Groups[1].Value));
        await admin.GetAsync("blackFile.aspx?action=del&FileName=" + name);
        Assert.DoesNotContain(name, await admin.GetStringAsync("blackFile.aspx"));

        string l1 = Mobile("131"), l2 = Mobile("131");
        await Upload(admin, "largeBlack.aspx", "largeBlack.aspx", "large.txt", $"{l1},{l2}\n{l1}\nbad\n", ("action", "import"));
        Assert.Contains($"delblack(\"{l2}\")", await admin.GetStringAsync("largeBlack.aspx?phone=" + l2));
        Assert.Contains("该号码已经存在", await Post(admin, "largeBlack.aspx", ("action", "add"), ("phone", l1)));
        await admin.GetAsync("largeBlack.aspx?action=del&phone=" + l2);
        Assert.Contains("暂无数据", await admin.GetStringAsync("largeBlack.aspx?phone=" + l2));
        using var staff = await program.Staff(admin, "ls" + Rnd.Next(100000, 999999), "0", "62,622");
        Assert.Contains("无访问权限", await Post(staff, "largeBlack.aspx?action=handcleans"));
        Assert.Contains($"delblack(\"{l1}\")", await admin.GetStringAsync("largeBlack.aspx?phone=" + l1));
    }

    [Fact]
    public async Task WhiteListsAndWhiteListedContentAreKept()
    {
        using var admin = await program.SignedInClient();
        string a = Mobile("137"), b = Mobile("137"), c = Mobile("137");
        var (userid, account) = await Offered(admin, "whiteadd.aspx?action=adwhite");
        Assert.Contains("添加白名单成功", await Post(admin, "whiteadd.aspx?action=add", ("suisuse", userid), ("mobile", $"{a}\r\nbad\r\n{a}")));
        var id = Regex.Match(await admin.GetStringAsync("white.aspx?account=" + Uri.EscapeDataString(account)), $"title='{a}'>.*?whiteedit.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("编辑白名单成功", await Post(admin, $"whiteedit.aspx?action=edit&id={id}", ("mobile", $"{a}\r\n{b}")));
        Assert.Contains("导入白名单成功", await (await Upload(admin, "importwhite.aspx?id=" + id, $"importwhite.aspx?action=upload&id={id}", "w.txt", $"{c}\r\n{b}\r\n{a[..7]}\r\n")).Content.ReadAsStringAsync());
        Assert.Contains($"title='{a},{b},{c},{a[..7]}'", await admin.GetStringAsync("white.aspx?account=" + Uri.EscapeDataString(account)));
        Assert.Contains("白名单找回成功", await Post(admin, "blackuserreback.aspx?action=rebacks", ("starttime", ""), ("endtime", ""), ("tasknum", "50")));

        var text = "验证码是" + Rnd.Next(100000);
        Assert.Contains("添加免审报备客户成功", await Post(admin, "whiteContentadd.aspx?action=add", ("account", "admin"), ("mobile", text),
            ("forceInterfaceYD", "-1"), ("forceInterfaceLT", "-1"), ("forceInterfaceDX", "-1")));
        var cid = Regex.Match(await admin.GetStringAsync("whiteContent.aspx?account=admin"), $"value='(\\d+)' />admin</div></td><td>[^<]*</td><td[^>]*>{text}").Groups[1].Value;
        Assert.Contains("编辑免审报备内容成功", await Post(admin, $"whiteContentedit.aspx?id={cid}", ("action", "edit"), ("mobile", text + "#动态密码"),
            ("forceInterfaceYD", "-1"), ("forceInterfaceLT", "-1"), ("forceInterfaceDX", "-1")));
        Assert.Contains(text + "#动态密码......", await admin.GetStringAsync("whiteContent.aspx?account=admin"));
        Assert.DoesNotContain(text, await admin.GetStringAsync($"whiteContent.aspx?action=del&ids={cid}&account=admin"));

        string l = Mobile("132");
        Assert.Contains("添加成功", await Post(admin, "largeWhite.aspx", ("action", "add"), ("phone", l)));
        // Clearing the list takes the list's delete right, not only the page's.
        using var staff = await program.Staff(admin, "ls" + Rnd.Next(100000, 999999), "0", "10103");
        Assert.Contains("无访问权限", await Post(staff, "largeWhite.aspx?action=handcleans"));
        Assert.Contains($"delblack(\"{l}\")", await admin.GetStringAsync("largeWhite.aspx?phone=" + l));
        await admin.GetAsync("largeWhite.aspx?action=del&phone=" + l);
        Assert.Contains("暂无数据", await admin.GetStringAsync("largeWhite.aspx?phone=" + l));
    }

    [Fact]
    public async Task ForbiddenWordsAreKeptCheckedAndRefusedWhenSending()
    {
        using var admin = await program.SignedInClient();
        var word = "禁词" + Rnd.Next(100000);
        var list = await admin.GetStringAsync("keyword.aspx");
        var id = Regex.Match(list, "isclearkeyw\\((\\d+),-1\\)").Groups[1].Value;
        Assert.Contains("屏蔽词编辑成功", await Post(admin, "keywordedit.aspx?action=add", ("keywordid", id), ("InterfaceID", "-1"), ("keyword", $"{word}\r\n赌博，{word}"), ("keywordz", "")));
        Assert.Contains($"<td>{word},赌博</td>", await admin.GetStringAsync("keyword.aspx"));
        Assert.Contains($">{word},赌博</textarea>", await admin.GetStringAsync("keywordview.aspx?keywordid=" + id));

        // The site reloads the words when it sees the change notice (every 10 seconds or so).
        var check = await ProgramFixture.Until(() => Post(admin, "checkkeyword.aspx", ("content", $"今天{word}了吗")), c => c.Contains("包含屏蔽字符"));
        Assert.Equal("包含屏蔽字符：" + word, check);
        Assert.Equal("没有包含屏蔽词", await Post(admin, "checkkeyword.aspx", ("content", "明天开会")));
        // An edit made in the same second as a reload is still taken at a later one.
        var log = Path.Combine(program.RunDir, "clientsite", "App_Data", "logs", "info", DateTime.Now.ToString("yyyyMMdd") + ".log");
        int Reloads() => Regex.Matches(File.ReadAllText(log), "重新加载获取keyword").Count;
        for (var seen = Reloads(); Reloads() == seen;) await Post(admin, "keywordedit.aspx?action=add", ("keywordid", id), ("InterfaceID", "-1"), ("keyword", "前词"), ("keywordz", ""));
        await Post(admin, "keywordedit.aspx?action=add", ("keywordid", id), ("InterfaceID", "-1"), ("keyword", word), ("keywordz", ""));
        Assert.Equal("包含屏蔽字符：" + word, await ProgramFixture.Until(() => Post(admin, "checkkeyword.aspx", ("content", $"今天{word}了吗")), c => c.Contains(word)));
        Assert.Equal("包含屏蔽词：" + word, await Post(admin, "submitsms.aspx", ("mobile", Mobile()), ("msgcontent", $"通知{word}"), ("taskName", "kw"), ("telephonenumber", "0")));

        var sort = Regex.Match(await admin.GetStringAsync("keywordForSort.aspx"), "isclearkeyw\\((\\d+),-1\\)").Groups[1].Value;
        Assert.Contains("屏蔽词编辑成功", await Post(admin, "keywordForSortedit.aspx?action=add", ("keywordid", sort), ("InterfaceID", "-1"), ("keyword", "分包一\r\n分包二"), ("keywordz", "")));
        Assert.Contains("<td>分包一,分包二</td>", await admin.GetStringAsync("keywordForSort.aspx"));
        Assert.Contains("屏蔽词清除成功", await admin.GetStringAsync($"keywordForSort.aspx?action=clear&keywordid={sort}&InterfaceID=-1"));
        Assert.DoesNotContain("分包一", await admin.GetStringAsync("keywordForSort.aspx"));

        var blackword = await admin.GetStringAsync("blackword.aspx");
        var bid = Regex.Match(blackword, "name=\"id\" value=\"(\\d+)\"").Groups[1].Value;
        await Post(admin, "blackword.aspx?action=add", ("edituserid", "10"), ("id", bid), ("isalls", "1"), ("blackkeyword", "TD\r\n退订"));
        Assert.Contains(">TD,退订</textarea>", await admin.GetStringAsync("blackword.aspx"));
    }

    [Fact]
    public async Task BadNumbersDuplicatesAndMissingChoicesAreRefused()
    {
        using var admin = await program.SignedInClient();
        await Post(admin, "blackphones.aspx?action=addblacks", ("blackphonees", "12345"));
        Assert.DoesNotContain("value='12345'", await admin.GetStringAsync("blackphones.aspx?mobiles=12345"));
        Assert.Contains("添加失败，号码错误", await Post(admin, "largeWhite.aspx", ("action", "add"), ("phone", "12345")));
        var (userid, _) = await Offered(admin, "blackuseradd.aspx?action=adblackuser");
        Assert.Contains("添加黑名单正确号码为空", await Post(admin, "blackuseradd.aspx?action=add", ("suisuse", userid), ("mobile", "abc")));
        Assert.Contains("请选择需要添加的用户", await Post(admin, "whiteadd.aspx?action=add", ("mobile", Mobile())));
        Assert.Contains("该客户账号不存在", await Post(admin, "whiteContentadd.aspx?action=add", ("account", "nobody" + Rnd.Next(1000)), ("mobile", "x")));
        Assert.Contains("请输入需要添加的客户账号", await Post(admin, "whiteContentadd.aspx?action=add", ("account", ""), ("mobile", "x")));
    }

    [Fact]
    public async Task OnlyTxtFilesAreImportedAndBrokenImportsAreReported()
    {
        using var admin = await program.SignedInClient();
        Assert.Contains("只允许上传txt类型的文件", await (await Upload(admin, "blackFile.aspx", "blackFile.aspx", "b.csv", "13900000000", ("action", "add"))).Content.ReadAsStringAsync());
        Assert.Contains("只允许上传txt类型的文件", await (await Upload(admin, "largeBlack.aspx", "largeBlack.aspx", "b.csv", "13900000000", ("action", "import"))).Content.ReadAsStringAsync());
        Assert.Contains("程序异常", await (await Upload(admin, "importkeyword.aspx", "importkeyword.aspx?action=upload", "k.txt", "")).Content.ReadAsStringAsync());
        Assert.Contains("数据丢失导致屏蔽词清除失败", await admin.GetStringAsync("keyword.aspx?action=clear"));
    }

    [Fact]
    public async Task PlatformWhiteListAndForbiddenWordsAreSaved()
    {
        using var admin = await program.SignedInClient();
        string m1 = Mobile(), m2 = Mobile(), word = "平台词" + Rnd.Next(100000);
        await Post(admin, "whitebak.aspx?action=add", ("mobile", m1 + "," + m2 + ",12"));
        Assert.Contains(">" + m1 + "," + m2 + "</textarea>", await admin.GetStringAsync("whitebak.aspx"));
        await Post(admin, "keyword.aspx?action=add", ("keyword", word + "\r\n赌球"), ("keywordz", ""));
        Assert.Contains(">" + word + ",赌球</textarea>", await admin.GetStringAsync("keywordview.aspx?keywordid=0"));
        Assert.Contains("导入屏蔽词成功", await (await Upload(admin, "importkeyword.aspx", "importkeyword.aspx?action=upload", "k.txt", "导入" + word + "\r\n")).Content.ReadAsStringAsync());
        Assert.Contains(">" + word + ",赌球,导入" + word + "</textarea>", await admin.GetStringAsync("keywordview.aspx?keywordid=0"));
    }

    [Fact]
    public async Task NumbersOnTheNumbersAndTheCustomersBlackListsAreNotSent()
    {
        using var admin = await program.SignedInClient();
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(await admin.GetStringAsync("useraddFast.aspx"), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        var account = "blu" + Rnd.Next(100000);
        foreach (var (k, v) in new[] { ("account", account), ("password", "t123456"), ("realname", "黑名单"), ("company", "黑名单公司"), ("payinfo", "1"), ("isaudit", "0"), ("mobile", Mobile()), ("useBlack", "1") }) form[k] = v;
        Assert.Contains("添加客户成功", await Post(admin, "useraddFast.aspx?action=add", form.Select(f => (f.Key, f.Value)).ToArray()));
        var userid = Regex.Match(await admin.GetStringAsync("user.aspx"), $"value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>{account}<").Groups[1].Value;
        string phone = Mobile(), own = Mobile(), other = Mobile()[..10] + "1";
        await Post(admin, "blackphones.aspx?action=addblacks", ("blackphonees", phone));
        Assert.Contains("添加黑名单成功", await Post(admin, "blackuseradd.aspx?action=add", ("suisuse", userid), ("mobile", own)));
        var sent = await Post(program.NewClient(), "smsapis.aspx", ("action", "send"), ("userid", userid), ("account", account), ("password", "t123456"),
            ("mobile", $"{phone},{own},{other}"), ("content", "黑名单测试【测试】"), ("sendTime", ""));
        var task = Regex.Match(sent, "<taskID>(\\d+)</taskID>").Groups[1].Value;
        var status = await ProgramFixture.Until(() => admin.GetStringAsync($"status.aspx?taskid={task}"), s => s.Contains("发送成功"));
        Assert.Matches($"{other}</td>.*?发送成功", status);
        Assert.DoesNotContain(phone, status);
        Assert.DoesNotContain(own, status);
    }

    [Fact]
    public async Task WhiteListShowsTheCustomersCompanyEncoded()
    {
        using var admin = await program.SignedInClient();
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(await admin.GetStringAsync("useraddFast.aspx"), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        string account = "wht" + Rnd.Next(100000), company = "白<名>" + account;
        foreach (var (k, v) in new[] { ("account", account), ("password", "t123456"), ("realname", "白名单"), ("company", company), ("mobile", Mobile()) }) form[k] = v;
        Assert.Contains("添加客户成功", await Post(admin, "useraddFast.aspx?action=add", form.Select(f => (f.Key, f.Value)).ToArray()));
        var userid = Regex.Match(await admin.GetStringAsync("user.aspx?account=" + account), $"value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>{account}<").Groups[1].Value;
        Assert.Contains("添加白名单成功", await Post(admin, "whiteadd.aspx?action=add", ("suisuse", userid), ("mobile", Mobile("137"))));
        Assert.Contains("<td>" + WebUtility.HtmlEncode(company) + "</td>", await admin.GetStringAsync("white.aspx?account=" + account));
    }
}
