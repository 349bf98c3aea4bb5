/*
 * Streams a CSV download of the "tbl_interface" data on the first, non-postback load. A session
 * user and a permission check are required before anything is written. ExcelBLL supplies two data
 * sets: one lists column names in a "name" field, and the other holds the data rows. CreateExcel
 * writes the names as a header line, then each row's values in that same order, and ends the
 * response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using System.Text;
using BLL;
/// <summary>
/// 接口管理列表导出
/// </summary>
public partial class excelInterface : Common.Base
{
    public user u = new user();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                // Without a "userinfo" session the request moves to session.aspx, so no export is
                // written.
                Server.Transfer("session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string currPage = Request["action"];
            // If the base-class check fails, a script alerts and redirects to Default.aspx, and
            // Response.End stops the request before getList runs.
            if (!checkright(6522))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            getList();
        }
    }
    public void getList()
    {
        ExcelBLL bll = new BLL.ExcelBLL();
        DataSet listName = bll.GetBakNameList("tbl_interface");
        DataSet listData = bll.GetBakDataList("tbl_interface");
        // The file name is "interface" plus today's date in yyyyMMdd form, for example an
        // eight-digit date followed by ".csv".
        CreateExcel(listName, listData, "interface"+DateTime.Now.ToString("yyyyMMdd")+".csv");
    }

    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {
        HttpResponse Response = this.Page.Response;
        Response.ContentType = "text/csv";
        // Text written to the response is encoded as GB2312.
        Response.ContentEncoding = Encoding.GetEncoding("GB2312");
        Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string tableheader = "";
        string tablestring = "";
        DataTable list = listName.Tables[0];
        DataTable datas = listData.Tables[0];
        // Each row of the name table stands for one CSV column, so its row count sets the column
        // count.
        int columnscount = list.Rows.Count;
        if (columnscount > 0)
        {
            for (int j = 0; j < columnscount; j++)
            {
                // The last name ends the header with a newline instead of a comma, so names A and
                // B give "A,B\n".
                if (j == columnscount - 1)
                {
                    tableheader = tableheader + list.Rows[j]["name"].ToString() + "\n";
                }
                else
                {
                    tableheader = tableheader + list.Rows[j]["name"].ToString() + ",";
                }
            }
        }
        Response.Write(tableheader);
        int cha = datas.Rows.Count;
        if (cha > 0)
        {
            for (int i = 0; i < cha; i++)
            {
                if (columnscount > 0)
                {
                    string titleName = "";
                    for (int j = 0; j < columnscount; j++)
                    {
                        titleName = list.Rows[j]["name"].ToString();
                        // Each value is looked up by the header row's name, so every name returned
                        // by GetBakNameList must be a column in the data table or the indexer
                        // throws. A value holding a comma, quote or line break is written quoted,
                        // with inner quotes doubled.
                        tablestring = tablestring + Common.StringHelper.CsvField(datas.Rows[i][titleName].ToString()) + ",";
                    }
                    // Data lines keep the comma after their last field, so values 1 and 2 give
                    // "1,2,\n".
                    tablestring = tablestring + "\n";
                    Response.Write(tablestring);
                    // Clearing the buffer after each write means every row is sent exactly once.
                    tablestring = "";
                }
            }
        }
        // Ending here keeps page markup from being appended to the CSV file.
        Response.End();
    }
}
