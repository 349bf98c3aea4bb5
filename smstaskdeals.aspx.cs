/*
 * Renders a paged HTML table of SMS task-deal records, optionally filtered by taskid, and deletes
 * one or several of those records on request. On first load, Page_Load checks the session user and
 * reads the "action" query value. For "del" or "delschecks" it runs a delete, logs the result and
 * ends the response with an alert-and-redirect script. Otherwise getList queries the BLL for one
 * page of rows and builds the table rows as a string. It also fills RecordCount and pageStr with
 * the pager markup, and the row HTML is stored in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Collections;
using System.Text;
using Common;
using Model;

public partial class _smstaskdeals : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Session user assigned in Page_Load; both delete methods read realname and userid from it for
    /// the log entry, and they are only called after it is set.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Rows per page, passed both to GetPageList and to MyPage.PageShow so the query and the pager
    /// agree.
    /// </summary>
    private int pageSize = 50;
    private int pageIndex = 1;
    private int recordCount;
    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)//判断是否是首次加载，防止后续的表单提交也执行此项操作
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();//防止SQL注入
            u = (Model.user)Session["userinfo"];
            // A null user gets a script that alerts and redirects to Default.aspx, and the
            // response ends before any action runs.
            if (u == null)
            {
                StringBuilder strBuild = new StringBuilder();
                strBuild.Append("<script language='javascript' defer>");
                strBuild.AppendFormat("alert('{0}');", "无访问权限");
                strBuild.AppendFormat("location.href='{0}'", "Default.aspx");
                strBuild.Append("</script>");
                Response.Write(strBuild.ToString());
                Response.End();
            }
            string action = Request["action"];
            // Null is turned into "" so the Equals checks below cannot throw.
            if (string.IsNullOrEmpty(action)) { action = ""; }
            if (action.Equals("del"))
            {//---删除信息

                deleteDatas(Request["id"]);

            }
            else if (action.Equals("delschecks"))
            {//---删除多个

                delschecksDatas(Request["checkarrays"]);

            }
            // The row HTML is kept in ViewState under "datasList".
            ViewState["datasList"] = getList();
        }

    }


    //列表数据
    public string getList()
    {
        StringBuilder strWhere = new StringBuilder();
        StringBuilder sb = new StringBuilder();
        // " 1=1 " lets each optional filter be appended with a leading "and".
        strWhere.Append(" 1=1 ");
        sb.Append("");
        taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            // Single quotes are doubled, so ab'c becomes taskid = 'ab''c'.
            strWhere.Append(" and taskid = '").Append(taskid.Replace("'", "''")).Append("' ");
        }


        int total = 0;
        string strFields = "*";
        string strGroup = "order by id desc";

        BLL.TblSmsTaskDealsBLL bll = new BLL.TblSmsTaskDealsBLL();
        // Page number from the query string, with 1 passed as the fallback value.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // total is filled by reference with the full match count, which later drives the pager.
        List<Model.TblSmsTaskDeals> contact = bll.GetPageList(pageSize, PageIndex, strWhere.ToString(), strFields, ref total, strGroup);
        if (contact != null && contact.Count > 0)
        {
            foreach (Model.TblSmsTaskDeals model in contact)
            {
                sb.Append("<TR>");
                    // Each row's checkbox carries the record id as its value, next to the visible
                    // id.
                    sb.Append("<td style='padding-left:5px;'><input type='checkbox' name='checksinfo' value='").Append(model.id).Append("' />").Append(model.id).Append("</td>");
                    // Text columns taskid and descs are HTML-encoded; the numeric columns are
                    // appended as they are.
                    sb.Append("<td>").Append(HttpUtility.HtmlEncode(model.taskid)).Append("</td>");
                    sb.Append("<td>").Append(model.tasktype).Append("</td>");
                    sb.Append("<td>").Append(model.dealflags).Append("</td>");
                    sb.Append("<td>").Append(HttpUtility.HtmlEncode(model.descs)).Append("</td>");
                    sb.Append("<td>").Append(model.userid).Append("</td>");
sb.Append("<td>");
                               	// The delete link calls the client-side deletes function with the
                               	// id; the edit link opens smstaskdealsedit.aspx with the same id.
                               	sb.Append("<a href='#' onclick='deletes(").Append(model.id).Append(")'>删除</a> ");
                                    sb.Append("| <a href='smstaskdealsedit.aspx?id=").Append(model.id).Append("'>编辑</a>  ");
                                sb.Append("</td>");

                sb.Append("</TR>");
            }
        }
        else
        {
            // With no rows, a single placeholder row spanning 16 columns is emitted.
            sb.Append("<TR><td colspan='16' style='padding-left:5px;'>暂无任务处理</td></TR>");
        }
        RecordCount = total;
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);//当前页
        // Carrying taskid in the pager links keeps the filter in place when moving between pages.
        string searchParam = "taskid=" + HttpUtility.UrlEncode(taskid);//参数键值
        // Pager HTML is stored in pageStr; the label text follows the count.
        pageStr = MyPage.PageShow(pageSize, RecordCount, page, PageIndex, searchParam, "", "", "个任务处理");
        return sb.ToString();
    }




    //删除信息
    public void deleteDatas(string id)
    {
        // int.Parse throws FormatException if the id is missing or not numeric.
        int zid = int.Parse(Request["id"]);

        BLL.TblSmsTaskDealsBLL userbll = new BLL.TblSmsTaskDealsBLL();
        // A return value above zero counts as success; anything else takes the failure branch.
        int flag = userbll.Delete(zid);
        if (flag > 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除任务处理" + zid + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            // Each outcome is logged with IP, user and id, then the browser is alerted, sent back
            // to the list and the response ends.
            Response.Write("<script type='text/javascript'>alert('删除任务处理成功');location.href='smstaskdeals.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除任务处理" + zid + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除任务处理失败');location.href='smstaskdeals.aspx';</script>");
            Response.End();
        }

    }

    //删除多个信息
    public void delschecksDatas(string checkarrays)
    {
        List<string> ids = new List<string>();
        if (!string.IsNullOrEmpty(checkarrays))
        {
            // Items are trimmed and only integers are kept. For example, "3, 7,x" yields ids 3 and
            // 7.
            foreach (string item in checkarrays.Split(','))
            {
                int n;
                if (int.TryParse(item.Trim(), out n)) { ids.Add(n.ToString()); }
            }
        }
        // Those ids give "delete ... where id in (3,7)". With no valid ids, result is -1 and the
        // failure branch runs. Any result of zero or more counts as success, even if no rows
        // matched.
        int result = ids.Count > 0 ? DbHelperSQL.ExecuteSql("delete from tbl_ex_smstaskdeals where id in (" + string.Join(",", ids.ToArray()) + ")") : -1;
        if (result >= 0)
        {
            Session["userinfo"] = u;
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            // The log keeps the raw checkarrays text, not the filtered id list.
            log.content = u.realname + "删除任务处理" + checkarrays + "信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除任务处理成功');location.href='smstaskdeals.aspx';</script>");
            Response.End();
        }
        else
        {

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "删除任务处理" + checkarrays + "信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('删除任务处理失败');location.href='smstaskdeals.aspx';</script>");
            Response.End();
        }

    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int PageIndex
    {
        // Set by getList from the "page" query value.
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    /// <summary>
    /// 分页
    /// </summary>
    public string pageStr
    {
        // Pager markup produced by MyPage.PageShow in getList.
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
    /// <summary>
    /// Backing fields for the record-shaped properties below; getList assigns taskid.
    /// </summary>
    private int _id;
    private string _taskid;
    private int _tasktype;
    private int _dealflags;
    private string _descs;
    private int _userid;
    private DateTime _createtime;

    /// <summary>
    /// 任务ID
    /// </summary>
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    /// <summary>
    /// 任务ID
    /// </summary>
    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }
    /// <summary>
    /// 任务类型
    /// </summary>
    public int tasktype
    {
        get { return _tasktype; }
        set { _tasktype = value; }
    }
    /// <summary>
    /// 处理标记
    /// </summary>
    public int dealflags
    {
        get { return _dealflags; }
        set { _dealflags = value; }
    }
    /// <summary>
    /// 处理描述
    /// </summary>
    public string descs
    {
        get { return _descs; }
        set { _descs = value; }
    }
    /// <summary>
    /// 处理人
    /// </summary>
    public int userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    /// <summary>
    /// 处理时间
    /// </summary>
    public DateTime createtime
    {
        get { return _createtime; }
        set { _createtime = value; }
    }
}
