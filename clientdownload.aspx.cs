/// <summary>
/// Exports the logged-in user's client records as a downloadable CSV file, and also builds the
/// group dropdown options for the page. Page_Load sends visitors without a session user to
/// session.aspx, stores the query-string filters and the session user, and starts the export only
/// when action is "downloadcustomer" and a column list is supplied. getList splits the
/// comma-separated column keys, maps them to header labels, builds a SQL filter from request values
/// plus the user's id, and fetches every match in one oversized page. CreateExcel then streams the
/// header line and one line per client and ends the response. gettitle and CreateExcel test the
/// column keys in the same fixed order, so each header lines up with its values.
/// </summary>
public class clientdownload : Common.Base, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    public Model.Tblclientright clientrights;
    private Model.user _user;
    private int recordCount;
    public string _address;
    public string _usercommunity;
    public string _usermachinenos;
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, System.EventArgs e) {
        object obj = this.Session["userinfo"];
        if ((obj == null)) {
            // Server.Transfer ends the current page's execution, so the code below runs only when
            // a session user exists.
            Server.Transfer("session.aspx");
            Response.End();
        }
        string action = "";
        if ((Request.QueryString["action"] != null)) {
            action = Request.QueryString["action"];
        }
        // An empty model replaces a null result so that later reads of clientrights never
        // dereference null.
        this.clientrights = new BLL.TblclientrightBLL().GetUModel();
        if ((this.clientrights == null)) {
            this.clientrights = new Model.Tblclientright();
        }
        // These query-string values are kept on the page so getGroup can mark the matching group
        // as selected; getList reads its filters again through Request.
        if ((Request.QueryString["groupid"] != null)) {
            this.groupid = Request.QueryString["groupid"];
        }
        if ((Request.QueryString["clientname"] != null)) {
            this.clientname = Request.QueryString["clientname"];
        }
        if ((Request.QueryString["mobile"] != null)) {
            this.mobile = Request.QueryString["mobile"];
        }
        // getGroup and getList both build their queries from this user's userid, so it must be set
        // before either runs.
        this.u = ((Model.user)(this.Session["userinfo"]));
        Common.DataSecurity.ProcessRequest();
        if (action.Equals("downloadcustomer")) {
            // Request searches the query string, form, cookies and server variables, so the column
            // list may come from a link or a posted form. An empty list produces an alert script
            // and no file.
            if (string.IsNullOrEmpty(Request["names"])) {
                Response.Write("<script type='text/javascript'>alert(\'导出失败，导出的列不允许为空，请选择需要导出的列，不需要导出，请关闭" +
                        "窗口\');</script>");
                return;
            }
            getList();
        }
    }
    public void closediv() {
    }
    public string groupid = "";
    public string clientname = "";
    public Model.user u {
        get {
            return _user;
        }
        set {
            this._user = value;
        }
    }
    /// <summary>
    /// Two fixed options, "all" and "0", come first, followed by one option per group owned by the
    /// current user. The option whose id equals groupid as text is marked selected; for example,
    /// groupid "5" selects the row whose groupid is 5. Group names are HTML-encoded in both the
    /// title and the text.
    /// </summary>
    public string getGroup() {
        string where = (" (userid=" 
                    + (u.userid + " )"));
        BLL.GroupBLL bll = new BLL.GroupBLL();
        string strReturn = ("<option value=\'all\'>所有分组</option><option value=\'0\'>不归属组</option>");
        System.Data.DataSet ds = bll.GetList(where);
        foreach (System.Data.DataRow dr in ds.Tables[0].Rows) {
            if (groupid.Equals(dr["groupid"].ToString())) {
                strReturn = (strReturn 
                            + ("<option value=\"" 
                            + (dr["groupid"].ToString() + ("\" selected=\'selected\' title=\'" 
                            + (Server.HtmlEncode(dr["groupname"].ToString()) + ("\'>" 
                            + (Server.HtmlEncode(dr["groupname"].ToString()) + "</option>")))))));
            }
            else {
                strReturn = (strReturn 
                            + ("<option value=\"" 
                            + (dr["groupid"].ToString() + ("\" title=\'" 
                            + (Server.HtmlEncode(dr["groupname"].ToString()) + ("\'>" 
                            + (Server.HtmlEncode(dr["groupname"].ToString()) + "</option>")))))));
            }
        }
        return strReturn;
    }
    public void getList() {
        // Read the same way Page_Load checks it, so both query string and form values are used.
        string names = Request["names"];
        System.Collections.Generic.List<string> insertname = getinserttitle(names);
        string groupid1 = "";
        string[] title = gettitle(insertname);
        // " 1=1 " is always true, which lets every filter below be appended with a leading " and"
        // whether or not an earlier filter was added.
        string ww = " 1=1 ";
        if ((!(string.IsNullOrEmpty(Request["groupid"])))) {
            groupid1 = Request["groupid"];
            // "all" adds no group condition, and a value that is not an integer is skipped. "0"
            // filters to groupid=0, which matches the fixed option added in getGroup.
            if ((!(groupid1.Equals("all")))) {
                int groupidValue;
                if (int.TryParse(groupid1, out groupidValue)) {
                    ww = (ww + (" and ( groupid=" 
                                + (groupidValue + " )")));
                }
            }
        }
        if ((!(string.IsNullOrEmpty(Request["clientname"])))) {
            string clientname1 = Request["clientname"];
            // Doubling single quotes keeps the value inside the SQL string literal; for example,
            // O'Neil becomes O''Neil inside '%...%'.
            ww = (ww + (" and ( clientname like \'%" 
                        + (clientname1.Replace("'", "''") + "%\' )")));
        }
        if ((!(string.IsNullOrEmpty(Request["mobile"])))) {
            string mobile1 = Request["mobile"];
            ww = (ww + (" and ( mobile like \'%" 
                        + (mobile1.Replace("'", "''") + "%\' )")));
        }
        int rec = 0;
        //owner
        ww = (ww + (" and ( userid="
                    + (this.u.userid + " )")));
        // The address, community and machine-number filters are stored in page properties before
        // being appended, using the same quote doubling.
        this.address = Request["address"];
        if (!string.IsNullOrEmpty(address)) {
            ww = (ww + (" and address like \'%" 
                        + (address.Replace("'", "''") + "%\' ")));
        }
        this.usercommunity = Request["usercommunity"];
        if (!string.IsNullOrEmpty(usercommunity)) {
            ww = (ww + (" and usercommunity like \'%" 
                        + (usercommunity.Replace("'", "''") + "%\' ")));
        }
        this.usermachinenos = Request["usermachinenos"];
        if (!string.IsNullOrEmpty(usermachinenos)) {
            ww = (ww + (" and usermachinenos like \'%" 
                        + (usermachinenos.Replace("'", "''") + "%\' ")));
        }

        string field = "*";

        string orderby = "order by clientid desc";
        BLL.ClientBLL bll = new BLL.ClientBLL();
        // The page number comes from Request, with 1 as the default passed to StrToInt.
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // pageSize is 100000000, so in practice one page holds every matching row. rec receives
        // the total count but is not used afterwards.
        System.Collections.Generic.List<Model.Client> statusList = bll.GetPageList(this.pageSize, this.PageIndex, ww, field, out rec, orderby);
        // The file name is "client" plus a timestamp followed by ".csv". In .NET the "hh" pattern
        // is the 12-hour clock and "ffff" adds ten-thousandths of a second.
        this.CreateExcel(statusList, title, insertname, ("client" 
                        + (System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv")));
    }
    /// <summary>
    /// The array length equals the number of requested keys, but slots are filled in this fixed
    /// order, not in request order. For example, "qq,mobile" yields the mobile header and then the
    /// qq header. Unknown or repeated keys leave null slots at the end; for example,
    /// "mobile,mobile" gives one label and one null.
    /// </summary>
    public string[] gettitle(System.Collections.Generic.List<string> title) {
        int gridcount = title.Count;
        string[] colunmn = new string[gridcount];
        int i = 0;
        if (title.Contains("mobile")) {
            colunmn[i] = "手机号码";
            i++;
        }
        if (title.Contains("clientname")) {
            colunmn[i] = "用户姓名";
            i++;
        }
        if (title.Contains("birthday")) {
            colunmn[i] = "用户生日";
            i++;
        }
        if (title.Contains("call")) {
            colunmn[i] = "用户称呼";
            i++;
        }
        if (title.Contains("qq")) {
            colunmn[i] = "用户QQ";
            i++;
        }
        if (title.Contains("address")) {
            colunmn[i] = "联系地址";
            i++;
        }
        if (title.Contains("post")) {
            colunmn[i] = "邮政编码";
            i++;
        }
        if (title.Contains("company")) {
            colunmn[i] = "公司名称";
            i++;
        }
        if (title.Contains("compaymobile")) {
            colunmn[i] = "工作电话";
            i++;
        }
        if (title.Contains("email")) {
            colunmn[i] = "电子邮件";
            i++;
        }
        if (title.Contains("remark")) {
            colunmn[i] = "备注信息";
            i++;
        }
        if (title.Contains("identitysno")) {
            colunmn[i] = "证件号码";
            i++;
        }
        if (title.Contains("usertypes")) {
            colunmn[i] = "用户类型";
            i++;
        }
        if (title.Contains("userloadsname")) {
            colunmn[i] = "街道路名";
            i++;
        }
        if (title.Contains("userloadsno")) {
            colunmn[i] = "街道路号";
            i++;
        }
        if (title.Contains("usercommunity")) {
            colunmn[i] = "社区名称";
            i++;
        }
        if (title.Contains("userbuildings")) {
            colunmn[i] = "所属楼号";
            i++;
        }
        if (title.Contains("userunits")) {
            colunmn[i] = "单元号";
            i++;
        }
        if (title.Contains("userhousenos")) {
            colunmn[i] = "所属户号";
            i++;
        }
        if (title.Contains("usermachinenos")) {
            colunmn[i] = "机组号";
            i++;
        }
        return colunmn;
    }
    public System.Collections.Generic.List<string> getinserttitle(string names) {
        // names must not be null, which Page_Load checks. Empty pieces are dropped; for example,
        // "mobile,,qq," becomes [mobile, qq].
        string[] nametitle = names.Split(",".ToCharArray());
        int inserttitlecount = nametitle.Length;
        System.Collections.Generic.List<string> titlename = new System.Collections.Generic.List<string>();
        foreach (string title in nametitle) {
            if (((title != null) 
                        && (!(title.Equals(""))))) {
                titlename.Add(title);
            }
        }
        return titlename;
    }
    public void CreateExcel(System.Collections.Generic.List<Model.Client> statusList, string[] title, System.Collections.Generic.List<string> list, string FileName) {
        System.Web.HttpResponse response = this.Page.Response;
        // GB2312 is set as the response encoding so the header labels and data are encoded for
        // spreadsheet programs that expect that code page.
        response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", ("attachment;filename=" + FileName));
        string colunms = "";
        string rows = "";
        //添加表头
        for (int i = 0; i<title.Length; i++) {
            if ((i == (title.Length - 1))) {
                colunms = (colunms + (title[i] + "\n"));
            }
            else {
                colunms = (colunms + (title[i] + ","));
            }
        }
        response.Write(colunms);
        // A null list produces a file with only the header line.
        if ((statusList != null)) {
            //添加表记录
            foreach (Model.Client model in statusList) {
                // Values are appended in the same key order gettitle uses. Every value is followed
                // by a comma, so each data row ends with a trailing comma before its newline.
                if (list.Contains("mobile")) {
                    rows = (rows + (model.mobile + ","));
                }
                if (list.Contains("clientname")) {
                    rows = (rows + (model.clientname + ","));
                }
                if (list.Contains("birthday")) {
                    rows = (rows + (model.birthday + ","));
                }
                if (list.Contains("call")) {
                    rows = (rows + (model.call + ","));
                }
                if (list.Contains("qq")) {
                    rows = (rows + (model.qq + ","));
                }
                if (list.Contains("address")) {
                    // Only address, post, company and compaymobile are quoted through CsvField.
                    // The other values are written as they are.
                    rows = (rows + (CsvField(model.address) + ","));
                }
                if (list.Contains("post")) {
                    rows = (rows + (CsvField(model.post) + ","));
                }
                if (list.Contains("company")) {
                    rows = (rows + (CsvField(model.company) + ","));
                }
                if (list.Contains("compaymobile")) {
                    rows = (rows + (CsvField(model.compaymobile) + ","));
                }
                if (list.Contains("email")) {
                    rows = (rows + (model.email + ","));
                }
                if (list.Contains("remark")) {
                    // In remarks, ASCII commas become full-width commas and line breaks are
                    // removed, so a remark never splits a cell or a row. A null remark would throw
                    // here.
                    rows = (rows + (model.remark.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + ","));
                }
                if (list.Contains("identitysno")) {
                    rows = (rows + (model.identitysno + ","));
                }
                if (list.Contains("usertypes")) {
                    rows = (rows + (model.usertypes + ","));
                }
                if (list.Contains("userloadsname")) {
                    rows = (rows + (model.userloadsname + ","));
                }
                if (list.Contains("userloadsno")) {
                    rows = (rows + (model.userloadsno + ","));
                }
                if (list.Contains("usercommunity")) {
                    rows = (rows + (model.usercommunity + ","));
                }
                if (list.Contains("userbuildings")) {
                    rows = (rows + (model.userbuildings + ","));
                }
                if (list.Contains("userunits")) {
                    rows = (rows + (model.userunits + ","));
                }
                if (list.Contains("userhousenos")) {
                    rows = (rows + (model.userhousenos + ","));
                }
                if (list.Contains("usermachinenos")) {
                    rows = (rows + (model.usermachinenos + ","));
                }
                rows = (rows + "\n");
                // Each row is written to the response as soon as it is built, and rows is then
                // reset so the next client starts empty.
                response.Write(rows);
                rows = "";
            }
        }
        // Ending the response stops the page here, so no page markup is appended to the CSV
        // download.
        response.End();
    }
    public string table {
        get {
            return _table;
        }
        set {
            this._table = value;
        }
    }
    public string month {
        get {
            return _month;
        }
        set {
            this._month = value;
        }
    }
    public string company {
        get {
            return _company;
        }
        set {
            this._company = value;
        }
    }
    public string mobile {
        get {
            return _mobile;
        }
        set {
            this._mobile = value;
        }
    }
    public string endtime {
        get {
            return _endtime;
        }
        set {
            this._endtime = value;
        }
    }
    public string starttime {
        get {
            return _starttime;
        }
        set {
            this._starttime = value;
        }
    }
    public string userid {
        get {
            return _userid;
        }
        set {
            this._userid = value;
        }
    }
    /// <summary>
    /// This oversized page size makes GetPageList return all matching rows in a single page.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    public int PageIndex {
        get {
            return pageIndex;
        }
        set {
            this.pageIndex = value;
        }
    }
    private string _pageStr = "";
    public string pageStr {
        get {
            return _pageStr;
        }
        set {
            this._pageStr = value;
        }
    }
    public int RecordCount {
        get {
            return recordCount;
        }
        set {
            this.recordCount = value;
        }
    }
    public string usermachinenos {
        get {
            return _usermachinenos;
        }
        set {
            _usermachinenos = value;
        }
    }
    public string usercommunity {
        get {
            return _usercommunity;
        }
        set {
            _usercommunity = value;
        }
    }
    public string address {
        get {
            return _address;
        }
        set {
            this._address = value;
        }
    }
    /// <summary>
    /// A null or empty value becomes an empty cell. Any other value is wrapped in double quotes
    /// with inner quotes doubled; for example, Room "A", 3 becomes "Room ""A"", 3", which keeps
    /// embedded commas inside one cell.
    /// </summary>
    private static string CsvField(object value) {
        string text = System.Convert.ToString(value);
        if (string.IsNullOrEmpty(text)) {
            return "";
        }
        return ("\"" + (text.Replace("\"", "\"\"") + "\""));
    }
    /// <summary>
    /// The given script text is wrapped in a script element and written straight into the response.
    /// </summary>
    protected void WriteJs(string jsContent) {
        Response.Write(("<script type=\'text/javascript\'>" 
                        + (jsContent + "</script>")));
    }
}
