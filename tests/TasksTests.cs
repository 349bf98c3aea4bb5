using System.Net;
using System.Text.RegularExpressions;

// SMS tasks and delivery status. Tasks are written through the send path (submitsms.aspx for a signed-in
// sender, smsapis.aspx for a customer's program); the gateway stand-in that start.sh runs (stubs/gateway) sends them
// and reports each number by its last digit: 4 undelivered, 7 rejected, any other delivered, 8 also replies "TD".
[Collection("program")]
public class TasksTests(ProgramFixture program)
{
    // A staff sender (manageradd.aspx) and a customer whose tasks of more than one number wait for review (useraddFast.aspx).
    record Accounts(string SenderId, string CustomerId);
    static Task<Accounts>? accounts;
    static readonly object gate = new();
    static int serial;

    // A signed-in browser; pages that find the session gone ("登陆失效") are asked again after signing in anew.
    sealed class User(HttpClient client, string account, string password, string userid)
    {
        public async Task SignIn() =>
            Assert.Contains("Index.aspx", await client.GetStringAsync($"chklogin.aspx?action=houtailogin&account={account}&password={password}&userid={userid}"));

        public async Task<string> Get(string url) => await Retry(() => client.GetStringAsync(url));

        public async Task<string> Post(string url, Dictionary<string, string> form) =>
            await Retry(async () => await (await client.PostAsync(url, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync());

        async Task<string> Retry(Func<Task<string>> send)
        {
            var body = await send();
            if (!body.Contains("登陆失效")) return body;
            await SignIn();
            return await send();
        }
    }

    async Task<User> SignIn(string account, string password, string userid)
    {
        var user = new User(program.NewClient(), account, password, userid);
        await user.SignIn();
        return user;
    }

    Task<User> Admin() => SignIn("admin", "admin123", "10");

    // A business manager (usertype 1) with the given rights, signed in: it has no customers of its own.
    async Task<User> BusinessManager(User admin, string account, string rights)
    {
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", new() { ["account"] = account, ["password"] = "t123456", ["realname"] = "业务", ["usertype"] = "1" }));
        var id = Regex.Match(await admin.Get("manager.aspx?account=" + account), @"managerpower\.aspx\?userid=(\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await admin.Post($"managerpower.aspx?action=edit&userid={id}", new() { ["menuid"] = rights }));
        return await SignIn(account, "t123456", id);
    }

    static Dictionary<string, string> Form(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        return form;
    }

    Task<Accounts> Setup()
    {
        lock (gate) return accounts ??= CreateAccounts();
    }

    async Task<Accounts> CreateAccounts()
    {
        var admin = await Admin();
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", new()
        {
            ["account"] = "tsend", ["password"] = "t123456", ["realname"] = "发送员", ["usertype"] = "0", ["payinfo"] = "1",
            ["deduct"] = "0", ["deductstart"] = "50", ["mobile"] = "13900000001",
        }));
        var form = Form(await admin.Get("useraddFast.aspx"));
        form["account"] = "tcust"; form["password"] = "t123456"; form["realname"] = "客户"; form["company"] = "任务测试公司";
        form["payinfo"] = "1"; form["isaudit"] = "1"; form["auditnum"] = "1"; form["mobile"] = "13900000002";
        Assert.Contains("添加客户成功", await admin.Post("useraddFast.aspx?action=add", form));
        var sender = Regex.Match(await admin.Get("manager.aspx"), @"tsend</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        var customer = Regex.Match(await admin.Get("user.aspx"), @"value='(\d+)' />\d+</td><td><a title='查看' href='usershow.aspx\?userid=\d+'>tcust<").Groups[1].Value;
        Assert.NotEqual("", sender);
        Assert.NotEqual("", customer);
        return new Accounts(sender, customer);
    }

    // The sender's task through the send page; returns its id as the pending list shows it.
    async Task<string> SendAsSender(User sender, User admin, string content, string numbers, string startTime)
    {
        Assert.Matches(@"^-?\d+$", (await sender.Post("submitsms.aspx", new()
        {
            ["mobile"] = numbers.Replace(",", "\r\n"), ["msgcontent"] = content, ["taskName"] = "t", ["startTime"] = startTime, ["iscall"] = "0",
            ["mobilenumber"] = "", ["countnumber"] = "", ["telephonenumber"] = "0", ["checkcontent"] = "",
        })).Trim());
        var m = Regex.Match(await admin.Get("parentdftaskmy.aspx"), @"value='(\d+)\|\d+' />\d+</td>(?:(?!value=').)*?" + Regex.Escape(content), RegexOptions.Singleline);
        Assert.True(m.Success, content);
        return m.Groups[1].Value;
    }

    // A customer's program sending through the platform's send interface; returns the task id it answers.
    async Task<string> SendAsCustomer(string customerId, string content, string numbers)
    {
        var body = await (await program.NewClient().PostAsync("smsapis.aspx", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["action"] = "send", ["userid"] = customerId, ["account"] = "tcust", ["password"] = "t123456", ["mobile"] = numbers,
            ["content"] = content, ["sendTime"] = "",
        }))).Content.ReadAsStringAsync();
        Assert.Contains("<returnstatus>Success</returnstatus>", body);
        return Regex.Match(body, @"<taskID>(\d+)</taskID>").Groups[1].Value;
    }

