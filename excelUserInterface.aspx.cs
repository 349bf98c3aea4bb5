/*
 * On a first request, checks that a user is logged in and holds the page's access right, then
 * streams rows from the tbl_userinterface backup tables to the browser as a downloadable CSV file.
 * getList fetches one DataSet of column names and one of row data through ExcelBLL, and
 * CreateExcel writes them out as the header line and the body.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using BLL;
using Model;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Common;

public partial class excelUserInterface : Common.Base, IRequiresSessionState
{
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Postbacks skip the checks and the export entirely, so only the first load produces a
        // file.
        if (!IsPostBack)
        {
            object objuserinfo = Session["userinfo"];
            if (objuserinfo == null)
            {
                //如果用户未登陆，就跳转到登陆页面
                Server.Transfer("session.aspx");
                Response.End();
            }
            //检查当前类别是否有访问权限
            Common.DataSecurity.ProcessRequest();
            // The field u is set only here, after the session check has passed.
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];


            //该页面的功能编号
            int funid = 6524;

            //检查访问权限
            if (!checkright(funid))
            {
                StringBuilder strBuilder = new StringBuilder();
                // A failed right check sends a script that shows an alert and redirects to
                // Default.aspx, then ends the response so no CSV is written.
                strBuilder.Append("<script language='javascript' defer>");
                strBuilder.AppendFormat("alert('{0}');", "无访问权限");
                strBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
                strBuilder.Append("</script>");
                Response.Write(strBuilder.ToString());
                Response.End();
            }

            getList();

        }

    }
    public void getList()
    {
        ExcelBLL bl = new ExcelBLL();
        // The name table fixes which columns appear and in what order; the data table supplies
        // their values.
        DataSet name = bl.GetBakNameList("tbl_userinterface");
        DataSet data = bl.GetBakDataList("tbl_userinterface");
        // The download name follows the pattern userinterface plus the current date as yyyyMMdd
        // plus .csv.
        CreateExcel(name, data, "userinterface" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
    }
    /// <summary>
    /// 导出excel文件
    /// </summary>
    /// <param name="listName">excel表头</param>
    /// <param name="listData">导出excel中的数据</param>
    /// <param name="FileName">导出的文件名</param>
    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {
        HttpResponse Response = this.Page.Response;
     
            Response.ContentType = "text/csv";
            // The text is sent in GB2312 rather than the response default.
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
            #region 表头
            //表头
            string tableHeader = "";
            //单元格内容
            string cellData = "";

            //取Excel表头
            DataTable namedt = listName.Tables[0];


            //取Excel数据
            DataTable datadt = listData.Tables[0];

            // drlength is the column count used for both the header and each data row.
            int drlength = namedt.Rows.Count;
            //表头
            if (drlength > 0)
            {
                for (int i = 0; i < drlength; i++)
                {
                    // The last name ends with a newline instead of a comma, so names A, B and C
                    // give "A,B,C\n".
                    if (i == (drlength - 1))
                    {
                        tableHeader += namedt.Rows[i]["name"].ToString() + "\n";
                    }
                    else
                    {
                        tableHeader += namedt.Rows[i]["name"].ToString() + ",";
                    }
                }
            }
            //写表头
            Response.Write(tableHeader);

            //写数据
            int dtRowLength = datadt.Rows.Count;
            if (dtRowLength > 0)
            {
                for (int i = 0; i < dtRowLength; i++)
                {
                    // With no name rows, data rows are skipped even if the data table has rows.
                    if (drlength > 0)
                    {
                        string names="";
                        for (int j = 0; j < drlength; j++)
                        {
                            names = namedt.Rows[j]["name"].ToString();
                            // Each value is looked up by column name, so every name must be a
                            // column of datadt. Every field is followed by a comma, so columns x
                            // and y give "x,y,\n".
                            cellData += StringHelper.CsvField(datadt.Rows[i][names].ToString()) + ",";
                        }
                        cellData += "\n";
                        //写每行数据
                        Response.Write(cellData);
                        //清空单元格的数据
                        cellData = "";
                    }
                }
            }

            // Ending the response keeps page markup out of the CSV.
            Response.End();
        

        


    }
    #endregion
}
