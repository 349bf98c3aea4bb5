/*
 * Lists the manual repush records of an SMS log as HTML table rows and lets a user delete selected
 * records. On a first request only, Page_Load sends users without a session to session.aspx and
 * refuses users lacking right 60115. It then stores the current user in u and runs deleteSms when
 * action is "del". Last it calls getList, which puts the rows into ViewState["smsList"] and the
 * pager markup into pageStr. The delete has to come before getList so that the rendered page omits
 * the rows just removed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BLL;
using Common;
using Model;

public partial class _smslogrepushs : Common.Base
{
    /// <summary>
    /// Set from Session in Page_Load; deleteSms reads u.userid, so it depends on that assignment
    /// running first.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
	{
		// All work happens on the first request; a postback reuses whatever getList left in
		// ViewState.
		if(!IsPostBack)
		{
			object a = Session["userinfo"];
            if (a == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 60115 the response is a script that shows an alert and redirects to
            // Default.aspx, and the page stops there.
            if (!this.checkright(60115))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

			DataSecurity.ProcessRequest();
			u = (user)Session["userinfo"];
			string action = Request["action"];
            // A missing action becomes empty, so the Equals call below cannot be made on null.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("del"))
            {
                deleteSms(Request["ids"]);
            }
            // The markup reads the rendered rows from ViewState under this key.
            ViewState["smsList"] = getList();
		}
	}

	private int recordCount;
    private int pageSize = Common.CommonsParamatersHelper.SMS_WEB_PAGES_PAGES80S;
	private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
	public int RecordCount
	{
		get { return recordCount; }
		set { recordCount = value; }
	}
	private string _pageStr = "";
	public string pageStr
	{
		get { return _pageStr; }
		set { _pageStr = value; }
	}

	/// <summary>
	/// 获取手动重推记录列表
	/// </summary>
	/// <returns></returns>
	public string getList()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("");
        string where = " 1=1 ";
		int records = 0;
		string strFields = "*";
		string strOrder = "order by id desc";
        BLL.TblSmsLogRepushBLL bll = new BLL.TblSmsLogRepushBLL();
        
		// The page number comes from the "page" query value, with 1 passed as the fallback.
		PageIndex = DataConverter.StrToInt(Request["page"], 1);
		// The filter " 1=1 " selects every row and the order puts the newest id first; records
		// receives the total row count used for paging.
		List<Model.TblSmsLogRepush> list = bll.GetPageList(pageSize,PageIndex, where, strFields, out records, strOrder);
		if (list != null && list.Count > 0)
		{
            // The user and interface tables are each read in full, once per page render, and only
            // when the page has rows.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList(" 1=1 ");
            List<Model.Interface> ilist = new BLL.InterfaceBLL().GetModelList(" 1=1 ");
            Dictionary<int,string> user_dic=getUserDic(ulist);
            Dictionary<int, string> user_comp = getUserComp(ulist);
            Dictionary<int, string> i_comp = getInterfaceComp(ilist);//接口
             
			foreach (TblSmsLogRepush model in list)
			{
                sb.Append("<TR>");
				// Each row's checkbox value is the record id, and the first cell shows the
				// interface id.
				sb.Append("<td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + model.id + "' />"+model.InterfaceID+"</td>");
				sb.Append("<td>" + model.UserID + "</td>");
                sb.Append("<td>" + model.TaskID + "</td>");
                // Only the two string time fields are HTML-encoded; the other cells are numbers or
                // a DateTime.
                sb.Append("<td>" + Server.HtmlEncode(model.AddTimeSt) + "</td>");
                sb.Append("<td>" + Server.HtmlEncode(model.AddTimeEt) + "</td>");
                sb.Append("<td>" + model.CreateUserID + "</td>");
                sb.Append("<td>" + model.CreateTime + "</td>");
                sb.Append("<td>" + model.Isdeals + "</td>");
				
				sb.Append("</TR>");
			}
		}
		else
		{
			// The colspan of 10 lets the empty-state message span the table.
			sb.Append("<TR><td colspan='10' style='padding-left:5px;'>暂无号段强制分流通道</td></TR>");
		}
		RecordCount = records;
		// This reads "page" a second time; for "?page=3" both currentPageIndex and PageIndex are 3
		// when handed to the pager.
		int currentPageIndex = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
		pageStr = Common.MyPage.PageShow(pageSize,RecordCount, currentPageIndex, PageIndex, "", "", "", "个信息");
		return sb.ToString();
	}

    /// <summary>
    /// 删除操作
    /// </summary>
    /// <param name="id"></param>
    public void deleteSms(string id)
    {
        // The log entry is written first, with the raw ids text, even when no id later parses.
        Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "删除号段强制分流" + id;
        log.userid = u.userid;
        new LogBLL().Add(log);
        List<string> safeIds = new List<string>();
        if (!string.IsNullOrEmpty(id))
        {
            // For "5,abc, 9" the loop keeps "5" and "9" and drops "abc".
            foreach (string part in id.Split(','))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                {
                    safeIds.Add(value.ToString());
                }
            }
        }
        if (safeIds.Count > 0)
        {
            // Only ids that parsed as integers reach this statement, so the joined list holds
            // digits, minus signs and commas only. For "3, x,7" it runs "id in(3,7)".
            Common.DbHelperSQL.ExecuteSql("delete from tbl_sms_log_repush where id in(" + string.Join(",", safeIds) + ")");
        }

        // The notification is added after every call, even when nothing was deleted.
        NotifyBLL _notifyBLL = new NotifyBLL();
        _notifyBLL.Add(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);
    }

	public string account
	{
		get { return _account; }
		set { _account = value; }
	}
    public string Company
    {
        get;
        set;
    }
    private string _account = "";

    private Dictionary<int, string> getUserDic(List<user> ulist)
    {
        // A null or empty list yields an empty dictionary; a repeated userid keeps the last
        // account seen.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.account;
            }
        }
        return dic;
    }
    private Dictionary<int, string> getUserComp(List<user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user u in ulist)
            {
                dic[u.userid] = u.company;
            }
        }
        return dic;
    }

    /// <summary>
    /// 根据接口编号获取接口名称
    /// </summary>
    /// <param name="idic">接口集合</param>
    /// <returns></returns>
    private Dictionary<int, string> getInterfaceComp(List<Model.Interface> idic)
    {
        // Assigning through the indexer lets a duplicate interfaceID overwrite the earlier name
        // instead of throwing.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (idic != null && idic.Count > 0)
        {
            foreach (Model.Interface i in idic)
            {
                dic[i.interfaceID] = i.interfaceName;
            }
        }
        return dic;
    }
    
	/// <summary>
	/// Backing fields for the record properties below, which mirror the columns shown in each row
	/// of getList.
	/// </summary>
	int _id;
	int _InterfaceID;
	int _UserID;
	int _TaskID;
	string _AddTimeSt;
	string _AddTimeEt;
	int _CreateUserID;
	DateTime _CreateTime;
	int _Isdeals;
	public int id
	{
		get{ return _id;}
		set{ _id=value;}
	}
	public int InterfaceID
	{
		get{ return _InterfaceID;}
		set{ _InterfaceID=value;}
	}
	public int UserID
	{
		get{ return _UserID;}
		set{ _UserID=value;}
	}
	public int TaskID
	{
		get{ return _TaskID;}
		set{ _TaskID=value;}
	}
	public string AddTimeSt
	{
		get{ return _AddTimeSt;}
		set{ _AddTimeSt=value;}
	}
	public string AddTimeEt
	{
		get{ return _AddTimeEt;}
		set{ _AddTimeEt=value;}
	}
	public int CreateUserID
	{
		get{ return _CreateUserID;}
		set{ _CreateUserID=value;}
	}
	public DateTime CreateTime
	{
		get{ return _CreateTime;}
		set{ _CreateTime=value;}
	}
	public int Isdeals
	{
		get{ return _Isdeals;}
		set{ _Isdeals=value;}
	}
}
