using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

// Voice tasks. No page of the site writes a voice task (tbl_vms_task): the customers' programs do, so each
// test writes its task into the database as they do (status 9 正在分包, not read). The gateway stand-in (stubs/gateway)
// splits it onto its voice channel, calls the numbers of audited tasks and reports each by its last digit:
// 4 not answered (Status 20), 7 rejected (2), others answered (10).
[Collection("program")]
public class VoiceTests(ProgramFixture program)
{
    long Seed(string name, string mobiles, int isaudit, string sendTime = "now")
    {
        using var c = new SqliteConnection($"Data Source={Path.Combine(program.RunDir, "smsdb.db")};Pooling=False");
        c.Open();
        var cmd = c.CreateCommand();
        cmd.CommandText = "insert into tbl_vms_task(isread,issend,isaudit,status,TotalCount,priority,UserID,FilePath,FileRelativePath,TaskName,Mobiles,CallingMobile,DeputyCall,DeductMobiles,SendTime,CreateTime) "
            + "values(0,0,$a,9,0,1,10,'','mmsfile/res/audio/a.wav',$n,$m,'01012345678','','',datetime('now','localtime',$t),datetime('now','localtime')); select last_insert_rowid()";
        cmd.Parameters.AddWithValue("$a", isaudit);
        cmd.Parameters.AddWithValue("$n", name);
        cmd.Parameters.AddWithValue("$m", mobiles);
        cmd.Parameters.AddWithValue("$t", sendTime == "now" ? "+0 seconds" : sendTime);
        return (long)cmd.ExecuteScalar()!;
    }

    static async Task<string> Until(HttpClient client, string url, string text)
    {
        var body = await ProgramFixture.Until(() => client.GetStringAsync(url), b => b.Contains(text));
        Assert.Contains(text, body);
        return body;
    }

