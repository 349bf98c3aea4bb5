/*
 * Manages the signed-in user's audio library page. It uploads mp3, midi or wav files into the
 * audio folder and records each one in tbl_mms_res with restype 1. It also deletes a record
 * together with its file, and lists the user's records as HTML. Page_Load chooses the upload or
 * delete path from the action query value, then builds the list into ViewState. Every message is
 * sent through WriteJs, which ends the response, so nothing after it runs, including the listing.
 * This is why each catch block rethrows ThreadAbortException.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Common;
public class _importaud : Common.Base
{
    protected HtmlInputFile file1;
    protected HtmlForm clientForm;

    string picPath="";
    /// <summary>
    /// Relative audio folder: doUpload prefixes each saved resurl with it, and delImg requires a
    /// file to lie under it before deleting.
    /// </summary>
    string picServer = "mmsfile/res/audio/";
    public string upfileIf = "";
    public string doing = "";
    public string commname = "";
    public string taskName = "";
    public string startTime = ""; 
    public string msgcontent = "";
    public string action = "";
    
    private string _frameid = "1";

    public Model.user u = new Model.user();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (base.Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (Model.user)this.Session["userinfo"];
        if (Request.QueryString["action"] != null)
        {
            action = Request.QueryString["action"];
        }

        // Replaces the default of 1 on every request; the encoded value is echoed into the
        // redirect and delete links.
        frameid = HttpUtility.UrlEncode(Request["frameid"]);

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
        // Reached only when no WriteJs ran earlier in this request, since WriteJs ends the
        // response.
        ViewState["ImgList"] = getImgList();
    }

    public string frameid
    {
        get
        {
            return _frameid;
        }
        set
        {
            _frameid = value;
        }
    }

    protected void delImg()
    {
        try
        {
            // Quotes are doubled because both values are formatted into SQL string literals.
            string resId = (Request["id"] ?? "").Replace("'", "''");
            string ownerId = Convert.ToString(u.userid).Replace("'", "''");
            DataTable resDt = DbHelperSQL.Query(string.Format("select resurl from tbl_mms_res where id='{0}' and userid='{1}'", resId, ownerId)).Tables[0];
            string picPath = resDt.Rows.Count > 0 ? resDt.Rows[0]["resurl"].ToString() : "";
            // The delete is limited to the current user's row, so an id owned by another user
            // removes nothing and ends in the failure alert.
            if (Common.DbHelperSQL.ExecuteSql(string.Format("delete from tbl_mms_res where id='{0}' and userid='{1}'", resId, ownerId)) > 0)
            {
                if (picPath != "")
                {
                    // The trailing separator stops a sibling folder whose name merely begins with
                    // audio from passing the prefix test; the file is removed only when its full
                    // path lies inside this root.
                    string audioRoot = Path.GetFullPath(Server.MapPath(picServer)).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    this.picPath = Path.GetFullPath(Server.MapPath(picPath));
                    if (this.picPath.StartsWith(audioRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(this.picPath);
                    }
                }

                WriteJs("alert('删除成功。');location.href='?frameid="+frameid+"';");
            }
            else
            {
                WriteJs("alert('删除失败。');location.href='?frameid=" + frameid + "';");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // WriteJs 以 Response.End 结束应答，其 ThreadAbortException 不是删除失败
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('程序异常，删除未成功。" + ex.Message + "');location.href='?frameid=" + frameid + "';");
        }
    }

    protected void doUpload()
    {
        try
        {

            HttpPostedFile httpf = file1.PostedFile;
            
                int ContentLength = httpf.ContentLength;
                // Integer division by 1000 is compared with 2048: 2,049,000 bytes gives 2049 and
                // is rejected, while 2,048,999 bytes gives 2048 and is accepted.
                if (ContentLength / 1000 > (1024 * 2))
                {
                    WriteJs("alert('上传失败，上传文件只能在2M以内。');location.href='?frameid="+frameid+"';");
                    return;
                }
            picPath =  Server.MapPath("mmsfile/res/audio/");

            if (!Directory.Exists(picPath))
            {
                Directory.CreateDirectory(picPath);
            }

            // An empty result means GetExtension has already written an alert, and its WriteJs
            // normally ends the response before this check runs.
            string extension = GetExtension(httpf.FileName);
            if (extension == string.Empty)
            {
                return;
            }

            // The saved name is the 18-digit timestamp from GetSaveFilePath followed by the
            // lowercased extension.
            string picFileName = GetSaveFilePath() + extension;
            httpf.SaveAs(picPath + picFileName);

            string curPath = picServer + picFileName;
            curPath = curPath.Replace("\\\\", "/");
            // restype 1 matches the filter in getImgList, so the new row shows up in that list.
            if (Common.DbHelperSQL.ExecuteSql(string.Format("insert into tbl_mms_res(resurl,title,ressize,userid,restype) values('{0}','{1}',{2},{3},1)", curPath.Replace("'", "''"), (httpf.FileName ?? "").Replace("'", "''"), ContentLength, u.userid)) > 0)
            {
                WriteJs("alert('上传成功。');");
            }
            else
            {
                WriteJs("alert('上传失败。');");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // WriteJs 以 Response.End 结束应答，其 ThreadAbortException 不是上传失败
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('程序异常，上传未成功。" + ex.Message + "');location.href='?frameid=" + frameid + "';");
        }
    }

    /// <summary>
    /// 获取彩信的列表信息
    /// </summary>
    /// <returns></returns>
    public string getImgList()
    {
        StringBuilder strSql = new StringBuilder();
        //添加查询条件restype=1 添加查询条件userid
        strSql.Append("select * from tbl_mms_res where restype=1 and userid='" + Convert.ToString(u.userid).Replace("'", "''") + "' ");
        DataTable dt = DbHelperSQL.Query(strSql.ToString()).Tables[0];
        string imghtml = "";
        int count = dt.Rows.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                int m_size = 0;
                // An empty ressize counts as 0, which the size label below displays as 1K.
                if (dt.Rows[i]["ressize"].ToString() != "")
                {
                    m_size = int.Parse(dt.Rows[i]["ressize"].ToString());
                }
                string m_restitle = dt.Rows[i]["title"].ToString();
                // Titles longer than six characters are cut, so mysong.mp3 is shown as mysong..
                if (m_restitle.Length > 6)
                {
                    m_restitle = m_restitle.Substring(0, 6) + "..";
                }
                imghtml = imghtml + "<li><OBJECT name='musicPlayer' id='musicPlayer' height='40' width='80' classid='CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95' CODEBASE='http://activex.microsoft.com/activex/controls/mplayer/en/'><PARAM NAME='filename' VALUE='" + dt.Rows[i]["resurl"] + "'><PARAM NAME='AutoStart' VALUE='false'></OBJECT>";
                imghtml = imghtml + "<br/><a href='#' onclick=\"parent.showupload('aud','" + dt.Rows[i]["id"].ToString() + "','" + dt.Rows[i]["resurl"].ToString() + "'," + m_size + ")\" >" + m_restitle + "</a>";
                // The size is whole KiB plus one, so 5000 bytes gives 4+1 = 5K. The delete link
                // returns to this page with action=delimg, and the select link makes the same
                // parent.showupload call as the title link, then returns false to cancel
                // navigation.
                imghtml = imghtml + "<br/>" + (m_size / 1024 + 1) + "K <a href=\"?action=delimg&id=" + dt.Rows[i]["id"].ToString() + "&frameid=" + frameid + "&resurl=" + dt.Rows[i]["resurl"].ToString() + "\">删除</a>  <a href=\"#\"  onclick=\"parent.showupload('aud','" + dt.Rows[i]["id"].ToString() + "','" + dt.Rows[i]["resurl"].ToString() + "'," + m_size + ");return false;\">选中</a></li>";
            }
        }
        return imghtml;
    }

    private string GetExtension(string fileName)
    {
        try
        {
            // With no dot, pos is -1 and Substring throws, which lands in the general catch; that
            // catch alerts the exception source and goes back one page.
            int pos = fileName.LastIndexOf(".");
            string tempExtension = fileName.Substring(pos, fileName.Length - pos);
            // Lowercasing lets a name such as SONG.MP3 pass the check against the list.
            tempExtension = tempExtension.ToLower();

            if (".mp3,.midi,.wav".IndexOf(tempExtension) == -1)
            {
                WriteJs("alert('尊敬的用户，你好，你所导入的文件格式不正确，只能导入 mp3、midi、wav 等声音类型的文件！');location.href='?frameid=" + frameid + "';");
                return string.Empty;
            }

            return tempExtension;
        }
        catch (System.Threading.ThreadAbortException)
        {
            // WriteJs 以 Response.End 结束应答，其 ThreadAbortException 不是上传失败
            throw;
        }
        catch(Exception ex)
        {
            WriteJs("alert('" + ex.Source + "');history.go(-1);");

            return string.Empty;
        }

    }

    private string GetSaveFilePath()
    {
        try
        {
            // yyyyMMddhhmmssffff yields 18 digits; hh is the 12-hour clock, so morning and
            // afternoon times share the same hour digits.
            return DateTime.Now.ToString("yyyyMMddhhmmssffff");
        }
        catch (Exception ex)
        {
            // The failure is logged three times: message, source, then the full exception text.
            LogsHelper.Error("importaud {0} # ", ex.Message);
            LogsHelper.Error("importaud {0} # ", ex.Source);
            LogsHelper.Error("importaud {0} # ", ex.ToString());

            WriteJs("alert('程序异常，上传未成功。');location.href='?frameid=" + frameid + "';");

            return string.Empty;
        }
    }

    /// <summary>
    /// 跳转界面
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbContent = new StringBuilder();
        sbContent.Append("<script language='javascript' type='text/javascript'>");
        sbContent.AppendFormat(jsContent);
        sbContent.Append("</script>");
        //js脚本跳转界面
        Response.Write(sbContent.ToString());
        // Response.End stops the page by raising ThreadAbortException, which is why callers
        // rethrow that exception instead of reporting it.
        Response.End();
    }
}
