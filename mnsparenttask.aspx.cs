/*
 * Lists a user's MMS parent tasks as filtered, paged HTML table rows, and handles two query-string
 * actions: resending a task and downloading its MMS content as a zip. On the first request,
 * Page_Load checks the session, runs DataSecurity.ProcessRequest and stores the session user in u.
 * It then dispatches on "action" to sendTask or downloagMms, and finally builds the list with
 * getList into ViewState. sendTask, getList and downloagMms all read u.userid, so u must be set
 * before any of them runs. After getList, the public properties hold the filter values, record
 * count and pager HTML.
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
using System.Web.SessionState;
using System.IO;
using System.Text;
using Common;
using Model;
using BLL;

using SeldeVan.MMs.MMLib;

public partial class mnsparenttask : Base, IRequiresSessionState
{
    
    /// <summary>
    /// Assigned only on non-postback requests in Page_Load; on a postback it stays null.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Rows per page, passed both to the paging query and to the pager.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _taskName = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _pageStr = "";
    private string _Taskid = "";
    private string _Account = "";

    protected void Page_Load(object sender, EventArgs e)
    {
       
         if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // Without a session user the request is sent to session.aspx, and Response.End stops
            // it before the cast below can run on a missing value.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
        
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            // The comparisons are case-sensitive, so "Send" matches neither branch. After either
            // action the list below is still built unless the response was ended.
            if (action.Equals("send"))
            {
                string taskid = Request["taskid"];
                sendTask(taskid);
            }
            else if (action.Equals("download"))
            {
                string taskid = Request["taskid"];
                downloagMms(taskid);
            }
        

            // Runs after any action, so a task just reset by sendTask already shows its new
            // status. The stored value is the row HTML string.
            ViewState["taskList"] = getList();
        }
    }

    public void sendTask(string taskid)
    {
        BLL.InterfaceBLL bll = new InterfaceBLL();
        int id;
        // A missing or non-numeric id returns silently. Because only the parsed int goes into the
        // SQL text, the update can only contain digits.
        if (!int.TryParse(taskid, out id))
        {
            return;
        }
        parentmmstask model = new ParentMMSTaskBLL().GetModel(id);
        // The update only runs when the task exists and belongs to the current user; otherwise
        // nothing changes.
        if (model == null || model.UserID != u.userid)
        {
            return;
        }
        // Setting status back to 0 is what marks the task for resending.
        bll.Update("update tbl_mms_task set status=0 where taskid=" + id);
    }



    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public string taskName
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
    /// <summary>
    /// 编号
    /// </summary>
    public string TaskID
    {
        get { return _Taskid; }
        set { _Taskid = value; }
    }

    private string getUser()
    {
        string userid = Request["userid"];
        if (String.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string whereStr = "";
            // Takes the current user and every user whose parent is the current user.
            whereStr = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
      
        UserBLL bll = new UserBLL();
        // The first option has an empty value, meaning all users. An empty result table leaves
        // only this option.
        string select = "<option value=''>全部</option>";
        DataSet info = bll.GetList(whereStr);
        if (info == null || info.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow row in info.Tables[0].Rows)
        {
            // The option whose userid equals the "userid" request value is marked selected.
            if (userid.Equals(row["userid"].ToString()))
            {
                select += "<option value=\"" + HttpUtility.HtmlAttributeEncode(row["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(row["realname"].ToString()) + "</option>";
            }
            else
            {
                select += "<option value=\"" + HttpUtility.HtmlAttributeEncode(row["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(row["realname"].ToString()) + "</option>";
            }
        }
        return select;
    }


    private int recordCount;
    /// <summary>
    /// 记录数
    /// </summary>
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    /// <summary>
    /// 账号
    /// </summary>
    public string Account
    {
        get { return _Account; }
        set { _Account = value; }
    }
    public string getList()
    {
        string str = "";
        // Base filter: statuses 2, 3 and 4 with ismms=2, which getList applies whatever else the
        // request filters on.
        string where = " status in (2,3,4) and ismms=2  ";
        int count = 0;
        // A user with parentuserid 0 gets no owner restriction and sees every user's tasks; anyone
        // else sees only their own and their direct children's.
        if (u.parentuserid !=0)
        {
            where += " and (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        }

        Account = Request["account"];
        // The account is matched through a subquery on tbl_user, with single quotes doubled inside
        // the literal.
        if (!String.IsNullOrEmpty(Account))
        {
            where += " and userid in (select userid from tbl_user where account='" + Account.Replace("'", "''") + "')";
        }
        TaskID = Request["taskid"];
        int taskIdValue;
        // A non-numeric taskid adds no filter, but its raw text stays in TaskID and still goes
        // into the pager links.
        if (!String.IsNullOrEmpty(TaskID) && int.TryParse(TaskID, out taskIdValue))
        {
            where += " and TaskID=" + taskIdValue;
        }
        taskName = Request["taskName"];
        if (!String.IsNullOrEmpty(taskName))
        {
            where += " and taskName like '%" + taskName.Replace("'", "''") + "%'";
        }

        starttime = Request["starttime"];

        // With no start given, the default is the start of yesterday. For example, a request at
        // 15:20 covers from the previous day's 00:00:00 through now.
        if (!String.IsNullOrEmpty(starttime))
        {
            where += " and createtime>='" + starttime.Replace("'", "''") + "'";
        }
        else
        {
            DateTime time = DateTime.Now;
            starttime = time.AddDays(-1).ToString("yyyy-MM-dd") + " 00:00:00";
            where += " and createtime>='" + starttime + "'";
        }
        endtime = Request["endtime"];
        if (!String.IsNullOrEmpty(endtime))
        {
            where += " and createtime<='" + endtime.Replace("'", "''") + "'";
        }
        else
        {
            DateTime time = DateTime.Now;
            endtime = time.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and createtime<='" + endtime + "'";
        }

        string cloumns = "*";
        string order = "order by taskid desc";
        ParentMMSTaskBLL parentMmsTaskBLL = new ParentMMSTaskBLL();
        // Falls back to page 1 when "page" is missing or not a number.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<parentmmstask> ul = parentMmsTaskBLL.GetPageParentList(pageSize, PageIndex, where, cloumns, out count, order);
        if (ul != null && ul.Count > 0)
        {
            foreach (parentmmstask cmd in ul)
            {
                string attime = cmd.AtTime.ToString();
                // A scheduled time containing "1900-1-1" is treated as unscheduled and shown as
                // "send now".
                if (String.IsNullOrEmpty(attime) || attime.Equals("1900-1-1") || attime.Equals("1900-1-1 00:00:00") || attime.IndexOf("1900-1-1") != -1)
                {
                    attime = "立即发送";
                }

                str += "<TR><td style='padding-left:5px;'>" + cmd.TaskID +  "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(cmd.RealName)) + "</td><td>" + cmd.TotalCount
                   + "</td><td><font color='#ff9900'>" + cmd.CreateTime + "</font></td><td><font color='#ff9900'>" + attime + "</font></td><td>" + HttpUtility.HtmlEncode(Convert.ToString(cmd.TaskName)) + "</td>";

                // Only users with isdownload 1 get the extra link cell, so other users' rows have
                // one cell fewer.
                if (u.isdownload == 1)
                {
                    str += "<td><a href='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(cmd.NoFileRelativePath)) + "'>下载号码</a> <a href='mnsparenttask.aspx?action=download&taskid=" + cmd.TaskID + "'>导出</a></td>";
                }
                str += "</TR>";


            }
        }
        else
        {
            str += "<TR><td colspan='10'>暂无任务</td></TR>";
        }
        RecordCount = count;

        
        // Re-reads the same "page" value used for PageIndex and passes both to the pager.
        int page = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // Every filter is URL-encoded into the pager query string so that moving between pages
        // keeps the same filter.
        pageStr += MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "endtime=" + HttpUtility.UrlEncode(endtime) + "&starttime=" + HttpUtility.UrlEncode(starttime) + "&taskName=" + HttpUtility.UrlEncode(taskName) + "&taskid=" + HttpUtility.UrlEncode(TaskID) + "&account=" + HttpUtility.UrlEncode(Account), "", "", "个任务信息");


        return str;
    }
    //我的彩信
    public void downloagMms(string taskid)
    {
        ParentMMSTaskBLL bll = new ParentMMSTaskBLL();
        // int.Parse throws on a missing or non-numeric id.
        parentmmstask model = bll.GetModel(int.Parse(taskid));
        // Only the owner may download. getList can show a child user's task with an export link,
        // but this check rejects that request.
        if (model.UserID != u.userid)
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
        }

        string mmfile = model.MMFilePath;

        if (File.Exists(mmfile))
        {
            // Opens the stored MM file, turns it into a list of MM7 contents, and zips them into
            // one byte array sent as the attachment.
            MMFile myfile = MMFile.Open(mmfile);
            List<MM7Content> list = MMFileToZipHelper.GenerateContentList(myfile);
            byte[] result = MMFileToZipHelper.ZipMMFile(list);

            Response.ContentType = "application/x-zip-compressed";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            // The task name, URL-encoded, becomes the zip file name.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(model.TaskName) + ".zip");
            Response.BinaryWrite(result);
            Response.End();
            return;
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('彩信文件不存在！');history.back();</script>");
            Response.End();
        }
    }
}
