using System.Text;
using System.Text.RegularExpressions;

// Interfaces (channels), interface groups, programs (packages) and their exports.
[Collection("program")]
public class InterfacesTests(ProgramFixture program)
{
    static async Task<string> Post(HttpClient client, string page, Dictionary<string, string> form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form))).Content.ReadAsStringAsync();

    static string Name(string prefix) => prefix + Guid.NewGuid().ToString("N")[..6];

    // Adds a channel through interfaceadd.aspx with the template's fields; its id comes from the channel export.
    static async Task<string> AddInterface(HttpClient client, string name)
    {
        var body = await Post(client, "interfaceadd.aspx", new()
        {
            ["action"] = "add", ["template"] = "1", ["interfaceName"] = name, ["ismms"] = "0", ["interfacetype"] = "1",
            ["manageuserid"] = "10", ["payinfo"] = "1", ["point"] = "1000", ["priority"] = "3",
            ["bc_URL"] = "http://127.0.0.1/sms", ["bc_ACCOUNT"] = "a", ["bc_PASSWORD"] = "p",
        });
        Assert.Contains("添加通道成功", body);
        var csv = Encoding.Latin1.GetString(await client.GetByteArrayAsync("excelInterface.aspx"));
        return Regex.Match(csv, "^(\\d+)," + name + ",", RegexOptions.Multiline).Groups[1].Value;
    }

    static string Row(string html, string id) => Regex.Match(html, "<TR><td style='padding-left:5px;'><input type='checkbox' name='interfaceID' value='" + id + "\\|.*?</TR>").Value;

    [Fact]
    public async Task ChannelIsAddedEnabledPrioritizedEditedAndTestSent()
    {
        using var client = await program.SignedInClient();
        Assert.Contains("interface.aspx", await client.GetStringAsync("left.aspx"));
        await AddInterface(client, Name("first"));
        string name = Name("chan"), id = await AddInterface(client, name);
        Assert.NotEqual("1", id);

        await client.GetStringAsync("interface.aspx?action=use&interfaceid=" + id);
        Assert.Contains("设置优先级成功", await Post(client, "setinterfacepriority.aspx", new() { ["action"] = "set", ["interfaceid"] = id, ["priority"] = "7" }));
        var edit = await client.GetStringAsync("interfaceedit.aspx?interfaceid=" + id);
        Assert.Contains("value='http://127.0.0.1/sms'", edit);
        Assert.Contains("编辑通道成功", await Post(client, "interfaceedit.aspx", new()
        {
            ["action"] = "edit", ["interfaceid"] = id, ["template"] = "1", ["interfaceName"] = name + "x", ["interfacetype"] = "2",
            ["manageuserid"] = "10", ["payinfo"] = "1", ["point"] = "1000", ["remainpoint"] = "900", ["priority"] = "7", ["bc_URL"] = "http://127.0.0.1/sms2",
        }));
        var row = Row(await client.GetStringAsync("interface.aspx"), id);
        Assert.Matches(name + "x</td><td>900</td>.*移动.*<td>7</td>.*action=nouse", row);
        Assert.Contains("send('" + name + "x测试','" + id + "'", row);
        Assert.DoesNotContain("admin123", row);

        // The test send writes a task and its sub task on this channel, which the current tasks page shows.
        string content = Name("test");
        Assert.Contains("发送测试成功", await Post(client, "testSend.aspx", new()
        {
            ["action"] = "send", ["interfaceid"] = id, ["mobile"] = "13800000001\r\n13800000002", ["msgcontent"] = content,
        }));
        Assert.Matches("<td>" + name + "x</td><td></td><td>1</td><td>等待发送</td><td>2</td>(?s).*?" + content, await client.GetStringAsync("curtask.aspx"));
    }

    [Fact]
    public async Task ChannelRulesBadInputDeleteAndTaskChannel()
    {
        using var client = await program.SignedInClient();
        string name = Name("rule"), id = await AddInterface(client, name), other = await AddInterface(client, Name("rule"));
        await client.GetStringAsync("interface.aspx?action=stused&stused=1&interfaceIDes=" + id + "," + other);
        // A priority that is not a number changes nothing and answers nothing.
        Assert.DoesNotContain("alert", await Post(client, "setinterfacepriority.aspx", new() { ["action"] = "set", ["interfaceid"] = id, ["priority"] = "abc" }));
        Assert.Contains("<td>3</td>", Row(await client.GetStringAsync("interface.aspx"), id));
        // No numbers: the send fails in the page's own catch.
        Assert.Contains("程序异常", await Post(client, "testSend.aspx", new() { ["action"] = "send", ["interfaceid"] = id, ["mobile"] = "", ["msgcontent"] = "x" }));

        string content = Name("move");
        await Post(client, "testSend.aspx", new() { ["action"] = "send", ["interfaceid"] = id, ["mobile"] = "13800000003", ["msgcontent"] = content });
        var m = Regex.Match(await client.GetStringAsync("curtask.aspx"), "parenttaskid=(\\d+)&taskid=(\\d+)'>完成</a>(?:(?!</TR>).)*setinterface\\('设置通道','\\d+','" + id + "'\\)(?:(?!</TR>).)*</TR><TR>(?:(?!</TR>).)*" + content);
        string parent = m.Groups[1].Value, task = m.Groups[2].Value;
        Assert.NotEmpty(task);
        var choose = await client.GetStringAsync("setinterface.aspx?taskid=" + task + "&parenttaskid=" + parent);
        Assert.Contains("<option value=\"" + other + "\">", choose);
        Assert.Contains("设置接口失败", await Post(client, "setinterface.aspx", new() { ["action"] = "set", ["taskid"] = task, ["parenttaskid"] = parent, ["interfaceid"] = "abc" }));
        Assert.Contains("设置接口成功", await Post(client, "setparentzzinterface.aspx", new() { ["action"] = "set", ["taskid"] = parent, ["interfaceid"] = other, ["cylaniastr"] = "" }));
        Assert.Contains("setinterface('设置通道','" + task + "','" + other + "')", await client.GetStringAsync("curtask.aspx"));

        await client.GetStringAsync("interface.aspx?action=stused&stused=2&interfaceIDes=" + other);
        Assert.Contains("action=use&interfaceid=" + other, await client.GetStringAsync("interface.aspx"));
        Assert.DoesNotContain("通道(" + id, await client.GetStringAsync("interface.aspx?action=del&interfaceid=" + id));
        Assert.Empty(Row(await client.GetStringAsync("interface.aspx"), id));
    }

    [Fact]
    public async Task InterfaceGroupsAreAddedGivenChannelsEditedAndDeleted()
    {
        using var client = await program.SignedInClient();
        string chan = Name("gch"), chanId = await AddInterface(client, chan);
        string group = Name("grp");
        var add = new Dictionary<string, string> { ["action"] = "add", ["IsMms"] = "0", ["interfaceGroupName"] = group, ["smsLength"] = "67", ["remark"] = "r", ["UserTips"] = "t" };
        Assert.Contains("添加通道组成功", await Post(client, "interfacegroupadd.aspx", add));
        Assert.Contains("该通道组名称已经存在", await Post(client, "interfacegroupadd.aspx", add));
        var list = await client.GetStringAsync("interfacegroup.aspx?IsMms=0&interfaceGroupName=" + group);
        var gid = Regex.Match(list, "value='(\\d+)' />\\d+</td><td>" + group + "</td><td>67</td>").Groups[1].Value;
        Assert.NotEmpty(gid);

        Assert.Contains("value=\"" + chanId + "\">" + chan, await client.GetStringAsync("interfacegroupRelation.aspx?IsMms=0&interfaceGroupId=" + gid));
        Assert.Contains("通道组设置通道信息成功", await Post(client, "interfacegroupRelation.aspx", new()
        { ["action"] = "edit", ["IsMms"] = "0", ["interfaceGroupId"] = gid, ["interfaceID"] = chanId, ["cylaniastr"] = "pagerw101" }));
        Assert.Contains(chan, await client.GetStringAsync("interfacegroupRelationshow.aspx?IsMms=0&interfaceGroupId=" + gid));
        Assert.Contains("编辑通道组成功", await Post(client, "interfacegroupedit.aspx", new()
        { ["action"] = "edit", ["IsMms"] = "0", ["interfaceGroupId"] = gid, ["interfaceGroupName"] = group + "e", ["smsLength"] = "60", ["remark"] = "r2", ["UserTips"] = "t2", ["cylaniastr"] = "" }));
        list = await client.GetStringAsync("interfacegroup.aspx?IsMms=0&interfaceGroupName=" + group);
        Assert.Matches(group + "e</td><td>60</td><td>r2</td>.*" + chan, list);
        // No customer uses the group, so there is nobody to move to another group.
        Assert.Contains("interfaceGroupIds", await client.GetStringAsync("interfacegrouptransRelation.aspx?action=tranto&IsMms=0&interfaceGroupId=" + gid));
        Assert.Contains("未设置客户通道组", await Post(client, "interfacegrouptransRelation.aspx", new()
        { ["action"] = "edit", ["IsMms"] = "0", ["interfaceGroupId"] = gid, ["interfaceGroupIds"] = "", ["cylaniastr"] = "" }));

        var csv = Encoding.Latin1.GetString(await client.GetByteArrayAsync("excelInterfaceGroupRelation.aspx"));
        Assert.Matches("\\d+," + gid + "," + chanId + ",", csv);
        // The list's 删除 (right 883) deletes the checked group.
        var del = Regex.Match(list, "optdel\\('([^']+)'\\);\" value=\"删除\"").Groups[1].Value;
        Assert.NotEmpty(del);
        Assert.DoesNotContain(group, await client.GetStringAsync(del + gid));
    }

    [Fact]
    public async Task CustomerGroupAndSmsLengthForms()
    {
        using var client = await program.SignedInClient();
        var form = await client.GetStringAsync("userInterfaceGroup.aspx?action=tranto&cylaniastr=");
        Assert.Contains("<select name='smsinterfaceGroupIds'>", form);
        Assert.Contains("设置完成", await Post(client, "userInterfaceGroup.aspx", new() { ["action"] = "edit", ["onlysms"] = "0", ["account"] = "nobody-" + Guid.NewGuid(), ["cylaniastr"] = "" }));
        Assert.Contains("name=\"smslong\"", await client.GetStringAsync("userInterfacenum.aspx?action=tranto&cylaniastr="));
        Assert.Contains("批量设置用户短信字数", await Post(client, "userInterfacenum.aspx", new() { ["action"] = "edit", ["smslong"] = "abc", ["cylaniastr"] = "pagerw101" }));
        Assert.Contains("通道组设置通道信息成功", await Post(client, "interfacegroupRightRelation.aspx", new() { ["action"] = "edit", ["userid"] = "10", ["interfaceID"] = "", ["cylaniastr"] = "" }));
    }

    [Fact]
    public async Task ProgramsAndProgramGroups()
    {
        using var client = await program.SignedInClient();
        string p1 = Name("pkg"), p2 = Name("pkg");
        Assert.Contains("添加套餐成功", await Post(client, "programadd.aspx", new() { ["action"] = "add", ["packagetype"] = "0", ["package"] = p1, ["point"] = "100", ["money"] = "10", ["packagedesc"] = "d1" }));
        Assert.Contains("添加套餐成功", await Post(client, "programadd.aspx", new() { ["action"] = "add", ["packagetype"] = "1", ["package"] = p2, ["point"] = "200", ["money"] = "18.5", ["packagedesc"] = "d2" }));
        var list = await client.GetStringAsync("program.aspx");
        string id1 = Regex.Match(list, p1 + "</td>.*?programedit.aspx\\?id=(\\d+)").Groups[1].Value, id2 = Regex.Match(list, p2 + "</td>.*?programedit.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("<td>彩信</td><td style='padding-left:5px;'>200</td><td style='padding-left:5px;'>18.5000</td>", list);
        Assert.Contains("编辑套餐成功", await Post(client, "programedit.aspx", new() { ["action"] = "edit", ["id"] = id1, ["packagetype"] = "0", ["package"] = p1 + "e", ["point"] = "150", ["money"] = "12", ["packagedesc"] = "d1" }));
        Assert.DoesNotContain(p2, await client.GetStringAsync("program.aspx?action=del&id=" + id2));

        string g = Name("pg");
        var add = new Dictionary<string, string> { ["action"] = "add", ["packageGroupName"] = g, ["remark"] = "r", ["userTips"] = "t" };
        Assert.Contains("添加套餐组成功", await Post(client, "programgroupadd.aspx", add));
        Assert.Contains("该套餐组名称已经存在", await Post(client, "programgroupadd.aspx", add));
        var gid = Regex.Match(await client.GetStringAsync("programgroup.aspx?packageGroupName=" + g), "programgroupedit.aspx\\?packageGroupId=(\\d+)").Groups[1].Value;
        Assert.Contains("value=\"" + id1 + "\">" + p1 + "e", await client.GetStringAsync("programgroupRelation.aspx?packageGroupId=" + gid));
        Assert.Contains("套餐组设置套餐信息成功", await Post(client, "programgroupRelation.aspx", new() { ["action"] = "edit", ["packageGroupId"] = gid, ["packageID"] = id1, ["cylaniastr"] = "" }));
        Assert.Contains("编辑套餐组成功", await Post(client, "programgroupedit.aspx", new() { ["action"] = "edit", ["packageGroupId"] = gid, ["packageGroupName"] = g + "e", ["remark"] = "r2", ["userTips"] = "t2", ["cylaniastr"] = "" }));
        Assert.Matches(g + "e.*" + p1 + "e</td><td>短信</td><td>150</td>", await client.GetStringAsync("programgroup.aspx?packageGroupName=" + g));
        Assert.Contains("packageGroupIds", await client.GetStringAsync("programgrouptransRelation.aspx?action=tranto&packageGroupId=" + gid));
        Assert.DoesNotContain(g, await client.GetStringAsync("programgroup.aspx?action=del&packageGroupId=" + gid));
    }

    [Fact]
    public async Task ExportsAreCsvFiles()
    {
        using var client = await program.SignedInClient();
        string name = Name("exp"), id = await AddInterface(client, name);
        foreach (var (page, header) in new[] { ("excelInterface", "interfaceid,InterfaceName"), ("excelInterfaceConfig", "id,InterfaceID,ConfigType,key,Value"),
            ("excelInterfaceGroup", "interfaceGroupID,interfaceGroupName"), ("excelInterfaceGroupRelation", "infoid,interfaceGroupId,interfaceId"), ("excelUserInterface", "") })
        {
            var resp = await client.GetAsync(page + ".aspx");
            Assert.Equal("text/csv", resp.Content.Headers.ContentType?.MediaType);
            Assert.StartsWith(header, Encoding.Latin1.GetString(await resp.Content.ReadAsByteArrayAsync()));
        }
        var config = Encoding.Latin1.GetString(await client.GetByteArrayAsync("excelInterfaceConfig.aspx"));
        Assert.Matches("\\d+," + id + ",4,URL,http://127.0.0.1/sms,", config);
    }

    // The channels the gateway registers open for editing as those that interfaceadd.aspx adds.
    [Fact]
    public async Task AChannelTheGatewayRegisteredOpensForEditing()
    {
        using var client = await program.SignedInClient();
        var id = Regex.Match(await client.GetStringAsync("interface.aspx"), "value='(\\d+)\\|\\d+' />\\d+</td><td[^>]*>语音网关通道</td>").Groups[1].Value;
        Assert.Contains("name=\"interfaceName\" value=\"语音网关通道\"", await client.GetStringAsync("interfaceedit.aspx?interfaceid=" + id));
    }
}
