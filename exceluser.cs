/*
 * Exports user records as a CSV download. On the first request, Page_Load sends visitors without a
 * session user to session.aspx. It then calls DataSecurity.ProcessRequest and stops callers who
 * fail checkright(6521) with an alert script that redirects to Default.aspx. Otherwise getList
 * loads the column names and data for tbl_user through ExcelBLL, and CreateExcel streams them to
 * the client. CreateExcel writes a header row of those names plus one extra column, then one line
 * per data row, and ends the response.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using BLL;
using Common;
using Model;

/// <summary>
/// IRequiresSessionState gives the page read and write access to Session, which it needs for
/// "userinfo".
/// </summary>
public class excelUser : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Set in Page_Load from the session user after the session check.
    /// </summary>
    public Model.user u;
    protected new DefaultProfile Profile
    {
        get
        {
            return (DefaultProfile)this.Context.Profile;
        }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                // Server.Transfer ends the current request in classic ASP.NET, so the code below
                // runs only when a session user exists.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // A failed check writes the alert script and Response.End stops the page, so getList
            // runs only for permitted users.
            if (!checkright(6521))
            {
                StringBuilder sbyt = new StringBuilder();
                sbyt.Append("<script language='javascript' defer>");
                sbyt.AppendFormat("alert('{0}');", "无访问权限");
                sbyt.AppendFormat("location.href='{0}'", "Default.aspx");
                sbyt.Append("</script>");
                Response.Write(sbyt.ToString());
                Response.End();
            }
            getList();
        }
    }
    //excel导出
    public void getList()
    {
        ExcelBLL eb = new ExcelBLL();
        // The first table of nameList supplies a "name" column, and each name must match a column
        // in dataList's first table.
        DataSet nameList = eb.GetBakNameList("tbl_user");
        DataSet dataList = eb.GetBakDataList("tbl_user");

        // The file name is "user", then the eight-digit year, month and day, then ".csv".
        CreateExcel(nameList, dataList, "user" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
    }

    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {
        HttpResponse resp;
        resp = Page.Response;
        resp.ContentType = "text/csv";
        // GB2312 is used so the Chinese header text and any Chinese data reach the client in that
        // code page.
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string colHeaders = "";
        string DataS = "";

        System.Data.DataTable tableName = listName.Tables[0];
        System.Data.DataTable tableData = listData.Tables[0];
        int cols = tableName.Rows.Count;
        if (cols > 0)
        {
            for (int i = 0; i < cols; i++)
            {
                // Both branches append a comma, so for names a and b the header becomes "a,b,"
                // followed by the extra column and a newline.
                if (i == (cols - 1))
                {
                    colHeaders = colHeaders + tableName.Rows[i]["name"].ToString() + ",";
                }
                else
                {
                    colHeaders = colHeaders + tableName.Rows[i]["name"].ToString() + ",";
                }
            }
            colHeaders = colHeaders + "短信余额" + "\n";
        }
        // When the name table is empty, an empty header is written.
        resp.Write(colHeaders);


        int rows = tableData.Rows.Count;
        int s = 0;
        if (rows > 0)
        {
            for (int i = 0; i < rows; i++)
            {
                // Without column names, no data lines are written even when data rows exist.
                if (cols > 0)
                {
                    string colName = "";
                    for (int j = 0; j < cols; j++)
                    {
                        colName = tableName.Rows[j]["name"].ToString();

                        // A value holding a comma, quote or line break is written quoted, with inner
                        // quotes doubled.
                        DataS = DataS + StringHelper.CsvField(tableData.Rows[i][colName].ToString()) + ",";
                        if (tableData.Rows[i]["price"].ToString() != null && tableData.Rows[i]["price"].ToString() != "")
                        {
                            double.Parse(tableData.Rows[i]["price"].ToString());
                        }
                        // This is the remaining points, for example point 100 and isusedpoint 30
                        // give 70. It is recomputed for each column with the same result, and a
                        // non-integer value throws FormatException.
                        s = int.Parse(tableData.Rows[i]["point"].ToString()) - int.Parse(tableData.Rows[i]["isusedpoint"].ToString());

                    }
                    // The remaining points fill the last header column. DataS is cleared so each
                    // row is written on its own.
                    DataS = DataS +  s + "\n";
                    resp.Write(DataS);
                    DataS = "";
                }
            }
        }
        // Ending the response stops any further page output, so the client receives only the CSV.
        resp.End();
    }
}
