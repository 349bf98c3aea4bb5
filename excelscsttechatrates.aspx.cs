/// <summary>
/// Exports a CSV report that merges sign records with usage rows and splits each student's consumed
/// hours across them to work out teacher and sales commissions. On the first non-postback request,
/// Page_Load checks the session user and calls getList. getList builds three SQL filters from
/// request values, loads sign records, class group rows and usage rows, and gives the sign records
/// negative ids. getlastuseList then places rows built from sign records among the stored usage
/// rows. getUsedClasses walks that list in order, taking hours from a per-name dictionary so later
/// rows of a name get what earlier rows left, and CreateExcel streams the result as a GB2312
/// attachment; deleteDatas and delschecksDatas delete records, log the outcome under the session
/// user and reply with an alert-and-redirect script.
/// </summary>
public class excel_scsttechatrates : Common.Base, System.Web.SessionState.IRequiresSessionState {
    /// <summary>
    /// Session user cast from Session["userinfo"] in Page_Load on the first request; the delete
    /// methods read realname and userid from it for their log entries.
    /// </summary>
    public Model.user u;
    private int recordCount;
    /// <summary>
    /// Backing fields for the properties below; getList sets the filter ones from request values
    /// before building its WHERE clauses.
    /// </summary>
    private int _id;
    private string _sttype;
    private string _stname;
    private string _styears;
    private string _stnos;
    private string _stteacher;
    private string _stchats;
    private string _stallmoneys;
    private string _stunits;
    private string _stclass;
    private string _stremains;
    private string _streclass;
    private string _stschools;
    private string _descs;
    private int _userid;
    private System.DateTime _createtime;
    private string _starttime;
    private string _endtime;
    protected void Page_Load(object sender, System.EventArgs e) {
        // Work runs only on the first request, not on postbacks, so one GET produces one CSV.
        if (!IsPostBack) {
            object obj = this.Session["userinfo"];
            // Without a session user the request moves to the session page and the response ends,
            // so getList never runs with u unset.
            if (obj == null) {
                this.Server.Transfer("../session.aspx");
                this.Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            this.u = (Model.user)this.Session["userinfo"];
            this.getList();
        }
    }

    /// <summary>
    /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. a'b becomes
    /// a''b. It would throw on null, which is why every caller checks IsNullOrEmpty first.
    /// </summary>
    private static string SqlText(string value) {
        return value.Replace("'", "''");
    }

    /// <summary>
    /// Three WHERE clauses are built side by side: signWhere for sign records, classWhere for class
    /// group rows and usedWhere for usage rows. The loads can run in any order, but getsignstdeals
    /// must run before getUsedClasses, because the merge keys sign records by id.
    /// </summary>
    public void getList() {
        // CreateExcel writes these header cells in this order, and its row writer appends values
        // in the same order so columns line up.
        string[] titles = new string[19]
        {
            "类别",
            "学生姓名",
            "年届",
            "学生编号",
            "教务老师",
            "签单人",
            "实收课时金额",
            "课时单价",
            "总课时数",
            "上期结余",
            "当月消耗课时",
            "剩余课时",
            "赠送课时",
            "剩余费用",
            "累计消耗课时",
            "当月消耗金额",
            "教务/签单提成比",
            "教务提成",
            "签单提成"
        };
        System.Text.StringBuilder signWhere = new System.Text.StringBuilder();
        System.Text.StringBuilder classWhere = new System.Text.StringBuilder();
        System.Text.StringBuilder usedWhere = new System.Text.StringBuilder();
        // Each clause starts as 1=1 so every filter can be appended with a leading and, whether or
        // not an earlier filter was added.
        signWhere.Append(" 1=1 ");
        classWhere.Append(" 1=1 ");
        usedWhere.Append(" 1=1 ");
        sttype = base.Request["sttype"];
        // Filters other than stname and the time range narrow only the sign records; class and
        // usage rows are not filtered by them.
        if (!string.IsNullOrEmpty(sttype)) {
            signWhere.Append(" and sttype like '%").Append(SqlText(sttype)).Append("%' ");
        }
        stname = base.Request["stname"];
        // stname is the only filter applied to all three sources, so the per-name matching in
        // getlastuseList and getUsedClasses works on the same set of names.
        if (!string.IsNullOrEmpty(stname)) {
            signWhere.Append(" and stname like '%").Append(SqlText(stname)).Append("%' ");
            classWhere.Append(" and stname like '%").Append(SqlText(stname)).Append("%' ");
            usedWhere.Append(" and stname like '%").Append(SqlText(stname)).Append("%' ");
        }
        styears = base.Request["styears"];
        if (!string.IsNullOrEmpty(styears)) {
            signWhere.Append(" and styears like '%").Append(SqlText(styears)).Append("%' ");
        }
        stnos = base.Request["stnos"];
        if (!string.IsNullOrEmpty(stnos)) {
            signWhere.Append(" and stnos like '%").Append(SqlText(stnos)).Append("%' ");
        }
        stteacher = base.Request["stteacher"];
        if (!string.IsNullOrEmpty(stteacher)) {
            signWhere.Append(" and stteacher like '%").Append(SqlText(stteacher)).Append("%' ");
        }
        stchats = base.Request["stchats"];
        if (!string.IsNullOrEmpty(stchats)) {
            signWhere.Append(" and stchats like '%").Append(SqlText(stchats)).Append("%' ");
        }
        stschools = base.Request["stschools"];
        if (!string.IsNullOrEmpty(stschools)) {
            signWhere.Append(" and stschools like '%").Append(SqlText(stschools)).Append("%' ");
        }
        starttime = base.Request["starttime"];
        // The time range compares stsigntime on sign records and stdays on class rows as quoted
        // string literals; usage rows are not limited by time.
        if (!string.IsNullOrEmpty(starttime)) {
            signWhere.Append(" and stsigntime >='").Append(SqlText(starttime)).Append("' ");
            classWhere.Append(" and stdays >='").Append(SqlText(starttime)).Append("' ");
        }
        endtime = base.Request["endtime"];
        if (!string.IsNullOrEmpty(endtime)) {
            signWhere.Append(" and stsigntime <='").Append(SqlText(endtime)).Append("' ");
            classWhere.Append(" and stdays <='").Append(SqlText(endtime)).Append("' ");
        }
        string fields = "*";
        string orderBy = "order by stname, stsigntime asc ";
        BLL.TblExScstudentsignBLL tblExScstudentsignBLL = new BLL.TblExScstudentsignBLL();
        // page falls back to 1 when it is missing or not a number; with pageSize at 1000000, one
        // page holds up to a million sign records.
        PageIndex = Common.DataConverter.StrToInt(base.Request["page"], 1);
        int count = 0;
        // Sign records come sorted by stname, then stsigntime; the call fills count, which is not
        // read afterwards.
        System.Collections.Generic.List<Model.TblExScstudentsign> userList = tblExScstudentsignBLL.GetPageList(pageSize, PageIndex, signWhere.ToString(), fields, out count, orderBy);
        BLL.TblExScsubjectclassBLL tblExScsubjectclassBLL = new BLL.TblExScsubjectclassBLL();
        // Class group rows supply, per stname, the stdayslong text that getUsedClasses uses as
        // hours consumed.
        System.Collections.Generic.List<Model.TblExScsubjectclass> modelGroupList = tblExScsubjectclassBLL.GetModelGroupList(classWhere.ToString(), "");
        BLL.TblExScsttechatusedsBLL tblExScsttechatusedsBLL = new BLL.TblExScsttechatusedsBLL();
        int maxId = 0;
        // Usage rows come in ascending id order, and getlastuseList relies on that order to decide
        // where sign-based rows are inserted.
        System.Collections.Generic.List<Model.TblExScsttechatuseds> lastList = tblExScsttechatusedsBLL.GetModel2List(usedWhere.ToString(), " order by id asc ");
        // maxId is 0, so sign records get ids -1, -2, -3 and so on in list order, giving each one
        // a distinct key in the dictionaries built by getlastuseList.
        userList = getsignstdeals(userList, maxId);
        System.Collections.Generic.List<Model.TblExScsttechatuseds> usedClasses = getUsedClasses(lastList, maxId, userList, modelGroupList);
        // The file name carries a timestamp from the current time; CreateExcel ends the response,
        // so nothing runs after this call.
        CreateExcel(usedClasses, titles, "消耗提成报表-" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// Writes the header, then one line per row, straight to the response as GB2312 text sent as an
    /// attachment. Values are joined with commas as stored. A null or empty list still produces a
    /// file that holds only the header.
    /// </summary>
    public void CreateExcel(System.Collections.Generic.List<Model.TblExScsttechatuseds> statusList, string[] title, string FileName) {
        System.Web.HttpResponse response = Page.Response;
        response.ContentType = "text/csv";
        response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string headerLine = "";
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        stringBuilder.Append("");
        // Joins the titles with commas and ends the header with a newline; 19 titles give 18
        // commas.
        for (int i = 0; i < title.Length; i++) {
            if (i == title.Length - 1) {
                headerLine = headerLine + title[i] + "\n";
            } else {
                headerLine = headerLine + title[i] + ",";
            }
        }
        response.Write(headerLine);
        if (statusList != null && statusList.Count > 0) {
            foreach (Model.TblExScsttechatuseds status in statusList) {
                stringBuilder = new System.Text.StringBuilder();
                stringBuilder.Append(status.sttype).Append(",");
                stringBuilder.Append(status.stname).Append(",");
                stringBuilder.Append(status.styears).Append(",");
                stringBuilder.Append(status.stnos).Append(",");
                stringBuilder.Append(status.stteacher).Append(",");
                stringBuilder.Append(status.stchats).Append(",");
                stringBuilder.Append(status.stallmoneys).Append(",");
                stringBuilder.Append(status.stunits).Append(",");
                stringBuilder.Append(status.stclass).Append(",");
                stringBuilder.Append(status.stremains).Append(",");
                stringBuilder.Append(status.stusedclass).Append(",");
                stringBuilder.Append(status.stleftclass).Append(",");
                stringBuilder.Append(status.stsendclass).Append(",");
                stringBuilder.Append(status.stleftmoneys).Append(",");
                stringBuilder.Append(status.stallusedclass).Append(",");
                stringBuilder.Append(status.stallusedmoneys).Append(",");
                // Teacher and sales rates share one cell as rate/rate, e.g. 0.02/0.03, under the
                // single combined rate heading.
                stringBuilder.Append(status.stterates).Append("/").Append(status.stchatsrates)
                    .Append(",");
                stringBuilder.Append(status.sttemoneys).Append(",");
                stringBuilder.Append(status.stchatsmoneys).Append(",");
                stringBuilder.Append(status.islast).Append("\r\n");
                response.Write(stringBuilder.ToString());
            }
        }
        // Ending the response here keeps page markup from being appended to the CSV.
        response.End();
    }

    /// <summary>
    /// Merges rows through getlastuseList, then walks them in order and splits each name's consumed
    /// hours across that name's rows. The dictionary from getdicslonges is both input and running
    /// state: when a row absorbs hours, the remainder is written back under the name, so later rows
    /// of the same name see only what is left. Rows are changed in place and returned in the same
    /// order. A null or empty userList returns an empty list, even when usage rows exist.
    /// </summary>
    public System.Collections.Generic.List<Model.TblExScsttechatuseds> getUsedClasses(System.Collections.Generic.List<Model.TblExScsttechatuseds> lastList, int maxid, System.Collections.Generic.List<Model.TblExScstudentsign> userList, System.Collections.Generic.List<Model.TblExScsubjectclass> classList) {
        System.Collections.Generic.List<Model.TblExScsttechatuseds> list = getlastuseList(lastList, maxid, userList);
        System.Collections.Generic.List<Model.TblExScsttechatuseds> resultList = new System.Collections.Generic.List<Model.TblExScsttechatuseds>();
        if (userList != null && userList.Count > 0) {
            System.Collections.Generic.Dictionary<string, string> dicsLonges = getdicslonges(classList);
            string studentName = "";
            float unitPrice = 0f;
            float priorBalance = 0f;
            float usedHours = 0f;
            float giftedHours = 0f;
            float allUsedHours = 0f;
            float usedMoney = 0f;
            // Teacher and sales rates are fixed at 0.02 and 0.03 and reset on every row; the rate
            // text stored on a row is not read for the math.
            float teacherRate = 0.02f;
            float salesRate = 0.03f;
            float consumedHours = Common.CommonsHelper.getStrToFloats("0");
            string consumedText = "";
            foreach (Model.TblExScsttechatuseds item in list) {
                studentName = item.stname;
                consumedText = "0";
                // Names without class data count as zero consumed hours.
                if (dicsLonges.ContainsKey(studentName)) {
                    consumedText = dicsLonges[studentName];
                }
                Common.CommonsHelper.getStrToFloats(item.stallmoneys);
                // Only unitPrice, priorBalance, usedHours, giftedHours and allUsedHours feed the
                // arithmetic below.
                unitPrice = Common.CommonsHelper.getStrToFloats(item.stunits);
                Common.CommonsHelper.getStrToFloats(item.stclass);
                priorBalance = Common.CommonsHelper.getStrToFloats(item.stremains);
                usedHours = Common.CommonsHelper.getStrToFloats(item.stusedclass);
                Common.CommonsHelper.getStrToFloats(item.stleftclass);
                giftedHours = Common.CommonsHelper.getStrToFloats(item.stsendclass);
                Common.CommonsHelper.getStrToFloats(item.stleftmoneys);
                allUsedHours = Common.CommonsHelper.getStrToFloats(item.stallusedclass);
                // Money for a row that consumption leaves untouched: stored used hours times
                // price, e.g. 4 hours at 100 gives 400.
                usedMoney = usedHours * unitPrice;
                teacherRate = 0.02f;
                Common.CommonsHelper.getStrToFloats(item.sttemoneys);
                salesRate = 0.03f;
                Common.CommonsHelper.getStrToFloats(item.stchatsmoneys);
                consumedHours = Common.CommonsHelper.getStrToFloats(consumedText);
                // Zero means either no class data or hours already fully absorbed by an earlier
                // row of this name; the row passes through with only stallusedmoneys set.
                if (consumedHours == 0f) {
                    item.stallusedmoneys = usedMoney + "";
                    resultList.Add(item);
                    continue;
                }
                // hoursOverTotal is the consumed hours minus the prior balance and gifted hours
                // together. balanceLeft is what is left of the prior balance. giftedLeft is what
                // is left of the gifted hours.
                float hoursOverTotal = consumedHours - (priorBalance + giftedHours);
                float balanceLeft = priorBalance - consumedHours;
                float giftedLeft = priorBalance + giftedHours - consumedHours;
                // Worked example for this branch: price 100, balance 10, gifted 2, consumed 5.
                // That gives hoursOverTotal = -7 and balanceLeft = 5, so used = 5, left = 5,
                // left money = 500, teacher commission = 100*5*0.02 = 10 and sales commission = 15.
                if (hoursOverTotal < 0f) {
                    // When the balance is used up, the overflow comes out of the gifted hours. The
                    // commission is based only on the paid balance, priorBalance.
                    if (balanceLeft <= 0f) {
                        // Example: balance 10, gifted 5, consumed 12 gives balanceLeft -2 and
                        // giftedLeft 3, so used is 12, the gifted hours drop to 3, and at price
                        // 100 the commissions are 20 and 30. A consumption equal to the balance
                        // also lands here and keeps all gifted hours.
                        item.stusedclass = consumedHours + "";
                        item.stleftclass = "0";
                        item.stsendclass = giftedLeft + "";
                        item.stleftmoneys = "0";
                        // The two floats add before the string is appended, so this is a numeric
                        // sum, e.g. 8 + 12 gives 20.
                        item.stallusedclass = allUsedHours + consumedHours + "";
                        item.sttemoneys = unitPrice * priorBalance * teacherRate + "";
                        item.stchatsmoneys = unitPrice * priorBalance * salesRate + "";
                    } else {
                        item.stusedclass = consumedHours + "";
                        item.stleftclass = balanceLeft + "";
                        item.stsendclass = "0";
                        item.stleftmoneys = unitPrice * balanceLeft + "";
                        item.stallusedclass = allUsedHours + consumedHours + "";
                        item.sttemoneys = unitPrice * consumedHours * teacherRate + "";
                        item.stchatsmoneys = unitPrice * consumedHours * salesRate + "";
                    }

                    // Row money is consumed hours times price, including any hours drawn from
                    // gifted time.
                    usedMoney = consumedHours * unitPrice;
                    // All of this name's hours are absorbed, so later rows of the same name take
                    // the zero path above.
                    dicsLonges[studentName] = "0";
                } else {
                    // Consumption reaches or passes balance plus gifted hours, including the exact
                    // case where hoursOverTotal is 0. The row absorbs both in full, commission
                    // uses only the paid balance, and the excess carries on. Example: price 100,
                    // balance 10, gifted 2, consumed 15 gives used 12, teacher 20, sales 30, money
                    // 1200 and a carry of 3.
                    item.stusedclass = priorBalance + giftedHours + "";
                    item.stleftclass = "0";
                    item.stsendclass = "0";
                    item.stleftmoneys = "0";
                    item.stallusedclass = allUsedHours + priorBalance + giftedHours + "";
                    item.sttemoneys = unitPrice * priorBalance * teacherRate + "";
                    item.stchatsmoneys = unitPrice * priorBalance * salesRate + "";
                    // The carry is stored as text and parsed again on the next row with this name.
                    // With a carry of 3 and a next row with balance 5 and no gifted hours,
                    // hoursOverTotal is -2 and balanceLeft is 2, so that row uses 3 and keeps 2.
                    dicsLonges[studentName] = hoursOverTotal + "";
                    usedMoney = (priorBalance + giftedHours) * unitPrice;
                }

                item.stallusedmoneys = usedMoney + "";
                resultList.Add(item);
            }
        }

        return resultList;
    }

    /// <summary>
    /// Produces the ordered list that getUsedClasses walks: stored usage rows in their given order,
    /// with rows built from sign records inserted among them by name. Any sign rows not placed by
    /// then go at the end. signstdics maps each sign id to its stname, signstoused holds the built
    /// rows under the same ids, and insertedIds records which ones are placed so none is added
    /// twice.
    /// </summary>
    public System.Collections.Generic.List<Model.TblExScsttechatuseds> getlastuseList(System.Collections.Generic.List<Model.TblExScsttechatuseds> lastList, int maxid, System.Collections.Generic.List<Model.TblExScstudentsign> userList) {
        System.Collections.Generic.List<Model.TblExScsttechatuseds> list = new System.Collections.Generic.List<Model.TblExScsttechatuseds>();
        System.Collections.Generic.Dictionary<int, string> signstdics = getsignstdics(userList);
        System.Collections.Generic.Dictionary<int, Model.TblExScsttechatuseds> signstoused = getsignstoused(userList, maxid);
        System.Collections.Generic.Dictionary<int, string> insertedIds = new System.Collections.Generic.Dictionary<int, string>();
        System.Collections.Generic.Dictionary<string, string> passedNames = new System.Collections.Generic.Dictionary<string, string>();
        // A null or empty lastList skips the merge, and the final loop returns every sign-based
        // row alone.
        if (lastList != null && lastList.Count > 0) {
            string studentName = "";
            string previousName = "";
            int num = 1;
            int passThrough = 0;
            foreach (Model.TblExScsttechatuseds last in lastList) {
                passThrough = 0;
                studentName = last.stname;
                // The first row's student name is the only name that goes into passedNames. Rows
                // with that name are passed through unchanged.
                if (num == 1) {
                    passedNames[studentName] = studentName;
                    num++;
                    previousName = studentName;
                    passThrough = 1;
                }

                if (passedNames.ContainsKey(studentName)) {
                    previousName = studentName;
                    passThrough = 1;
                }

                if (passThrough == 1) {
                    list.Add(last);
                } else {
                    // Sign rows are inserted only before a row that is not passed through, and
                    // only those whose name matches the previous row. Rows A, A, B, C, C with A
                    // first give A, A, [sign A], B, [sign B], C, [sign C], C.
                    if (signstdics.ContainsValue(previousName)) {
                        foreach (System.Collections.Generic.KeyValuePair<int, string> item in signstdics) {
                            // Skips ids of other names, ids with no built row, and ids already
                            // placed.
                            if (!(item.Value == previousName) || !signstoused.ContainsKey(item.Key) || insertedIds.ContainsKey(item.Key)) {
                                continue;
                            }

                            list.Add(signstoused[item.Key]);
                            insertedIds[item.Key] = item.Value;
                        }
                    }

                    list.Add(last);
                }

                // previousName always holds the previous row's name, which is the value the
                // insertion check above compares against.
                previousName = studentName;
            }
        }

        // Remaining sign rows go at the end in the dictionary's enumeration order, such as rows
        // for names with no usage rows or for a name whose insertion point never came.
        foreach (System.Collections.Generic.KeyValuePair<int, Model.TblExScsttechatuseds> item2 in signstoused) {
            if (!insertedIds.ContainsKey(item2.Key)) {
                list.Add(item2.Value);
            }
        }

        return list;
    }

    /// <summary>
    /// Maps each stname to its stheadmaster; a repeated name keeps the value from its last row, and
    /// null or empty input gives an empty dictionary.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> getdicsmaster(System.Collections.Generic.List<Model.TblExScsubjectclass> classList) {
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        if (classList != null && classList.Count > 0) {
            foreach (Model.TblExScsubjectclass @class in classList) {
                dictionary[@class.stname] = @class.stheadmaster;
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Maps each stname to its stdayslong text, with the last row winning on a repeated name.
    /// getUsedClasses rewrites entries as it consumes hours, so each report needs a fresh
    /// dictionary.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> getdicslonges(System.Collections.Generic.List<Model.TblExScsubjectclass> classList) {
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        if (classList != null && classList.Count > 0) {
            foreach (Model.TblExScsubjectclass @class in classList) {
                dictionary[@class.stname] = @class.stdayslong;
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Maps each stname to its stdayslong text, with the last row winning on a repeated name.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> getdicsstname(System.Collections.Generic.List<Model.TblExScsubjectclass> classList) {
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
        if (classList != null && classList.Count > 0) {
            foreach (Model.TblExScsubjectclass @class in classList) {
                dictionary[@class.stname] = @class.stdayslong;
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Reads the record id from the request's id value with int.Parse, which throws when the value
    /// is missing or not an integer. Only a positive delete count counts as success. Either way, a
    /// log entry under u is added, and a script alerts and redirects to scsttechatrates.aspx before
    /// the response ends.
    /// </summary>
    public void deleteDatas(string id) {
        int recordId = int.Parse(base.Request["id"]);
        BLL.TblExScsttechatusedsBLL tblExScsttechatusedsBLL = new BLL.TblExScsttechatusedsBLL();
        if (tblExScsttechatusedsBLL.Delete(recordId) > 0) {
            this.Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除业绩明细" + recordId + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            this.Response.Write("<script type='text/javascript'>alert('删除业绩明细成功');location.href='scsttechatrates.aspx';</script>");
            this.Response.End();
        } else {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除业绩明细" + recordId + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            this.Response.Write("<script type='text/javascript'>alert('删除业绩明细失败');location.href='scsttechatrates.aspx';</script>");
            this.Response.End();
        }
    }

    /// <summary>
    /// Deletes rows from tbl_ex_scsttechatrates for a comma-separated id list. Each part is trimmed
    /// and kept only if it parses as an integer, so "3, x,5" yields 3,5. Any non-negative result
    /// from ExecuteSql, zero included, takes the success branch, and the log records the raw
    /// checkarrays text.
    /// </summary>
    public void delschecksDatas(string checkarrays) {
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        foreach (string part in (checkarrays ?? "").Split(',')) {
            int value;
            if (int.TryParse(part.Trim(), out value)) {
                ids.Add(value.ToString());
            }
        }
        int i = Common.DbHelperSQL.ExecuteSql("delete from tbl_ex_scsttechatrates where id in (" + string.Join(",", ids) + ")");
        if (i >= 0) {
            this.Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除业绩明细" + checkarrays + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            this.Response.Write("<script type='text/javascript'>alert('删除业绩明细成功');location.href='scsttechatrates.aspx';</script>");
            this.Response.End();
        } else {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除业绩明细" + checkarrays + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            this.Response.Write("<script type='text/javascript'>alert('删除业绩明细失败');location.href='scsttechatrates.aspx';</script>");
            this.Response.End();
        }
    }

    /// <summary>
    /// Indexes the rows from getusertoused by id; after getsignstdeals the ids are distinct
    /// negatives, so each sign record gets its own entry.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, Model.TblExScsttechatuseds> getsignstoused(System.Collections.Generic.List<Model.TblExScstudentsign> userList, int maxid) {
        System.Collections.Generic.Dictionary<int, Model.TblExScsttechatuseds> dictionary = new System.Collections.Generic.Dictionary<int, Model.TblExScsttechatuseds>();
        if (userList != null && userList.Count > 0) {
            System.Collections.Generic.List<Model.TblExScsttechatuseds> usertoused = getusertoused(userList, maxid);
            foreach (Model.TblExScsttechatuseds item in usertoused) {
                dictionary[item.id] = item;
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Builds one usage-shaped row per sign record, copying its identity and money fields. Starting
    /// values describe nothing consumed: leftclass equals stclass, leftmoneys equals stallmoneys,
    /// sendclass, allusedclass and both commissions are 0, rates are 0.02 and 0.03, and islast is
    /// 1.
    /// </summary>
    public System.Collections.Generic.List<Model.TblExScsttechatuseds> getusertoused(System.Collections.Generic.List<Model.TblExScstudentsign> userList, int maxid) {
        System.Collections.Generic.List<Model.TblExScsttechatuseds> list = new System.Collections.Generic.List<Model.TblExScsttechatuseds>();
        if (userList != null && userList.Count > 0) {
            Model.TblExScsttechatuseds tblExScsttechatuseds = new Model.TblExScsttechatuseds();
            foreach (Model.TblExScstudentsign user in userList) {
                tblExScsttechatuseds = new Model.TblExScsttechatuseds();
                tblExScsttechatuseds.id = user.id;
                tblExScsttechatuseds.sttype = user.sttype;
                tblExScsttechatuseds.stname = user.stname;
                tblExScsttechatuseds.styears = user.styears;
                tblExScsttechatuseds.stnos = user.stnos;
                tblExScsttechatuseds.stteacher = user.stteacher;
                tblExScsttechatuseds.stchats = user.stchats;
                tblExScsttechatuseds.stallmoneys = user.stallmoneys;
                tblExScsttechatuseds.stunits = user.stunits;
                tblExScsttechatuseds.stclass = user.stclass;
                tblExScsttechatuseds.stremains = user.stremains;
                tblExScsttechatuseds.stsigntime = user.stsigntime;
                tblExScsttechatuseds.stleftclass = user.stclass;
                tblExScsttechatuseds.stsendclass = "0";
                tblExScsttechatuseds.stleftmoneys = user.stallmoneys;
                tblExScsttechatuseds.stallusedclass = "0";
                tblExScsttechatuseds.stterates = "0.02";
                tblExScsttechatuseds.sttemoneys = "0";
                tblExScsttechatuseds.stchatsrates = "0.03";
                tblExScsttechatuseds.stchatsmoneys = "0";
                tblExScsttechatuseds.islast = "1";
                list.Add(tblExScsttechatuseds);
            }
        }

        return list;
    }

    /// <summary>
    /// Maps each sign id to its stname; getlastuseList searches the values to find the ids that
    /// belong to a name.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, string> getsignstdics(System.Collections.Generic.List<Model.TblExScstudentsign> userList) {
        System.Collections.Generic.Dictionary<int, string> dictionary = new System.Collections.Generic.Dictionary<int, string>();
        if (userList != null && userList.Count > 0) {
            foreach (Model.TblExScstudentsign user in userList) {
                dictionary[user.id] = user.stname;
            }
        }

        return dictionary;
    }

    /// <summary>
    /// Gives each sign record a new id by counting down from maxid, so with 0 the first gets -1 and
    /// the second -2. The same objects are changed and returned in the original order, so the items
    /// of the input list carry the new ids as well.
    /// </summary>
    public System.Collections.Generic.List<Model.TblExScstudentsign> getsignstdeals(System.Collections.Generic.List<Model.TblExScstudentsign> userList, int maxid) {
        System.Collections.Generic.List<Model.TblExScstudentsign> list = new System.Collections.Generic.List<Model.TblExScstudentsign>();
        if (userList != null && userList.Count > 0) {
            foreach (Model.TblExScstudentsign user in userList) {
                maxid--;
                user.id = maxid;
                list.Add(user);
            }
        }

        return list;
    }

    public int PageIndex {
        get {
            return pageIndex;
        }
        set {
            pageIndex = value;
        }
    }

    public string pageStr {
        get {
            return _pageStr;
        }
        set {
            _pageStr = value;
        }
    }

    public int RecordCount {
        get {
            return recordCount;
        }
        set {
            recordCount = value;
        }
    }

    public string endtime {
        get {
            return _endtime;
        }
        set {
            _endtime = value;
        }
    }

    public string starttime {
        get {
            return _starttime;
        }
        set {
            _starttime = value;
        }
    }

    public int id {
        get {
            return _id;
        }
        set {
            _id = value;
        }
    }

    public string sttype {
        get {
            return _sttype;
        }
        set {
            _sttype = value;
        }
    }

    public string stname {
        get {
            return _stname;
        }
        set {
            _stname = value;
        }
    }

    public string styears {
        get {
            return _styears;
        }
        set {
            _styears = value;
        }
    }

    public string stnos {
        get {
            return _stnos;
        }
        set {
            _stnos = value;
        }
    }

    public string stteacher {
        get {
            return _stteacher;
        }
        set {
            _stteacher = value;
        }
    }

    public string stchats {
        get {
            return _stchats;
        }
        set {
            _stchats = value;
        }
    }

    public string stallmoneys {
        get {
            return _stallmoneys;
        }
        set {
            _stallmoneys = value;
        }
    }

    public string stunits {
        get {
            return _stunits;
        }
        set {
            _stunits = value;
        }
    }

    public string stclass {
        get {
            return _stclass;
        }
        set {
            _stclass = value;
        }
    }

    public string stremains {
        get {
            return _stremains;
        }
        set {
            _stremains = value;
        }
    }

    public string streclass {
        get {
            return _streclass;
        }
        set {
            _streclass = value;
        }
    }

    public string stschools {
        get {
            return _stschools;
        }
        set {
            _stschools = value;
        }
    }

    public string descs {
        get {
            return _descs;
        }
        set {
            _descs = value;
        }
    }

    public int userid {
        get {
            return _userid;
        }
        set {
            _userid = value;
        }
    }

    public System.DateTime createtime {
        get {
            return _createtime;
        }
        set {
            _createtime = value;
        }
    }

    /// <summary>
    /// Fixed page size that getList passes to GetPageList.
    /// </summary>
    private int pageSize = 1000000;

    private int pageIndex = 1;

    private string _pageStr = "";
}
