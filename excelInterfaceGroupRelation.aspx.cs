/*
 * On the initial request, checks for a session user and an access right, then sends a CSV download
 * of the tbl_interfaceRelation backup data. getList fetches a column-name DataSet and a data
 * DataSet from ExcelBLL and passes both to CreateExcel. CreateExcel writes a header row from the
 * "name" column of the first, then one line per data record, reading each field by those names,
 * and ends the response.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Common;
using BLL;

public partial class excelInterfaceGroupRelation : Common.Base
{
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The export runs only on the first load, never on a postback.
        if (!IsPostBack)
        {
            object objUserInfo;
            objUserInfo = Session["userinfo"];

            // Server.Transfer ends this page's execution, so the steps below run only when a
            // session user exists.
            if (objUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();//防sql注入
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];

            // Without right 6526, a script alerting no access and redirecting to Default.aspx is
            // written and the response ends before any export.
            if (!checkright(6526))
            {
                StringBuilder strBuilder = new StringBuilder();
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
    /// <summary>
    /// 获取需要导出的数据
    /// </summary>
    public void getList()
    {
        ExcelBLL bll = new ExcelBLL();
        DataSet dsName = bll.GetBakNameList("tbl_interfaceRelation");
        DataSet dsData = bll.GetBakDataList("tbl_interfaceRelation");
        // The current date in yyyyMMdd form is appended to the file name.
        CreateExcel(dsName, dsData, "interfaceGroupRelation" + DateTime.Now.ToString("yyyyMMdd") + ".csv");
    }

    /// <summary>
    /// 生成CSV文件
    /// </summary>
    /// <param name="listName">列名列表DataSet</param>
    /// <param name="listData">数据列表DataSet</param>
    /// <param name="FileName">导出文件名称</param>
    public void CreateExcel(DataSet listName, DataSet listData, string FileName)
    {
        HttpResponse httpResponse = Page.Response;
        httpResponse.ContentType = "text/csv";
        httpResponse.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
        // The attachment disposition makes the browser save the output as FileName instead of
        // showing it.
        httpResponse.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

        string html = "";//结果大字符串
        string tableSum = "";//结果大字符串
        DataTable dtTitle = listName.Tables[0];//Excel中标题输出
        DataTable dtData = listData.Tables[0];//Excel中数据输出

        //获取导出表标题的名称
        int interTitleCount = dtTitle.Rows.Count;//获取表列个数
        int i;
        if (interTitleCount > 0)
        {
            for (i = 0; i < interTitleCount; i++)
            {
                // The last name ends the header line with a newline instead of a comma, so names
                // A, B and C give "A,B,C\n".
                if (i == interTitleCount - 1)
                {
                    html = html + dtTitle.Rows[i]["name"].ToString() + "\n";
                }
                else
                {
                    html = html + dtTitle.Rows[i]["name"].ToString() + ",";
                }
            }
        }
        httpResponse.Write(html);

        //获取导出表的数据
        int interfaceCount = dtData.Rows.Count;//获取数据行数
        if (interfaceCount > 0)
        {
            for (int j = 0; j < interfaceCount; j++)
            {
                if (interTitleCount > 0)
                {
                    string cName = "";
                    // Fields follow the header's name order so columns line up; each ends with a
                    // comma, so three columns give "x,y,z,\n".
                    for (int k = 0; k < interTitleCount; k++)
                    {
                        cName = dtTitle.Rows[k]["name"].ToString();
                        tableSum = tableSum + StringHelper.CsvField(dtData.Rows[j][cName].ToString()) + ",";
                    }
                    tableSum = tableSum + "\n";
                    // Each row is written at once and tableSum cleared, so only one row is held in
                    // memory.
                    httpResponse.Write(tableSum);
                    tableSum = "";
                }
            }
        }
        // Ending the response keeps any page markup out of the CSV.
        httpResponse.End();
    }
}
