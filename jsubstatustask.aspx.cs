/*
 * Code-behind for a page that lists SMS send-status records for the session user's descendant
 * accounts, 30 per page. Page_Load checks the session and the user's flags, then stores the HTML
 * rows from getList in ViewState. getList builds a SQL WHERE string from request parameters and
 * the recursive user-id list from getuserids and getchilduser. It then queries tbl_sms_log through
 * StatusBLL and renders table rows whose columns depend on the user's display flags. The
 * properties hold the filter values and paging output that getList sets.
 */
using System;
using System.Data;
using System.Web;
using Common;
using System.Collections.Generic;
using System.Globalization;

public partial class _jsubstatustask : Base
{
	/// <summary>
	/// Holds an empty user until Page_Load replaces it with the session user; getList and
	/// getuserids read it, so they must run after that.
	/// </summary>
	public Model.user u=new Model.user();
	private int pageSize = 30;
    private int pageIndex = 1;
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
	private string _account = "";
	private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip the whole load, so the list is only built on the first request.
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            // Only isstatus 1 with issub 1 gets the list here; isstatus 2 with issub 1 is sent to
            // substatustask.aspx by script, and any other combination gets an alert and a redirect
            // of the parent frame to login.aspx.
            if (u.isstatus == 1 && u.issub == 1)
            {
                this.ViewState["taskList"] = getList();
            }else if (u.isstatus == 2 && u.issub == 1)
            {
                Response.Write("<script type='text/javascript'>;location.href='substatustask.aspx';</script>");
                Response.End();

            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('您很久未操作系统，登陆失效，请重新登陆!');parent.location.href='login.aspx';</script>");
                Response.End();
            }
        }
    }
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


    public string account
    {
        get { return _account; }
        set { _account = value; }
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
    private int recordCount;
	public int RecordCount
	{
		get { return recordCount; }
		set { recordCount = value; }
	}
	
	
	
    /// <summary>
    /// Builds option tags for the direct children of the current user, marking as selected the one
    /// whose id equals the "userid" request value; a missing DataSet or one with no tables yields a
    /// single placeholder option.
    /// </summary>
    private string getUser() {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid ="";
        }
        

        string fstrWhere = "";
        fstrWhere = " ( parentuserid=" + u.userid + ")";
        BLL.UserBLL bll = new BLL.UserBLL();
        string suers = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(fstrWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        else {
            foreach (DataRow dr in ds.Tables[0].Rows) { 
                if (userid.Equals(dr["userid"].ToString()))
                {
                    suers = suers + "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + dr["realname"].ToString() + "</option>";
                }
                else {
                    suers = suers + "<option value=\"" + dr["userid"].ToString() + "\">" + dr["realname"].ToString() + "</option>";
                }

            }
            return suers;
        }

    }
    /// <summary>
    /// Returns the table body HTML and, as side effects, sets RecordCount, PageIndex, pageStr and
    /// every filter property.
    /// </summary>
    public string getList()
    {
		

		string str = "";
		string sqlwhere = " 1=1 ";
		#region ==========根据账户类别得到指定用户==========
		int totalCount=0;
        BLL.UserBLL userbll = new BLL.UserBLL();

        // The id list always starts with 0, so the IN clause stays well formed when the user has
        // no children.
        sqlwhere = sqlwhere + " and usertype=5 and userid in ("+getuserids(5)+") ";
        // Loads every user once so each row can be matched to an account and real name in memory.
        List<Model.user> users = userbll.GetModelList(" 1=1 ");
		#endregion
		mobile = Request["mobile"];
		if (!string.IsNullOrEmpty(mobile))
		{
			sqlwhere = sqlwhere + " and mobile like '%"+mobile.Replace("'", "''")+"%'";
		}
		content = Request["content"];
		if (!string.IsNullOrEmpty(content))
		{
            sqlwhere = sqlwhere + " and content like '%" + content.Replace("'", "''") + "%'";
		}

        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            sqlwhere = sqlwhere + " and userid in (select userid from tbl_user where account='" + account.Replace("'", "''") + "')";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            // Appends whatever fragment GetUsers builds from the company substring condition.
            sqlwhere = sqlwhere + userbll.GetUsers(" charindex('" + company.Replace("'", "''") + "',company)>0 ");
        }
	    status = Request["status"];
        // Status "10" selects codes 0, 1, 10 and 20, "2" selects 2, and any other value adds no
        // status filter.
        if (!string.IsNullOrEmpty(status) && status == "10")
        {
           sqlwhere = sqlwhere + " and status in(0,1,10,20)";
        }else if (!string.IsNullOrEmpty(status) && status == "2"){
            sqlwhere = sqlwhere + " and status=2";
        }

		string fldName = " * ";
        string orderStr = "order by id desc";
        

		BLL.StatusBLL bll = new BLL.StatusBLL();
        // Passes 1 as the fallback page number.
        PageIndex = DataConverter.StrToInt(Request["page"],1);
		taskid = Request["taskid"];
		if (!string.IsNullOrEmpty(taskid))
		{
			sqlwhere = sqlwhere + " and taskid='" + taskid.Replace("'", "''") + "'";
		}

		year = Request["year"];

        if (string.IsNullOrEmpty(year))
        {
            year = DateTime.Now.Year.ToString();
        }
		month = Request["month"];
        if (string.IsNullOrEmpty(month))
        {
            // Pads a defaulted month to two digits, so March becomes "03".
            if (DateTime.Now.Month < 10)
            {
                month = "0" + DateTime.Now.Month;
            }
            else {
                month = DateTime.Now.Month.ToString();
            }
        }

		string fstartTime="";
		string fendTime="";
		starttime = Request["starttime"];
        if (string.IsNullOrEmpty(starttime))
        {
            // Without a start time the window starts at midnight of today's day number, clamped to
            // the month's length; on the 31st with year 2024 and month 02, DaysInMonth gives 29
            // and the start becomes "2024-02-29 00:00:00".
            starttime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + " 00:00:00";
        }

        fstartTime = year + "-" + month + "-" + starttime;
		endtime = Request["endtime"];
        if (string.IsNullOrEmpty(endtime))
        {
            // The default end is the same clamped day at the current time of day, so the default
            // window runs from midnight to now.
            endtime = Math.Min(DateTime.Now.Day, DateTime.DaysInMonth(int.Parse(year), int.Parse(month))).ToString("00") + DateTime.Now.ToString(" HH:mm:ss");
        }
        fendTime = year + "-" + month + "-" + endtime;
        DateTime sDate = DateTime.Parse(fstartTime);
        sqlwhere = sqlwhere + " and addtime>='" + sDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
		// Integer week number of the start date; for 2024-02-29, DayOfYear 60 gives 60 / 7 = 8. It
		// and weed2 are passed to MyPage.weekIndexStr for an extra condition.
		int weed = sDate.DayOfYear / 7;

        DateTime eDate = DateTime.Parse(fendTime);
        sqlwhere = sqlwhere + " and addtime<='" + eDate.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";

        if (u.showdedcutes == 1)
        {
            sqlwhere = sqlwhere + " and interfaceid!=0 ";
        }

        int weed2 = eDate.DayOfYear / 7;

        sqlwhere += MyPage.weekIndexStr(weed, weed2);
        // Holds year and month joined, such as "202402"; the query below names tbl_sms_log itself.
        table = year+month;
		List<Model._status> models = bll.GetPageList(pageSize,PageIndex,sqlwhere,fldName,ref totalCount,orderStr,"tbl_sms_log");
		if (models != null && models.Count>0)
		{
            List<Model.Interface> interfaces = new BLL.InterfaceBLL().GetModelList("");
			foreach(Model._status model in models)
			{
				string sendstatus = "";
				if (model.status == 2)
				{
					sendstatus = "发送失败";
				}
				else
				{
					sendstatus = "发送成功";
				}

                // For users with dedcutescont 1, rows with interface 0 override the success or
                // failure label with the third label.
                if (u.dedcutescont == 1 && model.interfaceid == 0)
                {
                    sendstatus = "提交成功";
                }

				string realname = "";
                string useraccount = "";
				// Stops at the first user with the same id; with no match, the account and real
				// name cells are empty.
				foreach(Model.user muser in users){
					if (muser.userid == model.userid)
					{
						realname = muser.realname;
                        useraccount = muser.account;
						break;
					}
				}

                string dockingName = "";
                // No break here, so if several interfaces share an id the last one's name is used.
                foreach (Model.Interface interfacemodel in interfaces)
                {
                    if (interfacemodel.interfaceID == model.interfaceid)
                    {
                        dockingName = interfacemodel.interfaceName;
                    }
                }

				DateTime dt = model.receivetime;
				string receticeTime = dt.ToString();
				// Blanks receive times whose string form begins with "000", which covers a
				// year-0001 value when the current culture prints the year first.
				if (receticeTime.IndexOf("000")==0)
				{
					receticeTime = "";
				}
                // The column order must match the page's header row, which is shaped by the same
                // user flags.
                str = str +  "<TR><td style='padding-left:5px;'>" + model.taskid + "</td>";

                if (u.isshouwaccount == 0)
                {
                    str = str + "<td>" + useraccount + "</td>";
                }

                if (u.SeeRealname == 1)
                {
                    str = str + "<td>" + realname + "</td>";
                }
                str = str + "<td>" + model.mobile + "</td>";
                if (u.isshowinterface == 1)
                {
                    str = str + "<td>" + dockingName + "</td>";
                }
				str = str + "<td>" + sendstatus +"</td><td>"+ model.addtime +"</td>";
                if (u.SeeSubmitRe == 1)
                {
                    str = str + "<td>" + model.SubmitErrorCode + "</td>";
                }
                if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
                {
                    str = str + "<td>" + receticeTime + "</td>";
                }
                if (u.SeeSendRe == 1)
                {
                    str = str + "<td>" + model.ReportErrorCode + "</td>";
                }
				str = str +"</TR>";

                str = str + "<tr>";
                // The second row spans the table with the HTML-encoded message text; the div id
                // joins "taskid" with the row's mid so copyText can find that element.
                str = str + "<td colspan='12' style='text-align:right' onclick='copyText(document.getElementById(\"taskid" + model.mid + "\"))' ><div id='taskid" + model.mid + "'>" + HttpUtility.HtmlEncode(model.content) + "</div></td>";
                str = str + "</tr>";
				
			}
		}else{
			// Colspan 20 spans the row across however many columns the flags enable.
			str = str + "<TR><td colspan='20' style='padding-left:5px;'>暂无状态</td></TR>";
		}
		RecordCount = totalCount;
		int pageNow = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]),1);
        // The paging links carry the filters so other pages keep the same query; userid and
        // companyless defaults are rebuilt from the current values, so defaulted times are
        // repeated as explicit parameters.
        pageStr = MyPage.PageShow(pageSize,RecordCount,pageNow,PageIndex,"month="+month+"&year="+year+"&account="+account+"&status="+status+"&taskid="+taskid+"&company="+company+"&mobile="+mobile+"&endtime="+endtime+"&starttime="+starttime,"","","条短信状态");
        return str;
    }

    /// <summary>
    /// Returns "0" followed by the ids of all usertype-5 descendants, such as "0,12,15"; with types
    /// 4 the current user's own id is included as well.
    /// </summary>
    public string getuserids(int types)
    {
        Dictionary<int, int> udic = new Dictionary<int, int>();
        if (types == 4)
        {
            udic[u.userid] = u.userid;
        }
        udic = getchilduser(udic, u.userid);
        string ids = "0";
        foreach (KeyValuePair<int, int> kv in udic)
        {
            ids = ids + "," + kv.Key; 
        }
        return ids;
    }
    /// <summary>
    /// Walks down the parentuserid tree depth first, adding each usertype-5 child and then its
    /// children into the same dictionary. Keys make repeated ids collapse to one, and the passed
    /// dictionary is filled and returned.
    /// </summary>
    public Dictionary<int, int> getchilduser(Dictionary<int, int> udic, int userid)
    {
        BLL.UserBLL bll = new BLL.UserBLL();
        string strWhere = " usertype=5 and parentuserid=" + userid + "";
        List<Model.user> users = bll.GetModelList(strWhere);
        if (users != null && users.Count > 0)
        {
            foreach (Model.user user in users)
            {
                udic[user.userid] = user.userid;
                getchilduser(udic, user.userid);
            }
        }
        return udic;

    }
}
