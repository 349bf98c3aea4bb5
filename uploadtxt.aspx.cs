/*
 * Code-behind for a page that imports phone numbers from an uploaded text file. Page_Load needs a
 * session user and the uploadtypes and retsstatus request values, and stops the response if either
 * value is missing; only when an action query value is present does it call doUpload. doUpload
 * reads a .txt upload, splits it on CRLF and commas, keeps entries that pass the mobile check, and
 * drops repeats. It writes a script that shows the count and passes the comma-joined numbers and
 * the two request values to parent.setPhone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using Common;
using BLL;
using Model;

public partial class _uploadtxt : Common.Base
{
    public string taskName="";
    public string startTime="";
    public string msgcontent="";
    public string action = "";
    /// <summary>
    /// Backed by the public field _retsstatus; read from the request in Page_Load and echoed back
    /// to parent.setPhone.
    /// </summary>
    public string retsstatus
    {
        get { return _retsstatus; }
        set { _retsstatus = value; }
    }
    public string uploadtypes
    {
        get { return _uploadtypes; }
        set { _uploadtypes = value; }
    }
    public user u;
    /// <summary>
    /// Server-side file input whose PostedFile is read by doUpload.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;
    public string _uploadtypes;
    public string _retsstatus;
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        // Set before doUpload runs, which reads u.userid for each log entry it writes.
        u = (user)Session["userinfo"];
        uploadtypes = "";
        if (!string.IsNullOrEmpty(Request["uploadtypes"]))
        {
            uploadtypes = Request["uploadtypes"];
        }
        retsstatus = "";
        if (!string.IsNullOrEmpty(Request["retsstatus"]))
        {
            retsstatus = Request["retsstatus"];
        }
        if (string.IsNullOrEmpty(uploadtypes) || string.IsNullOrEmpty(retsstatus))
        {
            // WriteJsUrlsLocation ends the response, so a missing value stops the page here and no
            // upload is processed.
            WriteJsUrlsLocation("alert('数据丢失，请稍后再试或联系管理员');");
        }
        if (Request.QueryString["action"] != null)
        {
            this.action = Request.QueryString["action"];
        }

        if (!string.IsNullOrEmpty(action))
        {
            this.doUpload();
        }
    }

    /// <summary>
    /// 上传文件
    /// </summary>
    protected void doUpload()
    {
        try
        {
            HttpPostedFile posted_file = file1.PostedFile;
            string path_extension = Path.GetExtension(posted_file.FileName);
            // Equals is case-sensitive, so ".TXT" takes the failure branch.
            if (path_extension.Equals(".txt"))
            {
                Stream input_stream = posted_file.InputStream;
                string phones = Common.CommonsHelper.ReadStreamToEnds(input_stream);
                Model.Log log1 = new Model.Log();
                log1.ip = Common.Utils.GetIp();
                log1.content = ("导入号码成功");
                log1.userid = u.userid;
                new BLL.LogBLL().Add(log1);

                int countNum = 0;
                // Example: "13800000000\r\n13800000000,123" becomes three entries. The first is
                // kept, the second is skipped as already in _dic, and the third fails the length
                // check.
                string[] phonelist = phones.Replace("\r\n", ",").Split(",".ToCharArray());
                StringBuilder phonebuilder = new StringBuilder();
                phonebuilder.Append("");
                if (phonelist != null && phonelist.Length > 0)
                {
                    Dictionary<string, string> _dic = new Dictionary<string, string>();
                    foreach (string p in phonelist)
                    {
                        //检查手机完整性
                        if (p != null && p.Length > 9 && CommonsHelper.IsMobile(p) && !_dic.ContainsKey(p))
                        {
                            phonebuilder.Append(p).Append(",");
                            countNum++;
                        }
                        // Records every entry, including rejected ones, so any later repeat of it
                        // is skipped.
                        _dic[p] = p;
                    }
                }

                // Drops the trailing comma. In the example the builder holds "13800000000," (12
                // chars), giving 11 and countNum 1. If nothing is accepted this is -1, and phones
                // keeps the text as read from the file.
                int phoneLents = phonebuilder.Length - 1;
                if (phoneLents > 0)
                {
                    phones = phonebuilder.ToString().Substring(0,phoneLents) ;
                }
                StringBuilder stb = new StringBuilder();
                stb.Append("alert('共计导入").Append(countNum).Append("个接受号码','');");
                // Each value is encoded for placement inside a single-quoted JavaScript literal.
                stb.Append("parent.setPhone('" + HttpUtility.JavaScriptStringEncode(phones) + "', '" + HttpUtility.JavaScriptStringEncode(uploadtypes) + "', '" + HttpUtility.JavaScriptStringEncode(retsstatus) + "');");
                WriteJs(stb.ToString());
            }
            else
            {
                Model.Log log1 = new Model.Log();
                log1.ip = Common.Utils.GetIp();
                log1.content = ("导入号码失败");
                log1.userid = u.userid;
                new BLL.LogBLL().Add(log1);
                WriteJs("alert('导入号码失败','');");
            }
        }
        catch (System.Exception ex)
        {
            // Logs the message, source and full exception text, then alerts a generic failure.
            LogsHelper.Error("upload {0} # ", ex.Message);
            LogsHelper.Error("upload {0} # ", ex.Source);
            LogsHelper.Error("upload {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传失败。');");
        }
    }

    /// <summary>
    /// Wraps the script text in a script tag and writes it into the page output without ending the
    /// response.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    /// <summary>
    /// Shows desc in an alert, redirects to urls, then ends the response.
    /// </summary>
    protected void writelocation(string desc,string urls)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' defer>");
        sb.AppendFormat("alert('{0}');",desc);
        sb.AppendFormat("location.href='{0}'",urls);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    public void WriteJsUrlsLocation(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' defer>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    /// <summary>
    /// Reads the whole stream, turns CRLF pairs into commas, and closes the reader.
    /// </summary>
    private string ReadStreamPhones(Stream stream)
    {
        StreamReader MyReader = new StreamReader(stream);
        string strtemp=MyReader.ReadToEnd().Replace("\r\n", ",");
        MyReader.Close();
        return strtemp;
    }
    
}
