/*
 * Lists teacher records for a signed-in user, ten columns wide in the query but rendered as rows
 * of checkbox, phone-number column, name and delete/edit links, fifty per page, with an optional
 * name filter taken from the query string. On the first GET, Page_Load checks the session user,
 * runs a single or multi-row delete when the action parameter asks for one, and then calls getList
 * to build the table rows and the pager HTML. The delete methods end the response themselves with
 * an alert script that reloads this page, so getList is never reached after a delete. Each delete
 * attempt, successful or not, is written to the log with the user's name and id.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using System.Text;
using Model;
using BLL;

/// <summary>
/// Page class that also keeps its own copies of a teacher record's fields as properties, although
/// the listing code fills only tename.
/// </summary>
public class _scteacherinfos : Base, IRequiresSessionState
{
    /// <summary>
    /// Set in Page_Load from the session; deleteDatas and delschecksDatas read it for the log
    /// entry, so they must run after that assignment.
    /// </summary>
    public user u;
    /// <summary>
    /// Fixed page size passed both to the paged query and to the pager builder, so both agree on
    /// how rows split into pages.
    /// </summary>
    private int pageSize = 50;

    private int pageIndex = 1;
    private int recordCount;

    private int _id;
    private string _tename;
    private string _tenos;
    private string _tesubjects;
    private string _stschools;
    private string _descs;
    private int _userid;
    private DateTime _createtime;

    private System.Collections.IDictionary map = new System.Collections.Generic.Dictionary<string, string>();
    private string _pageStr = "";

    protected new DefaultProfile Profile
    {
        get { return ((DefaultProfile)(Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the initial request; a postback neither deletes nor rebuilds the
        // list.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // Server.Transfer ends the current request by itself, so the rest of Page_Load does
            // not run for a missing session.
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();
            // The session value is read again after DataSecurity.ProcessRequest, and a null here
            // writes an alert plus redirect script and stops the response.
            u = (Model.user)Session["userinfo"];
            if (u == null)
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "../Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }
            // A missing action becomes an empty string so the Equals checks below cannot hit a
            // null.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Deleting is for the same accounts (issub 1) as the add and edit pages.
            if ((action.Equals("del") || action.Equals("delschecks")) && u.issub != 1)
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script language='javascript' defer>");
                strb.AppendFormat("alert('{0}');", "无访问权限");
                strb.AppendFormat("location.href='{0}'", "../Default.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
            }

            if (action.Equals("del"))
            {
                deleteDatas(Request["id"]);
            }
            else if (action.Equals("delschecks"))
            {
                delschecksDatas(Request["checkarrays"]);
            }

            // Stores the generated row HTML for the markup to read; pageStr is set as a side
            // effect of the same call.
            ViewState["datasList"] = getList();
        }
    }
    //得到数据 根据条件
    public string getList()
    {
        //获取传过来的查询参数

        var strb = new StringBuilder();
        var sbre = new StringBuilder();
        // The where clause starts as " 1=1 " so that every optional filter can be appended with a
        // leading " and ".
        strb.Append(" 1=1 ");
        sbre.Append("");
        tename = Request["tename"];
        if (!string.IsNullOrEmpty(tename))
        {
            // Single quotes are doubled before the value goes into the SQL text, e.g. O'Neil
            // becomes tename like '%O''Neil%'.
            strb.Append(" and tename like '%").Append(tename.Replace("'", "''")).Append("%' ");
        }
        //查询列表
        int count = 0;
        string strColumns = "*";
        string strOrder = "order by id desc";
        //分页查询列表
        TblExScteacherinfosBLL u = new TblExScteacherinfosBLL();
        //分页开始判断获取页数。
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // The total row count comes back through count and drives the pager below.
        List<TblExScteacherinfos> ms = u.GetPageList(pageSize, PageIndex, strb.ToString(), strColumns, out count, strOrder);
        if (ms != null && ms.Count > 0)
        {
            foreach (TblExScteacherinfos m in ms)
            {
                sbre.Append("<TR>");
                sbre.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='")
                    .Append(m.id).Append("' />").Append(HttpUtility.HtmlEncode(m.tenos)).Append("</td>");
                sbre.Append("<td>").Append(HttpUtility.HtmlEncode(m.tename)).Append("</td>");
                sbre.Append("<td>");
                sbre.Append("<a href='#' onclick='deletes(").Append(m.id).Append(")'>删除</a> ");
                sbre.Append("| <a href='scteacherinfosedit.aspx?id=").Append(m.id).Append("'>编辑</a>  ");
                sbre.Append("</td>");
                sbre.Append("</TR>");
            }
        }
        else
        {
            // Shown when the query returns null or no rows, including a page number past the last
            // page.
            sbre.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无教师信息</td></TR>");
        }
        RecordCount = count;
        int p = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The name filter is carried into the pager links so that moving between pages keeps the
        // same search.
        string param = "tename=" + HttpUtility.UrlEncode(tename ?? "");
        pageStr = MyPage.PageShow(pageSize, RecordCount, p, PageIndex, param, "", "", "个教师信息");
        return sbre.ToString();
    }

    public void deleteDatas(string id)
    {
        // The value is parsed with int.Parse, so a missing or non-numeric id throws instead of
        // reaching the failure branch.
        int mid = int.Parse(Request["id"]);
        var mbll = new TblExScteacherinfosBLL();
        // Any result above zero counts as success; zero or less goes to the failure message and
        // log entry.
        int result = mbll.Delete(mid);
        if (result > 0)
        {
            Session["userinfo"] = u;
            var l = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "删除教师信息" + mid + "信息成功",
                userid = u.userid
            };
            var lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('删除教师信息成功');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            var l = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "删除教师信息" + mid + "信息失败",
                userid = u.userid
            };
            var lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('删除教师信息失败');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
    }
    public void delschecksDatas(string checkarrays)
    {
        var ids = new StringBuilder();
        if (!string.IsNullOrEmpty(checkarrays))
        {
            // Only parts that parse as integers are kept, so "3, x,7" becomes the id list "3,7"
            // and the SQL text holds digits and commas only.
            foreach (string part in checkarrays.Split(','))
            {
                int checkId;
                if (int.TryParse(part.Trim(), out checkId))
                {
                    if (ids.Length > 0)
                    {
                        ids.Append(",");
                    }
                    ids.Append(checkId);
                }
            }
        }
        // With no valid id at all, the statement is skipped and -1 forces the failure branch.
        int result = ids.Length > 0
            ? DbHelperSQL.ExecuteSql("delete from tbl_ex_scteacherinfos where id in (" + ids.ToString() + ")")
            : -1;
        // Zero rows affected still counts as success here, since only the skipped case yields a
        // negative result.
        if (result >= 0)
        {
            Session["userinfo"] = u;
            var l = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "删除教师信息" + checkarrays + "信息成功",
                userid = u.userid
            };
            var lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('删除教师信息成功');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            var l = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "删除教师信息" + checkarrays + "信息失败",
                userid = u.userid
            };
            var lbll = new LogBLL();
            lbll.Add(l);
            Response.Write("<script type='text/javascript'>alert('删除教师信息失败');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// 属性
    /// </summary>
    public int PageIndex
    {
        // Set by getList from the page parameter and passed to the paged query as the requested
        // page.
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public System.Collections.IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }

    public int id
    {
        set { _id = value; }
        get { return _id; }
    }
    /// <summary>
    /// 姓名
    ///</summary>
    public string tename
    {
        // getList fills this from the tename query parameter, and it may be null when no filter is
        // given.
        set { _tename = value; }
        get { return _tename; }
    }
    /// <summary>
    /// 手机号
    ///</summary>
    public string tenos
    {
        set { _tenos = value; }
        get { return _tenos; }
    }
    public string tesubjects
    {
        set { _tesubjects = value; }
        get { return _tesubjects; }
    }
    public string stschools
    {
        set { _stschools = value; }
        get { return _stschools; }
    }
    /// <summary>
    /// 描述
    ///</summary>
    public string descs
    {
        set { _descs = value; }
        get { return _descs; }
    }
    /// <summary>
    /// 操作员id
    ///</summary>
    public int userid
    {
        set { _userid = value; }
        get { return _userid; }
    }
    /// <summary>
    /// 操作时间
    ///</summary>
    public DateTime createtime
    {
        set { _createtime = value; }
        get { return _createtime; }
    }
}
