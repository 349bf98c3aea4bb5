/*
 * Serves the image import window: it requires a session user, then on action=upload saves a posted
 * image under mmsfile/res/images/ and inserts a tbl_mms_res row, or on action=delimg removes one
 * of the user's rows and its file. After any action, each request rebuilds the user's image list
 * as HTML into ViewState["ImgList"], which the page markup writes out. Results are reported as
 * alert scripts written straight into the response, and most of them redirect back with the same
 * frameid. Page_Load sets the session user u and frameid before the action methods read them, and
 * picPath is shared by both actions.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;

/// <summary>
/// IRequiresSessionState makes the session available so the userinfo check in Page_Load can run.
/// </summary>
public class _importimg : Common.Base, IRequiresSessionState
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;

    /// <summary>
    /// Session user set in Page_Load; its userid scopes every query.
    /// </summary>
    public Model.user u;

    /// <summary>
    /// Physical path, filled by doUpload with the target folder or by delImg with the file to
    /// remove.
    /// </summary>
    private string picPath = "";
    /// <summary>
    /// Relative folder used both in stored resurl values and as the base that IsInImageFolder
    /// checks against.
    /// </summary>
    private string picServer = "mmsfile/res/images/";
    public string upfileIf = "";
    public string doing = "";
    public string commname = "";
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string action = "";
    /// <summary>
    /// Defaults to 1, but Page_Load always overwrites it with the encoded request value.
    /// </summary>
    private string _frameid = "1";

    public string frameid
    {
        get { return _frameid; }
        set { _frameid = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the request is handed to session.aspx and ended, so the cast
        // below never runs on null.
        object userInfo = this.Session["userinfo"];
        if (userInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)this.Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // URL-encoded because it is echoed into alert redirect strings, list links and the page
        // markup.
        frameid = HttpUtility.UrlEncode(Request["frameid"]);
        // Only the exact lowercase values upload and delimg trigger work; any other action just
        // lists images.
        if (!string.IsNullOrEmpty(action))
        {
            if (action.Equals("upload"))
            {
                doUpload();
            }
            else if (action.Equals("delimg"))
            {
                delImg();
            }
        }
        // Built after the action, so the list already reflects an upload or delete made in this
        // request.
        this.ViewState["ImgList"] = getImgList();
    }

    /// <summary>
    /// A select on id and userid proves ownership and gives resurl; the row is then deleted, and
    /// the file is removed only when both steps succeed and its mapped path lies inside the image
    /// folder, so a resurl pointing elsewhere leaves the disk untouched while the row is gone.
    /// </summary>
    protected void delImg()
    {
        try
        {
            // A missing id becomes empty, which matches no row and reports failure; single quotes
            // are doubled for the SQL literal.
            string id = (Request["id"] ?? "").Replace("'", "''");
            DataTable owned = Common.DbHelperSQL.Query(string.Format("select resurl from tbl_mms_res where id='{0}' and userid='{1}'", id, u.userid)).Tables[0];
            if (owned.Rows.Count > 0 && Common.DbHelperSQL.ExecuteSql(string.Format("delete from tbl_mms_res where id='{0}' and userid='{1}'", id, u.userid)) > 0)
            {
                string resurl = owned.Rows[0]["resurl"].ToString();
                picPath = Server.MapPath(resurl);
                if (IsInImageFolder(picPath))
                {
                    File.Delete(picPath);
                }
                WriteJs("alert('删除成功。');location.href='?frameid=" + frameid + "';");
            }
            else
            {
                WriteJs("alert('删除失败。');location.href='?frameid=" + frameid + "';");
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from File.Delete after the row is already deleted, is
            // shown with its message and redirects back.
            WriteJs("alert('程序异常，删除未成功。" + ex.Message + "');location.href='?frameid=" + frameid + "';");
        }
    }

    /// <summary>
    /// Checks size and extension, saves the file under a timestamp name, then records it for the
    /// user with restype 0; size is checked first, so an oversized file is rejected before the
    /// folder is created.
    /// </summary>
    protected void doUpload()
    {
        try
        {
            HttpPostedFile postedFile = file1.PostedFile;
            int size = postedFile.ContentLength;
            // Integer division on bytes: 2,048,999 gives 2048 and passes, while 2,049,000 gives
            // 2049 and is rejected.
            if (size / 1000 > 2048)
            {
                WriteJs("alert('上传失败，上传文件只能在2M以内。');location.href='?frameid=" + frameid + "';");
                return;
            }
            picPath = Server.MapPath("mmsfile/res/images/");
            if (!Directory.Exists(picPath))
            {
                Directory.CreateDirectory(picPath);
            }
            string extension = GetExtension(postedFile.FileName);
            if (string.IsNullOrEmpty(extension))
            {
                // GetExtension has already written the alert for a missing or disallowed type.
                return;
            }
            // Only the timestamp and extension form the name, so the client file name never
            // reaches the disk path.
            string fileName = GetSaveFilePath() + extension;
            postedFile.SaveAs(picPath + fileName);
            string resurl = picServer + fileName;
            // The literal is two backslashes; each such pair becomes one slash.
            resurl = resurl.Replace("\\\\", "/");
            string restype = "0";
            string sql = "insert into tbl_mms_res(resurl,title,ressize,userid,restype) values('{0}','{1}',{2},{3},{4})";
            // The client file name, with quotes doubled, is kept only as the title.
            string title = (postedFile.FileName ?? "").Replace("'", "''");
            if (Common.DbHelperSQL.ExecuteSql(string.Format(sql, resurl, title, size, u.userid, restype)) > 0)
            {
                // Success writes no redirect, so the page goes on to render the refreshed list.
                WriteJs("alert('上传成功。');");
            }
            else
            {
                WriteJs("alert('上传失败。');");
            }
        }
        catch (Exception ex)
        {
            WriteJs("alert('程序异常，上传未成功。" + ex.Message + "');location.href='?frameid=" + frameid + "';");
        }
    }

    /// <summary>
    /// Returns one list item per resource of the user with restype 0 or 2, or an empty string when
    /// there are none; each shows the image at 100 by 100, a size label, a delete link back here
    /// with frameid, and a select link, and both the image click and select call parent.showupload
    /// with id, url and byte size.
    /// </summary>
    public string getImgList()
    {
        StringBuilder sql = new StringBuilder();
        sql.Append("select * from tbl_mms_res where restype in (0,2) and userid='" + u.userid + "' ");
        DataTable table = Common.DbHelperSQL.Query(sql.ToString()).Tables[0];
        string html = "";
        int count = table.Rows.Count;
        for (int i = 0; i < count; i++)
        {
            DataRow row = table.Rows[i];
            int ressize = 0;
            // An empty ressize counts as 0.
            if (row["ressize"].ToString() != "")
            {
                ressize = int.Parse(row["ressize"].ToString());
            }
            string id = row["id"].ToString();
            string resurl = row["resurl"].ToString();
            // The label is ressize / 1024 + 1 in integer math: 3000 bytes gives 2 + 1 = 3K, and 0
            // bytes shows 1K.
            html += "<li><img src=\"" + resurl
                + "\" width=\"100\" height=\"100\" alt='' onclick=\"parent.showupload('img','" + id + "','" + resurl + "'," + ressize
                + ")\" /><br/>" + (ressize / 1024 + 1)
                + "K <a href=\"?action=delimg&id=" + id + "&frameid=" + frameid + "&resurl=" + resurl
                + "\">删除</a>  <a href=\"#\"  onclick=\"parent.showupload('img','" + id + "','" + resurl + "'," + ressize
                + ");return false;\">选中</a></li>";
        }
        return html;
    }

    /// <summary>
    /// Returns the lowercased text from the last dot on, or empty after writing an alert; a name
    /// without a dot gives index -1, Substring throws, and the catch alerts with the exception
    /// source and goes back in history.
    /// </summary>
    private string GetExtension(string fileName)
    {
        try
        {
            int dotIndex = fileName.LastIndexOf(".");
            string extension = fileName.Substring(dotIndex, fileName.Length - dotIndex);
            extension = extension.ToLower();
            // Checked by substring search in the comma-joined list.
            if (".jpg,.gif,.bmp,.png,.jpeg,.3gp".IndexOf(extension) == -1)
            {
                WriteJs("alert('尊敬的用户，你好，你所导入的文件格式不正确，只允许上传这几种文件 jpg、gif、jpeg、bmp、png、3gp(图像) 类型的文件！');location.href='?frameid=" + frameid + "';");
                return string.Empty;
            }
            return extension;
        }
        catch (Exception ex)
        {
            WriteJs("alert('" + ex.Source + "');history.go(-1);");
            return string.Empty;
        }
    }

    /// <summary>
    /// The base gets exactly one trailing separator so a sibling folder cannot match: for base
    /// ...\images\ the path ...\images2\a.png fails while ...\images\a.png passes, with case
    /// ignored.
    /// </summary>
    private bool IsInImageFolder(string path)
    {
        string baseDir = Path.GetFullPath(Server.MapPath(picServer)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns the timestamp base name; on failure it logs the exception three ways, alerts, and
    /// returns empty.
    /// </summary>
    private string GetSaveFilePath()
    {
        string path;
        try
        {
            // The pattern gives 18 digits: year, month, day, 12-hour hour, minute, second and four
            // fraction digits.
            path = DateTime.Now.ToString("yyyyMMddhhmmssffff");
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("mnsresourceedit {0} # ", new object[] { ex.Message });
            Common.LogsHelper.Error("mnsresourceedit {0} # ", new object[] { ex.Source });
            Common.LogsHelper.Error("mnsresourceedit {0} # ", new object[] { ex.ToString() });
            WriteJs("alert('程序异常，上传未成功。');location.href='?frameid=" + frameid + "';");
            path = string.Empty;
        }
        return path;
    }

    /// <summary>
    /// Wraps the script in a deferred script tag and writes it straight to the response, so a call
    /// during Page_Load places it ahead of the rendered page.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder script = new StringBuilder();
        script.Append("<script language='javascript' defer>");
        script.AppendFormat(jsContent, new object[0]);
        script.Append("</script>");
        Response.Write(script.ToString());
    }
}
