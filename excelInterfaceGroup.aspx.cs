/*
 * On a first request, this page checks that a user is in session and holds right 6525, then sends
 * the rows of tbl_interfaceGroup to the browser as a CSV download. One data set supplies the
 * column names and a second supplies the rows. The order of the names sets both the header and the
 * order of the values in each row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class excelInterfaceGroup : Common.Base, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Set from session only on the first request; postbacks leave it unset.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {

        //权限
        if (!this.IsPostBack)
        {
            Object objControlState = Session["userinfo"];
            if (objControlState == null)
            {
                // With no user in session, the request goes to session.aspx.
                Server.Transfer("session.aspx");
                Response.End();

            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];

            // Without this right, a script alert and a redirect to Default.aspx are written and
            // the response ends, so the export never runs.
            if (!checkright(6525))
            {
                StringBuilder tipMessage = new StringBuilder();

                tipMessage.Append("<script language='javascript' defer>");
                tipMessage.AppendFormat("alert('{0}');", "无访问权限");
                tipMessage.AppendFormat("location.href='{0}'", "Default.aspx");
                tipMessage.Append("</script>");
                Response.Write(tipMessage.ToString());
                Response.End();

            }

            getList();
        }

    }

    public void getList()
    {
        BLL.ExcelBLL excel = new BLL.ExcelBLL();
        DataSet nameList = excel.GetBakNameList("tbl_interfaceGroup");
        DataSet dataList = excel.GetBakDataList("tbl_interfaceGroup");

        // The download name carries the current date in yyyyMMdd form.
        CreateExcel(nameList, dataList, "interfaceGroup" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
    }

    /// <summary>
    /// The header line and then each data line are written straight to the response, so the output
    /// is streamed rather than buffered as one string.
    /// </summary>
    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {

        System.Web.HttpResponse resp;
        resp = this.Page.Response;
        resp.ContentType = "text/csv";
        resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string strLine = "";
        string strvalue = "";

        DataTable nameTable = listName.Tables[0];
        DataTable dataTable = listData.Tables[0];
        //列名的处理

        int iColCount = nameTable.Rows.Count;

        if (iColCount > 0)
        {
            for (int i = 0; i < iColCount; i++)
            {
                // The last name ends the header with a newline and the others get commas, so names
                // A and B give "A,B\n".
                if (i == iColCount - 1)
                {

                    strLine = strLine + nameTable.Rows[i]["name"].ToString() + "\n";
                }
                else
                {
                    strLine = strLine + nameTable.Rows[i]["name"].ToString() + ",";
                }

            }

        }
        resp.Write(strLine);
        //数据列处理 

        int iRow = dataTable.Rows.Count;

        if (iRow > 0)
        {
            for (int i = 0; i < iRow; i++)
            {

                if (iColCount > 0)
                {
                    string name = "";
                    for (int j = 0; j < iColCount; j++)
                    {
                        // Each value is looked up by header name, so the name list decides which
                        // fields appear. Every value goes through CsvField and gets a trailing
                        // comma.
                        name = nameTable.Rows[j]["name"].ToString();
                        strvalue = strvalue + Common.StringHelper.CsvField(dataTable.Rows[i][name].ToString()) + ",";
                    }
                    strvalue += "\n";
                    resp.Write(strvalue);
                    strvalue = "";
                }
            }

        }

        // Ending here stops the page markup from being added after the CSV.
        resp.End();
    }
}
