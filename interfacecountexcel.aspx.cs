/*
 * Exports per-interface SMS send statistics as a downloadable CSV on the first (non-postback)
 * request. Page_Load checks the session user and then calls getList. getList builds a SQL filter
 * from the user's role and a start/end day taken from the request, fetches sums grouped by
 * interfaceid, and passes them to CreateExcel. CreateExcel writes the header, one row per
 * interface and a total row, then ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using Model;
using BLL;
using System.Collections.Generic;

public partial class excel_interfacecountexcel : Common.Base
{

    private int pageIndex = 1;

    private string _table = "";
    private string _month = "";
    private string _company = "";
    private string _mobile = "";
    private string _endtime = "";
    private string _starttime = "";
    private string _userid = "";

    private string _pageStr = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks do nothing, so the export runs only on the initial GET.
        if (!IsPostBack)
        {
            object userinfoobj = this.Session["userinfo"];
            // With no "userinfo" in session, the request is transferred to the session page and
            // ends before any data is read.
            if (userinfoobj==null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)this.Session["userinfo"];
            string action = Request["action"];

            getList();
        }
    }
    public user u;
    #region 发送统计

    public void getList()
    {
        string[] title = new string[] { "接口","提交数量", "计费数", "未知数量", "成功数量", "提交失败", "发送失败" };

        // " 1=1 " lets every later condition be appended uniformly with " and ...".
        string StrSql = " 1=1 ";

        // Business, service and manager users see only users linked to their own userid, each
        // through a different tbl_user column; finance and any other type add no user filter.
        if (u.usertype == UserType.business)
        {
            StrSql += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            StrSql += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            StrSql += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
          
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime startDate;
        DateTime endDate;
        // A missing or unparsable start day falls back to today; a valid one is normalised to
        // yyyy-MM-dd.
        if(string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out startDate))
        {
            starttime=DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            starttime = startDate.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out endDate))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        else
        {
            endtime = endDate.ToString("yyyy-MM-dd");
        }
        // Padding with 00:00:00 and 23:59:59 makes both days inclusive, so equal start and end
        // covers one full day.
        StrSql += " and stattime>='" + starttime+" 00:00:00'";
        StrSql += " and StatTime<='" + endtime + " 23:59:59'";

        SmsTaskStatBLL bll = new SmsTaskStatBLL();
        // Rows come back summed per interfaceid, so each SmsTaskStat is one interface's total.
        List<Model.SmsTaskStat> statusList = bll.GetSumModelList(StrSql,"interfaceid");


        List<Model.Interface> interfaceList = new InterfaceBLL().GetModelList("");
        // The file name carries a timestamp down to ten-thousandths of a second.
        CreateExcel(statusList, title, "interfacecount" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
       
    }
    #endregion

    /// <summary>
    /// 导出Excel
    /// </summary>
    /// <param name="statusList">要导出的统计数据</param>
    /// <param name="title">要导出的Excel的标题栏</param>
    /// <param name="FileName">导出后保存的文件名</param>
    public void CreateExcel(List<Model.SmsTaskStat> statusList,string[] title, string FileName)
    {
        HttpResponse resp;
        resp = Page.Response;

        resp.ContentType = "text/csv";
        // GB2312 keeps the Chinese header and total labels readable when the CSV is opened.
        resp.ContentEncoding = Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);


       

        string titleText = "";
        string colText = "";

        // Titles are joined with commas and the last one ends the line; an empty array writes only
        // an empty string.
        for (int i = 0; i < title.Length; i++)
        {
            if(i==title.Length-1)
            {
                titleText += title[i] + "\n";
            }
            else
            {
                titleText += title[i] + ",";
            }
        }

        resp.Write(titleText);

        // A null list yields a file with only the header row.
        if (statusList != null)
        {

            // Running totals across all interfaces, used for the final total row.
            int statusid0 = 0;
            int statusid1 = 0;

            int statusid2 = 0;
            int statusid10 = 0;
            int statusid20 = 0;

            int submitTotal = 0;
            int countTotal = 0;

            List<Model.Interface> interfaceList = new InterfaceBLL().GetModelList("");
            foreach (SmsTaskStat status in statusList)
            {
                statusid0 += status.Count0;
                statusid1 += status.Count1;

                statusid2 += status.Count2;
                statusid10 += status.Count10;
                statusid20 += status.Count20;

                submitTotal += status.SubmitTotal;
                countTotal += status.CountTotal;

                string interfaceName="";
                // The whole interface list is scanned, so the last matching ID wins; no match
                // leaves the name empty.
                foreach(Interface i in interfaceList)
                {
                    if(i.interfaceID==status.InterfaceID)
                    {
                        interfaceName = i.interfaceName;
                    }
                }
                // Columns follow the header order: unknown is Count0+Count1, success is Count10,
                // submit failure is Count2, send failure is Count20. For example, Count0=3 and
                // Count1=2 give 5 unknown.
                colText += interfaceName + "," + status.SubmitTotal + "," + status.CountTotal + "," + (status.Count0+status.Count1) + "," + status.Count10 + "," + status.Count2 + "," + status.Count20 + "\n";
                
                resp.Write(colText);
                colText = "";

            }

            // The total row uses the same column mapping over the accumulated sums.
            colText += "总计," + submitTotal + "," + countTotal + "," + (statusid0+statusid1) + "," + statusid10 + "," + statusid2 + "," + statusid20 + "\n";
            resp.Write(colText);

        }

        // Ending the response here keeps the page markup out of the CSV body.
        resp.End();
    }

   private int recordCount;

  public int RecordCount
  {
      get { return recordCount; }
      set { recordCount = value; }
  }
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


    /// <summary>
    /// getList overwrites endtime and starttime with the normalised day strings.
    /// </summary>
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
}
