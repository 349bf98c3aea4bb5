/*
 * Imports phone numbers from an uploaded .xls file. Page_Load checks for a session user, and when
 * the query string carries an action, doUpload runs. It saves the file under ~/sendfile, reads the
 * first sheet listed by the Jet OLE DB provider and joins the first column of the data rows into
 * one comma-separated string. On success it logs the import for the session user and writes a
 * script that alerts the count and passes the string to the parent page's setPhone. If reading
 * fails, it logs the failure and alerts the error message; both outcomes reach the browser through
 * WriteJs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.IO;
using System.Data.OleDb;

public partial class impexcel : Common.Base
{
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    /// <summary>
    /// Holds the raw action query value; any non-empty value starts an import, and the value itself
    /// is not checked further.
    /// </summary>
    public string action = "";
    /// <summary>
    /// Set from the session in Page_Load, and its userid goes into every log entry that doUpload
    /// writes.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        //判断用户是否登录
        object user = Session["userinfo"];
        if (user == null)
        {
            // With no session user the request is handed to session.aspx and goes no further, so u
            // is non-null whenever doUpload runs.
            Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];

        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }

        //第一步判断是否有提交 有则上传字段并且处理保存数据
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    protected void doUpload()
    {
        //上传文件
        HttpPostedFile hpf = this.file1.PostedFile;
        // The Equals check below is ordinal and case-sensitive, so "A.XLS" or any .xlsx upload
        // writes no script at all.
        String fileSuffix = Path.GetExtension(hpf.FileName);//获取上传文件后缀

        //xls后缀为excel表格。2003之前excel版本
        //xlsx为2007或更高版本excel，此处不处理
        if (fileSuffix.Equals(".xls"))
        {
            // The name joins year, minute and second with no padding, and a GUID so that two uploads
            // in the same second (or minute 1 second 12 and minute 11 second 2) never share a file.
            string newfilepath = "~/sendfile/" + DateTime.Now.Year + DateTime.Now.Minute + DateTime.Now.Second + Guid.NewGuid().ToString("N") + fileSuffix;
            hpf.SaveAs(Server.MapPath(newfilepath));
            string fileurl = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Server.MapPath(newfilepath) + ";Extended Properties=Excel 8.0";
            string tableName = "";
            try
            {
                //连接excel表格
                OleDbConnection oleDbConn = new OleDbConnection(fileurl);
                oleDbConn.Open();
                // If the workbook lists no tables, Rows[0] below throws, and the outer catch turns
                // that into the failure alert.
                DataTable dtable = oleDbConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                //获取上传的excel第一个工作表的表名
                tableName = dtable.Rows[0]["Table_Name"].ToString();

                //从工作表里获取数据
                string sqlStr = "select * from [" + tableName + "]";
                OleDbCommand oleDbCommand = new OleDbCommand(sqlStr, oleDbConn);
                OleDbDataAdapter oleDbDatapter = new OleDbDataAdapter(oleDbCommand);
                DataTable dataTable = new DataTable();
                // The connection string sets no HDR option, so the Jet provider treats the first
                // sheet row as column names, and that row is not in dataTable.
                oleDbDatapter.Fill(dataTable);


                //取工作表所有行的第0列，以逗号连接成号码串
                int oindex = 0;
                string phone = "";
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        try
                        {
                            // oindex counts only rows that converted, so the comma goes in only
                            // after a real number. If the first row throws, the next row starts
                            // the string; cells " 138 " and "139" give "138,139".
                            if (oindex > 0)
                            {
                                phone = phone + "," + row[0].ToString().Trim().Replace("'", "''");
                            }
                            else
                            {
                                phone = row[0].ToString().Trim().Replace("'", "''");
                            }
                            oindex++;
                        }
                        catch (Exception ex)
                        {
                            LogsHelper.Error("impexcel {0} # ", ex.Message);
                            LogsHelper.Error("impexcel {0} # ", ex.Source);
                            LogsHelper.Error("impexcel {0} # ", ex.ToString());
                        }
                    }
                }

                oleDbDatapter.Dispose();
                oleDbCommand.Dispose();

                //数据操作完成关闭连接
                oleDbConn.Dispose();
                oleDbConn.Close();


                // When every row is empty or fails, phone stays empty, and nothing is logged or
                // written back.
                if (!string.IsNullOrEmpty(phone))
                {
                    Model.Log model = new Model.Log();
                    model.ip = Utils.GetIp();
                    model.content = "导入号码成功";
                    model.userid = u.userid;
                    new BLL.LogBLL().Add(model);

                    // Counts pieces after CRLFs become commas, so empty pieces count too:
                    // "138,,140\r\n141" gives 4.
                    int num = phone.Replace("\r\n", ",").Split(',').Length;

                    // JavaScriptStringEncode keeps the numbers inside the single-quoted argument
                    // to setPhone.
                    WriteJs("alert('共计导入" + num + "个接受号码','');parent.setPhone('" + HttpUtility.JavaScriptStringEncode(phone) + "');");
                }
            }
            catch (Exception e)
            {
                Model.Log model = new Model.Log();
                model.ip = Utils.GetIp();
                model.content = "导入号码失败";
                model.userid = u.userid;
                new BLL.LogBLL().Add(model);

                WriteJs("alert('导入号码失败" + HttpUtility.JavaScriptStringEncode(e.Message) + "','');");
            }
        }
    }

    /// <summary>
    /// Returns the provider's table list for the workbook at p_ExcelFile. It returns null both when
    /// the file does not exist and when opening or reading throws.
    /// </summary>
    public System.Data.DataTable GetExcelTableName(string p_ExcelFile)
    {
        try
        {
            if (File.Exists(p_ExcelFile))
            {
                //如果需要获取有标题列名的DataTable。仅仅需要修改数据引擎里面的链接参数即可。
                //再分析一下Connection参数。
                //其中 Provider=Microsoft.Jet.OLEDB.4.0 指定数据源的类型，这是一个驱动程序；
                //Extended Properties=""Excel 8.0"" 后面的双引号是必须的。指定连接的驱动程序是什么？Excel?Access?Sql?
                //Extended Properties="Excel 8.0;HDR=Yes" 第几行作为DataTable的标题。
                //IMEX=1 设置为混合模式。需要读取字符串和数字。
                //TypeGuessRows=0 表示所有列扫描；
                //Extended Properties="Excel 8.0;IMEX=1;TypeGuessRows=0" '混合模式。
                //Data Source=" & p_ExcelFile 说明工作簿的位置。
                string strCon = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0\";Data Source=" + p_ExcelFile;
                OleDbConnection myConn;
                //创建OleDb数据引擎
                myConn = new OleDbConnection(strCon);
                myConn.Open();
                //获取Excel文档的工作表。
                System.Data.DataTable schemaTable = myConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
                myConn.Close();
                return schemaTable;
            }
            else
            {
                return null;
            }
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // With no arguments given, AppendFormat still parses jsContent as a format string, so a
        // brace in the script or error text must be doubled, or the call throws FormatException.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// 将Stream转成string
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private string ReadStreamPhones(Stream stream)
    {
        StreamReader streamReader = new StreamReader(stream);
        // Only CRLF pairs become commas, so "138\r\n139" gives "138,139", while a lone LF stays
        // inside the string. Closing the reader also closes the stream passed in.
        string strPhones = streamReader.ReadToEnd().Replace("\r\n", ",");
        streamReader.Close();
        return strPhones;
    }
}
