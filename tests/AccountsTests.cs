using System.Net;
using System.Text.RegularExpressions;

// Accounts: customers, sub-users, agents, managers and their rights.
[Collection("program")]
public class AccountsTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];

    // The first form of a page as a browser would send it: inputs with their values, checked boxes, selected options.
    static async Task<List<KeyValuePair<string, string>>> Form(HttpClient client, string page)
    {
        var html = await client.GetStringAsync(page);
        var form = new List<KeyValuePair<string, string>>();
        html = html[html.IndexOf("<form", StringComparison.Ordinal)..];
        foreach (Match m in Regex.Matches(html, "<input type=\"(text|hidden|checkbox|radio)\" name=\"(\\w+)\" value=\"([^\"]*)\"([^>]*)>"))
            if (m.Groups[1].Value is "text" or "hidden" || m.Groups[4].Value.Contains("checked"))
                form.Add(new(m.Groups[2].Value, WebUtility.HtmlDecode(m.Groups[3].Value)));
        foreach (Match m in Regex.Matches(html, "<select name=\"(\\w+)\">(.*?)</select>", RegexOptions.Singleline))
        {
            var opt = Regex.Match(m.Groups[2].Value, "value=\"([^\"]*)\" selected") is { Success: true } s ? s
                : Regex.Match(m.Groups[2].Value, "value=\"([^\"]*)\"");
            form.Add(new(m.Groups[1].Value, opt.Groups[1].Value));
        }
        return form;
    }

    static async Task<string> Submit(HttpClient client, string page, string action, params (string Key, string Value)[] set)
    {
        var form = (await Form(client, page)).Where(f => !set.Any(s => s.Key == f.Key)).ToList();
        form.AddRange(set.Select(s => new KeyValuePair<string, string>(s.Key, s.Value)));
        return await (await client.PostAsync(action, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();
    }

    // The page's form sent as a link: a GET carrying the edit action and the form's own values.
    static async Task<string> Link(HttpClient c, string page) =>
        await c.GetStringAsync(page.Split('?')[0] + "?action=edit&" + string.Join("&", (await Form(c, page)).Select(f => f.Key + "=" + Uri.EscapeDataString(f.Value))));

    static async Task<string> AddCustomer(HttpClient admin, string account, string company) =>
        await Submit(admin, "useraddFast.aspx", "useraddFast.aspx?action=add", ("account", account), ("password", "pw" + account),
            ("realname", "R" + account), ("company", company), ("mobile", "13800000000"));

    static async Task<string> CustomerId(HttpClient admin, string account)
    {
        var html = await admin.GetStringAsync("user.aspx?account=" + account);
        return Regex.Match(html, "value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>" + account + "<").Groups[1].Value;
    }

    static async Task<string> ManagerId(HttpClient admin, string account) =>
        Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + account), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;

    async Task<HttpClient> SignIn(string account, string password, string userid)
    {
        var client = program.NewClient();
        Assert.Contains("Index.aspx", await client.GetStringAsync($"chklogin.aspx?action=houtailogin&account={account}&password={password}&userid={userid}"));
        return client;
    }

    // A business manager (usertype 1) with the given rights, signed in: it has no customers of its own.
    async Task<HttpClient> BusinessManager(HttpClient admin, string account, string rights)
    {
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", account), ("password", "pb"), ("usertype", "1")));
        var mid = await ManagerId(admin, account);
        Assert.Contains("编辑员工权限成功", await Submit(admin, "managerpower.aspx?userid=" + mid, "managerpower.aspx?action=edit&userid=" + mid, ("menuid", rights)));
        return await SignIn(account, "pb", mid);
    }

    // Posts a picture for userid through impImgInfo's server form (its view state and the input file1), as a browser does.
    static async Task<string> UploadImage(HttpClient client, string userid)
    {
        var viewState = Regex.Match(await client.GetStringAsync("impImgInfo.aspx?userid=" + userid), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var form = new MultipartFormDataContent { { new StringContent(viewState), "__VIEWSTATE" }, { new StringContent(userid), "userid" }, { new ByteArrayContent([1, 2, 3]), "file1", "a.png" } };
        return await (await client.PostAsync("impImgInfo.aspx?action=upload", form)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task CustomersAreAddedListedEditedAndShown()
    {
        using var admin = await program.SignedInClient();
        string a = "ca" + Run, b = "cb" + Run;
        Assert.Contains("添加客户成功", await AddCustomer(admin, a, "Acme"));
        Assert.Contains("添加客户成功", await AddCustomer(admin, b, "Beta"));
        Assert.Contains("该账号已经存在", await AddCustomer(admin, a, "Dup"));

        var list = await admin.GetStringAsync("user.aspx?company=Acme");
        Assert.Contains(">" + a + "<", list);
        Assert.DoesNotContain(">" + b + "<", list);
        string id = await CustomerId(admin, a);
        var edit = Regex.Match(list, "useredit.aspx\\?userid=" + id + "&cylaniastr=[^']*").Value;
        Assert.Contains("编辑客户成功", await Submit(admin, edit, "useredit.aspx?action=edit", ("company", "Acme2")));
        Assert.DoesNotContain("编辑客户成功", await Link(admin, edit));
        Assert.Contains("<td>Acme2</td>", await admin.GetStringAsync("usershow.aspx?userid=" + id));
        Assert.Contains("<td>Acme2</td>", await admin.GetStringAsync("usershowFast.aspx?userid=" + id));
        // The customer's pictures: the administrator adds and clears them; a manager whose customer it is not
        // neither sees the customer nor adds or clears its pictures.
        Assert.Contains("上传成功", await UploadImage(admin, id));
        using (var other = await BusinessManager(admin, "cv" + Run, "41,411"))
        {
            Assert.Contains("无访问权限", await other.GetStringAsync("usershow.aspx?userid=" + id));
            Assert.Contains("无访问权限", await UploadImage(other, id));
            await other.GetAsync("usershow.aspx?action=delimg&userid=" + id);
        }
        Assert.Single(Regex.Matches(await admin.GetStringAsync("usershow.aspx?userid=" + id), "<img src='upfiles/" + id + "_"));
        await admin.GetAsync("usershow.aspx?action=delimg&userid=" + id);
        Assert.DoesNotContain("<img src=", await admin.GetStringAsync("usershow.aspx?userid=" + id));
        Assert.Contains("该账号已经存在", await Submit(admin, edit, "useredit.aspx?action=edit", ("account", b)));

        // The list's sign-in link goes to chklogin's houtailogin with the customer's own account; that path
        // (UserDao.GetModel(account, password)) only takes operator accounts (usertype 0,1,2,3,6).
        var login = Regex.Match(await admin.GetStringAsync("user.aspx?account=" + a), "href='http://[^/]+/(chklogin.aspx\\?action=houtailogin[^']*)'").Groups[1].Value;
        Assert.Contains("account=" + a, login);
        Assert.Contains("用户名或密码错误", await program.NewClient().GetStringAsync(login));
    }

    [Fact]
    public async Task DeletedCustomersGoToHistoryAndComeBack()
    {
        using var admin = await program.SignedInClient();
        string a = "cd" + Run;
        await AddCustomer(admin, a, "Delta");
        string id = await CustomerId(admin, a);
        Assert.DoesNotContain(">" + a + "<", await admin.GetStringAsync("user.aspx?action=del&ids=" + id));
        Assert.Contains(">" + a + "</td>", await admin.GetStringAsync("hisuser.aspx?account=" + a));
        await admin.GetStringAsync("hisuser.aspx?action=reset&userid=" + id);
        Assert.Equal(id, await CustomerId(admin, a));
        Assert.Contains(">" + a + "</td>", await admin.GetStringAsync("vipuser.aspx?company=Delta"));
        Assert.Contains("Delta", await admin.GetStringAsync("selectuser.aspx"));
    }

    [Fact]
    public async Task SubUsersAreMadeEditedAndMoved()
    {
        using var admin = await program.SignedInClient();
        string p = "sp" + Run, q = "sq" + Run, s = "ss" + Run, mgr = "sm" + Run;
        await AddCustomer(admin, p, "Parent");
        await AddCustomer(admin, q, "Other");
        await AddCustomer(admin, s, "Child");
        string pid = await CustomerId(admin, p), sid = await CustomerId(admin, s);
        // A manager (manageradd gives issub=1) saves the customer through usershowse: it becomes a sub-user (usertype 5).
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", mgr), ("password", "m1"), ("usertype", "6"), ("realname", "M")));
        using var manager = await SignIn(mgr, "m1", await ManagerId(admin, mgr));
        Assert.Contains("编辑客户成功", await Submit(manager, "usershowse.aspx?userid=" + sid, "usershowse.aspx?action=edit", ("realname", "Kid")));
        Assert.DoesNotContain("编辑客户成功", await Link(manager, "usershowse.aspx?userid=" + sid));
        Assert.Contains(">" + s + "</a>", await admin.GetStringAsync("subuser.aspx?account=" + s));

        Assert.Contains("切换成功", await Submit(admin, "usertransparentsub.aspx?transType=2&userid=" + sid, "usertransparentsub.aspx?action=send", ("account", p)));
        Assert.Contains("该账号不存在", await Submit(admin, "usertransparentsub.aspx?transType=2&userid=" + sid, "usertransparentsub.aspx?action=send", ("account", "nobody" + Run)));
        var under = await admin.GetStringAsync("subuser.aspx?userid=" + pid);
        Assert.Contains(">" + s + "</a></td><td>" + p + "</td>", under);
        // 短信充值 from the parent's list: the dialog gets the list's cylaniastr and sends the page back to that list.
        var dialog = $"subrecharge.aspx?payinfo=1&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={sid}&parentuserid={pid}&"
            + Regex.Match(under, "parentuserid \\+ '&(cylaniastr=[^']*)'").Groups[1].Value;
        var done = await Submit(admin, dialog, dialog, ("action", "charge"), ("point", "5"), ("money", "0"), ("price", "0"), ("chargeType", "充值"));
        Assert.Contains("上级客户：Parent—" + p, await admin.GetStringAsync(Regex.Match(done, "充值成功'\\);parent.locationframehref\\('([^']+)'").Groups[1].Value));

        Assert.Contains("编辑客户成功", await Submit(admin, "subuseredit.aspx?userid=" + sid, "subuseredit.aspx?action=edit", ("password", "np"), ("deduct", "x")));
        Assert.DoesNotContain("编辑客户成功", await Link(admin, "subuseredit.aspx?userid=" + sid));
        Assert.Contains("编辑客户成功", await Submit(admin, "subusereditFast.aspx?userid=" + sid, "subusereditFast.aspx?action=edit", ("realname", "Kid2")));
        Assert.DoesNotContain("编辑客户成功", await Link(admin, "subusereditFast.aspx?userid=" + sid));
        var show = await admin.GetStringAsync("subusershow.aspx?userid=" + sid);
        Assert.Contains("<td>np</td>", show);
        Assert.Contains("<td>Kid2</td>", show);
        using (var other = await BusinessManager(admin, "sv" + Run, "42,424"))
            Assert.Contains("无访问权限", await other.GetStringAsync("subusershow.aspx?userid=" + sid));

        Assert.Contains("转移成功", await Submit(admin, "usertranssub.aspx?transType=2&userid=" + pid, "usertranssub.aspx?action=send", ("account", q)));
        Assert.Contains(">" + s + "</a></td><td>" + q + "</td>", await admin.GetStringAsync("subuser.aspx?account=" + s + "&paccount=" + q));
        Assert.Contains("暂无客户", await admin.GetStringAsync("subuser.aspx?account=" + s + "&paccount=" + p));
        Assert.Contains("<font color='green'>启用</font>", await admin.GetStringAsync("subuser.aspx?action=use&account=" + s + "&ids=" + sid));

        // The rights sync gives the customer's client rights to its sub-users.
        string qid = await CustomerId(admin, q);
        Assert.Contains("编辑用户权限成功", await Submit(admin, $"userclientpower.aspx?usertype=4&userid={qid}", $"userclientpower.aspx?action=edit&userid={qid}&usertype=4", ("menuid", "110103,110105")));
        await admin.GetStringAsync($"subuser.aspx?action=setchildrights&cuserid={qid}");
        var rights = await admin.GetStringAsync($"userclientpower.aspx?usertype=5&userid={sid}");
        Assert.Contains("value=\"110105\" checked", rights);
        Assert.DoesNotContain("value=\"110106\" checked", rights);
    }

    [Fact]
    public async Task AgentsAreAddedEditedAndDeleted()
    {
        using var admin = await program.SignedInClient();
        string a = "ag" + Run, b = "ah" + Run;
        foreach (var n in new[] { a, b })
            Assert.Contains("添加代理商成功", await Submit(admin, "agentsadd.aspx", "agentsadd.aspx?action=add", ("clientname", n), ("company", n + "Co"), ("clientip", "http://x/")));
        var id = Regex.Match(await admin.GetStringAsync("agents.aspx?realname=" + a), "agentsedit.aspx\\?clientid=(\\d+)").Groups[1].Value;
        Assert.Contains("编辑代理商成功", await Submit(admin, "agentsedit.aspx?clientid=" + id, "agentsedit.aspx?action=edit", ("company", "NewCo" + Run)));
        Assert.Contains("NewCo" + Run, await admin.GetStringAsync("agents.aspx?realname=" + a));
        Assert.DoesNotContain(a, await admin.GetStringAsync("agents.aspx?action=del&clientid=" + id));
        Assert.Contains(b, await admin.GetStringAsync("agents.aspx"));

        // A manager who may see the agents (10105) but not delete them (1010502): the delete action leaves the agent.
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", b), ("password", "p3"), ("usertype", "1")));
        var mid = await ManagerId(admin, b);
        Assert.Contains("编辑员工权限成功", await Submit(admin, "managerpower.aspx?userid=" + mid, "managerpower.aspx?action=edit&userid=" + mid, ("menuid", "10105")));
        var bid = Regex.Match(await admin.GetStringAsync("agents.aspx?realname=" + b), "agentsedit.aspx\\?clientid=(\\d+)").Groups[1].Value;
        using (var viewer = await SignIn(b, "p3", mid))
            await viewer.GetStringAsync("agents.aspx?action=del&clientid=" + bid);
        Assert.Contains("agentsedit.aspx?clientid=" + bid + "'", await admin.GetStringAsync("agents.aspx?realname=" + b));
    }

    [Fact]
    public async Task ManagersAndTheirRightsDecideThePages()
    {
        using var admin = await program.SignedInClient();
        string m = "mg" + Run, n = "mh" + Run;
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", m), ("password", "p1"), ("usertype", "1"), ("realname", "Sam")));
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", n), ("password", "p2"), ("usertype", "2"), ("realname", "Vee")));
        Assert.Contains("该账号已经存在", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", m), ("password", "p"), ("usertype", "1")));
        string mid = await ManagerId(admin, m), nid = await ManagerId(admin, n);
        var voice = $"vmsrecharge.aspx?payinfo=0&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={mid}&parentuserid=10&cylaniastr=";
        Assert.Contains("充值语音成功", await Submit(admin, voice, voice, ("action", "charge"), ("point", "200"), ("money", "10"), ("price", "0.05"), ("chargeType", "充值")));
        Assert.Contains("编辑员工成功", await Submit(admin, "manageredit.aspx?userid=" + mid, "manageredit.aspx?action=edit", ("realname", "Samuel")));
        Assert.DoesNotContain("编辑员工成功", await Link(admin, "manageredit.aspx?userid=" + mid));
        Assert.Contains("Samuel", await admin.GetStringAsync("manager.aspx?account=" + m));
        // the edit keeps the voice points the staff member was given
        Assert.Contains("<td>200/200</td>", await admin.GetStringAsync("manager.aspx?account=" + m));

        // Rights: 41 opens the customer list; without it the page answers 无访问权限 (read at sign-in).
        Assert.Contains("编辑员工权限成功", await Submit(admin, "managerpower.aspx?userid=" + mid, "managerpower.aspx?action=edit&userid=" + mid, ("menuid", "41,411")));
        using (var sam = await SignIn(m, "p1", mid))
        {
            Assert.Contains("<title>客户管理</title>", await sam.GetStringAsync("user.aspx"));
            Assert.Contains("无访问权限", await sam.GetStringAsync("manager.aspx"));
            // Edited staff may see status (isstatus 1): the menu's short export of the sub-accounts' status downloads.
            Assert.Equal("text/csv", (await sam.GetAsync("excel/jsubstatusexcel.aspx?action=excel")).Content.Headers.ContentType?.MediaType);
        }
        Assert.Contains("编辑员工权限成功", await Submit(admin, "managerpower.aspx?userid=" + mid, "managerpower.aspx?action=edit&userid=" + mid, ("menuid", "411")));
        using (var sam = await SignIn(m, "p1", mid))
            Assert.Contains("无访问权限", await sam.GetStringAsync("user.aspx"));

        Assert.Contains("删除员工成功", await Submit(admin, "delmanager.aspx?action=del&usertype=2&userid=" + nid, "delmanager.aspx?action=set"));
        Assert.Equal("", await ManagerId(admin, n));
    }

    [Fact]
    public async Task PriorityAndCustomerRightsAreSet()
    {
        using var admin = await program.SignedInClient();
        string a = "pa" + Run;
        await AddCustomer(admin, a, "Prio");
        string id = await CustomerId(admin, a);
        Assert.Contains("设置优先级成功", await Submit(admin, "setpriority.aspx?action=priority&userid=" + id, "setpriority.aspx?action=set", ("priority", "5")));
        Assert.Contains("请选择客户并填写优先级", await Submit(admin, "setpriority.aspx?action=priority&userid=" + id, "setpriority.aspx?action=set", ("priority", "high")));
        Assert.Contains("<td>Priority</td><td>5</td>", await admin.GetStringAsync("usershow.aspx?userid=" + id));

        Assert.Contains("编辑用户权限成功", await Submit(admin, $"userclientpower.aspx?usertype=4&userid={id}", $"userclientpower.aspx?action=edit&userid={id}&usertype=4", ("menuid", "110103,110105,59")));
        var power = await admin.GetStringAsync($"userclientpower.aspx?usertype=4&userid={id}");
        Assert.Contains("value=\"110103\" checked", power);
        // 59: pass.aspx, the customer's own password change.
        Assert.Contains("value=\"59\" checked=\"checked\" />pass", power);
        Assert.DoesNotContain("value=\"110106\" checked", power);
    }

    [Fact]
    public async Task RechargeAndEditReturnToTheFilteredCustomerList()
    {
        using var admin = await program.SignedInClient();
        string a = "rf" + Run;
        await AddCustomer(admin, a, "Back");
        string id = await CustomerId(admin, a);
        var edit = WebUtility.HtmlDecode(Regex.Match(await admin.GetStringAsync("user.aspx?account=" + a), "useredit\\.aspx\\?userid=" + id + "&[^']+").Value);
        var back = "user.aspx?account=" + a + "&";
        Assert.Contains("编辑客户成功');location.href='" + back, await Submit(admin, edit, "useredit.aspx?action=edit"));
        var recharge = $"recharge.aspx?payinfo=1&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={id}&parentuserid=10&" + edit.Split('&')[1];
        var done = await Submit(admin, recharge, "recharge.aspx", ("point", "3"));
        Assert.Contains("充值成功');parent.locationframehref('" + back, done);
        Assert.Contains(">" + a + "<", await admin.GetStringAsync(Regex.Match(done, "locationframehref\\('([^']+)'").Groups[1].Value));
    }

    [Fact]
    public async Task VipCustomerListDeletesTheCustomer()
    {
        using var admin = await program.SignedInClient();
        string a = "vd" + Run;
        await AddCustomer(admin, a, "Vip" + Run);
        string id = await CustomerId(admin, a);
        // Staff with the list right but not the delete right (412), or with it but not over this customer, delete nothing.
        foreach (var rights in new[] { "41", "41,412" })
        {
            using var staff = await BusinessManager(admin, "vs" + rights.Length + Run, rights);
            await staff.GetStringAsync("vipuser.aspx?action=del&userid=" + id);
            Assert.Equal(id, await CustomerId(admin, a));
        }
        var del = Regex.Match(await admin.GetStringAsync("vipuser.aspx?company=Vip" + Run), "<a href='(user\\.aspx\\?action=del[^']*)'>删除</a>").Groups[1].Value;
        Assert.DoesNotContain(">" + a + "<", await admin.GetStringAsync(del));
        Assert.Equal("", await CustomerId(admin, a));
        Assert.Contains(">" + a + "</td>", await admin.GetStringAsync("hisuser.aspx?account=" + a));
    }

    [Fact]
    public async Task CustomersMoveToAnotherProgramGroupAndGetItsPackages()
    {
        using var admin = await program.SignedInClient();
        async Task<string> Post(string url, params (string Key, string Value)[] form) =>
            await (await admin.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))))).Content.ReadAsStringAsync();
        string a = "mv" + Run, pkg = "pk" + Run, from = "pga" + Run, to = "pgb" + Run;
        await AddCustomer(admin, a, "Move");
        string id = await CustomerId(admin, a);
        Assert.Contains("添加套餐成功", await Post("programadd.aspx", ("action", "add"), ("packagetype", "0"), ("package", pkg), ("point", "100"), ("money", "10"), ("packagedesc", "d")));
        var pid = Regex.Match(await admin.GetStringAsync("program.aspx"), pkg + "</td>.*?programedit.aspx\\?id=(\\d+)").Groups[1].Value;
        var groups = new Dictionary<string, string>();
        foreach (var g in new[] { from, to })
        {
            Assert.Contains("添加套餐组成功", await Post("programgroupadd.aspx", ("action", "add"), ("packageGroupName", g), ("remark", "r"), ("userTips", "t")));
            groups[g] = Regex.Match(await admin.GetStringAsync("programgroup.aspx?packageGroupName=" + g), "programgroupedit.aspx\\?packageGroupId=(\\d+)").Groups[1].Value;
        }
        Assert.Contains("套餐组设置套餐信息成功", await Post("programgroupRelation.aspx", ("action", "edit"), ("packageGroupId", groups[to]), ("packageID", pid), ("cylaniastr", "")));
        Assert.Contains("编辑客户成功", await Submit(admin, "useredit.aspx?userid=" + id, "useredit.aspx?action=edit", ("packageGroupId", groups[from])));
        int Rows(string csv) => Regex.Matches(csv, "^\\d+," + id + ",", RegexOptions.Multiline).Count;
        int before = Rows(await admin.GetStringAsync("excelUserInterface.aspx"));

        var list = await admin.GetStringAsync("programgroup.aspx?packageGroupName=" + from);
        var trans = WebUtility.HtmlDecode(Regex.Match(list, "programgrouptransRelation\\.aspx\\?[^\\\\\"]+").Value);
        var moved = await Post("programgrouptransRelation.aspx", ("action", "edit"), ("packageGroupId", groups[from]), ("packageGroupIds", groups[to]), ("cylaniastr", trans.Split("cylaniastr=")[1]));
        Assert.Contains("客户通道组设置通道信息成功');parent.locationframehref('programgroup.aspx?packageGroupName=" + from + "&page=1')", moved);
        var show = await admin.GetStringAsync("usershow.aspx?userid=" + id);
        Assert.Contains("<td>packageGroupId</td><td>" + groups[to] + "</td>", show);
        Assert.Contains("checked='checked' value=\"" + pid + "\">", show);
        Assert.Equal(before, Rows(await admin.GetStringAsync("excelUserInterface.aspx")));
    }

    [Fact]
    public async Task CustomersOfAChannelGroupMoveToAnother()
    {
        using var admin = await program.SignedInClient();
        async Task<string> Post(string url, params (string Key, string Value)[] form) =>
            await (await admin.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))))).Content.ReadAsStringAsync();
        string a = "cg" + Run;
        await AddCustomer(admin, a, "Chan");
        string id = await CustomerId(admin, a);
        List<string> groups = [], chans = [];
        foreach (var n in new[] { "cga" + Run, "cgb" + Run })
        {
            Assert.Contains("添加通道成功", await Post("interfaceadd.aspx", ("action", "add"), ("template", "1"), ("interfaceName", n), ("ismms", "0"), ("interfacetype", "1"),
                ("manageuserid", "10"), ("payinfo", "1"), ("point", "1000"), ("priority", "3"), ("bc_URL", "http://127.0.0.1/sms"), ("bc_ACCOUNT", "a"), ("bc_PASSWORD", "p")));
            Assert.Contains("添加通道组成功", await Post("interfacegroupadd.aspx", ("action", "add"), ("IsMms", "0"), ("interfaceGroupName", n), ("smsLength", "67"), ("remark", "r"), ("UserTips", "t")));
            groups.Add(Regex.Match(await admin.GetStringAsync("interfacegroup.aspx?IsMms=0&interfaceGroupName=" + n), "value='(\\d+)' />\\d+</td><td>" + n + "<").Groups[1].Value);
            chans.Add(Regex.Match(await admin.GetStringAsync("interfacegroupRelation.aspx?IsMms=0&interfaceGroupId=" + groups[^1]), "value=\"(\\d+)\">" + n).Groups[1].Value);
            await Post("interfacegroupRelation.aspx", ("action", "edit"), ("IsMms", "0"), ("interfaceGroupId", groups[^1]), ("interfaceID", chans[^1]), ("cylaniastr", "pagerw101"));
        }
        // The customer joins the first group; then the first group's customers move to the second, whose channels replace the first's.
        await Post("userInterfaceGroup.aspx", ("action", "edit"), ("onlysms", "0"), ("account", a), ("smsinterfaceGroupIds", groups[0]), ("cylaniastr", ""));
        await Post("userInterfaceGroup.aspx", ("action", "edit"), ("onlysms", "0"), ("account", a), ("smsinterfacegroup", groups[0]), ("smsinterfaceGroupIds", groups[1]), ("cylaniastr", ""));
        var rows = Regex.Matches(await admin.GetStringAsync("excelUserInterface.aspx"), "^\\d+," + id + ",(\\d+),", RegexOptions.Multiline);
        Assert.Equal(new[] { chans[1] }, rows.Select(m => m.Groups[1].Value));
    }
}
