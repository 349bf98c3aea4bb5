using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

// HTTP APIs and web services for client programs: a client program calls them with its userid, account and
// password; what it sends the gateway stand-in sends, and its reports and replies come back through the APIs.
[Collection("program")]
public class ApiTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];
    static int serial;
    readonly HttpClient api = program.NewClient();

    static ApiTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    // The first form of a page as a browser sends it (text inputs with their values, first or selected options), some fields set.
    static async Task<string> Submit(HttpClient client, string page, string action, params (string Key, string Value)[] set)
    {
        var html = await client.GetStringAsync(page);
        html = html[html.IndexOf("<form", StringComparison.Ordinal)..];
        var form = Regex.Matches(html, "<input type=\"(?:text|hidden)\" name=\"(\\w+)\" value=\"([^\"]*)\"").Select(m => (m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)))
            .Concat(Regex.Matches(html, "<select name=\"(\\w+)\">(.*?)</select>", RegexOptions.Singleline)
                .Select(m => (m.Groups[1].Value, Regex.Match(m.Groups[2].Value, "value=['\"]([^'\"]*)").Groups[1].Value)))
            .Where(f => !set.Any(s => s.Key == f.Item1)).Concat(set);
        return await (await client.PostAsync(action, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Item1, f.Item2))))).Content.ReadAsStringAsync();
    }

    // A prepaid customer added by the operator (useraddFast.aspx), its SMS and MMS points recharged; its API query string.
    async Task<string> Customer(int sms, int mms = 0)
    {
        using var admin = await program.SignedInClient();
        var account = "api" + Run + Interlocked.Increment(ref serial);
        Assert.Contains("添加客户成功", await Submit(admin, "useraddFast.aspx", "useraddFast.aspx?action=add", ("account", account),
            ("password", "pw" + account), ("realname", "R" + account), ("company", "Co" + account), ("mobile", "13800000000")));
        var id = Regex.Match(await admin.GetStringAsync("user.aspx?account=" + account), "usershow.aspx\\?userid=(\\d+)'>" + account + "<").Groups[1].Value;
        foreach (var (page, point) in new[] { ("recharge.aspx", sms), ("mmsrecharge.aspx", mms) })
            if (point > 0)
                Assert.Contains("成功", await Submit(admin, $"{page}?payinfo=0&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={id}&parentuserid=10&cylaniastr=",
                    page, ("point", point.ToString()), ("money", "1"), ("price", "0.05"), ("remark", "api"), ("chargeType", "充值")));
        return $"userid={id}&account={account}&password=pw{account}";
    }

    Task<string> Get(string url) => api.GetStringAsync(url);

    // Calls a queue API (it hands each report or reply out once) until all the expected texts have come.
    async Task<string> Collect(string url, params string[] expected)
    {
        var all = "";
        await ProgramFixture.Until(async () => all += await Get(url), a => expected.All(a.Contains));
        foreach (var e in expected) Assert.Contains(e, all);
        return all;
    }

    // status_api.aspx and call_api.aspx take userid, account and password DES-encrypted with the key in their code.
    static string Des(string text)
    {
        using var des = DES.Create();
        des.Key = des.IV = Encoding.ASCII.GetBytes("CHANGEME");
        var data = Encoding.UTF8.GetBytes(text);
        return Uri.EscapeDataString(Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length)));
    }

    static string Sent(int left) => $"<returnstatus>Success</returnstatus>\n <message>ok</message>\n <remainpoint>{left}</remainpoint>";

    [Fact]
    public async Task SmsIsSentThroughEachHttpApi()
    {
        var q = await Customer(100);
        // A task for later waits split (issend 6): sms_send_api hands it out once, to a client program that sends it itself.
        Assert.Contains(Sent(98), await Get($"sms.aspx?action=send&{q}&mobile=13800138000,13900139000&content=later&sendTime=2030-01-01%2009:00:00"));
        var pulled = await ProgramFixture.Until(() => Get("sms_send_api.aspx?action=sms_get_sends&" + q), p => p.Contains("\"OK\""));
        Assert.Contains("\"mobiles\":\"13800138000,13900139000\",\"contents\":\"later\"", pulled);
        Assert.Contains("不存在需要发送信息", await Get("sms_send_api.aspx?action=sms_get_sends&" + q));

        var left = 98;
        foreach (var page in new[] { "sms.aspx", "sm.aspx", "smsapis.aspx", "weixs.aspx", "smssend.aspx" })
            Assert.Contains(Sent(--left), await Get($"{page}?action=send&{q}&mobile=13800138000&content=hi"));
        Assert.Contains("\"returnstatus\":\"Success\",\"message\":\"ok\",\"remainpoint\":\"92\"", await Get($"smsjson.aspx?action=send&{q}&mobile=13800138000&content=hi"));
        // One text per number: p2p.aspx a line each (number, tab, text); smsp2pGbk number|||text|||||number|||text.
        Assert.Contains("<remainpoint>90</remainpoint>\n <taskID>", await Get($"p2p.aspx?action=send&{q}&mobileContentList=" + Uri.EscapeDataString("13800138000\t张三好\r\n13900139000\t李四好")));
        Assert.Contains("<successCounts>2</successCounts>", await Get($"smsp2pGbk.aspx?action=sendp2p&{q}&p2pcontent=" + Uri.EscapeDataString("13800138000|||张三好|||||13900139000|||李四好")));
        var gbk = await api.GetAsync($"smsp2pGbk.aspx?action=send&{q}&mobile=13800138000,13900139000&content=hi");
        Assert.Equal("gb2312", gbk.Content.Headers.ContentType?.CharSet);
        Assert.Contains("<remainpoint>86</remainpoint>", await gbk.Content.ReadAsStringAsync());
        Assert.Contains("<payinfo>预付费</payinfo>\n <overage>86</overage>\n <sendTotal>100</sendTotal>", await Get("sms.aspx?action=overage&" + q));
        // The program changes its password through smsapis.aspx; from then on the new one signs in.
        var pw = q[(q.IndexOf("password=") + 9)..];
        Assert.Contains("密码修改成功", await Get($"smsapis.aspx?action=changespwd&{q}&newpwd=n{pw}&renewpwd=n{pw}"));
        Assert.Contains("<overage>86</overage>", await Get("sms.aspx?action=overage&" + q.Replace("password=", "password=n")));
    }

    [Fact]
    public async Task AQuoteInAPulledTaskKeepsTheJsonValid()
    {
        var q = await Customer(10);
        await Get($"sms.aspx?action=send&{q}&mobile=13800138000&content=say%20%22hi%22&sendTime=2030-01-01%2009:00:00");
        var pulled = await ProgramFixture.Until(() => Get("sms_send_api.aspx?action=sms_get_sends&" + q), p => p.Contains("\"OK\""));
        Assert.Equal("say \"hi\"", System.Text.Json.JsonDocument.Parse(pulled).RootElement.GetProperty("contents").GetString());
    }

    // A pattern in the all-channel blocked words (keywordedit.aspx's keywordz) is found once the site reloads the words.
    [Fact]
    public async Task APatternBlockedWordIsFoundByTheCheckApi()
    {
        var q = await Customer(0);
        using var admin = await program.SignedInClient();
        var id = Regex.Match(await admin.GetStringAsync("keyword.aspx"), "isclearkeyw\\((\\d+),-1\\)").Groups[1].Value;
        var form = new Dictionary<string, string> { ["keywordid"] = id, ["InterfaceID"] = "-1", ["keyword"] = "", ["keywordz"] = $"kw{Run}[0-9]+" };
        Assert.Contains("屏蔽词编辑成功", await (await admin.PostAsync("keywordedit.aspx?action=add", new FormUrlEncodedContent(form))).Content.ReadAsStringAsync());
        var check = $"checksInterface.aspx?action=checkkeyword&{q}&content=kw{Run}42";
        Assert.Contains($"包含屏蔽字符：kw{Run}42", await ProgramFixture.Until(() => Get(check), c => c.Contains("包含屏蔽字符")));
    }

    [Fact]
    public async Task AClientProgramChangesItsPasswordThroughSmsAspx()
    {
        var q = await Customer(0);
        Assert.Contains("密码修改成功", await Get($"sms.aspx?action=changespwd&{q}&newpwd=new{Run}&renewpwd=new{Run}"));
        Assert.Contains("<payinfo>预付费</payinfo>", await Get("sms.aspx?action=overage&" + Regex.Replace(q, "password=\\w+", "password=new" + Run)));
    }

    [Fact]
    public async Task StatusReportsAndRepliesComeBackThroughTheApis()
    {
        var q = await Customer(100);
        // The gateway stand-in's rule: a number ending in 4 is not delivered, one ending in 8 replies "TD".
        var task = Regex.Match(await Get($"sms.aspx?action=send&{q}&mobile=13800138001,13900139004,13700137008&content=hi"), "<taskID>(\\d+)<").Groups[1].Value;
        var reports = await Collect("statusApi.aspx?action=query&" + q, "13800138001", "13900139004", "13700137008");
        Assert.Contains($"<mobile>13900139004</mobile>\n <taskid>{task}</taskid>\n <status>20</status>", reports);
        Assert.Contains($"<mobile>13800138001</mobile>\n <taskid>{task}</taskid>\n <status>10</status>", reports);
        Assert.DoesNotContain("<statusbox>", await Get("statusApi.aspx?action=query&" + q));
        var undelivered = await Get($"statusApiGBK.aspx?action=customquery&{q}&customtaskid={task}&customstatus=20");
        Assert.Contains("<mobile>13900139004</mobile>", undelivered);
        Assert.DoesNotContain("13800138001", undelivered);
        Assert.Contains($"<mobile>13700137008</mobile>\n <taskid>{task}</taskid>\n <content>TD</content>", await Collect("callApiGBK.aspx?action=query&" + q, "TD"));

        var p = q.Split('&').Select(kv => kv.Split('=')).ToDictionary(kv => kv[0], kv => Des(kv[1]));
        var des = $"userid={p["userid"]}&account={p["account"]}&password={p["password"]}";
        task = Regex.Match(await Get($"sms.aspx?action=send&{q}&mobile=13800138011,13800138018&content=hi"), "<taskID>(\\d+)<").Groups[1].Value;
        Assert.Contains($"<mobile>13800138018</mobile>\n <taskid>{task}</taskid>\n <status>10</status>", await Collect("status_api.aspx?action=query&" + des, "13800138011", "13800138018"));
        Assert.Contains($"<mobile>13800138018</mobile>\n <taskid>{task}</taskid>\n <content>TD</content>", await Collect("call_api.aspx?action=query&" + des, "TD"));
        Assert.Contains("该接口已停用", await Get("callNewApi.aspx?action=query&" + q));
    }

    [Fact]
    public async Task AccountRegistrationAndMmsApis()
    {
        var q = await Customer(100, 50);
        var account = Regex.Match(q, "account=(\\w+)").Groups[1].Value;
        Assert.Contains($"<returnstatus>0</returnstatus>\n <message>用户已经存在</message>\n <realname>R{account}</realname>\n <overage>100</overage>\n <company>Co{account}</company>",
            await Get("usersApi.aspx?action=query&" + q));
        Assert.Contains("{\"returnstatus\":\"0\",\"message\":\"用户已经存在\"}", await Get("usersApiJson.aspx?action=validate&" + q));
        Assert.Contains("<error>1</error>", await Get("userApi.aspx?action=query&" + q));  // its own check refuses every caller
        Assert.Contains("没有包含屏蔽词", await Get($"checksInterface.aspx?action=checkkeyword&{q}&content=abc"));

        // MMS: frames "seconds,type|base64,type|base64" joined by ';'; the answer is the MMS points left and the task id.
        string text = Convert.ToBase64String(Encoding.UTF8.GetBytes("你好")), gif = Convert.ToBase64String("GIF89a"u8.ToArray());
        var mms = new Dictionary<string, string> { ["action"] = "send", ["mobile"] = "13800138001,13900139004", ["title"] = "T", ["content"] = $"3,txt|{text},gif|{gif};2,txt|{text}" };
        foreach (var kv in q.Split('&').Select(s => s.Split('='))) mms[kv[0]] = kv[1];
        Assert.Matches("^48:\\d+$", await (await api.PostAsync("sendmms.aspx", new FormUrlEncodedContent(mms))).Content.ReadAsStringAsync());
        Assert.Contains("<status>20</status>", await Collect("mmsStatusApi.aspx?action=query&" + q, "13800138001", "13900139004"));
        Assert.Contains("<mobile>13900139004</mobile>", await Get($"mmsStatusApi.aspx?action=customquery&{q}&mobile=13900139004&customstatus=20"));
        mms["mobile"] = "";
        Assert.Equal("3", await (await api.PostAsync("sendmms.aspx", new FormUrlEncodedContent(mms))).Content.ReadAsStringAsync());

        // Registration by mobile: open in the template (regmodel.aspx), its SMS on an enabled channel of type 1.
        using var admin = await program.SignedInClient();
        var template = await admin.GetStringAsync("regmodel.aspx");
        string Field(string name) => WebUtility.HtmlDecode(Regex.Match(template, "name=\"" + name + "\" value=\"([^\"]*)\"").Groups[1].Value);
        var channel = "reg" + Run;
        Assert.Contains("添加通道成功", await (await admin.PostAsync("interfaceadd.aspx", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["action"] = "add", ["template"] = "1", ["interfaceName"] = channel, ["ismms"] = "0", ["interfacetype"] = "1", ["manageuserid"] = "10",
            ["payinfo"] = "1", ["point"] = "1000", ["priority"] = "3", ["bc_URL"] = "http://127.0.0.1/sms", ["bc_ACCOUNT"] = "a", ["bc_PASSWORD"] = "p",
        }))).Content.ReadAsStringAsync());
        var id = Regex.Match(Encoding.Latin1.GetString(await admin.GetByteArrayAsync("excelInterface.aspx")), "^(\\d+)," + channel + ",", RegexOptions.Multiline).Groups[1].Value;
        await admin.GetStringAsync("interface.aspx?action=use&interfaceid=" + id);
        Assert.Contains("编辑注册模板成功", await Submit(admin, "regmodel.aspx", "regmodel.aspx?action=edit", ("isopen", "1"), ("usephone", "1"),
            ("regvalicode", "k" + Run), ("sendregsmsg", "{account}/{password}"), ("sendusedmsg", "{account}")));
        try
        {
            var mobile = "1381" + (DateTime.Now.Ticks % 10000000).ToString("D7");
            Assert.Contains("校验内容错误", await Get($"reg_api.aspx?action=reg_api&reg_mobile={mobile}&reg_valicode=bad"));
            Assert.Contains("手机号码错误", await Get($"reg_api.aspx?action=reg_api&reg_mobile=123&reg_valicode=k{Run}"));
            Assert.Contains("该手机号码已经注册成功", await Get($"reg_api.aspx?action=reg_api&reg_mobile={mobile}&reg_valicode=k{Run}"));
            Assert.Contains("该手机号码已经存在！帐号密码已经发送到手机", await Get($"reg_api.aspx?action=reg_api&reg_mobile={mobile}&reg_valicode=k{Run}"));
            Assert.Contains(mobile, await admin.GetStringAsync("user.aspx?account=" + mobile));
        }
        finally
        {
            await Submit(admin, "regmodel.aspx", "regmodel.aspx?action=edit", ("isopen", Field("isopen")), ("usephone", Field("usephone")));
        }
    }

    [Fact]
    public async Task WebServicesAnswerBalanceStatusAndRepliesAndRefuseSendingWithoutTheLicence()
    {
        var q = await Customer(100);
        // SendSms first asks CheckRadius, whose licence authority is not here: refused (SOAP, as client programs call it).
        foreach (var service in new[] { "SmSWebService.asmx", "SmSWmgwWebService.asmx" })
        {
            var soap = new StringContent("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<SendSms xmlns=\"http://tempuri.org/\">" + string.Concat(q.Split('&').Select(kv => kv.Split('=')).Select(kv => $"<{kv[0]}>{kv[1]}</{kv[0]}>"))
                + "<mobile>13800138000</mobile><content>hi</content><sendTime></sendTime><extno></extno></SendSms></soap:Body></soap:Envelope>", Encoding.UTF8, "text/xml");
            soap.Headers.Add("SOAPAction", "\"http://tempuri.org/SendSms\"");
            Assert.Contains("<ReturnStatus>Faild</ReturnStatus><Message>接口暂不可用，请联系接口平台！</Message>",
                await (await api.PostAsync(service, soap)).Content.ReadAsStringAsync());
        }
        Assert.Contains("<Overage>100</Overage>", await Get("SmSWebService.asmx/QueryOverage?" + q));
        await Get($"sms.aspx?action=send&{q}&mobile=13800138031,13800138038&content=hi");
        var status = await Collect($"SmSWebService.asmx/QueryStatus?{q}&statusNum=10", "13800138031", "13800138038");
        Assert.Matches("<Mobile>13800138031</Mobile>\\s*<TaskID>\\d+</TaskID>\\s*<Status>10</Status>", status);
        Assert.Contains("<Content>TD</Content>", await Collect($"SmSWmgwWebService.asmx/QueryCall?{q}&callNum=10", "13800138038"));
        Assert.Matches("<int xmlns=\"http://tempuri.org/\">-?\\d+</int>", await Get("SmSWmgwWebService.asmx/MongateQueryBalance?userId=admin&password=admin123"));
        Assert.Contains(">-110001<", await Get("SmSWmgwWebService.asmx/MongateQueryBalance?userId=admin&password=bad"));
    }

    [Fact]
    public async Task MultixPointToPointSendsAreCheckedLikeOtherSends()
    {
        // These methods take an operator account (as MongateQueryBalance does).
        var send = "SmSWmgwWebService.asmx/MongateMULTIX2Send?userId=admin&password=admin123&multixmt=0|1|13800138000|";
        Assert.Matches(">\\d+</string>", await Get(send + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes("hi")))));
        Assert.Contains(">-100102</string>", await Get(send + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(new string('x', 600))))));
    }

    [Fact]
    public async Task BadCredentialsNumbersAndBalanceGetTheCodesErrorAnswers()
    {
        var q = await Customer(0);
        Assert.Contains("账户余额不足，请充值！", await Get($"sms.aspx?action=send&{q}&mobile=13800138000&content=hi"));
        Assert.Contains("账户余额不足，请充值！", await Get($"p2p.aspx?action=send&{q}&mobileContentList=" + Uri.EscapeDataString("13800138000\thi")));
        var bad = Regex.Replace(q, "password=\\w+", "password=wrong");
        Assert.Contains("<returnstatus>Faild</returnstatus>\n <message>用户名或密码错误</message>", await Get($"smsapis.aspx?action=send&{bad}&mobile=13800138000&content=hi"));
        Assert.Contains("{\"returnstatus\":\"2\",\"message\":\"用户名或密码错误\"", await Get("usersApiJson.aspx?action=query&" + bad));
        Assert.Equal("2", await Get($"sendmms.aspx?action=send&{bad}&mobile=13800138000&content=x"));
        Assert.Contains("用户名或密码不能为空", await Get("sm.aspx?action=send&mobile=13800138000&content=hi"));
        Assert.Contains("短信内容不能为空", await Get($"weixs.aspx?action=send&{q}&mobile=13800138000&content="));
        Assert.Contains("扩展子号只能是数字", await Get($"sms.aspx?action=send&{q}&mobile=13800138000&content=hi&extno=ab"));
        Assert.Contains("企业id只能是数字", await Get($"smsjson.aspx?action=send&userid=x&account=a&password=b&mobile=13800138000&content=hi"));
        var gbk = await Get($"statusApiGBK.aspx?action=query&{q}&statusNum=x");
        Assert.Contains("<error>4</error>\n <remark>号码数只能是数字</remark>", gbk);
        Assert.Contains("<error>1</error>", await Get("status_api.aspx?action=query&" + q));  // not encrypted: nothing to read
        Assert.Contains("任务ID或手机号码不能同时为空", await Get("statusApi.aspx?action=customquery&" + q));
    }
}
