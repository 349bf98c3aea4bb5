/*
 * Serves a plain-text download of parent-task phone numbers, one number per line. Only the first
 * request runs, and only from a logged-in session, and it reads the action parameter: "downall"
 * runs getList, "downck" runs getListcks, and any other value sends no download. Each list method
 * builds a SQL where clause from request values and narrows it by the current user's role, passing
 * text through SafeSql and numbers through SafeNumber or SafeIdList before joining them in. Both
 * fetch one very large page through TaskBLL and give it to CreateExcel, which writes the mobiles
 * column and ends the response. Page_Load must set u before either list method runs, because both
 * read u.usertype.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using BLL;
using Model;
using Common;
public partial class parentdftaskexcel : Base
{
    #region 定义
    /// <summary>
    /// Session user, cast in Page_Load; getList and getListcks read its usertype and userid, so it
    /// must be set first.
    /// </summary>
    public user u = null;
    /// <summary>
    /// A page this large makes the export return every matching row in a single page.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    string _table = "";
    string _month = "";
    string _company = "";
    string _status = "";
    string _mobile = "";
    string _endtime = "";
    string _starttime = "";
    string _userid = "";
    string _pageStr = "";
    string _account = "";
    string _isaudit = "";

    #endregion
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Postbacks skip everything, so only the first request for the page can trigger a
        // download.
        if (!IsPostBack)
        {
            #region 用户合法性检测

            object obj = Session["userinfo"];
            if (obj == null)
            {
                // With no session user the request goes to session.aspx and stops here, so the
                // cast further down only runs when a user is present.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //安全验证
            DataSecurity.ProcessRequest();

            #endregion

            u = (Model.user)Session["userinfo"];
            string actions = Request["action"];
            // The match is case-sensitive, so "DownAll" gives an empty response instead of a file.
            if (!string.IsNullOrEmpty(actions) && actions.Equals("downall"))
            {
                getList();
            }
            else if (!string.IsNullOrEmpty(actions) && actions.Equals("downck"))
            {
                getListcks();
            }
           
        }
    }


    public void getListcks()
    {
        string titles = "号码";
        // Starting from " 1=1 " lets every later filter begin with " and " whether or not an
        // earlier one was added.
        string strWhere = " 1=1 ";

        string isaudits = Request["isaudits"];
        // An isaudits value of "0" keeps unaudited tasks, "1" keeps those whose isaudit equals
        // CheckType.checkno, and any other value adds no audit filter.
        if (!string.IsNullOrEmpty(isaudits) && isaudits=="0")
        {
            strWhere += " and isaudit=0 ";
        }
        else if (!string.IsNullOrEmpty(isaudits) && isaudits == "1")
        {
            strWhere = strWhere + " and isaudit=" + (int)(CheckType.checkno);//用户审核失败
        }

        UserBLL userBll = new UserBLL();
        int recordCount;
        //判断登录角色权限
        if (u.usertype == UserType.business)
        {
            // Role scoping keeps only tasks whose owning user lists the current user in the column
            // for that role; user types not named here get no role restriction.
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.businessuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.financialuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.serviceuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.manageruserid + "=" + u.userid + ")";
        }

        string packageid = Request["taskid"];
        if (!string.IsNullOrEmpty(packageid))
        {
            // For example, taskid "5, x,7" becomes "in( 5,7)", and input with no valid id becomes
            // "in( 0)".
            strWhere += " and taskid in( " + SafeIdList(packageid) + ")";
        }
        // The value is also stored in the company property, which is why it is assigned without a
        // local declaration.
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            strWhere += " and userid in (select userid from " + TableName.user + " where company like '%" + SafeSql(company) + "%')";
        }

        string smstypes = Request["smstypes"];
        if (!string.IsNullOrEmpty(smstypes) && smstypes == "1")
        {
            // Keeps only tasks whose starttime is still in the future; this method has no branch
            // for "0".
            strWhere += " and starttime>getdate() ";
        }

        string fields = "*";
        string strOrder = " order by taskid asc";

        TaskBLL bll = new TaskBLL();
        // The page number comes from the request, with 1 passed as the fallback; with pageSize
        // this large, any page above 1 is normally empty.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // recordCount here is the local out variable, so the RecordCount property is not updated.
        List<parenttask> statusList = bll.GetPageParentTaskList(pageSize, PageIndex, strWhere, fields, out recordCount, strOrder);
        // The timestamp in the file name goes down to ten-thousandths of a second, so two exports
        // rarely share a name.
        CreateExcel(statusList, titles, "task" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".txt");
    }


    public void getList()
    {
        string titles = "号码";
        // Unlike getListcks, this export starts from the send states 0, 6, 7 and 8, and the issend
        // parameter below can narrow that further.
        string strWhere = " issend in(0,6,7,8) ";
        string isaudits = Request["isaudits"];
        if (!string.IsNullOrEmpty(isaudits) && isaudits == "0")
        {
            strWhere += " and isaudit=0 ";
        }
        else if (!string.IsNullOrEmpty(isaudits) && isaudits == "1")
        {
            strWhere = strWhere + " and isaudit=" + (int)(CheckType.checkno);//用户审核失败
        }

        UserBLL userBll = new UserBLL();
        int recordCount;
        //判断登录角色权限
        if (u.usertype == UserType.business)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.businessuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.financialuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.serviceuserid + "=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strWhere = strWhere + " and userid in(select userid from " + TableName.user + " where " + DbFields.User.manageruserid + "=" + u.userid + ")";
        }

        isaudit = Request["isaudit"];
        if (!string.IsNullOrEmpty(isaudit))
        {
            // This is separate from isaudits, so both audit conditions can be in the clause at the
            // same time.
            strWhere += " and isaudit=" + SafeNumber(isaudit);
        }
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            strWhere += " and userid in (select userid from " + TableName.user + " where account like '%" + SafeSql(account) + "%')";
        }
        //参数id
        userid = Request["userid"];
        if (!string.IsNullOrEmpty(userid))
        {
            // SafeNumber turns a non-numeric userid into 0, so bad input matches no user instead
            // of breaking the query.
            strWhere += " and userid=" + SafeNumber(userid);
        }
        string issend = Request["issend"];
        if (!string.IsNullOrEmpty(issend))
        {
            strWhere += " and issend=" + SafeNumber(issend);
        }
        taskidcheck = Request["taskidcheck"];
        if (!string.IsNullOrEmpty(taskidcheck))
        {
            strWhere += " and taskid =" + SafeNumber(taskidcheck);
        }
        scontent = Request["scontent"];
        if (!string.IsNullOrEmpty(scontent))
        {
            // The search text is trimmed before escaping, but smobile below is not.
            strWhere += " and msgcontent like '%" + SafeSql(scontent.Trim()) + "%'";
        }
        smobile = Request["smobile"];
        if (!string.IsNullOrEmpty(smobile))
        {
            strWhere += " and mobiles like '%" + SafeSql(smobile) + "%'";
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            // The dates go in as quoted strings with doubled quotes, so the database parses them
            // against createTime.
            strWhere += " and createTime>='" + SafeSql(starttime) + "'";
        }
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            strWhere += " and createTime<='" + SafeSql(endtime) + "'";
        }

        string smstypes = Request["smstypes"];
        if (!string.IsNullOrEmpty(smstypes) && smstypes == "0")
        {
            // Both comparisons include the boundary, so a task starting exactly now matches either
            // "0" or "1".
            strWhere += " and starttime<=getdate() ";
        }
        if (!string.IsNullOrEmpty(smstypes) && smstypes == "1")
        {
            strWhere += " and starttime>=getdate() ";
        }



        string fields = "*";
        string strOrder = " order by taskid asc";
        TaskBLL bll = new TaskBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<parenttask> statusList = bll.GetPageParentTaskList(pageSize, PageIndex, strWhere, fields, out recordCount, strOrder);
        CreateExcel(statusList, titles, "task" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".txt");
    }

    private static string SafeSql(string value)
    {
        // Doubling single quotes keeps text inside its SQL literal; for example O'Neil becomes
        // O''Neil. A null value becomes an empty string.
        return value == null ? "" : value.Replace("'", "''");
    }

    private static string SafeNumber(string value)
    {
        long number;
        // For example " 42 " becomes "42" and "4a" becomes "0"; callers check IsNullOrEmpty first,
        // because Trim would throw on null.
        return long.TryParse(value.Trim(), out number) ? number.ToString() : "0";
    }

    private static string SafeIdList(string value)
    {
        List<string> ids = new List<string>();
        foreach (string part in value.Split(','))
        {
            long id;
            if (long.TryParse(part.Trim(), out id))
                ids.Add(id.ToString());
        }
        // Tokens that do not parse are dropped, and "0" is used when none remain so the "in( )"
        // clause is still valid.
        return ids.Count > 0 ? string.Join(",", ids) : "0";
    }

    #region 生成excel
    /// <summary>
    /// 导出任务下载excel
    /// </summary>
    /// <param name="statusList">导出的数据</param>
    /// <param name="titles">标题</param>
    /// <param name="FileName">保存文件名称</param>
    public void CreateExcel(List<parenttask> statusList, string titles, string FileName)
    {
        HttpResponse response = this.Page.Response;
        response.ContentType = "text/html";
        // The numbers are written in GB2312, as set here.
        response.ContentEncoding = Encoding.GetEncoding("GB2312");//设置输出流为简体中文
        // The attachment disposition makes the browser save the output under FileName rather than
        // display it.
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string str;

        str = "";
        if (statusList != null && statusList.Count > 0)
        {
            for (int j = 0; j < statusList.Count; j++)
            {
                // mobiles holds numbers separated by commas, and each task is written as it is
                // read; for example "138,139" is written as "138\r\n139\r\n".
                str = statusList[j].mobiles.Replace(",","\r\n") + "\r\n";
                response.Write(str);
                str = "";

            }
        }

        // Ending the response stops the page's own markup from being added after the numbers in
        // the file.
        response.End();
    }


    #region 属性定义

    public string table
    {
        get { return _table; }
        set { _table = value; }
    }


    public string month
    {
        get { return _month; }
        set { _month = value; }
    }


    public string status
    {
        get { return _status; }
        set { _status = value; }
    }


    public string company
    {
        get { return _company; }
        set { _company = value; }
    }


    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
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

    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    /// <summary>
    /// getList and getListcks set this from the page request parameter before fetching.
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }


    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    /// <summary>
    /// Backing field for RecordCount; the list methods use a local out variable with the same name,
    /// so this value stays 0 in this file.
    /// </summary>
    int recordCount = 0;

    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    string _taskidcheck = "";

    /// <summary>
    /// getList sets this from the taskidcheck parameter and matches it exactly against taskid.
    /// </summary>
    public string taskidcheck
    {
        get { return _taskidcheck; }
        set { _taskidcheck = value; }
    }

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }

    string _scontent = "";
    public string scontent
    {
        get { return _scontent; }
        set { _scontent = value; }
    }

    string _smobile = "";
    public string smobile
    {
        get { return _smobile; }
        set { _smobile = value; }
    }

    public string isaudit
    {
        get { return _isaudit; }
        set { _isaudit = value; }
    }

    #endregion
    #endregion
}
