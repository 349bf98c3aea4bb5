/*
 * Handles a per-recipient SMS import, in which a signed-in user posts a .txt file whose lines each
 * hold an eleven-digit number, a separator and that recipient's message. Page_Load loads the user
 * from session and runs inits before any upload, because doUpload and ReadStreamPhones both read u
 * and msgLength. doUpload saves a copy of the file and has ReadStreamPhones rewrite each line as
 * number, tab, message. ReadStreamPhones also counts recipients and billable messages and writes a
 * temp file. doUpload then writes back a script that passes the encoded text, the counts, the
 * phonetemp preview and the temp file name to the parent window.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using Common;

public class p2pupload : Common.Base, IRequiresSessionState
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;

    /// <summary>
    /// Maximum characters per message, forced signature included; inits overwrites it on every
    /// request before any parsing.
    /// </summary>
    public int msgLength = 300;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    /// <summary>
    /// URL-encoded preview of the rewritten text, refreshed while fewer than 1000 recipients have
    /// been accepted.
    /// </summary>
    public string phonetemp = "";

    public Model.user u;
    /// <summary>
    /// Name of the temp file written by ReadStreamPhones; it stays empty when no line was accepted.
    /// </summary>
    private string usedfilename = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            // Server.Transfer ends the current request, so nothing below runs for a visitor
            // without userinfo in session.
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // inits reads u, which is why the session lookup comes first; without an action query
        // value the page only renders the upload form.
        inits();
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }

    public void inits()
    {
        // With islongsms 0 the user's own smslong is the cap. Otherwise the config value is used
        // when it is above 50, else 300; for example, a config of 40 gives 300.
        if (u.islongsms == 0)
        {
            msgLength = u.smslong;
        }
        else
        {
            Model.config config = base.getConfigInfo();
            if (config.smslongs > 50)
            {
                msgLength = config.smslongs;
            }
            else
            {
                msgLength = 300;
            }
        }
    }

    #region 执行上传
    protected void doUpload()
    {
        try
        {
            HttpPostedFile myFile = file1.PostedFile;
            //判断上传文件的类型
            string extname = System.IO.Path.GetExtension(myFile.FileName);
            usedfilename = "";
            // The comparison is case-sensitive, so a name ending in .TXT is rejected; the saved
            // copy gets a random ten-character part in its generated name.
            if (extname == ".txt")
            {
                string randstr = StringHelper.GetRandomCode(10);
                string newFilename = Common.Utils.GetSaveFilePath3(u.userid, randstr);
                string file2 = "~/sendfile/smssendp2puploads/" + newFilename + extname;
                string filepath = Server.MapPath(file2);
                myFile.SaveAs(filepath);
            }
            else
            {
                WriteJs("alert('导入号码失败,只能导入txt文件','');");
                return;
            }

            //读取导入的文件
            Stream filestream = myFile.InputStream;

            int phonecount;
            int msgcount;
            //解析文件
            string result = ReadStreamPhones(filestream, out phonecount, out msgcount);
            // ReadStreamPhones returns "1" as soon as one message exceeds msgLength, dropping
            // everything parsed so far; any other result is the URL-encoded rewritten text.
            if (!string.IsNullOrEmpty(result) && result == "1")
            {
                WriteJs("alert('导入号码失败,只能您输入的文字长度达到最多" + msgLength + "个字，请酌情删减！','');");
            }
            else if (result != null)
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "导入号码成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                // Passes the parent frame the encoded text, the recipient and message counts, the
                // preview and the temp file name, followed by a fixed '1'.
                WriteJs("parent.setChildMsg('" + result + "','" + phonecount + "','" + msgcount + "','" + phonetemp + "','" + usedfilename + "','1');");
            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "导入号码失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                WriteJs("alert('导入号码失败','');");
            }
        }
        catch (Exception ex)
        {
            // Message, source and full trace are logged separately, and the user only sees a
            // generic alert.
            LogsHelper.Error("p2pupload {0} # ", ex.Message);
            LogsHelper.Error("p2pupload {0} # ", ex.Source);
            LogsHelper.Error("p2pupload {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传失败。');");
        }
    }

    #endregion

    #region WriteJs
    protected void WriteJs(string jsContent)
    {
        // Wraps the given script in a script element and writes it straight into the response
        // body, so it runs in the frame that loaded this page.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    #endregion

    #region 解析文件
    /// <summary>
    /// 解析文件
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="phonecount"></param>
    /// <returns></returns>
    private string ReadStreamPhones(Stream stream, out int phonecount, out int msgcount)
    {
        // Resets the per-call outputs, so the out parameters and phonetemp reflect only this file.
        phonetemp = "";
        msgcount = 0;
        phonecount = 0;

        StreamReader reader = new StreamReader(stream, Encoding.Default);
        string filestr = reader.ReadToEnd();
        reader.Close();

        // Splitting on both CR and LF with empty entries removed treats CRLF, LF and blank lines
        // alike.
        string[] phones = filestr.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        StringBuilder sbresult = new StringBuilder();
        sbresult.Append("");

        #region 每行
        int i = 0;
        foreach (string line in phones)
        {
            i++;
            // A line under 13 characters cannot hold eleven digits, a separator and text, so it is
            // logged and skipped; i still counts it.
            if (string.IsNullOrEmpty(line) || line.Length < 13)
            {
                LogsHelper.Error("p2pupload # ReadStreamPhones # {0} ", line);
            }
            else if (line.Substring(11, 1) == ",")
            {
                // For example, "13800000000,hello" gives content "hello" and appends
                // "13800000000\thello"; only the first match of eleven digits plus a comma is
                // replaced.
                Regex regex = new Regex("(\\d{11}),");
                string content = regex.Replace(line, "", 1);
                if (u.sendForceSign == 1)
                {
                    content += u.forceSign;
                }
                // The length check counts the whole forced signature, but only the signature's
                // first line is appended to the output below.
                if (content.Length > msgLength)
                {
                    return "1";
                }
                phonecount = phonecount + 1;
                // Each accepted line is one recipient, billed by mobilecount using the user's
                // smslong.
                msgcount = msgcount + mobilecount(content.Length, u.smslong, 1);
                sbresult.Append(regex.Replace(line, "$1\t", 1));

                if (u.sendForceSign == 1)
                {
                    if (!string.IsNullOrEmpty(u.forceSign))
                    {
                        string[] forceSignStr = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        sbresult.Append(forceSignStr[0]);
                    }
                    else
                    {
                        sbresult.Append(u.forceSign);
                    }
                }
                // i counts every split line, skipped ones included, so no CRLF follows the file's
                // last line.
                if (i < phones.Length)
                {
                    sbresult.Append("\r\n");
                }
            }
            else if (line.Substring(11, 1) == " ")
            {
                // The space found at index 11 matches \s, so it is turned into a tab just as the
                // comma is.
                Regex regex = new Regex("(\\d{11})\\s");
                string content = regex.Replace(line, "", 1);
                if (u.sendForceSign == 1)
                {
                    content += u.forceSign;
                }
                if (content.Length > msgLength)
                {
                    return "1";
                }
                phonecount = phonecount + 1;
                msgcount = msgcount + mobilecount(content.Length, u.smslong, 1);
                sbresult.Append(regex.Replace(line, "$1\t", 1));

                if (u.sendForceSign == 1)
                {
                    if (!string.IsNullOrEmpty(u.forceSign))
                    {
                        string[] forceSignStr = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        sbresult.Append(forceSignStr[0]);
                    }
                    else
                    {
                        sbresult.Append(u.forceSign);
                    }
                }
                if (i < phones.Length)
                {
                    sbresult.Append("\r\n");
                }
            }
            else if (line.Substring(11, 1) == "\t")
            {
                Regex regex = new Regex("(\\d{11})\\t");
                string content = regex.Replace(line, "", 1);
                if (u.sendForceSign == 1)
                {
                    content += u.forceSign;
                }
                if (content.Length > msgLength)
                {
                    return "1";
                }
                phonecount = phonecount + 1;
                msgcount = msgcount + mobilecount(content.Length, u.smslong, 1);
                // The line is already tab-separated, so it is appended unchanged.
                sbresult.Append(line);

                if (u.sendForceSign == 1)
                {
                    if (!string.IsNullOrEmpty(u.forceSign))
                    {
                        string[] forceSignStr = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        sbresult.Append(forceSignStr[0]);
                    }
                    else
                    {
                        sbresult.Append(u.forceSign);
                    }
                }
                if (i < phones.Length)
                {
                    sbresult.Append("\r\n");
                }
            }

            // The preview stops growing once the thousandth recipient is accepted; with 1200 valid
            // lines it covers the first 999.
            if (phonecount < 1000)
            {
                phonetemp = Server.UrlEncode(sbresult.ToString());
            }
        }
        #endregion

        string saved = sbresult.ToString();
        if (!string.IsNullOrEmpty(saved))
        {
            // The temp file is written only when some line was accepted, and its name uses a fresh
            // random code separate from the saved upload copy.
            usedfilename = Common.Utils.GetSaveFilePath3(u.userid, StringHelper.GetRandomCode(10));
            Common.CommonsHelper.writePhoneP2PTemps(sbresult.ToString(), u.userid, usedfilename);
        }

        filestr = Server.UrlEncode(sbresult.ToString());
        return filestr;
    }

    #endregion

    /// <summary>
    /// msgLength短信长度,firstLength=70/67phonelength
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="firstLength"></param>
    /// <returns></returns>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {

        // A firstLength of 3 or less falls back to 70, which keeps the part size firstLength-3
        // positive; a non-positive length is billed as one character.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }

        if (contentLength <= 0)
        {
            contentLength = 1;
        }

        int mobilecount = phonelength;

        int zifuchang = (firstLength - 3);

        // A text of up to firstLength characters is one message per phone; a longer text is split
        // into parts of firstLength-3 characters, so 150 characters with firstLength 70 gives
        // ceil(150/67)=3, multiplied by phonelength.
        if (contentLength <= firstLength)
        {
            mobilecount = phonelength;
        }
        else
        {
            mobilecount = Convert.ToInt32(Math.Ceiling((double)contentLength / (double)zifuchang)) * phonelength;
        }
        return mobilecount;
    }

    #region 写号码文件
    private static string writePhone(string phones, int rondom)
    {

        // Writes the text as UTF-8 under the clientsite\sendfile folder, creating or overwriting
        // the file, and returns the generated name without the folder.
        string filePath = Common.PubConstant.Path + "clientsite\\sendfile\\";
        string newFilename = Common.Utils.GetSaveFilePath(rondom);
        FileStream fs = new FileStream(filePath + newFilename, FileMode.Create);
        StreamWriter m_streamWriter = new StreamWriter(fs, System.Text.Encoding.UTF8);
        //写入
        m_streamWriter.Write(phones);
        m_streamWriter.Close();
        fs.Close();
        return newFilename;
    }

    #endregion

}
