using System.Net.Http.Headers;
using System.Text.RegularExpressions;

// MMS and the mobile paper (MNS): content, sending, tasks and delivery status.
[Collection("program")]
public class MmsTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];

    // An 8x8 PNG: the smallest picture the upload pages take.
    static readonly byte[] Png = Convert.FromBase64String(
        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEklEQVR4nGP4z8CAFWEXHbQSACj/P8Fu7N9hAAAAAElFTkSuQmCC");

    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    // A file post from a server form: Mono fills HtmlInputFile only on a postback, so the form's __VIEWSTATE goes along.
    static async Task<string> Upload(HttpClient client, string page, string action, string fileName, byte[] data, params (string, string)[] fields)
    {
        var viewState = Regex.Match(await client.GetStringAsync(page), "name=\"__VIEWSTATE\"[^>]*value=\"([^\"]*)\"").Groups[1].Value;
        var form = new MultipartFormDataContent { { new StringContent(viewState), "__VIEWSTATE" } };
        foreach (var (k, v) in fields) form.Add(new StringContent(v), k);
        var file = new ByteArrayContent(data);
        file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
        form.Add(file, "file1", fileName);
        return await (await client.PostAsync(page.Split('?')[0] + "?action=" + action, form)).Content.ReadAsStringAsync();
    }

    static (string, string)[] Frame(int i, string img, string text) =>
        [("img" + i, img), ("aud" + i, ""), ("txt" + i, text), ("time" + i, "3")];

    async Task<string> Picture(HttpClient admin, string title)
    {
        var uploaded = await Upload(admin, "resource_add.aspx", "upload", "p.png", Png, ("type", "0"), ("upfilenames", title));
        Assert.Contains("上传成功", uploaded);
        Assert.DoesNotContain("程序异常", uploaded);
        return Regex.Match(await admin.GetStringAsync("resource.aspx"), "title='" + title + ".png'>[^<]*</td><td><a target='_blank' href='([^']+)'").Groups[1].Value;
    }

    async Task<string> SendMms(HttpClient admin, string title, string mobiles, string startTime = "")
    {
        var img = await Picture(admin, "s" + title);
        var reply = await Post(admin, "mmssend.aspx", [("act", "save"), ("title", title), ("mobile", mobiles), ("startTime", startTime), ("mmssize", "1"), ("framenum", "1"), .. Frame(1, img, "hi <3")]);
        Assert.Contains("提交任务成功-共计" + mobiles.Split(',').Length + "条", reply);
        return title;
    }

    static Task<string> Until(Func<Task<string>> page, string expected) => ProgramFixture.Until(page, t => t.Contains(expected));

    [Fact]
    public async Task PicturesAndFramesMakeADraftThatIsEditedAndLoadedForSending()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("href=\"mmsdraft.aspx\"", await admin.GetStringAsync("left.aspx"));
        string title = "草稿" + Run, img = await Picture(admin, "图" + Run);
        Assert.StartsWith("mmsfile/res/images/", img);
        Assert.Contains(img, await admin.GetStringAsync("importimg.aspx?frameid=1"));

        var saved = await Post(admin, "mmssend.aspx", [("act", "draft"), ("title", title), ("mmssize", "1"), ("mblockalls", "2"), .. Frame(1, img, "one"), .. Frame(2, "", "two")]);
        Assert.Contains("保存成功", saved);
        Assert.DoesNotContain("程序异常", saved);
        var id = Regex.Match(await admin.GetStringAsync("mmsdraft.aspx"), "mmsid=(\\d+)' title='点击发送'>" + title + "<").Groups[1].Value;
        Assert.Contains("document.getElementById('txt2').value=UrlDecode('two')", await admin.GetStringAsync("mmssend.aspx?act=importmms&mmsid=" + id));

        Assert.Contains("编辑彩信草稿成功", await Post(admin, "mmsdraftedit.aspx?mmsid=" + id, [("act", "draft"), ("title", title + "改"), ("mmssize", "1"), ("mblockalls", "1"), .. Frame(1, img, "三")]));
        var edited = await admin.GetStringAsync("mmsdraftedit.aspx?mmsid=" + id);
        Assert.Contains("mmstitle').value='" + title + "改'", edited);
        Assert.Matches("img1'\\)\\.value='mmsfile/temp/[^']+\\.png'", edited);

        // frames take the uploaded pictures, not another picture of the site
        File.WriteAllBytes(Path.Combine(program.RunDir, "clientsite", "q" + Run + ".png"), Png);
        foreach (var (page, act) in new[] { ("mmssend.aspx", "draft"), ("mmssend.aspx", "save"), ("mmsdraftadd.aspx", "draft"), ("mmsdraftadd.aspx", "gosendmms"), ("mmsdraftedit.aspx?mmsid=" + id, "draft"), ("mmsdraftedit.aspx?mmsid=" + id, "gosendmms") })
            Assert.Contains("无效的文件路径", await Post(admin, page, [("act", act), ("title", title), ("mobile", "13800000001"), ("mmssize", "1"), ("mblockalls", "1"), ("mblock", "1"), ("framenum", "1"), .. Frame(1, "q" + Run + ".png", "x")]));
    }

    [Fact]
    public async Task SentMmsIsSplitAndReportedPerNumber()
    {
        var admin = await program.SignedInClient();
        var title = await SendMms(admin, "发" + Run, "13800000001,13800000004,13800000007");
        var done = await Until(() => admin.GetStringAsync("parentmmstask.aspx?taskName=" + title), "自动完成");
        var id = Regex.Match(done, "<TR><td style='padding-left:5px;'>(\\d+)</td><td>admin</td><td>自动完成</td><td>3 ").Groups[1].Value;
        Assert.NotEqual("", id);

        var status = await Until(() => admin.GetStringAsync("mmsstatus.aspx?taskid=" + id), "下发失败");
        Assert.Matches("13800000001</td>.*发送成功", status);
        Assert.Matches("13800000004</td>.*发送失败", status);
        Assert.Contains("UNDELIV", await admin.GetStringAsync("mmsstatustaskshow.aspx?taskid=" + id + "&status=20"));
        Assert.Contains("<div id='txtyl1'>hi &lt;3</div>", await admin.GetStringAsync("mmstaskpreviews.aspx?mmsid=" + id));

        // a business manager with the lists' rights (83, 81, download 834) resends, downloads, pauses, finishes and stops only his customers' tasks; the administrator resends any
        string st = "rs" + Run;
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "R"), ("usertype", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post(admin, "managerpower.aspx?action=edit&userid=" + sid, ("menuid", "83,834,81")));
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.DoesNotMatch("13800000001|txtyl1", await staff.GetStringAsync("mmstaskpreviews.aspx?mmsid=" + id));
        Assert.Contains("你无权下载", await staff.GetStringAsync("parentmmstask.aspx?action=download&taskid=" + id));
        Assert.Contains("你无权下载", await staff.GetStringAsync("parentdfmmstask.aspx?action=download&taskid=" + id));
        foreach (var action in new[] { "pause", "finish", "stop" })
            await staff.GetStringAsync($"parentdfmmstask.aspx?action={action}&taskid={id}");
        await staff.GetStringAsync("parentmmstask.aspx?action=send&taskid=" + id);
        Assert.Contains($"<td style='padding-left:5px;'>{id}</td><td>admin</td><td>自动完成</td>", await admin.GetStringAsync("parentmmstask.aspx?taskName=" + title));
        await admin.GetStringAsync("parentmmstask.aspx?action=send&taskid=" + id);
        Assert.Contains($"value='{id}' /> {id}</td><td>admin</td>", await admin.GetStringAsync("parentdfmmstask.aspx?titles=" + title));
    }

    [Fact]
    public async Task WaitingTaskIsRoutedPrioritisedAndStoppedWithItsSubTasks()
    {
        var admin = await program.SignedInClient();
        var title = await SendMms(admin, "定时" + Run, "13900000001,13900000002", "2030-1-1 9:00:00");
        var waiting = await Until(() => admin.GetStringAsync("parentdfmmstask.aspx?titles=" + title), "分包完成，待发送");
        var id = Regex.Match(waiting, "value='(\\d+)' /> \\d+</td><td>admin</td>").Groups[1].Value;
        var other = await SendMms(admin, "暂停" + Run, "13900000003", "2030-1-1 9:00:00");
        var id2 = Regex.Match(await Until(() => admin.GetStringAsync("parentdfmmstask.aspx?titles=" + other), "分包完成，待发送"), "value='(\\d+)' /> ").Groups[1].Value;
        Assert.Contains("暂停任务", await admin.GetStringAsync($"parentdfmmstask.aspx?action=pause&taskid={id},{id2}"));
        Assert.DoesNotContain("待发送", await admin.GetStringAsync("parentdfmmstask.aspx?titles=" + other));
        Assert.Contains("启动任务", await admin.GetStringAsync($"parentdfmmstask.aspx?action=use&taskid={id},{id2}"));
        Assert.Contains("待发送", await admin.GetStringAsync("parentdfmmstask.aspx?titles=" + title));
        // finishing a task from the sending list writes a send record for each number its waiting sub tasks hold
        Assert.Contains("完成彩信任务", await admin.GetStringAsync("parentzzmmstask.aspx?action=finish&taskid=" + id2));
        Assert.Contains("13900000003", await admin.GetStringAsync("mmsstatus.aspx?taskid=" + id2));
        var sub = Regex.Match(await admin.GetStringAsync("subdfmmstask.aspx?taskid=" + id), "subtaskid=(\\d+)").Groups[1].Value;

        Assert.Contains("设置优先级成功", await Post(admin, "submmsrepriority.aspx?action=set", ("taskid", sub), ("file", "subdfmmstask.aspx"), ("priority", "5")));
        Assert.Contains("设置优先级失败", await Post(admin, "submmsrepriority.aspx?action=set", ("taskid", sub), ("file", "subdfmmstask.aspx"), ("priority", "x")));
        // a business manager with the list's priority right (814) may not set it on a sub task of an account not his customer
        using var staff = await program.Staff(admin, "rp" + Run, "1", "81,816,814");
        Assert.Contains("无访问权限", await Post(staff, "submmsrepriority.aspx?action=set", ("taskid", sub), ("file", "subdfmmstask.aspx"), ("priority", "7")));
        var channel = Regex.Match(await admin.GetStringAsync("setmmsinterface.aspx?taskid=" + sub), "<option value=\"(\\d+)\">彩信网关通道").Groups[1].Value;
        Assert.Contains("设置接口成功", await Post(admin, "setmmsinterface.aspx?action=set", ("taskid", sub), ("file", "curmmstask.aspx"), ("interfaceid", channel)));
        Assert.Contains("设置优先级成功", await Post(admin, "mmsrepriority.aspx?action=set", ("taskid", id), ("priority", "3")));
        Assert.Contains("<td>3</td><td>等待发送</td>", await admin.GetStringAsync("curmmstask.aspx?taskid=" + id));
        Assert.Contains("无访问权限", await Post(staff, "mmsrepriority.aspx?action=set", ("taskid", id), ("priority", "7")));

        Assert.Contains("终止任务", await admin.GetStringAsync("parentdfmmstask.aspx?action=stop&taskid=" + id));
        Assert.Contains("<td>终止发送</td>", await admin.GetStringAsync("parentmmstask.aspx?taskName=" + title));
        Assert.Contains("<td>终止</td>", await admin.GetStringAsync("subdfmmstask.aspx?taskid=" + id));
    }

    [Fact]
    public async Task MobilePaperIsMadeSentAndListedApartFromMms()
    {
        var admin = await program.SignedInClient();
        string title = "手机报" + Run, img = await Picture(admin, "报" + Run);
        Assert.Contains("新增手机报草稿成功", await Post(admin, "mnsresourceadd.aspx", [("act", "draft"), ("title", title), ("mmssize", "1"), ("framenum", "1"), .. Frame(1, img, "头条"), .. Frame(16, "", "完")]));
        var id = Regex.Match(await admin.GetStringAsync("mnsresource.aspx"), "mmsid=(\\d+)' title='点击发送'>" + title + "<").Groups[1].Value;
        Assert.DoesNotContain(title, await admin.GetStringAsync("mmsdraft.aspx"));
        Assert.Contains($"loadingimport({id})' title='点击发送'>{title}</a>", await admin.GetStringAsync("commonmns.aspx"));
        Assert.Contains("<div id='txtyl1'>头条</div>", await admin.GetStringAsync("mnssend.aspx?act=importmms&mmsid=" + id));

        Assert.Contains("短信号码不能为空", await Post(admin, "mnssend.aspx?act=save", ("mmsid", id), ("mobile", "")));
        var sent = await Post(admin, "mnssend.aspx?act=save", ("mmsid", id), ("title", title), ("mobile", "13700000001,13700000003"));
        Assert.Contains("提交任务成功-共计2条", sent);
        Assert.DoesNotContain("程序异常", sent);
        Assert.Contains("提交任务成功-共计2条", await Post(admin, "mnssend.aspx?act=save", ("mmsid", id), ("title", title), ("mobile", "13700000005\r\n\r\n\r\n13700000007")));
        Assert.Contains(title, await Until(() => admin.GetStringAsync("mnsparenttask.aspx"), title));

        // A staff account's list of waiting mobile-paper tasks holds only its own and its customers' (none here).
        string st = "mn" + Run;
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "R"), ("usertype", "0"), ("payinfo", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.Contains("暂无任务", await staff.GetStringAsync("mnsparentdftask.aspx"));

        // a draft saved on the send page reports its success alone
        var saved = await Post(admin, "mnssend.aspx?act=draft", [("title", title), ("mmssize", "1"), ("mblock", "1"), .. Frame(1, img, "头条")]);
        Assert.Contains("保存成功", saved);
        Assert.DoesNotContain("程序异常", saved);

        // frames take the uploaded pictures, not another picture of the site
        File.WriteAllBytes(Path.Combine(program.RunDir, "clientsite", "p" + Run + ".png"), Png);
        foreach (var page in new[] { "mnsresourceadd.aspx", "mnssend.aspx" })
            Assert.Contains("无效的文件路径", await Post(admin, page, [("act", "draft"), ("title", title), ("mmssize", "1"), ("framenum", "1"), ("mblock", "1"), .. Frame(1, "p" + Run + ".png", ""), .. Frame(16, "", "")]));
    }

    [Fact]
    public async Task UploadsAndFormsRejectWhatTheCodeChecks()
    {
        var admin = await program.SignedInClient();
        var rejected = await Upload(admin, "resource_add.aspx", "upload", "a.txt", "text"u8.ToArray(), ("type", "0"), ("upfilenames", "t"));
        Assert.Contains("只允许上传这几种文件", rejected);
        Assert.DoesNotMatch("程序异常|history.go", rejected);
        Assert.Contains("短信号码不能为空", await Post(admin, "mmssend.aspx", ("act", "save"), ("mobile", ""), ("framenum", "1")));
        Assert.Contains("Input string was not in a correct format", await Post(admin, "mmsdraftadd.aspx", ("act", "gosendmms"), ("mblock", "x")));
        Assert.Contains("设置失败。数据丢失或号码为空", await Post(admin, "taskstatusuploadesmms.aspx?action=repeatees", ("taskid", "1")));
    }

    // The edit and send views hold every field that their loaders fill with the saved draft's values, and post the byte
    // count that the loaders put in hmmssize (the picture's bytes and the text's characters) as mmssize (the code stores bytes).
    [Fact]
    public async Task EditViewsHoldEveryFieldTheirLoadersFill()
    {
        var admin = await program.SignedInClient();
        string title = "载" + Run, img = await Picture(admin, "载" + Run);
        Assert.Contains("新增手机报草稿成功", await Post(admin, "mnsresourceadd.aspx", [("act", "draft"), ("title", title), ("mmssize", "1"), ("framenum", "1"), .. Frame(1, img, "头"), .. Frame(16, "", "尾")]));
        Assert.Contains("保存成功", await Post(admin, "mmssend.aspx", [("act", "draft"), ("title", title), ("mmssize", "1"), ("mblockalls", "1"), .. Frame(1, img, "一二")]));
        var mns = Regex.Match(await admin.GetStringAsync("mnsresource.aspx"), "mmsid=(\\d+)' title='点击发送'>" + title + "<").Groups[1].Value;
        var mms = Regex.Match(await admin.GetStringAsync("mmsdraft.aspx"), "mmsid=(\\d+)' title='点击发送'>" + title + "<").Groups[1].Value;
        foreach (var (page, text) in new[] { ("mnsresourceedit.aspx?act=initmns&mmsid=" + mns, "txt16').value='尾'"),
            ("mmsdraftedit.aspx?mmsid=" + mms, "txt1').value=UrlDecode('%d2%bb%b6%fe')"), ("mmssend.aspx?act=importmms&mmsid=" + mms, "txt1').value=UrlDecode('%d2%bb%b6%fe')") })
        {
            var html = await admin.GetStringAsync(page);
            Assert.Contains("title').value='" + title + "'", html);
            Assert.Contains(text, html);
            Assert.Contains("document.getElementById('hmmssize').value=" + (Png.Length + 2) + ";", html);
            Assert.Contains("name=\"mmssize\" id=\"hmmssize\"", html);
            foreach (Match m in Regex.Matches(html, "getElementById\\('(\\w+)'\\)\\.(?:value|src)="))
                Assert.Contains("id=\"" + m.Groups[1].Value + "\"", html);
        }
    }

    [Fact]
    public async Task TaskNumbersAreShown()
    {
        var admin = await program.SignedInClient();
        var title = await SendMms(admin, "号码" + Run, "13800000011,13300000012,13000000013");
        var list = await Until(() => admin.GetStringAsync("parentmmstask.aspx?taskName=" + title), "getMMSMobiles.aspx?action=yd");
        // the gateway files the task's numbers when it splits the task
        var all = Regex.Match(list, "getmobiles\\('查看所有号码','([^']+)'").Groups[1].Value;
        Assert.Contains(">13800000011\r\n13300000012\r\n13000000013</textarea>", await Until(() => admin.GetStringAsync(all), "13000000013</textarea>"));
    }

    // A mobile paper of two content frames and its end frame loads into the edit view with both content frames: 帧数 starts
    // at 1 and the loader adds one frame for each after the first, so a save keeps them.
    [Fact]
    public async Task MobilePaperEditKeepsEveryContentFrame()
    {
        var admin = await program.SignedInClient();
        var title = "两帧" + Run;
        Assert.Contains("新增手机报草稿成功", await Post(admin, "mnsresourceadd.aspx", [("act", "draft"), ("title", title), ("mmssize", "1"), ("framenum", "2"), .. Frame(1, "", "甲"), .. Frame(2, "", "乙"), .. Frame(16, "", "尾")]));
        var id = Regex.Match(await admin.GetStringAsync("mnsresource.aspx"), "mmsid=(\\d+)' title='点击发送'>" + title + "<").Groups[1].Value;
        var html = await admin.GetStringAsync("mnsresourceedit.aspx?act=initmns&mmsid=" + id);
        Assert.Contains("id=\"framenum\" value=\"1\"", html);
        Assert.Single(Regex.Matches(html, "addmms\\(\\);"));
        Assert.Contains("txt2').value='乙'", html);
    }

    // The operator's own voucher of an MMS recharge (彩信扣费) or deduction (彩信退还) holds its balance after the points it gave or
    // got back: a new staff account (payinfo 1, no points) gives 37 and takes back 13.
    [Fact]
    public async Task MmsRechargeVouchersHoldTheOperatorsBalanceAfterIt()
    {
        var admin = await program.SignedInClient();
        string st = "mr" + Run, id = await RechargeTests.AddCustomer(admin, "mc" + Run);
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "R"), ("usertype", "0"), ("payinfo", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post(admin, "managerpower.aspx?action=edit&userid=" + sid, ("menuid", "414")));
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        foreach (var (type, point, row) in new[] { ("充值", "37", "<td>-37</td><td>-37</td>"), ("扣除", "13", "<td>13</td><td>-24</td>") })
        {
            Assert.Contains(type + "彩信成功", await Post(staff, "mmsrecharge.aspx", ("action", "charge"), ("userid", id), ("parentuserid", sid), ("remainpoint", "0"),
                ("point", point), ("money", "1"), ("price", "0.1"), ("remark", "m"), ("chargeType", type), ("cylaniastr", "")));
            Assert.Contains(row, await admin.GetStringAsync("vouchers.aspx?account=" + st + "&vouchertype=" + (type == "充值" ? "彩信扣费" : "彩信退还")));
        }
    }
}
