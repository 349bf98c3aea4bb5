/*
 * Lets a logged-in user reopen one of their stored MMS drafts for editing and save an edited draft
 * as a new MMS file and database record. Page_Load checks the session and the mmsid query value,
 * then dispatches on act. "initmns" runs loadMmsfile, which turns each frame into JavaScript
 * statements that fill the page's form fields and keeps that script in loadmmsinfos. "draft" runs
 * doDraft and save, which rebuild an MMFile from the posted fields and write the file, a record
 * and a log entry. The loader and saver share a slot numbering in which the last frame always uses
 * slot 16.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using SeldeVan.MMs.MMLib;
using BLL;
using Model;
using System.IO;
using System.Text;

public partial class mnsresourceedit : Base
{
    /// <summary>
    /// Value of the act request parameter; stays empty when act is absent, and then Page_Load does
    /// no work beyond its checks.
    /// </summary>
    public string action = "";
    public string mmsid = "";
    /// <summary>
    /// Script text built by loadMmsfile; it stays empty unless act is "initmns" and loading
    /// succeeds.
    /// </summary>
    public string loadmmsinfos = "";
    public user u;
    /// <summary>
    /// 彩信标题
    /// </summary>
    public string title = "";
    /// <summary>
    /// Draft size in kilobytes as computed by loadMmsfile from hidmnsize, e.g. 1500 bytes gives
    /// 1500/1024+1 = 2 and 2048 gives 3; left at 0 when the stored size is 0.
    /// </summary>
    public int showmnsize;
    /// <summary>
    /// Draft size in bytes, copied from the record's MMSSize by loadMmsfile.
    /// </summary>
    public int hidmnsize;
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session sends the request to session.aspx; Server.Transfer ends the current
        // response, so later lines never run with a null user.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            base.Response.End();
        }

        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // Both act and mmsid come from Request, so either the query string or a posted form field
        // can supply them.
        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }
        if (!string.IsNullOrEmpty(Request["mmsid"]))
        {
            mmsid = Request["mmsid"];
        }
        else
        {
            // Without an mmsid the user is alerted that draft data was lost and sent back to
            // mmsdraft.aspx; Response.End stops the page here, even for the draft action, which
            // does not use mmsid.
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于数据丢失导致彩信草稿失败，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
            Response.End();
        }
        // "save" returns at once with nothing written; any other unknown act value also falls
        // through with no work.
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            return;
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            doDraft();
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("initmns"))
        {
            loadmmsinfos = loadMmsfile() ;
        }

    }

    /// <summary>
    /// 加载彩信文件
    /// </summary>
    public string loadMmsfile()
    {
        // Collects one long JavaScript string; it is returned empty if the file has no frames.
        StringBuilder sbcode = new StringBuilder();
        try
        {
            // A non-numeric mmsid makes int.Parse throw, and the catch below turns that into an
            // alert and a redirect.
            Model.mms model = new BLL.MMSBLL().GetModel(int.Parse(mmsid));
            // Only the owner of the record may load it; a missing record or another user's id
            // raises an exception that is handled by the same catch as other load failures.
            if (model == null || model.UserID != u.userid)
            {
                throw new UnauthorizedAccessException("mmsid " + mmsid);
            }
            string filepath = Server.MapPath(model.MMFileRelativePath);
            long totalsize = 0;//总大小
            if (File.Exists(filepath))
            {
                MMFile mmsfile = MMFile.Open(filepath);//彩信文件
                int j = 1;
                int allframe = mmsfile.FrameCount;//彩信总帧数
                // Index of the last frame. With 3 frames pagenum is 2, so frame 0 goes to slot 1,
                // frame 1 to slot 2, and frame 2 to slot 16.
                int pagenum = allframe - 1;//页码
                if (allframe > 0)
                {
                    title = mmsfile.Subject;
                    hidmnsize = model.MMSSize;
                    if (hidmnsize != 0)
                    {

                        showmnsize = hidmnsize / 1024 + 1;
                    }

                    // JavaScriptStringEncode escapes quotes and line breaks so the subject can sit
                    // inside the single-quoted JS literal.
                    sbcode.Append("document.getElementById('mnstitle').value='" + HttpUtility.JavaScriptStringEncode(title) + "';");
                    for (int i = 0; i < allframe; i++)
                    {
                        MMFrame mmsframe = mmsfile.GetFrame(i);//彩信帧
                        long framesize = 0;//彩信帧总大小
                        // Each media part is written out as a temporary file, and the returned
                        // relative path is used as both the preview src and the form value; an
                        // empty string means the part is absent.
                        string img = converToImage(mmsframe);
                        string aud = converToAudio(mmsframe);
                        // Text is decoded with Encoding.Default, the same encoding save uses to
                        // write it, so a draft saved and reloaded on the same server keeps its
                        // characters.
                        string txt = System.Text.Encoding.Default.GetString(mmsframe.Text.Data);
                        // addmms() is emitted once for each middle frame, before that frame's
                        // fields are written; the first frame and the last frame (slot 16) get no
                        // such call. A one-frame file produces none and fills only slot 16.
                        if (i > 0 && i < pagenum)
                        {
                            sbcode.Append("addmms();");
                        }
                        //最后一帧的处理
                        if (i == pagenum)
                        {
                            // The last frame always goes to slot 16, matching save, which always
                            // appends the img16/aud16/txt16 fields as the final frame.
                            j = 16;

                        }



                        if (!string.IsNullOrEmpty(img))
                        {
                            // Frame size adds up raw byte counts of the image and audio data.
                            framesize += mmsframe.Image.Data.Length;

                            sbcode.Append("mmsinfo['img" + j + "']='" + mmsframe.Image.Data.Length + "';");
                            sbcode.Append("document.getElementById('yl" + j + "').src='" + img + "';");
                            sbcode.Append("document.getElementById('img" + j + "').value='" + img + "';");
                        }
                        else
                        {
                            sbcode.Append("mmsinfo['img" + j + "']=0;");
                            sbcode.Append("document.getElementById('yl" + j + "').src='images/toum.gif';");
                            sbcode.Append("document.getElementById('img" + j + "').value='';");

                        }
                        if (!string.IsNullOrEmpty(aud))
                        {
                            framesize += mmsframe.Audio.Data.Length;

                            sbcode.Append("mmsinfo['aud" + j + "']=" + mmsframe.Audio.Data.Length + ";");
                            sbcode.Append("document.getElementById('audyl" + j + "').src='" + img + "';");
                            sbcode.Append("document.getElementById('aud" + j + "').value='" + aud + "';");

                        }
                        else
                        {
                            sbcode.Append("mmsinfo['aud" + j + "']=0;");
                            sbcode.Append("document.getElementById('audyl" + j + "').src='';");
                            sbcode.Append("document.getElementById('aud" + j + "').value='';");

                        }
                        if (!string.IsNullOrEmpty(txt))
                        {
                            // Text adds its character count after decoding, not an encoded byte
                            // count.
                            framesize += txt.Length;
                            sbcode.Append("mmsinfo['text" + j + "']=" + txt.Length + ";");
                            sbcode.Append("document.getElementById('txtyl" + j + "').value='" + HttpUtility.JavaScriptStringEncode(txt) + "';");
                            sbcode.Append("document.getElementById('txt" + j + "').value='" + HttpUtility.JavaScriptStringEncode(txt) + "';");
                        }
                        else
                        {
                            sbcode.Append("mmsinfo['text" + j + "']=0;");
                            sbcode.Append("document.getElementById('txtyl" + j + "').value='';");
                            sbcode.Append("document.getElementById('txt" + j + "').value='';");

                        }

                        // mmsinfo keeps the exact byte total, while the visible fream field shows
                        // kilobytes using the same /1024+1 formula as showmnsize; a frame with no
                        // content shows 0.
                        sbcode.Append("mmsinfo['fs" + j + "']=" + framesize + ";");
                        if (framesize > 0)
                        {

                            sbcode.Append("document.getElementById('fream" + j + "').value=" + (framesize / 1024 + 1) + ";");
                        }
                        else
                        {
                            sbcode.Append("document.getElementById('fream" + j + "').value=0;");

                        }

                        sbcode.Append("document.getElementById('hfream" + j + "').value=" + framesize + ";");
                        sbcode.Append("document.getElementById('time" + j + "').value=" + mmsframe.Duration + ";");
                        // The running total over all frames feeds the mmssize fields below, with
                        // the same kilobyte formula and a 0 when empty.
                        totalsize += framesize;
                        j++;
                    }
                    if (totalsize > 0)
                    {
                        sbcode.Append("document.getElementById('mmssize').value=" + (totalsize / 1024 + 1) + ";");
                    }
                    else
                    {
                        sbcode.Append("document.getElementById('mmssize').value=0;");

                    }
                    sbcode.Append("document.getElementById('hmmssize').value=" + totalsize + ";");
                    sbcode.Append("mmsinfo['size']=" + totalsize + "");

                }
            }
            else
            {
                // A record whose file no longer exists on disk gets an alert and a redirect to
                // mnsresource.aspx, and no script is produced.
                Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载失败或可能已经丢失，请联稍后再试或者系管理员');location.href='mnsresource.aspx';</script>");
                Response.End();
            }
        }
        catch (Exception ex)
        {
            // Any load failure is logged three ways (message, source, full trace) before the user
            // is alerted and redirected.
            LogsHelper.Error("mnsresourceedit {0} # ", ex.Message);
            LogsHelper.Error("mnsresourceedit {0} # ", ex.Source);
            LogsHelper.Error("mnsresourceedit {0} # ", ex.ToString());
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载异常，请联稍后再试或者系管理员');location.href='mnsresource.aspx';</script>");
            Response.End();
        }


        return sbcode.ToString();
    }

    /// <summary>
    /// Writes the frame's image bytes to a new file under mmsfile/temp and returns its relative
    /// path, or "" when the data is empty or writing fails.
    /// </summary>
    private string converToImage(MMFrame mmFrame)
    {
        try
        {

            // Image types other than GIF, PNG and JPEG are still written, with a bmp extension.
            string fileExtnamess = "bmp";
            Mime type = mmFrame.Image.Type;
            byte[] bits = mmFrame.Image.Data;
            int size = bits.Length;
            if (size == 0) return "";
            switch (type)
            {

                case Mime.IMAGE_Gif:
                    fileExtnamess = "gif";
                    break;
                case Mime.IMAGE_Png:
                    fileExtnamess = "png";
                    break;
                case Mime.IMAGE_Jpg:
                    fileExtnamess = "jpg";
                    break;
                default:
                    fileExtnamess = "bmp";
                    break;
            }


            // The timestamp plus a GUID in "N" form gives each temporary file its own name within
            // the temp folder.
            string mmsfilepath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + Guid.NewGuid().ToString("N") + "." + fileExtnamess;
            string filepath = Server.MapPath(mmsfilepath);
            // A file already at that path is removed first, so File.Create always starts from an
            // empty file.
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
            using (Stream sw = File.Create(filepath))
            {
                sw.Write(bits, 0, size);
            }
            return mmsfilepath;
        }
        catch (Exception ex)
        {

            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Message);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Source);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.ToString());
            return "";
        }
    }



    /// <summary>
    /// Same approach as converToImage, but for the frame's audio part.
    /// </summary>
    private string converToAudio(MMFrame mmFrame)
    {
        try
        {

            string fileExtnamess = "mp3";
            Mime type = mmFrame.Audio.Type;
            byte[] bits = mmFrame.Audio.Data;
            int size = bits.Length;
            if (size == 0) return "";
            switch (type)
            {
                case Mime.AUDIO_Mp3:

                    fileExtnamess = "mp3";
                    break;
                case Mime.AUDIO_Midi:
                    fileExtnamess = "midi";
                    break;
                case Mime.AUDIO_Wav:
                    fileExtnamess = "wav";
                    break;
                // An audio type other than MP3, MIDI or WAV gives "", so loadMmsfile treats the
                // frame as having no audio.
                default: return "";
            }


            string mmsfilepath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + Guid.NewGuid().ToString("N") + "." + fileExtnamess;
            string filepath = Server.MapPath(mmsfilepath);
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
            using (Stream sw = File.Create(filepath))
            {
                sw.Write(bits, 0, size);
            }
            return mmsfilepath;
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Message);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Source);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.ToString());
            return "";
        }
    }


    /// <summary>
    /// Decodes the frame's text with Encoding.Default after logging which text subtype it found;
    /// rich text returns the literal string "richtext" in place of its content, and empty data or
    /// errors return "".
    /// </summary>
    private string convertToText(MMFrame mmFrame)
    {
        try
        {
            byte[] bits = mmFrame.Text.Data;
            Mime type = mmFrame.Text.Type;

            string subType = "html";
            int size = bits.Length;
            if (size == 0) return "";

            switch (type)
            {
                case Mime.TEXT_Html:
                    subType = "html";
                    break;
                case Mime.TEXT_Xml:
                    subType = "xml";
                    break;
                case Mime.TEXT_Plain:
                    subType = "plain";
                    break;
                case Mime.TEXT_RichText:
                    subType = "richtext";
                    return "richtext";

                default:
                    subType = "html";
                    break;
            }

            Common.LogsHelper.Info("mnsresourceedit texttype = {0} # ", subType);

            return Encoding.Default.GetString(bits);
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Message);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Source);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.ToString());
            return "";
        }
    }
    /// <summary>
    /// Handles the "draft" action by reading the frame count, title and client-reported size from
    /// the request and passing them to save.
    /// </summary>
    protected void doDraft()
    {
        try
        {
            string framenum = Request["framenum"];
            string title = Request["title"];
            string mmssize = Request["mmssize"];
            // A missing title is stored as an empty subject rather than null.
            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            save(title, framenum, u, mmssize);
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (System.Exception ex)
        {
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Message);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.Source);
            Common.LogsHelper.Error("mnsresourceedit {0} # ", ex.ToString());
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
    /// Builds an MMFile from numbered form fields: slots 1 to mblock in order, then slot 16 as the
    /// last frame. For framenum=2 the file gets frames from fields 1, 2 and 16, three in total,
    /// while MmsFrame records 2.
    /// </summary>
    private void save(string title, string mblock, user u, string mmssize)
    {
        try
        {
            // A missing or non-numeric frame count makes int.Parse throw, which ends in the
            // generic catch below; a count of 0 saves only the slot-16 frame.
            int mbr = int.Parse(mblock);
            MMFile mmfile = new MMFile();
            for (int i = 1; i <= mbr; i++)
            {
                // Every slot must post all four fields; a missing one makes Trim throw on null and
                // sends the request to the catch path.
                string img = Request["img" + i].Trim();
                string aud = Request["aud" + i].Trim();
                string txt = Request["txt" + i].Trim();
                string time = Request["time" + i].Trim();
                MMFrame mmframe = new MMFrame();
                if (!string.IsNullOrEmpty(img))
                {
                    // MapMediaPath rejects any path that resolves outside the mmsfile folder
                    // before the file is opened.
                    string imgfile = MapMediaPath(img);
                    // The lowercase extension decides the stored MIME type, so a .jpeg file maps
                    // to IMAGE_Default rather than IMAGE_Jpg.
                    string imgExtname = Path.GetExtension(imgfile).TrimStart('.').ToLower();
                    FileStream fs = new FileStream(imgfile, FileMode.Open, FileAccess.Read);
                    Byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    fs.Close();
                    mmframe.Image = new MMFrameContent(getImgType(imgExtname), bytes);
                }

                if (!string.IsNullOrEmpty(aud))
                {
                    string audfile = MapMediaPath(aud);
                    string audExtname = Path.GetExtension(audfile).TrimStart('.').ToLower();
                    FileStream fs = new FileStream(audfile, FileMode.Open, FileAccess.Read);
                    Byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    fs.Close();
                    mmframe.Audio = new MMFrameContent(getAudioType(audExtname), bytes);
                }

                // Text is always stored as plain text encoded with Encoding.Default, even when the
                // field is empty.
                byte[] tbytes = Encoding.Default.GetBytes(txt);
                mmframe.Text = new MMFrameContent(getTextType("plain"), tbytes);
                // Duration must parse as an integer; a blank time field throws and is handled like
                // any other failure.
                mmframe.Duration = int.Parse(time);
                mmfile.AddFrame(mmframe);
            }

            // Slot 16 is read separately and always added last, so the saved file has one more
            // frame than framenum.
            string img16 = Request["img16"].Trim();
            string aud16 = Request["aud16"].Trim();
            string txt16 = Request["txt16"].Trim();
            string time16 = Request["time16"].Trim();
            MMFrame mmframe16 = new MMFrame();
            if (!string.IsNullOrEmpty(img16))
            {
                string imgfile = MapMediaPath(img16);
                string imgExtname = Path.GetExtension(imgfile).TrimStart('.').ToLower();
                FileStream fs = new FileStream(imgfile, FileMode.Open, FileAccess.Read);
                Byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                fs.Close();
                mmframe16.Image = new MMFrameContent(getImgType(imgExtname), bytes);
            }

            if (!string.IsNullOrEmpty(aud16))
            {
                string audfile = MapMediaPath(aud16);
                string audExtname = Path.GetExtension(audfile).TrimStart('.').ToLower();
                FileStream fs = new FileStream(audfile, FileMode.Open, FileAccess.Read);
                Byte[] bytes = new byte[fs.Length];
                fs.Read(bytes, 0, (int)fs.Length);
                fs.Close();
                mmframe16.Audio = new MMFrameContent(getAudioType(audExtname), bytes);
            }

            byte[] tbytes16 = Encoding.Default.GetBytes(txt16);
            mmframe16.Text = new MMFrameContent(getTextType("plain"), tbytes16);
            mmframe16.Duration = int.Parse(time16);
            mmfile.AddFrame(mmframe16);


            //彩信文件
            string mmsfilepath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";

            // The new file name uses only the current time; a new record is added on each save
            // rather than the loaded draft being updated.
            string filepath = Server.MapPath(mmsfilepath);
            // The subject is set before MMFile.Save so the title is stored in the file as well as
            // in the record.
            mmfile.Subject = title;
            MMFile.Save(filepath, mmfile);


            Model.mms mmsmedel = new Model.mms();
            mmsmedel.MmsName = title;
            mmsmedel.MMFilePath = filepath;
            mmsmedel.MMFileRelativePath = mmsfilepath;
            // The stored size is the client-posted mmssize value, not a figure computed from the
            // saved frames.
            mmsmedel.MMSSize = int.Parse(mmssize);
            mmsmedel.MmsFrame = mbr;
            mmsmedel.UserID = u.userid;
            mmsmedel.ismms = 2;
            // A positive result from Add counts as success; both outcomes write a log entry with
            // the client IP, then alert and redirect to mnsresource.aspx.
            if (new BLL.MMSBLL().Add(mmsmedel) > 0)
            {
                Model.Log loadmodel = new Model.Log();
                loadmodel.ip = Utils.GetIp();
                loadmodel.content = "新增手机报草稿成功";
                loadmodel.userid = u.userid;
                new BLL.LogBLL().Add(loadmodel);
                Response.Write("<script language='javascript'>alert('新增手机报草稿成功');location.href='mnsresource.aspx';</script>");
                Response.End();

            }
            else
            {
                Model.Log loadmodel = new Model.Log();
                loadmodel.ip = Utils.GetIp();
                loadmodel.content = "新增手机报草稿失败";
                loadmodel.userid = u.userid;
                new BLL.LogBLL().Add(loadmodel);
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
            throw;
        }
        catch (Exception ex)
        {

            // Any failure inside save is logged and its exception message is shown in the alert
            // before the redirect.
            Model.Log loadmodel = new Model.Log();
            loadmodel.ip = Utils.GetIp();
            loadmodel.content = "新增短信草稿失败";
            loadmodel.userid = u.userid;
            new BLL.LogBLL().Add(loadmodel);
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mnsresource.aspx");
            sb.Append("</script>");

            Response.Write(sb.ToString());
            Response.End();

        }






    }

    /// <summary>
    /// Resolves a request-supplied relative path and returns the full path only if it lies inside
    /// the site's mmsfile folder. The trailing separator added to baseDir keeps a sibling such as
    /// "mmsfile2" from passing the prefix test. For example, "mmsfile/temp/a.jpg" passes and
    /// "../web.config" throws ArgumentException.
    /// </summary>
    private string MapMediaPath(string relativePath)
    {
        string baseDir = Path.GetFullPath(Server.MapPath("mmsfile")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Server.MapPath(relativePath));
        if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException("无效的文件路径");
        }
        return fullPath;
    }

    /// <summary>
    /// Maps a lowercase file extension to its image MIME value, with IMAGE_Default for anything
    /// else.
    /// </summary>
    private Mime getImgType(string imgtype)
    {
        if (imgtype == "gif")
            return Mime.IMAGE_Gif;
        else if (imgtype == "png")
            return Mime.IMAGE_Png;
        else if (imgtype == "jpg")
            return Mime.IMAGE_Jpg;
        else
            return Mime.IMAGE_Default;


    }

    /// <summary>
    /// Maps a lowercase file extension to its audio MIME value, with AUDIO_Default for anything
    /// else.
    /// </summary>
    private Mime getAudioType(string imgtype)
    {
        if (imgtype == "mp3")
            return Mime.AUDIO_Mp3;
        else if (imgtype == "midi")
            return Mime.AUDIO_Midi;
        else if (imgtype == "wav")
            return Mime.AUDIO_Wav;
        else
            return Mime.AUDIO_Default;


    }

    /// <summary>
    /// Maps a text subtype name to its MIME value, with TEXT_Html as the fallback; save always
    /// passes "plain".
    /// </summary>
    private Mime getTextType(string imgtype)
    {
        if (imgtype == "xml")
            return Mime.TEXT_Xml;
        else if (imgtype == "plain")
            return Mime.TEXT_Plain;
        else if (imgtype == "richtext")
            return Mime.TEXT_RichText;
        else
            return Mime.TEXT_Html;


    }



}
