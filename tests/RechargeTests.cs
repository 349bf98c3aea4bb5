using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// Recharge, vouchers and online payment.
[Collection("program")]
public class RechargeTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];

    // The first form of a page as a browser would send it: inputs with their values, textareas, selected options.
    static async Task<List<KeyValuePair<string, string>>> Form(HttpClient client, string page)
    {
        var html = await client.GetStringAsync(page);
        var form = new List<KeyValuePair<string, string>>();
        html = html[html.IndexOf("<form", StringComparison.Ordinal)..];
        foreach (Match m in Regex.Matches(html, "<input type=\"(text|hidden|checkbox|radio)\" name=\"(\\w+)\" value=\"([^\"]*)\"([^>]*)>"))
            if (m.Groups[1].Value is "text" or "hidden" || m.Groups[4].Value.Contains("checked"))
                form.Add(new(m.Groups[2].Value, WebUtility.HtmlDecode(m.Groups[3].Value)));
        foreach (Match m in Regex.Matches(html, "<textarea name=\"(\\w+)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            form.Add(new(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value)));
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

    internal static async Task<string> AddCustomer(HttpClient admin, string account)
    {
        Assert.Contains("添加客户成功", await Submit(admin, "useraddFast.aspx", "useraddFast.aspx?action=add", ("account", account),
            ("password", "pw" + account), ("realname", "R" + account), ("company", "Co" + account), ("mobile", "13800000000")));
        var html = await admin.GetStringAsync("user.aspx?account=" + account);
        return Regex.Match(html, "value='(\\d+)' />\\d+</td><td><a title='查看' href='usershow.aspx\\?userid=\\d+'>" + account + "<").Groups[1].Value;
    }

    // A recharge dialog as user.aspx/subuser.aspx open it for one customer, then its form sent with the values it was
    // opened with (the 添加 button's script sets action=charge).
    static Task<string> Recharge(HttpClient admin, string page, string userid, string point, string type = "充值")
    {
        var dialog = $"{page}?payinfo=0&parentpayinfo=1&remainpoint=0&subremainpoint=0&userid={userid}&parentuserid=10&cylaniastr=";
        return Submit(admin, dialog, dialog, ("action", "charge"), ("point", point), ("money", (int.Parse(point) / 20).ToString()), ("price", "0.05"),
            ("remark", "r" + Run), ("chargeType", type));
    }

    static async Task<string> Csv(HttpClient client, string url)
    {
        var resp = await client.GetAsync(url);
        Assert.Equal("text/csv", resp.Content.Headers.ContentType?.MediaType);
        return Encoding.Latin1.GetString(await resp.Content.ReadAsByteArrayAsync());
    }

    [Fact]
    public async Task RechargesMoveSmsMmsVoiceAndNumberBalancesAndWriteVouchers()
    {
        using var admin = await program.SignedInClient();
        string a = "ra" + Run, id = await AddCustomer(admin, a);
        Assert.Contains("alert('充值成功')", await Recharge(admin, "recharge.aspx", id, "500"));
        Assert.Contains("充值彩信成功", await Recharge(admin, "mmsrecharge.aspx", id, "300"));
        Assert.Contains("充值语音成功", await Recharge(admin, "vmsrecharge.aspx", id, "200"));
        Assert.Contains("alert('充值成功')", await Recharge(admin, "subrecharge.aspx", id, "50"));
        Assert.Contains("充值彩信成功", await Recharge(admin, "submmsrecharge.aspx", id, "30"));
        Assert.Contains("充值语音成功", await Recharge(admin, "vmssubrecharge.aspx", id, "20"));
        var users = await admin.GetStringAsync("user.aspx?account=" + a);
        Assert.Contains("550/550/0", users);
        Assert.Contains("330/330/0", users);
        Assert.Contains("220/220/0", users);
        var vouchers = await admin.GetStringAsync("vouchers.aspx?account=" + a);
        foreach (var type in new[] { "短信充值", "彩信充值", "语音充值" }) Assert.Contains(type, vouchers);
        Assert.Equal(6, Regex.Matches(vouchers, "<td>r" + Run + "</td>").Count);
        // A business staff account with the recharge rights may not recharge an account that is not its customer or under its customers.
        string st = "rs" + Run;
        Assert.Contains("添加员工成功", await Submit(admin, "manageradd.aspx", "manageradd.aspx?action=add", ("account", st), ("password", "s1"), ("usertype", "1"), ("realname", "S"), ("payinfo", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Submit(admin, "managerpower.aspx?userid=" + sid, "managerpower.aspx?action=edit&userid=" + sid, ("menuid", "42,421,422,414,415")));
        using var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s1&userid={sid}"));
        foreach (var page in new[] { "subrecharge.aspx", "submmsrecharge.aspx", "vmssubrecharge.aspx", "recharge.aspx", "mmsrecharge.aspx", "vmsrecharge.aspx" })
            Assert.Contains("您无权给客户充值", await Recharge(staff, page, id, "20"));
        users = await admin.GetStringAsync("user.aspx?account=" + a);
        foreach (var balance in new[] { "550/550/0", "330/330/0", "220/220/0" }) Assert.Contains(balance, users);

        var dialog = await Submit(admin, "zuserrecharge.aspx?userid=" + id, "zuserrecharge.aspx", ("point", "100"), ("money", "10"), ("price", "0.1"));
        Assert.Contains("充值成功", dialog);
        Assert.Contains("<td>100/100</td>", await admin.GetStringAsync("zuservoucher.aspx?account=" + a));
    }

    [Fact]
    public async Task VoucherStatisticsAndExportsCountTheRecharges()
    {
        using var admin = await program.SignedInClient();
        string b = "rb" + Run, id = await AddCustomer(admin, b);
        Assert.Contains("充值成功", await Recharge(admin, "recharge.aspx", id, "400"));
        Assert.Contains("充值彩信成功", await Recharge(admin, "mmsrecharge.aspx", id, "80"));

        Assert.Contains($"<td style='padding-left:5px;'>{b}</td><td>400</td>", await admin.GetStringAsync("voucherscount.aspx?account=" + b));
        var sms = await admin.GetStringAsync("uservouchersms.aspx?account=" + b);
        Assert.Contains("<td>400</td><td>0.050</td><td>20</td>", sms);
        var detail = Regex.Match(sms, "href='(vouchershowsms\\.aspx\\?[^']*vouvherType=1[^']*)'").Groups[1].Value;
        Assert.Contains("<td>400</td>", await admin.GetStringAsync(WebUtility.HtmlDecode(detail)));
        var day = await admin.GetStringAsync("uservoucherday.aspx?statisshowType=0&account=" + b);
        Assert.Contains("共充值400条/共20元", day);
        Assert.Contains("共充值80条/共4元", day);
        Assert.Contains(DateTime.Now.ToString("yyyy-MM"), await admin.GetStringAsync("uservouchersmsmonth.aspx?account=" + b));

        Assert.Contains(b + ",admin,400,", await Csv(admin, "excel/vouchersexcel.aspx?account=" + b));
        Assert.Contains(b + ",400,", await Csv(admin, "excel/voucherscountexcel.aspx?account=" + b));
        Assert.Contains(",400,0.050,20,", await Csv(admin, "excel/uservoucherexcel.aspx?action=downsmsday&account=" + b));
        // The recharge export of the menu (execel.aspx) lists the recharge for the administrator, and nothing without a sign-in.
        Assert.Contains($"Co{b}\t400\t", Encoding.Latin1.GetString(await admin.GetByteArrayAsync("execel.aspx")));
        Assert.Contains("登陆失效", await program.NewClient().GetStringAsync("execel.aspx"));
    }

    [Fact]
    public async Task OnlinePaymentCreatesAnOrderAndAnUnverifiedNoticeCreditsNothing()
    {
        using var admin = await program.SignedInClient();
        Assert.Contains("设置成功", await Submit(admin, "config.aspx", "config.aspx?action=config", ("paysconfig", "1"), ("timesWhiteStartNum", "2")));
        var id = Regex.Match(await admin.GetStringAsync("payconfig.aspx"), "payconfigRelation.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("操作支付配置信息成功", await Submit(admin, "payconfigRelation.aspx?id=" + id, "payconfigRelation.aspx",
            ("selleremail", "seller@example.com"), ("partner", "2088000000000001"), ("keys", "k" + Run)));
        Assert.Contains("操作支付配置信息成功", await admin.GetStringAsync($"payconfig.aspx?action=payconfig&id={id}&isused=1"));
        Assert.Contains("添加套餐成功", await Submit(admin, "programadd.aspx", "programadd.aspx", ("package", "P" + Run), ("point", "1000"), ("money", "50")));
        var pid = Regex.Match(await admin.GetStringAsync("paysstepons.aspx"), "<option value=\"(\\d+)\" >短信-P" + Run + "-").Groups[1].Value;

        Assert.Contains("1000条，50", await admin.GetStringAsync("payssteptwo.aspx?ids=" + pid));
        var pay = await Submit(admin, "payssteptwo.aspx?ids=" + pid, "payssteptwo.aspx");
        Assert.Contains("action='https://mapi.alipay.com/gateway.do?_input_charset=utf-8'", pay);
        Assert.Matches("name='sign' value='[0-9a-f]{32}'", pay);
        var order = Regex.Match(pay, "name='out_trade_no' value='(\\d+)'").Groups[1].Value;
        Assert.Contains("<td>订单创建</td>", await admin.GetStringAsync("payconfiglog.aspx"));
        Assert.Contains("充值错误", await admin.GetStringAsync("payssteptws.aspx?paytypecs=2&paynums=abc"));

        var remain = await admin.GetStringAsync("getremain.aspx");
        var notice = $"out_trade_no={order}&trade_no=T{Run}&trade_status=TRADE_SUCCESS&notify_id=n&sign=forged&buyer_email=b&buyer_id=1"
            + "&exterface=e&is_success=T&notify_time=t&notify_type=n&seller_id=s";
        Assert.Equal("fail", await admin.GetStringAsync("pays/alipays/notify_url.aspx?" + notice));
        Assert.StartsWith("充值失败<", await admin.GetStringAsync("pays/alipays/return_url.aspx?" + notice));
        Assert.Equal(remain, await admin.GetStringAsync("getremain.aspx"));
        Assert.DoesNotContain("<td>订单支付成功</td>", await admin.GetStringAsync("payconfiglog.aspx"));
    }

    [Fact]
    public async Task DeductionsBeyondTheBalanceAndBadBalanceSettingsAreRefused()
    {
        using var admin = await program.SignedInClient();
        string c = "rc" + Run, id = await AddCustomer(admin, c);
        Assert.Contains("充值成功", await Recharge(admin, "recharge.aspx", id, "100"));
        Assert.Contains("扣除点数大于客户剩余点数", await Recharge(admin, "recharge.aspx", id, "500", "扣除"));
        Assert.Contains("100/100/0", await admin.GetStringAsync("user.aspx?account=" + c));
        Assert.Contains("扣除成功", await Recharge(admin, "recharge.aspx", id, "40", "扣除"));
        Assert.Contains("60/60/0", await admin.GetStringAsync("user.aspx?account=" + c));
        Assert.Contains("<td>-40</td><td>60</td>", await admin.GetStringAsync("vouchers.aspx?account=" + c));
        // A voice deduction gives the points back to the operator: its 语音退还 row holds the operator's balance after it.
        Assert.Contains("充值语音成功", await Recharge(admin, "vmsrecharge.aspx", id, "100"));
        Assert.Contains("扣除语音成功", await Recharge(admin, "vmsrecharge.aspx", id, "40", "扣除"));
        Assert.Equal(program.Sql("select Vmspoint-Vmsisusedpoint from tbl_user where userid=10"), program.Sql($"select remainpoint from tbl_voucher where userid=10 and vouchertype='语音退还' and remark='r{Run}'"));

        Assert.Contains("设置失败", await Submit(admin, "setBalance.aspx", "setBalance.aspx", ("usertype", "4"), ("balance", "100")));
        Assert.Contains("设置失败", await Submit(admin, "setBalance.aspx", "setBalance.aspx", ("usertype", "6"), ("balance", "abc")));
        Assert.Contains("设置成功", await Submit(admin, "setBalance.aspx", "setBalance.aspx", ("usertype", "6"), ("smsType", "1"), ("balance", "100")));
    }
}
