using System.Text;
using System.Text.RegularExpressions;

// The school module: schools, teachers, students, subjects, lesson records, sign-ups, last month's
// balances and the consumption/commission export (exschool/, excel/scsttechatrates.aspx). Its add and edit pages
// admit only accounts with issub 1, which manageradd.aspx gives a staff account.
[Collection("program")]
public class SchoolTests(ProgramFixture program)
{
    static readonly string Run = Guid.NewGuid().ToString("N")[..5];
    static Task<HttpClient>? staff;
    static readonly object gate = new();

    Task<HttpClient> Staff() { lock (gate) return staff ??= SignInStaff(); }

    async Task<HttpClient> SignInStaff()
    {
        var admin = await program.SignedInClient();
        string account = "sc" + Run;
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", account), ("password", "s123456"), ("realname", "校务"),
            ("usertype", "0"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000009")));
        var id = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + account), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var client = program.NewClient();
        Assert.Contains("Index.aspx", await client.GetStringAsync($"chklogin.aspx?action=houtailogin&account={account}&password=s123456&userid={id}"));
        return client;
    }

    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    // The id of the list row whose first cell (after its checkbox, if any) is text.
    static string Id(string list, string text) =>
        Regex.Match(list, "(?:value='(\\d+)' />|padding-left:5px;'>)" + Regex.Escape(text) + "</td>.*?edit\\.aspx\\?id=(\\d+)'").Groups[2].Value;

    [Fact]
    public async Task SchoolsTeachersAndStudentsAreAddedListedAndEdited()
    {
        var c = await Staff();
        Assert.Contains("exschool/scschoolinfos.aspx", await c.GetStringAsync("left.aspx"));
        foreach (var n in new[] { "1", "2" })
        {
            Assert.Contains("添加校区成功", await Post(c, "exschool/scschoolinfosadd.aspx?action=add", ("scnos", "S" + n + Run), ("scname", "校区" + n + Run)));
            Assert.Contains("添加教师信息管理成功", await Post(c, "exschool/scteacherinfosadd.aspx?action=add", ("tenos", "T" + n + Run), ("tename", "老师" + n), ("descs", "")));
            Assert.Contains("添加学生信息管理成功", await Post(c, "exschool/scstudentinfosadd.aspx?action=add", ("stnos", "N" + n + Run), ("stname", "学生" + n), ("styears", "2020"), ("stremains", "1" + n), ("descs", "")));
        }
        var school = Id(await c.GetStringAsync("exschool/scschoolinfos.aspx?scname=校区1" + Run), "S1" + Run);
        Assert.Contains("value=\"校区1" + Run + "\"", await c.GetStringAsync("exschool/scschoolinfosedit.aspx?id=" + school));
        Assert.Contains("编辑校区成功", await Post(c, "exschool/scschoolinfosedit.aspx?action=edit&id=" + school, ("scnos", "S1" + Run), ("scname", "东校区" + Run)));
        Assert.Contains("<td>东校区" + Run + "</td>", await c.GetStringAsync("exschool/scschoolinfos.aspx?scname=" + Run));

        var teacher = Id(await c.GetStringAsync("exschool/scteacherinfos.aspx"), "T2" + Run);
        Assert.Contains("编辑教师信息管理成功", await Post(c, "exschool/scteacherinfosedit.aspx?action=edit&id=" + teacher, ("tenos", "T2" + Run), ("tename", "李老师" + Run), ("descs", "")));
        Assert.Contains("<td>李老师" + Run + "</td>", await c.GetStringAsync("exschool/scteacherinfos.aspx?tename=李老师" + Run));

        var student = Id(await c.GetStringAsync("exschool/scstudentinfos.aspx?stnos=N2" + Run), "N2" + Run);
        Assert.Contains("编辑学生信息管理成功", await Post(c, "exschool/scstudentinfosedit.aspx?action=edit&id=" + student, ("stnos", "N2" + Run), ("stname", "学生2"), ("styears", "2021"), ("stremains", "8"), ("descs", "")));
        Assert.Contains("<td>学生2</td><td>2021</td><td>8</td>", await c.GetStringAsync("exschool/scstudentinfos.aspx?stnos=N2" + Run));
        Assert.Contains("暂无员工信息", await c.GetStringAsync("exschool/scusmanageinfos.aspx?usname=" + Run));
    }