    // Asks for a page until it shows what is awaited (the gateway works once a second).
    static Task<string> Until(User user, string url, Func<string, bool> done) => ProgramFixture.Until(() => user.Get(url), done);

    static string Unique(string text) => text + Interlocked.Increment(ref serial) + DateTime.Now.Ticks % 100000 + "【测试】";

    [Fact]
    public async Task MyTasks_ListShowNumbersEditAndStopWithRefund()
    {
        var ids = await Setup();
        var admin = await Admin();
        var sender = await SignIn("tsend", "t123456", ids.SenderId);
        var content = Unique("定时任务");
        var later = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss");
        var task = await SendAsSender(sender, admin, content, "13800138101,13800138102", later);
        // the scheduled list (parentdstask.aspx) keeps a task of 2 numbers in the count range 1 to 5
        Assert.Contains(content, await admin.Get($"parentdstask.aspx?taskidcheck={task}&minNum=1&maxNum=5"));
        // a business manager with the list's right (21) finishes only the tasks its list shows: this one stays scheduled
        var staff = await BusinessManager(admin, "tds", "21");
        await staff.Get($"parentdstask.aspx?action=finish&ids={task}");
        Assert.Contains(content, await admin.Get($"parentdstask.aspx?taskidcheck={task}"));

        // its numbers, through the sub task the gateway split it into
        var subs = await Until(admin, $"subdftask.aspx?parenttaskid={task}", b => b.Contains("getMobiles.aspx?getType=task&isSub=1&taskid="));
        var sub = Regex.Match(subs, @"getMobiles\.aspx\?getType=task&isSub=1&taskid=(\d+)").Groups[1].Value;
        var numbers = await admin.Get($"getMobiles.aspx?getType=task&isSub=1&taskid={sub}");
        Assert.Contains("13800138101", numbers);
        Assert.Contains("13800138102", numbers);

        var edited = Unique("改过的内容");
        var done = await admin.Post("updateTaskContent.aspx", new()
        {
            ["action"] = "set", ["ids"] = task, ["dealpage"] = "0", ["cylaniastr"] = "pagerw101lornenixa<b", ["msgcontent"] = edited,
        });
        Assert.Contains("修改内容成功", done);
        // the list's query string comes back as a script string: "=" and "&" restored, "<" escaped
        Assert.Contains("parentdftaskneedcheck.aspx?page=1", done);
        Assert.DoesNotContain("a<b", done);
        Assert.Contains(edited, await admin.Get("parentdftaskmy.aspx"));

        // the staff list shows the sender's SMS balance as used/remaining: the two units not sent come back
        var before = Balance(await admin.Get("manager.aspx"));
        Assert.Contains("操作成功", await sender.Get($"parentdftaskmy.aspx?action=stop&taskid={task}"));
        Assert.DoesNotContain(edited, await admin.Get("parentdftaskmy.aspx"));
        var after = Balance(await admin.Get("manager.aspx"));
        Assert.Equal(before.Remaining + 2, after.Remaining);
    }

