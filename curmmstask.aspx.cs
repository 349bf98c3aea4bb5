/*
 * Code-behind for a page that lists the sub-tasks of a multimedia-message task, 30 per page, and
 * lets a top-level account finish or stop a waiting sub-task. Page_Load runs only on the first
 * request, after a session check. It dispatches a "finish" or "stop" action, each of which writes
 * a script response and ends the request. Otherwise it builds the table rows with getList into
 * ViewState, and getList also fills pageStr with the pager markup. finishTask updates the sub-task
 * and its parent task, then turns the sub-task's number file into send-log rows inserted in one
 * transaction.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Win32;
using Common;
using System.IO;
using System.Collections.Generic;
using Model;
using BLL;

public partial class _curmmstask : Common.Base
{
    /// <summary>
    /// Rows per page, passed to both the paged query and the pager markup.
    /// </summary>
    private int pageSize=30;
    private int pageIndex = 1;
    private string _pageStr = "";
    /// <summary>
    /// Logged-in account taken from the session in Page_Load; getList reads it, so getList must run
    /// after it is set.
    /// </summary>
    public user u;
    private int recordCount;
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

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

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // A missing session transfers to session.aspx and ends the response, so the later cast
            // of the session value runs only with a session present.
            Object objLogin = Session["userinfo"];
            if (objLogin == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // Only accounts whose parentuserid is 0 may run actions, and each action also needs
            // its own right (821 finish, 822 stop).
            if (u.parentuserid == 0)
            {
                if (action.Equals("finish") && checkright(821))
                {
                    //完成
                    finishTask(Request["subtaskid"]);
                }
                else if (action.Equals("stop") && checkright(822))
                {
                    //终止
                    stopTask(Request["subtaskid"]);
                }
            }
            // Reached only when no action ran, because both action methods end the response.
            ViewState["taskList"] = getList();
        }
    }


    /// <summary>
    /// 完成子任务
    /// </summary>
    public void finishTask(string taskid)
    {
        //更新子任务状态 等待发送-》手工完成
        new BLL.InterfaceBLL().Update("update tbl_mms_sub_task set status=3 where SubTaskID="+int.Parse(Request["subtaskid"]));
        // Reloads the sub-task after its status change, so the check below looks at the other
        // sub-tasks of the same TaskID. If any exist, the parent stays "sending" (1); otherwise it
        // becomes "finished" (2).
        mmstask mt = new MMSTaskBLL().GetModel(int.Parse(Request["subtaskid"]));
        bool hasOtherTask =new ParentMMSTaskBLL().isExistOtherTask(mt.TaskID,mt.SubTaskID);
        if (hasOtherTask)
        {
            //其他子任务存在，任务状态正在发送
            new TaskBLL().UpdateSql("update tbl_mms_task set status=1 where taskid=" + mt.TaskID);
        }
        else 
        {
            //其他子任务不存在，任务状态更新为 已完成
            new TaskBLL().UpdateSql("update tbl_mms_task set status=2 where taskid=" + mt.TaskID);
        }
        string [] oldTimes = mt.AtTime.ToString().Split("-".ToCharArray());
        string timeStr = "";
        for (int j = 0; j < oldTimes.Length; j++) {
            string time = oldTimes[j];
            if(j==0){
                timeStr = time;
            }else if(j==1){
                if(int.Parse(time)>=10){
                    timeStr = timeStr +time;
                }else{
                    timeStr = timeStr + "0"+time;
                }
            }
        }
        // The sub-task's number file is optional; without it no log rows are written, but the log
        // entry and redirect still happen.
        string filePath = mt.NoFilePath;
        if (System.IO.File.Exists(filePath))
        {
            //文本方式
            string contents1 = Common.CommonsHelper.readFileContents(filePath);
            // Line breaks become commas, then runs of three or two commas shrink to one. For
            // example, "a\r\n\r\nb" becomes "a,,b" and then "a,b". Entries that fail the mobile
            // check are skipped below.
            contents1 = contents1.Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
            string[] arr = contents1.Split(",".ToCharArray());
            StringBuilder strSql = new StringBuilder("");
            DateTime date = mt.AtTime;
            List<string> list = new List<string>();
            // The index i counts every entry, valid or not. It feeds the message id and the
            // send-time stagger.
            for (int i = 1; i <= arr.Length; i++)
            {
                bool isMobile = DataValidate.IsMobile(arr[i - 1]);
                // The message id is the current time with separators stripped, then i, the number
                // and i again. Numbers that repeat in the file still get distinct ids.
                string mmsid = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;
                if (isMobile)
                {
                    // The send time starts at the sub-task's AtTime and moves forward 2 seconds
                    // whenever i is a multiple of 20. With 45 entries, entries 20–39 get +2s and
                    // entries 40–45 get +4s, so sends are spread out in batches.
                    if (i % 20 == 0)
                    {
                        date = date.AddSeconds(2);
                    }
                    strSql = new StringBuilder();
                    strSql.Append("insert into tbl_mms_log(");
                    strSql.Append("MMsID,mobile,taskid,userid,status,SendTime,TaskName,interfaceid)");
                    strSql.Append(" values (");
                    // Each row has status 0 and interfaceid 0, and single quotes in the task name
                    // are doubled to fit the SQL string literal.
                    strSql.Append("'").Append(mmsid + arr[i - 1] + i).Append("','").
                        Append(arr[i - 1]).Append("','").
                        Append(mt.TaskID).Append("','").
                        Append(mt.UserId).Append("','").
                        Append(0).Append("','").
                        Append(date).Append("','").
                        Append((mt.TaskName ?? "").Replace("'", "''")).
                        Append("',0)");
                    list.Add(strSql.ToString());
                }
            }
            // All rows go in one transaction, so the file's numbers are inserted together or not
            // at all.
            DbHelperSQL.ExecuteSqlTran(list);
        }
        Model.Log l = new Model.Log();
        l.ip = Common.Utils.GetIp();
        l.content = "完成任务"+taskid;
        l.userid = u.userid;
        new BLL.LogBLL().Add(l);
        StringBuilder builder = new StringBuilder();
        builder.Append("<script language='javascript'>");
        builder.AppendFormat("alert('{0}');", "终止子任务！");
        builder.AppendFormat("location.href='{0}'", "parentzzmmstask.aspx");
        builder.Append("</script>");
        Response.Write(builder.ToString());
        Response.End();
    }

    public void stopTask(string taskid)
    {
        // Status 4 is shown as "stopped" in getList; the parent task's status is left unchanged
        // here.
        DbHelperSQL.ExecuteSql("update tbl_mms_sub_task set status=4 where SubTaskID=@subtaskid", new System.Data.SqlClient.SqlParameter("@subtaskid", int.Parse(taskid)));
        // Redirects back to this page for the same task. A missing or non-numeric taskid becomes
        // 0.
        Response.Write("<script language='javascript'>alert('终止子任务！');location.href='curmmstask.aspx?taskid=" + Common.DataConverter.StrToInt(Request["taskid"], 0) + "'</script>");
        Response.End();
    }

    /// <summary>
    /// 查找任务
    /// </summary>
    public string getList()
    {
        string liststr = "";
        // Starts the filter as always-true so the optional task filter can be appended with "and".
        string strWhere = " 1=1 ";
        string imgurl = "";
        string typestr = "";
        int recordCount = 0;
        if (!string.IsNullOrEmpty(Request["taskid"]))
        {
            int taskId;
            // A non-numeric taskid filters on 0 instead of failing.
            if (!int.TryParse(Request["taskid"], out taskId))
            {
                taskId = 0;
            }
            strWhere += " and taskid=" + taskId;
        }
        string field = "*";
        string orderby = "order by subtaskid desc";
        MMSTaskBLL bll = new MMSTaskBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.mmstask> listpage = bll.GetPageList(pageSize, PageIndex, strWhere, field, out recordCount, orderby);
        if (listpage != null && listpage.Count > 0)
        {
            foreach (Model.mmstask l in listpage)
            {
                DateTime dt = l.AtTime;
                string date = dt.ToString();
                // An AtTime that prints as the 1900-1-1 default means no schedule was set, so the
                // row shows "send immediately".
                if (string.IsNullOrEmpty(date) || date.Equals("1900-1-1") || date.Equals("1900-1-1 00:00:00") || (date.IndexOf("1900-1-1") != -1))
                {
                    date = "立即发送";
                }
                // For accounts with a parent, typestr and imgurl are never assigned here, so their
                // priority, status and action cells render as empty strings.
                if (u.parentuserid == 0)
                {
                    switch (l.Status)
                    {
                        // Only a waiting sub-task (status 0) gets links: number download, finish
                        // and stop (each if the right is held), and the channel setter, which
                        // passes SubTaskID and InterfaceId to the page script.
                        case 0:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>等待发送</td>";
                                imgurl = "<td>";
                                imgurl = imgurl + "<a href='" + HttpUtility.HtmlEncode(l.NoFilePath) + "'>下载号码</a> |";
                                if (checkright(821))
                                {
                                    imgurl = imgurl + " <a href='curmmstask.aspx?action=finish&taskid=" + l.TaskID + "&subtaskid=" + l.SubTaskID + "'>完成</a> |";
                                }
                                if (checkright(822))
                                {
                                    imgurl = imgurl + " <a href='curmmstask.aspx?action=stop&taskid=" + l.TaskID + "&subtaskid=" + l.SubTaskID + "'>终止</a> |";
                                }
                                imgurl = imgurl + " <a href='#' onclick=\"setinterface('设置通道','"+l.SubTaskID+"','"+l.InterfaceId+"');return false;\">通道</a>";
                                imgurl += "</td>";
                                break;
                            }
                        case 1:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>正在发送</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                        case 2:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>已完成</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                        case 3:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>手工完成</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                        case 4:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>终止</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                        case 5:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>暂停</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                        case 6:
                            {
                                typestr = "<td>" + l.Priority + "</td><td>失败</td>";
                                imgurl = "<td></td>";
                                break;
                            }
                    }
                }
                // Ten cells per row, matching the colspan of the empty-list row.
                liststr = liststr + "<TR><td style='padding-left:5px;'>" + l.TaskID + "</td><td>" + HttpUtility.HtmlEncode(l.InterfaceName) + "</td><td>" + HttpUtility.HtmlEncode(l.company) + "</td>" + typestr + "<td>" + l.TotalCount + "</td><td>" + l.createtime + "</td><td>" + date + "</td><td>" + HttpUtility.HtmlEncode(l.TaskName) + "</td>" + imgurl + "</TR>";
            }
        }
        else
        {
            liststr = liststr + "<TR><td colspan='10'>暂无任务</td></TR>";
        }
        // recordCount comes back from GetPageList and drives the page count of the pager.
        RecordCount = recordCount;
        int pageIndex2 = DataConverter.StrToInt(StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The pager links carry the raw taskid from the request so paging stays on the same task.
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageIndex2, PageIndex, "taskid=" + Request["taskid"], "", "", "个任务信息");
        return liststr;
    }
}
