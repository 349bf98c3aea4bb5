using System.Text;
using System.Text.RegularExpressions;

// Contacts, groups and number data.
[Collection("program")]
public class ContactsTests(ProgramFixture program)
{
    static async Task<string> Post(HttpClient client, string page, params (string, string)[] form) =>
        await (await client.PostAsync(page, new FormUrlEncodedContent(form.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2))))).Content.ReadAsStringAsync();

    static string Tag() => Guid.NewGuid().ToString("N")[..6];

    // A mobile number unique to this run: 139 + 8 digits.
    static string Mobile() => "139" + Random.Shared.Next(10000000, 99999999);

    // The address-book group (tbl_group) named name, added through group.aspx.
    static async Task<string> AddGroup(HttpClient client, string name)
    {
        Assert.Contains("添加建立群组成功", await Post(client, "group.aspx?action=add", ("groupname", name)));
        return Regex.Match(await client.GetStringAsync("group.aspx"), @"d\.add\((\d+),0,'" + name + "'").Groups[1].Value;
    }

    // Posts a file to a page whose file input is a server control: the page's own form, with its view state, as a browser sends it.
    static async Task<string> Upload(HttpClient client, string page, string action, string groupid, string fileName, byte[] content)
    {
        var viewState = Regex.Match(await client.GetStringAsync(page), "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
        var form = new MultipartFormDataContent
        {
            { new StringContent(viewState), "__VIEWSTATE" },
            { new StringContent(groupid), "groupid" },
            { new ByteArrayContent(content), "file1", fileName },
        };
        return await (await client.PostAsync(page + "?action=" + action, form)).Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task AddressBookGroupsAndContactsAreAddedEditedSearchedAndDeleted()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        var friends = await AddGroup(client, "朋友" + t);
        var work = await AddGroup(client, "同事" + t);
        string m1 = Mobile(), m2 = Mobile();
        Assert.Contains("添加联系人成功", await Post(client, "customeradd.aspx?action=addcustomer", ("groupid", friends), ("clientname", "张三" + t), ("mobile", m1), ("birthday", "5.20"), ("company", "ACME")));
        Assert.Contains("添加联系人成功", await Post(client, "customeradd.aspx?action=addcustomer", ("groupid", work), ("clientname", "李四" + t), ("mobile", m2)));

        var list = await client.GetStringAsync("customer.aspx?groupid=" + friends);
        Assert.Contains("<td>张三" + t + "</td><td>朋友" + t + "</td><td>" + m1 + "</td><td>05-20</td><td>ACME</td>", list);
        Assert.DoesNotContain(m2, list);
        Assert.Contains(m2, await client.GetStringAsync("customer.aspx?clientname=" + Uri.EscapeDataString("李四" + t)));
        var id = Regex.Match(list, "value='(\\d+)\\|" + m1).Groups[1].Value;
        // Another account (a staff account of the operator's) neither opens nor overwrites this contact.
        string st = "st" + t;
        Assert.Contains("添加员工成功", await Post(client, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "员工"),
            ("usertype", "0"), ("payinfo", "1"), ("deduct", "0"), ("deductstart", "50"), ("mobile", "13900000009")));
        var sid = Regex.Match(await client.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.DoesNotContain("张三" + t, await (await staff.GetAsync("customeredit.aspx?clientid=" + id)).Content.ReadAsStringAsync());
        await Post(staff, "customeredit.aspx?action=editcustomer", ("clientid", id), ("groupid", work), ("clientname", "王五" + t), ("mobile", m1));

        Assert.Contains("value=\"张三" + t + "\"", await client.GetStringAsync("customeredit.aspx?clientid=" + id));
        Assert.Contains("编辑联系人成功", await Post(client, "customeredit.aspx?action=editcustomer", ("clientid", id), ("groupid", work), ("clientname", "张三丰" + t), ("mobile", m1), ("birthday", "06-01")));
        Assert.Contains("<td>张三丰" + t + "</td><td>同事" + t + "</td><td>" + m1 + "</td><td>06-01</td>", await client.GetStringAsync("customer.aspx?groupid=" + work));

        Assert.Contains("删除联系人成功", await Post(client, "customer.aspx?action=dels", ("myarray", id)));
        list = await client.GetStringAsync("customer.aspx?groupid=" + work);
        Assert.DoesNotContain(m1, list);
        Assert.Contains(m2, list);

        await client.GetStringAsync("group.aspx?action=del&groupid=" + friends);
        Assert.DoesNotContain("'朋友" + t + "'", await client.GetStringAsync("group.aspx"));
        Assert.Contains("<option value=\"" + work + "\">同事" + t + "</option>", await client.GetStringAsync("customeradd.aspx"));
    }

    [Fact]
    public async Task CommunityContactsAndBirthdayGreetingsAreKept()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        Assert.Contains("添加建立群组成功", await Post(client, "constacts.aspx?action=addgroup", ("groupname", "一号楼" + t)));
        var gid = Regex.Match(await client.GetStringAsync("constacts.aspx"), @"d\.add\((\d+), 0, \d+, '一号楼" + t + "'").Groups[1].Value;
        Assert.Contains("'一号楼" + t + "', '', '', '');", await client.GetStringAsync("constacts.aspx?page=2"));
        string m = Mobile();
        Assert.Contains("添加联系人成功", await Post(client, "constactsadd.aspx?action=addcustomer", ("groupid", gid), ("familyid", m), ("familynames", "赵一" + t)));
        var list = await client.GetStringAsync("constacts.aspx?groupid=" + gid);
        var id = Regex.Match(list, "value='(\\d+)\\|'").Groups[1].Value;
        Assert.Contains("<td>" + m + "</td>", list);

        string m2 = Mobile();
        Assert.Contains("编辑联系人成功", await Post(client, "constactsedit.aspx?action=editcustomer", ("id", id), ("groupid", gid), ("familyid", m2), ("familynames", "赵二" + t)));
        Assert.Contains("value=\"" + m2 + "\"", await client.GetStringAsync("constactsedit.aspx?id=" + id));
        Assert.Contains("<td>" + m2 + "</td>", await client.GetStringAsync("constacts.aspx?groupid=" + gid));
        Assert.Contains("删除联系人成功", await Post(client, "constacts.aspx?action=delsclients&groupid=" + gid, ("myarray", id)));
        Assert.Contains("暂无联系人", await client.GetStringAsync("constacts.aspx?groupid=" + gid));

        Assert.Contains("设置成功", await Post(client, "birthday.aspx?action=config", ("isauto", "1"), ("birthcontent", "{name}生日快乐" + t), ("birthtime", "09:30")));
        var birthday = await client.GetStringAsync("birthday.aspx");
        Assert.Contains("{name}生日快乐" + t + "</textarea>", birthday);
        Assert.Contains("value=\"09:30\"", birthday);
    }

    [Fact]
    public async Task ContactsAreImportedFromTextAndExportedAsCsv()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        var gid = await AddGroup(client, "导入" + t);
        string m1 = Mobile(), m2 = Mobile();
        var txt = Encoding.UTF8.GetBytes("孙七" + t + "," + m1 + "\n" + m2 + "\nbadline,123\n");
        Assert.Contains("导入联系人成功：2个", await Upload(client, "constactsupload.aspx", "upload", gid, "c.txt", txt));
        var list = await client.GetStringAsync("customer.aspx?groupid=" + gid);
        Assert.Contains("<td>孙七" + t + "</td><td>导入" + t + "</td><td>" + m1 + "</td>", list);
        Assert.Contains("<td></td><td>导入" + t + "</td><td>" + m2 + "</td>", list);

        var csv = await client.GetAsync("clientdownload.aspx?action=downloadcustomer&groupid=" + gid + "&names=mobile,clientname");
        Assert.Matches("^client\\d+\\.csv$", csv.Content.Headers.ContentDisposition!.FileName);
        var body = Encoding.Latin1.GetString(await csv.Content.ReadAsByteArrayAsync());
        Assert.Contains("\n" + m1 + ",", body);
        Assert.Contains("\n" + m2 + ",", body);
    }

    [Fact]
    public async Task ImportAndExportRefuseWhatTheyCannotTake()
    {
        var client = await program.SignedInClient();
        Assert.Contains("请选择txt或excel文件", await Upload(client, "constactsupload.aspx", "upload", "0", "c.doc", Encoding.UTF8.GetBytes(Mobile())));
        Assert.Contains("导出失败，导出的列不允许为空", await client.GetStringAsync("clientdownload.aspx?action=downloadcustomer&groupid=all"));
        // The operator's manager is no address-book customer: the customer-only group pages turn it away.
        Assert.Contains("无访问权限", await client.GetStringAsync("congroups.aspx"));
        Assert.Contains("无访问权限", await client.GetStringAsync("consgroups.aspx"));
    }

    [Fact]
    public async Task MemberGroupsAndClientsAreKeptImportedFromExcelAndExported()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        Assert.Contains("添加会员群组成功", await Post(client, "membergroupadd.aspx?action=add", ("custgroupname", "金卡" + t), ("custgroupdesc", "gold")));
        var gid = Regex.Match(await client.GetStringAsync("membergroup.aspx"), "value='(\\d+)' />\\d+</td><td>金卡" + t + "<").Groups[1].Value;
        Assert.Contains("value=\"gold\"", await client.GetStringAsync("membergroupedit.aspx?action=init&custgroupid=" + gid));
        Assert.Contains("编辑会员群组成功", await Post(client, "membergroupedit.aspx?action=edit", ("custgroupid", gid), ("custgroupname", "钻石" + t), ("custgroupdesc", "d")));

        string m1 = Mobile(), m2 = Mobile();
        Assert.Contains("添加客户成功", await Post(client, "memberclientadd.aspx?action=add", ("groupid", gid), ("clientname", "会员甲" + t), ("mobile", m1), ("birthday", "1990.01.02")));
        var list = await client.GetStringAsync("memberclient.aspx?phones=" + m1);
        Assert.Contains("<td>钻石" + t + "</td><td>会员甲" + t + "</td><td>1990-01-02</td><td>" + m1 + "</td>", list);
        var id = Regex.Match(list, "value='(\\d+)' />").Groups[1].Value;
        Assert.Contains("编辑客户成功", await Post(client, "memberclientedit.aspx?action=add", ("clientid", id), ("groupid", gid), ("clientname", "会员乙" + t), ("mobile", m2),
            ("address", "addr" + t), ("userloadsname", "area" + t)));
        Assert.Contains("value=\"会员乙" + t + "\"", await client.GetStringAsync("memberclientedit.aspx?action=init&clientid=" + id));

        var xlsx = Xlsx(["会员丙" + t, "1988-03-04", m1, "123"]);
        Assert.Contains("导入会员客户成功", await Upload(client, "memberclientimpexcel.aspx", "upload", gid, "m.xlsx", xlsx));
        Assert.Contains("<td>会员丙" + t + "</td><td>1988-03-04</td><td>" + m1 + "</td><td>123</td>", await client.GetStringAsync("memberclient.aspx?phones=" + m1));
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        var csv = Encoding.GetEncoding("GB2312").GetString(await client.GetByteArrayAsync("memberclientdexcel.aspx?action=excel")).Split('\n');
        string[] header = csv[0].Split(','), row = csv.First(l => l.Contains("," + m2 + ",")).Split(',');
        Assert.Equal("addr" + t, row[Array.IndexOf(header, "会员地址")]);
        Assert.Equal("area" + t, row[Array.IndexOf(header, "会员区域")]);
        // A staff account without the member-client right gets no export.
        string st = "me" + t;
        Assert.Contains("添加员工成功", await Post(client, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "员工"), ("usertype", "0"), ("payinfo", "1")));
        var sid = Regex.Match(await client.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.Contains("无访问权限", await staff.GetStringAsync("memberclientdexcel.aspx?action=excel"));

        Assert.Contains("删除客户群组成功", await client.GetStringAsync("memberclient.aspx?action=dels&custgroupid=" + id));
        Assert.DoesNotContain("<td>" + m2 + "</td>", await client.GetStringAsync("memberclient.aspx?phones=" + m2));
    }

    [Fact]
    public async Task CustomerGroupsAndAddressBookGroupsAreKept()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        Assert.Contains("添加客户群组成功", await Post(client, "customergroupadd.aspx?action=add", ("custgroupname", "VIP" + t), ("custgroupdesc", "重要")));
        var id = Regex.Match(await client.GetStringAsync("customergroup.aspx"), "value='(\\d+)' />\\d+</td><td>VIP" + t + "<").Groups[1].Value;
        Assert.Contains("编辑客户群组成功", await Post(client, "customergroupedit.aspx?action=edit", ("custgroupid", id), ("custgroupname", "VIP2" + t), ("custgroupdesc", "x")));
        Assert.Contains("<p>名称：VIP2" + t + "</p>", await client.GetStringAsync("customergroupshow.aspx?action=init&custgroupid=" + id));
        Assert.Contains("编辑客户群组通道成功", await Post(client, "customergroupuseredit.aspx?action=edit", ("custgroupid", id), ("interfaceGroupIdsms", "0"), ("interfaceGroupIdmms", "0"), ("interfaceGroupIdvms", "0")));
        Assert.Contains("删除客户群组成功", await client.GetStringAsync("customergroup.aspx?action=dels&custgroupid=" + id));
        Assert.DoesNotContain("VIP2" + t, await client.GetStringAsync("customergroup.aspx"));

        Assert.Contains("添加建立群组成功", await Post(client, "usergroups.aspx?action=add", ("groupname", "家人" + t), ("groupgreet", "hi")));
        var gid = Regex.Match(await client.GetStringAsync("usergroups.aspx"), "家人" + t + "</td><td></td><td><a href='#' onclick='delgroup\\((\\d+)\\)").Groups[1].Value;
        Assert.Contains("编辑通讯录群组成功", await Post(client, "usergroupedit.aspx?action=editgroup", ("groupid", gid), ("groupname", "亲人" + t), ("groupgreet", "hello")));
        // Another account neither opens nor renames this group.
        string st = "gs" + t;
        Assert.Contains("添加员工成功", await Post(client, "manageradd.aspx?action=add", ("account", st), ("password", "s123456"), ("realname", "G"), ("usertype", "0")));
        var sid = Regex.Match(await client.GetStringAsync("manager.aspx?account=" + st), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={st}&password=s123456&userid={sid}"));
        Assert.DoesNotContain("亲人" + t, await (await staff.GetAsync("usergroupedit.aspx?groupid=" + gid)).Content.ReadAsStringAsync());
        await Post(staff, "usergroupedit.aspx?action=editgroup", ("groupid", gid), ("groupname", "外人" + t), ("groupgreet", "x"));
        Assert.Contains("亲人" + t, await client.GetStringAsync("usergroups.aspx"));
        Assert.DoesNotContain("亲人" + t, await client.GetStringAsync("usergroups.aspx?action=del&groupid=" + gid));
    }

    [Fact]
    public async Task FileResourcesAndNumberDataAreKeptAndCheckTheirFields()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        Assert.Contains("添加数据成功", await Post(client, "fileresourceadd.aspx?action=add", ("filename", "名单" + t), ("phones", "13800000001\r\n13800000002")));
        var id = Regex.Match(await client.GetStringAsync("fileresource.aspx"), "名单" + t + "</td>.*?action=del&id=(\\d+)'").Groups[1].Value;
        Assert.Contains(">13800000001,13800000002</textarea>", await client.GetStringAsync("fileresourceedit.aspx?id=" + id));
        Assert.Contains("编辑数据成功", await Post(client, "fileresourceedit.aspx?action=edit", ("id", id), ("filename", "名单2" + t), ("phones", "13900000001")));
        Assert.Contains("名单2" + t, await client.GetStringAsync("fileresource.aspx"));
        Assert.DoesNotContain("名单2" + t, await client.GetStringAsync("fileresource.aspx?action=del&id=" + id));
        Assert.Contains("数据名称不能为空", await Post(client, "fileresourceadd.aspx?action=add", ("filename", ""), ("phones", "1")));
        Assert.Contains("号码不能为空", await Post(client, "fileresourceadd.aspx?action=add", ("filename", "x"), ("phones", "")));

        Assert.Contains("<th>名称</th>", await client.GetStringAsync("zmobiledata.aspx"));
        Assert.Contains("暂无数据分组", await client.GetStringAsync("zmobiledatagroup.aspx?zmobiledataGroupName=none" + t));
        Assert.Contains("请重新操作或联系系统维护人员", await client.GetStringAsync("zmobiledatauser.aspx"));
        var all = "&area=&park=&address=&age1=&age2=&amount1=&amount2=&isp=&sex=&prefix=&ext1=&ext2=&ext3=&ext4=&ext5=&ext6=&ext7=&ext8=&ext9=&ext10=";
        Assert.Contains("添加城市成功", await Post(client, "numbercityadd.aspx", ("action", "add"), ("Name", "省" + t), ("ParentId", "0")));
        var city = Regex.Match(await client.GetStringAsync("numbercity.aspx"), "'>省" + t + "</td><td></td><td><a href='numbercityedit.aspx\\?id=(\\d+)'").Groups[1].Value;
        Assert.Equal("0", await client.GetStringAsync("mobilelib.aspx?action=count&city=" + city + all));
        Assert.Contains($"{{\"Id\":{city},\"Name\":\"省{t}\",\"ParentId\":0}}", await client.GetStringAsync("mobilelib.aspx?action=cities"));
        Assert.Equal("[]", await client.GetStringAsync("mobilelib.aspx?action=areas&city=" + city));
        Assert.DoesNotContain("省" + t, await client.GetStringAsync("numbercity.aspx?action=del&id=" + city));
    }

    [Fact]
    public async Task NumberDataIsAddedWithItsFileAndDownloaded()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        var zip = new byte[] { 0x50, 0x4B, 5, 6, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        async Task<string> Add(string num, string fileName) => await (await client.PostAsync("zmobiledataadd.aspx?action=add", new MultipartFormDataContent
        {
            { new StringContent("数据" + t), "zmname" }, { new StringContent("13800000001"), "phones" }, { new StringContent("说明"), "zmdocs" },
            { new StringContent(num), "num" }, { new StringContent("5"), "voucher" }, { new ByteArrayContent(zip), "file1", fileName },
        })).Content.ReadAsStringAsync();
        Assert.Contains("数据名称不能为空", await Post(client, "zmobiledataadd.aspx?action=add", ("zmname", ""), ("phones", "1")));
        Assert.Contains("只允许上传zip或rar类型的文件", await Add("2", "n.txt"));
        Assert.Contains("号码数量不能为空且必须为整数", await Add("x", "n.zip"));
        Assert.Contains("添加数据成功", await Add("2", "n.zip"));
        var id = Regex.Match(await client.GetStringAsync("zmobiledata.aspx"), "数据" + t + "</td><td>2</td><td>5</td>.*?downsm\\((\\d+)\\)").Groups[1].Value;
        Assert.Equal(zip, await client.GetByteArrayAsync("zmobiledata.aspx?action=downsm&id=" + id));

        // A download through zmobiledata_down needs the user's relation row and a voucher row: recharging a customer gives
        // the administrator its own row (zmobile_payinfo 1).
        var customer = await RechargeTests.AddCustomer(client, "zd" + t);
        Assert.Contains("充值成功", await Post(client, "zuserrecharge.aspx", ("action", "charge"), ("userid", customer), ("chargeType", "充值"), ("point", "100"), ("money", "10"), ("price", "0.1"), ("remark", "")));
        Assert.Contains("添加数据下载权限成功", await client.GetStringAsync($"zmobiledatauser.aspx?zid={id}&action=add&userid=10"));
        Assert.Equal(zip, await client.GetByteArrayAsync("zmobiledata_down.aspx?action=down_zdata&id=" + id));
    }

    // A one-sheet .xlsx with one row of inline strings, as EPPlus reads it.
    static byte[] Xlsx(string[] row)
    {
        var ms = new MemoryStream();
        using (var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true))
        {
            void Put(string name, string xml) { using var w = new StreamWriter(zip.CreateEntry(name).Open()); w.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml); }
            const string rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            Put("[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            Put("_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Put("xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"" + rel + "\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Put("xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"" + rel + "/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            Put("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData><row r=\"1\">"
                + string.Concat(row.Select((c, i) => "<c r=\"" + (char)('A' + i) + "1\" t=\"inlineStr\"><is><t>" + c + "</t></is></c>")) + "</row></sheetData></worksheet>");
        }
        return ms.ToArray();
    }

    // The contact list (cgroups.aspx) keeps its own groups and contacts: the group form and the tree lead back to it.
    [Fact]
    public async Task ContactListAddsGroupsDrawsItsTreeAndMovesContacts()
    {
        var client = await program.SignedInClient();
        var t = Tag()[..5];
        foreach (var g in new[] { "甲" + t, "乙" + t })
            Assert.Contains("添加建立群组成功！');location='cgroups.aspx'", await Post(client, "cgroups.aspx?action=addgroup", ("groupname", g)));
        var page = await client.GetStringAsync("cgroups.aspx");
        Assert.Contains("src=\"js/dtree.js\"", page);
        string Group(string name) => Regex.Match(page, @"d\.add\((\d+), 0, \d+, '" + name + @"', 'cgroups\.aspx\?groupid=\1', 'cgroups\.aspx\?action=delgroup").Groups[1].Value;
        string a = Group("甲" + t), b = Group("乙" + t), m = Mobile();
        Assert.NotEqual("", a);
        // The tree keeps its groups on page 2 of the contact list.
        Assert.Contains("'甲" + t + "', 'cgroups.aspx?groupid=" + a + "'", await client.GetStringAsync("cgroups.aspx?page=2&groupid=&mobile=&clientname="));
        Assert.Contains("添加联系人成功", await Post(client, "customeradd.aspx?action=addcustomer", ("groupid", a), ("clientname", "王" + t), ("mobile", m)));
        var id = Regex.Match(await client.GetStringAsync("cgroups.aspx?groupid=" + a), "value='(\\d+)\\|" + m).Groups[1].Value;

        Assert.Contains("通讯录号码转移成功", await client.GetStringAsync($"cgroups.aspx?action=chgclientstogroup&srcnumgroupid={b}&myarray={id}&groupid={a}"));
        Assert.DoesNotContain(m, await client.GetStringAsync("cgroups.aspx?groupid=" + a));
        Assert.Contains("<td>" + m + "</td><td>王" + t + "</td><td>乙" + t + "</td>", await client.GetStringAsync("cgroups.aspx?groupid=" + b));
        Assert.Contains("location.href='cgroups.aspx?groupid=" + b, await client.GetStringAsync($"cgroups.aspx?action=changegroupnum&srcgroupid={b}&resgroupid={a}&groupid={b}"));
        Assert.Contains(m, await client.GetStringAsync("cgroups.aspx?groupid=" + a));
        // A group id that is not a number goes back to no page, script or field as it came.
        Assert.DoesNotContain("a<b", await client.GetStringAsync($"cgroups.aspx?action=changegroupnum&srcgroupid={b}&resgroupid={b}&groupid=a<b"));
        Assert.DoesNotContain("a<b", await client.GetStringAsync($"cgroups.aspx?action=chgclientstogroup&srcnumgroupid={b}&myarray=&groupid=a<b"));
        Assert.DoesNotContain("'乙" + t + "'", await client.GetStringAsync("cgroups.aspx?action=delgroup&groupid=" + b));
    }

    [Fact]
    public async Task ContactExportPutsEachFieldUnderItsHeader()
    {
        var client = await program.SignedInClient();
        var t = Tag();
        var gid = await AddGroup(client, "导出" + t);
        var m = Mobile();
        Assert.Contains("添加联系人成功", await Post(client, "customeradd.aspx?action=addcustomer", ("groupid", gid), ("clientname", "e" + t), ("mobile", m),
            ("birthday", "5.20"), ("qq", "12345"), ("email", "e@x.cn")));
        var csv = Encoding.Latin1.GetString(await client.GetByteArrayAsync("excel/customerexcel.aspx?groupid=" + gid)).Split('\n');
        Assert.Equal(11, csv[0].Split(',').Length);
        Assert.Matches("^e" + t + ",," + m + ",\\d{4}-05-20,12345,e@x\\.cn,(,){4}$", csv[1]);
    }

    [Fact]
    public async Task AnXlsxImportTakesEachRowOnce()
    {
        var client = await program.SignedInClient();
        var gid = await AddGroup(client, "表格" + Tag());
        Assert.Contains("导入联系人成功：1个", await Upload(client, "constactsupload.aspx", "upload", gid, "c.xlsx", Xlsx(["x", Mobile()])));
    }

    // A business manager (usertype 1) with the black-list right deletes only black lists of the customers it is given.
    [Fact]
    public async Task BusinessManagerDeletesOnlyItsCustomersBlackLists()
    {
        var admin = await program.SignedInClient();
        string t = Tag(), bm = "bm" + t, cu = "bc" + t, mobile = Mobile();
        var cid = await RechargeTests.AddCustomer(admin, cu);
        Assert.Contains("添加黑名单成功", await Post(admin, "blackuseradd.aspx?action=add", ("suisuse", cid), ("mobile", mobile)));
        var id = Regex.Match(await admin.GetStringAsync("blackuser.aspx?account=" + cu), "blackuseredit.aspx\\?id=(\\d+)").Groups[1].Value;
        Assert.Contains("添加员工成功", await Post(admin, "manageradd.aspx?action=add", ("account", bm), ("password", "s123456"), ("realname", "B"), ("usertype", "1")));
        var sid = Regex.Match(await admin.GetStringAsync("manager.aspx?account=" + bm), "managerpower.aspx\\?userid=(\\d+)'").Groups[1].Value;
        Assert.Contains("编辑员工权限成功", await Post(admin, "managerpower.aspx?action=edit&userid=" + sid, ("menuid", "6017")));
        var staff = program.NewClient();
        Assert.Contains("Index.aspx", await staff.GetStringAsync($"chklogin.aspx?action=houtailogin&account={bm}&password=s123456&userid={sid}"));
        Assert.Contains("暂无黑名单", await staff.GetStringAsync("blackuser.aspx?action=del&ids=" + id));
        Assert.Contains($"title='{mobile}'", await admin.GetStringAsync("blackuser.aspx?account=" + cu));
    }
}
