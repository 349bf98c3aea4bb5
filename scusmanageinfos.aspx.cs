/*
 * Serves a list page for rows of tbl_ex_scusmanageinfos. On the first, non-postback request it
 * checks the session user and runs a single or multi-row delete when the action parameter asks for
 * one. Otherwise it renders one page of rows. Both delete methods log the outcome, write an
 * alert-and-redirect script and end the response, so getList runs only when no delete happened.
 * getList builds the filter from the usname parameter, fetches a page through the BLL, returns row
 * HTML that Page_Load stores in ViewState, and sets pageStr for the pager.
 */
using System;
using System.Text;
using System.Collections;
using Model;using Common;using BLL;

public partial class _scusmanageinfos : Base
{
    /// <summary>
    /// Session user loaded in Page_Load; the delete methods read realname and userid from it for
    /// the log entry.
    /// </summary>
    public user u;
    /// <summary>
    /// Rows per page, passed both to the BLL page query and to the pager markup.
    /// </summary>
    private int pageSize = 50;
	private int pageIndex = 1;
    private int recordCount = 0;IDictionary map = new System.Collections.Generic.Dictionary<string, string>();
    private string _pageStr = "";
	
    private int _id;
    private string _usnos;
    private string _usname;
    private string _descs;
    private int _userid;
    private DateTime _createtime;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Loading, deleting and listing all happen on the first request only; postbacks skip them.
        if (!IsPostBack)
        {
            // With no session entry the request moves to the session page; Server.Transfer stops
            // this page from running further.
            Object value = Session["userinfo"];
            if (value == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();

            u = (Model.user)Session["userinfo"];

          
            // A null user gets an alert script that sends the browser to the default page, and the
            // response ends.
            if (null == u)
            {
                System.Text.StringBuilder backstr = new System.Text.StringBuilder();
                backstr.Append("<script language='javascript' defer>");
                backstr.AppendFormat("alert('{0}');", "无访问权限");
                backstr.AppendFormat("location.href='{0}'", "../Default.aspx");
                backstr.Append("</script>");
                Response.Write(backstr.ToString());
                Response.End();
            }
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
                action = "";
            // Deleting is for the same accounts (issub 1) as the edit page.
            if ((action.Equals("del") || action.Equals("delschecks")) && u.issub != 1)
            {
                System.Text.StringBuilder backstr = new System.Text.StringBuilder();
                backstr.Append("<script language='javascript' defer>");
                backstr.AppendFormat("alert('{0}');", "无访问权限");
                backstr.AppendFormat("location.href='{0}'", "../Default.aspx");
                backstr.Append("</script>");
                Response.Write(backstr.ToString());
                Response.End();
            }

            // Either delete branch ends the response, so the listing below runs only when action
            // is empty or unrecognised.
            if (action.Equals("del"))
                deleteDatas(Request["id"]);
            else if (action.Equals("delschecks"))
                delschecksDatas(Request["checkarrays"]);
            ViewState["datasList"] = getList(); 
        }
    }
    //得到列表
    public string getList()
    {
        StringBuilder _where = new StringBuilder();
        StringBuilder tb = new StringBuilder();
        // Starting with 1=1 lets each optional filter be appended with a leading "and".
        _where.Append(" 1=1 ");
        tb.Append("");

        usname = Request["usname"];
        if (!string.IsNullOrEmpty(usname))
        {
            // Single quotes are doubled so the typed name stays inside the SQL literal; O'Neil
            // becomes like '%O''Neil%'.
            _where.Append(" and usname like '%").Append(usname.Replace("'", "''")).Append("%' ");
        }
        int totalCount;
        string strField = "*";
        string strOrder = "order by id desc";
        BLL.TblExScusmanageinfosBLL bll = new BLL.TblExScusmanageinfosBLL();

        // The page number comes from the request, with 1 given as the fallback value.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);

        System.Collections.Generic.List<Model.TblExScusmanageinfos> li = bll.GetPageList(pageSize, PageIndex, _where.ToString(), strField, out totalCount, strOrder);
        
        if (null != li && li.Count > 0)
        {
            foreach (Model.TblExScusmanageinfos mode in li)
            {
                tb.Append("<TR>");
                // The checksinfo boxes carry each row's id for multi-row deletes, and the text
                // columns are HTML-encoded before output.
                tb.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='").Append(mode.id).Append("' />").Append(System.Web.HttpUtility.HtmlEncode(mode.usnos)).Append("</td>");
                tb.Append("<td>").Append(System.Web.HttpUtility.HtmlEncode(mode.usname)).Append("</td>");

                tb.Append("<td>");
                tb.Append("<a href='#' onclick='deletes(").Append(mode.id).Append(")'>删除</a> ");
                tb.Append("| <a href='scusmanageinfosedit.aspx?id=").Append(mode.id).Append("'>编辑</a>  ");
                tb.Append("</td>");
                tb.Append("</TR>");
            }
        }
        else
        {
            // With no rows, a single spanning row shows the empty-list message instead.
            tb.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无员工信息</td></TR>");
        }
        // totalCount is filled by GetPageList and feeds the pager's record count.
        RecordCount = totalCount;
        {
            int k = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
            {
                // The name filter goes into the pager parameters, so page links keep the current
                // search.
                string parm = "usname=" + usname;
                pageStr = Common.MyPage.PageShow(pageSize, RecordCount, k, PageIndex, parm, "", "", "个员工信息");
                return tb.ToString();
            }
        }
    }

