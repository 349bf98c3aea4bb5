using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// Statistics, exports and data upkeep. A city staff account (manageradd.aspx, right 410 from managerpower.aspx)
// opens a customer (useraddFast.aspx), whose program sends two tasks (smsapis.aspx); the gateway stand-in reports each
// number by its last digit (4 undelivered, 7 rejected, 8 also replies "TD") and writes the statistics of what it finished
// (tbl_sms_task_damo_stat, tbl_mms_task_stat, istongji and the report counts of an archived task). What no page writes is
// inserted here as the outside programs write it: a voice task (customers' programs write tbl_vms_task).
[Collection("program")]
public class StatisticsTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];
    static readonly string Agent = "sa" + Run, Customer = "sc" + Run, Company = "统计" + Run;
    record Setup(string AgentId, string CustomerId, string Task1, string Task2);
    static Task<Setup>? setup;
    static readonly object gate = new();

    static StatisticsTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    static async Task<string> Post(HttpClient client, string url, params (string Key, string Value)[] form) =>
        await (await client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))))).Content.ReadAsStringAsync();

    // A page's text and hidden inputs as a browser sends them, with some set.
    static async Task<(string, string)[]> Form(HttpClient client, string page, params (string Key, string Value)[] set)
    {
        var html = await client.GetStringAsync(page);
        var form = Regex.Matches(html[html.IndexOf("<form", StringComparison.Ordinal)..], "<input type=\"(?:text|hidden)\" name=\"(\\w+)\" value=\"([^\"]*)\"")
            .Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value))).Where(f => !set.Any(s => s.Key == f.Item1));
        return form.Concat(set).ToArray();
    }

    // A CSV export as the browser saves it (GB2312).
    static async Task<string> Csv(HttpClient client, string url)
    {
        var resp = await client.GetAsync(url);
        Assert.Equal("text/csv", resp.Content.Headers.ContentType?.MediaType);
        Assert.Contains("attachment", resp.Content.Headers.GetValues("Content-Disposition").First());
        return Encoding.GetEncoding("GB2312").GetString(await resp.Content.ReadAsByteArrayAsync());
    }

    // Asks for a page (or a GB2312 export) until it shows what is awaited (the gateway works once a second).
    static async Task<string> Until(HttpClient client, string url, Func<string, bool> done)
    {
        var encoding = url.Contains("excel") ? Encoding.GetEncoding("GB2312") : Encoding.UTF8;
        var body = await ProgramFixture.Until(async () => encoding.GetString(await client.GetByteArrayAsync(url)), done);
        Assert.True(done(body), url + "\n" + body);
        return body;
    }

    Task<Setup> Prepare() { lock (gate) return setup ??= Create(); }

    async Task<Setup> Create()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", Agent), ("password", "t123456"), ("realname", "地市" + Run),
            ("usertype", "1"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000031")));
        var agentId = Regex.Match(await admin.GetStringAsync("manager.aspx"), Agent + @"</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post(admin, $"managerpower.aspx?action=edit&userid={agentId}", ("menuid", "410")));
        var agent = program.NewClient();
        Assert.Contains("Index.aspx", await agent.GetStringAsync($"chklogin.aspx?action=houtailogin&account={Agent}&password=t123456&userid={agentId}"));
        Assert.Contains("添加客户成功", await Post(agent, "useraddFast.aspx?action=add", await Form(agent, "useraddFast.aspx", ("account", Customer),
            ("password", "t123456"), ("realname", "客户" + Run), ("company", Company), ("payinfo", "1"), ("mobile", "13900000032"))));
        var customerId = Regex.Match(await admin.GetStringAsync("user.aspx?account=" + Customer), "value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>" + Customer + "<").Groups[1].Value;
        var tasks = new List<string>();
        foreach (var numbers in new[] { "13800138201,13800138204,13800138207", "13800138211,13800138208" })
        {
            var body = await Post(program.NewClient(), "smsapis.aspx", ("action", "send"), ("userid", customerId), ("account", Customer), ("password", "t123456"),
                ("mobile", numbers), ("content", "统计" + Run + "【测试】"), ("sendTime", ""));
            tasks.Add(Regex.Match(body, @"<taskID>(\d+)</taskID>").Groups[1].Value);
        }
        await Until(admin, $"excel/statusexcel.aspx?action=excel&account={Customer}", b => Regex.Matches(b, "DELIVRD|UNDELIV|MK:").Count == 5);
        return new Setup(agentId, customerId, tasks[0], tasks[1]);
    }

    [Fact]
    public async Task SmsStatistics_PerCustomerCityStaffTaskAndTheLog()
    {
        var s = await Prepare();
        var admin = await program.SignedInClient();
        Assert.Contains("subusercount.aspx", await admin.GetStringAsync("left.aspx"));
        // Two tasks of 3 and 2 numbers: 5 messages, msgcount*num 3*3+2*2.
        Assert.Contains($"<td>{Company}</td><td>2</td><td>5</td><td>13</td>", await admin.GetStringAsync("subusercount.aspx"));
        Assert.Contains($"<td>{Agent}</td><td><a href='usershow.aspx?userid={s.CustomerId}'>{Customer}</a> </td><td>1</td>", await admin.GetStringAsync("managerUsercount.aspx"));
        Assert.Contains("提交任务" + s.Task1 + "成功", await admin.GetStringAsync("log.aspx?account=" + Customer));

        // Task 1 (…201, …204, …207): 1 delivered, 2 failed, none unreported.
        Assert.Contains($"{s.Task1}(自动完成)</td><td><a href='status.aspx?taskid={s.Task1}'>3</a></td><td><a href='status.aspx?status=10&taskid={s.Task1}'>1</a>",
            await Until(admin, $"statustaskcount.aspx?taskid={s.Task1}", b => b.Contains("(自动完成)")));
        // Account statistics count the staff's own sending: the city staff account sends 4 numbers, 2 delivered, 1 rejected, 1 undelivered.
        Assert.Contains("<taskID>", await Post(program.NewClient(), "smsapis.aspx", ("action", "send"), ("userid", s.AgentId), ("account", Agent), ("password", "t123456"),
            ("mobile", "13800138221,13800138224,13800138227,13800138231"), ("content", "统计" + Run + "【测试】"), ("sendTime", "")));
        var account = await Until(admin, "managerBFcount.aspx?account=" + Agent, b => b.Contains("总计"));
        Assert.Matches($"rowspan='1'>{Agent}</td><td rowspan='1'>地市{Run}</td><td>[^<]*</td><td>4</td><td>4</td><td>0</td><td>2</td><td>1</td><td>1</td><td>0</td>", account);
        Assert.Contains("<td style='padding-left:5px;' colspan='3'>总计</td><td>4</td>", account);
        Assert.Contains("暂无数据", await admin.GetStringAsync("managerBFcount.aspx?account=nobody" + Run));
    }

    [Fact]
    public async Task VoiceMmsAndRechargeStatistics()
    {
        var s = await Prepare();
        var admin = await program.SignedInClient();
        var voice = program.Sql("insert into tbl_vms_task(isread,issend,isaudit,status,TotalCount,priority,UserID,FilePath,FileRelativePath,TaskName,Mobiles,CallingMobile,DeputyCall,DeductMobiles,SendTime,CreateTime) "
            + $"values(0,0,1,9,0,1,{s.CustomerId},'','mmsfile/res/audio/a.wav','语音{Run}','13800000221,13800000224','01012345678','','',datetime('now','localtime'),datetime('now','localtime')); select last_insert_rowid()");
        Assert.Contains($"<td>{Customer}</td><td>客户{Run}</td><td>2</td><td>1</td><td>0</td><td>0</td><td>1</td>",
            await Until(admin, $"vmsstatustaskcount.aspx?taskid={voice}", b => b.Contains("(自动完成)")));
        Assert.Contains("语音网关通道</td><td>", await admin.GetStringAsync("vmsinterfacecount.aspx"));

        // An MMS to 5 numbers (sendmms.aspx): 4 delivered, 1 rejected.
        await Post(program.NewClient(), "sendmms.aspx", ("action", "send"), ("userid", s.CustomerId), ("account", Customer), ("password", "t123456"),
            ("mobile", "13800000301,13800000302,13800000303,13800000305,13800000307"), ("title", "T"), ("content", "3,txt|" + Convert.ToBase64String(Encoding.UTF8.GetBytes("你好"))));
        Assert.Contains($"<td>{Customer}</td><td>客户{Run}</td><td>5</td><td>5</td><td>0</td><td>4</td><td>1</td><td>0</td><td>0</td>",
            await Until(admin, "parenttaskmmsmonth.aspx?account=" + Customer, b => b.Contains($"<td>{Customer}</td>")));
        Assert.Contains($",{Customer},客户{Run},5,5,0,4,1,0,0", await Csv(admin, "excel/taskstatexcel.aspx?action=downmmsmonth&account=" + Customer));

        var page = $"recharge.aspx?payinfo=0&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={s.CustomerId}&parentuserid=10&cylaniastr=";
        Assert.Contains("充值成功", await Post(admin, "recharge.aspx", await Form(admin, page, ("point", "500"), ("money", "25"), ("price", "0.05"), ("chargeType", "充值"))));
        var statement = await admin.GetStringAsync("parenttasksendday.aspx?account=" + Customer);
        Assert.Contains("<td>共充值500条/共25元/每条0.050元</td><td>无</td>", statement);
        var details = Regex.Match(statement, "href='(vouchershowsms.aspx[^']*)'").Groups[1].Value;
        Assert.Contains($"<td style='padding-left:5px;'>{Customer}</td><td>admin</td><td>500</td>", await admin.GetStringAsync(details));
    }

    [Fact]
    public async Task Exports_DownloadTheRowsTheirSearchSelects()
    {
        var s = await Prepare();
        var admin = await program.SignedInClient();
        var status = await Csv(admin, $"excel/statusexcel.aspx?action=excel&account={Customer}");
        Assert.StartsWith("批次,客户账号,联系人,手机号码", status);
        Assert.Contains($"{s.Task1},{Customer},客户{Run},13800138204,", status);
        var task = await Csv(admin, $"excel/taskstatusexcel.aspx?taskid={s.Task1}");
        Assert.Equal(3, Regex.Matches(task, $"\n{s.Task1},{Customer},1380013820").Count);
        Assert.Matches($"13800138207,[^\n]*提交失败", task);
        Assert.Contains($",{Customer},客户{Run},13800138208,,TD,", await Until(admin, "excel/callexcel.aspx?action=excel&account=" + Customer, b => b.Contains("TD")));
        var tasks = await Csv(admin, "excel/parenttaskexcel.aspx?action=excel&account=" + Customer);
        Assert.Contains($"{s.Task2},{Customer},自动完成", tasks);
        Assert.Contains($"{s.Task1},{Customer},自动完成", tasks);
    }

    [Fact]
    public async Task Exports_RefuseWhatTheirRulesRefuse()
    {
        var admin = await program.SignedInClient();
        // The short status exports are for accounts that may see status (isstatus 1); the administrator is not one.
        Assert.Contains("无访问权限", await admin.GetStringAsync("excel/jstatusexcel.aspx?action=excel"));
        Assert.Contains("无访问权限", await admin.GetStringAsync("excel/substatusexcel.aspx?action=excel"));
        // A task's export needs the task number: a bad one ends in the site's error handler, with no file.
        var bad = await admin.GetAsync("excel/taskstatusexcel.aspx?taskid=x");
        Assert.Equal("text/html", bad.Content.Headers.ContentType?.MediaType);
        Assert.Equal("", await bad.Content.ReadAsStringAsync());
        Assert.Contains("请不要尝试非法操作", await admin.GetStringAsync("downloaddata.aspx"));
        Assert.StartsWith("客户账号,充值账号,充值数量(条)", await Csv(admin, "downloaddata.aspx?action=excel"));
    }

    [Fact]
    public async Task DataUpkeep_BackUpAndClearOldMonths()
    {
        await Prepare();
        var admin = await program.SignedInClient();
        Assert.Contains("excel/dataBak/excelUser.aspx", await admin.GetStringAsync("dataBak.aspx"));
        var users = await Csv(admin, "excel/dataBak/excelUser.aspx?action=excel");
        Assert.StartsWith("userid,account,password,", users);
        Assert.Contains($",{Customer},t123456,", users);

        // An empty month clears nothing; a range over the year's turn clears each month's table.
        string year = DateTime.Now.Year.ToString(), last = (DateTime.Now.Year - 1).ToString();
        Assert.DoesNotContain("alert(", await Post(admin, "dataDel.aspx?action=detasks", ("styear", last), ("stmonth", "12"), ("etyear", year), ("etmonth", "")));
        program.Sql($"insert into tbl_returnstatus{year}01(Mobile,Status) values('13800000001',10)");
        Assert.Contains("状态报告数据清理成功", await Post(admin, "dataDel.aspx?action=detasks", ("styear", last), ("stmonth", "12"), ("etyear", year), ("etmonth", "1")));
        Assert.Equal(0L, program.Sql($"select count(*) from tbl_returnstatus{year}01"));
        Assert.Contains("状态报告数据清理成功", await admin.GetStringAsync("log.aspx?content=" + Uri.EscapeDataString("状态报告数据清理")));
    }

    // The account statistics name their count columns as the export of the same counts does (managercountexcel.aspx).
    [Fact]
    public async Task AccountStatisticsNameTheirCountColumnsAsTheExport()
    {
        var admin = await program.SignedInClient();
        var titles = (await Csv(admin, "excel/managercountexcel.aspx?action=excel")).Split('\n')[0].Split(',');
        var headers = Regex.Matches(await admin.GetStringAsync("managerBFcount.aspx"), "<th>([^<]*)</th>").Select(m => m.Groups[1].Value).ToArray();
        for (int i = 5; i <= 8; i++) Assert.StartsWith(headers[i], titles[i]);
    }

    [Fact]
    public async Task DailyStatementShowsMmsRecharges()
    {
        var admin = await program.SignedInClient();
        string account = "mr" + Run;
        Assert.Contains("添加客户成功", await Post(admin, "useraddFast.aspx?action=add", await Form(admin, "useraddFast.aspx", ("account", account),
            ("password", "t123456"), ("realname", "彩充" + Run), ("company", "彩充" + Run), ("payinfo", "1"), ("mobile", "13900000033"))));
        var id = Regex.Match(await admin.GetStringAsync("user.aspx?account=" + account), "value='(\\d+)' />\\d+</td><td><a title='查看'").Groups[1].Value;
        var page = $"mmsrecharge.aspx?payinfo=0&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={id}&parentuserid=10&cylaniastr=";
        Assert.Contains("充值彩信成功", await Post(admin, "mmsrecharge.aspx", await Form(admin, page, ("point", "300"), ("money", "30"), ("price", "0.1"), ("chargeType", "充值"))));
        Assert.Contains("<td>无</td><td>共充值300条/共30元/每条0.100元</td>", await admin.GetStringAsync("parenttasksendday.aspx?account=" + account));
    }

    [Fact]
    public async Task CustomerExportHasEachCustomersFields()
    {
        var s = await Prepare();
        var admin = await program.SignedInClient();
        Assert.Matches($"\n{s.CustomerId},{Customer},{Company},客户{Run},[^\\n]*,13900000032,", await Csv(admin, "excel/userexcel.aspx?action=excel"));
    }

    // The MMS monthly statistics name their count columns as their export does (taskstatexcel.aspx?action=downmmsmonth).
    [Fact]
    public async Task MmsMonthlyStatisticsNameTheirCountColumnsAsTheExport()
    {
        var admin = await program.SignedInClient();
        var titles = (await Csv(admin, "excel/taskstatexcel.aspx?action=downmmsmonth")).Split('\n')[0].Split(',');
        var headers = Regex.Matches(await admin.GetStringAsync("parenttaskmmsmonth.aspx"), "<th>([^<]*)</th>").Select(m => m.Groups[1].Value).ToArray();
        for (int i = 5; i <= 8; i++) Assert.StartsWith(headers[i], titles[i]);
    }

    // The MMS customer count and its export show the delivered numbers that the count sums: the city staff account sends an
    // MMS to 2 numbers, 1 delivered.
    [Fact]
    public async Task MmsCustomerCountShowsTheDeliveredNumbers()
    {
        var s = await Prepare();
        var admin = await program.SignedInClient();
        await Post(program.NewClient(), "sendmms.aspx", ("action", "send"), ("userid", s.AgentId), ("account", Agent), ("password", "t123456"),
            ("mobile", "13800000311,13800000314"), ("title", "T"), ("content", "3,txt|" + Convert.ToBase64String(Encoding.UTF8.GetBytes("你好"))));
        await Until(admin, "mmsusercount.aspx?account=" + Agent, b => b.Contains($"{Agent}</td><td>地市{Run}</td><td>1</td><td>2</td><td>1</td>"));
        Assert.Matches(",1,2,1\n总计,[^,]*,2,1\n$", await Csv(admin, "excel/usermmscountexcel.aspx?action=excel&account=" + Agent));
    }
}