    [Fact]
    public async Task SubjectsAndLessonRecordsAreAddedFilteredAndEdited()
    {
        var c = await Staff();
        Assert.Contains("添加课程信息管理成功", await Post(c, "exschool/scsubjectinfosadd.aspx?action=add", ("stsubjno", "K1" + Run), ("stsubject", "数学"), ("descs", "")));
        Assert.Contains("添加课程信息管理成功", await Post(c, "exschool/scsubjectinfosadd.aspx?action=add", ("stsubjno", "K2" + Run), ("stsubject", "英语"), ("descs", "")));
        var subject = Id(await c.GetStringAsync("exschool/scsubjectinfos.aspx?sttype=K2" + Run), "K2" + Run);
        Assert.Contains("编辑课程信息管理成功", await Post(c, "exschool/scsubjectinfosedit.aspx?action=edit&id=" + subject, ("stsubjno", "K2" + Run), ("stsubject", "英语口语"), ("descs", "")));
        Assert.Contains("<td>英语口语</td>", await c.GetStringAsync("exschool/scsubjectinfos.aspx?sttype=K2" + Run));
        Assert.DoesNotContain("K1" + Run, await c.GetStringAsync("exschool/scsubjectinfos.aspx?page=1&stsubjno=K2" + Run + "&stsubject="));

        string name = "课" + Run;
        foreach (var (day, hours) in new[] { ("2020-03-02", "3"), ("2020-04-09", "4") })
            Assert.Contains("添加课消明细报表成功", await Post(c, "exschool/scsubjectclassadd.aspx?action=add", ("stname", name), ("styears", "2020"), ("stsubject", "数学"),
                ("stteacher", "王"), ("stweeks", "1"), ("stdays", day), ("stdaystime", "9:00"), ("stdayslong", hours), ("stheadmaster", "赵"), ("stnos", "N1"), ("descs", "")));
        var march = await c.GetStringAsync($"exschool/scsubjectclass.aspx?stname={name}&starttime=2020-03-01&endtime=2020-03-31");
        Assert.Contains("<td>2020-03-02</td>", march);
        Assert.DoesNotContain("2020-04-09", march);
        var lesson = Id(march, name);
        Assert.Contains("编辑课消明细报表成功", await Post(c, "exschool/scsubjectclassedit.aspx?action=edit&id=" + lesson, ("stname", name), ("styears", "2020"), ("stsubject", "数学"),
            ("stteacher", "王"), ("stweeks", "1"), ("stdays", "2020-03-02"), ("stdaystime", "9:00"), ("stdayslong", "2.5"), ("stheadmaster", "赵"), ("stnos", "N1"), ("descs", "")));
        Assert.Contains("<td>2.5</td>", await c.GetStringAsync($"exschool/scsubjectclass.aspx?stname={name}&starttime=2020-03-01&endtime=2020-03-31"));
    }

    static (string, string)[] Sign(string name, string money, string units, string remains, string day) =>
        [("sttype", "新签"), ("stname", name), ("styears", "2020"), ("stnos", "N1"), ("stteacher", "王"), ("stchats", "钱"), ("stallmoneys", money), ("stunits", units),
         ("stclass", "10"), ("stremains", remains), ("stschools", "东校区"), ("stsigntime", day), ("descs", "")];