    static (int Used, int Remaining) Balance(string managers)
    {
        var m = Regex.Match(managers, @"tsend</td><td>[^<]*</td><td>.*?</td><td>(-?\d+)/(-?\d+)</td>");
        Assert.True(m.Success);
        return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
    }

    [Fact]
    public async Task TaskDesk_PassAndRefuseTasksAwaitingReviewAndSetPriority()
    {
        var ids = await Setup();
        var admin = await Admin();
        await SetReview(admin, "0");
        try
        {
            var passed = Unique("待审甲");
            var refused = Unique("待审乙");
            var passedId = await SendAsCustomer(ids.CustomerId, passed, "13800138201,13800138204");
            var refusedId = await SendAsCustomer(ids.CustomerId, refused, "13800138211,13800138212");
            Assert.Contains("tips_pop(", await admin.Get("checknewtask.aspx"));
            var desk = await admin.Get("parentdftaskneedcheck.aspx");
            Assert.Contains(passed, desk);
            Assert.Contains(refused, desk);

            Assert.DoesNotContain(passed, await admin.Get($"parentdftaskneedcheck.aspx?action=send&ids={passedId}"));
            Assert.DoesNotContain(refused, await admin.Get($"parentshtask.aspx?action=nosend&ids={refusedId}"));
            // the passed task goes out; the refused one stays unsent with its sub task, whose priority the operator sets
            Assert.Contains("13800138204", await Until(admin, $"statustask.aspx?taskid={passedId}", b => b.Contains("发送失败")));
            var sub = Regex.Match(await Until(admin, $"subdftask.aspx?parenttaskid={refusedId}", b => b.Contains("等待发送")), @"value='(\d+)' />").Groups[1].Value;
            var set = await admin.Post("currepriority.aspx", new() { ["action"] = "set", ["taskid"] = sub, ["priority"] = "7" });
            Assert.Contains("设置优先级成功", set);
            Assert.DoesNotContain("设置优先级失败", set);
            Assert.Contains("<td>7</td><td>等待发送</td>", await admin.Get($"subdftask.aspx?parenttaskid={refusedId}"));
            Assert.Contains("设置优先级失败", await admin.Post("currepriority.aspx", new() { ["action"] = "set", ["taskid"] = sub, ["priority"] = "abc" }));
            // a business manager with the priority right (214) may not set it on a sub task of a customer not his
            var staff = await BusinessManager(admin, "tprio", "21,214");
            foreach (var page in new[] { "currepriority.aspx", "subrepriority.aspx" })
                Assert.Contains("无访问权限", await staff.Post(page, new() { ["action"] = "set", ["taskid"] = sub, ["priority"] = "8" }));
            // finished from the current list, the waiting sub task's numbers get their send records under its task
            await admin.Get($"curtask.aspx?action=finish&parenttaskid={refusedId}&taskid={sub}");
            Assert.Contains("13800138212", await Until(admin, $"status.aspx?taskid={refusedId}", b => b.Contains("13800138212")));
        }
        finally
        {
            await SetReview(admin, "1");
        }
    }

