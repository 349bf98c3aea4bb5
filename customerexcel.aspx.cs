/*
 * On the first request to the page, it checks for a logged-in user in session, builds a filter
 * from query parameters and fetches that user's clients through ClientBLL as one very large page.
 * It then streams them as a GB2312-encoded CSV download. Page_Load must set u before calling
 * getList, because the filter reads u.userid. getList hands the list to CreateExcel, which writes
 * a header line, then one line per client, and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BLL;
using Model;
public partial class excel_customerexcel : Common.Base
{
    /// <summary>
    /// The logged-in user taken from session in Page_Load; getList depends on it being set first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Set so large that a single page holds every matching row, so the export is effectively
    /// unpaged.
    /// </summary>
    int pageSize = 100000000;
    private int pageIndex = 1;
    //码表名
    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    //定义属性接收页码
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private string _pageStr = "";
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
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
    /// Filled through the out parameter of GetPageList in getList.
    /// </summary>
    private int recordCount;//总的记录数
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        
        if (!IsPostBack)
        {
            // A missing session entry sends the request to the shared session page instead of
            // exporting.
            object ss = Session["userinfo"];
            if (ss == null)
            {  //转跳统一URL
                Server.Transfer("../session.aspx");
                Response.End();

            }
            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            string action = Request["action"];

            getList();
        }
        
    }

    public void getList()
    {
        string[] arrTitle = new string[] { "姓名", "称呼", "联系手机", "生日", "QQ", "EMAIL", "邮编", "公司名称", "公司电话", "联系地址","备注" };
        // Starting with 1=1 lets each optional filter append " and (...)" without checking whether
        // it is the first one.
        string where = " 1=1 ";
        // A non-numeric groupid converts to 0 rather than failing.
        if (!string.IsNullOrEmpty(Request["groupid"]))
        {
            string groupid = Request["groupid"];
            where += " and ( groupid=" + DataConverter.StrToInt(Request["groupid"], 0) + " )";
        }
        if (!string.IsNullOrEmpty(Request["clientname"]))
        {
            string clientname = Request["clientname"];
            where += " and ( clientname like '%" + Request["clientname"].Replace("'", "''") + "%' )";
        }

        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            string mobile = Request["mobile"];
            where += " and ( mobile like '%" + Request["mobile"].Replace("'", "''") + "%' )";
        }

        where += " and ( userid=" + u.userid + " )";
        string colllist = "*";
        string orderby = "order by clientid desc";

        BLL.ClientBLL bll = new BLL.ClientBLL();

        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Client> list = bll.GetPageList(pageSize, PageIndex, where, colllist, out recordCount, orderby);
        // The hh format is a 12-hour clock, so 13:05:09.1234 gives client0101050912340.csv-style
        // names with hour 01.
        CreateExcel(list, arrTitle, "client" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");


    }


    public void CreateExcel(List<Client> statusList, string[] title, string FileName)
    {

        #region 创建Excel文件的方法
        System.Web.HttpResponse resp;
        resp = Page.Response;
        resp.ContentType = "text/csv";

        // The Chinese titles and data are written as GB2312 bytes.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string QZH = "";
        string ycolumn = "";
        // Titles are joined with commas and end with a newline, so A, B, C gives "A,B,C\n". Their
        // order must match the field order used for each row.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                ycolumn = ycolumn + title[i] + "\n";
            }
            else
            {
                ycolumn = ycolumn + title[i] + ",";
            }
        }
        resp.Write(ycolumn);

       
        // A null list produces a file with only the header line.
        if (statusList != null)
        {
            foreach (Client status in statusList)
            {
                // Commas in address and remark become full-width commas and line breaks are
                // removed, so each client stays on one line of 11 columns. For example, "1 Road,
                // Apt 2" becomes "1 Road， Apt 2". The other fields are written unchanged.
                QZH = "" + QZH + status.clientname + "," + status.call + "," + status.mobile + "," + status.birthday + "," + status.qq + "," +
                      status.email + "," + status.post + "," + status.company + "," + status.compaymobile + "," +
                      status.address.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "," + status.remark.Replace(",", "，").Replace("\r\n", "").Replace("\n", "") + "\n";
                resp.Write(QZH);
                // Reset so the next write holds only the next row.
                QZH = "";
            }
        }

        // Ending here keeps any page markup from being appended to the CSV.
        resp.End();
        #endregion
    }
}
