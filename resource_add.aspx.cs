/*
 * Handles the upload of a multimedia resource (an image, audio or video file) for the user held in
 * the session. Page_Load checks the session, runs DataSecurity.ProcessRequest, and calls add()
 * when the action is "upload". add() checks the size and type, picks a folder by type, validates
 * the extension through GetExtension, and saves the file under a timestamp name from
 * GetSaveFilePath. It then inserts a row into tbl_mms_res. Each outcome is reported by WriteJs,
 * which writes an alert-and-redirect script and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using System.Text;
using System.IO;

public class _resource_add : Base, IRequiresSessionState
{
    #region 字段声明...
    protected HtmlInputText upfilenames;
    /// <summary>
    /// Input control whose posted file add() saves.
    /// </summary>
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;
    private user _user;
    /// <summary>
    /// Physical folder for the saved file, resolved by add() from the type.
    /// </summary>
    private string picPath = "";
    /// <summary>
    /// Relative prefix stored in the database; it stays the images folder unless type is "1" or
    /// "2".
    /// </summary>
    private string picServer = "mmsfile/res/images/";
    public string upfileIf = "";
    public string doing = "";
    public string commname = "";
    public string upfilename = "";
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    #endregion

    #region 页面初始化生成的代码...
    protected void Page_Load(object sender, EventArgs e)
    {
        object objUser = Session["userinfo"];
        if (objUser == null)
        {
            // No user in the session sends the request to session.aspx instead of processing it.
            Server.Transfer("session.aspx");//登录过期
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // Stored through the u property so add() can read the user id for the insert.
        u = (user)objUser;
        string action = Request["action"];
        if (Request.QueryString["action"] != null)
        {
            // A query-string action takes precedence over any other source Request[] would return.
            action = Request.QueryString["action"];
        }
        if (!string.IsNullOrEmpty(action))
        {
            if (action.Equals("upload"))
            {
                add();
            }
        }
    }

    #endregion

    #region 添加资源 add()...
    /// <summary>
    /// 添加彩信资源
    /// </summary>
    public void add()
    {
        try
        {
            HttpPostedFile File = file1.PostedFile;
            string fileName = File.FileName;  //文件名
            int fileSize = File.ContentLength;  //文件大小
            // Integer division by 1000 sets the limit: 2,048,999 bytes gives 2048 and passes,
            // while 2,049,000 gives 2049 and is refused.
            if (fileSize / 1000 > 2048)
            {
                WriteJs("alert('上传失败，上传文件只能在2M以内。');location.href='resource_add.aspx';");
                return;
            }

            if (string.IsNullOrEmpty(Request["type"]))
            {
                WriteJs("alert('上传失败，上传文件类型丢失，请联系管理员。');location.href='resource_add.aspx';");
                return;
            }

            string type = Request["type"];

            // Any type other than "0", "1" or "2" leaves picPath and picServer at their initial
            // values.
            if (type.Equals("0"))
            {
                picPath = Server.MapPath("mmsfile/res/images/");
            }
            else if (type.Equals("1"))
            {
                picPath = Server.MapPath("mmsfile/res/audio/");
                picServer = "mmsfile/res/audio/";
            }
            else if (type.Equals("2"))
            {
                picPath = Server.MapPath("mmsfile/res/video/");
                picServer = "mmsfile/res/video/";
            }
            // A disallowed extension is answered inside GetExtension, whose WriteJs ends the
            // request before add() continues.
            string extension = GetExtension(fileName);

            if (!string.IsNullOrEmpty(Request["upfilenames"]))
            {
                // A supplied title gets the real extension appended; without one, the client's
                // file name is used as the title.
                upfilename = Request["upfilenames"] + extension;
            }
            else
            {
                upfilename = fileName;
            }

            if (!Directory.Exists(picPath))//如果不存在就创建file文件夹
            {
                Directory.CreateDirectory(picPath);
            }
            // The stored name is the timestamp plus the extension, so the title never affects the
            // file name on disk.
            string tempFilePath = GetSaveFilePath() + extension;
            File.SaveAs(picPath + tempFilePath);
            string dbPath = picServer + tempFilePath;
            // Turns each pair of backslashes into a forward slash in the stored URL.
            dbPath = dbPath.Replace("\\\\", "/");
            // Single quotes in type and title are doubled before they are placed in the SQL text;
            // size and user id go in unquoted as numbers.
            string sql = "insert into tbl_mms_res(resurl,title,ressize,userid,restype) values('{0}','{1}',{2},{3},'" + type.Replace("'", "''") + "')";
            string sqlReturn = string.Format(sql, dbPath, upfilename.Replace("'", "''"), fileSize, u.userid);
            // A positive result from ExecuteSql is treated as a successful insert.
            if (Common.DbHelperSQL.ExecuteSql(sqlReturn) > 0)
            {
                WriteJs("alert('上传成功。');location.href='resource.aspx';");
            }
            else
            {
                WriteJs("alert('上传失败。');location.href='resource_add.aspx';");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Rethrown so the abort raised by Response.End in WriteJs is not reported as an upload
            // error.
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('程序异常，上传未成功。" + ex.Message + "');location.href='resource_add.aspx';");
        }
    }
    /// <summary>
    /// 扩展名
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    private string GetExtension(string fileName)
    {
        try
        {
            // A name with no dot gives -1, Substring then throws, and the catch below reports the
            // failure.
            int j = fileName.LastIndexOf(".");
            string str = fileName.Substring(j, fileName.Length - j);//文件的扩展名
            // Lower-casing lets ".JPG" match the lists below.
            str = str.ToLower();
            string type = Request["type"];
            if (type == "0")
            {
                if (".jpg,.gif,.bmp,.png,.jpeg".IndexOf(str) == -1)
                {
                    WriteJs("alert('只允许上传这几种文件 jpg、gif、jpeg、bmp、png 类型的文件！');location.href='resource_add.aspx';");
                    return string.Empty;
                }
            }
            else if (type == "1")
            {
                if (".mp3,.midi,.wav".IndexOf(str) == -1)
                {
                    WriteJs("alert('只允许上传这几种文件 mp3、midi、wav 类型的文件！');location.href='resource_add.aspx';");
                    return string.Empty;
                }
            }
            else if (type == "2")
            {
                if (".3gp".IndexOf(str) == -1)
                {
                    WriteJs("alert('只允许上传这几种文件 3gp 类型的图像文件！');location.href='resource_add.aspx';");
                    return string.Empty;
                }
            }
            // The extension keeps its dot, so "photo.PNG" returns ".png".
            return str;//被截取的扩展名 
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('" + ex.Source + "');history.go(-1);");
            return string.Empty;
        }
    }
    private string GetSaveFilePath()
    {
        try
        {
            // The format yields 18 digits, with a 12-hour hour field and ten-thousandths of a
            // second.
            return DateTime.Now.ToString("yyyyMMddhhmmssffff");
        }
        catch (Exception ex)
        {
            LogsHelper.Error("resourceadd {0} # ", ex.Message);
            LogsHelper.Error("resourceadd {0} # ", ex.Source);
            LogsHelper.Error("resourceadd {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传未成功。');location.href='resource_add.aspx';");
            return string.Empty;
        }
    }
    #endregion

    #region 输出JS脚本 WriteJs(string jsContent)...
    /// <summary>
    /// 输出JS脚本
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        //输出校验代码
        StringBuilder JS = new StringBuilder();
        JS.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed to AppendFormat as the format string with no arguments, so any
        // braces in it are read as format items.
        JS.AppendFormat(jsContent);
        JS.Append("</script>");
        Response.Write(JS.ToString());
        // Response.End stops the page by raising ThreadAbortException, which is why add() and
        // GetExtension rethrow it.
        Response.End();
    }
    #endregion

    #region 属性函数...
    /// <summary>
    /// 获取或设置用户
    /// </summary>
    public user u
    {
        set { _user = value; }
        get { return _user; }
    }
    #endregion
}