    static async Task<string[]> Export(HttpClient c, string query)
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var bytes = await c.GetByteArrayAsync("excel/scsttechatrates.aspx?" + query);
        return Encoding.GetEncoding("GB2312").GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public async Task SignUpsAndBalancesGoIntoTheRatesExport()
    {
        var c = await Staff();
        string name = "签" + Run;
        Assert.Contains("添加签单明细报表成功", await Post(c, "exschool/scstudentsignadd.aspx?action=add", Sign(name, "1000", "100", "1", "2020-03-01")));
        Assert.Contains("添加上月余量报表成功", await Post(c, "exschool/scsttechatusedsadd.aspx?action=add", ("sttype", "续费"), ("stname", name), ("styears", "2019"), ("stnos", "N1"),
            ("stunits", "80"), ("stremains", "4"), ("stsendclass", "0"), ("stallusedclass", "6")));
        var used = Id(await c.GetStringAsync("exschool/scsttechatuseds.aspx?stname=" + name), "续费");
        Assert.Contains("编辑上月余量报表成功", await Post(c, "exschool/scsttechatusedsedit.aspx?action=edit&id=" + used, ("sttype", "续费"), ("stname", name), ("styears", "2019"),
            ("stnos", "N1"), ("stunits", "80"), ("stremains", "4"), ("stsendclass", "0"), ("stallusedclass", "6")));
        Assert.Contains("添加课消明细报表成功", await Post(c, "exschool/scsubjectclassadd.aspx?action=add", ("stname", name), ("stdays", "2020-03-05"), ("stdayslong", "7")));

        // 7 hours consumed: last month's row uses up its 4 hours (at 80; 6 + 4 used in all), the sign-up its 1 paid hour (at 100); both end at 0.
        var rows = await Export(c, $"stname={name}&starttime=2020-03-01&endtime=2020-03-31");
        Assert.StartsWith("类别,学生姓名", rows[0]);
        Assert.Equal($"续费,{name},2019,N1,,,,80,,4,4,0,0,0,10,320,0.02/0.03,6.4,9.599999,0", rows[1].TrimEnd('\r'));
        Assert.Equal($"新签,{name},2020,N1,王,钱,1000,100,10,1,1,0,0,0,1,100,0.02/0.03,2,3,1", rows[2].TrimEnd('\r'));
    }

    [Fact]
    public async Task ConsumedHoursBelowTheBalanceLeaveHoursAndMoneyAndBadNumbersCountAsZero()
    {
        var c = await Staff();
        string name = "余" + Run, bad = "错" + Run;
        Assert.Contains("成功", await Post(c, "exschool/scstudentsignadd.aspx?action=add", Sign(name, "1000", "100", "10", "2020-05-01")));
        Assert.Contains("成功", await Post(c, "exschool/scsubjectclassadd.aspx?action=add", ("stname", name), ("stdays", "2020-05-03"), ("stdayslong", "3")));
        Assert.Equal($"新签,{name},2020,N1,王,钱,1000,100,10,10,3,7,0,700,3,300,0.02/0.03,6,9,1", (await Export(c, "stname=" + name))[1].TrimEnd('\r'));

        Assert.Contains("成功", await Post(c, "exschool/scstudentsignadd.aspx?action=add", Sign(bad, "x", "abc", "2", "2020-05-01")));
        Assert.Contains("成功", await Post(c, "exschool/scsubjectclassadd.aspx?action=add", ("stname", bad), ("stdays", "2020-05-03"), ("stdayslong", "1")));
        Assert.Equal($"新签,{bad},2020,N1,王,钱,x,abc,10,2,1,1,0,0,1,0,0.02/0.03,0,0,1", (await Export(c, "stname=" + bad))[1].TrimEnd('\r'));
    }

