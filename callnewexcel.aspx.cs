/*
 * Exports inbound reply records as a downloadable CSV file for the signed-in user. On first load,
 * Page_Load requires a userinfo object in the session, runs the request check and then calls
 * getList. getList builds a SQL filter from the user's type and from the mobile, starttime and
 * endtime request values. It asks CallBLL for one page of tbl_mo_log and passes the list to
 * CreateExcel. CreateExcel writes the rows straight into the response and then ends it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;


public partial class excel_callnewexcel : Common.Base
{
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session user, the request goes to the session page and stops here, so
                // getList never runs with u unset.
                Server.Transfer("../session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            // u must be set before getList, which reads its usertype and userid to build the
            // filter.
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];

            getList();
        }
    }


    #region 查询参数

    /// <summary>
    /// This page size is passed with the requested page number, so one page can hold up to
    /// 100000000 matching rows.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    private string _table = "";
    private string _year;
    private string _month = "";
    private string _account = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";
    private int recordCount;
    private string _pageStr = "";


    /// <summary>
    /// 当前查询表
    /// </summary>
    public string table
    {
        get { return _table; }
        set { _table = value; }
    }
    /// <summary>
    /// 开呼年份
    /// </summary>
    public string year
    {
        get { return _year; }
        set { _year = value; }
    }
    /// <summary>
    /// 开呼月份
    /// </summary>
    public string month
    {
        get { return _month; }
        set { _month = value; }
    }

    /// <summary>
    /// 账户序号
    /// </summary>
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    /// <summary>
    /// 被叫号码
    /// </summary>
    public string mobile
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    /// <summary>
    /// 查询结束时间
    /// </summary>
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    /// <summary>
    /// 查询起始时间
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    /// <summary>
    /// 用户ID
    /// </summary>
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    /// <summary>
    /// 当前页码
    /// </summary>
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    /// <summary>
    /// 分页控件HTML
    /// </summary>
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    /// <summary>
    /// 总记录数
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
    #endregion


    public void getList()
    {
        //列标题
        string[] title = {"扩展号", "接口名称", "手机号码", "回复内容","接收时间" };
        // Starting with "1=1" lets every later condition be appended with a leading "and",
        // whichever ones apply. For example, a mobile value alone gives " 1=1  and mobile='...'".
        string cmdText = " 1=1 ";

        //根据不同用户级别查看对应信息
        if (u.usertype == Common.UserType.business)
            cmdText = cmdText + " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        else if (u.usertype == Common.UserType.finance)
        {

        }
        else if (u.usertype == Common.UserType.service)
        {
            // Business, service and manager users only see rows whose userid belongs to a tbl_user
            // row linked to them through the matching column. Finance users and any other type get
            // no user filter.
            cmdText = cmdText + " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            cmdText = cmdText + " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        mobile = Request["mobile"];

        if (!string.IsNullOrEmpty(mobile))
        {
            // Doubling single quotes keeps the value inside the SQL string literal, so O'Neil is
            // sent as 'O''Neil'.
            cmdText = cmdText + " and mobile='" + mobile.Replace("'", "''") + "'";
        }

        string Field = "*";
        string Sort = "order by DeliverTime desc";
        BLL.CallBLL bll = new BLL.CallBLL();

        // StrToInt is given 1 as its default page.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        starttime = Request["starttime"];
        endtime = Request["endtime"];

        if (!string.IsNullOrEmpty(starttime))
        {
            // Both time bounds are inclusive and are passed to SQL as quoted text. Either bound
            // can be left out.
            cmdText = cmdText + " and DeliverTime>='" + starttime.Replace("'", "''") + "'";
        }
        if (!string.IsNullOrEmpty(endtime))
        {
            cmdText = cmdText + " and DeliverTime<='" + endtime.Replace("'", "''") + "'";
        }

        //读取记录列表
        List<Model.callnew> statusList = bll.GetPagenewList(pageSize, PageIndex, cmdText, Field, ref recordCount, Sort, "tbl_mo_log");

        //生成EXCEL
        CreateExcel(statusList, title, "call" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }


    /// <summary> 
    /// 创建excel表 
    /// </summary> 
    /// <param name="statusList">数据源</param> 
    /// <param name="title">单元格名称</param> 
    /// <param name="FileName">文件名</param> 
    public void CreateExcel(List<Model.callnew> statusList, string[] title, string FileName)
    {
        HttpResponse resp;
        resp = Page.Response;
        resp.ContentType = "text/csv";
        // GB2312 is used so the Chinese column titles and reply text come out as intended.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string ColumnText = "";


        string rows = "";
        for (int i = 0; i < title.Length; i++)
        {
            // The last title ends the header line with a newline and the others end with a comma,
            // giving "扩展号,接口名称,手机号码,回复内容,接收时间" followed by a newline.
            if (i == title.Length - 1)
            {
                ColumnText += title[i] + "\n";
            }
            else
            {
                ColumnText += title[i] + ",";
            }
        }
        resp.Write(ColumnText);

        if (statusList != null)
        {
            // Interfaces are loaded once, outside the record loop. Each record then scans the
            // whole list: the last matching ID wins, and a record with no match gets an empty
            // name.
            List<Model.Interface> list = new BLL.InterfaceBLL().GetModelList("");
            foreach (var item in statusList)
            {
                string interfacename = "";
                foreach (var jj in list)
                {
                    if (jj.interfaceID == item.InterfaceID)
                    {
                        interfacename = jj.interfaceName;
                    }
                }

                // Only Content is quoted, with its inner quotes doubled, so commas or quotes in a
                // reply stay in one field. Appending "" turns a null Content into an empty string.
                rows = item.ExtNo + "," + interfacename + "," + item.Mobile + ",\"" + (item.Content + "").Replace("\"", "\"\"") + "\"," + item.DeliverTime + "\n";

                resp.Write(rows);

                rows = "";
            }
        }
        // Ending the response keeps page markup from being added after the CSV rows.
        resp.End();
    }
}