    // config.aspx's status: 0 sends the tasks of reviewed customers to the desk, 1 lets every task out; the site
    // takes the settings in again within about ten seconds (its log says "重新加载获取config").
    async Task SetReview(User admin, string status)
    {
        var form = Form(await admin.Get("config.aspx"));
        foreach (Match m in Regex.Matches(await admin.Get("config.aspx"), "<textarea name=\"(\\w+)\"[^>]*>([^<]*)</textarea>"))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        form["status"] = status;
        if (form.TryGetValue("timesWhiteStartNum", out var n) && int.TryParse(n, out var v) && v < 2) form["timesWhiteStartNum"] = "2";
        var log = Path.Combine(program.RunDir, "clientsite", "App_Data", "logs", "info", DateTime.Now.ToString("yyyyMMdd") + ".log");
        int Reloads() => File.Exists(log) ? Regex.Matches(File.ReadAllText(log), "重新加载获取config").Count : 0;
        int before = Reloads();
        Assert.Contains("设置成功", await admin.Post("config.aspx?action=config", form));
        await ProgramFixture.Until(() => Reloads() != before);
    }

    [Fact]
    public async Task DeliveryStatus_PerTaskAndPerNumberFromTheGatewaysReports()
    {
        var ids = await Setup();
        var admin = await Admin();
        var task = await SendAsCustomer(ids.CustomerId, Unique("状态"), "13800138301");
        var status = await Until(admin, $"statustask.aspx?taskid={task}", b => b.Contains("13800138301") && b.Contains("发送成功"));
        Assert.Contains("发送成功", status);
        // the task's own status pages read it from the finished tasks, where the gateway moves it a round after its report
        foreach (var page in new[] { $"taskstatus.aspx?taskid={task}", $"status.aspx?taskid={task}", $"substatustask.aspx?taskid={task}" })
            Assert.Contains("发送成功", await Until(admin, page, b => b.Contains("发送成功")));
        Assert.Contains("未知:0 成功:1 提交失败:0 发送失败:0", await admin.Get($"taskstatus.aspx?taskid={task}"));
        Assert.Contains("13800138301", await admin.Get($"getAllMobiles.aspx?taskid={task}"));
        Assert.Contains($"<td style='padding-left:5px;'>{task}</td><td>tcust", await admin.Get($"parenttaskEdit.aspx?taskid={task}"));
        // The short list (jstatustask.aspx) of an edited staff account, which may see status (isstatus 1), shows its text as written.
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", new() { ["account"] = "tshort", ["password"] = "t123456", ["realname"] = "简", ["usertype"] = "1", ["payinfo"] = "1" }));
        var id = Regex.Match(await admin.Get("manager.aspx"), @"tshort</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("编辑员工成功", await admin.Post("manageredit.aspx?action=edit", new() { ["userid"] = id, ["account"] = "tshort", ["password"] = "t123456", ["realname"] = "简", ["usertype"] = "1", ["payinfo"] = "1" }));
        var user = await SignIn("tshort", "t123456", id);
        var text = Unique("库存<5>件");
        await user.Post("submitsms.aspx", new() { ["mobile"] = "13800138311", ["msgcontent"] = text, ["taskName"] = "t", ["startTime"] = "", ["iscall"] = "0", ["checkcontent"] = "" });
        Assert.Contains(WebUtility.HtmlEncode(text), await Until(user, "jstatustask.aspx", b => b.Contains("发送成功")));
    }

    [Fact]
    public async Task DeliveryStatus_EachNumbersResultAndTheFailuresFilter()
    {
        var ids = await Setup();
        var admin = await Admin();
        var task = await SendAsCustomer(ids.CustomerId, Unique("结果"), "13800138401,13800138404,13800138407");
        var all = await Until(admin, $"status.aspx?taskid={task}", b => b.Contains("提交失败"));
        Assert.Matches("13800138401</td>.*?发送成功", all);
        Assert.Matches("13800138404</td>.*?发送失败", all);
        Assert.Matches("13800138407</td>.*?提交失败", all);
        var failures = await admin.Get($"status.aspx?taskid={task}&action=e");
        Assert.DoesNotContain("13800138401", failures);
        Assert.Contains("13800138404", failures);
        // A salesman (usertype 1) sees the status of the customers it looks after only, and tcust is not one of them.
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", new() { ["account"] = "tsales", ["password"] = "t123456", ["realname"] = "业务员",
            ["usertype"] = "1", ["payinfo"] = "1", ["deduct"] = "0", ["deductstart"] = "50", ["mobile"] = "13900000003" }));
        var sales = await SignIn("tsales", "t123456", Regex.Match(await admin.Get("manager.aspx"), @"tsales</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value);
        Assert.Contains("暂无状态", await sales.Get($"status.aspx?taskid={task}"));
    }

    [Fact]
    public async Task RepliesAndRepeatedNumbers()
    {
        var ids = await Setup();
        var admin = await Admin();
        await SendAsCustomer(ids.CustomerId, Unique("回复"), "13800138508,13800138501");
        await SendAsCustomer(ids.CustomerId, Unique("重复"), "13800138501");
        Assert.Contains("13800138508", await Until(admin, "calltask.aspx", b => b.Contains("13800138508")));
        Assert.Contains("13800138508", await admin.Get("calltasknew.aspx"));
        var today = DateTime.Now.ToString("yyyy-MM-dd");
        var query = $"?action=repeatsub&starttime={today}&endtime={today}&repeatst=2&repeatet=100&account=tcust";
        Assert.Matches("号码重复2次.*13800138501", await Until(admin, "repeatmobiles.aspx" + query, b => b.Contains("13800138501")));
        Assert.Contains("13800138501", await Until(admin, "repeatmobilesLarge.aspx" + query, b => b.Contains("13800138501")));
    }

    // 加入白名单 of the repeated-number pages changes only the white list of a customer under the staff member.
    [Fact]
    public async Task RepeatedNumbers_WhiteListOnlyOfTheStaffsOwnCustomers()
    {
        var ids = await Setup();
        var admin = await Admin();
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", new()
        {
            ["account"] = "tbiz", ["password"] = "t123456", ["realname"] = "业务", ["usertype"] = "1", ["payinfo"] = "1",
            ["deduct"] = "0", ["deductstart"] = "50", ["mobile"] = "13900000003",
        }));
        var biz = Regex.Match(await admin.Get("manager.aspx"), @"tbiz</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await admin.Post($"managerpower.aspx?action=edit&userid={biz}", new() { ["menuid"] = "10106,10107" }));
        var staff = await SignIn("tbiz", "t123456", biz);
        foreach (var page in new[] { "repeatmobiles.aspx", "repeatmobilesLarge.aspx" })
            Assert.StartsWith("无访问权限", await staff.Post(page, new() { ["action"] = "addwhite", ["mobiles"] = "13800138991", ["userids"] = ids.CustomerId }));
    }

    [Fact]
    public async Task TaskDesk_ASendingTaskShowsItsSubTaskAndStopsWithTheRestRefunded()
    {
        var ids = await Setup();
        var admin = await Admin();
        var staff = await BusinessManager(admin, "tzz", "22");
        // 300 numbers go out at the channel's 50 a second
        var task = await SendAsCustomer(ids.CustomerId, Unique("大任务"), string.Join(",", Enumerable.Range(1, 300).Select(i => "139" + i.ToString("D8"))));
        int before = Remaining(await admin.Get("user.aspx"));
        await Until(admin, "parentzztask.aspx", b => b.Contains($"curtask.aspx?parenttaskid={task}&"));
        Assert.Matches("<td>正在发送</td><td>300</td><td>\\d+</td>", await admin.Get($"curtask.aspx?parenttaskid={task}"));
        // a business manager with the list's right (22) stops only its customers' tasks
        await staff.Get($"parentzztask.aspx?action=stop&ids={task}");
        Assert.Contains($"curtask.aspx?parenttaskid={task}&", await admin.Get("parentzztask.aspx"));
        Assert.Contains("终止任务", await admin.Get($"parentzztask.aspx?action=stop&ids={task}"));
        Assert.DoesNotContain($"curtask.aspx?parenttaskid={task}&", await admin.Get("parentzztask.aspx"));
        int refunded = Remaining(await admin.Get("user.aspx")) - before;
        Assert.InRange(refunded, 1, 299);
    }

    // The customer's SMS balance in the customer list (total/remaining/...).
    static int Remaining(string users) =>
        int.Parse(Regex.Match(users, @">tcust</a></td><td[^>]*>[^<]*</td><td>-?\d+/(-?\d+)/").Groups[1].Value);

    [Fact]
    public async Task OnlyTheOwnerStopsATaskAndOnlyWhileItIsPending()
    {
        var ids = await Setup();
        var admin = await Admin();
        var sender = await SignIn("tsend", "t123456", ids.SenderId);
        var task = await SendAsSender(sender, admin, Unique("他人任务"), "13800138601", DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));
        Assert.Contains("操作错误", await admin.Get($"parentdftaskmy.aspx?action=stop&taskid={task}"));
        Assert.Contains("操作成功", await sender.Get($"parentdftaskmy.aspx?action=stop&taskid={task}"));
        // once the gateway has filed the stopped task away, it is no one's pending task to stop
        Assert.Contains("操作错误", await Until(sender, $"parentdftaskmy.aspx?action=stop&taskid={task}", b => b.Contains("操作错误")));
    }

    [Fact]
    public async Task TaskDesk_SearchesByItsFieldsAndPassesAllTasksAwaitingReview()
    {
        var ids = await Setup();
        var admin = await Admin();
        await SetReview(admin, "0");
        try
        {
            string first = Unique("全审甲"), second = Unique("全审乙"), today = DateTime.Now.ToString("yyyy-MM-dd");
            await SendAsCustomer(ids.CustomerId, first, "13800138701,13800138702");
            var secondId = await SendAsCustomer(ids.CustomerId, second, "13800138711,13800138712");
            var found = await admin.Get("parentshtask.aspx?account=tcu&company=" + Uri.EscapeDataString("任务测试") + "&scontent=" + Uri.EscapeDataString(first)
                + "&starttime=" + today + "&endtime=" + Uri.EscapeDataString(today + " 23:59:59"));
            Assert.Contains(first, found);
            Assert.DoesNotContain(second, found);
            Assert.Contains("暂无任务", await admin.Get("parentshtask.aspx?account=tcu&starttime=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));

            var desk = await admin.Get("parentshtask.aspx?action=sendalls");
            Assert.DoesNotContain(first, desk);
            Assert.DoesNotContain(second, desk);
            Assert.Contains("13800138712", await Until(admin, $"statustask.aspx?taskid={secondId}", b => b.Contains("13800138712")));
        }
        finally
        {
            await SetReview(admin, "1");
        }
    }

    // 全部审核通过 passes the tasks the desk shows under its filter, no others.
    [Fact]
    public async Task TaskDesk_PassAllKeepsTheDesksFilter()
    {
        var ids = await Setup();
        var admin = await Admin();
        await SetReview(admin, "0");
        try
        {
            string shown = Unique("筛选全审甲"), other = Unique("筛选全审乙");
            await SendAsCustomer(ids.CustomerId, shown, "13800138721,13800138722");
            await SendAsCustomer(ids.CustomerId, other, "13800138731,13800138732");
            var link = Regex.Match(await admin.Get("parentshtask.aspx?scontent=" + Uri.EscapeDataString(shown)), "href=\"(parentshtask\\.aspx\\?action=sendalls[^\"]*)\"").Groups[1].Value;
            Assert.Contains("暂无任务", await admin.Get(WebUtility.HtmlDecode(link)));
            var desk = await admin.Get("parentshtask.aspx");
            Assert.DoesNotContain(shown, desk);
            Assert.Contains(other, desk);
        }
        finally
        {
            await SetReview(admin, "1");
        }
    }
}
