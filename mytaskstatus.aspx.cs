/*
 * Code-behind for a page that lists the delivery status of messages for one task. On first load,
 * Page_Load checks the session user and reads taskid, then calls getList. getList builds a SQL
 * filter from the query string, fetches one page of rows from tbl_sms_log through StatusBLL, and
 * renders them as HTML table rows kept in ViewState["taskList"]. It also sets pageStr to the pager
 * markup. getList relies on u and taskid being set first, and getUser builds a user drop-down from
 * the same session user.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Common;
using BLL;
using Model;

public partial class _mytaskstatus : Common.Base
{
	public user u;
	/// <summary>
	/// Rows per page, passed to both GetPageList and PageShow.
	/// </summary>
	int pageSize = 10; //每页显示的行数
	int pageIndex = 1;
	/// <summary>
	/// Filled by GetPageList through its ref parameter with the total row count.
	/// </summary>
	int recordCount = 0;
	private string _status = "";
	public string status
	{
		get { return _status; }
		set { _status = value; }
	}
	private string _table = "";
	public string table
	{
		get { return _table; }
		set { _table = value; }
	}
    private string _mobile = "";
	public string mobile
	{
		get { return _mobile; }
		set { _mobile = value; }
	}
	private string _taskid = "";
	public string taskid
	{
		get { return _taskid; }
		set { _taskid = value; }
	}
	private string _endtime = "";
	public string endtime
	{
		get { return _endtime; }
		set { _endtime = value; }
	}
	private string _starttime = "";
	public string starttime
	{
		get { return _starttime; }
		set { _starttime = value; }
	}
	private string _pageStr = "";
	public string pageStr
	{
		get { return _pageStr; }
		set { _pageStr = value; }
	}
	private string _userid = "";
	public string userid
	{
		get { return _userid; }
		set { _userid = value; }
	}
	public int PageIndex
	{
		get
		{
			return pageIndex;
		}
		set
		{
			pageIndex = value;
		}
	}
	public int RecordCount
	{
		get
		{
			return this.recordCount;
		}
		set
		{
			recordCount = value;
		}
	}
	private string _month = "";
	public string month
	{
		get { return _month; }
		set { _month = value; }
	}
	protected void Page_Load(object sender, EventArgs e)
	{
		// The list is built only on the first request, so a postback keeps whatever string
		// ViewState already holds.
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
			taskid = Request["taskid"];
            // Must run after u and taskid are assigned, because getList reads both.
            ViewState["taskList"] = getList();

		}
	}
    //获取任务列表
    public string getList()
    {
		// Int32.Parse throws if taskid is missing or not numeric.
		parenttask task =new TaskBLL().GetParentLogModel(Int32.Parse(taskid));//查询主任务
		List<user> userList = new  UserBLL().GetModelList(" 1=1 ");//查询下属
	 
        string str = "";
		// The filter starts limited to the logged-in user's rows, and each later condition is
		// appended as " and ...".
		string strWhere = " 1=1 and UserID=" + u.userid + " ";
		status = Request["status"];
		// Status 2 also matches 20 and status 0 also matches 1, which are the pairs given the same
		// label below; any other value adds no status condition.
		if (!string.IsNullOrEmpty(status) && status == "2")
		{
			strWhere += " and status in(2,20)";
		}
		else if (!string.IsNullOrEmpty(status) && status == "10")
		{
			strWhere += " and status=10";
		}
        else if (!string.IsNullOrEmpty(status) && status == "0")
        {
            strWhere += " and status in(0,1)";
        }
        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            // Doubling single quotes keeps the mobile text inside the SQL string literal.
            strWhere += " and mobile like '%" + mobile.Replace("'", "''") + "%'";
        }
        if (!string.IsNullOrEmpty(taskid))
        {
            strWhere += " and taskid='" + taskid + "'";
        }
        // When showdedcutes is 1, rows with interfaceid 0 are excluded.
        if (u.showdedcutes == 1) {
          strWhere += " and interfaceid!=0 ";
        }
		if (!string.IsNullOrEmpty(task.startTime))
		{
			DateTime time=DateTime.Parse(task.startTime);
            int yearDay = time.DayOfYear;
            // Integer division gives the week number, so day 15 gives week 2 and days 1 to 6 give
            // week 0.
            int week = yearDay / 7; //计算当前周的处于第几周
            
            //周
            strWhere += Common.MyPage.weekIndexStr(week, week+1);
		}
		
        string strOrder = "order by id desc";
		string tableString =" * ";
        //调用分页存储过程
        StatusBLL statusBLL = new StatusBLL();
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        // A start time in year-month-day form splits into three parts, and starttime takes the
        // third. month gets the second part zero-padded, so "5" becomes "05" while "12" stays;
        // int.Parse throws on a non-numeric month.
        string[] strArray = (task.startTime ?? "").Split("-".ToCharArray());
        if (strArray != null && strArray.Length == 3)
        {
            starttime = strArray[2];
        }
        string tablename = "";
        for (int i = 0; i < strArray.Length; i++)
        {
            string string1 = strArray[i];
            if (i == 0)
            {
                tablename = string1;
            }
            else if (i == 1)
            {
                if (int.Parse(string1) >= 10)
                {
                    month = string1;
                    tablename += string1;
                }
                else
                {
                    month = "0"+string1;
                    tablename += "0" + string1;
                }
            }
        }
        tablename = "tbl_sms_log";
        // Fetches page PageIndex of 10 rows, selecting all columns ordered by id descending.
        List<_status> list = statusBLL.GetPageList(pageSize,PageIndex, strWhere, tableString, ref this.recordCount, strOrder, tablename);
		if (list != null && list.Count > 0)
		{
            // Interfaces are loaded once per page rather than once per row.
            List<Model.Interface> InterfaceModelList = new InterfaceBLL().GetModelList("");//查询接口
			foreach (var item in list)
			{
				string string_status = "";
				// Statuses 0, 1 and any unlisted value read as submitted, 2 and 20 as failed, and
				// 10 as sent.
				if (item.status == 0)
				{
					string_status = "提交成功";
				}
				else if (item.status == 1)
				{
					string_status = "提交成功";
				}
				else if (item.status == 2)
				{
					string_status = "发送失败";
				}
				else if (item.status == 10)
				{
					string_status = "发送成功";
				}
				else if (item.status == 20)
				{
					string_status = "发送失败";
				}
				else { string_status = "提交成功"; }
				// With dedcutescont 1, a row with interfaceid 0 shows as submitted whatever its
				// stored status.
				if (u.dedcutescont == 1 && item.interfaceid==0)
				{
					string_status = "提交成功";
				}
				string name = "";
				string account = "";
                // The first matching user wins, and name and account stay empty when none matches.
                foreach (var u1 in userList)
                {
                    if (u1.userid == item.userid)
                    {
                        name = u1.realname;
                        account = u1.account;
                        break;
                    }
                }
                string interfaceName = "";
                foreach (var inter in InterfaceModelList)
                {
                    if (inter.interfaceID == item.interfaceid)
                    {
                        interfaceName = inter.interfaceName;
                        break;
                    }
                }

				string time = item.receivetime.ToString();
				// A receive time whose text begins with "000" is shown as a blank cell.
				if (time.IndexOf("000") == 0)
				{
					time = "";
				}
				str += "<TR><td style='padding-left:5px;'>" + item.taskid + "</td>";
				// Each optional column depends on a user flag. The account column shows when
				// isshouwaccount is 0 and the receive time when showupTime is "0"; the other
				// optional columns show when their flag is 1.
				if (u.isshouwaccount==0)
				{
					str += "<td>" + account + "</td>";
				}
				if (u.SeeRealname == 1)
				{
					str += "<td>" + name + "</td>";
				}
				str += "<td>" + item.mobile + "</td>";
                if (u.isshowinterface == 1)
                {
                    str += "<td>" + interfaceName + "</td>";
                }
                str += "<td>" + string_status + "</td><td>" + item.addtime + "</td>";
				if (u.SeeSubmitRe == 1)
				{
					str += "<td>" + item.SubmitErrorCode + "</td>";
				}
				if (!string.IsNullOrEmpty(u.showupTime) && u.showupTime.Equals("0"))
				{
					str += "<td>" + time + "</td>";
				}
				if (u.SeeSendRe == 1)
				{
					str += "<td>" + item.ReportErrorCode + "</td>";
				}
				// Content is HTML-encoded, and clicking the cell passes the div with id "taskid"
				// plus mid to copyText.
				str += "<td width='250' onclick='copyText(document.getElementById(\"taskid" + item.mid + "\"))' ><div id='taskid"+item.mid+"'>" + System.Web.HttpUtility.HtmlEncode(item.content) + "</div></td></TR>";
			}
		}
		else 
		{
			// With no rows, a single placeholder row spans 11 columns.
			str += "<TR><td colspan='11' style='padding-left:5px;'>暂无状态</td></TR>";
		}
        RecordCount = recordCount;
		int _page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The pager query string carries mobile, taskid and status so that page links keep the
        // same filters.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, _page, PageIndex, "mobile=" + mobile +"&taskid=" + taskid + "&status=" + status, "", "", "条短信状态");
        return str;
    }

    private string getUser()
    {
        // The userid from the request marks which option is selected, and an absent value selects
        // none.
        string _userid = Request["userid"];
        if (string.IsNullOrEmpty(_userid))
        {
            _userid = "";
        }
        // Matches the current user and users whose parentuserid is the current user.
        string strWhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        UserBLL _userBll = new UserBLL();
        string userStr = "<option value=''>全部</option>";
        DataSet ds = _userBll.GetList(strWhere);
        // With no result set, only a placeholder option is returned.
        if (ds==null || ds.Tables.Count==0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // The ids are compared as strings; realname is HTML-encoded, while the userid value is
            // written as it is.
            if (_userid.Equals(row["userid"].ToString()))
            {
                userStr += "<option value=\"" + row["userid"] + "\" selected='selected'>" + System.Web.HttpUtility.HtmlEncode(row["realname"].ToString()) + "</option>";
            }
            else
            {
                userStr += "<option value=\"" + row["userid"] + "\">" + System.Web.HttpUtility.HtmlEncode(row["realname"].ToString()) + "</option>";
            }
        }
        return userStr;
    }
}
