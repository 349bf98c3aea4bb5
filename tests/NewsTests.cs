using System.Net;
using System.Text.RegularExpressions;

// News (announcements), tips, the guestbook and notices sent to users.
[Collection("program")]
public class NewsTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];

    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    static string Id(string list, string title) =>
        Regex.Match(list, "value='(\\d+)' />" + Regex.Escape(title) + "<").Groups[1].Value;

    async Task<string> AddCustomer(HttpClient admin, string account)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(await admin.GetStringAsync("useraddFast.aspx"), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        form["account"] = account; form["password"] = "pw" + account; form["realname"] = "R" + account; form["company"] = "C" + account; form["mobile"] = "13800000000";
        Assert.Contains("添加客户成功", await (await admin.PostAsync("useraddFast.aspx?action=add", new FormUrlEncodedContent(form))).Content.ReadAsStringAsync());
        return Regex.Match(await admin.GetStringAsync("user.aspx?account=" + account), "value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>" + account + "<").Groups[1].Value;
    }

    [Fact]
    public async Task NewsAreAddedListedPreviewedShownEditedAndDeleted()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("href=\"news.aspx\"", await admin.GetStringAsync("left.aspx"));
        string cust = "nw" + Run, one = "公告一" + Run, all = "公告全体" + Run;
        var custId = await AddCustomer(admin, cust);
        Assert.Contains("添加公告成功", await Post(admin, "newsadd.aspx", ("action", "add"), ("title", one), ("userid", custId + ",x,"), ("issees", "1"), ("content", "内容一")));
        Assert.Contains("添加公告成功", await Post(admin, "newsadd.aspx", ("action", "add"), ("title", all), ("userid", ""), ("issees", "0"), ("content", "内容全体")));

        var list = await admin.GetStringAsync("news.aspx?account=admin");
        Assert.Matches(Regex.Escape(one) + "</td><td>admin</td><td>强制查看</td>", list);
        Assert.Matches(Regex.Escape(all) + "</td><td>admin</td><td>普通公告</td>", list);
        string id1 = Id(list, one), idAll = Id(list, all);
        Assert.Contains("<td>C" + cust + "</td>", await admin.GetStringAsync("newspreview.aspx?action=show&newid=" + id1));
        Assert.Contains("<td>C" + cust + "</td>", await admin.GetStringAsync("newspreview.aspx?action=show&newid=" + idAll));

        Assert.Contains("href='newsshow.aspx?newid=" + id1 + "'", await admin.GetStringAsync("Default.aspx"));
        Assert.Contains("href='newsshow.aspx?newid=" + id1 + "'", await Post(admin, "Default.aspx", ("__EVENTTARGET", "")));  // a postback of the home page
        Assert.Contains("<p>内容一</p>", await admin.GetStringAsync("newsshow.aspx?newid=" + id1));
        Assert.Contains("编辑公告成功", await Post(admin, "newsshow.aspx", ("action", "edit"), ("newid", id1), ("title", one + "改"), ("content", "新内容")));
        var shown = await program.NewClient().GetStringAsync("show.aspx?newid=" + id1);
        Assert.Contains("<h4>" + one + "改</h4>", shown);
        Assert.Contains("<p>新内容</p>", shown);
        // Any account signed in reads it there; one without the news right (68) may not change it.
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", "ns" + Run), ("password", "m123456"), ("realname", "员工"), ("usertype", "1")));
        var staffId = Regex.Match(await admin.GetStringAsync("manager.aspx?account=ns" + Run), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account=ns{Run}&password=m123456&userid={staffId}"));
        Assert.Contains("<p>新内容</p>", await staff.GetStringAsync("newsshow.aspx?newid=" + id1));
        Assert.Contains("无访问权限", await Post(staff, "newsshow.aspx", ("action", "edit"), ("newid", id1), ("title", "x"), ("content", "y")));

        list = await admin.GetStringAsync("news.aspx?action=del&newid=" + id1);
        Assert.DoesNotContain(one, list);
        Assert.Contains(all, list);
        Assert.DoesNotContain(all, await admin.GetStringAsync("news.aspx?action=delcheck&newid=" + idAll + ",abc"));
        Assert.Contains("暂无客户", await admin.GetStringAsync("newspreview.aspx?action=show&newid=" + idAll));
    }

    [Fact]
    public async Task NewsEditIsForAccountsThatMayHaveSubAccounts()
    {
        var admin = await program.SignedInClient();
        string title = "待编辑" + Run, mgr = "nm" + Run;
        Assert.Contains("添加公告成功", await Post(admin, "newsadd.aspx", ("action", "add"), ("title", title), ("userid", "10"), ("issees", "0"), ("content", "c")));
        var id = Id(await admin.GetStringAsync("news.aspx"), title);
        // The administrator's issub is 0; staff that manageradd.aspx creates have issub 1.
        Assert.Contains("无访问权限", await admin.GetStringAsync("newsedit.aspx?newid=" + id));
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", mgr), ("password", "m123456"), ("realname", "员工"),
            ("usertype", "0"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000009")));
        var mgrId = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + mgr), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={mgr}&password=m123456&userid={mgrId}"));
        Assert.Contains("value=\"" + title + "\"", await staff.GetStringAsync("newsedit.aspx?newid=" + id));
        Assert.Contains("编辑公告成功", await Post(staff, "newsedit.aspx", ("action", "edit"), ("newid", id), ("title", title + "改"), ("content", "c2")));
        Assert.Contains("编辑公告失败", await Post(staff, "newsedit.aspx", ("action", "edit"), ("newid", "999999"), ("title", "x"), ("content", "y")));
        Assert.Contains(title + "改<", await admin.GetStringAsync("news.aspx"));
        Assert.Equal(HttpStatusCode.Redirect, (await staff.GetAsync("newsedit.aspx")).StatusCode);
    }

    [Fact]
    public async Task AddPagesTakeNothingWithABadType()
    {
        var admin = await program.SignedInClient();
        string title = "坏类型" + Run;
        Assert.DoesNotContain("成功", await Post(admin, "newsadd.aspx", ("action", "add"), ("title", title), ("issees", "x"), ("content", "c")));
        Assert.DoesNotContain("成功", await Post(admin, "newstipsadd.aspx", ("action", "add"), ("title", title), ("issees", ""), ("content", "c")));
        Assert.DoesNotContain(title, await admin.GetStringAsync("news.aspx"));
        Assert.DoesNotContain(title, await admin.GetStringAsync("newstips.aspx"));
    }

    [Fact]
    public async Task TipsAreAddedListedOnTheHomePaneEditedAndDeleted()
    {
        var admin = await program.SignedInClient();
        string a = "提醒甲" + Run, b = "提醒乙" + Run;
        Assert.Contains("添加公告成功", await Post(admin, "newstipsadd.aspx", ("action", "add"), ("title", a), ("issees", "1"), ("content", "甲内容")));
        Assert.Contains("添加公告成功", await Post(admin, "newstipsadd.aspx", ("action", "add"), ("title", b), ("issees", "0"), ("content", "乙内容")));
        var list = await admin.GetStringAsync("newstips.aspx?account=admin");
        Assert.Matches(Regex.Escape(a) + "</td><td>admin</td><td>强制查看</td>", list);
        string ida = Id(list, a), idb = Id(list, b);
        Assert.Contains("href=\"newstipsedit.aspx?newid=" + ida + "\"", await admin.GetStringAsync("Default.aspx"));

        Assert.Contains(">甲内容</textarea>", await admin.GetStringAsync("newstipsedit.aspx?newid=" + ida));
        Assert.Contains("编辑公告成功", await Post(admin, "newstipsedit.aspx", ("action", "edit"), ("newid", ida), ("title", a + "改"), ("content", "甲2")));
        list = await admin.GetStringAsync("newstips.aspx?action=del&newid=" + idb);
        Assert.Contains(a + "改<", list);
        Assert.DoesNotContain(b, list);
        Assert.DoesNotContain(a, await admin.GetStringAsync("newstips.aspx?action=delcheck&newid=" + ida));
    }

    [Fact]
    public async Task StaffDeleteOnlyTheirOwnTips()
    {
        var admin = await program.SignedInClient();
        string title = "提醒<丙>" + Run, mgr = "nt" + Run;
        Assert.Contains("添加公告成功", await Post(admin, "newstipsadd.aspx", ("action", "add"), ("title", title), ("issees", "0"), ("content", "c")));
        var id = Id(await admin.GetStringAsync("newstips.aspx"), WebUtility.HtmlEncode(title));
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", mgr), ("password", "m123456"), ("realname", "员工"),
            ("usertype", "0"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000008")));
        var mgrId = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + mgr), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        await Post(admin, $"managerpower.aspx?action=edit&userid={mgrId}", ("menuid", "68"));
        var staff = program.NewClient();
        await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={mgr}&password=m123456&userid={mgrId}");
        // The list shows staff no delete link for the administrator's tips, and the actions refuse them too.
        await staff.GetStringAsync("newstips.aspx?action=delcheck&newid=" + id);
        var list = await staff.GetStringAsync("newstips.aspx?action=del&newid=" + id);
        Assert.Contains(WebUtility.HtmlEncode(title), list);
        Assert.DoesNotContain($"delcs({id})", list);
    }

    [Fact]
    public async Task GuestbookTakesMessagesAndRepliesButNotEmptyOnes()
    {
        var admin = await program.SignedInClient();
        string m1 = "留言一" + Run, m2 = "留言<二>" + Run;
        await Post(admin, "guestbook.aspx", ("action", "add"), ("problem", m1));
        var list = await Post(admin, "guestbook.aspx", ("action", "add"), ("problem", m2));
        Assert.Contains("留言：" + WebUtility.HtmlEncode(m2), list);
        var id = Regex.Match(list, "action=del&id=(\\d+)'>删除</a><br>留言：" + m1).Groups[1].Value;
        Assert.Contains("留言/建议/意见不能为空", await Post(admin, "guestbook.aspx", ("action", "add"), ("problem", "")));
        Assert.Contains("回复不能为空", await Post(admin, "guestbook.aspx", ("action", "edit"), ("id", id), ("answer", "")));
        Assert.Contains("留言：" + m1 + "<br><font color='#ff6600'>回复：已处理" + Run, await Post(admin, "guestbook.aspx", ("action", "edit"), ("id", id), ("answer", "已处理" + Run)));
        Assert.DoesNotContain(m1, await admin.GetStringAsync("guestbook.aspx?action=del&id=" + id));
    }

    [Fact]
    public async Task NoticesGoOutOnAChannelAndAnEmptyNumberListIsAnError()
    {
        var admin = await program.SignedInClient();
        string name = "notice" + Run;
        Assert.Contains("添加通道成功", await Post(admin, "interfaceadd.aspx", ("action", "add"), ("template", "1"), ("interfaceName", name), ("ismms", "0"),
            ("interfacetype", "1"), ("manageuserid", "10"), ("payinfo", "1"), ("point", "1000"), ("priority", "3"), ("bc_URL", "http://127.0.0.1/sms")));
        var id = Regex.Match(System.Text.Encoding.Latin1.GetString(await admin.GetByteArrayAsync("excelInterface.aspx")), "^(\\d+)," + name + ",", RegexOptions.Multiline).Groups[1].Value;
        Assert.DoesNotContain("value=\"" + id + "\"", await admin.GetStringAsync("userNoticeSend.aspx"));
        await admin.GetStringAsync("interface.aspx?action=use&interfaceid=" + id);
        Assert.Contains("<option value=\"" + id + "\" >" + name + "<", await admin.GetStringAsync("userNoticeSend.aspx"));
        Assert.Contains("发送成功", await Post(admin, "userNoticeSend.aspx", ("action", "send"), ("interfaceid", id), ("mobile", "13800000001\r\n13800000002"), ("msgcontent", "通知内容" + Run)));
        // The task waits in curtask.aspx until the gateway has sent it; then statustask.aspx shows it.
        Assert.Contains("通知内容" + Run, await admin.GetStringAsync("curtask.aspx") + await admin.GetStringAsync("statustask.aspx"));
        Assert.Contains("程序异常", await Post(admin, "userNoticeSend.aspx", ("action", "send"), ("interfaceid", id), ("mobile", ""), ("msgcontent", "x")));
    }
}
