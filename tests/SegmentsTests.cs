using System.Net;
using System.Text.RegularExpressions;

// Number cities and fields, routing by number segment, the MT/MO settings and status push-back.
[Collection("program")]
public class SegmentsTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];

    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    static async Task AddCustomer(HttpClient admin, string account)
    {
        var form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(await admin.GetStringAsync("useraddFast.aspx"), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            form.TryAdd(m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
        form["account"] = account; form["password"] = "pw" + account; form["realname"] = "R" + account; form["company"] = "C" + account; form["mobile"] = "13800000000";
        Assert.Contains("添加客户成功", await (await admin.PostAsync("useraddFast.aspx?action=add", new FormUrlEncodedContent(form))).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task CitiesAndNumberFieldsAreAddedEditedAndListed()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("href=\"numbercity.aspx\"", await admin.GetStringAsync("left.aspx"));
        string prov = "省" + Run, city = "市" + Run;
        Assert.Contains("添加城市成功", await Post(admin, "numbercityadd.aspx", ("action", "add"), ("Name", prov), ("ParentId", "0")));
        var provId = Regex.Match(await admin.GetStringAsync("numbercity.aspx"), "'>" + prov + "</td><td></td><td><a href='numbercityedit.aspx\\?id=(\\d+)'").Groups[1].Value;
        Assert.Contains("添加城市成功", await Post(admin, "numbercityadd.aspx", ("action", "add"), ("Name", city), ("ParentId", provId)));
        var list = await admin.GetStringAsync("numbercity.aspx");
        var cityId = Regex.Match(list, "'>" + city + "</td><td>" + prov + "</td><td><a href='numbercityedit.aspx\\?id=(\\d+)'").Groups[1].Value;
        Assert.NotEmpty(cityId);
        Assert.Contains("添加城市成功", await Post(admin, "numbercityedit.aspx", ("action", "save"), ("id", cityId), ("Name", city + "改"), ("ParentId", provId)));
        Assert.Contains($"[{{\"Id\":{cityId},\"Name\":\"{city}改\",\"ParentId\":{provId}}}]", await admin.GetStringAsync("numberdepository.aspx?action=area&city=" + provId));
        Assert.Contains("暂无号码", await admin.GetStringAsync("numberdepository.aspx?city=" + provId));

        var fields = await admin.GetStringAsync("numberfield.aspx");
        var extId = Regex.Match(fields, "<td>Ext3</td><td>[^<]*</td><td><a href='numberfieldedit.aspx\\?id=(\\d+)'").Groups[1].Value;
        Assert.Contains("value=\"" + extId + "\"", await admin.GetStringAsync("numberfieldedit.aspx?id=" + extId));
        Assert.Contains("修改扩展(Ext3)成功", await Post(admin, "numberfieldedit.aspx", ("action", "save"), ("id", extId), ("CNName", "等级" + Run), ("IsEnable", "1")));
        Assert.Contains("True</td><td>Ext3</td><td>等级" + Run + "</td>", await admin.GetStringAsync("numberfield.aspx"));

        // A number under a park (no page fills the pool: it is written as the import program writes it) goes with its park.
        Assert.Contains("添加城市成功", await Post(admin, "numbercityadd.aspx", ("action", "add"), ("Name", "园" + Run), ("ParentId", cityId)));
        var parkId = Regex.Match(await admin.GetStringAsync("numbercity.aspx"), "'>园" + Run + "</td><td>[^<]*</td><td><a href='numbercityedit.aspx\\?id=(\\d+)'").Groups[1].Value;
        var mobile = "139" + Random.Shared.Next(10000000, 99999999);
        program.Sql($"insert into ml_numberdepository(city,area,park,mobile) values({provId},{cityId},{parkId},'{mobile}')");
        Assert.Contains($">{mobile}</td><td>{prov}</td><td>{city}改</td><td>园{Run}</td>", await admin.GetStringAsync("numberdepository.aspx"));
        Assert.DoesNotContain("园" + Run, await admin.GetStringAsync("numbercity.aspx?action=del&id=" + parkId));
        Assert.DoesNotContain(mobile, await admin.GetStringAsync("numberdepository.aspx"));

        Assert.DoesNotContain(city, await admin.GetStringAsync("numbercity.aspx?action=del&id=" + cityId));
    }

    [Fact]
    public async Task SegmentRoutingIsAddedEditedFoundAndDeleted()
    {
        var admin = await program.SignedInClient();
        string a = "sg" + Run, b = "sh" + Run;
        await AddCustomer(admin, a);
        await AddCustomer(admin, b);
        Assert.Contains(">" + a + "</option>", await admin.GetStringAsync("configsegsortsadd.aspx?action=adconfigsegsorts"));
        Assert.Contains("添加号段强制分流客户成功", await Post(admin, "configsegsortsadd.aspx", ("action", "add"), ("account", a), ("forceInterfaceYD", "1"), ("mobile", "139\n1860\nabc\n13")));
        Assert.Contains("添加号段强制分流客户成功", await Post(admin, "configsegsortsadd.aspx", ("action", "add"), ("account", b), ("forceInterfaceYD", "1"), ("mobile", "177")));
        var list = await admin.GetStringAsync("configsegsorts.aspx?account=" + a);
        Assert.Contains("'left'>139,1860</td><td style='width:60px;padding-left:10px;'>2</td>", list);
        Assert.DoesNotContain(">177<", list);
        var id = Regex.Match(list, "configsegsortsedit.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("1860</textarea>", await admin.GetStringAsync("configsegsortsedit.aspx?id=" + id));
        Assert.Contains("编辑号段强制分流内容成功", await Post(admin, "configsegsortsedit.aspx", ("action", "edit"), ("id", id), ("forceInterfaceYD", "1"), ("mobile", "139\n1860\n15012")));
        Assert.Contains("'left'>139,1860,15012</td><td style='width:60px;padding-left:10px;'>3</td>", await admin.GetStringAsync("configsegsorts.aspx?whiteContent=15012"));
        Assert.DoesNotContain(">" + a + "</option>", await admin.GetStringAsync("configsegsortsadd.aspx"));
        list = await admin.GetStringAsync("configsegsorts.aspx?action=del&ids=" + id + ",x");
        Assert.DoesNotContain("15012", list);
        Assert.Contains(">177<", list);
    }

    [Fact]
    public async Task MtMoSettingsAreSaved()
    {
        var admin = await program.SignedInClient();
        var form = await admin.GetStringAsync("mtmoconfig.aspx");
        var id = Regex.Match(form, "name=\"id\" value=\"(\\d+)\"").Groups[1].Value;
        (string, string)[] Fields(string delivered) => [("action", "config"), ("id", id), ("IsUsed", "1"), ("dealsttime", "30"), ("dealettime", "600"),
            ("reportstarttime", "08:00"), ("reportendestime", "22:00"), ("Delivered", delivered), ("UNDelivered", "5"), ("SUDelivered", "3"), ("NOStatus", "2"),
            ("DeliveredStr", "DELIVRD"), ("UNDeliveredStr", "UNDELIV"), ("SUDeliveredStr", "REJECT"), ("reportsuccess", "40"), ("reportfailed", "60"),
            ("submitfailed", "80"), ("UserID", "10,11"), ("InterfaceID", "1"), ("TaskID", "")];
        Assert.Contains("设置成功", await Post(admin, "mtmoconfig.aspx", Fields("90")));
        Assert.Equal("", await Post(admin, "mtmoconfig.aspx", Fields("abc")));
        form = await admin.GetStringAsync("mtmoconfig.aspx");
        Assert.Contains("name=\"Delivered\" value=\"90\"", form);
        Assert.Contains("name=\"UserID\" value=\"10,11\"", form);
        Assert.Contains("<option value=\"1\" selected='selected'>", form);
    }

    [Fact]
    public async Task StatusPushBackRequestsAreFiledWithEmptyFiltersAsAny()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("value=\"" + DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00\"", await admin.GetStringAsync("smslogrepushsadd.aspx?action=adconfigsegsorts"));
        Assert.Contains("添加手动重推状态成功", await Post(admin, "smslogrepushsadd.aspx", ("action", "add"), ("InterfaceID", "1"), ("UserID", "10"), ("TaskID", ""), ("AddTimeSt", "2026-01-01 00:00:00"), ("AddTimeEt", "2026-01-01 23:59:59")));
        Assert.Contains("添加手动重推状态成功", await Post(admin, "smslogrepushsadd.aspx", ("action", "add"), ("InterfaceID", ""), ("UserID", ""), ("TaskID", "5"), ("AddTimeSt", "2026-01-02 00:00:00"), ("AddTimeEt", "2026-01-02 23:59:59")));
        Assert.Equal("", await Post(admin, "smslogrepushsadd.aspx", ("action", "add"), ("InterfaceID", "x"), ("AddTimeSt", "2026-01-03 00:00:00"), ("AddTimeEt", "2026-01-03 23:59:59")));
        var list = await admin.GetStringAsync("smslogrepushs.aspx");
        Assert.Contains(" />1</td><td>10</td><td>-1</td><td>2026-01-01 00:00:00</td>", list);
        Assert.Contains(" />-1</td><td>-1</td><td>5</td><td>2026-01-02 00:00:00</td>", list);
        Assert.DoesNotContain("2026-01-03", list);
        var id = Regex.Match(list, "value='(\\d+)' />1</td><td>10</td><td>-1</td><td>2026-01-01").Groups[1].Value;
        Assert.DoesNotContain("2026-01-01", await admin.GetStringAsync("smslogrepushs.aspx?action=del&ids=" + id));
    }

    [Fact]
    public async Task SegmentRoutingNeedsAnExistingAccountAndCitiesAValidParent()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("请输入需要添加的客户账号", await Post(admin, "configsegsortsadd.aspx", ("action", "add"), ("account", ""), ("forceInterfaceYD", "1"), ("mobile", "139")));
        Assert.Contains("该客户账号不存在", await Post(admin, "configsegsortsadd.aspx", ("action", "add"), ("account", "nobody" + Run), ("forceInterfaceYD", "1"), ("mobile", "139")));
        Assert.Contains("参数包含非法字符", await Post(admin, "configsegsortsadd.aspx", ("action", "add"), ("account", "admin"), ("forceInterfaceYD", "1"), ("mobile", "139;drop")));
        Assert.Equal("", await Post(admin, "numbercityadd.aspx", ("action", "add"), ("Name", "坏" + Run), ("ParentId", "abc")));
        Assert.DoesNotContain("坏" + Run, await admin.GetStringAsync("numbercity.aspx"));
    }
}
