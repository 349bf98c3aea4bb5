/*
 * Lists parent MMS tasks (ismms=2, status 0 or 5) as HTML table rows, with a pager and a dropdown
 * of the current user and their sub-users, and handles two query actions: "send" sets a task's
 * status back to 0, and "download" streams the task's MM file as a zip. All work runs only on the
 * first, non-postback request. The session user is loaded into u before any action or list method
 * runs, because they all read u. When the user's parentuserid is not 0, the queries are limited to
 * that user's own rows and those of users whose parentuserid is theirs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Common;
using Model;
using BLL;
using System.Text;
using SeldeVan.MMs.MMLib;
using System.IO;

public partial class mnsparentdftask :Base
{
    /// <summary>
    /// Current user taken from Session["userinfo"]; sendTask, getUser, getList and downloagMms read
    /// its userid, parentuserid and isdownload.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object tmpObj = Session["userinfo"];
            if (tmpObj == null)
            {
                // Server.Transfer ends the current request by default, so the session cast below
                // is not reached without a logged-in user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                // An absent action becomes "", so the Equals checks below cannot throw and the
                // page only renders the lists.
                action = "";
            }
            // Actions run before the lists are built, so a task that was just sent already shows
            // in this response's list.
            if (action.Equals("send"))
            {
                sendTask(Request["taskid"]);
            }
            else if (action.Equals("download"))
            {
                // On every path, success or refusal, downloagMms calls Response.End, so the lists
                // below are not built.
                downloagMms(Request["taskid"]);
            }
            // Both results are HTML strings kept in ViewState for the page markup.
            ViewState["userList"] = getUser();
            ViewState["taskList"] = getList();
        }
    } 
  
    /// <summary>
    /// Ignores a non-numeric id; for userid 7 and taskid 12 the restricted SQL reads "... where
    /// taskid=12 and userid in (select userid from tbl_user where userid=7 or parentuserid=7)".
    /// </summary>
    public void sendTask(string taskid)
    {
        int id;
        if (!int.TryParse(taskid, out id))
        {
            return;
        }
        InterfaceBLL bll = new InterfaceBLL();
        string sql = "update tbl_mms_task set status=0 where taskid=" + id;
        if (u.parentuserid != 0)
        {
            sql = sql + " and userid in (select userid from tbl_user where userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        }
        bll.Update(sql);
    }
    private int pageSize = 30;          //每页显示的行数(基本不变)
    private int pageIndex = 1;          //当前显示的页

    /// <summary>
    /// Set in getList from the "page" request value, defaulting to 1.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private string _taskName = "";
    public string taskName
    {
        get { return _taskName; }
        set { _taskName = value; }
    }
    private string _endtime = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    private string _starttime = "";
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _pageStr = "";
    /// <summary>
    /// Pager HTML, appended to by getList.
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    private string _Taskid = "";
    public string TaskID
    {
        get { return _Taskid; }
        set { _Taskid = value; }
    }
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
   
    /// <summary>
    /// Builds option tags for the user and their direct sub-users, led by an empty-valued "all"
    /// option; the "userid" request value marks the selected one.
    /// </summary>
    private string getUser()
    {
        string userid = Request["userid"];
        if (string.IsNullOrEmpty(userid))
        {
            userid = "";
        }
        string strWhere = "";
        strWhere = " (userid=" + u.userid + " or parentuserid="+u.userid+")";
        UserBLL bll = new UserBLL();
        string str = "<option value=''>全部</option>";
        DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            // Only a null result or a dataset with no tables reaches this; an empty table yields
            // just the "all" option.
            return "<option value=''>暂无下级用户</option>";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            if (userid.Equals(row["userid"].ToString()))
            {
                str += "<option value=\"" + row["userid"] + "\" selected='selected'>" + HttpUtility.HtmlEncode(Convert.ToString(row["realname"])) + "</option>";
            }
            else
            {
                str += "<option value=\"" + row["userid"] + "\">" + HttpUtility.HtmlEncode(Convert.ToString(row["realname"])) + "</option>";
            }
        }
        return str;
    }
    private string _Account = "";
    public string Account
    {
        get { return _Account; }
        set { _Account = value; }
    }
    /// <summary>
    /// Builds the filtered, paged query (30 rows per page, newest taskid first), renders one row
    /// per task and fills RecordCount and pageStr.
    /// </summary>
    public String getList()
    {
        String haveLine = "";
        string where = " ( status=0 or status=5) and ismms=2 ";
        int totalCount;
        if (u.parentuserid != 0) //上级可以看自己下属的
        {
            where = where + " and (userid=" + u.userid + " or parentuserid=" + u.userid + ")";
        }
        Account = Request["account"];
        if (!string.IsNullOrEmpty(Account))
        {
            where = where + " and userid in (select userid from tbl_user where account='" + Account.Replace("'", "''") + "')";
        }
        string fileds = "*";
        string orderby = "order by taskid desc";
        ParentMMSTaskBLL bll = new ParentMMSTaskBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.parentmmstask> ds = bll.GetPageParentList(pageSize, PageIndex, where, fileds, out totalCount, orderby);
        if (ds != null && ds.Count>0)
        {
            foreach(Model.parentmmstask model in ds)
            {
                String atime = model.AtTime.ToString();
                // A scheduled time on 1900-1-1 means no schedule, so the row shows immediate
                // sending; the IndexOf test alone already covers the two exact matches.
                if (string.IsNullOrEmpty(atime) || atime.Equals("1900-1-1") || atime.Equals("1900-1-1 00:00:00") || atime.IndexOf("1900-1-1") != -1)
                {
                    atime = "立即发送";
                }
                haveLine += "<TR><td style='padding-left:5px;'>" + model.TaskID + "</td><td>"+HttpUtility.HtmlEncode(Convert.ToString(model.RealName))+"</td><td>" + model.TotalCount + "</td><td><font color='#ff9900'>" + model.CreateTime + "</font></td><td><font color='#ff9900'>" + atime + "</font></td><td>" + HttpUtility.HtmlEncode(Convert.ToString(model.TaskName)) + "</td>";
                // The number-file and export links appear only for users whose isdownload is 1.
                if (u.isdownload == 1)
                {
                    haveLine += "<td><a href='" + model.NoFileRelativePath + "'>下载号码</a> <a href='parentdfmmstask.aspx?action=download&taskid=" + model.TaskID + "'>导出</a></td>";
                }
                haveLine += "</TR>";
            }

        }
        else
        {
            haveLine += "<TR><td colspan='10'>暂无任务</td></TR>";
        }
        RecordCount = totalCount;
        // Re-reads the same "page" value for the pager, whose links carry the account filter
        // forward.
        int page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        pageStr += Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "account=" + Account, "", "", "个任务信息");

        return haveLine;
    }
    //彩信号码打包下载
    public void downloagMms(string taskid)
    {
        // Only the task's owner may download; anyone else gets an alert and is sent back. The
        // stored MM file is opened, turned into MM7 content, zipped and sent as an attachment.
        ParentMMSTaskBLL tbll = new ParentMMSTaskBLL();
        Model.parentmmstask tmodel = tbll.GetModel(int.Parse(taskid));
        if (tmodel.UserID != u.userid)
        {
            Response.Write("<script type='text/javascript'>alert('你无权下载！');history.back();</script>");
            Response.End();
            return;
        }
        string fileName = tmodel.MMFilePath;
        if (File.Exists(fileName))
        {
            SeldeVan.MMs.MMLib.MMFile file = MMFile.Open(fileName);
            List<Common.MM7Content> mm7s = MMFileToZipHelper.GenerateContentList(file);
            byte[] ms = Common.MMFileToZipHelper.ZipMMFile(mm7s);
            Response.ContentType = "application/x-zip-compressed";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            // The task name is URL-encoded so non-ASCII names survive in the header.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(tmodel.TaskName) + ".zip");
            Response.BinaryWrite(ms);
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('彩信文件不存在！');history.back();</script>");
            Response.End();
        }
    }
}
