/*
 * Lists finished MMS parent tasks (statuses 2 to 5) as HTML table rows, filtered by the signed-in
 * user's role and by query-string filters, and handles two GET actions on a task: re-queueing it
 * and downloading its message file as a zip. On the first request, Page_Load checks the session
 * and right 83, loads the user into u, and dispatches on the action. It then stores getList's HTML
 * in ViewState["taskList"]. getList also writes the filter values, RecordCount and pageStr into
 * the page's properties as it builds the pager.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Model;
using BLL;
using Common;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Data.OleDb;
using Model;
using System.Data.Common;
using System.IO;
using SeldeVan.MMs.MMLib;
using System.Collections.Generic;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SeldeVan.MMs.MMLib;


public partial class _parentmmstask:Common.Base
{
    /// <summary>
    /// Null until Page_Load assigns it from the session; getList and getUser read u.usertype and
    /// u.userid, so they must run after that assignment.
    /// </summary>
    public Model.user u = null;
    #region 全局属性
    /// <summary>
    /// Rows per page, passed both to the paged query and to the pager so the two agree on page
    /// boundaries.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _account = "";
    private string _taskName = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _pageStr = "";
    private string _Taskid = "";
    /// <summary>
    /// Total matching rows, taken from the count returned by the paged query in getList.
    /// </summary>
    private int recordCount = 0;
    #endregion
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the initial GET only; postbacks skip it and rely on the HTML already
        // kept in ViewState.
        if (!IsPostBack)
        {
            object objuser = Session["userinfo"];
            if (objuser == null)
            {
                // Server.Transfer ends this page's execution, so the code below only runs with a
                // user object in the session.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without right 83 gets only an alert and a redirect script; Response.End stops
            // the request before any data is read.
            if (!checkright(83))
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
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // The comparison is case-sensitive and any other value just lists. After "send", the
            // task's status becomes 0, which is outside the listed statuses 2 to 5, so it drops
            // out of the list built below.
            if (action.Equals("send"))
            {
                sendTask(Request["taskid"]);
            }
            else if(action.Equals("download"))
            {
                // Every path through downloagMms ends the response, so the list below is only
                // built for the send and plain-list cases.
                downloagMms(Request["taskid"]);
            }
            ViewState["taskList"] = getList();
        }
    }
    #endregion
    #region sendTask 任务发送
    /// <summary>
    /// 任务手动发送
    /// </summary>
    public void sendTask(string taskid)
    {
        int id;
        // Non-numeric ids such as "12a" are ignored and nothing is updated.
        if (!int.TryParse(taskid, out id))
        {
            return;
        }
        InterfaceBLL bll = new InterfaceBLL();
        // Setting status to 0 re-queues the task. The condition ends with the text userScope()
        // returns, so that text must be empty or start with its own connector such as " and ".
        bll.Update("update tbl_mms_task set status=0 where taskid="+id + userScope());
    }
    #endregion

    #region 下载彩信
    public void downloagMms(string taskid)
    {
        // The same right 834 controls whether getList shows the export and preview links.
        if (!checkright(834))
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
        }
        
        ParentMMSTaskBLL ptb = new ParentMMSTaskBLL();
        // Precondition: taskid must be an integer naming an existing task, because int.Parse and
        // pt.UserID are used here without checks.
        Model.parentmmstask pt = ptb.GetModel(int.Parse(taskid));
        // Only a task belonging to a user that isOwnUser accepts may be downloaded; otherwise the
        // request ends with an alert.
        if (!isOwnUser(pt.UserID))
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
        }
        string mmfilepath = pt.MMFilePath;
        if (File.Exists(mmfilepath))
        {
            // The message file is read into a list of content parts, and the parts are zipped into
            // one in-memory byte array before anything is written.
            MMFile mmfile = MMFile.Open(mmfilepath);
            List<MM7Content> contentList = MMFileToZipHelper.GenerateContentList(mmfile);
            byte[] data = MMFileToZipHelper.ZipMMFile(contentList);
            Response.ContentType = "application/x-zip-compressed";
            Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            // The task name is URL-encoded as UTF-8 for the file name. For example, "a b" becomes
            // "a+b.zip".
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(pt.TaskName, System.Text.Encoding.UTF8) + ".zip");
            Response.BinaryWrite(data);
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('彩信文件不存在！');history.back();</script>");
            Response.End();
        }
    }
    #endregion
    #region 访问属性
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    /// <summary>
    /// 页号索引
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public string taskName//任务名称
    {
        get { return _taskName; }
        set { _taskName = value; }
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

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public string TaskID
    {
        get { return _Taskid; }
        set { _Taskid = value; }
    }
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    #endregion

    #region  绑定下拉框数据
    /// <summary>
    /// Builds option tags for users in the caller's scope and marks the one whose id equals the
    /// userid query value as selected. Finance users get no extra condition, so the query returns
    /// every user.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];

        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }

        // " 1=1 " lets each role branch append its clause with a leading " and ".
        string where = " 1=1 ";

        UserBLL ubll = new UserBLL();
        if (u.usertype == UserType.business)//业务经理
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
            
        }
        else if (u.usertype == UserType.finance)//财务
        {
        }
        else if (u.usertype == UserType.service)//客服
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
            
        }
        else if (u.usertype == UserType.manager)//客户经理
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
            
        }

        UserBLL ubl = new UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = ubl.GetList(where);
        // A missing DataSet or one with no tables yields a single placeholder option. An empty
        // table still yields the "all" option with an empty value.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }

        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // The match is a string comparison, so a query value of "07" does not select the row
            // with userid 7.
            if (userid.Equals(row["userid"].ToString()))
            {
                str += "<option value=\"" + row["userid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(row["account"].ToString()) + "：" + HttpUtility.HtmlEncode(row["company"].ToString()) + "</option>";
            }
            else
            {
                str += "<option value=\"" + row["userid"].ToString() + "\">" + HttpUtility.HtmlEncode(row["account"].ToString()) + "：" + HttpUtility.HtmlEncode(row["company"].ToString()) + "</option>";
            }
        }

        
        return str;
    }
    #endregion

    #region 获得列表
    /// <summary>
    /// Builds the WHERE clause from role scope and request filters, fetches one page of tasks, and
    /// renders two table rows per task, with links depending on rights. It also sets the filter
    /// properties, RecordCount and pageStr.
    /// </summary>
    public string getList()
    {

        string str = "";
        // Only these four statuses are listed, and each has a label below; any other status value
        // is never shown.
        string where = " status in (2,3,4,5) ";
       
        UserBLL ubll = new UserBLL();
        // Each role sees users linked to it through the matching column plus itself; any other
        // user type gets no user restriction.
        if (u.usertype == UserType.business)//业务经理
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + " or userid=" + u.userid + ")";
            
        }
        else if (u.usertype == UserType.finance)//财务
        {
            where += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + " or userid=" + u.userid+ ")";
            
        }
        else if (u.usertype == UserType.service)//客服
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + " or userid=" + u.userid + ")";
           
        }
        else if (u.usertype == UserType.manager)//客户经理
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + " or userid=" + u.userid + ")";
           
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }

        string userid = Request["userid"];
        int useridValue;
        // A userid that is not an integer is ignored rather than rejected.
        if (!string.IsNullOrEmpty(userid) && int.TryParse(userid, out useridValue))
        {
            where += " and userid=" + useridValue;
        }

        TaskID = Request["taskid"];
        int taskidValue;
        if (!string.IsNullOrEmpty(TaskID) && int.TryParse(TaskID, out taskidValue))
        {
            where += " and TaskID=" + taskidValue;
        }

        taskName = Request["taskName"];
        if (!string.IsNullOrEmpty(taskName))
        {
            where += " and taskName like '%" + taskName.Replace("'", "''") + "%'";
        }

        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and createtime>='" + starttime.Replace("'", "''") + "'";
        }
        else
        {
            // With no start date, the list begins at today's midnight. The default is written back
            // into starttime, so pager links carry it explicitly.
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            where += " and createtime>='" + starttime + "'";
        }

        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and createtime<='" + endtime.Replace("'", "''") + "'";
        }
        else
        {
            // With no end date, the list ends at the current second. Together with the start
            // default, an unfiltered load shows only today's tasks up to now.
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and createtime<='" + endtime + "'";
        }
        string order = "order by taskid desc";

        string colnm = "*";
        ParentMMSTaskBLL tbll = new ParentMMSTaskBLL();
        // The page number falls back to 1 when the page parameter is absent or unparsable.
        PageIndex = DataConverter.StrToInt(Request["page"],1);

        int count = 0;
        // count receives the total number of matching rows across all pages, not just this page.
        List<Model.parentmmstask> list = tbll.GetPageParentList(pageSize, PageIndex, where, colnm, out count, order);

        if (list != null && list.Count > 0)
        {
            foreach (Model.parentmmstask mt in list)
            {
                DateTime atdt = mt.AtTime;
                string atstr = atdt.ToString();

                string tdstr = "";
                if (mt.Status == 2)
                {
                    tdstr += "<td>自动完成</td>";
                }
                else if (mt.Status == 3)
                {
                    tdstr += "<td>终止发送</td>";
                }
                else if (mt.Status == 4)
                {
                    tdstr += "<td>手动完成</td>";
                }
                else if(mt.Status == 5)
                {
                    tdstr += "<td>异常完成</td>";
                }
                // An AtTime of 1900-01-01 marks an unscheduled task and is shown as sending
                // immediately. IndexOf catches culture-formatted variants such as "1900-1-1
                // 0:00:00".
                if (string.IsNullOrEmpty(atstr) || atstr.Equals("1900-1-1") || atstr.Equals("1900-1-1 00:00:00") || atstr.IndexOf("1900-1-1") != -1)
                {
                    atstr = "立即发送";
                }

                if (string.IsNullOrEmpty(atstr) || atstr.Equals("1900-1-1") || atstr.Equals("1900-1-1 00:00:00") || atstr.IndexOf("1900-1-1") != -1)
                {
                    atstr = "立即发送";
                }

                str += "<TR><td style='padding-left:5px;'>" + mt.TaskID + "</td><td>" + HttpUtility.HtmlEncode(mt.account) + "</td>";
                if (mt.Status == 2)
                {
                    str += "<td>自动完成</td>";
                }
                else if (mt.Status == 3)
                {
                    str += "<td>终止发送</td>";
                }
                else if (mt.Status == 4)
                {
                    str += "<td>手动完成</td>";
                }
                else if (mt.Status == 5)
                {
                    str += "<td>异常完成</td>";
                }
                str += "<td>" + mt.TotalCount;

                // Right 220 adds popup links to getMMSMobiles.aspx; the action parameter chooses
                // which group of numbers the popup lists.
                if (checkright(220))
                {
                   str += " <a href='#' onclick=\"getmobiles('查看所有号码','getMMSMobiles.aspx?taskid=" + mt.TaskID + "');return false;\">查看</a>";
                }
                str += "</td><td>" + mt.Errnum+"</td>";


                // Without right 831 these four count cells are omitted, so such rows have four
                // fewer cells.
                if (checkright(831))//查看任务中各个号码段信息
                {
                    str += "<td>" + mt.DeductNum;
                    if (checkright(220))
                    {
                        str += " <a href='#' onclick=\"getmobiles('查看其他数量号码','getMMSMobiles.aspx?action=kl&taskid=" + mt.TaskID + "');return false;\">查看</a>";
                    }
                    str += "</td>";

                    str += "<td>" + mt.Cmnum;

                    if (checkright(220))
                    {
                        str += "<a href='#' onclick=\"getmobiles('查看移动号码','getMMSMobiles.aspx?action=yd&taskid=" + mt.TaskID + "');return false;\">查看</a>";
                    }

                    str += "</td><td>" + mt.Ctnum;
                    if (checkright(220))
                    {
                        str += "<a href='#' onclick=\"getmobiles('查看电信号码','getMMSMobiles.aspx?action=dx&taskid=" + mt.TaskID + "');return false;\">查看</a>";
                    }

                    str += "</td><td>" + mt.Cunum;
                    if (checkright(220))
                    {
                        str += "<a href='#' onclick=\"getmobiles('查看联通号码','getMMSMobiles.aspx?action=lt&taskid=" + mt.TaskID + "');return false;\">查看</a>";
                    }

                    str += "</td>";
                }
                string mmsKind = "";
                // Ismms 1 is labelled as MMS, and any other value falls into the second label.
                if (mt.Ismms == 1)
                {
                    mmsKind = "彩信";
                }
                else
                {
                    mmsKind = "手机报";
                }

				str += "<td>"+mmsKind+"</td>";
                str += "<td>";

				if (checkright(219))
				{
					str += "<a href='" + mt.NoFileRelativePath + "' title='右键另存为'>下载号码</a>";
				}

				str += "</td>";
				str += "<td>";
                // The 834 links sit inside this check, so export and preview appear only for users
                // who also hold 833 or 832.
                if (checkright(833) || checkright(832))
                {
                    if (checkright(833))
                    {
                        str += "<a href='curmmstask.aspx?taskid=" + mt.TaskID + "'>子任务</a> ";
                    }
                    if (checkright(832))
                    {
                        str += "  <a href='mmsstatustaskshow.aspx?taskid=" + mt.TaskID + "'>详情</a>";
                    }
                    if (checkright(834))
                    {
                        str += "  <a href='parentmmstask.aspx?action=download&taskid=" + mt.TaskID + "'>导出</a>";
                        // The name is JavaScript-escaped first and then HTML-encoded, because the
                        // browser decodes the attribute before the script parses it. For example,
                        // It's becomes It\'s, is stored as It\&#39;s, and decodes back to It\'s.
                        str += "| <a href='#' onclick=\"showmmsinfos('"+HttpUtility.HtmlEncode(JsStringEscape(mt.TaskName))+"','"+mt.TaskID+"')\">预览</a>";
                    }
                }

                bool hascheck = true;
                if (hascheck && checkright(239))
                {
                    hascheck = true;
                    str += " | <a href='taskstatusrepeatmms.aspx?ismms=1&taskid=" + mt.TaskID + "'>处理报告</a>";
                }
                if (hascheck && checkright(238))
                {
                    hascheck = true;
                    str += " | <a href='taskstatusuploadesmms.aspx?ismms=1&taskid=" + mt.TaskID + "'>上传报告</a>";
                }
                str += "</td>";
                

                str += "</TR>";
                // A second row spanning 14 columns shows the send time, the creation time and the
                // HTML-encoded task name.
                str += "<TR><td colspan='14' align='right' style='text-align:right;'><div>发送时间：<font color='#ff9900'>" + atstr + "</font>   提交时间：<font color='#ff9900'>" + mt.CreateTime + "</font> &nbsp;&nbsp;" + HttpUtility.HtmlEncode(mt.TaskName) + "</div></td></TR>";
            }

        }
        else
        {
            str += "<TR><td colspan='12'>暂无任务</td></TR>";
        }
        RecordCount = count;

        int pagestr = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The filters are carried into every pager link, so changing page keeps the same query,
        // including the default start and end times set above.
        pageStr = pageStr + MyPage.PageShow(pageSize, RecordCount, pagestr, PageIndex, "endtime=" + endtime + "&starttime=" + starttime + "&account=" + account + "&taskName=" + taskName + "&taskid=" + TaskID + "&userid=" + userid, "", "", "个任务信息");
        return str;
    }
    #endregion

    /// <summary>
    /// Escapes a string for a single- or double-quoted JavaScript literal. Backslashes are doubled
    /// first so that the backslashes added by later replacements are not doubled again. For
    /// example, a"b followed by a newline becomes a\"b\n. Angle brackets become \x3c and \x3e, so
    /// the result has no literal &lt; or &gt;.
    /// </summary>
    private static string JsStringEscape(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return "";
        }
        return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
    }

}
