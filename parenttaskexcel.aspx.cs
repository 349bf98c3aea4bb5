/*
 * Exports finished parent tasks as a downloadable CSV file encoded in GB2312 when the page is
 * first requested. Page_Load checks for a session user and stores it in u, then calls getList.
 * getList builds a SQL where clause from the user's type and the request filters, fetches the
 * matching rows through TaskBLL in one large page, and hands them to CreateExcel. CreateExcel
 * writes a header row and one line per task straight to the response, then ends it. Both getList
 * and CreateExcel pick their column set with checkright(231), so the header and the data rows stay
 * in step only while both checks agree.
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
using Common;
using Model;
using BLL;

public partial class excel_parenttaskexcel : Common.Base
{
    /// <summary>
    /// Set from the session in Page_Load before getList runs; getList reads usertype and userid
    /// from it.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Large page size so the single page that getList fetches can hold up to this many matching
    /// rows.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    private int recordCount;
    private string _table = "";//表名
    private string _month = "";//月份
    private string _company = "";//公司
    private string _status = "";//状态
    private string _mobile = "";//手机号
    /// <summary>
    /// getList overwrites endtime and starttime with the request values or with its defaults, so
    /// after the call they hold the range that was queried.
    /// </summary>
    private string _endtime = "";//截至时间
    private string _starttime = "";//开始时间
    private string _userid = "";//用戶
    private string _pageStr = "";//分页
    /// <summary>
    /// 表名
    /// </summary>
    public string table
    {
        get
        {
            return _table;
        }
        set
        {
            _table = value;
        }
    }
    /// <summary>
    /// 月份
    /// </summary>
    public string month
    {
        get
        {
            return _month;
        }
        set
        {
            _month = value;
        }
    }
    /// <summary>
    /// 状态
    /// </summary>
    public string status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
        }
    }
    /// <summary>
    /// 公司
    /// </summary>
    public string company
    {
        get
        {
            return _company;
        }
        set
        {
            _company = value;
        }
    }

    /// <summary>
    /// 手机号
    /// </summary>
    public string mobile
    {
        get
        {
            return _mobile;
        }
        set
        {
            _mobile = value;
        }
    }

    /// <summary>
    /// 截至时间
    /// </summary>
    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }
    /// <summary>
    /// 开始时间
    /// </summary>
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }
    /// <summary>
    /// 用户
    /// </summary>
    public string userid
    {
        get
        {
            return _userid;
        }
        set
        {
            _userid = value;
        }
    }
    /// <summary>
    ///页码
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
    /// 分页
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
    //页面初始化时调用
    protected void Page_Load(object sender, EventArgs e)
    {
        // The export runs only on the first request; a postback produces no file.
        if (!IsPostBack)
        {
            object user = Session["userinfo"];
            if (user == null)
            {//如果为空跳转到登录页
                // Server.Transfer hands the request to the session page and stops this one, so the
                // code below runs only when a user is in session.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)this.Session["userinfo"];
            //根据菜单传过来的动作调用具体方法
            string action = Request["action"];
            getList();
        }
    }
    /// <summary>
    /// 获取列表
    /// </summary>
    /// <returns></returns>
    public void getList()
    {
        // The longer title list adds one column after the error count. It matches the extra klnum
        // field that CreateExcel writes under the same right check.
        string tits = "ID,发送者,状态,优先级,总量,计费数,错号数,提交时间,发送时间,内容";
        if (this.checkright(231))
        {
            tits = "ID,发送者,状态,优先级,总量,计费数,错号数,其他数量,提交时间,发送时间,内容";
        }
        // The base filter keeps only issend values 2, 3 and 4. A request filter such as issend=1
        // is ANDed on top of it and so returns no rows.
        string where = " (issend=2 or issend=3 or issend=4) ";
        new BLL.UserBLL();
        int totalCount = 0;
        // Limits rows to users linked to the current user through the field for that role. Finance
        // users, and any other user type, get no extra limit.
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        { }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        string account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and account='" + SqlText(account) + "'";
        }
        string userid = Request["userid"];
        // Numeric filters are appended only when IsNumber accepts the value; any other value is
        // ignored, not rejected.
        if (!string.IsNullOrEmpty(userid) && IsNumber(userid))
        {
            where += " and userid=" + userid + "";
        }
        string taskid = Request["taskid"];
        if (!string.IsNullOrEmpty(taskid) && IsNumber(taskid))
        {
            where += " and TaskID=" + taskid + "";
        }
        string isaudit = Request["isaudit"];
        if (!string.IsNullOrEmpty(isaudit) && IsNumber(isaudit))
        {
            where += " and isaudit=" + isaudit + "";
        }
        string issend = Request["issend"];
        if (!string.IsNullOrEmpty(issend) && IsNumber(issend))
        {
            where += " and issend=" + issend + "";
        }
        string msgcontent = Request["msgcontent"];
        // Matches the text anywhere in the message, because % is placed on both sides of the LIKE
        // pattern.
        if (!string.IsNullOrEmpty(msgcontent))
        {
            where += " and msgcontent like '%" + SqlText(msgcontent) + "%'";
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            where += " and createtime>='" + SqlText(starttime) + "'";
        }
        else
        {
            // Without a start time, the range begins at midnight today, in the form yyyy-MM-dd
            // 00:00:00. The end time defaults to the current second, so a request with no dates
            // exports today's tasks up to now.
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
            where += " and createtime>='" + starttime + "'";
        }
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            where += " and createtime<='" + SqlText(endtime) + "'";
        }
        else
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            where += " and createtime<='" + endtime + "'";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where company like '%" + SqlText(company) + "%')";
        }
        string fields = "*";
        string orderby = "order by taskid desc";
        BLL.TaskBLL bll = new BLL.TaskBLL();
        // Page number comes from the request, with 1 passed as the default.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.parenttask> ls = bll.GetPageParentTaskLogList(pageSize, PageIndex, where, fields, out totalCount, orderby);
        // The timestamp goes down to ten-thousandths of a second, which keeps file names apart
        // between quick repeated exports.
        string fileName = "task" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".csv";

        CreateExcel(ls, tits, fileName);
    }
    private static string SqlText(string value)
    {
        // Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        // a'b becomes a''b; null is returned as null.
        return value == null ? null : value.Replace("'", "''");
    }
    private static bool IsNumber(string value)
    {
        long number;
        // long.TryParse with its default style also accepts a leading sign and surrounding
        // whitespace, so "-5" passes; null or empty input returns false.
        return long.TryParse(value, out number);
    }
    public void CreateExcel(List<parenttask> statusList, string titles, string FileName)
    {
        HttpResponse resp = this.Page.Response;
        resp.ContentType = "text/csv";
        // The Chinese headers and status labels are written as GB2312 bytes.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string tit = "";
        string tits = "";
        string[] columns = titles.Split(",".ToCharArray());
        for (int i = 0; i < columns.Length; i++)
        {
            // The last header name is followed by \n and the others by a comma, so "ID,发送者"
            // becomes "ID,发送者\n". Data rows end with \r\n instead.
            if (i == columns.Length - 1)
                tit += columns[i] + "\n";
            else
                tit += columns[i] + ",";
        }
        //第一行
        resp.Write(tit);
        if (statusList != null && statusList.Count > 0)
        {
            foreach (parenttask sl in statusList)
            {
                string starttime = sl.startTime;
                string err = "";
                string restore = "";
                string issend = "";
                // The return label appears only inside the auto-complete status. issend 2 with
                // isrestore 1 gives 自动完成(已返还); any other isrestore gives 自动完成().
                if (sl.isrestore == 1)
                {
                    restore = "已返还";
                }
                if (sl.issend == 2)
                {
                    issend += "自动完成(" + restore + ")";
                }
                else if (sl.issend == 3)
                {
                    issend += "终止发送";
                }
                else if (sl.issend == 4)
                {
                    issend += "手动完成";
                }
                int num = 0;
                // Terminated tasks (issend 3) export 0 in the billed column whatever sl.num holds.
                if (sl.issend == 3)
                {
                    num = 0;
                }
                else
                {
                    num = sl.num;
                }
                if (this.checkright(231))
                {
                    // Field order must match the header, with klnum between errnum and createTime.
                    // ASCII commas in the content become full-width commas and line breaks are
                    // removed, so the message stays one field on one CSV line.
                    tits += sl.taskID + "," + sl.account + "," + issend + "," + sl.priority + "," +
                    sl.msgCount + "," + num + err + "," + sl.errnum + "," +sl.klnum+"," + sl.createTime + "," + starttime + "," +
                    sl.msgContent.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";

                }
                else
                {
                    tits += sl.taskID + "," + sl.account + "," + issend + "," + sl.priority + "," +
                    sl.msgCount + "," + num + err + "," + sl.errnum + "," + sl.createTime + "," + starttime + "," +
                    sl.msgContent.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\r\n";
                }
                // Each row is written as soon as it is built, and tits is cleared so the next row
                // does not repeat it.
                resp.Write(tits);
                tits = "";
            }
        }
        // Ends the response after the last row so that no page markup is appended to the file.
        resp.End();
    }

}