    static async Task<string> Post(HttpClient client, string url, params (string, string)[] form) =>
        await (await client.PostAsync(url, new FormUrlEncodedContent(form.Select(f => KeyValuePair.Create(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    static async Task<string> Upload(HttpClient client, string fileName)
    {
        var page = await client.GetStringAsync("importaud.aspx");
        var form = new MultipartFormDataContent
        {
            { new StringContent(Regex.Match(page, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value), "__VIEWSTATE" },
            { new ByteArrayContent("ID3 voice"u8.ToArray()), "file1", fileName },
        };
        return await (await client.PostAsync("importaud.aspx?action=upload", form)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task VoiceTaskIsSplitSetAuditedAndCalled()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("importaud.aspx", await admin.GetStringAsync("left.aspx"));
        Assert.Contains("上传成功", await Upload(admin, "voice1.mp3"));
        Assert.Contains("voice1", await admin.GetStringAsync("importaud.aspx"));

        var id = Seed("语音通知一", "13800000011,13800000012", 0);
        await Until(admin, $"vmssubdftask.aspx?taskid={id}", "等待发送");
        var row = Regex.Match(await admin.GetStringAsync("vmsparentdftask.aspx"), $"value='{id}' />.*?</TR>").Value;
        Assert.Contains("待审核", row);
        Assert.Contains("分包完成，待发送", row);
        Assert.Contains("13800000011\r\n13800000012", WebUtility.HtmlDecode(await admin.GetStringAsync($"vmsgetMobiles.aspx?taskid={id}")));

        Assert.Contains("设置优先级成功", await Post(admin, "vmsrepriority.aspx", ("action", "set"), ("taskid", $"{id}"), ("priority", "7")));
        var channel = Regex.Match(await admin.GetStringAsync($"vmssetparentinterface.aspx?taskid={id}"), "<option value=\"(\\d+)\">语音网关通道").Groups[1].Value;
        Assert.Contains("设置接口成功", await Post(admin, "vmssetparentinterface.aspx", ("action", "set"), ("taskid", $"{id}"), ("interfaceid", channel)));
        var subs = await admin.GetStringAsync($"vmssubdftask.aspx?taskid={id}");
        Assert.Contains("<td>语音网关通道</td><td></td><td>7</td><td>等待发送</td><td>2</td>", subs);
        // a business manager with the voice task list's right (101) may not set it on a task of an account not his customer
        using var staff = await program.Staff(admin, "vprio", "1", "101");
        Assert.Contains("无访问权限", await Post(staff, "vmsrepriority.aspx", ("action", "set"), ("taskid", $"{id}"), ("priority", "8")));

        await admin.GetStringAsync($"vmsparentdftask.aspx?action=send&taskid={id}");
        var done = await Until(admin, $"vmsparenttask.aspx?taskid={id}", "自动完成");
        Assert.Contains($"vmsstatustask.aspx?taskid={id}", done);
    }

    [Fact]
    public async Task StatusShowsEachCallByItsReport()
    {
        var admin = await program.SignedInClient();
        var id = Seed("语音通知二", "13800000021,13800000024,13800000027", 1);
        await Until(admin, $"vmsparenttask.aspx?taskid={id}", "自动完成");
        var status = await admin.GetStringAsync($"vmsstatustask.aspx?taskid={id}");
        Assert.Matches("13800000021</td><td>语音网关通道</td><td>发送成功</td>.*?DELIVRD", status);
        Assert.Contains("13800000024</td><td>语音网关通道</td><td>发送失败</td>", status);
        Assert.Contains("13800000027</td><td>语音网关通道</td><td>下发失败</td><td>", status);
        var failed = await admin.GetStringAsync($"vmsstatustask.aspx?taskid={id}&status=20");
        Assert.Contains("13800000024", failed);
        Assert.DoesNotContain("13800000021", failed);
    }

    [Fact]
    public async Task ReportSettingsSaveAndABadNumberSavesNothing()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("设置成功", await Post(admin, "configreportvms.aspx", ("action", "config"), ("StopIsUsed", "1"), ("StopDelivered", "30"), ("StopDeliveredStr", "DELIVRD")));
        var page = await admin.GetStringAsync("configreportvms.aspx");
        Assert.Contains("name=\"StopIsUsed\" value=\"1\"", page);
        Assert.Contains("name=\"StopDelivered\" value=\"30\"", page);
        Assert.DoesNotContain("设置成功", await Post(admin, "configreportvms.aspx", ("action", "config"), ("StopIsUsed", "0"), ("StopDelivered", "x")));
        Assert.Contains("name=\"StopIsUsed\" value=\"1\"", await admin.GetStringAsync("configreportvms.aspx"));
    }

    [Fact]
    public async Task OnlyAudioIsUploadedAndBadPriorityOrChannelChangesNothing()
    {
        var admin = await program.SignedInClient();
        Assert.Contains("文件格式不正确", await Upload(admin, "notes.txt"));
        Assert.DoesNotContain("notes.", await admin.GetStringAsync("importaud.aspx"));

        var id = Seed("语音通知三", "13800000031", 0);
        await Until(admin, $"vmssubdftask.aspx?taskid={id}", "等待发送");
        Assert.DoesNotContain("成功", await Post(admin, "vmsrepriority.aspx", ("action", "set"), ("taskid", $"{id}"), ("priority", "high")));
        Assert.Contains("设置接口失败", await Post(admin, "vmssetparentinterface.aspx", ("action", "set"), ("taskid", $"{id}"), ("interfaceid", "")));
        Assert.Contains("<td>语音网关通道</td><td></td><td>1</td><td>等待发送</td>", await admin.GetStringAsync($"vmssubdftask.aspx?taskid={id}"));
    }

    [Fact]
    public async Task ManagedTasksArePausedStoppedAndFinished()
    {
        var admin = await program.SignedInClient();
        long paused = Seed("语音暂停", "13800000041", 2, "+1 day"), stopped = Seed("语音终止", "13800000042", 2, "+1 day"),
            finished = Seed("语音完成", "13800000043,13800000044", 0, "-1 minutes"), sub = Seed("语音子任务", "13800000045", 0, "+1 day");
        foreach (var id in new[] { paused, stopped, finished, sub }) await Until(admin, $"vmssubdftask.aspx?taskid={id}", "等待发送");

        Assert.Contains("暂停任务", await admin.GetStringAsync($"vmsparentdftask.aspx?action=pause&taskid={paused}"));
        Assert.DoesNotContain($"name='checkbox' value='{paused}'", await admin.GetStringAsync("vmsparentdftask.aspx"));
        Assert.Contains("<td>异常完成</td><td>1", await admin.GetStringAsync($"vmsparenttask.aspx?taskid={paused}"));
        Assert.Contains("启动任务", await admin.GetStringAsync($"vmsparentdftask.aspx?action=use&taskid={paused}"));
        Assert.Contains($"name='checkbox' value='{paused}'", await admin.GetStringAsync("vmsparentdftask.aspx"));

        // a business manager with the list's right (101) acts only on its customers' tasks: the administrator's stays waiting
        using var staff = await program.Staff(admin, "vs1", "1", "101");
        foreach (var action in new[] { "pause", "finish", "stop" })
            await staff.GetStringAsync($"vmsparentdftask.aspx?action={action}&taskid={stopped}");
        Assert.Contains($"name='checkbox' value='{stopped}'", await admin.GetStringAsync("vmsparentdftask.aspx"));
        Assert.Contains("终止任务", await admin.GetStringAsync($"vmsparentdftask.aspx?action=stop&taskid={stopped}"));
        Assert.Contains("终止发送", await admin.GetStringAsync($"vmsparenttask.aspx?taskid={stopped}"));

        Assert.Contains("完成任务", await admin.GetStringAsync($"vmsparentdftask.aspx?action=finish&taskid={finished}"));
        Assert.Contains("手动完成", await admin.GetStringAsync($"vmsparenttask.aspx?taskid={finished}"));
        var calls = await admin.GetStringAsync($"vmsstatustask.aspx?mobile=1380000004&starttime={DateTime.Now.AddHours(-1):yyyy-MM-dd HH:mm:ss}");
        Assert.Contains("13800000043", calls);
        Assert.Contains("13800000044", calls);
        // finishing from the sending list writes a call record for each number its waiting sub tasks hold
        Assert.Contains("完成任务", await admin.GetStringAsync($"vmsparentzztask.aspx?action=finish&taskid={paused}"));
        Assert.Contains("<td>13800000041</td>", await admin.GetStringAsync($"vmsstatustask.aspx?mobile=13800000041&endtime={DateTime.Now.AddDays(2):yyyy-MM-dd HH:mm:ss}"));

        var subid = Regex.Match(await admin.GetStringAsync($"vmssubdftask.aspx?taskid={sub}"), "subtaskid=(\\d+)").Groups[1].Value;
        Assert.Contains("终止子任务成功", await admin.GetStringAsync($"vmssubdftask.aspx?action=stop&taskid={sub}&subtaskid={subid}"));
        Assert.Contains("<td>终止</td>", await admin.GetStringAsync($"vmssubdftask.aspx?taskid={sub}"));
    }
}
