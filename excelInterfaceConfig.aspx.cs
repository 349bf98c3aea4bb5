/*
 * Exports the rows of the interface configuration table as a downloadable CSV file. On first load,
 * Page_Load checks the session user and a permission, then getList fetches column names and data
 * through ExcelBLL and passes both to CreateExcel. CreateExcel writes the header and rows straight
 * to the response and ends it.
 */
using BLL;
using Common;
using Model;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;

/// <summary>
///接口配置
/// </summary>
public partial class excelInterfaceConfig : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// 当前登陆用户信息
    /// </summary>
    public new user u;

    /// <summary>
    /// A missing session user is sent to session.aspx. A user without permission gets a script that
    /// shows an alert and redirects to Default.aspx, and the response then ends. Postbacks skip all
    /// of this.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断用户是否已经登录
            object oUserInfo = Session["userinfo"];
            if (oUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest(); //防注入程序调用
            u = (user)this.Session["userinfo"];
            string action = Request["action"];

            if (!checkright(6523))
            {
                StringBuilder sbSctipt = new StringBuilder();
                sbSctipt.Append("<script language='javascript' defer>");
                sbSctipt.AppendFormat("alert('{0}');", "无访问权限");
                sbSctipt.AppendFormat("location.href='{0}'", "Default.aspx");
                sbSctipt.Append("</script>");
                Response.Write(sbSctipt.ToString());
                Response.End();
            }
            getList();
        }
    }

    public void getList()
    {
        ExcelBLL excelbll = new ExcelBLL();
        // The first row source yields one row per column, read from its "name" field. The second
        // holds the rows whose columns those names select.
        DataSet dsName = excelbll.GetBakNameList("tbl_interface_config");
        DataSet dsData = excelbll.GetBakDataList("tbl_interface_config");
        // The date stamp makes the file name differ per day, e.g. interfaceConfig20240105.csv.
        CreateExcel(dsName, dsData, "interfaceConfig" + DateTime.Now.ToString("yyyyMMdd") + ".csv");

    }

    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {
        System.Web.HttpResponse resp;

        resp = Page.Response;
        resp.ContentType = "text/csv";
        // GB2312 encoding lets Excel on Chinese systems read the Chinese text correctly.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string strText = "";
        string strline = "";

        DataTable dt = listName.Tables[0];
        DataTable dtData = listData.Tables[0];


        // The number of name rows sets the column count for both the header and each data row.
        // With zero names, only an empty header is written.
        int iFiledCount = dt.Rows.Count;
        if (iFiledCount > 0)
        {
            for (int item = 0; item < iFiledCount; item++)
            {
                // Header names are joined with commas and are not escaped. For names id and url,
                // the header is "id,url\n".
                if (item == (iFiledCount - 1))
                {
                    strText += dt.Rows[item]["name"].ToString() + "\n";
                }
                else
                {
                    strText += dt.Rows[item]["name"].ToString() + ",";
                }
            }

        }
        resp.Write(strText);

        int iCount = dtData.Rows.Count;
        if (iCount > 0)
        {
            for (int i = 0; i < iCount; i++)
            {
                // Every name must match a column in the data table, or the indexer throws.
                if (iFiledCount > 0)
                {
                    string field = "";
                    for (int item = 0; item < iFiledCount; item++)
                    {
                        field = dt.Rows[item]["name"].ToString();
                        // Each value is escaped by CsvField and followed by a comma. A row with 1
                        // and x becomes "1,x,\n".
                        strline += StringHelper.CsvField(dtData.Rows[i][field].ToString()) + ",";
                    }
                    strline += "\n";
                    resp.Write(strline);
                    strline = "";
                }
            }
        }
        // Ending the response here stops any further page output from being added to the file.
        resp.End();
    }
}