    #region "删除数据"
    public void deleteDatas(string id)
    {
        TblExScusmanageinfos model = new TblExScusmanageinfos();
        // The id is parsed from Request["id"], the same value Page_Load passes in; int.Parse
        // throws when it is missing or not a number.
        int Id = int.Parse(Request["id"]);
        TblExScusmanageinfosBLL bll = new TblExScusmanageinfosBLL();
        int rows = bll.Delete(Id);
        // Only a positive affected-row count is logged and reported as success.
        if (rows > 0)
        {
            Session["userinfo"] = this.u;
            Log mode = new Log();
            mode.ip = Utils.GetIp();
            mode.content = u.realname + "删除员工信息" + Id + "信息成功";
            mode.userid = u.userid;
            new LogBLL().Add(mode);
            // The script returns the browser to the list page, and Response.End stops this request
            // before any listing is built.
            Response.Write("<script type='text/javascript'>alert('删除员工信息成功');location.href='scusmanageinfos.aspx';</script>");
            Response.End();

        }
        else
        {
            Log mode = new Log();
            mode.ip = Utils.GetIp();
            mode.content = u.realname + "删除员工信息" + Id + "信息失败";
            mode.userid = u.userid;
            new LogBLL().Add(mode);
            Response.Write("<script type='text/javascript'>alert('删除员工信息失败');location.href='scusmanageinfos.aspx';</script>");
            Response.End();

        }
    }

    #endregion

    #region "删除所选中数据"
    public void delschecksDatas(string checkarrays)
    {
        System.Collections.Generic.List<string> ids = new System.Collections.Generic.List<string>();
        // Parts that don't parse as integers are dropped; "3, 7,x" yields ids 3 and 7, giving
        // "where id in (3,7)".
        foreach (string part in (checkarrays ?? "").Split(','))
        {
            int value;
            if (int.TryParse(part.Trim(), out value))
                ids.Add(value.ToString());
        }
        // Each id was rebuilt from a parsed int, so only digits and an optional minus sign reach
        // the SQL text.
        int rows = DbHelperSQL.ExecuteSql("delete from tbl_ex_scusmanageinfos where id in (" + string.Join(",", ids) + ")");
        // Zero affected rows still counts as success; only a negative result takes the failure
        // branch.
        if (rows >= 0)
        {
            Session["userinfo"] = this.u;
            Log mode = new Log();
            mode.ip = Utils.GetIp();
            // The log keeps the raw checkarrays text, not the filtered id list.
            mode.content = u.realname + "删除员工信息" + checkarrays + "信息成功";
            mode.userid = u.userid;
            new LogBLL().Add(mode);
            Response.Write("<script type='text/javascript'>alert('删除员工信息成功');location.href='scusmanageinfos.aspx';</script>");
            Response.End();

        }
        else
        {
            Log mode = new Log();
            mode.ip = Utils.GetIp();
            mode.content = u.realname + "删除员工信息" + checkarrays + "信息失败";
            mode.userid = u.userid;
            new LogBLL().Add(mode);
            Response.Write("<script type='text/javascript'>alert('删除员工信息失败');location.href='scusmanageinfos.aspx';</script>");
            Response.End();

        }
    }

    #endregion

    #region "属性"
    public int PageIndex
    {
        set { pageIndex = value; }
        get { return pageIndex; }
    }
    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }
    /// <summary>
    /// Pager markup that getList fills in after the page query.
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
	public System.Collections.IDictionary ParmMap{
		set{map = value;}
		get{return map;}	
	}
	
    public int id
    {
		set{ _id = value;}
		get{return _id;}
	}
    public string usnos
    {
		set{ _usnos = value;}
		get{return _usnos;}
	}
    /// <summary>
    /// Set by getList from the request and reused in the pager parameter string.
    /// </summary>
    public string usname
    {
		set{ _usname = value;}
		get{return _usname;}
	}
    public string descs
    {
		set{ _descs = value;}
		get{return _descs;}
	}
    public int userid
    {
		set{ _userid = value;}
		get{return _userid;}
	}
    public DateTime createtime
    {
		set{ _createtime = value;}
		get{return _createtime;}
	}

    #endregion
}
