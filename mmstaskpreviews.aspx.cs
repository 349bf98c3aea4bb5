/*
 * Shows a logged-in user a preview of one of their stored multimedia message tasks and supports
 * editing, saving and queuing such messages. Page_Load reads the task id from the request and
 * calls loadMmsfile and then loadphone, putting their output in ViewState. loadMmsfile checks that
 * the task belongs to the user, opens the message file, and writes each frame's image and audio
 * bytes to temporary files under mmsfile/temp. It also fills the public fields title, mblock,
 * mmssize and initsize along the way. The remaining methods rebuild a message from posted frame
 * fields, charge and whitelist recipients, write recipient numbers to files under sendfile, and
 * queue per-channel send tasks with a fallback channel choice and an alarm.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;
using System.IO;
using System.Collections.Generic;
using SeldeVan.MMs.MMLib;

public partial class mmstaskpreviews : Common.Base
{
    #region 参数变量
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    /// <summary>
    /// Taken from the "mmsid" request value in Page_Load and parsed with int.Parse by loadphone,
    /// loadMmsfile and save, so a non-numeric id throws FormatException in each of them.
    /// </summary>
    public string mmsid = "";
    /// <summary>
    /// Set to the message subject by loadMmsfile; it stays "" when the task's file does not exist
    /// or loading fails first.
    /// </summary>
    public string title = "";

    /// <summary>
    /// The frame count as text. It keeps the default "1" unless loadMmsfile finds the file and
    /// replaces it with FrameCount.
    /// </summary>
    public string mblock = "1";
    /// <summary>
    /// Whole kilobytes, rounded: a stored MMSSize of 3500 bytes gives 3500 / 1024 = 3.42, formatted
    /// "0" as "3".
    /// </summary>
    public string mmssize = "0";
    public string frametotle = "0";
    
    /// <summary>
    /// The session user, assigned in Page_Load after the login check, so it is non-null for every
    /// method that runs afterwards in the same request.
    /// </summary>
    public Model.user u;
    
    public int isbad = 0;
    /// <summary>
    /// Keeps the opened message file after loadMmsfile returns; it stays null when the file path
    /// does not exist.
    /// </summary>
    public MMFile loadmmFile;
    /// <summary>
    /// Receives the script text built by loadMmsfile. It starts with the initmmsinfos header and is
    /// followed by one assignment per frame part, for example mmsinfo['img1']=2048;.
    /// </summary>
    public string initsize = "";
    #endregion


    /// <summary>
    /// The login check must come first, because the cast of the session user and every loader
    /// depend on it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断：是否已登录
        if (Session["userinfo"] == null)
        {
            // Server.Transfer ends the current request by raising ThreadAbortException, so
            // anonymous requests never reach the code below.
            Server.Transfer("session.aspx");
            Response.End();
        }

        // SQL注入式攻击代码分析
        Common.DataSecurity.ProcessRequest();


        // The check above guarantees the session entry exists, so the cast does not yield null
        // here.
        u = (Model.user)Session["userinfo"];

        if (!string.IsNullOrEmpty(Request["act"]))
        {
            // action keeps its "" default when "act" is absent or empty.
            action = Request["act"];
        }

        // The loaders only run when an id is posted, because both of them parse mmsid.
        if (!string.IsNullOrEmpty(Request["mmsid"]))
        {
            mmsid = Request["mmsid"];
            //页面默认装载
            ViewState["loadMmsfile"] = loadMmsfile();
            // Runs after loadMmsfile and fetches the same task again. Unlike loadMmsfile it has no
            // catch of its own, so a lookup failure here propagates out of Page_Load.
            ViewState["loadphone"] = loadphone();
        }
        else
        {
            // Storing empty strings instead of leaving the keys unset means later ViewState reads
            // get "" rather than null.
            ViewState["loadMmsfile"] = "";
            ViewState["loadphone"] = "";


        }
    }

    #region 
    /// <summary>
    /// Returns the task's Mobiles text only when isOwnUser accepts the task's user id, and ""
    /// otherwise. If GetModel yields null, reading UserID throws a NullReferenceException.
    /// </summary>
    public string loadphone()
    {
        BLL.ParentMMSTaskBLL bll = new BLL.ParentMMSTaskBLL();
        Model.parentmmstask model = bll.GetModel(int.Parse(mmsid));
        return isOwnUser(model.UserID) ? model.Mobiles : "";
    }
    //页面读取彩信文件
    public string loadMmsfile()
    {

        // Collects one preview block per frame. Element ids are numbered from 1 (cxphonemms1, yl1,
        // txtyl1, audyl1, frametime1) so that script can address each frame.
        StringBuilder reVal = new StringBuilder();
        StringBuilder mmsinit = new StringBuilder();
        // The script header is written before the try, so initsize holds at least this header even
        // when loading fails.
        mmsinit.Append("function initmmsinfos(){");
        // Any failure is logged, and whatever markup and script were built up to that point are
        // still returned: a bad id, another user's task, or an unreadable file.
        try
        {
            BLL.ParentMMSTaskBLL bll = new BLL.ParentMMSTaskBLL();
            Model.parentmmstask model = bll.GetModel(int.Parse(mmsid));
            if (!isOwnUser(model.UserID))
            {
                // Throwing here sends the ownership failure into the catch below, so another
                // user's task renders as empty markup.
                throw new InvalidOperationException("mmstaskpreviews " + mmsid);
            }
            string mmspath = model.MMFilePath;
            string imgpath = "";
            string audpath = "";
            string txtmsg = "";
            // fs sums the size of one frame and is reset for each frame; allfs accumulates across
            // all frames.
            long fs = 0; 
            long allfs=0;
            mmssize = (model.MMSSize / 1024d).ToString("0");
            
            // When the file is missing no frames are rendered, and title and mblock keep their
            // defaults.
            if (System.IO.File.Exists(mmspath))
            {
                loadmmFile = MMFile.Open(mmspath);
                // i is the 1-based display number and j the 0-based frame index, so i is always j
                // + 1.
                int i = 1;
                title = loadmmFile.Subject;
                int count = loadmmFile.FrameCount;
                mblock = count.ToString();
                if (count > 0)
                {
                    for (int j = 0; j < count; j++)
                    {
                        MMFrame frame = loadmmFile.GetFrame(j);
                        fs = 0;
                        // converToImage returns "" for empty image data or on any write error, and
                        // the checks below treat "" as "no image".
                        imgpath = converToImage(frame.Image.Data, frame.Image.Type, j);
                        audpath = converToAudio(frame);
                        // Decoded with the server's default code page. save encodes text with the
                        // same Encoding.Default, so the text round-trips on one machine.
                        txtmsg = System.Text.Encoding.Default.GetString(frame.Text.Data);
                        if (imgpath != "")
                        {
                            // Image and audio sizes are counted in bytes, but text is counted in
                            // decoded characters. A two-character text of two bytes each therefore
                            // adds 2, not 4.
                            fs += frame.Image.Data.Length;
                            mmsinit.Append("mmsinfo['img").Append(i).Append("']=").Append(frame.Image.Data.Length).Append(";");
                        }
                        if (audpath != "")
                        {
                            fs += frame.Audio.Data.Length;
                            mmsinit.Append("mmsinfo['aud").Append(i).Append("']=").Append(frame.Audio.Data.Length).Append(";");
                        }
                        if (txtmsg != "")
                        {
                            fs += txtmsg.Length;
                            mmsinit.Append("mmsinfo['text").Append(i).Append("']=").Append(txtmsg.Length).Append(";");
                        }
                        // Per-frame total. Image 2048 bytes, no audio and 10 characters of text
                        // give mmsinfo['fs1']=2058; parts that are absent emit no entry of their
                        // own.
                        mmsinit.Append("mmsinfo['fs").Append(i).Append("']=").Append(fs).Append(";");
                        allfs += fs;
                        if (j == 0)
                        {
                            reVal.Append("  <div class='cxphone' id='cxphonemms").Append(i).Append("' >");
                        }
                        else
                        {
                            reVal.Append("  <div class='cxphone' id='cxphonemms").Append(i).Append("' >");
                        }
                        // Each frame becomes a cxphone div wrapping a cxph_box div that holds the
                        // image, text, audio and duration elements.
                        reVal.Append("      <div class='cxph_box' >");

                        if (imgpath == "")
                        {
                            // Frames without an image show images/toum.gif at the same 159 by 122
                            // size, so the layout stays the same for every frame.
                            reVal.Append("      <img id='yl").Append(i).Append("' src='images/toum.gif' width='159' height='122' />");
                        }
                        else
                        {
                            reVal.Append("      <img id='yl").Append(i).Append("' src='").Append(imgpath).Append("' width='159' height='122' />");
                        }

                        // The text is HTML-encoded before insertion, so markup characters in
                        // message text appear literally.
                        reVal.Append("      <div id='txtyl").Append(i).Append("'>").Append(Server.HtmlEncode(txtmsg)).Append("</div>");
                        // The embed is hidden; when the frame has no supported audio, audpath is
                        // "" and SRC is left empty.
                        reVal.Append("      <embed SRC='").Append(audpath).Append("' style='display:none' id='audyl").Append(i).Append("' ></embed>");
                        // The frame duration goes into a hidden input named frametimeN, which
                        // makes it part of the posted form.
                        reVal.Append("  <div style='display:none;'><input type='hidden' name='frametime").Append(i).Append("' id='frametime").Append(i).Append("' value='").Append(frame.Duration).Append("'></div>");
                        reVal.Append("      </div>");
                        reVal.Append("  </div>");
                        i++;
                    }
                }
            }
        }
        catch (Exception error)
        {
            // The same three log lines (message, source, full text) are used by every catch block
            // in this class that logs.
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
        }
        // Assigned after the try/catch so that it is set on both the success path and the failure
        // path.
        initsize = mmsinit.ToString();
        return reVal.ToString();
    }
    //读取彩信图片
    private string converToImage(byte[] imgs, Mime me, int i)
    {

        // Writes one frame's image bytes to a new file under mmsfile/temp and returns that
        // relative path. An empty array or any IO error returns "".
        try
        {
            // A MIME type that matches none of the branches below keeps the bmp extension.
            string imgtype = "bmp";
            int imglen ;

            imglen = imgs.Length;
            if (imglen == 0)
            {
                return "";
            }
            if (me == Mime.IMAGE_Gif)
            {
                imgtype = "gif";
            }
            else if (me == Mime.IMAGE_Png)
            {
                imgtype = "png";
            }
            else if (me == Mime.IMAGE_Jpg)
            {
                imgtype = "jpg";
            }
            else if (me == Mime.IMAGE_Default)
            {
                imgtype = "bmp";
            }

            // The name joins an 18-character timestamp, the frame index and a 5-character code,
            // for example <timestamp>_0_A3B7Q.jpg. The timestamp uses "hh", a 12-hour clock.
            string filepath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + i + "_" + CreateRandomCode(5) + "." + imgtype;
            string photoPath = Server.MapPath(filepath);
            // File.Create truncates any existing file with the same name.
            Stream fs = File.Create(photoPath);
            fs.Write(imgs, 0, imglen);
            fs.Close();
            return filepath;
        }
        catch (Exception error)
        {
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
            return "";
        }
    }
    /// <summary>
    /// Writes one frame's audio bytes to a temp file and returns the relative path, or "" when
    /// there is no audio, the type is unsupported, or the write fails.
    /// </summary>
    private string converToAudio(MMFrame mmFrame)
    {

        try
        {
            string audiotype = "mp3";
            Mime imgtype = mmFrame.Audio.Type;
            byte[] imgs = mmFrame.Audio.Data;
            int imglen = imgs.Length;
            if (imglen == 0)
            {
                return "";
            }
            // Only mp3, midi and wav are written. Any other type, including AUDIO_Default from
            // getAudioType, returns "" and the frame gets no audio preview.
            if (imgtype == Mime.AUDIO_Mp3)
            {
                audiotype = "mp3";
            }
            else if (imgtype == Mime.AUDIO_Midi)
            {
                audiotype = "midi";
            }
            else if (imgtype == Mime.AUDIO_Wav)
            {
                audiotype = "wav";
            }
            else
            {
                return "";
            }

            // A GUID, not a random code, makes this name unique, so each call produces a distinct
            // file.
            string filepath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + Guid.NewGuid().ToString("N") + "." + audiotype;
            string photoPath = Server.MapPath(filepath);
            if (File.Exists(photoPath))
            {
                //如果存在删除 （mmsfile下的文件都是易逝品，防止与现有的文件名重复,删除就保证之后存储读取的都是刚刚添加进去的，避免了文件名重复被占用的可能）
                File.Delete(photoPath);
            }
            Stream fs = File.Create(photoPath);
            fs.Write(imgs, 0, imglen);
            fs.Close();
            return filepath;
        }
        catch (Exception error)
        {
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
            return "";
        }
    }
    /// <summary>
    /// 抽取彩信的文本信息
    /// </summary>
    /// <param name="mmFrame"></param>
    /// <returns></returns>
    private string convertToText(MMFrame mmFrame)
    {
        // Returns the decoded text for html, xml, plain and unrecognised types. It returns "" for
        // empty data or on error, and the word "richtext" for rich text.
        try
        {

            byte[] imgs = mmFrame.Text.Data;
            Mime imgtype = mmFrame.Text.Type;
            string mimetype = "html";
            int textlen = imgs.Length;
            if (textlen == 0)
            {
                return "";
            }
            if (imgtype == Mime.TEXT_Html)
            {
                mimetype = "html";
            }
            else if (imgtype == Mime.TEXT_Xml)
            {
                mimetype = "xml";
            }
            else if (imgtype == Mime.TEXT_Plain)
            {
                mimetype = "plain";
            }
            else if (imgtype == Mime.TEXT_RichText)
            {
                mimetype = "richtext";
                // Rich text returns this fixed word instead of the frame's content.
                return "richtext";

            }
            else
            {
                mimetype = "html";
            }
            // mimetype only feeds this log line; the return value does not depend on it.
            Common.LogsHelper.Info("mmstaskpreviews texttype = {0} # ", mimetype);
            return System.Text.Encoding.Default.GetString(imgs);
        }
        catch (Exception error)
        {
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
            return "";
        }

    }
    /// <summary>
    /// 生成随机码
    /// </summary>
    /// <param name="length">码长度</param>
    /// <returns>随机码</returns>
    private string CreateRandomCode(int length)
    {
        int rand;
        string randomCode = string.Empty;
        // Builds length characters, choosing a letter or a digit for each one from a fresh Random
        // value.
        System.Random random = new Random();
        for (int i = 0; i < length; i++)
        {
            rand = random.Next();
            // About one value in three picks a letter. For example, rand 30 gives 30 % 3 = 0 and
            // 30 % 26 = 4, so 'E'; rand 31 gives 31 % 3 = 1 and 31 % 10 = 1, so '1'.
            if (rand % 3 == 0)
            {
                randomCode += ((char)('A' + (char)(rand % 26))).ToString();
            }
            else
            {
                randomCode += ((char)('0' + (char)(rand % 10))).ToString();
            }
        }

        return randomCode;
    }
    #endregion

    #region 发送和保存事件
    //保存草稿
    protected void doDraft()
    {
        // Reads the draft fields from the form and hands them to save, which always finishes by
        // writing a script and ending the response.
        try
        {
            string frame = Request["mblock"];
            // This local shadows the public title field, so the field keeps the subject loaded by
            // loadMmsfile.
            string title = Request["title"];
            string mmsize = Request["mmssize"];
            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            save(title, frame, u, mmsize);
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Response.End inside save raises ThreadAbortException. Rethrowing it here stops the
            // general catch below from logging a normal exit and replacing the result with the
            // failure alert.
            throw;
        }
        catch (Exception error)
        {
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
            StringBuilder error1 = new StringBuilder();
            error1.Append("<script language='javascript' defer>");
            error1.AppendFormat("alert('{0}');", "程序异常，上传失败。");
            error1.AppendFormat("location.href='{0}'", "mmssend.aspx");
            error1.Append("</script>");
            Response.Write(error1.ToString());
            Response.End();
        }
    }
    //发送
    protected void doUpload()
    {
        // Checks the posted mobile and startTime values, then transfers to mmssend.aspx. An empty
        // mobile stops the request early with an alert.
        try
        {
            string phone = Request["mobile"];
            string frame = Request["framenum"];
            DateTime startTime;
            string title = Request["title"];
            string mmsize = Request["mmssize"];
            if (string.IsNullOrEmpty(Request["startTime"]))
            {
                startTime = DateTime.Now;
            }
            else
            {
                // Parsed with the server culture; text that cannot be parsed throws
                // FormatException, which the catch below turns into an alert.
                startTime = DateTime.Parse(Request["startTime"]);
            }
            if (string.IsNullOrEmpty(phone))
            {

                StringBuilder error1 = new StringBuilder();
                error1.Append("<script language='javascript' defer>");
                error1.AppendFormat("alert('{0}');", "短信号码不能为空。");
                error1.AppendFormat("location.href='{0}'", "mmssend.aspx");
                error1.Append("</script>");
                Response.Write(error1.ToString());
                // Response.End raises ThreadAbortException, which the catch at the rethrow passes
                // on, so the Transfer below is never reached for an empty number.
                Response.End();
            }
            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            // Transfer also ends the request with ThreadAbortException, which is rethrown below
            // rather than reported as an error.
            Server.Transfer("mmssend.aspx");
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception error)
        {
            StringBuilder error1 = new StringBuilder();
            error1.Append("<script language='javascript' defer>");
            error1.AppendFormat("alert('{0}');", "程序异常，上传失败。" + error.Message);
            error1.AppendFormat("location.href='{0}'", "mmssend.aspx");
            error1.Append("</script>");
            Response.Write(error1.ToString());
            Response.End();
        }
    }


    /// <summary>
    /// 输出JS
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder scriptBuilder = new StringBuilder();
        scriptBuilder.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any literal braces in it must be written
        // doubled, or AppendFormat throws FormatException.
        scriptBuilder.AppendFormat(jsContent);
        scriptBuilder.Append("</script>");
        Response.Write(scriptBuilder.ToString());
        // Ending the response means the caller's code after WriteJs does not run.
        Response.End();
    }

    #region 设置mime格式信息
    /// <summary>
    /// 设置图片格式
    /// </summary>
    /// <param name="imgtype"></param>
    /// <returns></returns>
    private Mime getImgType(string imgtype)
    {
        // The input is the lower-cased file extension from save. Anything not listed, such as
        // "jpeg" or "bmp", maps to IMAGE_Default, which converToImage writes back out as .bmp.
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
    /// 设置声音格式
    /// </summary>
    /// <param name="imgtype"></param>
    /// <returns></returns>
    private Mime getAudioType(string imgtype)
    {
        // An unlisted extension gives AUDIO_Default, and converToAudio later declines to preview
        // that type.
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
    /// 设置文本格式
    /// </summary>
    /// <param name="imgtype"></param>
    /// <returns></returns>
    private Mime getTextType(string imgtype)
    {
        // Every value not listed, including "html" and unknown text, maps to TEXT_Html; save
        // always passes "plain".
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
            return Mime.TEXT_RichText;
        }
        else
        {
            return Mime.TEXT_Html;
        }
    }
    #endregion


    //保存未发送的
    private void save(string title, string mblock, Model.user u, string mmssize)
    {

        // Rebuilds the message from posted fields img{i}, aud{i}, txt{i} and time{i}, saves it as
        // a new .mms file, updates draft record mmsid, logs the outcome, and ends the response
        // with an alert and a redirect.
        try
        {
            // A missing or non-numeric frame count throws here, and the catch below turns that
            // into an error alert.
            int framenum = int.Parse(mblock);
            MMFile mmsFile = new MMFile();

            // The loop is 1-based to match the frame numbering that loadMmsfile gives its
            // elements.
            for (int i = 1; i <= framenum; i++)
            {
                // A missing field returns null and Trim then throws, so every frame up to framenum
                // must post all four fields, even when they are empty.
                string imgpath = Request["img" + i].Trim();
                string audpath = Request["aud" + i].Trim();
                string txt = Request["txt" + i].Trim();
                string time = Request["time" + i].Trim();


                MMFrame frame = new MMFrame();
                //对于图片格式应该是可以不填的，我们在输入后需要进行相应的设置
                if (!string.IsNullOrEmpty(imgpath))
                {
                    // mapTempFile throws for any path that resolves outside mmsfile/temp, which
                    // aborts the whole save.
                    string imgvalue = mapTempFile(imgpath);
                    // The extension is lower-cased before mapping, so "x/ABC.JPG" gives "jpg" and
                    // therefore IMAGE_Jpg.
                    string imgtype = Path.GetExtension(imgvalue).TrimStart('.').ToLower();
                    System.IO.FileStream imgfs = new System.IO.FileStream(imgvalue, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgbytes = new byte[imgfs.Length];
                    // The whole file is read with one Read call sized to the stream length, cast
                    // to int.
                    imgfs.Read(imgbytes, 0, (int)imgfs.Length);
                    imgfs.Close();
                    frame.Image = new MMFrameContent(getImgType(imgtype), imgbytes);
                }
                if (!string.IsNullOrEmpty(audpath))
                {
                    string audvalue = mapTempFile(audpath);
                    string audtype = Path.GetExtension(audvalue).TrimStart('.').ToLower();
                    System.IO.FileStream audfs = new System.IO.FileStream(audvalue, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] audbytes = new byte[audfs.Length];
                    audfs.Read(audbytes, 0, (int)audfs.Length);
                    audfs.Close();
                    frame.Audio = new MMFrameContent(getAudioType(audtype), audbytes);
                }
                byte[] txtbytes = System.Text.Encoding.Default.GetBytes(txt);
                // Text is always stored as plain, with the same default code page that loadMmsfile
                // uses to decode it.
                frame.Text = new MMFrameContent(getTextType("plain"), txtbytes);
                // The per-frame duration must be an integer string; anything else throws and is
                // reported by the catch.
                frame.Duration = int.Parse(time);
                mmsFile.AddFrame(frame);

            }

            //保存组装成的彩信文件
            string mmsfilepath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            // The path is timestamp-based, so every save writes a new file rather than overwriting
            // the one that was loaded.
            string mmspath = Server.MapPath(mmsfilepath);
            mmsFile.Subject = title;
            // 将MMS文件存储到磁盘
            MMFile.Save(mmspath, mmsFile);

            Model.mms mmsmodel = new Model.mms();
            // Uses the page field set in Page_Load, so the saving request must also carry mmsid.
            mmsmodel.MmsID = int.Parse(mmsid);
            mmsmodel.MmsName = title;
            mmsmodel.MMFilePath = mmspath;
            mmsmodel.MMFileRelativePath = mmsfilepath;
            // The mmssize parameter shadows the field, so this is the posted value parsed as int,
            // not the kilobyte figure computed during loading.
            mmsmodel.MMSSize = int.Parse(mmssize);
            mmsmodel.MmsFrame = framenum;
            mmsmodel.UserID = u.userid;
            // Update's result decides the outcome: a positive count counts as success, and
            // anything else as failure.
            int resval = new BLL.MMSBLL().Update(mmsmodel);

            if (resval > 0)//保存彩信文件,保存到服务器
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "编辑彩信草稿成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                Response.Write("<script language='javascript'>alert('编辑彩信草稿成功');location.href='mmsdraft.aspx';</script>");
                // Raises ThreadAbortException, which the first catch rethrows so that the success
                // redirect stands.
                Response.End();
            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "编辑彩信草稿失败";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                StringBuilder resultsave = new StringBuilder();
                resultsave.Append("<script language='javascript'>");
                resultsave.AppendFormat("alert('{0}');", "编辑彩信草稿失败。");
                resultsave.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
                resultsave.Append("</script>");
                Response.Write(resultsave.ToString());
                Response.End();
            }


        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception error)
        {
            StringBuilder resultsave = new StringBuilder();
            resultsave.Append("<script language='javascript'>");
            resultsave.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + error.Message);
            resultsave.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            resultsave.Append("</script>");
            Response.Write(resultsave.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// 将帧素材的相对路径映射为 mmsfile/temp 目录下的物理路径
    /// </summary>
    /// <param name="relativePath"></param>
    /// <returns></returns>
    private string mapTempFile(string relativePath)
    {
        string baseDir = Path.GetFullPath(Server.MapPath("mmsfile/temp/"));
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        string fullPath = Path.GetFullPath(Server.MapPath(relativePath));
        if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException("素材路径无效。");
        }
        return fullPath;
    }
    /// <summary>
    /// 彩信提交父队列
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="title"></param>
    /// <param name="MMFilePath"></param>
    /// <returns></returns>
    private int addparentmmstask(string phones, string title, string MMFilePath, Model.user u, int phonelength, int romdom, string MMFileRelativePath,int mmssize,DateTime startime)
    {
        #region 扣费
        // Records a charge of minus one point per number. For example, mmspoint 1000,
        // mmsisusedpoint 200 and 30 numbers give remainpoint 770. Single quotes in the company
        // name are doubled inside the literal.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        new BLL.TaskBLL().UpdateSql(sql);
        #region 白名单
        // Numbers are added to the user's whitelist only when the task has 50 numbers or fewer.
        if (phonelength <= 50)//白名单50个号码
        {
            string[] mobiles = phones.Split(",".ToCharArray());
            BLL.WhiteBLL bllWhite = new BLL.WhiteBLL();
            Model.white modelWhite = bllWhite.GetUModel(u.userid);
            string wmobiles = "";
            if (modelWhite != null)
            {
                wmobiles = modelWhite.mobile;
                for (int i = 0; i < mobiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mobiles[i]))
                    {
                        // Presence is tested with a substring search over the comma-joined text,
                        // and numbers added earlier in this loop are included, so a repeated
                        // number is appended once.
                        if (wmobiles.IndexOf(mobiles[i]) == -1)
                        {
                            // Every append adds a leading comma. Starting from "", the numbers 111
                            // and 222 give ",111,222", which the new-record branch trims to
                            // "111,222".
                            wmobiles = wmobiles + "," + mobiles[i];
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < mobiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mobiles[i]))
                    {
                        if (wmobiles.IndexOf(mobiles[i]) == -1)
                        {
                            wmobiles = wmobiles + "," + mobiles[i];
                        }
                    }
                }
            }
            Model.white white = new Model.white();
            white.userid = u.userid;
            if (modelWhite == null)
            {
                white.mobile = wmobiles.Substring(1);
                new BLL.WhiteBLL().Add(white);
            }
            else
            {
                white.mobile = wmobiles;
                new BLL.WhiteBLL().Update(white);
            }
        }
        #endregion
        #endregion
        // Commas become line breaks, so the numbers file holds one number per line; romdom + 123
        // is passed as the file name seed.
        string filename = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        string URL = Request.Url.AbsoluteUri;
        string relativeUrl = Request.Url.AbsolutePath;
        URL = URL.Replace(relativeUrl, "");
        Model.parentmmstask model = new Model.parentmmstask();
        model.TaskName = title;
        model.NoFilePath = Server.MapPath("sendfile/" + filename);
        model.MMFilePath = MMFilePath;
        model.UserID = u.userid;
        //获取审核状态，若审核关闭则不用判断用户是否需审核，若为开启则需要判断用户是否需审核
        int status = new SQLServerDAL.InterfaceDao().GetConfigModel().status;
        // The only path to 0 is an audited user, status not 1, and more numbers than auditnum.
        // With auditnum 100, 150 numbers give 0 and 80 numbers give 1; all other paths give 1.
        if (u.isaudit == 1)
        {
            //审核开启，则状态为1--待审核；审核关闭，则状态为2--待发送
            if (status == 1)
            {
                model.isaudit = 1;
            }
            else if (u.auditnum < phonelength)
            {
                model.isaudit = 0;
            }
            else
            {
                model.isaudit = 1;
            }
        }
        else
        {
            model.isaudit = 1;
        }
        model.AtTime = startime;
        model.TotalCount = phonelength;
        // Stored relative paths get the configured site URL as a prefix.
        model.MMFileRelativePath = Common.PubConstant.Url + MMFileRelativePath;
        model.NoFileRelativePath = Common.PubConstant.Url + "sendfile/" + filename;
        model.MMSSize = mmssize;
        // Add returns the new parent task id, which is then used in the log text and returned to
        // the caller.
        int parentmmstaskid = new BLL.ParentMMSTaskBLL().Add(model);
        //添加日志
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交彩信任务" + parentmmstaskid + "成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        return parentmmstaskid;
    }
    /// <summary>
    /// 彩信号码分配
    /// </summary>
    /// <param name="mobile"></param>
    /// <param name="taskname"></param>
    /// <param name="MMFilePath"></param>
    /// <param name="u"></param>
    /// <returns></returns>
    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, Model.user u, string startime, int parentmmstaskid)
    {
        // Queues the numbers per group in a fixed order, mobiledx, then mobileyd, then mobilelt,
        // with interface types 1, 2 and 3. Empty groups are skipped.
        StringBuilder reVal = new StringBuilder("");
        try
        {
            string resutl = "";
            //号码分类
            int mobilelength = mobile.Split(",".ToCharArray()).Length;
            int priority=0;//优先级 0低 1高
            // Splitting "" still yields one element, so an empty number list also gets priority 1,
            // as does any list of 50 numbers or fewer.
            if (mobilelength <= 50)
            {
                priority = 1;
            }
            
            //电信
            if (mobiledx != "")
            {
                resutl = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, priority);
                if (resutl != "")
                {
                    // The first non-empty result returns at once, and the groups after it are not
                    // queued.
                    return resutl;
                }
            }
            //移动
            if (mobileyd != "")
            {
                resutl = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, priority);
                if (resutl != "")
                {
                    return resutl;
                }
            }
            //联通
            if (mobilelt != "")
            {
                resutl = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, priority);
                if (resutl != "")
                {
                    return resutl;
                }
            }
            return "提交成功";
        }
        catch (Exception error)
        {
            Console.WriteLine(error.Message);
            Console.WriteLine(error.Source);
            Console.WriteLine(error.ToString());
            return "程序异常";
        }
    }

    /// <summary>
    /// Counts the numbers and queues them as one task. interfacetype fills both the romdom and the
    /// interfacetype arguments of addtask.
    /// </summary>
    private string sorting(string sendTime, string mobile,string taskname, string MMFilePath, string MMFileRelativePath, int userid,int interfacetype, int parentmmstaskid, int priority)
    {
        string[] mobilearr = mobile.Split(",".ToCharArray());
        bool ok = addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, mobilearr.Length, interfacetype, parentmmstaskid, interfacetype, priority);
        // addtask returns true on every path that does not throw, so sorting returns "" unless an
        // exception escapes.
        if (!ok)
        {
            return "通道繁忙";
        }
        return "";
    }
    #region 添加任务队列
    /// <summary>
    /// Picks a sending channel, writes the numbers to a file seeded by romdom + parentmmstaskid,
    /// and adds an mmstask row. For example, type 2 with parent 500 gives seed 502.
    /// </summary>
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype,int priority)
    {
        int interfaceid = 0;
        int ismms = 0;

        // ismms becomes 1 when the user has at least one interface row marked ismms=1, and that
        // flag is passed to the channel lookup.
        List<Model.userinterface> lt = new BLL.UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);
        if (lt.Count > 0)
        {
            ismms = 1;
        }

        BLL.InterfaceBLL bllinterface = new BLL.InterfaceBLL();
        // The returned value is the one kept, and it overwrites what the out argument wrote.
        interfaceid = bllinterface.GetMMSInterface("", "", userid, ismms, phonelength, interfacetype, out interfaceid);
        
        // Types 2 and 3 first fall back to a type 1 lookup and then to any active channel; other
        // types go straight to any active channel.
        if (interfacetype == 2 || interfacetype == 3)
        {
            if (interfaceid == 0)
            {
                interfaceid = bllinterface.GetMMSInterface("", "", userid, ismms, phonelength, 1, out interfaceid);
                if (interfaceid == 0)
                {
                    interfaceid = bllinterface.GetActiveMMSInterface(out interfaceid);
                }
            }
        }
        else
        {
            if (interfaceid == 0)
            {
                interfaceid = bllinterface.GetActiveMMSInterface(out interfaceid);
            }
        }
        string filename = writePhone(phones, romdom + parentmmstaskid);
        string URL = Common.PubConstant.Url ?? "";
        Model.mmstask model = new Model.mmstask();
        model.InterfaceId = interfaceid;
        // An empty send time means now; otherwise the string is parsed with the server culture.
        if (sendTime == "")
        {
            model.AtTime = DateTime.Now;
        }
        else
        {
            model.AtTime = DateTime.Parse(sendTime);
        }
        model.TaskName = taskname;
        model.NoFileRelativePath = URL + "sendfile/" + filename;
        model.NoFilePath = Server.MapPath("sendfile/" + filename);
        model.UserId = userid;
        model.MMFileRelativePath = MMFileRelativePath;
        model.MMFilePath = MMFilePath;
        model.Priority = priority;
        model.TotalCount = phonelength;
        model.TaskID = parentmmstaskid;
        // With no channel found, an alarm is queued, but the task is still added below with
        // interface id 0.
        if (interfaceid == 0)
        {
            addAlarmtask("", "通道繁忙告警");
        }
        new BLL.MMSTaskBLL().Add(model);
        return true;
    }
    #endregion
    /// <summary>
    /// 添加告警短信到通道短信队列
    /// </summary>
    /// <param name="taskname">任务名称</param>
    /// <param name="content">告警内容</param>
    private bool addAlarmtask(string taskname, string content)
    {
        // Queues an alarm message under the system admin user. It returns false without adding
        // anything when no active interface exists.
        int interfaceid = 0;
        BLL.InterfaceBLL bllinterface = new BLL.InterfaceBLL();
        interfaceid = bllinterface.GetActiveInterface(out interfaceid);
        if (interfaceid == 0)
        {
            return false;
        }
        Model.parenttask modelpa = new Model.parenttask();
        modelpa.taskName = taskname;
        modelpa.filepath = Common.PubConstant.Url + "sendfile/Alarm.txt";
        modelpa.userid = Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        modelpa.msgContent = content;
        modelpa.msgCount = 1;
        modelpa.num = 1;
        // The start time is the current time formatted with the server culture's default pattern.
        string sendtime = DateTime.Now.ToString();
        modelpa.startTime = sendtime;
        modelpa.issend = 0;
        modelpa.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\Alarm.txt";
        modelpa.isread = 0;
        modelpa.iscall = 0;
        // The parent task id returned here links the child task at parenttaskid.
        int parentid = new BLL.TaskBLL().AddParent(modelpa);
        
        Model.task model = new Model.task();
        model.interfaceID = interfaceid;
        model.taskName = taskname;
        model.filepath = Common.PubConstant.Url + "sendfile/Alarm.txt";

        string absolutepath = System.IO.Directory.GetCurrentDirectory();
        absolutepath = absolutepath.Replace("exe", "");
        model.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\Alarm.txt";
        model.msgContent = content;
        model.msgCount = 1;
        model.userid = Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        // Alarm tasks are queued at priority 1.
        model.priority = 1;
        model.parenttaskid = parentid;
        model.status = 0;
        new BLL.TaskBLL().Add(model);
        return true;
    }
    /// <summary>
    /// 获取日志保存的文件名
    /// </summary>
    /// <param name="rondom">随机值</param>
    /// <returns></returns>
    public static string GetSaveFilePathLog(int rondom)
    {
        // The name is "log", an 18-digit timestamp and the seed, for example "log<timestamp>7.txt"
        // for seed 7.
        DateTime fileTime = DateTime.Now;
        return "log" + fileTime.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
    /// <summary>
    /// 将电话存储到文件中
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="rondom"></param>
    /// <returns></returns>
    private string writePhone(string phones, int rondom)
    {

        try
        {
            // Returns only the file name, so callers prepend "sendfile/" themselves. On any error
            // it returns "", and the callers' paths then end at the directory.
            string path = Server.MapPath("sendfile/");
            string filepath = Common.Utils.GetSaveFilePath(rondom); //文件名
            // FileMode.Create overwrites a file that has the same generated name.
            System.IO.FileStream fs = new System.IO.FileStream(path + filepath, System.IO.FileMode.Create);
            System.IO.StreamWriter m_streamWriter = new System.IO.StreamWriter(fs);
            // StreamWriter over a stream defaults to UTF-8 without a byte order mark.
            m_streamWriter.Write(phones);
            m_streamWriter.Close();
            fs.Close();
            return filepath;
        }
        catch (Exception error)
        {
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Message);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.Source);
            Common.LogsHelper.Error("mmstaskpreviews {0} # ", error.ToString());
            return "";
        }
    }

    #endregion
}
