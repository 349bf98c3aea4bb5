using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// Sending SMS: send.aspx and the pages it posts to (submitsms.aspx hands the task to the platform's send
// interface smsapis.aspx through ClientSms), numbers from files, personalised (p2p) sending and loop sending.
[Collection("program")]
public class SendSmsTests(ProgramFixture program)
{
    static int serial;

    // A signed-in browser; a page that finds the session gone ("登陆失效") is asked again after signing in anew.
    sealed class User(HttpClient client, string query)
    {
        public async Task SignIn() => Assert.Contains("Index.aspx", await client.GetStringAsync("chklogin.aspx?action=houtailogin&" + query));
        public Task<string> Get(string url) => Retry(() => client.GetStringAsync(url));
        public Task<string> Post(string url, params (string Key, string Value)[] form) =>
            Retry(async () => await (await client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Key, f.Value))))).Content.ReadAsStringAsync());

        // Posts a file through the page's server form as a browser does: its view state, its fields and the input file1.
        public Task<string> Upload(string page, string fileName, byte[] data, params (string Key, string Value)[] fields) => Retry(async () =>
        {
            var html = await client.GetStringAsync(page);
            var content = new MultipartFormDataContent
            {
                { new StringContent(Regex.Match(html, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value), "__VIEWSTATE" },
            };
            foreach (var (k, v) in fields) content.Add(new StringContent(v), k);
            content.Add(new ByteArrayContent(data), "file1", fileName);
            var action = WebUtility.HtmlDecode(Regex.Match(html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return await (await client.PostAsync(action, content)).Content.ReadAsStringAsync();
        });

        async Task<string> Retry(Func<Task<string>> send)
        {
            var body = await send();
            if (!body.Contains("登陆失效")) return body;
            await SignIn();
            return await send();
        }
    }

    async Task<User> Admin()
    {
        var user = new User(program.NewClient(), "account=admin&password=admin123&userid=10");
        await user.SignIn();
        return user;
    }

    static string Unique(string text) => text + Interlocked.Increment(ref serial) + DateTime.Now.Ticks % 100000;

    // A one-sheet .xlsx with the given rows (numbers as numbers, text inline).
    static byte[] Xlsx(params object[][] rows)
    {
        static string Cell(int r, int c, object v) => v is string s
            ? $"<c r=\"{(char)('A' + c)}{r + 1}\" t=\"inlineStr\"><is><t>{WebUtility.HtmlEncode(s)}</t></is></c>"
            : $"<c r=\"{(char)('A' + c)}{r + 1}\"><v>{v}</v></c>";
        var sheet = string.Concat(rows.Select((row, r) => $"<row r=\"{r + 1}\">" + string.Concat(row.Select((v, c) => Cell(r, c, v))) + "</row>"));
        const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        var parts = new Dictionary<string, string>
        {
            ["[Content_Types].xml"] = "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>",
            ["_rels/.rels"] = $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>",
            ["xl/workbook.xml"] = $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{rel}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>",
            ["xl/_rels/workbook.xml.rels"] = $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"{rel}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>",
            ["xl/worksheets/sheet1.xml"] = $"<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>{sheet}</sheetData></worksheet>",
        };
        using var ms = new MemoryStream();
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create))
            foreach (var (name, xml) in parts)
                using (var w = new StreamWriter(zip.CreateEntry(name).Open())) w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml);
        return ms.ToArray();
    }

    [Fact]
    public async Task SendWritesTheTaskWithItsCount()
    {
        var admin = await Admin();
        var page = await admin.Get("send.aspx");
        Assert.Contains("action=\"submitsms.aspx\"", page);
        Assert.Contains("uploadtxt.aspx?uploadtypes=1", page);
        var content = Unique("您的验证码是");
        // Numbers from an address-book group (group.aspx, customeradd.aspx), as send.aspx and import.aspx take them.
        var name = Unique("发送组");
        Assert.Contains("添加建立群组成功", await admin.Post("group.aspx?action=add", ("groupname", name)));
        var group = Regex.Match(await admin.Get("group.aspx"), @"d\.add\((\d+),0,'" + name + "'").Groups[1].Value;
        foreach (var m in new[] { "13800138010", "13900139010" })
            Assert.Contains("添加联系人成功", await admin.Post("customeradd.aspx?action=addcustomer", ("groupid", group), ("clientname", "c" + m), ("mobile", m)));
        Assert.Contains("13800138010,13900139010", await admin.Get("send.aspx?action=selgroup&selgroup=" + group));
        // the contact tree's 发送 link: the list's leading "as" mark stays out of the box
        Assert.Contains(">13800138010,13900139010</textarea>", await admin.Get("send.aspx?action=group&groupid=" + group));
        Assert.Contains("value=\"13800138010,13900139010\"", await admin.Post("import.aspx", ("checkbox", group)));
        // Typed numbers are added one a line, separators inside a number taken out; sent at a set time, so it waits in the list.
        var left = await admin.Post("submitsms.aspx", ("taskName", "t"), ("startTime", "2030-01-01 09:00:00"), ("msgcontent", content),
            ("mobile", "13800138010\r\n13900139010\r\n137-0013-7010"), ("iscall", "0"), ("checkcontent", "0"), ("telephonenumber", "0"));
        Assert.Matches(@"^-?\d+$", left.Trim());
        Assert.Matches(@"<td>admin</td><td>3</td><td>3</td>(?:(?!value=').)*?2030-01-01 09:00:00(?:(?!value=').)*?" + Regex.Escape(content),
            await admin.Get("parentdftaskmy.aspx"));
    }

    [Fact]
    public async Task BadContentNumbersAndBalanceAreTurnedAway()
    {
        var admin = await Admin();
        Assert.Contains("短信内容不能为空", await admin.Post("submitsms.aspx", ("msgcontent", ""), ("mobile", "13800138000")));
        // checkMobile.aspx counts right, wrong and repeated numbers and hands the wrong ones back for the error box.
        var check = await admin.Post("checkMobile.aspx", ("mobiles", "13800138000\r\n13800138000\r\nabc\r\n13900139000"), ("errmobile", ""));
        Assert.Contains("正确号码：2,错误号码：1,重复号码：1", check);
        Assert.Contains("document.getElementById('errmobile').value = 'abc';", check);
        Assert.Contains("提交任务成功-共计3条", await admin.Post("checkvalidate.aspx", ("checkmobile", "13800138000\r\n139-0013-9000,137 0013 7000,")));
        // A prepaid account (manageradd.aspx, payinfo 0) with nothing left is refused.
        var account = "pre" + Interlocked.Increment(ref serial) + DateTime.Now.Ticks % 10000;
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", ("account", account), ("password", "t123456"), ("realname", "预付"),
            ("usertype", "0"), ("payinfo", "0"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000011")));
        var id = Regex.Match(await admin.Get("manager.aspx"), account + @"</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        var prepaid = new User(program.NewClient(), $"account={account}&password=t123456&userid={id}");
        await prepaid.SignIn();
        Assert.Contains("账户余额不足", await prepaid.Post("submitsms.aspx", ("msgcontent", "hi"), ("mobile", "13800138000")));
    }

    // The settings form as config.aspx shows it.
    static Dictionary<string, string> Form(string html)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(html, "<input type=\"(?:text|hidden)\" name=\"(\\w+)\" value=\"([^\"]*)\""))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        foreach (Match m in Regex.Matches(html, "<textarea name=\"(\\w+)\"[^>]*>([^<]*)</textarea>"))
            form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
        return form;
    }

    // Saves config.aspx and waits until the site's checker has reloaded Application["config"] (every ~10 s).
    async Task SaveConfig(User admin, Dictionary<string, string> form)
    {
        var log = Path.Combine(program.RunDir, "clientsite", "App_Data", "logs", "info", DateTime.Now.ToString("yyyyMMdd") + ".log");
        int Reloads() => File.Exists(log) ? Regex.Matches(File.ReadAllText(log), "重新加载获取config").Count : 0;
        int before = Reloads();
        Assert.Contains("设置成功", await admin.Post("config.aspx?action=config", form.Select(f => (f.Key, f.Value)).ToArray()));
        await ProgramFixture.Until(() => Reloads() != before);
    }

    [Fact]
    public async Task AHeldTaskWaitsForAuditAndTheOperatorIsMailed()
    {
        var admin = await Admin();
        var smtp = Regex.Match(program.Output, @"smtp: 127\.0\.0\.1:(\d+) mail into (\S+)");
        Assert.Contains("设置告警信息成功", await admin.Post("alarmConfig.aspx", ("action", "config"), ("IsUse", "1"), ("FormEmail", "ops@sms.example"),
            ("FromName", "Ops"), ("SmtpName", "ops@sms.example"), ("SmtpPwd", "pw"), ("SmtpHost", "127.0.0.1"), ("SmtpPort", smtp.Groups[1].Value),
            ("UseSSL", "0"), ("SendAsync", "0"), ("mobile", ""), ("email", "audit@sms.example")));
        var saved = Form(await admin.Get("config.aspx"));
        saved["timesWhiteStartNum"] = "2";
        // A text without one of the listed words waits for review.
        await SaveConfig(admin, new(saved) { ["containstextused"] = "1", ["containstextsends"] = "1", ["containstextusedtext"] = "退订" });
        try
        {
            var dir = smtp.Groups[2].Value;
            int mails = Directory.Exists(dir) ? Directory.GetFiles(dir).Length : 0;
            var held = Unique("新品上市");
            Assert.Matches(@"^-?\d+$", (await admin.Post("submitsms.aspx", ("msgcontent", held), ("mobile", "13800138040\r\n13900139040"))).Trim());
            Assert.Matches(@"<td>2/2</td>(?:(?!value=').)*?" + Regex.Escape(held), await admin.Get("parentdftaskneedcheck.aspx"));
            string mail = "";
            await ProgramFixture.Until(() => Directory.Exists(dir) && Directory.GetFiles(dir).Length != mails);
            mail = File.ReadAllText(Directory.GetFiles(dir).OrderBy(File.GetLastWriteTimeUtc).Last());
            Assert.Contains("X-Rcpt-To: <audit@sms.example>", mail);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(held)), mail);
            // With the word the task goes out without review.
            var passed = Unique("新品上市，回T退订");
            await admin.Post("submitsms.aspx", ("msgcontent", passed), ("mobile", "13800138041"));
            Assert.DoesNotContain(passed, await admin.Get("parentdftaskneedcheck.aspx"));
        }
        finally
        {
            await SaveConfig(admin, saved);
        }
    }

    [Fact]
    public async Task NumbersComeFromTxtAndExcelFiles()
    {
        var admin = await Admin();
        var txt = Encoding.UTF8.GetBytes("13800138000\r\n13900139000\r\n123\r\n13800138000\r\n");
        const string picked = "alert('共计导入2个接受号码','');parent.setPhone('13800138000,13900139000', '1', '1');";
        const string uploadtxt = "uploadtxt.aspx?uploadtypes=1&retsstatus=1";
        Assert.Contains(picked, await admin.Upload(uploadtxt, "n.txt", txt, ("uploadtypes", "1"), ("retsstatus", "1")));
        Assert.Contains("导入号码失败", await admin.Upload(uploadtxt, "n.csv", txt, ("uploadtypes", "1"), ("retsstatus", "1")));
        Assert.Contains("数据丢失", await admin.Upload(uploadtxt, "n.txt", txt));
        var xlsx = Xlsx(["13800138000"], [13900139000L], ["bad"], ["13800138000"]);
        Assert.Contains(picked, await admin.Upload("uploadexcel.aspx?uploadtypes=1&retsstatus=1", "n.xlsx", xlsx, ("uploadtypes", "1"), ("retsstatus", "1")));
        // upload.aspx keeps every distinct entry of ten characters or more, unchecked.
        Assert.Contains("共计导入3个接受号码", await admin.Upload("upload.aspx", "n.txt", Encoding.UTF8.GetBytes("13800138000\r\nabcdefghijk\r\n123\r\n13900139000")));
    }

    [Fact]
    public async Task PersonalisedSendingTakesOneTextPerNumber()
    {
        var admin = await Admin();
        Assert.Contains("p2pupload.aspx", await admin.Get("p2psend_2.aspx"));
        var upload = await admin.Upload("p2pupload.aspx", "p.txt", Encoding.UTF8.GetBytes("13800138020,张先生您好\r\n13900139020 李女士您好\r\n12\r\n"));
        var m = Regex.Match(upload, @"parent\.setChildMsg\('[^']*','(\d+)','(\d+)','[^']*','([^']+)','1'\)");
        Assert.Equal(("2", "2"), (m.Groups[1].Value, m.Groups[2].Value));
        Assert.Equal("2", (await admin.Post("p2psubmit2sms.aspx", ("taskName", "p"), ("startTime", ""), ("uploadsfilesnames", m.Groups[3].Value))).Trim());
        Assert.Contains("短信内容不能为空", await admin.Post("p2psubmit2sms.aspx", ("uploadsfilesnames", "")));
        // A sheet with a header row and a template: [(A)] takes the row's column A.
        var sheet = Xlsx(["姓名", "手机", "金额"], ["张三", "13800138021", "100"], ["李四", "13900139021", "200"]);
        var filled = Regex.Match(await admin.Upload("p2pimpexcel3.aspx", "p.xlsx", sheet, ("phoneRow", "1"), ("content", "[(A)]您好，金额[(C)]")),
            @"parent\.setChildMsg\('([^']*)','(\d+)'");
        Assert.Equal("13800138021\t张三您好，金额100\r\n13900139021\t李四您好，金额200", Uri.UnescapeDataString(filled.Groups[1].Value.Replace('+', ' ')));
        Assert.Contains("指定的号码列超出范围", await admin.Upload("p2pimpexcel3.aspx", "p.xlsx", sheet, ("phoneRow", "5"), ("content", "x")));
        // A header row with a blank cell in the middle (over the numbers), from .xls and .xlsx alike.
        foreach (var (book, name) in new (NPOI.SS.UserModel.IWorkbook, string)[] { (new NPOI.HSSF.UserModel.HSSFWorkbook(), "p.xls"), (new NPOI.XSSF.UserModel.XSSFWorkbook(), "p.xlsx") })
        {
            var rows = book.CreateSheet("号码");
            var header = rows.CreateRow(0);
            header.CreateCell(0).SetCellValue("姓名");
            header.CreateCell(2).SetCellValue("金额");
            var row = rows.CreateRow(1);
            row.CreateCell(0).SetCellValue("张三");
            row.CreateCell(1).SetCellValue("13800138022");
            row.CreateCell(2).SetCellValue("100");
            var file = new MemoryStream();
            book.Write(file);
            Assert.Contains("13800138022\t张三您好，金额100", Uri.UnescapeDataString(await admin.Upload("p2pimpexcel3.aspx", name, file.ToArray(), ("phoneRow", "1"), ("content", "[(A)]您好，金额[(C)]"))));
        }
    }

    [Fact]
    public async Task LoopSendingIsSavedAndListed()
    {
        var admin = await Admin();
        var content = Unique("每周提醒");
        var saved = await admin.Post("loopsend.aspx", ("action", "add"), ("cyctype", "每周"), ("week", "周一"), ("hour", "9"),
            ("minute", "30"), ("msgcontent", content), ("mobile", "13800138030\r\n139-0013-9030"), ("starttime", ""), ("endtime", ""));
        Assert.Contains("添加循环短信成功", saved);
        Assert.DoesNotContain("程序异常", saved);
        Assert.Matches("<td>周一9时30分</td>(?:(?!</TR>).)*13800138030,13900139030(?:(?!</TR>).)*" + content, await admin.Get("looptask.aspx"));
        Assert.Contains("程序异常，上传失败", await admin.Post("loopsend.aspx", ("action", "add"), ("cyctype", "每日"), ("hour", "9"), ("minute", "0"),
            ("msgcontent", "x"), ("mobile", "13800138000"), ("starttime", "not a date")));
    }

    [Fact]
    public async Task QuickSendHandsTheTaskToThePlatform()
    {
        var admin = await Admin();
        var content = Unique("快速发送");
        Assert.Contains("提交任务成功", await admin.Post("csmssend.aspx", ("action", "send"), ("taskName", "q"), ("startTime", "2030-01-02 09:00:00"),
            ("msgcontent", content), ("mobile", "13800138050\r\n139-0013-9050")));
        Assert.Matches(@"<td>admin</td><td>2</td><td>2</td>(?:(?!value=').)*?2030-01-02 09:00:00(?:(?!value=').)*?" + Regex.Escape(content),
            await admin.Get("parentdftaskmy.aspx"));
    }

    [Fact]
    public async Task SegmentSendingTakesTheNumbersOfASentTaskByStatus()
    {
        var admin = await Admin();
        var content = Unique("分段重发");
        var sent = await admin.Post("smsapis.aspx", ("action", "send"), ("userid", "10"), ("account", "admin"), ("password", "admin123"),
            ("mobile", "13800138061,13800138067,13800138064"), ("content", content), ("sendTime", ""));
        var id = Regex.Match(sent, @"<taskID>(\d+)</taskID>").Groups[1].Value;
        var page = await ProgramFixture.Until(() => admin.Get($"segment.aspx?action=resend&taskid={id}&status="), p => p.Contains("13800138064"));
        Assert.Contains(content + "</textarea>", page);
        Assert.Contains(">13800138061,13800138067,13800138064</textarea>", page);
        // the codes the page names: 2 提交失败 (rejected), 20 发送失败 (undelivered)
        Assert.Contains(">13800138067</textarea>", await admin.Get($"segment.aspx?action=resend&taskid={id}&status=2"));
        Assert.Contains(">13800138064</textarea>", await admin.Get($"segment.aspx?action=resend&taskid={id}&status=20"));
    }

    // The Excel 2003 import (impexcel.aspx) reads the first sheet through OleDb, its first row being the column names.
    [Fact]
    public async Task Excel2003NumbersComeThroughOleDb()
    {
        var admin = await Admin();
        var book = new NPOI.HSSF.UserModel.HSSFWorkbook();
        var sheet = book.CreateSheet("号码");
        sheet.CreateRow(0).CreateCell(0).SetCellValue("手机");
        sheet.CreateRow(1).CreateCell(0).SetCellValue(13800138050d);
        sheet.CreateRow(2).CreateCell(0).SetCellValue("13900139050");
        var xls = new MemoryStream();
        book.Write(xls);
        Assert.Contains("alert('共计导入2个接受号码','');parent.setPhone('13800138050,13900139050');", await admin.Upload("impexcel.aspx", "n.xls", xls.ToArray()));
        Assert.Contains("导入号码失败", await admin.Upload("impexcel.aspx", "n.xls", Encoding.UTF8.GetBytes("13800138050\r\n")));
    }

    [Fact]
    public async Task APersonalisedTaskDeliversEachNumberItsOwnText()
    {
        var admin = await Admin();
        Task<string> Until(string url, string text) => ProgramFixture.Until(() => admin.Get(url), b => b.Contains(text));
        // the last digit sets the report
        var u = (DateTime.Now.Ticks % 100000).ToString("D5");
        string yd = "138" + u + "001", lt = "186" + u + "004", dx = "189" + u + "007";
        var upload = await admin.Upload("p2pupload.aspx", "p.txt", Encoding.UTF8.GetBytes($"{yd},甲{u}您好\r\n{lt},乙{u}您好\r\n{dx},丙{u}您好\r\n"));
        var file = Regex.Match(upload, @"parent\.setChildMsg\('[^']*','\d+','\d+','[^']*','([^']+)','1'\)").Groups[1].Value;
        Assert.Equal("3", (await admin.Post("p2psubmit2sms.aspx", ("taskName", "p"), ("startTime", ""), ("uploadsfilesnames", file))).Trim());

        var task = Regex.Match(await Until("statustask.aspx?mobile=" + dx, "MK:0001"), $"padding-left:5px;'>(\\d+)</td>(?:(?!</TR>).)*<td>{dx}</td>").Groups[1].Value;
        var status = await Until("status.aspx?taskid=" + task, "发送成功");
        Assert.Matches($"<td>{yd}</td>(?:(?!</TR>).)*发送成功(?:(?!</TR>).)*>甲{u}您好<", status);
        Assert.Matches($"<td>{lt}</td>(?:(?!</TR>).)*发送失败(?:(?!</TR>).)*>乙{u}您好<", status);
        Assert.Matches($"<td>{dx}</td>(?:(?!</TR>).)*提交失败(?:(?!</TR>).)*>丙{u}您好<", status);
    }

    // submitsms.aspx takes a task of more than 70 characters (the fields sort.aspx's script posts) from an account
    // with long SMS (manageradd gives islongsms 1); the first account may not send it.
    [Fact]
    public async Task LongSmsIsSentOnlyByAnAccountWithLongSms()
    {
        var admin = await Admin();
        var account = Unique("long");
        Assert.Contains("添加员工成功", await admin.Post("manageradd.aspx?action=add", ("account", account), ("password", "t123456"), ("realname", "长短信"),
            ("usertype", "0"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000012")));
        var id = Regex.Match(await admin.Get("manager.aspx"), account + @"</td>.*?userid=(\d+)", RegexOptions.Singleline).Groups[1].Value;
        var sender = new User(program.NewClient(), $"account={account}&password=t123456&userid={id}");
        await sender.SignIn();
        (string, string)[] task = [("taskName", "超长"), ("startTime", ""), ("msgcontent", string.Concat(Enumerable.Repeat("超长短信内容，", 16))), ("mobile", "13800138000\n13900139000"), ("checkcontent", "0")];
        Assert.Matches(@"^-?\d+$", await sender.Post("submitsms.aspx", task));
        Assert.Contains("该账号不支持长短", await admin.Post("submitsms.aspx", task));
    }

    // A notice (userNoticeSend.aspx) writes its task and its sub task itself: each number gets it once.
    [Fact]
    public async Task ANoticeGoesOnceToEachNumber()
    {
        var admin = await Admin();
        var channel = Unique("notice");
        Assert.Contains("添加通道成功", await admin.Post("interfaceadd.aspx", ("action", "add"), ("template", "1"), ("interfaceName", channel), ("ismms", "0"),
            ("interfacetype", "1"), ("manageuserid", "10"), ("payinfo", "1"), ("point", "1000"), ("priority", "3"), ("bc_URL", "http://127.0.0.1/sms")));
        var id = Regex.Match(await admin.Get("interface.aspx"), "value='(\\d+)\\|\\d+' />\\d+</td><td[^>]*>" + channel + "</td>").Groups[1].Value;
        await admin.Get("interface.aspx?action=use&interfaceid=" + id);
        string a = "1390" + (DateTime.Now.Ticks % 1000000).ToString("D6") + "1", b = a[..10] + "2";
        Assert.Contains("发送成功", await admin.Post("userNoticeSend.aspx", ("action", "send"), ("interfaceid", id), ("mobile", a + "\r\n" + b), ("msgcontent", "通知" + a)));
        var sent = await ProgramFixture.Until(() => admin.Get("statustask.aspx?mobile=" + a), s => s.Contains("DELIVRD"));
        Assert.Single(Regex.Matches(sent, $"<td>{a}</td>"));
    }
}
