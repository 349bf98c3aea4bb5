using System;
using System.Linq;
using System.Text;
using System.Web;
using BLL;
using Common;
using Model;
using System.IO;


public partial class importblank : Common.Base
{
    /// <summary>
    /// File input whose posted stream supplies the numbers; doUpload reads it directly.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputFile file1;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    /// <summary>
    /// Filled from the "action" request value; any non-empty value makes Page_Load run an upload.
    /// </summary>
    public string action = "";
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the request moves to session.aspx and this method stops, so u is
        // set before doUpload runs.
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        if (Request["action"] != null)
        {
            action = Request["action"];
        }

        if (!string.IsNullOrEmpty(action))
        {
            this.doUpload();
        }

    }
    protected void doUpload()
    {
        try
        {
            int userid = u.userid;
            BlackBLL bbll = new BlackBLL();
            // If a record exists for the user, its userid becomes the key for the later Exists,
            // update or Add.
            black b = bbll.GetModel(u.userid);
            if (b != null)
            {
                userid = b.userid;
            }
            HttpPostedFile file = file1.PostedFile;
            Stream s = file.InputStream;
            string phones = ReadStreamPhones(s);

            string phonestr = "";
            if (b != null)
            {
                // Stored numbers come first and the uploaded ones are appended after them.
                phonestr = b.mobile;
            }
            // Line breaks become commas and separators are stripped; for example "138-0000\n139
            // 1111\n" becomes "1380000,1391111,".
            phones = phones.Replace("\r\n", ",").Replace("\n", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
            string lastchar = phones.Length > 0 ? phones.Substring(phones.Length - 1) : "";
            // Only one trailing comma is removed; further empty entries are skipped in the loop
            // below.
            if (lastchar.Equals(","))
            {
                phones = phones.Substring(0, phones.Length - 1);
            }
            if (phonestr == "")
            {
                phonestr = phones;
            }
            else
            {
                phonestr = phonestr + "," + phones;
            }
            string[] sjarr = phonestr.Split(",".ToCharArray());
            int r = 0;
            string mtphone = "";
            for (int i = 0; i < sjarr.Length; i++)
            {
                // Wrapping both sides in commas makes IndexOf match whole entries only, so "12" is
                // not found inside "123"; the first occurrence keeps its place, so "a,b,,a"
                // becomes "a,b".
                if (sjarr[i] != "" && ("," + mtphone + ",").IndexOf("," + sjarr[i] + ",") == -1)
                {
                    // r counts kept entries and only decides whether a comma is needed before the
                    // next one.
                    if (r == 0)
                    {
                        mtphone = sjarr[i];
                        r = r + 1;
                    }
                    else
                    {
                        mtphone = mtphone + "," + sjarr[i];
                        r = r + 1;
                    }
                }
            }
            black bmodel = new black();
            int ret = 0;
            // The merged list replaces the stored mobile value whether the row is updated or
            // added.
            if (bbll.Exists(userid))
            {
                bmodel.mobile = mtphone;
                bmodel.userid = userid;
                ret = bbll.update(bmodel);
            }
            else
            {
                bmodel.mobile = mtphone;
                bmodel.userid = userid;
                ret = bbll.Add(bmodel);
            }

            // Either branch writes a log entry with the client IP and the session user's id, then
            // alerts and reloads black.aspx in the parent frame.
            if (ret > 0)
            {
                Log ml = new Log();
                ml.ip = Utils.GetIp();
                ml.content = "导入黑名单成功";
                ml.userid = u.userid;
                new LogBLL().Add(ml);
                WriteJs("alert('导入黑名单成功','');parent.locationframehref('black.aspx');");
            }
            else
            {
                Log ml = new Log();
                ml.ip = Utils.GetIp();
                ml.content = "导入黑名单失败";
                ml.userid = u.userid;
                new LogBLL().Add(ml);
                WriteJs("alert('导入黑名单失败','');parent.locationframehref('black.aspx');");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Message, source and full trace are logged separately before the user sees a generic
            // alert.
            LogsHelper.Error("importblank {0} # ", ex.Message);
            LogsHelper.Error("importblank {0} # ", ex.Source);
            LogsHelper.Error("importblank {0} # ", ex.ToString());
            Log ml = new Log();
            ml.ip = Utils.GetIp();
            ml.content = "导入黑名单程序异常";
            ml.userid = u.userid;
            new LogBLL().Add(ml);
            WriteJs("alert('程序异常','');parent.locationframehref('black.aspx');");


        }
    }
    /// <summary>
    /// Wraps the script in a script tag, writes it and ends the response, so nothing after a call
    /// runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
    /// <summary>
    /// Reads the whole stream as text and turns CRLF into commas; closing the reader also closes
    /// the uploaded stream.
    /// </summary>
    private string ReadStreamPhones(Stream stream)
    {
        StreamReader sr = new StreamReader(stream);
        string phones = sr.ReadToEnd().Replace("\r\n", ",");
        sr.Close();
        return phones;
    }
}
