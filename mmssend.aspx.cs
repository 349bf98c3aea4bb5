/*
 * Serves the page for composing and submitting multimedia messages. Page_Load checks the session
 * user and the MMS permission flag, then acts on the "act" request value. With "save", doUpload
 * and send build an MMFile from numbered per-frame request fields, store it under mmsfile, clean
 * up the phone list, check the balance and record a parent task through addparentmmstask. With
 * "draft", doDraft and save store the file as an mms record. With "importmms", loadingmmsinfo
 * reads a stored file back into a script that refills the editor. The u and mmsid fields are set
 * in Page_Load before any of these read them, and most results reach the browser as
 * alert-and-redirect scripts ended by Response.End.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using Common;
using BLL;
using Model;
using SeldeVan.MMs.MMLib;
using System.Collections.Generic;
using System.Text.RegularExpressions;
/// <summary>
/// 彩信类型短信处理
/// </summary>
public partial class mmssend : Base
{
    public int isbad;
    public user u;
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    /// <summary>
    /// Id of a stored mms record, copied from the request in Page_Load; loadingmmsinfo loads that
    /// record, and save updates it rather than adding a new one when it is non-empty.
    /// </summary>
    public string mmsid = "";
    /// <summary>
    /// Script text built by loadingmmsinfo that refills the editor fields; reset to empty when act
    /// is "init".
    /// </summary>
    public string loadmmsinfos = "";
    public string _mblock = "1";
    /// <summary>
    /// Number of frame blocks in the editor; loadingmmsinfo sets it to the stored file's frame
    /// count and doDraft overwrites it from the posted "mblockalls" value.
    /// </summary>
    public string _mblockalls = "1";
    public string mblock
    {
        get { return _mblock; }
        set { _mblock = value; }
    }
    public string mblockalls {
        get { return _mblockalls; }
        set { _mblockalls = value; }
    }
    /// <summary>
    /// Copied from the configuration model on every request, before any action runs.
    /// </summary>
    public int MmsSizes { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        // No session user sends the request to session.aspx; Server.Transfer ends the current
        // response itself.
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        else {
            // The permission flags are kept as strings, and MMS use is allowed only when the isMms
            // flag equals "E"; any other value shows an alert and goes back in history.
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            if (IsMms != "E") {
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('暂未开通彩信功能！');history.back();</script>");
                Response.End();
                return;
            }
        }

        DataSecurity.ProcessRequest();
        // u is set here and read by every action below, so it must be assigned before doUpload,
        // doDraft or loadingmmsinfo run.
        u = (user)Session["userinfo"];
        Model.config model = new InterfaceBLL().GetConfigModel();
        MmsSizes = model.MmsSizes;
        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }
        // "save" submits a send task and "draft" stores the message; both end the response inside
        // their own handlers, so the early return only guards against further processing.
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            doUpload();
            return;
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            if (!string.IsNullOrEmpty(Request["mmsid"]))
            {
                mmsid = Request["mmsid"];
            }
            doDraft();
            return;
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("importmms"))
        {
            // Without an mmsid, importmms leaves loadmmsinfos empty and the editor opens blank.
            if (!string.IsNullOrEmpty(Request["mmsid"]))
            {
                mmsid = Request["mmsid"];
                loadmmsinfos=loadingmmsinfo();
            }
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("init")) {
            mblockalls = "1";
            loadmmsinfos ="";
        }
    }
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    /// <summary>
    /// Rebuilds the editor state for a stored message as one JavaScript string. Each frame's image
    /// and audio bytes are written to temporary files, the text is URL-encoded, and for each frame
    /// 1-based element ids (yl1, img1, aud1, txt1, fream1 …) are assigned together with per-frame
    /// and total sizes in a client-side mmsinfo map. Any failure, including a record owned by
    /// another user, logs the error, shows an alert and redirects to mmsdraft.aspx.
    /// </summary>
    public string loadingmmsinfo() { 
        StringBuilder sb = new StringBuilder();
        try
        {
            Model.mms mmsmodel = new BLL.MMSBLL().GetModel(int.Parse(mmsid));
            // Ownership check: a record belonging to another user throws here, and the catch below
            // turns that into the generic load-failure alert.
            if (mmsmodel.UserID != u.userid)
            {
                throw new InvalidOperationException("mms " + mmsid);
            }
            
            string filepath = Server.MapPath(mmsmodel.MMFileRelativePath);
            long mmssize = 0;
            if (System.IO.File.Exists(filepath))
            {
                SeldeVan.MMs.MMLib.MMFile MMFile = SeldeVan.MMs.MMLib.MMFile.Open(filepath);
                // mm is the 1-based number used in element ids, while i is the 0-based frame index
                // passed to GetFrame; both advance together.
                int mm = 1;
                int framecount = MMFile.FrameCount;
                if (framecount > 0)
                {
                    mblockalls = framecount.ToString();
                    sb.Append("document.getElementById('mmstitle').value='" + HttpUtility.JavaScriptStringEncode(MMFile.Subject) + "';");
                    for (int i = 0; i < framecount; i++)
                    {
                        SeldeVan.MMs.MMLib.MMFrame mmFrame = MMFile.GetFrame(i);
                        long filesizes = 0;
                        // Each helper returns a site-relative temporary file path, or "" when the
                        // part is empty, unsupported or could not be written, and the branches
                        // below key off that empty string.
                        string imgurl=converToImage(mmFrame.Image.Data, mmFrame.Image.Type,i);
                        string audiourl = converToAudio(mmFrame);
                        string text = Encoding.Default.GetString(mmFrame.Text.Data);
                        // The page already holds the first frame's fields, so a new block is added
                        // through addmms() only for the second and later frames, before its ids
                        // are filled in.
                        if (i > 0) { 
                            sb.Append("addmms();").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(imgurl))
                        {
                            // filesizes adds raw image and audio byte lengths plus the text's
                            // character count, and only for parts that produced a file or
                            // non-empty text.
                            filesizes += mmFrame.Image.Data.Length;
                            sb.Append("mmsinfo['img").Append(mm).Append("']='" + mmFrame.Image.Data.Length + "';").Append("\r\n");
                            sb.Append("document.getElementById('yl").Append(mm).Append("').src='" + imgurl + "';").Append("\r\n");
                            sb.Append("document.getElementById('img").Append(mm).Append("').value='" + imgurl + "';").Append("\r\n");
                        }
                        else
                        {

                            sb.Append("mmsinfo['img").Append(mm).Append("']=0;").Append("\r\n");
                            sb.Append("document.getElementById('yl").Append(mm).Append("').src='images/toum.gif';").Append("\r\n");
                            sb.Append("document.getElementById('img").Append(mm).Append("').value='';").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(audiourl))
                        {
                            filesizes += mmFrame.Audio.Data.Length;
                            sb.Append("mmsinfo['aud").Append(mm).Append("']=" + mmFrame.Audio.Data.Length + ";").Append("\r\n");
                            sb.Append("document.getElementById('audyl").Append(mm).Append("').src='" + audiourl + "';").Append("\r\n");
                            sb.Append("document.getElementById('aud").Append(mm).Append("').value='" + audiourl + "';").Append("\r\n");
                        }
                        else 
                        {
                            sb.Append("mmsinfo['aud").Append(mm).Append("']=0;").Append("\r\n");
                            sb.Append("document.getElementById('audyl").Append(mm).Append("').src='';").Append("\r\n");
                            sb.Append("document.getElementById('aud").Append(mm).Append("').value='';").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(text))
                        {
                            filesizes += text.Length;
                            // The preview copy is HTML-encoded before URL-encoding so it can go
                            // into innerHTML, while the textarea copy is only URL-encoded; both
                            // use gb2312 and are undone on the client by UrlDecode.
                            string htmltext = HttpUtility.UrlEncode(HttpUtility.HtmlEncode(text), System.Text.Encoding.GetEncoding("gb2312"));
                            text = HttpUtility.UrlEncode(text, System.Text.Encoding.GetEncoding("gb2312"));
                            // This stores the length of the URL-encoded string, not of the raw
                            // text; each gb2312 double-byte character becomes two %XX escapes, so
                            // it counts 6.
                            sb.Append("mmsinfo['text").Append(mm).Append("']=" + text.Length + ";").Append("\r\n");
                            sb.Append("document.getElementById('txtyl").Append(mm).Append("').innerHTML=UrlDecode('" + htmltext + "');").Append("\r\n");
                            sb.Append("document.getElementById('txt").Append(mm).Append("').value=UrlDecode('" + text + "');").Append("\r\n");
                        }
                        else {
                            sb.Append("mmsinfo['text").Append(mm).Append("']=0;").Append("\r\n");
                            sb.Append("document.getElementById('txtyl").Append(mm).Append("').value='';").Append("\r\n");
                            sb.Append("document.getElementById('txt").Append(mm).Append("').value='';").Append("\r\n");
                        }
                        sb.Append("mmsinfo['fs").Append(mm).Append("']=" + filesizes + ";").Append("\r\n");
                        if (filesizes > 0)
                        {
                            // Displayed size in KB rounds up by adding one after integer division:
                            // 100 bytes gives 1, 2048 gives 3; a zero size stays 0.
                            sb.Append("document.getElementById('fream").Append(mm).Append("').value=" + (filesizes / 1024 + 1) + ";").Append("\r\n");
                        }
                        else
                        {
                            sb.Append("document.getElementById('fream").Append(mm).Append("').value=0;").Append("\r\n");
                        }
                        // The hidden field keeps the exact byte count next to the rounded KB value
                        // shown to the user.
                        sb.Append("document.getElementById('hfream").Append(mm).Append("').value=" + filesizes + ";").Append("\r\n");
                        sb.Append("document.getElementById('time").Append(mm).Append("').value=" + mmFrame.Duration + ";").Append("\r\n");
                        mmssize = mmssize + filesizes;
                        mm++;
                    }
                    if (mmssize > 0)
                    {
                        // The total uses the same rounding as the per-frame size, e.g. 5000 bytes
                        // gives 5000/1024 + 1 = 5.
                        sb.Append("document.getElementById('mmssize').value=" + (mmssize / 1024 + 1) + ";").Append("\r\n");
                    }
                    else
                    {
                        sb.Append("document.getElementById('mmssize').value=0;").Append("\r\n");
                    }
                    sb.Append("document.getElementById('hmmssize').value=" + mmssize + ";").Append("\r\n");
                    sb.Append("mmsinfo['size']=" + mmssize + ";");
                }
            }
            else
            {
                // A record whose file no longer exists on disk gives an alert and a redirect to
                // the draft list instead of an empty editor.
                Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载失败或可能已经丢失，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载异常，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
            Response.End();
        }
        
        return sb.ToString();
    }
    
    protected void doDraft()
    {
        try
        {
            // The posted block count decides how many numbered img/aud/txt/time fields save reads.
            mblockalls = Request["mblockalls"];


            string title = Request["title"];
            string mmssize = Request["mmssize"];

            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            // mmssize stays a string here and is parsed in save, so a missing or non-numeric value
            // fails there and shows save's error alert.
            save(title, mblockalls, u, mmssize);
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "程序异常，上传失败。");
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// Builds an MMFile from frames 1..mblock, saves it as a new timestamped .mms file and adds or
    /// updates the user's mms record. On success the browser goes back to this page with
    /// act=importmms and the record id, so the editor reloads what was stored. Any exception other
    /// than the thread abort shows an alert that includes the exception message.
    /// </summary>
    private void save(string title, string mblock, user u, string mmssize)
    {
        try
        {
            
            int theframe = int.Parse(mblock);
            MMFile mmFile = new MMFile();
            for (int i = 1; i <= theframe; i++)
            {
                string imgs = "";
                string auds = "";
                string texts = "";
                string times = "";
                try
                {
                    // A missing field makes Trim throw on null; the catch logs it and skips that
                    // frame.
                    imgs = Request["img" + i].Trim();
                    auds = Request["aud" + i].Trim();
                    texts = Request["txt" + i].Trim();
                    times = Request["time" + i].Trim();
                    // Frames with no image, audio or text are left out of the file, though
                    // theframe is still stored as the frame count.
                    if (imgs == "" && auds == "" && texts == "")
                    {
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mnssend {0} # ", ex.Message);
                    LogsHelper.Error("mnssend {0} # ", ex.Source);
                    LogsHelper.Error("mnssend {0} # ", ex.ToString());
                    continue;
                }

                MMFrame mmFrame = new MMFrame();
                if (!string.IsNullOrEmpty(imgs))
                {
                    //图片
                    string imgPath = MapMediaPath(imgs);
                    // The extension is taken from the path that MapMediaPath returns; only the
                    // listed image types pass, and any other type aborts the whole save with the
                    // format message.
                    string imgtype = Path.GetExtension(imgPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0) throw new Exception("图片格式不支持。");
                    System.IO.FileStream imgdata = new System.IO.FileStream(imgPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgBytes = new byte[imgdata.Length];
                    // The whole file is read with a single Read call into a buffer sized from the
                    // stream length.
                    imgdata.Read(imgBytes, 0, (int)imgdata.Length);
                    imgdata.Close();

                    // getImgType only tells gif, png and jpg apart, so jpeg, bmp and 3gp files are
                    // stored as IMAGE_Default.
                    mmFrame.Image = new MMFrameContent(getImgType(imgtype), imgBytes);
                }
                if (!string.IsNullOrEmpty(auds))
                {
                    string audPaht = MapMediaPath(auds);
                    string audtype = Path.GetExtension(audPaht).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audtype) < 0) throw new Exception("音频格式不支持。");
                    System.IO.FileStream auddata = new System.IO.FileStream(audPaht, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] audBytes = new byte[auddata.Length];
                    auddata.Read(audBytes, 0, (int)auddata.Length);
                    auddata.Close();
                    mmFrame.Audio = new MMFrameContent(getAudioType(audtype), audBytes);
                }

                // Text is stored in the platform default encoding, the same one loadingmmsinfo
                // uses to decode it.
                byte[] textBytes = System.Text.Encoding.Default.GetBytes(texts);
                mmFrame.Text = new MMFrameContent(getTextType("plain"), textBytes);
                // An empty or non-numeric time value throws here and aborts the save through the
                // outer catch.
                mmFrame.Duration = int.Parse(times);
                mmFile.AddFrame(mmFrame);
            }
            // The file name is a timestamp to a ten-thousandth of a second, so two saves within
            // the same tick would map to the same path.
            string mmfile = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string mmfilepath = HttpContext.Current.Server.MapPath(mmfile);

            mmFile.Subject = title;
            MMFile.Save(mmfilepath, mmFile);

            Model.mms mmsmodel = new Model.mms();
            mmsmodel.MmsName = title;
            mmsmodel.MMFilePath = mmfilepath;
            mmsmodel.MMFileRelativePath = mmfile;
            mmsmodel.MMSSize = int.Parse(mmssize);
            mmsmodel.MmsFrame = theframe;
            mmsmodel.UserID = u.userid;
            mmsmodel.ismms = 1;
            int intlt = 0;
            Model.mms newmodel = new Model.mms();
            // An existing id is updated only when that record belongs to the current user;
            // otherwise intlt stays 0 and the failure alert is shown.
            if (!string.IsNullOrEmpty(mmsid)) { 
                mmsmodel.MmsID = int.Parse(mmsid);
                Model.mms oldmodel = new BLL.MMSBLL().GetModel(mmsmodel.MmsID);
                if (oldmodel != null && oldmodel.UserID == u.userid)
                {
                    intlt = new BLL.MMSBLL().Update(mmsmodel);
                }
                newmodel = mmsmodel;
            }
            else {
                intlt = new BLL.MMSBLL().Add(mmsmodel);
                // Add's return value is used only as a success count, so the new record is read
                // back by its unique file path to get its id for the redirect.
                newmodel = new BLL.MMSBLL().GetModelWhere(" MMFilePath='" + mmsmodel.MMFilePath + "'");
            }
            if (intlt > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "保存成功。");
                sb.Append("location.href='mmssend.aspx?act=importmms&mmsid=").Append(newmodel.MmsID).Append("'");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "保存失败。");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }
    protected void doUpload()
    {
        try
        {
            string mobile = Request["mobile"];
            // The send path takes its frame count from "framenum", while the draft path uses
            // "mblockalls".
            string mblock = Request["framenum"];
            DateTime startime;
            string title = Request["title"];
            string mmssize = Request["mmssize"];

            // An empty start time means send now; any other value goes through DateTime.Parse, and
            // a bad value reaches the catch below as an upload error.
            if (string.IsNullOrEmpty(Request["startTime"]))
            {
                startime = DateTime.Now;
            }
            else
            {
                startime = DateTime.Parse(Request["startTime"]);
            }

            // An empty phone list shows an alert, and Response.End stops the request before send
            // is called.
            if (string.IsNullOrEmpty(mobile))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "短信号码不能为空。");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            send(mobile, title, mblock, u, mmssize, startime);
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "程序异常，上传失败。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    /// <summary>
    /// Builds and saves the message file like save, then turns the typed phone list into a
    /// comma-joined list, checks the prepaid balance and creates the parent task. Unlike save, it
    /// does not skip frames whose image, audio and text are all empty. The user is told the number
    /// of numbers submitted and sent back to this page.
    /// </summary>
    private void send(string mobile, string title, string mblock, user u, string mmssize,DateTime startime)
    {
        try
        {
            int theframe = int.Parse(mblock);
            MMFile mmFile = new MMFile();
            for (int i = 1; i <= theframe; i++)
            {
                string imgs = "";
                string auds = "";
                string texts = "";
                string times = "";
                try
                {
                    imgs = Request["img" + i].Trim();
                    auds = Request["aud" + i].Trim();
                    texts = Request["txt" + i].Trim();
                    times = Request["time" + i].Trim();
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mnssend {0} # ", ex.Message);
                    LogsHelper.Error("mnssend {0} # ", ex.Source);
                    LogsHelper.Error("mnssend {0} # ", ex.ToString());
                    LogsHelper.Error(ex);
                    continue;
                }

                MMFrame mmFrame = new MMFrame();
                if (!string.IsNullOrEmpty(imgs))
                {
                    //图片
                    string imgPath = MapMediaPath(imgs);
                    string imgtype = Path.GetExtension(imgPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0) throw new Exception("图片格式不支持。");
                    System.IO.FileStream imgdata = new System.IO.FileStream(imgPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgBytes = new byte[imgdata.Length];
                    imgdata.Read(imgBytes, 0, (int)imgdata.Length);
                    imgdata.Close();
                    
                    mmFrame.Image = new MMFrameContent(getImgType(imgtype), imgBytes);
                }
                if (!string.IsNullOrEmpty(auds))
                {
                    string audPaht = MapMediaPath(auds);
                    string audtype = Path.GetExtension(audPaht).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audtype) < 0) throw new Exception("音频格式不支持。");
                    System.IO.FileStream auddata = new System.IO.FileStream(audPaht, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] audBytes = new byte[auddata.Length];
                    auddata.Read(audBytes, 0, (int)auddata.Length);
                    auddata.Close();
                    mmFrame.Audio = new MMFrameContent(getAudioType(audtype), audBytes);
                }

                byte[] textBytes = System.Text.Encoding.Default.GetBytes(texts);
                mmFrame.Text = new MMFrameContent(getTextType("plain"), textBytes);
                mmFrame.Duration = int.Parse(times);
                mmFile.AddFrame(mmFrame);
            }
            string mmfile = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string mmfilepath = HttpContext.Current.Server.MapPath(mmfile);

            mmFile.Subject = title;
            MMFile.Save(mmfilepath, mmFile);

            // Newlines become commas and separators are removed, e.g. "111 222\n\n333-4\n" becomes
            // "111 222,333-4," and then "111222,3334,"; the trailing comma is trimmed next.
            mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", ""); 
            // If the list is empty after the removals, Substring gets a negative index and throws,
            // which the outer catch reports as an error.
            string lastchar= mobile.Substring(mobile.Length - 1);
            if (lastchar.Equals(",")) {
                mobile = mobile.Substring(0, mobile.Length-1);
            }
            // Empty entries left by runs of blank lines are dropped, and the list is joined again
            // so later code gets a clean comma list.
            string[] mobileArr = mobile.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            mobile = string.Join(",", mobileArr);

            // Duplicates are not removed, so each repeated number counts against the balance.
            int totalcountlt = mobileArr.Length;
            // Only users with payinfo 0 are checked: with 100 points, 95 used and 6 numbers, 6 > 5
            // shows the top-up alert and ends the request.
            if (u.payinfo == 0 && totalcountlt > (u.mmspoint - u.mmsisusedpoint))
            {
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript'>");
                str.AppendFormat("alert('{0}');", "账户余额不足，请充值！");
                str.AppendFormat("location.href='{0}'", "mmssend.aspx");
                str.Append("</script>");
                HttpContext.Current.Response.Write(str.ToString());
                HttpContext.Current.Response.End();
            }
            
            // A value from 0 to 9 that addparentmmstask offsets by 123 when naming the phone-list
            // file.
            Random ra = new Random();
            int rondom = ra.Next(10);
            int parentmmstaskid = addparentmmstask(mobile, mobileArr, title, mmfilepath, u, totalcountlt, rondom, mmfile, int.Parse(mmssize), startime);
            if (parentmmstaskid > 0)
            {
                // The user is reloaded into the session so later pages see the balance after this
                // deduction.
                Session["userinfo"] = new UserBLL().GetModel(u.userid);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服！");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<script language='javascript'>");
            sb1.Append("alert('").Append("提交任务成功-共计" + mobileArr.Length + "条").Append("');");
            sb1.Append("location.href='mmssend.aspx?action=init';");
            sb1.Append("</script>");
            Response.Write(sb1.ToString());
            Response.End();
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    /// <summary>
    /// Records one submission: it inserts a negative voucher row for the message count with the
    /// remaining balance, for up to 50 numbers merges them into the user's white-list record,
    /// writes the numbers to a file in sendfile, and adds the parent task with its audit state. It
    /// mails the configured address when the task needs audit, writes an operation log and returns
    /// the new task id, which send treats as failure when it is not positive.
    /// </summary>
    private int addparentmmstask(string phones, string[] mbs, string title, string MMFilePath, user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize, DateTime startime)
    {
        // remainpoint is the balance after this send, e.g. 100 points with 20 used and 30 numbers
        // gives 50; the company name has its quotes doubled for the literal.
        string uploadsql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        new TaskBLL().UpdateSql(uploadsql);

        // Only batches of 50 numbers or fewer are merged into the user's white-list record.
        if (phonelength <= 50)
        {
            string[] mbsArr = phones.Split(",".ToCharArray());
            WhiteBLL whiteBLL = new WhiteBLL();
            white whitemodel = whiteBLL.GetUModel(u.userid);
            string errMobiles = "";
            if (whitemodel != null)
            {
                errMobiles = whitemodel.mobile;
                //赛选黑白名单
                for (int ii = 0; ii < mbsArr.Length; ii++)
                {
                    if (!string.IsNullOrEmpty(mbsArr[ii]))
                    {
                        if (errMobiles.IndexOf(mbsArr[ii]) == -1)
                        {
                            errMobiles = errMobiles + "," + mbsArr[ii];
                        }
                    }
                }
            }
            else
            {
                for (int ii = 0; ii < mbsArr.Length; ii++)
                {
                    if (!string.IsNullOrEmpty(mbsArr[ii]))
                    {
                        if (errMobiles.IndexOf(mbsArr[ii]) == -1)
                        {
                            errMobiles = errMobiles + "," + mbsArr[ii];
                        }
                    }
                }
            }
            Model.white whitemode1 = new Model.white
            {
                userid = u.userid
            };
            if (whitemodel == null)
            {
                // With no existing record the list starts as "" and each number is prefixed by a
                // comma, so the leading comma is cut off before the record is added.
                whitemode1.mobile = errMobiles.Substring(1);
                new WhiteBLL().Add(whitemode1);
            }
            else
            {
                whitemode1.mobile = errMobiles;
                new WhiteBLL().Update(whitemode1);
            }
        }
        // The file lists one number per line; writePhone returns "" if writing fails, and the
        // paths below then end in the folder name.
        string notPhoneFile = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        parentmmstask model = new parentmmstask();
        model.Mobiles = phones;
        model.TotalCount = phonelength;
        model.CtMobiles = "";
        model.DeductMobiles = "";
        model.DeductNum = 0;
        model.ErrMobiles = "";
        model.CmMobiles = "";
        model.CuMobiles = "";
        model.Ctnum = 0;
        model.Cunum = 0;
        model.Cmnum = 0;
        model.Errnum = 0;
        model.TaskName = title;
        model.NoFilePath = PubConstant.Path + "clientsite\\sendfile\\" + notPhoneFile;
        model.MMFilePath = MMFilePath;
        model.UserID = u.userid;
        Model.config configmodel = getConfigInfo();
        // Audit is needed (IsAudit 0) only when the user is audit-flagged, the config status is
        // not 1 and the count exceeds auditnum: with auditnum 100, 150 numbers need audit and 80
        // do not.
        if (u.isaudit == 1)
        {
            if (configmodel.status == 1)
            {
                model.IsAudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    model.IsAudit = 0;
                }
                else
                {
                    model.IsAudit = 1;
                }

            }
        }
        else
        {
            model.IsAudit = 1;
        }
        model.AtTime = startime;
        // Stored paths are made into URLs by prefixing the site's base URL.
        model.MMFileRelativePath = PubConstant.WwwneUrl + MMFileRelativePath;
        model.NoFileRelativePath = PubConstant.WwwneUrl + "sendfile/" + notPhoneFile;
        model.MMSSize = mmssize;
        model.ismms = 1;
        int parentid = new ParentMMSTaskBLL().Add(model);

        if (model.IsAudit == 0)
        {
            //有短信加入审核
            Common.SmtpMail.SendMail(configmodel, u.account + ",彩信数量：" + phonelength + "待审核", u.account + ",彩信数量：" + phonelength + "待审核");
        }
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "提交彩信任务" + parentid + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);
        return parentid;
    }

    /// <summary>
    /// Submits a task per carrier group in the order of the mobiledx, mobileyd and mobilelt lists,
    /// passing interface types 1, 2 and 3. The first non-empty message returned by sorting stops
    /// the sequence and is returned; otherwise a success text with the total count is returned, and
    /// any exception gives a generic error text.
    /// </summary>
    private string sendto(string mobile, string mobilelt, string mobileyd,string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, user u, string startime, int parentmmstaskid)
    {
        try
        {
            string sendresult = "";


            // The total is the number of comma-separated entries in mobile, and 50 or fewer marks
            // the tasks as priority 1 through isEarlyFace.
            int totalcount = mobile.Split(",".ToCharArray()).Length;
            int isEarlyFace = 0;

            if (totalcount <= 50)
            {
                isEarlyFace = 1;
            }

           
            if (mobiledx != "")
            {
                sendresult = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, isEarlyFace);
                if (sendresult != "")
                {
                    return sendresult;
                }
            }
            if (mobileyd != "")
            {
                sendresult = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, isEarlyFace);
                if (sendresult != "")
                {
                    return sendresult;
                }
            }
            if (mobilelt != "")
            {
                sendresult = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, isEarlyFace);
                if (sendresult != "")
                {
                    return sendresult;
                }
            }
            return "提交任务成功-共计" + totalcount + "条";
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Console.WriteLine(ex.Source);
            Console.WriteLine(ex.ToString());
            return "程序异常";
        }
    }

    /// <summary>
    /// Counts the numbers and adds one task for them; the interface type is passed both as the
    /// file-name offset and as the interface type. An empty result means success, and a non-empty
    /// one means no interface was found.
    /// </summary>
    private string sorting(string sendTime, string mobile, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int interfacetype, int parentmmstaskid, int priority) 
    {
        string[] mobileyds = mobile.Split(",".ToCharArray());

        bool b = addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, mobileyds.Length, interfacetype, parentmmstaskid,interfacetype, priority);

        if (!b)
        {
            return "通道繁忙";
        }
        return "";
    }
    /// <summary>
    /// Picks a sending interface and adds one mmstask for the given numbers under the parent task.
    /// ipsarea is 1 when the user has MMS interface rows of their own. Types 2 and 3 fall back
    /// first to a type 1 interface and then to any active one, and type 1 falls back directly to an
    /// active one. It returns false without adding a task when every lookup gives 0.
    /// </summary>
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype,int priority)
    {
        int interfaceid = 0;
        int ipsarea = 0;
        List<userinterface> list = new UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);
        if (list.Count > 0)
        {
            ipsarea = 1;
        }
        InterfaceBLL interfaceBLL = new InterfaceBLL();
        // The id arrives both as the return value and as the out argument, and the assignment
        // keeps the return value.
        interfaceid = interfaceBLL.GetMMSInterface("", "", userid, ipsarea, phonelength, interfacetype, out interfaceid);
        if (interfacetype == 2 || interfacetype == 3)
        {
            if (interfaceid == 0)
            {
                interfaceid = interfaceBLL.GetMMSInterface("","", userid, ipsarea, phonelength, 1, out interfaceid);
                if (interfaceid == 0)
                {
                    interfaceid = interfaceBLL.GetActiveMMSInterface(out interfaceid);
                }
            }
        }
        else if(interfaceid==0)
        {
            interfaceid = interfaceBLL.GetActiveMMSInterface(out interfaceid);
        }
        // The phone-list file is written before the interface check, so it also exists when false
        // is returned.
        string content = writePhone(phones, romdom + parentmmstaskid);
        string wwwneturl = PubConstant.WwwneUrl ?? "";
        mmstask model = new mmstask();
        model.InterfaceId = interfaceid;
        // An empty send time means now; otherwise the string must be parseable by DateTime.Parse.
        if (sendTime == "")
        {
            model.AtTime = System.DateTime.Now;
        }
        else
        {
            model.AtTime = DateTime.Parse(sendTime);
        }
        model.TaskName = taskname;
        model.NoFileRelativePath = wwwneturl + "sendfile/" + content;
        model.NoFilePath = PubConstant.Path + "clientsite\\sendfile\\" + content;
        model.UserId = userid;
        model.MMFileRelativePath = PubConstant.WwwneUrl + MMFileRelativePath;
        model.MMFilePath = MMFilePath;
        model.Priority = priority;
        model.TotalCount = phonelength;
        model.TaskID = parentmmstaskid;
        if (interfaceid == 0)
        {
            return false;
        }
        else
        {
            new MMSTaskBLL().Add(model);
            return true;
        }
    }

    /// <summary>
    /// Queues a single alert message as the admin system user: it adds a parent task that points at
    /// the fixed Alarm.txt file, adds one child task with priority 5 under it, then marks the
    /// parent as read with issend 6 and the status text stored in readerror. It returns false only
    /// when no active interface is found.
    /// </summary>
    private bool addAlarmtask(string taskname, string content)
    {
        int interfaceid = 0;
        InterfaceBLL interfaceBLL = new InterfaceBLL();
        interfaceid = interfaceBLL.GetActiveInterface(out interfaceid);
        if (interfaceid == 0)
        {
            return false;
        }
        TaskBLL BLL = new TaskBLL();
        parenttask model = new parenttask();
        model.taskName = taskname;
        model.filepath = PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        model.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        model.msgContent = content;
        model.msgCount = 1;
        model.num = 1;
        string dt = System.DateTime.Now.ToString();
        model.startTime = dt;
        model.issend = 0;
        model.isaudit = 2;
        model.fileurl = PubConstant.Path + "clientsite\\sendfile\\Alarm.txt";
        model.isread = 0;
        model.iscall = 0;
        int parenttaskid = BLL.AddParent(model);

        Model.task model1 = new Model.task();
        model1.interfaceID = interfaceid;
        model1.taskName = taskname;
        model1.filepath = PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        model1.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + "Alarm.txt";
        model1.msgContent = content;
        model1.msgCount = 1;
        model1.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        model1.priority = 5;
        model1.parenttaskid = parenttaskid;
        model1.status = 0;
        BLL.Add(model1);

        string updateSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parenttaskid;

        BLL.executeSql(updateSql);
        return true;
    }

    /// <summary>
    /// Builds "log", a timestamp and the given number into a file name, e.g. number 7 gives
    /// "log…7.txt".
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime dt = System.DateTime.Now;
        string filename = "log" + dt.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
        return filename;
    }
    /// <summary>
    /// Writes the text to a file in the sendfile folder, with the file name taken from
    /// Utils.GetSaveFilePath; FileMode.Create replaces a file of the same name. On any error it
    /// logs and returns "", which callers then append to their paths.
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        try
        {
            string filePath = PubConstant.Path + "clientsite\\sendfile\\";
            string fileNames = Common.Utils.GetSaveFilePath(rondom);
            FileStream fs;
            fs = new FileStream(filePath + fileNames, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(phones);
            sw.Close();
            fs.Close();
            return fileNames;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            
            return "";
        }
    }
    /// <summary>
    /// jsContent is used as an AppendFormat format string, so literal braces in it must be doubled
    /// or a FormatException is thrown.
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
    /// Only gif, png and jpg have their own Mime value; every other extension, including jpeg, maps
    /// to IMAGE_Default.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getImgType(string imgtype)
    {
        if (imgtype == "gif")
        {
            return Mime.IMAGE_Gif;
        }
        else if (imgtype == "png")
        {
            return Mime.IMAGE_Png;
        }
        else if (imgtype == "jpg")
        {
            return Mime.IMAGE_Jpg;
        }
        else
        {
            return Mime.IMAGE_Default;
        }
    }
    /// <summary>
    /// mp3, midi and wav are mapped; "mid", "amr" and anything else become AUDIO_Default.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getAudioType(string imgtype)
    {
        if (imgtype == "mp3")
        {
            return Mime.AUDIO_Mp3;
        }
        else if (imgtype == "midi")
        {
            return Mime.AUDIO_Midi;
        }
        else if (imgtype == "wav")
        {
            return Mime.AUDIO_Wav;
        }
        else
        {
            return Mime.AUDIO_Default;
        }
    }
    /// <summary>
    /// "plain" and "richtext" both give TEXT_Plain, "xml" gives TEXT_Xml, and any other value falls
    /// back to TEXT_Html.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getTextType(string imgtype)
    {
        if (imgtype == "xml")
        {
            return Mime.TEXT_Xml;
        }
        else if (imgtype == "plain")
        {
            return Mime.TEXT_Plain;
        }
        else if (imgtype == "richtext")
        {
            return Mime.TEXT_Plain;
        }
        else
        {
            return Mime.TEXT_Html;
        }
    }
    //彩信图片转成图片文件
    private string converToImage(byte[] imgs, Mime me,int i)
    {
        // The Mime type picks the extension, and anything other than gif, png or jpg is written
        // with a bmp extension.
        string strImgType = "bmp";
        try
        {
            int imgLengh = imgs.Length;
            // An empty image gives "", which loadingmmsinfo shows as the placeholder image.
            if (imgLengh == 0)
                return "";
            if (me == Mime.IMAGE_Gif)
            {
                strImgType = "gif";
            }
            else if (me == Mime.IMAGE_Png)
            {
                strImgType = "png";
            }
            else if (me == Mime.IMAGE_Jpg)
            {
                strImgType = "jpg";
            }
            else
            {
                strImgType = "bmp";
            }
            // The frame index and a five-character random code are added to the timestamp so
            // frames written in the same tick get different names.
            string strLoadImgPath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") +"_"+i+"_"+CreateRandomCode(5)+ "." + strImgType;
            string imgpath = Server.MapPath(strLoadImgPath);
            Stream Streamtemp = System.IO.File.Create(imgpath);
            Streamtemp.Write(imgs, 0, imgLengh);
            Streamtemp.Close();
            return strLoadImgPath;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            return "";
        }
    }
    //彩信音频转成音频文件
    private string converToAudio(MMFrame mmFrame)
    {
        try
        {
            string strAudioType = "mp3";
            // Only mp3, midi and wav audio are written out; any other type returns "", so
            // loadingmmsinfo neither shows that audio nor adds its bytes to the size.
            Mime me = mmFrame.Audio.Type;
            byte[] m = mmFrame.Audio.Data;
            
            int mLengh = m.Length;
            if (mLengh == 0)
                return "";
            if (me == Mime.AUDIO_Mp3)
            {
                strAudioType = "mp3";
            }
            else if (me == Mime.AUDIO_Midi)
            {
                strAudioType = "midi";
            }
            else if (me == Mime.AUDIO_Wav)
            {
                strAudioType = "wav";
            }
            else
            {
                return "";
            }
            // A GUID makes the name unique; the delete below only matters if a file with that name
            // already exists.
            string strLoadMaterialPath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + Guid.NewGuid().ToString("N") + "." + strAudioType;
            string filepath = Server.MapPath(strLoadMaterialPath);
            if (System.IO.File.Exists(filepath))
            {
                System.IO.File.Delete(filepath);
            }
            Stream Streamtemp = System.IO.File.Create(filepath);
            Streamtemp.Write(m, 0, mLengh);
            Streamtemp.Close();
            return strLoadMaterialPath;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            return "";
        }
    }
    //彩信文本转成字符串
    private string convertToText(MMFrame mmFrame)
    {
        // Returns the text decoded in the platform default encoding; the Mime type only decides
        // the name written to the info log, and an empty or failing part gives "".
        try
        {
            byte[] Textbytes = mmFrame.Text.Data;
            Mime Textbs = mmFrame.Text.Type;
            string Texttype = "html";
            int Textleng = Textbytes.Length;
            if (Textleng == 0)
                return "";
            if (Textbs == Mime.TEXT_Html)
            {
                Texttype = "html";
            }
            else if (Textbs == Mime.TEXT_Xml)
            {
                Texttype = "xml";
            }
            else if (Textbs == Mime.TEXT_Plain)
            {
                Texttype = "plain";
            }
            else if (Textbs == Mime.TEXT_Plain)
            {
                return "richtext";
            }
            else
            {
                Texttype = "html";
            }
            LogsHelper.Info("mnsresourceedit texttype = {0} # ", Texttype);
            return System.Text.Encoding.Default.GetString(Textbytes);
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mnssend {0} # ", ex.Message);
            LogsHelper.Error("mnssend {0} # ", ex.Source);
            LogsHelper.Error("mnssend {0} # ", ex.ToString());
            return "";
        }
    }
    /// <summary>
    /// Each character comes from a fresh rad.Next(): a value divisible by 3 gives a letter 'A' plus
    /// value mod 26, e.g. 30 gives 'E'; any other gives a digit, e.g. 31 gives '1'. A new Random is
    /// created on every call.
    /// </summary>
    private string CreateRandomCode(int length)
    {
        string code = string.Empty;
        Random rad = new Random();
        for (int i = 0; i < length; i++)
        {
            int num = rad.Next();
            char code1;
            if (num % 3 == 0)
            {
                code1 = (char)('A' + (char)(num % 26));
            }
            else
            {
                code1 = (char)('0' + (char)(num % 10));
            }
            code += code1.ToString();
        }
        return code;
    }

    /// <summary>
    /// Sends by sorting numbers in code. It builds and saves the file, marks numbers as error,
    /// white or other using the blacklists and the white list, and creates the parent task. It then
    /// moves a share of the numbers into a deduct list with log rows, splits the rest into lt, yd
    /// and dx groups by the CommonsHelper patterns, and writes all lists and counts back to the
    /// task row.
    /// </summary>
    private void send_old20140425(string mobile, string title, string mblock, user u, string mmssize, DateTime startime)
    {
        try
        {
            int theframe = int.Parse(mblock);
            MMFile mmFile = new MMFile();
            for (int i = 1; i <= theframe; i++)
            {
                string imgs = "";
                string auds = "";
                string texts = "";
                string times = "";
                try
                {
                    imgs = Request["img" + i].Trim();
                    auds = Request["aud" + i].Trim();
                    texts = Request["txt" + i].Trim();
                    times = Request["time" + i].Trim();
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mnssend {0} # ", ex.Message);
                    LogsHelper.Error("mnssend {0} # ", ex.Source);
                    LogsHelper.Error("mnssend {0} # ", ex.ToString());
                    continue;
                }

                MMFrame mmFrame = new MMFrame();
                if (!string.IsNullOrEmpty(imgs))
                {
                    //图片
                    string imgPath = MapMediaPath(imgs);
                    // The type is taken as the text after the first dot in the mapped path, not
                    // after the last one.
                    string imgtype = imgPath.Split(".".ToCharArray())[1].ToLower();
                    System.IO.FileStream imgdata = new System.IO.FileStream(imgPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgBytes = new byte[imgdata.Length];
                    imgdata.Read(imgBytes, 0, (int)imgdata.Length);
                    imgdata.Close();

                    mmFrame.Image = new MMFrameContent(getImgType(imgtype), imgBytes);
                }
                if (!string.IsNullOrEmpty(auds))
                {
                    string audPaht = MapMediaPath(auds);
                    string audtype = audPaht.Split(".".ToCharArray())[1].ToLower();
                    System.IO.FileStream auddata = new System.IO.FileStream(audPaht, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] audBytes = new byte[auddata.Length];
                    auddata.Read(audBytes, 0, (int)auddata.Length);
                    auddata.Close();
                    mmFrame.Audio = new MMFrameContent(getAudioType(audtype), audBytes);
                }

                byte[] textBytes = System.Text.Encoding.Default.GetBytes(texts);
                mmFrame.Text = new MMFrameContent(getTextType("plain"), textBytes);
                mmFrame.Duration = int.Parse(times);
                mmFile.AddFrame(mmFrame);
            }
            string mmfile = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string mmfilepath = HttpContext.Current.Server.MapPath(mmfile);

            mmFile.Subject = title;
            MMFile.Save(mmfilepath, mmFile);

            string w = "";
            StringBuilder k1 = new StringBuilder("kl");
            string mobileyd = "";
            string mobilelt = "";
            mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
            string lastchar = mobile.Substring(mobile.Length - 1);
            if (lastchar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] mobileArr = mobile.Split(",".ToCharArray());

            WhiteBLL whiteBLL = new WhiteBLL();
            white whitemodel = whiteBLL.GetUModel(u.userid);
            int errcount = 0;
            string errMobiles = "";
            if (whitemodel != null)
            {
                errMobiles = whitemodel.mobile;
            }
            BlackBLL blackBLL = new BlackBLL();
            black blackmodel = blackBLL.GetModel(u.userid);
            string nosendmobile = "";
            if (blackmodel != null)
            {
                nosendmobile = blackmodel.mobile;
            }
            // A second blacklist record, read by the fixed key 10, is added to the user's own
            // list.
            blackmodel = blackBLL.GetModel(10);
            if (blackmodel != null)
            {
                nosendmobile = nosendmobile + "," + blackmodel.mobile;
            }

            MobileSet blackSet = new MobileSet();
            blackSet.FromString(nosendmobile);
            MobileSet errorSet = new MobileSet();
            MobileSet srcWhiteSet = new MobileSet();
            srcWhiteSet.FromString(errMobiles);
            MobileSet whiteSet = new MobileSet();
            MobileSet otherSet = new MobileSet();
            // Numbers that fail validation or are on a blacklist go to errorSet, known white-list
            // numbers go to whiteSet, and the rest go to otherSet.
            MobileClassifier.Classify(mobile, blackSet, errorSet, srcWhiteSet, whiteSet, otherSet);
            mobileyd = whiteSet.ToString();
            mobilelt = otherSet.ToString();
            // mobile is rebuilt with white-list numbers first and error numbers removed; if both
            // groups are empty it keeps the cleaned input.
            if (mobilelt != "" && mobileyd != "")
            {
                mobile = mobileyd + "," + mobilelt;
            }
            else if (mobilelt == "" && mobileyd != "")
            {
                mobile = mobileyd;
            }
            else if (mobilelt != "" && mobileyd == "")
            {
                mobile = mobilelt;
            }

            // The balance check and the task count use the list before classification, so error
            // numbers are counted and charged too.
            int totalcountlt = mobileArr.Length;
            if (u.payinfo == 0 && totalcountlt > (u.mmspoint - u.mmsisusedpoint))
            {
                StringBuilder str = new StringBuilder();
                str.Append("<script language='javascript'>");
                str.AppendFormat("alert('{0}');", "账户余额不足，请充值！");
                str.AppendFormat("location.href='{0}'", "mmssend.aspx");
                str.Append("</script>");
                HttpContext.Current.Response.Write(str.ToString());
                HttpContext.Current.Response.End();
            }

            Random ra = new Random();
            int rondom = ra.Next(10);
            int parentmmstaskid = addparentmmstask(mobile, mobileArr, title, mmfilepath, u, totalcountlt, rondom, mmfile, int.Parse(mmssize), startime);
            if (parentmmstaskid > 0)
            {
                Session["userinfo"] = new UserBLL().GetModel(u.userid);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服！");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            int deductnum = 0;
            string[] mobileall = mobile.Split(",".ToCharArray());
            int totalcount = mobileyd.Split(",".ToCharArray()).Length;
            if (mobileyd == "")
            {
                totalcount = 0;
            }
            if (totalcountlt >= u.deductstart)
            {
                // deductnum is deduct percent of the total, capped so the numbers sent are never
                // fewer than the white-list numbers: 100 numbers, deduct 30 and 80 white gives 30,
                // then 70 <= 80, so 20.
                deductnum = ((u.deduct * totalcountlt) / 100);
                if ((totalcountlt - deductnum) <= totalcount)
                {
                    deductnum = totalcountlt - totalcount;
                }
                DateTime sendtime = startime;
                List<string> cmdsList = new List<string>();
                // The deducted numbers are the last entries of mobileall, which lists white-list
                // numbers first, so white-list numbers are deducted only after the others are used
                // up.
                for (int j = mobileall.Length - deductnum; j < mobileall.Length; j++)
                {
                    k1.Append(",").Append(mobileall[j]);
                    // The log id is the start time with its separators removed, then the loop
                    // index and the number, so rows from one batch get different ids.
                    string m = startime.ToString().Replace("-", "").Replace(" ", "").Replace(":", "") + j;
                    string safeMobile = mobileall[j].Replace("'", "''");
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into tbl_mms_log(");
                    strSql.Append("MMsID,Mobile,TaskID,TaskName,SendTime,interfaceid,userid)");
                    strSql.Append(" values (");
                    strSql.Append("'" + m + safeMobile + "'" + "," + "'" + safeMobile + "'" + "," + "'" + parentmmstaskid + "'" + "," + "'" + title.Replace("'", "''") + "'" + "," + "'" + sendtime + "'" + "," + "'" + 0 + "'" + "," + "'" + u.userid + "')");
                    cmdsList.Add(strSql.ToString());
                }
                // All log rows for the deducted numbers are inserted in one transaction, with
                // interface id 0.
                DbHelperSQL.ExecuteSqlTran(cmdsList);
            }
            StringBuilder dx = new StringBuilder("dx");
            StringBuilder yd = new StringBuilder("yd");
            StringBuilder lt = new StringBuilder("lt");
            // Only the numbers not deducted are sorted, and a number that matches none of the
            // three pattern groups is left out of all three lists.
            for (int i = 0; i < mobileall.Length - deductnum; i++)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobilelt3) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobilelt5) ||
                           System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobilelt1) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobilelt4) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobilelt7))
                {
                    lt.Append(",").Append(mobileall[i]);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyd3) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyd5) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyd8) ||
                   System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyd9) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyd7) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobileyds))
                {
                    yd.Append(",").Append(mobileall[i]);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxm1) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxm2) ||
                 System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxm3) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxm4) ||
                 System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxm7) || System.Text.RegularExpressions.Regex.IsMatch(mobileall[i], CommonsHelper.mobiledxlt1))
                {
                    dx.Append(",").Append(mobileall[i]);
                }
            }

            int CtnumSucces = 0;
            int CunumSucces = 0;
            int CmnumSucces = 0;
            // The two-letter prefixes only start the builders; removing "dx," and then "dx" leaves
            // the comma list or an empty string, which is counted as 0.
            dx = dx.Replace("dx,", "").Replace("dx", "");
            if (dx.ToString() == "")
            {
                CtnumSucces = 0;
            }
            else
            {
                CtnumSucces = dx.ToString().Split(",".ToCharArray()).Length;
            }
            yd = yd.Replace("yd,", "").Replace("yd", "");
            if (yd.ToString() == "")
            {
                CmnumSucces = 0;
            }
            else
            {
                CmnumSucces = yd.ToString().Split(",".ToCharArray()).Length;
            }
            lt = lt.Replace("lt,", "").Replace("lt", "");
            if (lt.ToString() == "")
            {
                CunumSucces = 0;
            }
            else
            {
                CunumSucces = lt.ToString().Split(",".ToCharArray()).Length;
            }
            w = errorSet.ToString();
            if (w.ToString() == "")
            {
                errcount = 0;
            }
            else
            {
                errcount = w.ToString().Split(",".ToCharArray()).Length;
            }
            k1 = k1.Replace("kl,", "").Replace("kl", "");
            TaskBLL taskbll = new TaskBLL();
            // The parent task row gets each carrier list and count, the deducted and error lists,
            // and the final mobile list; the deduct, error and mobile strings have their quotes
            // doubled.
            taskbll.executeSql("update tbl_mms_task set CtMobiles='" + dx.ToString() + "',DeductMobiles='" + k1.ToString().Replace("'", "''") + "',DeductNum='" + deductnum + "',ErrMobiles='" + w.ToString().Replace("'", "''") + "',Mobiles='" + mobile.Replace("'", "''") + "',CmMobiles='" + yd.ToString() + "',CuMobiles='" + lt.ToString() + "',Ctnum='" + CtnumSucces + "',Cunum='" + CunumSucces + "',Cmnum='" + CmnumSucces + "',Errnum='" + errcount + "'where taskid=" + parentmmstaskid);

            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<script language='javascript'>");
            sb1.Append("location.href='mmssend.aspx?action=init';");
            sb1.Append("</script>");
            Response.Write(sb1.ToString());
            Response.End();
        }
        catch (Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    /// <summary>
    /// Set of phone numbers built from a comma list, where membership is tested on the numbers
    /// themselves rather than on the keys.
    /// </summary>
    class MobileSet
    {
        private Dictionary<string, string> _Map = new Dictionary<string, string>();

        /// <summary>
        /// 新增手机号码
        /// 手机号码+自定义规则的随机数，作为key
        /// </summary>
        public void Add(string mobile,int rondom)
        {
            // The key joins the number and its position, e.g. "139" at position 2 gives key
            // "1392", so the same number at two positions is stored twice, and ToString then lists
            // it twice.
            _Map[mobile + rondom] = mobile;
        }

        /// <summary>
        /// 将当前集合之中的手机号码数置全都挡到一个字符串之中
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("");
            // Values come out in Dictionary enumeration order, which that type does not guarantee
            // to match insertion order.
            foreach (string s in _Map.Values)
            {
                sb.Append(s).Append(",");
            }
            if (sb.ToString() == "")
                return "";
            return sb.ToString().Substring(0, sb.ToString().Length - 1);
        }
        /// <summary>
        /// 指定手机号码是否存在于当前集合之中
        /// </summary>
        /// <param name="mobile">手机号码</param>
        public bool Contains(string mobile) 
        {
            // ContainsValue scans every stored number, so each lookup takes time linear in the set
            // size.
            return _Map.ContainsValue(mobile);
        }
        /// <summary>
        /// 通过手机号码的分隔符之后 新增手机号码到当前集合之中
        /// </summary>
        public void FromString(string mobiles) 
        {
            // Splitting an empty string gives one empty entry, so an empty list still adds "" at
            // position 0.
            string[] arr = mobiles.Split(",".ToCharArray());
            for (int i = 0; i < arr.Length; i++) 
            {
                Add(arr[i], i);
            }
        }
    }
    /// <summary>
    /// Sorts a comma list of numbers into the given sets.
    /// </summary>
    class MobileClassifier
    {
        /// <summary>
        /// 将手机号码进行分类处理
        /// </summary>
        /// <param name="mobiles">手机号码，以,分隔</param>
        /// <param name="blackSet">黑名单集合</param>
        /// <param name="errorSet">错误号码集合</param>
        /// <param name="srcWhiteSet">原始的白名单集合</param>
        /// <param name="whiteSet">当前需要发送的白名单集合</param>
        /// <param name="otherSet">其他的手机号码名单</param>
        public static int Classify(string mobiles, mmssend.MobileSet blackSet, mmssend.MobileSet errorSet, mmssend.MobileSet srcWhiteSet, mmssend.MobileSet whiteSet, mmssend.MobileSet otherSet) 
        {
            // Each number is tested in order: invalid format, then blacklist, both counted as
            // errors, then the source white list; the position counter gives each entry its own
            // key. The return value is the error count.
            string[] arr = mobiles.Split(",".ToCharArray());
            int iRetErrCount = 0;
            int rondom = 0;
            foreach(string s in arr)
            {
                if (!Common.DataValidate.IsMobile(s))
                {
                    errorSet.Add(s, rondom);
                    iRetErrCount++;
                }
                else if (blackSet.Contains(s))
                {
                    errorSet.Add(s, rondom);
                    iRetErrCount++;
                }
                else if (srcWhiteSet.Contains(s))
                {
                    whiteSet.Add(s, rondom);
                }
                else
                {
                    otherSet.Add(s, rondom);
                }
                rondom++;
            }
            return iRetErrCount;
        }
    }
}
