/*
 * Receives an Excel workbook of phone numbers, extracts distinct valid numbers from it and hands
 * them to the parent window through a script call. Page_Load requires a session user and reads
 * uploadtypes and retsstatus from the request. It runs doUpload only when the query string carries
 * action. doUpload saves the file, reads it through ExcelFilter according to its extension,
 * filters the entries and writes a script that reports the count and calls parent.setPhone. Script
 * output goes through WriteJs, or through WriteJsUrlsLocation, which also ends the response.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using System.Web;
using Common;
using Model;

public partial class _uploadexcel : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Wraps the public field _retsstatus, so the property and the field always hold the same
    /// value.
    /// </summary>
    public string retsstatus {
        get { return this._retsstatus; }
        set { this._retsstatus = value; }
    }

    public string uploadtypes 
    {
        get { return this._uploadtypes; }
        set { this._uploadtypes = value; }
    }
    
    /// <summary>
    /// Assigned in Page_Load from the session only after the session check has passed.
    /// </summary>
    public user u;
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    public string _uploadtypes;
    public string _retsstatus;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";

    
    protected void Page_Load(object sender, EventArgs e)
    {
        // A request with no user in session is transferred to session.aspx before any request
        // value is read.
        object objUser = this.Session["userinfo"];
        if (objUser == null)
        {
            this.Server.Transfer("session.aspx");
            this.Response.End();
        }

        DataSecurity.ProcessRequest();
        this.u = (user)this.Session["userinfo"];

        this.uploadtypes = "";
        if (!string.IsNullOrEmpty(Request["uploadtypes"]))
        {
            this.uploadtypes = Request["uploadtypes"];
        }

        this.retsstatus = "";
        if (!string.IsNullOrEmpty(Request["retsstatus"]))
        {
            this.retsstatus = Request["retsstatus"];
        }

        // If either value is missing, an alert is written and WriteJsUrlsLocation ends the
        // response, so doUpload never runs.
        if (string.IsNullOrEmpty(this.uploadtypes) || string.IsNullOrEmpty(this.retsstatus))
        {
            WriteJsUrlsLocation("alert('数据丢失，请稍后再试或联系管理员');");
        }

        if (Request.QueryString["action"] != null)
        {
            this.action = Request.QueryString["action"];
        }

        // action is read only from the query string, so a posted form field with that name does
        // not trigger the upload.
        if (!string.IsNullOrEmpty(this.action))
        {
            doUpload();
        }
    }

    protected void doUpload()
    {
        HttpPostedFile clientfile = this.file1.PostedFile;
        string ext = Path.GetExtension(clientfile.FileName);

        // string.Equals compares case-sensitively, so a file ending in ".XLS" matches neither
        // branch and nothing is written back.
        if (ext.Equals(".xls")
            || ext.Equals(".xlsx"))
        {
            // Year, minute and second are joined without separators, and the "N" GUID adds 32 hex
            // digits without hyphens, so the GUID is what keeps names distinct.
            string cas_file_path = "~/sendfile/uploadexcel/uploadsxls" + DateTime.Now.Year + "" + DateTime.Now.Minute + "" + DateTime.Now.Second + Guid.NewGuid().ToString("N") + ext;
            string strpath = this.Server.MapPath(cas_file_path);

            clientfile.SaveAs(strpath);
            string numberexcel = "";

            if (ext.Equals(".xls"))
            {
                numberexcel = ExcelFilter.Load2003(strpath);
            }
            else if (ext.Equals(".xlsx"))
            {
                numberexcel = ExcelFilter.Load2007(strpath);
            }


            if (!string.IsNullOrEmpty(numberexcel))
            {
                int n = 0;
                // CRLF becomes a comma, so rows and comma-joined cells form one flat list. For
                // example, "13800000000\r\n13900000000,x" splits into three tokens.
                string[] tmpmobiles = numberexcel.Replace("\r\n", ",")
                                             .Split(",".ToCharArray());
                StringBuilder sb = new StringBuilder();
                sb.Append("");
                if (tmpmobiles != null && tmpmobiles.Length > 0)
                {
                    Dictionary<string, string> destmobiles = new Dictionary<string, string>();

                    foreach (string str in tmpmobiles)
                    {                        
                        // destmobiles records every token seen, including rejected ones. A number
                        // is therefore appended and counted only on its first occurrence.
                        if (!string.IsNullOrEmpty(str)
                            && str.Length > 9
                            && CommonsHelper.IsMobile(str)
                            && !destmobiles.ContainsKey(str))
                        {
                            sb.Append(str).Append(",");
                            n++;
                        }

                        destmobiles[str] = str;
                    }
                }
                // Drops the trailing comma. If no token passed, sb is empty, lastindex is -1 and
                // numberexcel keeps the unfiltered text that was loaded.
                int lastindex = sb.Length - 1;
                if (lastindex > 0)
                {
                    numberexcel = sb.ToString().Substring(0, lastindex);
                }

                StringBuilder jsclient = new StringBuilder();
                jsclient.Append("alert('共计导入").Append(n).Append("个接受号码','');");
                // Each value is JavaScript-string-encoded before it is placed inside single-quoted
                // literals in the setPhone call.
                jsclient.Append("parent.setPhone('").Append(HttpUtility.JavaScriptStringEncode(numberexcel)).Append("', '")
                        .Append(HttpUtility.JavaScriptStringEncode(this.uploadtypes)).Append("', '")
                        .Append(HttpUtility.JavaScriptStringEncode(this.retsstatus)).Append("');");
                WriteJs(jsclient.ToString());
            }
            else
            {
                // Reached when ExcelFilter returned null or an empty string.
                WriteJs("alert('导入号码失败','');");
            }
        }
    }

    /// <summary>
    /// 获得Excel表名
    /// </summary>
    public DataTable GetExcelTableName(string p_ExcelFile)
    {
        // Opens the workbook with the Jet OLE DB provider and returns its table schema, one row
        // per sheet. It returns null when the file does not exist or when any exception is thrown.
        try
        {
            if (File.Exists(p_ExcelFile))
            {
                string strConn;
                strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=\"Excel 8.0\";" + "Data Source=" + p_ExcelFile;

                OleDbConnection OleDbCn = new OleDbConnection(strConn);
                OleDbCn.Open();

                DataTable m_SchemaTable;
                m_SchemaTable = OleDbCn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                OleDbCn.Close();
                return m_SchemaTable;
            }
            return null;
        }
        catch
        {
            return null;
        }
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// Writes a deferred script that alerts desc and then navigates to urls. Response.End then
    /// stops any further page output.
    /// </summary>
    protected void writelocation(string desc, string urls)
    {
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' defer>");
        str.AppendFormat("alert('{0}');", desc);
        str.AppendFormat("location.href='{0}'", urls);
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }
    public void WriteJsUrlsLocation(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' defer>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ending the response here is what prevents the rest of Page_Load from running after the
        // missing-data alert.
        Response.End();
    }

    /// <summary>
    /// 通过流读取号码，每行一个，以逗号连接
    /// </summary>
    private string ReadStreamPhones(Stream stream)
    {
        // Reads the whole stream and turns each CRLF into a comma. Lines ending in a lone LF stay
        // joined. Closing the reader also closes the stream.
        StreamReader sr = new StreamReader(stream);
        String UploadDate = sr.ReadToEnd();
        string _phones = UploadDate.Replace("\r\n", ",");
        sr.Close();
        return _phones;
    }
}
