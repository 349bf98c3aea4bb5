/*
 * Shows one page of message status records for the user held in session, filtered by the request's
 * query values. On first load Page_Load checks the session user and, when isstatus is 1, calls
 * getList. getList copies each filter into the page's string properties, builds a SQL where
 * clause, fetches one page through StatusBLL, and keeps the table rows as an HTML string in
 * ViewState. The render method of the ASP class then writes the filter form from those properties,
 * column headers gated by the same user flags as the row cells, the stored rows, and the pager in
 * pageStr.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using Common;
using BLL;
using Model;
public class _jstatustask : Base, System.Web.SessionState.IRequiresSessionState
{
 /// <summary>
 /// Session user, set in Page_Load on first load and read by getList and the render method for
 /// filters and column visibility flags.
 /// </summary>
 public user u;
    /// <summary>
    /// Total number of matching rows reported by GetPageList; 0 when no query runs.
    /// </summary>
    private int recordCount=0;
     protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Does its work only on the first request, not on postbacks. With no "userinfo" in session it
    /// transfers to session.aspx. isstatus 1 builds the list, 2 sends the browser to
    /// statustask.aspx by script, and any other value shows an alert and sends the parent frame to
    /// login.aspx.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            if (u.isstatus == 1){
                // Stored in ViewState so the render method can write the rows, and so the same
                // markup comes back with the page state on a postback.
                this.ViewState["taskList"] = this.getList();
            }else if(u.isstatus==2){
                Response.Write("<script type='text/javascript'>;location.href='statustask.aspx';</script>");
                Response.End();
            }else{
                Response.Write("<script type='text/javascript'>" + "alert('您很久未操作系统，登陆失效，请重新登陆!');" + "parent.location.href='login.aspx';</script>");
                Response.End();
            }
        }
    }
    
    /// <summary>
    /// Filter values echoed back into the form. Each starts empty and is overwritten from the
    /// request in getList.
    /// </summary>
    private string _table = "";
    private string _year = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _content = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _status = "";
    private string _taskid = "";
    private string _userid = "";
    /// <summary>
    /// One-based page number from the "page" query value. Each page holds a fixed 30 rows.
    /// </summary>
    int pageIndex = 1;
    int pageSize = 30;
    private string _pageStr = "";

    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    public string content
    {
        get { return _content; }
        set { _content = value; }
    }
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    public string status
    {
        get { return _status; }
        set { _status = value; }
    }
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// Builds select options for the current user and users whose parentuserid is the current user,
    /// after a leading empty-valued option. The row whose userid equals the request's userid is
    /// marked selected. A missing DataSet or table yields a single placeholder option, while a
    /// table with no rows yields only the leading option.
    /// </summary>
    private string getUser()
    {
        string userId = Request["userid"];
        if (string.IsNullOrEmpty(userId))
        {
            userId = "";
        }
        string where = "";
        where = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        
        UserBLL ub = new UserBLL();
        string OptionStr = "<option value=''>全部</option>";
        DataSet ds = ub.GetList(where);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (userId.Equals(dr["userid"].ToString()))
            {
                OptionStr = OptionStr + "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
            }else
            {
                OptionStr = OptionStr + "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
            }
        }
        return OptionStr;
    }
    /// <summary>
    /// Reads the filters from Request, builds the where clause, queries one page of status rows,
    /// and returns them as HTML table rows. As side effects it sets the filter properties,
    /// RecordCount and pageStr for the render method.
    /// </summary>
    public string getList()
    {
        string selfList = "";
        // Starting with 1=1 lets every later filter be appended with " and " whether or not
        // earlier ones were added.
        string where = " 1=1 ";
        int totalCount = 0;
        where += " and (userid=" + u.userid + ")";
        
        // All users are loaded once so each status row's userid can be matched to a real name and
        // account below.
        List<user> userArr = new UserBLL().GetModelList(" 1=1 ");
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            where += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }
        content = Request["content"];
        if (!string.IsNullOrEmpty(content))
        {
            where += " and content like '%" + content.Replace("'", "''") + "%'";
        }
        status = Request["status"];
        // Only two status values filter: "10" selects statuses 0, 1, 10 and 20, and "2" selects
        // status 2. Empty or any other value adds no status condition.
        if (!string.IsNullOrEmpty(status)&&status== "10")
        {
            where += " and status in(0,1,10,20)";
        }
        else if (!string.IsNullOrEmpty(status) && status == "2")
        {
            where += " and status=2";
        }
             
        string PrimaryKey = " * ";
        string OrderBy = "order by id desc";
         StatusBLL sBLL = new StatusBLL();
        // Falls back to page 1 when the request has no usable page value.
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            where += " and taskid='" + taskid.Replace("'", "''") + "'";
        }
        year = Request["year"];
        // Defaults to the current year so the year select and the date range have a value.
        if (string.IsNullOrEmpty(year)){
            year = DateTime.Now.Year.ToString();
        }
        month = Request["month"];
        // Defaults to the current month padded to two digits, e.g. March gives "03", matching the
        // month option values and the yyyyMM number built below.
        if (string.IsNullOrEmpty(month))
        {
            if (DateTime.Now.Month < 10)
            {
                month = "0" + DateTime.Now.Month;
            }
            else
            {
                month = DateTime.Now.Month.ToString();
            }
        }
        string starttimecond = "";
        string endtimecond = "";
        starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime))
        {
            // The default start is today's day of month capped at the selected month's length, at
            // midnight. For example, on the 31st with February 2023 selected, DaysInMonth gives
            // 28, so starttime is "28 00:00:00". int.Parse throws if year or month is not numeric.
            starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))) + " 00:00:00";
        }
        // A request value is expected as "dd HH:mm:ss", the date picker's format, so e.g. "05
        // 08:00:00" becomes "2023-02-05 08:00:00".
        starttimecond = year + "-" + month + "-" + starttime;
        
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            // The default end is the same capped day with the current clock time, e.g. "05
            // 14:30:00".
            endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
        }
        endtimecond = year + "-" + month + "-" + endtime;
        // DateTime.Parse throws FormatException when the combined text is not a valid date, such
        // as a day past the month's end taken from the request.
        DateTime starttimes=DateTime.Parse(starttimecond);
        DateTime endtimes = DateTime.Parse(endtimecond);
        where += " and addtime>='" + starttimes.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        // Integer division gives a week number. For example, 28 February has DayOfYear 59, and 59
        // / 7 = 8. weekStart and weekEnd are passed to Common.MyPage.weekIndexStr, which adds its
        // own clause.
        int weekStart=starttimes.DayOfYear/7;
        where += " and addtime<='" + endtimes.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        // Users with showdedcutes 1 do not see records whose interfaceid is 0.
        if (u.showdedcutes == 1)
        {
            where += " and interfaceid!=0 ";
        }
        int weekEnd = endtimes.DayOfYear / 7;
        where += Common.MyPage.weekIndexStr(weekStart, weekEnd);
        
        // Both values are yyyyMM numbers, e.g. now 202302 and selection "2023" + "02" = 202302.
        // The query runs only when the selected month is not later than the current one. Otherwise
        // the list stays empty and the "no status" row is shown.
        int ttimes = int.Parse(DateTime.Now.ToString("yyyyMM"));
        int year2 = int.Parse(year + month);
        // table keeps the yyyyMM text, while the query below always reads tbl_sms_log.
        table = year + month;
        List<_status> statusArr = new List<_status>();
        if (ttimes >= year2)
        {
            statusArr = sBLL.GetPageList(pageSize, PageIndex, where, PrimaryKey, ref totalCount, OrderBy, "tbl_sms_log");
        }
        if (statusArr != null && statusArr.Count > 0)
        {
            // Interfaces are loaded once per page so each row's interfaceid can be turned into an
            // interface name.
            List<Interface> interfaceList = new InterfaceBLL().GetModelList("");
            foreach (_status s in statusArr)
            {
                string success = "";
                // Status 2 gets the failure text and any other status the success text. For users
                // with dedcutescont 1, a row with interfaceid 0 gets the third text whatever its
                // status.
                if (s.status == 2)
                {
                    success = "发送失败";
                }
                else
                {
                    success = "发送成功";
                }
                if (u.dedcutescont == 1 && s.interfaceid == 0)
                {
                    success = "提交成功";
                }
                string realname = "";
                string account="";
                // Linear search that stops at the first matching user. With no match, the account
                // and name cells stay empty.
                foreach (user us in userArr)
                {
                    if (us.userid == s.userid)
                    {
                        realname = us.realname;
                        account=us.account;
                        break;
                    }
                }
                string piiu = "";
                // There is no break here, so if several interfaces share the ID, the last one's
                // name is used.
                foreach (Interface ii in interfaceList)
                {
                    if (ii.interfaceID == s.interfaceid)
                    {
                        piiu = ii.interfaceName;
                    }
                }
                // A receive time whose text starts with "000", such as a minimum date printed with
                // year 0001, is treated as unset and shown blank.
                string upTime=s.receivetime.ToString();
				if(upTime.IndexOf("000")==0){
					upTime="";
				}
                // Cells are emitted in the same order, and under the same user flags, as the
                // header cells in the render method, so both must change together. isshouwaccount
                // 0 shows the account, and showupTime "0" shows the receipt time.
                selfList = selfList + "<TR><td style='padding-left:5px;'>" + s.taskid + "</td>";
                if (u.isshouwaccount == 0)
                {
                    selfList = selfList + "<td>" + account + "</td>";
                }
                if (u.SeeRealname == 1)
                {
                    selfList = selfList + "<td>" + realname + "</td>";
                }
                selfList = selfList + "<td>" + s.mobile + "</td>";
                if (u.isshowinterface == 1)
                {
                    selfList = selfList + "<td>" + piiu + "</td>";
                }
                selfList = selfList + "<td>" + success + "</td><td>" + s.addtime + "</td>";
                if (u.SeeSubmitRe == 1)
                {
                    selfList = selfList + "<td>" + s.SubmitErrorCode + "</td>";
                }
                if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
                {
                    selfList = selfList + "<td>" + upTime + "</td>";
                }
                if (u.SeeSendRe == 1)
                {
                    selfList = selfList + "<td>" + s.ReportErrorCode + "</td>";
                }
                // Each record takes two rows: the data row, then a row spanning 22 columns that
                // holds the HTML-encoded content. The div id "taskid" plus mid gives copyText a
                // distinct element per record.
                selfList = selfList + "</TR><tr>";
                selfList = selfList + "<td colspan='22' style='text-align:right'  onclick='copyText(document.getElementById(\"taskid"+s.mid+"\"))' ><div id='taskid"+s.mid+"'>" + HttpUtility.HtmlEncode(s.content) + "</div></td>";
                selfList = selfList + "</tr>";
            }
        }else{
            selfList = selfList + "<TR><td colspan='22' style='padding-left:5px;'>暂无状态</td></TR>";
        }
        RecordCount = totalCount;
        // Re-reads the same "page" value as PageIndex, so currentPage and PageIndex are equal.
        int currentPage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager's query string carries the current filters so page links keep them. userid and
        // company are always sent empty.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, currentPage, PageIndex, "month=" + month + "&year=" + year + "&userid=&status=" + status + "&taskid=" + taskid + "&company=&mobile=" + mobile + "&endtime=" + endtime + "&starttime=" + starttime, "", "", "条短信状态");
        return selfList;
    }
}

namespace ASP
{
    /// <summary>
    /// The handler class for ~/jstatustask.aspx. It inherits the page logic above and writes the
    /// page markup around the values that Page_Load and getList set.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class jstatustask_aspx : global::_jstatustask, System.Web.IHttpHandler {
        
        /// <summary>
        /// Static state shared by every instance. The first constructed instance loads the string
        /// resource and the file dependency list, then sets __initialized so later instances reuse
        /// them.
        /// </summary>
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public jstatustask_aspx() {
            this.AppRelativeVirtualPath = "~/jstatustask.aspx";
            if ((global::ASP.jstatustask_aspx.@__initialized == false)) {
                global::ASP.jstatustask_aspx.@__stringResource = this.ReadStringResource();
                string[] dependencies = new string[] {
                        "~/jstatustask.aspx",
                        "~/jstatustask.aspx.cs"};
                global::ASP.jstatustask_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.jstatustask_aspx.@__initialized = true;
            }
            // Sets the request's script timeout on every construction, not only the first.
            Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.jstatustask_aspx @__ctrl) {
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes a block of the string resource starting at offset 0, length 2840, then the rest
        /// of the form. Each option gets "selected" when its property equals the option value.
        /// Years outside 2011 to 2018 leave no year selected, and an unpadded month such as "3"
        /// matches no month option.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            WriteUTF8ResourceString(@__w, 0, 2840, false);
            if ((status == "10")) {
                @__w.Write("selected");
            }
            @__w.Write(">发送成功</option>\r\n\t\t\t<option value=\"2\" ");
            if ((status == "2")) {
                @__w.Write("selected");
            }
            @__w.Write(">发送失败</option>\r\n\t\t\t</select>\r\n\t\t\t\r\n\t\t\t<label>年份：</label>\r\n\t\t\t<select name=\"year\" id=\"year\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;\">\r\n\t\t\t<option value=\"2011\" ");
            if ((year == "2011")) {
                @__w.Write("selected");
            }
            @__w.Write(">2011</option>\r\n\t\t\t<option value=\"2012\" ");
            if ((year == "2012")) {
                @__w.Write("selected");
            }
            @__w.Write(">2012</option>\r\n\t\t\t<option value=\"2013\" ");
            if ((year == "2013")) {
                @__w.Write("selected");
            }
            @__w.Write(">2013</option>\r\n\t\t\t<option value=\"2014\" ");
            if ((year == "2014")) {
                @__w.Write("selected");
            }
            @__w.Write(">2014</option>\r\n\t\t\t<option value=\"2015\" ");
            if ((year == "2015")) {
                @__w.Write("selected");
            }
            @__w.Write(">2015</option>\r\n\t\t\t<option value=\"2016\" ");
            if ((year == "2016")) {
                @__w.Write("selected");
            }
            @__w.Write(">2016</option>\r\n\t\t\t<option value=\"2017\" ");
            if ((year == "2017")) {
                @__w.Write("selected");
            }
            @__w.Write(">2017</option>\r\n\t\t\t<option value=\"2018\" ");
            if ((year == "2018")) {
                @__w.Write("selected");
            }
            @__w.Write(">2018</option>\r\n\t\t\t</select>\r\n\t\t\t\r\n\t\t\t<label>月份：</label>\r\n\t\t\t<select name=\"month\" id=\"month\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;vertical-align:middle;\">\r\n\t\t\t<option value=\"01\" ");
            if ((month == "01")) {
                @__w.Write("selected");
            }
            @__w.Write(">01</option>\r\n\t\t\t<option value=\"02\" ");
            if ((month == "02")) {
                @__w.Write("selected");
            }
            @__w.Write(">02</option>\r\n\t\t\t<option value=\"03\" ");
            if ((month == "03")) {
                @__w.Write("selected");
            }
            @__w.Write(">03</option>\r\n\t\t\t<option value=\"04\" ");
            if ((month == "04")) {
                @__w.Write("selected");
            }
            @__w.Write(">04</option>\r\n\t\t\t<option value=\"05\" ");
            if ((month == "05")) {
                @__w.Write("selected");
            }
            @__w.Write(">05</option>\r\n\t\t\t<option value=\"06\" ");
            if ((month == "06")) {
                @__w.Write("selected");
            }
            @__w.Write(">06</option>\r\n\t\t\t<option value=\"07\" ");
            if ((month == "07")) {
                @__w.Write("selected");
            }
            @__w.Write(">07</option>\r\n\t\t\t<option value=\"08\" ");
            if ((month == "08")) {
                @__w.Write("selected");
            }
            @__w.Write(">08</option>\r\n\t\t\t<option value=\"09\" ");
            if ((month == "09")) {
                @__w.Write("selected");
            }
            @__w.Write(">09</option>\r\n\t\t\t<option value=\"10\" ");
            if ((month == "10")) {
                @__w.Write("selected");
            }
            @__w.Write(">10</option>\r\n\t\t\t<option value=\"11\" ");
            if ((month == "11")) {
                @__w.Write("selected");
            }
            @__w.Write(">11</option>\r\n\t\t\t<option value=\"12\" ");
            if ((month == "12")) {
                @__w.Write("selected");
            }
            @__w.Write(">12</option>\r\n\t\t\t</select>\r\n\t\t\t<label>日期：</label><input id=\"starttime\" style=\"width:140px\" name=\"starttime\" value=\"");
            @__w.Write(starttime);
            @__w.Write("\" type=\"text\" onFocus=\"WdatePicker({skin:\'whyGreen\',dateFmt:\'dd HH:mm:ss\'})\" class=\"Wdate\"/>\r\n\t\t\t<label>至</label><input id=\"endtime\" style=\"width:140px\" name=\"endtime\" value=\"");
            @__w.Write(endtime);
            @__w.Write("\" type=\"text\" onFocus=\"WdatePicker({minDate:\'#F{$dp.$D(\\\'starttime\\\')}\',skin:\'whyGreen\',dateFmt:\'dd HH:mm:ss\'})\" class=\"Wdate\"/> \r\n\t\t\t<br />\r\n            ");
            // With isqueryphone not 1, the mobile box becomes a hidden input, so a mobile filter
            // from the query string is still submitted with the form.
            if ((u.isqueryphone == 1)) {
                @__w.Write("\t\t\r\n\t\t\t<label>手机：</label><input id=\"mobile\" style=\"width:100px\" name=\"mobile\" value=\"");
                @__w.Write(mobile);
                @__w.Write("\" type=\"text\" />\r\n            ");
            }
            else {
                @__w.Write("\r\n              <input id=\"mobile\" style=\"width:100px\" name=\"mobile\" value=\"");
                @__w.Write(mobile);
                @__w.Write("\" type=\"hidden\" />\r\n              ");
            }
            @__w.Write("\r\n\t\t\t<label>任务编号：</label><input id=\"taskid\" style=\"width:55px\" name=\"taskid\" value=\"");
            @__w.Write(taskid);
            @__w.Write("\" type=\"text\" />\r\n\t\t\t<label>内容：</label><input id=\"content\" style=\"width:255px\" name=\"content\" value=\"");
            @__w.Write(content);
            @__w.Write("\" type=\"text\" />\r\n\t\t\t\r\n\t\t\t<input type=\"submit\" class=\"button\" value=\" 查询 \">\r\n\t\t\t");
            if ((u.isdownload == 1)) {
                @__w.Write("\r\n\t\t\t<input type=\"button\" class=\"button\"  onclick=\"excel();\"  value=\" 导出 \">\r\n\t\t\t");
            }
            @__w.Write("\r\n\t\t\t</form>\r\n\t\t</div>\r\n\t\t<div class=\"tab-content default-tab\" >\r\n\t\t\t<table width=\"100%\">\r\n\t\t\t\t<thead>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t   \r\n\t\t\t\t\t   <th style=\"padding-left:5px;border-left:1px solid #C1DAD7\">批次</th>");
            // Header cells follow the same flags and order as the cells getList writes for each
            // row.
            if ((u.isshouwaccount == 0)) {
                @__w.Write("<th>客户账号</th>");
            }
            if ((u.SeeRealname == 1)) {
                @__w.Write("<th>联系人</th>");
            }
            @__w.Write("<th>手机号码</th>");
            if ((u.isshowinterface == 1)) {
                @__w.Write("<th>接口</th>");
            }
            @__w.Write("<th>是否成功</th><th>发送时间</th>");
            if ((u.SeeSubmitRe == 1)) {
                @__w.Write("<th>提交返回值</th>");
            }
            if ((!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))) {
                @__w.Write("<th>回执时间</th>");
            }
            if ((u.SeeSendRe == 1)) {
                @__w.Write("<th>发送返回值</th>");
            }
            @__w.Write("<!-- <th width=\'250\'>内容</th> -->\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</thead>\r\n\t\t\t\t\r\n\t\t\t \r\n\t\t\t\t<tbody>\r\n\t\t\t\t\t");
            // Writes the row markup that Page_Load stored in ViewState. On a postback this is the
            // value restored with the page state, since getList runs only on first load.
            @__w.Write(this.ViewState["taskList"]);
            @__w.Write("\r\n\t\t\t\t</tbody>\r\n\t\t\t\t\r\n\t\t\t\t<tfoot>\r\n\t\t\t\t\t<tr>\r\n\t\t\t\t\t\t<td colspan=\"9\">\r\n\t\t\t\t\t\t\t<div class=\"pagination\">\r\n\t\t\t\t\t\t\t\t");
            @__w.Write(pageStr);
            @__w.Write("\r\n\t\t\t\t\t\t\t</div>\r\n\t\t\t\t\t\t</td>\r\n\t\t\t\t\t</tr>\r\n\t\t\t\t</tfoot>\r\n\t\t\t</table>\r\n\t\t</div>\r\n\t</div>\r\n</div>\r\n</body>\r\n</html>");
        }
        
        /// <summary>
        /// Points the page at the shared string resource before building the control tree, because
        /// the render method writes blocks from it. It also turns on request validation for this
        /// page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.jstatustask_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return 831785371;
        }
        
        /// <summary>
        /// Passes the request straight to the base page pipeline, which runs Page_Load and the
        /// render method.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
