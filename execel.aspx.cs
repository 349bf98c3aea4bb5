/*
 * Exports voucher records as a tab-separated download for the signed-in user. Page_Load checks the
 * session user and a permission code, builds a SQL filter from the user type and optional times,
 * fetches one page of vouchers through VoucherBLL and passes them to CreateExcel, which writes a
 * header row and one row per voucher in GB2312.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;

public class execel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private int recordCount;
    /// <summary>
    /// Rows per export; the page parameter picks which block of 10000 rows is written, so larger
    /// result sets need several requests.
    /// </summary>
    private int pageSize = 10000;
    private int pageIndex = 1;

    public execel()
    {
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
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(32))
        {
            StringBuilder strBuider = new StringBuilder();
            strBuider.Append("<script language='javascript' defer>");
            strBuider.AppendFormat("alert('{0}');", "无访问权限");
            strBuider.AppendFormat("location.href='{0}'", "Default.aspx");
            strBuider.Append("</script>");
            Response.Write(strBuider.ToString());
            // Ending the response here stops the export, so a user without the right gets only the
            // alert script.
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        Model.user u = (Model.user)userinfo;
        string[] title = new string[] { "客户名称", "充值数量", "充值日期" };
        // Every later condition is appended with "and", so the leading 1=1 keeps the clause valid
        // when none is added.
        string strWhere = " 1=1 and voucher<>0 ";
        // Business, service and manager staff see only the records that their own customers made
        // (optuserid), as in the voucher list and its export.
        if (u.usertype == Common.UserType.business)
        {
            strWhere += " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.service)
        {
            strWhere += " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strWhere += " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        string startTime = Request["starttime"];
        string endTime = Request["endtime"];
        DateTime parsed;
        // Times that fail to parse are skipped, not rejected; parsed values are rewritten in the
        // fixed invariant yyyy-MM-dd HH:mm:ss form whatever format was sent.
        if (!string.IsNullOrEmpty(startTime) && DateTime.TryParse(startTime, out parsed))
        {
            strWhere += " and createTime>='" + parsed.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
        if (!string.IsNullOrEmpty(endTime) && DateTime.TryParse(endTime, out parsed))
        {
            strWhere += " and createTime<='" + parsed.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
        }
        string fields = "*";
        string orderBy = "order by userid desc";
        int count = 0;
        BLL.VoucherBLL voucherBll = new BLL.VoucherBLL();
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.Voucher> list = voucherBll.GetPageList(pageSize, PageIndex, strWhere, fields, out count, orderBy);
        CreateExcel(list, title, "aaaaa.xls");
    }

    public void CreateExcel(List<Model.Voucher> voucherList, string[] title, string FileName)
    {
        HttpResponse response = Page.Response;
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        // The body is plain text with tab-separated cells; the .xls file name leads spreadsheet
        // programs to open it.
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string header = "";
        for (int i = 0; i < title.Length; i++)
        {
            // Tabs go between titles and a newline after the last, so three titles give one line
            // with two tabs.
            header += title[i] + (i == title.Length - 1 ? "\n" : "\t");
        }
        response.Write(header);

        foreach (Model.Voucher voucher in voucherList)
        {
            response.Write(voucher.company + "\t" + voucher.voucher + "\t" + voucher.createtime + "\n");
        }
        // Ending the response keeps the page's own markup out of the download.
        response.End();
    }
}
