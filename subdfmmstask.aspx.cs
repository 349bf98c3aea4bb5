/*
 * Lists the MMS sub-tasks of a task as HTML table rows and lets a top-level account finish or stop
 * a single sub-task. On first load the page requires a session user and runs the request check. An
 * action from the query string is then handled if the account's parentuserid is 0 and it holds the
 * matching right. Finishing sets the sub-task's status to 3 and closes the parent task when no
 * other sub-task remains. It also turns the sub-task's number file into send-log rows in one
 * transaction, writes an audit log and redirects by script. Both actions end the response;
 * otherwise getList fills ViewState and the pager string.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using System.Collections.Generic;
using System.IO;

public partial class _subdfmmstask : Common.Base
{
    /// <summary>
    /// Set from Session in Page_Load on non-postback requests only; finishTask reads it for the
    /// audit log's user id.
    /// </summary>
    public Model.user u;//企业信息
    /// <summary>
    /// Rows per page, passed both to GetPageList and to the pager.
    /// </summary>
    int pageSize = 10;
    private int pageIndex = 1;
    private int recordCount = 0;
    /// <summary>
    /// Pager HTML, filled at the end of getList.
    /// </summary>
    private string _pageStr = "";

    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }

    /// <summary>
    /// Set in getList from the "page" query value, with 1 passed as the fallback.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    public int RecordCount
    {
        set { recordCount = value; }
        get { return recordCount; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // 在此处放置用户代码以初始化页面
        if (!IsPostBack)
        {
            // Without a session user the request is transferred to session.aspx before anything
            // reads u.
            object userinfoStr = Session["userinfo"];
            if (userinfoStr == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Runs before any query value is used by the actions or the list.
            Common.DataSecurity.ProcessRequest();


            u = (Model.user)Session["userinfo"];

            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            // Only accounts with parentuserid 0 may run actions; other accounts only get the list.
            if (u.parentuserid == 0)
            {
                if (action.Equals("finish") && base.checkright(812))
                {
                    finishTask(Request["taskid"]);
                }
                else if (action.Equals("stop") && base.checkright(813))
                {
                    stopTask(Request["taskid"]);
                }
            }

            // The rendered rows are kept in ViewState rather than rebuilt on postback.
            ViewState["taskList"] = getList();
        }
    }
    /// <summary>
    /// 完成子任务
    /// </summary>
    public void finishTask(string taskid)
    {

        // The sub-task id comes from the "subtaskid" query value, not from the parameter;
        // int.Parse throws if it is missing or not numeric.
        Model.mmstask model = new BLL.MMSTaskBLL().GetModel(int.Parse(Request["subtaskid"]));

        // Only DeductMobiles is read from the parent task, to skip those numbers below.
        Model.parentmmstask parentmodel = new BLL.ParentMMSTaskBLL().GetModel(int.Parse(Request["taskid"]));//取得此任务已执行了多少次

        // Status 3 is shown as 手工完成 (manually completed) in getList.
        new BLL.InterfaceBLL().Update("update tbl_mms_sub_task set status=3 where SubTaskID=" + int.Parse(Request["subtaskid"]));

        // When isExistOtherTask returns false for this task and sub-task pair, the parent task
        // gets status 2.
        bool exits = new BLL.ParentMMSTaskBLL().isExistOtherTask(int.Parse(Request["taskid"]), int.Parse(Request["subtaskid"]));
        if (!exits)
        {
            //此任务完成
            new BLL.TaskBLL().UpdateSql("update tbl_mms_task set status=2 where taskid=" + int.Parse(Request["taskid"]));
        }


        string month = "";
        if (DateTime.Now.AddMonths(-1).Month < 10)
        {
            month = "0" + DateTime.Now.AddMonths(-1).Month.ToString();
        }
        else
        {
            month = DateTime.Now.AddMonths(-1).Month.ToString();
        }
        string lastTablesn = DateTime.Now.AddMonths(-1).Year + month;

        string month1 = "";
        if (DateTime.Now.Month < 10)
        {
            month1 = "0" + DateTime.Now.Month.ToString();
        }
        else
        {
            month1 = DateTime.Now.Month.ToString();
        }
        string nowTablesn = DateTime.Now.Year + month1;


        // If the number file is missing, no send-log rows are written, but the status updates
        // above and the audit log below still happen.
        string strPhoneFilePath = model.NoFilePath;//文件地址
        if (System.IO.File.Exists(strPhoneFilePath))
        {
            //读取相对应的txt文件
            System.IO.FileStream fileStream = new System.IO.FileStream(strPhoneFilePath, System.IO.FileMode.Open);

            System.IO.StreamReader sr = new System.IO.StreamReader(fileStream);

            //读取txt文件
            string strTxt = sr.ReadToEnd().Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
            sr.Close();

            Common.MobileSet mset = new Common.MobileSet();
            // Numbers contained in this set are left out of the log rows.
            mset.FromString(parentmodel.DeductMobiles);

            // Line breaks were turned into commas and runs of two or three commas collapsed, so
            // "a\r\n\r\nb" becomes "a,,b" and then "a,b"; any empty entry left over fails IsMobile
            // and is skipped.
            string[] tempphones = strTxt.Split(",".ToCharArray());

            StringBuilder strPhone = new StringBuilder("");

            // Send times start at the sub-task's AtTime and only move forward.
            DateTime nextexcutetime = model.AtTime;

            List<string> sql = new List<string>();
            // Integer division, so day 15 of the year gives week index 2.
            int weekIndex = nextexcutetime.DayOfYear / 7;

            // The index is 1-based, so it serves both as the id suffix and as the position counted
            // for the 20-number delay.
            for (int i = 1; i <= tempphones.Length; i++)
            {
                bool ismobile = Common.DataValidate.IsMobile(tempphones[i - 1]);
                // The id prefix is the current time's default string with "-", spaces and ":"
                // removed, so its exact form depends on the server culture.
                string mmsid = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;
                if (ismobile && !mset.Contains(tempphones[i - 1]))
                {
                    // i counts every entry, including skipped ones, so the 2-second step only
                    // happens when the entry at position 20, 40, … is itself kept. The steps add
                    // up: positions 20 and 40 push later rows to AtTime + 4 s.
                    if (i % 20 == 0)
                    {
                        //每20个号码，下次应该执行时间延时2秒
                        nextexcutetime = nextexcutetime.AddSeconds(2);
                    }

                    #region 插入数据库

                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into tbl_mms_log(");
                    strSql.Append("MMsID,WeekIndex,mobile,taskid,userid,status,SendTime,TaskName,interfaceid)");
                    strSql.Append(" values (");
                    // The MMsID is the time prefix, then the number, then the position, e.g.
                    // prefix + "13800000000" + "3".
                    strSql.Append("'" + mmsid + tempphones[i - 1] + i + "',");
                    strSql.Append("" + weekIndex + ",");
                    strSql.Append("'" + tempphones[i - 1] + "',");
                    strSql.Append("'" + model.TaskID + "',");
                    strSql.Append("'" + model.UserId + "',");
                    strSql.Append("'0',");
                    // The time is written with the default DateTime string format of the server
                    // culture.
                    strSql.Append("'" + nextexcutetime + "',");
                    // Single quotes in the task name are doubled to keep the SQL literal intact;
                    // interfaceid is always 0 here.
                    strSql.Append("'" + (model.TaskName == null ? null : model.TaskName.Replace("'", "''")) + "',0)");
                    sql.Add(strSql.ToString());

                    #endregion
                }
            }// for循环
            // All inserts for the file are run as one transaction through ExecuteSqlTran.
            Common.DbHelperSQL.ExecuteSqlTran(sql);

        }


        Model.Log log = new Model.Log();

        log.ip = Common.Utils.GetIp();
        // The audit text uses the taskid parameter, which came from the same "taskid" query value.
        log.content = "彩信完成子任务成功" + taskid;
        log.userid = u.userid;

        new BLL.LogBLL().Add(log);

        StringBuilder strB = new StringBuilder();
        strB.Append("<script language='javascript'>");
        strB.AppendFormat("alert('{0}');", "完成子任务成功！");
        // Redirects back to this page filtered on the same task, so the updated status is shown.
        strB.AppendFormat("location.href='{0}'", "subdfmmstask.aspx?taskid=" + Request["taskid"]);
        strB.Append("</script>");
        Response.Write(strB.ToString());

        // Ends the response so Page_Load does not go on to build the list.
        Response.End();
    }
    public void stopTask(string taskid)
    {
        // Status 4 is shown as 终止 (stopped) in getList; the sub-task id again comes from the query
        // string.
        Common.DbHelperSQL.ExecuteSql("update tbl_mms_sub_task set status=4 where SubTaskID=@subtaskid", new System.Data.SqlClient.SqlParameter("@subtaskid", int.Parse(Request["subtaskid"])));
        // int.Parse(taskid) throws if the task id is missing or not numeric.
        Response.Write("<script language='javascript'>alert('终止子任务成功！');location.href='subdfmmstask.aspx?taskid=" + int.Parse(taskid) + "'</script>");
        Response.End();
    }
    /// <summary>
    /// Builds one table row per sub-task on the requested page and sets RecordCount and pageStr as
    /// side effects.
    /// </summary>
    public string getList()
    {
        //获取列表sqlmap
        string strreturn = "";
        // "1=1" lets an optional filter be appended with " and"; a non-numeric taskid becomes
        // taskid=0, which selects that id.
        string recordNumberWhere = " 1=1 ";
        //拼出where的条件
        string _html1 = "";
        string _html2 = "";
        // This local shadows the field; it receives the total from GetPageList and is copied to
        // RecordCount below.
        int recordCount = 0;
        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid))
        {
            recordNumberWhere += " and taskid=" + Common.DataConverter.StrToInt(taskid, 0) + "";
        }
        string recordColumns = "*";
        string recordorderby = "order by subtaskid desc";
        BLL.MMSTaskBLL bll = new BLL.MMSTaskBLL();
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.mmstask> li = bll.GetPageList(pageSize, PageIndex, recordNumberWhere, recordColumns, out recordCount, recordorderby);
        if ((li != null) && (li.Count > 0))
        {
            foreach (Model.mmstask model in li)
            {
                // A missing time or the 1900-1-1 default is shown as 立即发送 (send now); the IndexOf
                // test already covers the two exact matches.
                DateTime? time = model.AtTime;
                string at_time = time.ToString();
                if (string.IsNullOrEmpty(at_time) || at_time.Equals("1900-1-1") || at_time.Equals("1900-1-1 00:00:00") || (at_time.IndexOf("1900-1-1") != -1))
                { //等于空或者等于初始化日期，则替换为立即发送
                    at_time = "立即发送";
                }
                // Only waiting sub-tasks (status 0) get action links, each shown only when the
                // user holds its right (219, 812 to 815).
                if (model.Status == 0)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>等待发送</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a> | ";
                    }
                    if (base.checkright(812))
                    {
                        // Links call optuse with the action URL that Page_Load handles.
                        _html2 += "<a href='javascript:void(0);' onclick=\"optuse('subdfmmstask.aspx?action=finish&taskid=" + model.TaskID + "&subtaskid=" + model.SubTaskID + "')\">完成</a> |";
                    }
                    if (base.checkright(813))
                    {
                        _html2 += " <a href='javascript:void(0);' onclick=\"optuse('subdfmmstask.aspx?action=stop&taskid=" + model.TaskID + "&subtaskid=" + model.SubTaskID + "')\">终止</a> |";
                    }
                    if (base.checkright(814))
                    {
                        _html2 += " <a href='#' onclick=\"setpriority('设置优先级','" + model.SubTaskID + "');return false;\">优先级</a> |";
                    }
                    if (base.checkright(815))
                    {
                        _html2 += "  <a href='#' onclick=\"setinterface('设置通道','" + model.SubTaskID + "','" + model.InterfaceId + "');return false;\">通道</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 1)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>正在发送</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 2)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>已完成</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 3)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>手工完成</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 4)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>终止</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 5)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>暂停</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else if (model.Status == 6)
                {
                    _html1 = "<td>" + model.Priority + "</td><td>失败</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }
                else
                {
                    _html1 = "<td>" + model.Priority + "</td><td>未知</td>";
                    _html2 = "<td>";
                    if (base.checkright(219))
                    {
                        _html2 += "<a href='" + model.NoFileRelativePath + "'>下载号码</a>";
                    }
                    _html2 += "</td>";
                }

                // Cells in order: task id, channel name, company, priority, status, total count,
                // creation time, send time, task name and links.
                strreturn += "<TR><td style='padding-left:5px;'>" + model.TaskID + "</td><td>" + model.InterfaceName + "</td><td>" + model.company + "</td>" + _html1 + "<td>" + model.TotalCount + "</td><td>" + model.createtime + "</td><td>" + at_time + "</td><td>" + model.TaskName + "</td>" + _html2 + "</TR>";
            }
        }
        else
        {
            // Shown when the page has no sub-tasks; it spans the ten columns of a normal row.
            strreturn += "<TR style='padding-left:5px;'><td colspan='10'>暂无任务</td></TR>";
        }
        //分页
        RecordCount = recordCount;
        // The "page" value is parsed again here from HttpContext with the same fallback of 1.
        int page1 = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The taskid query is passed to the pager so page links keep the same task filter.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, page1, PageIndex, "taskid=" + taskid + "", "", "", "个任务信息");
        return strreturn;
    }
}
