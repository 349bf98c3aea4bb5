using System.Net;
using System.Text.RegularExpressions;

// SMS drafts, common phrases and the templates the send pages fetch.
[Collection("program")]
public class DraftsTests(ProgramFixture program)
{
    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    static string Id(string list, string text, string key) =>
        Regex.Match(list, Regex.Escape(text) + ".*?" + key + "=(\\d+)'>删除").Groups[1].Value;

    [Fact]
    public async Task DraftsAreSavedEditedDeletedAndLinkToTheSendPage()
    {
        var client = await program.SignedInClient();
        var text = "明天九点开会 " + Guid.NewGuid().ToString("N")[..6];
        Assert.Contains("添加短信成功", await Post(client, "draftadd.aspx?action=add", ("sms", text)));
        Assert.Equal("保存草稿成功", await Post(client, "adddraft.aspx?action=add", ("content", text + " from send")));
        var list = await client.GetStringAsync("draft.aspx");
        Assert.Contains(">" + text + " from send</a>", list);
        Assert.Contains("<a href=\"send.aspx?sms=" + HttpUtility(text) + "\">发短信</a>", list);
        var id = Id(list, text + "</a>", "draftid");

        Assert.Contains(">" + text + "</textarea>", await client.GetStringAsync("draftedit.aspx?draftid=" + id));
        Assert.Contains("编辑短信成功", await Post(client, "draftedit.aspx?action=edit", ("draftid", id), ("sms", text + " 改到十点")));
        Assert.Contains(">" + text + " 改到十点</a>", await client.GetStringAsync("draft.aspx"));
        // Another account with the draft rights neither opens nor overwrites this draft.
        var other = "dr" + Guid.NewGuid().ToString("N")[..6];
        Assert.Contains("添加员工成功", await Post(client, "manageradd.aspx?action=add", ("account", other), ("password", "d123456"), ("realname", "D"), ("usertype", "1")));
        var oid = Regex.Match(await client.GetStringAsync("manager.aspx?account=" + other), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post(client, "managerpower.aspx?action=edit&userid=" + oid, ("menuid", "14,143")));
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={other}&password=d123456&userid={oid}"));
        Assert.DoesNotContain(text, await (await staff.GetAsync("draftedit.aspx?draftid=" + id)).Content.ReadAsStringAsync());
        Assert.Contains("编辑短信失败", await Post(staff, "draftedit.aspx?action=edit", ("draftid", id), ("sms", "x")));
        // The send page takes the text of the user's own draft only.
        Assert.Contains(">" + text + " 改到十点</textarea>", await client.GetStringAsync("send.aspx?draftid=" + id));
        Assert.DoesNotContain(text, await staff.GetStringAsync("send.aspx?draftid=" + id));

        list = await client.GetStringAsync("draft.aspx?action=del&draftid=" + id);
        Assert.DoesNotContain("draftid=" + id + "'", list);
        Assert.Contains(text + " from send", list);
    }

    [Fact]
    public async Task CommonPhrasesAreAddedByTypeEditedPickedForSendingAndDeleted()
    {
        var client = await program.SignedInClient();
        var add = await client.GetStringAsync("add.aspx");
        Assert.Contains("<option value='宗教节日'>宗教节日</option>", add);
        var text = "圣诞快乐 <" + Guid.NewGuid().ToString("N")[..6] + ">";
        Assert.Contains("添加短信成功", await Post(client, "add.aspx?action=add", ("smstype", "宗教节日"), ("subsmstype", "圣诞节"), ("sms", text)));

        var list = await client.GetStringAsync("common.aspx");
        var shown = WebUtility.HtmlEncode(text);
        Assert.Matches("宗教节日</td><td[^>]*>圣诞节</td>.*?" + Regex.Escape(shown) + "</a></td><td>admin</td>", list);
        var id = Id(list, shown, "smsid");

        var edit = await client.GetStringAsync("commonedit.aspx?smsid=" + id);
        Assert.Contains("<option selected='selected' value='圣诞节'>", edit);
        Assert.Contains("编辑短信成功", await Post(client, "commonedit.aspx?action=edit", ("smsid", id), ("smstype", "宗教节日"), ("subsmstype", "感恩节"), ("sms", text + " 感恩")));
        Assert.Matches("感恩节</td>.*?" + Regex.Escape(shown) + " 感恩</a></td><td>admin</td>", await client.GetStringAsync("common.aspx"));

        var pick = await client.GetStringAsync("commonsms.aspx?url=send.aspx");
        Assert.Contains("href=\"send.aspx?sms=" + HttpUtility(text + " 感恩") + "\"", pick);

        Assert.DoesNotContain("smsid=" + id + "'", await client.GetStringAsync("common.aspx?action=del&smsid=" + id));
    }

    // HttpUtility.UrlEncode as the page writes it: UTF-8, lower-case hex, space as '+'.
    static string HttpUtility(string s) =>
        Regex.Replace(WebUtility.UrlEncode(s).Replace("%20", "+"), "%[0-9A-F]{2}", m => m.Value.ToLowerInvariant());

    [Fact]
    public async Task SendPagesFetchSubTypesAndInterfaceTemplatesAsScript()
    {
        var client = await program.SignedInClient();
        var sub = await client.GetStringAsync("getmodelstemplate.aspx?actions=smscommontypes&levels=2&ptype=" + Uri.EscapeDataString("宗教节日"));
        Assert.StartsWith("$('#subsmstype').html(\"\\u003cselect name=\\u0027subsmstype\\u0027", sub);
        Assert.Contains("\\u003coption value=\\u0027复活节\\u0027\\u003e复活节", sub);
        Assert.Equal("$('#subsmstype').html(\"\");", await client.GetStringAsync("getmodelstemplate.aspx?actions=smscommontypes&levels=x&ptype=none"));

        Assert.Equal("$('#showtemplate').html(\"\");$('#interfaceRemark').height(35);$('#interfaceRemark').val(\"\");",
            await client.GetStringAsync("getinterfacetemplate.aspx"));
        Assert.Equal("", await client.GetStringAsync("getinterfacetemplate.aspx?template=abc"));
        // A template's settings go to a signed-in account with the add-channel right only.
        Assert.Contains("bc_URL", await client.GetStringAsync("getinterfacetemplate.aspx?template=1"));
        Assert.Contains("登陆失效", await program.NewClient().GetStringAsync("getinterfacetemplate.aspx?template=1"));
    }

    [Fact]
    public async Task EmptyTextIsRefusedAndPagesNeedASignedInUser()
    {
        var client = await program.SignedInClient();
        Assert.Contains("alert('短信内容不能为空');location.href='draft.aspx'", await Post(client, "draftadd.aspx?action=add", ("sms", "")));
        Assert.Contains("alert('草稿内容不能为空')", await Post(client, "adddraft.aspx?action=add", ("content", "")));
        Assert.Contains("alert('短信内容不能为空');location.href='draft.aspx'", await Post(client, "draftedit.aspx?action=edit&draftid=1", ("sms", "")));
        Assert.Contains("alert('短信内容不能为空');location.href='common.aspx'", await Post(client, "add.aspx?action=add", ("smstype", "节假祝福"), ("sms", "")));

        var stranger = program.NewClient();
        var page = await stranger.GetStringAsync("draft.aspx");
        Assert.Matches("登陆失效，请重新登陆!'\\);parent.location.href='[^']*login.aspx'", page);
        Assert.DoesNotContain("添加草稿", page);
    }
}
