/*
 * An ASP.NET page that lets a signed-in user upload a profile image for the user given by the
 * userid request value. Page_Load checks the session, reads action and userid, and calls doUpload
 * only when action is "upload". doUpload checks access, size and extension, then saves the file
 * under upfiles as userid_timestamp plus the extension. It then appends the relative path to the
 * user's semicolon-separated ImgInfo. Every outcome is reported through WriteJs, which writes a
 * script and ends the response, so nothing after a WriteJs call runs.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using System.Threading;
using Common;
using System.IO;
using System.Text;

/// <summary>
/// 上传图片页面
/// </summary>
public partial class _impImgInfo : Common.Base, IRequiresSessionState
{
    //定义图片临时文件存放的路径	
    private string picPath = "";
    private string picServer = "upfiles/";

    public string upfileIf = "";//标记页刷新没有如果有值重新传值刷新
    public string doing = "";

    public string commname = "";//抄送人名称

    public string taskName = "";//名称
    public string startTime = "";//时间
    public string msgcontent = "";//内容

    public string action = "";
 
    public user u;
    protected HtmlInputFile file1;

    /// <summary>
    /// 加载处理数据
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a user in session the request is moved to the session page, and the cast of the
        // session user below never runs.
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
       
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }
        // Request[] searches query string, form, cookies and server variables, so userid can
        // arrive by GET or POST.
        this.userid = Request["userid"];
        //判断是否为上传页
        if (!string.IsNullOrEmpty(action) && action.Equals("upload"))
        {
            //上传文件（图片）
            doUpload();
        }
    }
    /// <summary>
    /// 获取请求中的用户ID
    /// </summary>
    private string _userid = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    /// <summary>
    /// 上传附件
    /// </summary>
    protected void doUpload()
    {
        try
        {
            // int.Parse throws on a missing or non-numeric userid; the general catch below turns
            // that into the failure alert.
            if (!isOwnUser(int.Parse(this.userid)))
            {
                WriteJs("alert('无访问权限');history.go(-1);");
                return;
            }
            HttpPostedFile fileUpload = file1.PostedFile;
            //获取图片的大小
            int fileSize = fileUpload.ContentLength;
            // Integer division by 1000 sets the limit: 2,048,999 bytes gives 2048 and passes,
            // 2,049,000 gives 2049 and is rejected.
            if (((fileSize / 1000) > 2048))
            {
                WriteJs("alert('上传失败，上传文件只能在2M以内。');location.href='?userid=" + JsUserid() + "';");
                return;
            }
            //获取文件保存的路径
            picPath = Server.MapPath("upfiles/");
            if (!Directory.Exists(picPath))
            {
                Directory.CreateDirectory(picPath);
            }
            //获取文件扩展
            string extension = GetExtension(fileUpload.FileName);
            // An empty result means GetExtension has already written its own alert and ended the
            // response.
            if (string.IsNullOrEmpty(extension)) return;

            // Parsing and reprinting normalises the id, so "007" gives a name starting "7_",
            // followed by the 18-digit timestamp and the extension.
            string filePath = int.Parse(this.userid).ToString() + "_" + this.GetSaveFilePath() + extension;
            fileUpload.SaveAs(picPath + filePath);

            string path = this.picServer + filePath;
            path = path.Replace("\\\\", "/");

            UserBLL userBll = new UserBLL();
            Model.user Ouser = userBll.GetModel(int.Parse(this.userid));
            string newInfo = "";
            // ImgInfo keeps every upload as a list: "upfiles/a.jpg" becomes
            // "upfiles/a.jpg;upfiles/7_<timestamp>.jpg".
            if (!string.IsNullOrEmpty(Ouser.ImgInfo))
            {
                newInfo = Ouser.ImgInfo + ";" + path;
            }
            else
            {
                newInfo = path;
            }
            userBll.UpdateImgInfo(newInfo, this.userid);
            WriteJs("alert('上传成功。');parent.locationframehref('usershow.aspx?userid=" + JsUserid() + "')");
        }
        catch (ThreadAbortException)
        {
            // Response.End inside WriteJs raises ThreadAbortException; rethrowing it keeps the
            // success script from being replaced by the failure alert.
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('程序异常，上传未成功。" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');location.href='?userid=" + JsUserid() + "';");
        }
    }
   
    /// <summary>
    /// 获取图片扩展
    /// </summary>
    /// <param name="fileName">参数类型System.String 文件完整路径名</param>
    /// <returns>参数类型System.String 文件扩展名</returns>
    private string GetExtension(string fileName)
    {
        try
        {
            //获取文件扩展名的位置
            int extensionIndex = fileName.LastIndexOf(".");
            // With no dot, LastIndexOf returns -1 and Substring throws, which the catch below
            // reports.
            string extension = fileName.Substring(extensionIndex, fileName.Length - extensionIndex);
            extension = extension.ToLower();
            // The check searches for the extension as a substring of this list, so it must come
            // after the ToLower call.
            if (".jpg,.gif,.bmp,.png,.jpeg".IndexOf(extension) == -1)
            {
                WriteJs("alert('只允许上传这几种文件 jpg、gif、jpeg、bmp、png 类型的文件！');location.href='?userid=" + JsUserid() + "';");
                return string.Empty;
            }
            return extension;
        }
        catch (ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('" + HttpUtility.JavaScriptStringEncode(ex.Source) + "');history.go(-1);");
            return string.Empty;
        }
    }


    /// <summary>
    /// 获取保存文件的文件名(时间信息)
    /// </summary>
    /// <returns></returns>
    private string GetSaveFilePath()
    {
        try
        {
           // The format gives 18 digits, and this timestamp is the only part of the saved name
           // that differs between uploads from the same user.
           return System.DateTime.Now.ToString("yyyyMMddhhmmssffff");
        }
        catch (Exception ex)
        {
            LogsHelper.Error("impImgInfo {0} # ", ex.Message);
            LogsHelper.Error("impImgInfo {0} # ", ex.Source);
            LogsHelper.Error("impImgInfo {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传未成功。');location.href='?userid=" + JsUserid() + "';");
            return string.Empty;
        }
    }

    private string JsUserid()
    {
        // Encoding keeps a userid that contains quotes from breaking out of the JavaScript string
        // it is put into.
        return HttpUtility.JavaScriptStringEncode(this.userid);
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder jsBuilder = new StringBuilder();
        jsBuilder.Append("<script language='javascript' type='text/javascript'>");
        jsBuilder.AppendFormat(jsContent);
        jsBuilder.Append("</script>");
        Response.Write(jsBuilder.ToString());
        // Ending here stops the rest of the page from running and rendering after the script.
        Response.End();
    }
}
