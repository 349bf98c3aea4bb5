/*
 * Imports a text file of blocked keywords into the stored keyword list and offers a URL-encoding
 * helper. Page_Load requires a session user and runs doUpload when the action query value is
 * non-empty. doUpload reads the uploaded file through ReadStreamPhones and merges its entries with
 * the stored list from KeyWordBLL. It drops repeated entries, saves the result, writes a log entry
 * and sends back a script that alerts and reloads keyword.aspx in the parent frame. The static
 * ToHexString pair percent-encodes a string one character at a time.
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
using BLL;
using System.IO;
using Model;
using System.Text;


public class importkeyword : Base
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    /// <summary>
    /// Set from the session in Page_Load before doUpload runs; every log entry in doUpload reads
    /// its userid.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        object userobj = Session["userinfo"];

        if (userobj == null)
        {
            // Server.Transfer ends the current request by throwing ThreadAbortException, so the
            // lines after it do not run for a missing session.
            Server.Transfer("session.aspx");
            Response.End();   
        }
        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // Any non-empty action value starts the import; without one the page only renders the
        // upload form.
        if (!string.IsNullOrEmpty(action))//文件上传处理
        {
            doUpload();                       
        }
    }
    /// <summary>
    /// 字符串URL编码
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    public static string ToHexString(string s)
    {
        // Builds the result one character at a time, e.g. "a b" becomes "a%20b" because a space is
        // neither a letter, a digit nor a reserved character.
        char[] chars = s.ToCharArray();
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < chars.Length; i++)
        {
            bool needToEncode = NeedToEncode(chars[i]);
            if (needToEncode)
            {
                string encodedString = ToHexString(chars[i]);
                builder.Append(encodedString);
            }
            else
            {
                builder.Append(chars[i]);
            }

        }
        return builder.ToString();
    }

    private static bool NeedToEncode(char chr)
    {
        string reservedChars = "$-_.+!*'(),@=&";

        // Every non-ASCII character is encoded, so the letter-or-digit test only decides for ASCII
        // characters.
        if (chr > 127)
            return true;
        if (char.IsLetterOrDigit(chr) || reservedChars.IndexOf(chr) >= 0)
            return false;

        return true;
    }

    private static string ToHexString(char chr)
    {
        UTF8Encoding utf8 = new UTF8Encoding();
        // A non-ASCII character yields several UTF-8 bytes, e.g. '中' gives "%e4%b8%ad"; the hex
        // digits are lowercase and unpadded, so a newline gives "%a".
        byte[] encodedBytes = utf8.GetBytes(chr.ToString());
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < encodedBytes.Length; i++)
        {
            builder.AppendFormat("%{0}", Convert.ToString(encodedBytes[i], 16));
        }
        return builder.ToString();
    }
    
    /// <summary>
    /// 文本文件批量导入
    /// </summary>
    protected void doUpload()
    {
        try
        {
            HttpPostedFile myFile = file1.PostedFile;
            Stream stream = myFile.InputStream;
            // The returned text already has each CRLF replaced by a comma.
            string msg = ReadStreamPhones(stream);//将文件里面的内容取出来

            KeyWordBLL blls = new KeyWordBLL();
            // The stored record holds the current comma-separated list; when it is null the merge
            // starts from an empty list.
            keyword m = blls.GetModel();
            Encoding unicode = Encoding.GetEncoding("GB2312");
            Encoding iso = Encoding.UTF8;

           
            string oldInfo = unicode.GetString(iso.GetBytes(msg));
            string newInfo = iso.GetString(unicode.GetBytes(msg));

            string oldskeywordinfo = "";
            
            if (m != null)
            {
                oldskeywordinfo = m.keywordinfo;
            }
            // Removes underscores, hyphens and spaces everywhere, so "ab c" is stored as "abc". An
            // empty file makes the Substring below throw, which the general catch reports.
            msg = msg.Replace("\r\n", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
            string char1 = msg.Substring((msg.Length - 1));
            if (char1.Equals(","))
            {
                msg = msg.Substring(0, msg.Length - 1);
            }
            if (oldskeywordinfo == "")
            {
                oldskeywordinfo = msg;
            }
            else
            {
                oldskeywordinfo = oldskeywordinfo + "," + msg;
            }
           
            string[] strList = oldskeywordinfo.Split(",".ToCharArray());
            
            int j = 0;
            string NotSameofstr="";
            for (int i = 0; i < strList.Length; i++)
            {
                // Wrapping both sides in commas matches whole entries only, e.g. "ab,a,ab" gives
                // "ab,a" because ",ab,a," contains ",ab," but ",ab," does not contain ",a,"; empty
                // entries are skipped.
                if (strList[i] != "" && ("," + NotSameofstr + ",").IndexOf("," + strList[i] + ",") == -1)
                {
                    if (j == 0)
                    {
                        NotSameofstr = strList[i];
                        j++;
                    }
                    else
                    {
                        NotSameofstr = NotSameofstr+"," + strList[i];
                        j++;
                    }
                }
            }
           
            // Only keywordinfo is set on the new object, and any Update result above zero counts
            // as success.
            keyword keyword = new keyword();
            int result = 0;
            keyword.keywordinfo = NotSameofstr;
            result = new KeyWordBLL().Update(keyword);
            

            if (result > 0)
            {
                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = "导入屏蔽词成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                Response.Write("<script type='text/javascript'>alert('导入屏蔽词成功','');parent.locationframehref('keyword.aspx');</script>");
                // Response.End throws ThreadAbortException, which the first catch rethrows so it
                // is not logged as a failure.
                Response.End();

            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = "导入屏蔽词失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                Response.Write("<script type='text/javascript'>alert('导入屏蔽词失败','');parent.locationframehref('keyword.aspx');</script>");
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("importkeyword {0} # ", ex.Message);
            LogsHelper.Error("importkeyword {0} # ", ex.Source);
            LogsHelper.Error("importkeyword {0} # ", ex.ToString()); 
            
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "导入屏蔽词程序异常";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('程序异常,请联系管理员','');parent.locationframehref('keyword.aspx');</script>");
            Response.End();
        }
    }

    /// <summary>
    /// 读取文本文件里的信息
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    private string ReadStreamPhones(Stream stream)
    {
        StreamReader reader = new StreamReader(stream);
        string strMsg = reader.ReadToEnd();
        // Lines separated by a bare LF are left as they are and reach doUpload as a single entry.
        strMsg = strMsg.Replace("\r\n", ",");
        reader.Close();
        return strMsg;
    }
}
