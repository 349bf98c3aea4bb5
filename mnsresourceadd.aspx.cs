/*
 * Builds an MMS draft from posted form fields and stores it for the logged-in user. Page_Load
 * checks the session, reads the "act" value, and for "draft" calls doDraft, which hands the title,
 * frame count and size to save. save reads each numbered slide's image, audio, text and time
 * fields, loads the media files into memory, and assembles them into an MMFile that it writes
 * under mmsfile/. It then records an mms row through MMSBLL, writes a log entry, and answers with
 * a script that alerts and redirects. The getXType helpers turn file extensions into Mime values.
 */
using BLL;
using Common;
using Model;
using SeldeVan.MMs.MMLib;
using System;
using System.IO;
using System.Text;

public partial class mnsresourceadd : Common.Base
{
    /// <summary>
    /// Operator taken from Session["userinfo"] in Page_Load; save uses its userid for the mms row
    /// and every log entry.
    /// </summary>
    public user u;

    /// <summary>
    /// Copy of the "act" request value, or "" when it is absent or empty.
    /// </summary>
    public string action = "";

    /// <summary>
    /// With no session the request is transferred to session.aspx. Only act=draft triggers work.
    /// act=save returns early, and any other value falls through, so the page just renders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断session
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        //当前操作员信息
        u = (user)Session["userinfo"];

        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            return;
        }
        if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            doDraft();
        }
    }

    /// <summary>
    /// Collects the top-level draft fields and passes them to save. This catch only sees exceptions
    /// that save does not handle itself; those are written to the log and the user is sent back to
    /// mmssend.aspx.
    /// </summary>
    protected void doDraft()
    {
        try
        {
            string framenum = Request["framenum"];
            string title = Request["title"];//标题
            string mmssize = Request["mmssize"];
            // A missing title becomes "", so both the MMS subject and the stored name are empty
            // rather than null.
            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            save(title, framenum, u, mmssize);
            return;
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Response.End ends the request by throwing ThreadAbortException, so it is rethrown
            // here and not reported as a failure.
            throw;
        }
        catch (Exception er)
        {
            // Message, source and full exception text are logged as three separate entries.
            LogsHelper.Error("mnsresourceadd {0} # ", er.Message);
            LogsHelper.Error("mnsresourceadd {0} # ", er.Source);
            LogsHelper.Error("mnsresourceadd {0} # ", er.ToString());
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
    /// mblock is the number of regular slides. Slides 1..mblock are read first, then slide 16 is
    /// always appended as the final frame.
    /// </summary>
    private void save(string title, string mblock, user u,string mmssize)
    {
        try
        {
            StringBuilder sbMsg = new StringBuilder();


            // A missing or non-numeric frame count throws here and ends in the catch below. With 0
            // or a negative count the loop is skipped and only slide 16 is added.
            int frame = int.Parse(mblock);

            MMFile file = new MMFile();

            // Example: framenum=3 reads img1..img3, aud1..aud3, txt1..txt3 and time1..time3, so
            // the file ends up with four frames once slide 16 is added.
            for (int i = 1; i <= frame; i++)
            {
                // Each of the four fields must be posted for every slide. A missing one makes Trim
                // throw a NullReferenceException, which the catch below reports.
                string imgpath = Request["img" + i].Trim();
                string audiopath = Request["aud" + i].Trim();
                string text = Request["txt" + i].Trim();//文字
                string time = Request["time" + i].Trim();//时间
                MMFrame frameContent = new MMFrame();//mms帧

                if (!string.IsNullOrEmpty(imgpath))//图片
                {
                    string imgpathnew = MapMediaPath(imgpath);//映射服务器真实路径
                    string imgtype = Path.GetExtension(imgpathnew).TrimStart('.').ToLower();//获取图片类型
                    // The extension is lower-cased first, so "PHOTO.JPG" passes as "jpg". Any
                    // other extension aborts the whole draft.
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0) throw new Exception("图片格式不支持。");
                    FileStream fs = new FileStream(imgpathnew, FileMode.Open, FileAccess.Read);//打开图片
                    byte[] byData = new byte[fs.Length];
                    // The byte array is sized to the file's length, and that many bytes are
                    // requested in a single Read call.
                    fs.Read(byData, 0, (int)fs.Length);//图片转换成字节数组
                    fs.Close();
                    // Only gif, png and jpg get specific Mime values. jpeg, bmp and 3gp receive
                    // IMAGE_Default.
                    frameContent.Image = new MMFrameContent(getImgType(imgtype), byData);
                }

                if (!string.IsNullOrEmpty(audiopath))//音频
                {
                    string audopath = MapMediaPath(audiopath);//映射服务器真实路径
                    string audiotype = Path.GetExtension(audopath).TrimStart('.').ToLower();//获取音频类型
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audiotype) < 0) throw new Exception("音频格式不支持。");
                    FileStream fs = new FileStream(audopath, FileMode.Open, FileAccess.Read);//打开音频
                    byte[] byData = new byte[fs.Length];
                    fs.Read(byData, 0, (int)fs.Length);//音频转换成字节数组
                    fs.Close();

                    frameContent.Audio = new MMFrameContent(getAudioType(audiotype), byData);
                }

                //文字
                byte[] data = System.Text.Encoding.Default.GetBytes(text);
                // A text part is added even when the text is empty, encoded with the server's
                // default code page. The slide's time field must parse as an int, or the draft
                // fails.
                frameContent.Text = new MMFrameContent(getTextType("plain"), data);
                //停留时间
                frameContent.Duration = int.Parse(time);
                //添加
                file.AddFrame(frameContent);
            }


            //最后一张幻灯片
            string imgpath16 = Request["img16"].Trim();
            // Slide 16 follows the same steps as the loop body but is read unconditionally, so its
            // four fields are required even when framenum is small.
            string audiopath16 = Request["aud16"].Trim();
            string text16 = Request["txt16"].Trim();//文字
            string time16 = Request["time16"].Trim();//时间
            MMFrame frameContent16 = new MMFrame();//mms帧

            if (!string.IsNullOrEmpty(imgpath16))//图片
            {
                string imgpathnew16 = MapMediaPath(imgpath16);//映射服务器真实路径
                string imgtype16 = Path.GetExtension(imgpathnew16).TrimStart('.').ToLower();//获取图片类型
                if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype16) < 0) throw new Exception("图片格式不支持。");
                FileStream fs = new FileStream(imgpathnew16, FileMode.Open, FileAccess.Read);//打开图片
                byte[] byData = new byte[fs.Length];
                fs.Read(byData, 0, (int)fs.Length);//图片转换成字节数组
                fs.Close();
                frameContent16.Image = new MMFrameContent(getImgType(imgtype16), byData);
            }

            if (!string.IsNullOrEmpty(audiopath16))//音频
            {
                string audopath16 = MapMediaPath(audiopath16);//映射服务器真实路径
                string audiotype16 = Path.GetExtension(audopath16).TrimStart('.').ToLower();//获取音频类型
                if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audiotype16) < 0) throw new Exception("音频格式不支持。");
                FileStream fs = new FileStream(audopath16, FileMode.Open, FileAccess.Read);//打开音频
                byte[] byData = new byte[fs.Length];
                fs.Read(byData, 0, (int)fs.Length);//音频转换成字节数组
                fs.Close();

                frameContent16.Audio = new MMFrameContent(getAudioType(audiotype16), byData);
            }

            //文字
            byte[] data16 = System.Text.Encoding.Default.GetBytes(text16);
            frameContent16.Text = new MMFrameContent(getTextType("plain"), data16);
            //停留时间
            frameContent16.Duration = int.Parse(time16);
            //添加
            file.AddFrame(frameContent16);


            //文件路径
            string relativePath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            // The name is the current time formatted as yyyyMMddhhmmssffff, giving 18 digits plus
            // ".mms". Server.MapPath turns it into the physical path passed to MMFile.Save.
            string filePath = Server.MapPath(relativePath);
            //存储文件
            file.Subject = title;
            // Subject is assigned before Save so that the title is written into the file.
            MMFile.Save(filePath, file);

            mms model = new mms();
            model.MmsName = title;
            model.MMFilePath = filePath;
            model.MMFileRelativePath = relativePath;
            // mmssize must parse as an int. MmsFrame stores the loop count, e.g. 3 for framenum=3,
            // not the four frames actually written.
            model.MMSSize = int.Parse(mmssize);
            model.MmsFrame = frame;
            model.UserID = u.userid;
            model.ismms = 2;
            // A result greater than 0 counts as success. Both branches add a log row and reply
            // with an alert script that redirects to mnsresource.aspx.
            if (new MMSBLL().Add(model) > 0)
            {
                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = "新增手机报草稿成功";
                log.userid = u.userid;
                new LogBLL().Add(log);
                Response.Write("<script language='javascript'>alert('新增手机报草稿成功');location.href='mnsresource.aspx';</script>");
                Response.End();

            }
            else
            {
                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = "新增手机报草稿失败";
                log.userid = u.userid;
                new LogBLL().Add(log);
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "新增手机报草稿失败。");
                sb.AppendFormat("location.href='{0}'", "mnsresource.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            // Rethrown so that the Response.End calls in both branches above are not reported as
            // errors.
            throw;
        }
        catch (Exception er)
        {
            // Any other failure, such as a bad number, a missing field, an unsupported extension
            // or a file that cannot be opened, is logged. The exception message is shown to the
            // user in the alert.
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "新增短信草稿失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + er.Message);
            sb.AppendFormat("location.href='{0}'", "mnsresource.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    /// <summary>
    /// 获取图片类型
    /// </summary>
    /// <param name="imgtype"></param>
    /// <returns></returns>
    private Mime getImgType(string imgtype)
    {
        // Exact, case-sensitive matches. Callers pass extensions that are already lower-cased.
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
    /// 获取音频类型
    /// </summary>
    /// <param name="imgtype">音频类型</param>
    /// <returns></returns>
    private Mime getAudioType(string imgtype)
    {
        // Only mp3, midi and wav are matched explicitly. Every other value takes the final branch.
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
            return Mime.AUDIO_Mp3;
        }
    }

    /// <summary>
    /// 获取文字类型
    /// </summary>
    /// <param name="imgtype"></param>
    /// <returns></returns>
    private Mime getTextType(string imgtype)
    {
        // In this page it is only called with "plain", so TEXT_Plain is always the result.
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


}