    [Fact]
    public async Task AddAndEditPagesAdmitOnlySubAccountsAndKnownIds()
    {
        var admin = await program.SignedInClient();   // issub 0
        Assert.Contains("无访问权限", await Post(admin, "exschool/scschoolinfosadd.aspx?action=add", ("scnos", "X"), ("scname", "X")));
        Assert.Contains("登陆失效", await program.NewClient().GetStringAsync("exschool/scteacherinfos.aspx"));

        var c = await Staff();
        Assert.Contains("无访问权限", await c.GetStringAsync("exschool/scstudentinfosedit.aspx?id=999999"));
        // The lists' deletes are for the same accounts as their add and edit pages.
        Assert.Contains("添加校区成功", await Post(c, "exschool/scschoolinfosadd.aspx?action=add", ("scnos", "K" + Run), ("scname", "留" + Run)));
        var kept = Regex.Match(await c.GetStringAsync("exschool/scschoolinfos.aspx?scname=留" + Run), "deletes\\((\\d+)\\)").Groups[1].Value;
        Assert.Contains("无访问权限", await admin.GetStringAsync("exschool/scschoolinfos.aspx?action=del&id=" + kept));
        Assert.Contains("<td>留" + Run + "</td>", await c.GetStringAsync("exschool/scschoolinfos.aspx?scname=留" + Run));
        Assert.Contains("添加学生信息管理成功", await Post(c, "exschool/scstudentinfosadd.aspx?action=add", ("stnos", "K" + Run), ("stname", "留" + Run), ("styears", "2020"), ("stremains", "1"), ("descs", "")));
        var pupil = Id(await c.GetStringAsync("exschool/scstudentinfos.aspx?stnos=K" + Run), "K" + Run);
        Assert.Contains("无访问权限", await admin.GetStringAsync("exschool/scstudentinfos.aspx?action=del&id=" + pupil));
        Assert.Contains("<td>留" + Run + "</td>", await c.GetStringAsync("exschool/scstudentinfos.aspx?stnos=K" + Run));
        Assert.Contains("添加上月余量报表成功", await Post(c, "exschool/scsttechatusedsadd.aspx?action=add", ("sttype", "K" + Run), ("stname", "留" + Run)));
        Assert.Contains("无访问权限", await admin.GetStringAsync("exschool/scsttechatuseds.aspx?action=delsalls"));
        Assert.Contains("<td>留" + Run + "</td>", await c.GetStringAsync("exschool/scsttechatuseds.aspx?stname=留" + Run));
        foreach (var del in new[] { "scteacherinfos.aspx?action=del&id=0", "scsubjectinfos.aspx?action=delschecks&checkarrays=0", "scsubjectclass.aspx?action=delsalls", "scusmanageinfos.aspx?action=del&id=0" })
            Assert.Contains("无访问权限", await admin.GetStringAsync("exschool/" + del));
        var r = await c.GetAsync("exschool/scteacherinfosedit.aspx");
        Assert.Equal("scschoolinfos.aspx", r.Headers.Location?.OriginalString.Split('/').Last());
    }

    [Fact]
    public async Task CheckedDeletesKeepOnlyNumericIds()
    {
        var c = await Staff();
        foreach (var n in new[] { "a", "b", "c" })
            Assert.Contains("成功", await Post(c, "exschool/scteacherinfosadd.aspx?action=add", ("tenos", "D" + n + Run), ("tename", "删" + n), ("descs", "")));
        var list = await c.GetStringAsync("exschool/scteacherinfos.aspx");
        string a = Id(list, "Da" + Run), b = Id(list, "Db" + Run);
        Assert.Contains("删除教师信息成功", await c.GetStringAsync($"exschool/scteacherinfos.aspx?action=delschecks&checkarrays={a},x,{b}"));
        list = await c.GetStringAsync("exschool/scteacherinfos.aspx");
        Assert.DoesNotContain("Da" + Run, list);
        Assert.DoesNotContain("Db" + Run, list);
        Assert.Contains("Dc" + Run, list);
        Assert.Contains("删除校区失败", await c.GetStringAsync("exschool/scschoolinfos.aspx?action=del&id=999999"));
    }
}
