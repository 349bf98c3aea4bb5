/*
 * Lists parent MMS tasks as HTML table rows and lets a top-level account stop, finish or pause
 * one. On a first request Page_Load checks the session user and runs request filtering. It then
 * passes the action query parameter to stopTask, finishTask or pauseTask, and stores the HTML from
 * getList in ViewState. getList also sets RecordCount and pageStr, so those properties hold their
 * values only after it runs. The field u, set in Page_Load, is read by each action method, getList
 * and getUser.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Model;
using Common;
using BLL;

public partial class mnsparentzztask : Common.Base 
{
    /// <summary>
    /// Session user; it is only assigned inside the first-request branch of Page_Load, so it stays
    /// null on postbacks.
    /// </summary>
    public Model.user u = null;
    /// <summary>
    /// Backing field for RecordCount; getList stores the pages out value of GetPageParentList here.
    /// </summary>
    private int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs on the first request only; postbacks keep the list already held in
        // ViewState.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();//防sql注入

            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (String.IsNullOrEmpty(action)) action = "";
            // Only users whose parentuserid is 0 can trigger an action; everyone else just gets
            // the list.
            if (u.parentuserid == 0)
            {
                if (action.Equals("stop"))
                {
                    stopTask(Request["taskid"]);
                }
                else if (action.Equals("finish"))
                {
                    finishTask(Request["taskid"]);
                }
                else if (action.Equals("pause"))
                {
                    pauseTask(Request["taskid"]);
                }
            }
            // The list is built after any action, so it shows the updated task state.
            ViewState["taskList"] = getList();
        }
    }

    //完成任务
    public void finishTask(string taskid)
    {
        InterfaceBLL interfacebll = new InterfaceBLL();
        // int.Parse throws on a missing or non-numeric taskid, so no SQL runs for a bad id.
        interfacebll.Update("update tbl_mms_task set status=4,success=TotalCount where taskid=" + int.Parse(taskid));//将主任务置为成功
        //----------------------------------------------将未完成的任务清掉
        Model.parentmmstask model = new BLL.ParentMMSTaskBLL().GetModel(int.Parse(taskid));//查询父任务
        // Only sub-tasks still at status 0 are expanded into log rows.
        List<mmstask> mmslist = new BLL.MMSTaskBLL().GetModelList(" status=0 and taskid=" + int.Parse(taskid));
        foreach (mmstask mmsmodel in mmslist)
        {
            string noFilePath = mmsmodel.NoFilePath;//子任务号码文件物理路径

            //将电话号码从子任务中扣除
            if (File.Exists(noFilePath))
            {
                FileStream nofs = new FileStream(noFilePath, FileMode.Open);
                StreamReader nisr = new StreamReader(nofs);
                // Turns line breaks into commas and merges repeats; for example "a\r\n\r\nb"
                // becomes "a,,b" and then "a,b".
                string allmobiles = nisr.ReadToEnd().Replace("\r\n", ",").Replace(",,,", ",").Replace(",,", ",");
                nisr.Close();

                MobileSet mobileset = new MobileSet();
                // Numbers listed in the parent task's DeductMobiles are skipped when the log rows
                // are written.
                mobileset.FromString(model.DeductMobiles);

                string[] mobileArr = allmobiles.Split(",".ToCharArray());

                DateTime sendTime = model.AtTime;
                List<string> sqlList = new List<string>();
                // i is 1-based and is appended to the timestamp, so ids made within the same
                // second still differ; the mobile number is then appended too.
                for (int i = 1; i <= mobileArr.Length; i++)
                {
                    bool ismobilevalid = DataValidate.IsMobile(mobileArr[i - 1]);
                    // DateTime.Now.ToString() follows the current culture, so the digits left
                    // after removing '-', ' ' and ':' depend on server settings.
                    string mmsid = DateTime.Now.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + i;

                    // Invalid numbers and deducted numbers get no log row.
                    if (ismobilevalid && !mobileset.Contains(mobileArr[i - 1]))
                    {
                        StringBuilder sqlstrs = new StringBuilder();
                        sqlstrs.Append("insert into tbl_mms_log(");
                        sqlstrs.Append("MMsID,mobile,TaskID,userid,status,SendTime,TaskName)");
                        sqlstrs.Append(" values (");
                        sqlstrs.Append("'" + mmsid + mobileArr[i - 1] + "'" + ",'" + mobileArr[i - 1] + "',");
                        sqlstrs.Append("'" + model.TaskID + "',");
                        sqlstrs.Append("'" + model.UserID + "',");
                        sqlstrs.Append("'" + 0 + "',");
                        sqlstrs.Append("'" + sendTime + "',");
                        sqlstrs.Append("'" + (model.TaskName ?? "").Replace("'", "''") + "')");
                        sqlList.Add(sqlstrs.ToString());
                    }
                }
                // The inserts for one number file are sent together through ExecuteSqlTran.
                DbHelperSQL.ExecuteSqlTran(sqlList);
            }
        }
        // This runs after the loop because the loop selected the sub-tasks by status 0; it then
        // sets those same sub-tasks to status 3.
        interfacebll.Update("update tbl_mms_sub_task set status=3,success=TotalCount where status=0 and taskid=" + int.Parse(taskid));
        Model.Log logmodel = new Model.Log();
        logmodel.ip = Utils.GetIp();
        logmodel.content = "完成父任务" + taskid;
        logmodel.userid = u.userid;
        new LogBLL().Add(logmodel);
    }

    //暂停
    public void pauseTask(string taskid)
    {
        Model.Log model = new Model.Log();
        model.ip = Utils.GetIp();
        model.content = "暂停任务" + taskid;
        model.userid = u.userid;
        new LogBLL().Add(model);

        InterfaceBLL interfacebll = new InterfaceBLL();
        int id;
        // Unlike the other actions, a non-numeric id here is logged but causes no update and no
        // exception.
        if (int.TryParse(taskid, out id))
        {
            interfacebll.Update("update tbl_mms_task set status=5 where taskid=" + id);
        }
    }

    public void stopTask(string taskid)
    {
        Model.Log modell = new Model.Log();
        modell.ip = Utils.GetIp();
        modell.content = "终止任务" + taskid;
        modell.userid = u.userid;
        new LogBLL().Add(modell);

        // The parent task is loaded to supply its owner's UserID to StopZZMMSTask.
        Model.parentmmstask model = new BLL.ParentMMSTaskBLL().GetModel(int.Parse(taskid));//查询父任务
        int tatol = 0;
        new BLL.ParentMMSTaskBLL().StopZZMMSTask(int.Parse(taskid), model.UserID, out tatol);
    }

    //查询用户
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid)) userid = "";
        string strWhere = "";
        // Matches the current user and any user whose parentuserid is the current user.
        strWhere = " (userid=" + u.userid + " or parentuserid=" + u.userid + ")";//用户本身及其下级
        UserBLL b = new UserBLL();
        string strList = "<option value=''>全部</option>";
        DataSet dv = b.GetList(strWhere);
        // A null or table-less result gives a single placeholder option instead of the list.
        if (dv == null || dv.Tables.Count == 0)
        {
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow drv in dv.Tables[0].Rows)
        {
            // The option whose id equals the userid query parameter is marked selected; values and
            // names are HTML-encoded.
            if (userid.Equals(drv["userid"].ToString()))
            {
                strList += "<option value=\"" + HttpUtility.HtmlEncode(drv["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(drv["realname"].ToString()) + "</option>";
            }
            else
            {
                strList += "<option value=\"" + HttpUtility.HtmlEncode(drv["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(drv["realname"].ToString()) + "</option>";
            }
        }
        return strList;
    }

    /// <summary>
    /// 当前页
    /// </summary>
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

    /// <summary>
    /// Rows per page passed to both GetPageParentList and PageShow.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;

    string _pageStr = "";
    /// <summary>
    /// 分页控件的输出
    /// </summary>
    public string pageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }

    string _Account = "";

    /// <summary>
    /// 查询用户
    /// </summary>
    public string Account
    {
        set { _Account = value; }
        get { return _Account; }
    }

    public string getList()
    {
        string liststr = "";

        // Only parent tasks with status 1 and ismms 2 are listed.
        string strWhere = "( status=1) and ismms=2 ";//父任务

        // Sub-accounts see only their own tasks and those of their direct child users; top-level
        // users see all.
        if (u.parentuserid != 0)//父id对于多级用户显示
        {
            strWhere += " and (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        }

        Account = Request["account"];
        if (!string.IsNullOrEmpty(Account))
        {
            // Single quotes are doubled so the account value stays inside the SQL string literal.
            strWhere += " and userid in (select userid from tbl_user where account='" + Account.Replace("'", "''") + "')";
        }

        int pages = 0;
        string strFild = "*";
        string strOrder = "order by taskid desc";

        ParentMMSTaskBLL parentMmsTaskBLL = new ParentMMSTaskBLL();
        //used to trim the results for a specific page
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.parentmmstask> list = parentMmsTaskBLL.GetPageParentList(pageSize, PageIndex, strWhere, strFild, out pages, strOrder);
        if (list != null && list.Count > 0)
        {
            foreach (Model.parentmmstask row in list)
            {
                string createtime = row.CreateTime.ToString();
                // A CreateTime whose text contains "1900-1-1" is shown as "立即发送" in the second
                // time column, while the first column shows the raw value.
                if (String.IsNullOrEmpty(createtime) || createtime.Equals("1900-1-1") ||
                    createtime.Equals("1900-1-1 00:00:00") || createtime.IndexOf("1900-1-1") != -1)
                {
                    createtime = "立即发送";
                }
                // RealName and TaskName are HTML-encoded; TaskID and TotalCount are numbers
                // written as they are.
                liststr += "<TR><td style='padding-left:5px;'> " + row.TaskID + "</td><td>" + HttpUtility.HtmlEncode(row.RealName) + "</td><td>" + row.TotalCount +
                    "</td><td><font color='#ff9900'>" + row.CreateTime + "</font></td><td><font color='#ff9900'>" + createtime + "</font></td><td>" + HttpUtility.HtmlEncode(row.TaskName) + "</td>";

                liststr += "<td> <a href='" + HttpUtility.HtmlEncode(row.NoFileRelativePath) + "'>下载号码</a></td>";

                liststr += "</TR>";
            }
        }
        else
        {
            liststr += "<TR><td colspan='10'>暂无任务</td></TR>";
        }
        // The closing table tags are always appended, so the table's opening tags have to come
        // from the page markup.
        liststr += "</TBODY></TABLE>";

        RecordCount = pages;
        //分页部分
        //生成分页器
        int pageIndex = DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        // The account filter goes into the pager links so that changing page keeps it; a null
        // pager result becomes an empty string.
        pageStr = MyPage.PageShow(pageSize, RecordCount, pageIndex, PageIndex, "account=" + Account, "", "", "个任务信息") ?? "";

        return liststr;
    }
}
