/*
 * Renders a page of sub-tasks for one parent task. On the first, non-postback request it sends
 * users without a session user to session.aspx, then stores two HTML fragments in ViewState: table
 * rows built by getList and option tags built by getinterfaceList. Both methods read the same
 * parenttaskid request value, so the task rows and the interface choices are filtered by the same
 * parent. getList also sets PageIndex, RecordCount and pageStr, so pageStr holds pager markup only
 * after getList has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Common;
using Model;
using System.Web.UI.WebControls.Expressions;
using System.Text;
using System.Data.Common;
public class _subtask : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rows per page, passed both to the paged query and to the pager.
    /// </summary>
    private int pageSize = 30;
    public user u;
 
    private int pageIndex = 1;
    private int recordCount;
    private string _pageStr = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            // Without a session user the request is handed to session.aspx before u is read from
            // the session.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];
          
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            this.ViewState["taskList"] = getList();
            this.ViewState["interfaceList"] = getinterfaceList();
        }
    }
    /// <summary>
    /// 页面显示代码
    /// </summary>
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }
    /// <summary>
    /// 页面索引
    /// </summary>
    /// <returns></returns>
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
    /// <summary>
    /// 记录数
    /// </summary>
    /// <returns></returns>
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;

        }
    }
    public string getList()
    {
        string str = "";
        string where = " 1=1 ";
        string resultTD = "";
        // Receives the total record count from the paged query and later becomes RecordCount for
        // the pager.
        int p = 0;

        string parenttaskid = Request["parenttaskid"];
        if (!string.IsNullOrEmpty(parenttaskid))
        {
            // Only the parsed numeric form is put into the SQL text. For example "42" gives " 1=1
            // and parenttaskid=42", while a non-numeric value gives "parenttaskid=NULL", which
            // standard SQL comparison matches against no row.
            long parentId;
            where += " and parenttaskid=" + (long.TryParse(parenttaskid, out parentId) ? parentId.ToString() : "NULL");
        }
        string field = "*";

        string order = "order by taskid desc";
        BLL.TaskBLL bll = new TaskBLL();

        // The page query value is converted with 1 as the fallback, and that value is the page
        // passed to the query.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);

        List<Model.taskuserinterface> tasks = bll.GetPageSubTaskLogList(pageSize, PageIndex, where, field, out p, order);
        if ((tasks != null) && (tasks.Count > 0))
        {
         
            foreach (Model.taskuserinterface t in tasks)
            {
                string sdt = t.startTime;
                // An empty start time, or one that contains 1900-1-1, is shown as the
                // immediate-send label. The IndexOf test alone already covers both exact
                // comparisons.
                if (string.IsNullOrEmpty(sdt) || sdt.Equals("1900-1-1") || sdt.Equals("1900-1-1 00:00:00") || sdt.IndexOf("1900-1-1") != -1)
                {
                    sdt = "立即发送";
                }
                // Each status code becomes a priority cell followed by a status label. Codes 2 and
                // 4 show the same label.
                if (t.status == 0)
                {
                    resultTD = "<td>" + t.priority + "</td><td>等待发送</td>";
                   
                }
                else if (t.status == 1)
                {
                    resultTD = "<td>" + t.priority + "</td><td>正在发送</td>";
                   
                }
                else if (t.status == 2)
                {
                    resultTD = "<td>" + t.priority + "</td><td>已完成</td>";
                }
                else if (t.status == 3)
                {
                    resultTD = "<td>" + t.priority + "</td><td>手工完成</td>";
                }
                else if (t.status == 4)
                {
                    resultTD = "<td>" + t.priority + "</td><td>已完成</td>";
                }
                else if (t.status == 5)
                {
                    resultTD = "<td>" + t.priority + "</td><td>暂停</td>";
                }
                else if (t.status == 6)
                {
                    resultTD = "<td>" + t.priority + "</td><td>异常终止</td>";
                }

                // Each task produces two rows: a data row whose text fields are HTML-encoded, and
                // a detail row spanning the ten columns with the times and message content.
                str += "<TR><td>" + t.taskID + "</td><td>" + HttpUtility.HtmlEncode(t.interfaceName) + "</td><td>" + HttpUtility.HtmlEncode(t.remark) + "</td><td>" + HttpUtility.HtmlEncode(t.company) + "</td>" + resultTD + "<td>" + t.msgCount + "</td><td>" + t.currentIndex + "</td><td>&nbsp;" + HttpUtility.HtmlEncode(t.errorMsg) + "</td><td>&nbsp;";
                // The view link is added only when checkright(220) passes. Otherwise the last cell
                // holds just a non-breaking space.
                if (checkright(220))
                {
                    // A task with an absolutepath links straight to its filepath. Any other task
                    // opens getmobiles on getMobiles.aspx for its own task id.
                    if ((t.absolutepath != null) && (t.absolutepath != ""))
                    {
                        str += "<a href='" + HttpUtility.HtmlEncode(t.filepath) + "'>查看</a>";
                    }
                    else
                    {
                        str += "<a href='#' onclick=\"getmobiles('查看所有号码','getMobiles.aspx?getType=have&isSub=1&taskid=" + t.taskID + "');return false;\">查看</a>";
                    }
                    
                }
                str += "</td></tr><TR><td colspan='10' align='right' style='text-align:right'><div style='word-wrap:break-word;word-break:break-all;width:860px'>创建时间:<font color='#ff9900'>" + HttpUtility.HtmlEncode(t.createTime) + "</font>&nbsp;&nbsp;发送时间:<font color='#ff9900'>" + HttpUtility.HtmlEncode(sdt) + "</font>&nbsp;&nbsp;" + HttpUtility.HtmlEncode(t.msgContent) + "</div></td></TR>";

            }
        }
        else
        {
            str += "<TR><td colspan='10'>暂无任务</td></TR>";
        }
        RecordCount = p;
        // The pager links carry parenttaskid and maiyuanstr, URL-encoded, so moving between pages
        // keeps the same filter. The ?? "" keeps pageStr non-null.
        int currentPage = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        string pages = MyPage.PageShow(pageSize, RecordCount, currentPage, PageIndex, "parenttaskid=" + HttpUtility.UrlEncode(parenttaskid) + "&maiyuanstr=" + HttpUtility.UrlEncode(Request["maiyuanstr"]), "", "", "个任务信息") ?? "";
        pageStr = pages;
        return str;
    }
    public string getinterfaceList()
    {
        string where = " 1=1 ";
        string parenttaskid = Request["parenttaskid"];
        if (!string.IsNullOrEmpty(parenttaskid))
        {
            // The subquery keeps only interfaces that appear in sub-task logs of this parent,
            // using the same numeric parsing as getList.
            long parentId;
            where += " and InterfaceID in (select InterfaceID from tbl_sms_sub_task_log where Parenttaskid=" + (long.TryParse(parenttaskid, out parentId) ? parentId.ToString() : "NULL") + ")";
        }

        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        List<Model.Interface> lists = bll.GetModelList(where);

        StringBuilder strTmp = new StringBuilder();
        // The placeholder option has an empty value and is preselected, so it always comes first.
        strTmp.Append("<option value=\"").Append("").Append("\" selected=\"selected\">").Append("请选择").Append("</option>");
        // A null or empty list leaves only the placeholder option.
        if (lists != null)
        {
            if (lists.Count > 0)
            {                
                foreach (var item in lists)
                {
                    strTmp.Append("<option value=\"").Append(item.interfaceID).Append("\" >").Append(HttpUtility.HtmlEncode(item.interfaceName)).Append("</option>");
                }
            }
        }


        return strTmp.ToString();
    }
}
