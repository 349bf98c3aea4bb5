/*
 * Loads one of the session user's saved MMS drafts and writes JavaScript that fills the edit form
 * with its subject and frames. On a postback it rebuilds an MMS file from the submitted frame
 * fields and updates the same draft record. Page_Load first requires a session user, then reads
 * act and mmsid, and runs loadMmsfile before it dispatches on act. The "draft" action goes through
 * doDraft and save, then redirects to the draft list. The "gosendmms" action goes through doGosend
 * and gosaveandsendmms, then redirects to the send page with the draft id. The fields u and mmsid
 * are set in Page_Load and read by every later step, so Page_Load must run before them; further
 * helpers write phone lists to files and record parent tasks, per-carrier send tasks and alarm
 * tasks.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

using Common;

public partial class mmsdraftedit : Common.Base
{
    public int isbad = 0;

    /// <summary>
    /// Cast from Session["userinfo"] in Page_Load. loadMmsfile compares the draft's owner with its
    /// userid, and the save paths stamp that userid on the record and the log rows.
    /// </summary>
    public Model.user u;

    public SeldeVan.MMs.MMLib.MMFile loadmmFile;

    public string initsize;

    /// <summary>
    /// Copied from the configuration model's MmsSizes on every request, before any action runs.
    /// </summary>
    public int MmsSizes { get; set; }

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    /// <summary>
    /// Raw request text. loadMmsfile, save and gosaveandsendmms all convert it with int.Parse, so a
    /// non-numeric value throws there and ends in one of their error alerts.
    /// </summary>
    public string mmsid = "";
    public string title = "";
    public string mblock = "1";
    public string mmssize = "0";
    /// <summary>
    /// Holds the script built by loadMmsfile. It stays empty when the draft file has no frames.
    /// </summary>
    public string loadmmsinfos = "";
    public string frametotle = "0";
    /// <summary>
    /// Starts at "1". doDraft overwrites it with the request's mblockalls value, which becomes null
    /// when that field is absent.
    /// </summary>
    public string _mblockalls = "1";
    public string mblockalls
    {
        get { return _mblockalls; }
        set { _mblockalls = value; }
    }

    /// <summary>
    /// The order of steps matters: session check, request filtering, config, then loading the
    /// draft, then the action. Because loading always runs first, a draft that fails the owner or
    /// file check ends the response before save or send can run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session entry sends the request to session.aspx. Server.Transfer ends this
        // page's execution, so the cast of the session entry below is never reached with null.
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        // Runs before any Request value is read in this method.
        Common.DataSecurity.ProcessRequest();

        u = (Model.user)Session["userinfo"];

        Model.config config = new BLL.InterfaceBLL().GetConfigModel();
        MmsSizes = config.MmsSizes;

        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }

        // Without mmsid there is nothing to edit, so the else branch alerts and returns to
        // mmsdraft.aspx. Response.End also stops the action dispatch below.
        if (!string.IsNullOrEmpty(Request["mmsid"]))
        {
            mmsid = Request["mmsid"];
            loadmmsinfos = loadMmsfile();
        }
        else
        {
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于数据丢失导致载入彩信草稿失败，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
            Response.End();
        }

        // Action names are compared exactly and case-sensitively. Any other value, or none, just
        // renders the form with the loaded script.
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            doUpload();
            return;
        }

        if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            doDraft();
            return;
        }

        if (!string.IsNullOrEmpty(action) && action.Equals("gosendmms"))
        {
            doGosend();
            return;
        }
    }

    /// <summary>
    /// Reads the frame count, subject and size sent by the form. A null title is replaced by ""
    /// before it is stored as the file subject and draft name.
    /// </summary>
    protected void doGosend()
    {
        try
        {
            string mblock = Request["mblock"];
            string title = Request["title"];
            string mmssize = Request["mmssize"];

            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }

            gosaveandsendmms(title, mblock, u, mmssize);

        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            StringBuilder sbrHtml = new StringBuilder();
            sbrHtml.Append("<script language='javascript' defer>");
            sbrHtml.AppendFormat("alert('{0}');", "程序异常，处理失败。" + ex.Message);
            sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            sbrHtml.Append("</script>");
            Response.Write(sbrHtml.ToString());

            Response.End();
        }
    }

    /// <summary>
    /// Builds a new MMS file from form fields img1..imgN, aud1..audN, txt1..txtN and time1..timeN,
    /// where N is mblock. It then points the existing draft record at that file and redirects to
    /// mmssend.aspx with the draft id. Unlike save, every frame from 1 to N is added, including
    /// blank ones.
    /// </summary>
    private void gosaveandsendmms(string title, string mblock, Model.user u, string mmssize)
    {
        try
        {
            int blocknum = int.Parse(mblock);
            SeldeVan.MMs.MMLib.MMFile testmmFile = new SeldeVan.MMs.MMLib.MMFile();
            for (int i = 1; i <= blocknum; i++)
            {
                // A missing field makes Trim throw a NullReferenceException. The outer catch turns
                // that into an alert and a redirect to the draft list.
                string imgpath = Request["img" + i].Trim();
                string audpath = Request["aud" + i].Trim();
                string textpath = Request["txt" + i].Trim();
                string frametime = Request["time" + i].Trim();
                SeldeVan.MMs.MMLib.MMFrame mmframe = new SeldeVan.MMs.MMLib.MMFrame();
                if (!string.IsNullOrEmpty(imgpath))
                {
                    string mapPath = MapMediaPath(imgpath);
                    // The extension check uses the lowercased extension of the mapped path. For
                    // example, "pic.JPG" passes as "jpg".
                    string imgtype = System.IO.Path.GetExtension(mapPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0)
                    {
                        throw new Exception("图片文件类型不支持");
                    }
                    System.IO.FileStream fs = new System.IO.FileStream(mapPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgs = new byte[fs.Length];
                    fs.Read(imgs, 0, (int)fs.Length);
                    fs.Close();
                    // getImgType only distinguishes gif, png and jpg. The accepted "jpeg", "bmp"
                    // and "3gp" are stored with IMAGE_Default.
                    mmframe.Image = new SeldeVan.MMs.MMLib.MMFrameContent(getImgType(imgtype), imgs);
                }
                if (!string.IsNullOrEmpty(audpath))
                {
                    string mapPath = MapMediaPath(audpath);
                    string audaltetype = System.IO.Path.GetExtension(mapPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audaltetype) < 0)
                    {
                        throw new Exception("音频文件类型不支持");
                    }
                    System.IO.FileStream fs = new System.IO.FileStream(mapPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgs = new byte[fs.Length];
                    fs.Read(imgs, 0, (int)fs.Length);
                    fs.Close();
                    // "mid" and "amr" pass the whitelist, but getAudioType maps them to
                    // AUDIO_Default.
                    mmframe.Audio = new SeldeVan.MMs.MMLib.MMFrameContent(getAudioType(audaltetype), imgs);
                }
                // The text is always stored as TEXT_Plain, encoded with the platform default
                // encoding. loadMmsfile decodes it with the same encoding, so the text round-trips
                // on the same server.
                byte[] btcont = System.Text.Encoding.Default.GetBytes(textpath);
                mmframe.Text = new SeldeVan.MMs.MMLib.MMFrameContent(getTextType("plain"), btcont);
                // An empty or non-numeric time field throws here and aborts the whole save.
                mmframe.Duration = int.Parse(frametime);
                testmmFile.AddFrame(mmframe);
            }
            // The file name comes from the current time down to ten-thousandths of a second. Each
            // save therefore writes a new file instead of overwriting the old one.
            string relativePath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string mapPath2 = Server.MapPath(relativePath);
            testmmFile.Subject = title;
            SeldeVan.MMs.MMLib.MMFile.Save(mapPath2, testmmFile);

            Model.mms mms = new Model.mms();
            // MmsID selects the row to update. The path, size, frame count and owner are replaced
            // with the new values.
            mms.MmsID = int.Parse(mmsid);
            mms.MmsName = title;
            mms.MMFilePath = mapPath2;
            mms.MMFileRelativePath = relativePath;
            mms.MMSSize = int.Parse(mmssize);
            mms.MmsFrame = blocknum;
            mms.UserID = u.userid;
            var updated = new BLL.MMSBLL().Update(mms);
            if (updated > 0)
            {
                Model.Log logs = new Model.Log();
                logs.ip = Common.Utils.GetIp();
                logs.content = "编辑彩信草稿成功";
                logs.userid = u.userid;
                new BLL.LogBLL().Add(logs);

                // The freshly saved relative path is used to find the draft again. The first match
                // supplies the id passed to mmssend.aspx as importmms.
                string where = " MMFileRelativePath='" + relativePath + "'";
                List<Model.mms> lm = new BLL.MMSBLL().GetModelList(where);
                if (lm != null && lm.Count > 0)
                {
                    Model.mms nm = lm[0];
                    Response.Write("<script language='javascript'>location.href='mmssend.aspx?act=importmms&mmsid=" + nm.MmsID + "';</script>");
                }
                else
                {
                    Response.Write("<script language='javascript'>alert('程序异常，请重试或联系客服。');location.href='mmsdraft.aspx';</script>");
                }

                // Ends the response after either script, so neither script is followed by page
                // markup.
                Response.End();
            }
            else
            {
                Model.Log logs = new Model.Log();
                logs.ip = Common.Utils.GetIp();
                logs.content = "编辑彩信草稿失败";
                logs.userid = u.userid;
                new BLL.LogBLL().Add(logs);

                StringBuilder sbrHtml = new StringBuilder();
                sbrHtml.Append("<script language='javascript'>");
                sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
                sbrHtml.Append("</script>");
                Response.Write(sbrHtml.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception exc)
        {
            StringBuilder sbrHtml = new StringBuilder();
            sbrHtml.Append("<script language='javascript'>");
            sbrHtml.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + exc.Message);
            sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            sbrHtml.Append("</script>");
            Response.Write(sbrHtml.ToString());
            Response.End();
        }
    }


    /// <summary>
    /// Returns the script text that the page emits to restore the draft in the form. The ownership
    /// check, file load and script building all share one catch, which logs, alerts and ends the
    /// response instead of returning.
    /// </summary>
    public string loadMmsfile()
    {
        StringBuilder sinfos = new StringBuilder();
        try
        {
            BLL.MMSBLL mmsbll = new BLL.MMSBLL();
            // A draft owned by another user is treated like a missing one and raises the same
            // exception as a missing draft. A null model fails on the property access and reaches
            // the same catch.
            Model.mms m = mmsbll.GetModel(int.Parse(mmsid));
            if (m.UserID != u.userid)
            {
                throw new Exception("彩信草稿不存在");
            }
            string mmsfilepath = Server.MapPath(m.MMFileRelativePath);
            long totalsize = 0;
            if (System.IO.File.Exists(mmsfilepath))
            {
                SeldeVan.MMs.MMLib.MMFile mmFile = SeldeVan.MMs.MMLib.MMFile.Open(mmsfilepath);
                // k is the 1-based index used in the form's element ids and in the mmsinfo keys. i
                // is the 0-based frame index in the file.
                int k = 1;
                int allFrame = mmFile.FrameCount;
                // A file with zero frames returns an empty script, and the form keeps its
                // defaults.
                if (allFrame > 0)
                {
                    // The subject goes through JavaScriptStringEncode so quotes in it cannot end
                    // the emitted string literal.
                    sinfos.Append("document.getElementById('mmstitle').value='").Append(System.Web.HttpUtility.JavaScriptStringEncode(mmFile.Subject)).Append("';");
                    for (int i = 0; i < allFrame; i++)
                    {
                        SeldeVan.MMs.MMLib.MMFrame frame = mmFile.GetFrame(i);
                        long framesize = 0;

                        // Media is written out to temp files so the form can preview it by
                        // relative path. An empty return means the frame has no usable image or
                        // audio.
                        string imgpath = converToImage(frame.Image.Data, frame.Image.Type, i);
                        string audpath = converToAudio(frame);
                        string textpath = System.Text.Encoding.Default.GetString(frame.Text.Data);

                        // Frame 1 fills the block already on the page. Each later frame is
                        // preceded by a call to addmms(), emitted before that frame's fields are
                        // set.
                        if (i > 0)
                        {
                            sinfos.Append("addmms();").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(imgpath))
                        {
                            // framesize adds raw byte counts of image and audio. It feeds the
                            // per-frame and total size fields.
                            framesize += frame.Image.Data.Length;
                            sinfos.Append("mmsinfo['img").Append(k).Append("']='").Append(frame.Image.Data.Length).Append("';").Append("\r\n");
                            sinfos.Append("document.getElementById('yl").Append(k).Append("').src='").Append(imgpath).Append("';").Append("\r\n");
                            sinfos.Append("document.getElementById('img").Append(k).Append("').value='").Append(imgpath).Append("';").Append("\r\n");
                        }
                        else
                        {
                            // The empty case writes explicit zero and blank values, so a block
                            // reused for a frame without an image does not keep earlier content.
                            sinfos.Append("mmsinfo['img").Append(k).Append("']=0;").Append("\r\n");
                            sinfos.Append("document.getElementById('yl").Append(k).Append("').src='images/toum.gif';").Append("\r\n");
                            sinfos.Append("document.getElementById('img").Append(k).Append("').value='';").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(audpath))
                        {
                            framesize += frame.Audio.Data.Length;
                            sinfos.Append("mmsinfo['aud").Append(k).Append("']=").Append(frame.Audio.Data.Length).Append(";").Append("\r\n");
                            sinfos.Append("document.getElementById('audyl").Append(k).Append("').src='").Append(audpath).Append("';").Append("\r\n");
                            sinfos.Append("document.getElementById('aud").Append(k).Append("').value='").Append(audpath).Append("';").Append("\r\n");
                        }
                        else
                        {
                            sinfos.Append("mmsinfo['aud").Append(k).Append("']=0;").Append("\r\n");
                            sinfos.Append("document.getElementById('audyl").Append(k).Append("').src='';").Append("\r\n");
                            sinfos.Append("document.getElementById('aud").Append(k).Append("').value='';").Append("\r\n");
                        }
                        if (!string.IsNullOrEmpty(textpath))
                        {
                            // The text adds its character count, not its byte count. For example,
                            // "ab" adds 2.
                            framesize += textpath.Length;
                            // The text is URL-encoded with gb2312 so it survives inside a quoted
                            // script literal; the client passes it to UrlDecode. mmsinfo['textk']
                            // receives the encoded length. One Chinese character counts as 1 in
                            // framesize but becomes "%XX%XX", which is 6 characters.
                            textpath = System.Web.HttpUtility.UrlEncode(textpath, Encoding.GetEncoding("gb2312"));
                            sinfos.Append("mmsinfo['text").Append(k).Append("']=").Append(textpath.Length).Append(";").Append("\r\n");
                            sinfos.Append("document.getElementById('txtyl").Append(k).Append("').value=UrlDecode('").Append(textpath).Append("');").Append("\r\n");
                            sinfos.Append("document.getElementById('txt").Append(k).Append("').value=UrlDecode('").Append(textpath).Append("');").Append("\r\n");
                        }
                        else
                        {
                            sinfos.Append("mmsinfo['text").Append(k).Append("']=0;").Append("\r\n");
                            sinfos.Append("document.getElementById('txtyl").Append(k).Append("').value='';").Append("\r\n");
                            sinfos.Append("document.getElementById('txt").Append(k).Append("').value='';").Append("\r\n");
                        }
                        sinfos.Append("mmsinfo['fs").Append(k).Append("']=").Append(framesize).Append(";").Append("\r\n");
                        if (framesize > 0)
                        {
                            // Shows the frame size in KB rounded up by integer division plus one.
                            // 1500 bytes gives 1500/1024+1 = 2, and 2048 bytes gives 3, while an
                            // empty frame shows 0.
                            sinfos.Append("document.getElementById('fream").Append(k).Append("').value=").Append(framesize / 1024 + 1).Append(";").Append("\r\n");
                        }
                        else
                        {
                            sinfos.Append("document.getElementById('fream").Append(k).Append("').value=0;").Append("\r\n");
                        }
                        // The hidden field keeps the exact byte total next to the rounded KB
                        // value.
                        sinfos.Append("document.getElementById('hfream").Append(k).Append("').value=").Append(framesize).Append(";").Append("\r\n");
                        sinfos.Append("document.getElementById('time").Append(k).Append("').value=").Append(frame.Duration).Append(";").Append("\r\n");
                        totalsize += framesize;
                        k++;
                    }
                    if (totalsize > 0)
                    {
                        // The same rounding as per frame applies to the whole message. A total of
                        // 5000 bytes gives 5000/1024+1 = 5.
                        sinfos.Append("document.getElementById('mmssize').value=").Append((totalsize / 1024) + 1).Append(";").Append("\r\n");
                    }
                    else
                    {
                        sinfos.Append("document.getElementById('mmssize').value=0;").Append("\r\n");
                    }
                    sinfos.Append("document.getElementById('hmmssize').value=").Append(totalsize).Append(";").Append("\r\n");
                    sinfos.Append("mmsinfo['size']=").Append(totalsize).Append(";").Append("\r\n");
                }
            }
            else
            {
                // A database row whose file is gone gets its own alert. The user is sent back to
                // the draft list.
                Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载失败或可能已经丢失，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载异常，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
            Response.End();
        }
        return sinfos.ToString();
    }

    /// <summary>
    /// Writes image bytes to a uniquely named file under mmsfile/temp and returns its relative
    /// path. It returns "" for empty data or on any I/O error, which is logged, and loadMmsfile
    /// treats "" as no image.
    /// </summary>
    private string converToImage(byte[] imgs, SeldeVan.MMs.MMLib.Mime me, int i)
    {
        try
        {
            string type = "bmp";
            int imgslength = imgs.Length;
            if (imgslength == 0)
            {
                return "";
            }

            // Only Gif, Png and Jpg keep their own extension. Every other image MIME type is
            // written with a .bmp extension.
            if (me == SeldeVan.MMs.MMLib.Mime.IMAGE_Gif)
            {
                type = "gif";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.IMAGE_Png)
            {
                type = "png";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.IMAGE_Jpg)
            {
                type = "jpg";
            }
            else
            {
                type = "bmp";
            }

            // The name combines the time, the frame index i and a random suffix. Two frames saved
            // in the same tick still get different names through i.
            string relativePath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + i + "_" + CreateRandomCode(5) + "." + type;//此处加CreateRandomCode(5)是为了防止peview.aspx 无法只能加载同一个文件名
            string mapPath = Server.MapPath(relativePath);
            System.IO.File.Exists(mapPath);
            System.IO.Stream FileStream = System.IO.File.Create(mapPath);
            FileStream.Write(imgs, 0, imgslength);
            FileStream.Close();
            return relativePath;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
        }
        return "";
    }

    /// <summary>
    /// Writes the frame's audio to a temp file under mmsfile/temp and returns its relative path. It
    /// returns "" for empty data, for an unlisted type, or on error.
    /// </summary>
    private string converToAudio(SeldeVan.MMs.MMLib.MMFrame mmFrame)
    {
        try
        {
            string md = "mp3";
            SeldeVan.MMs.MMLib.Mime me = mmFrame.Audio.Type;
            byte[] imgs = mmFrame.Audio.Data;
            int imgslength = imgs.Length;
            if (imgslength == 0)
            {
                return "";
            }
            if (me == SeldeVan.MMs.MMLib.Mime.AUDIO_Mp3)
            {
                md = "mp3";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.AUDIO_Midi)
            {
                md = "midi";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.AUDIO_Wav)
            {
                md = "wav";
            }
            else
            {
                return "";
            }
            // A 32-digit GUID in "N" format makes the name unique. The existence check below only
            // matters if a name ever repeats.
            string relativePath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + Guid.NewGuid().ToString("N") + "." + md;
            string mapPath = Server.MapPath(relativePath);
            if (System.IO.File.Exists(mapPath))
            {
                System.IO.File.Delete(mapPath);
            }
            System.IO.Stream FileStream = System.IO.File.Create(mapPath);
            FileStream.Write(imgs, 0, imgslength);
            FileStream.Close();
            return relativePath;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
        }
        return "";
    }

    /// <summary>
    /// Decodes the frame text with the platform default encoding for every text type except rich
    /// text. For rich text it returns the literal "richtext" instead of content. The computed type
    /// string is only written to the info log.
    /// </summary>
    private string convertToText(SeldeVan.MMs.MMLib.MMFrame mmFrame)
    {
        try
        {
            byte[] txts = mmFrame.Text.Data;
            SeldeVan.MMs.MMLib.Mime me = mmFrame.Text.Type;
            string type = "html";
            int txtslength = txts.Length;
            if (txtslength == 0)
            {
                return "";
            }

            if (me == SeldeVan.MMs.MMLib.Mime.TEXT_Html)
            {
                type = "html";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.TEXT_Xml)
            {
                type = "xml";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.TEXT_Plain)
            {
                type = "plain";
            }
            else if (me == SeldeVan.MMs.MMLib.Mime.TEXT_RichText)
            {
                return "richtext";
            }
            else
            {
                type = "html";
            }
            LogsHelper.Info("mnsresourceedit texttype = {0} # ", type);
            return System.Text.Encoding.Default.GetString(txts);
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
        }
        return "";
    }

    //创建随机数函数
    private string CreateRandomCode(int length)
    {
        string Code = string.Empty;
        //生成随机
        Random rad = new Random();
        for (int i = 0; i < length; i++)
        {
            int num = rad.Next();
            char code;
            // A number divisible by 3 picks a letter, otherwise a digit. For example, num 30 gives
            // 'A'+30%26, which is 'E', and num 31 gives '0'+31%10, which is '1'. Because num%26 is
            // at most 25, the letter never goes past 'Z'.
            if (0 == num % 3)
            {
                code = (char)('A' + (char)(num % 26));
            }
            else
            {
                code = (char)('0' + (char)(num % 10));
            }
            Code += code.ToString();
        }
        return Code;
    }

    #region 保存上传彩信
    /// <summary>
    ///    进行上传文件
    /// </summary>
    protected void doUpload()
    {
        // Checks the posted phone numbers and start time, then hands the same request to
        // mmssend.aspx. No draft file is written on this path.
        try
        {
            string mobile = Request["mobile"];
            string framenum = Request["framenum"];
            DateTime startTime;
            if (string.IsNullOrEmpty(Request["startTime"]))
            {
                startTime = DateTime.Now;
            }
            else
            {
                // A start time that does not parse throws. The catch below turns it into an alert
                // that returns to mmssend.aspx.
                startTime = DateTime.Parse(Request["startTime"]);
            }
            string title = Request["title"];
            string mmssize = Request["mmssize"];

            if (string.IsNullOrEmpty(mobile))
            {
                StringBuilder sbrHtml = new StringBuilder();
                sbrHtml.Append("<script language='javascript' defer>");
                sbrHtml.AppendFormat("alert('{0}');", "短信号码不能为空。");
                sbrHtml.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sbrHtml.Append("</script>");
                Response.Write(sbrHtml.ToString());
                Response.End();
            }

            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }

            // Server.Transfer runs mmssend.aspx with the current Request, so the posted fields
            // stay available to it.
            Server.Transfer("mmssend.aspx");

        }
        catch (Exception ex)
        {
            StringBuilder sbrHtml = new StringBuilder();
            sbrHtml.Append("<script language='javascript' defer>");
            sbrHtml.AppendFormat("alert('{0}');", "程序异常，上传失败。" + ex.Message);
            sbrHtml.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sbrHtml.Append("</script>");
            Response.Write(sbrHtml.ToString());

            Response.End();
        }
    }

    /// <summary>
    /// Copies the posted block count into mblockalls before save runs. The page keeps that value
    /// even if save fails.
    /// </summary>
    protected void doDraft()
    {
        try
        {
            mblockalls = Request["mblockalls"];
            string title = Request["title"];
            string mmssize = Request["mmssize"];

            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }

            save(title, mblockalls, u, mmssize);

        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());

            StringBuilder sbrHtml = new StringBuilder();
            sbrHtml.Append("<script language='javascript' defer>");
            sbrHtml.AppendFormat("alert('{0}');", "程序异常，上传失败。");
            sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            sbrHtml.Append("</script>");
            Response.Write(sbrHtml.ToString());
            Response.End();
        }
    }


    /// <summary>
    /// Saves the edited draft as a new MMS file and updates the draft record, then alerts and
    /// returns to the draft list. It differs from gosaveandsendmms in tolerating missing fields and
    /// skipping blank frames.
    /// </summary>
    private void save(string title, string mblock, Model.user u, string mmssize)
    {
        try
        {
            int blocknum = int.Parse(mblock);
            SeldeVan.MMs.MMLib.MMFile testmmFile = new SeldeVan.MMs.MMLib.MMFile();
            for (int i = 1; i <= blocknum; i++)
            {
                string imgpath = "";
                string audpath = "";
                string textpath = "";
                string frametime = "";
                // Any missing field throws inside this inner try and only skips that frame,
                // instead of failing the whole save.
                try
                {
                    imgpath = Request["img" + i].Trim();
                    audpath = Request["aud" + i].Trim();
                    textpath = Request["txt" + i].Trim();
                    frametime = Request["time" + i].Trim();

                    // A frame with no image, audio or text is not added. Its time field is then
                    // never parsed.
                    if (imgpath == "" && audpath == "" && textpath == "")
                    {
                        continue;
                    }

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
                    LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
                    LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
                    continue;
                }

                SeldeVan.MMs.MMLib.MMFrame mmframe = new SeldeVan.MMs.MMLib.MMFrame();
                if (!string.IsNullOrEmpty(imgpath))
                {
                    string mapPath = MapMediaPath(imgpath);
                    string imgtype = System.IO.Path.GetExtension(mapPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0)
                    {
                        throw new Exception("图片文件类型不支持");
                    }
                    System.IO.FileStream fs = new System.IO.FileStream(mapPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgs = new byte[fs.Length];
                    fs.Read(imgs, 0, (int)fs.Length);
                    fs.Close();
                    mmframe.Image = new SeldeVan.MMs.MMLib.MMFrameContent(getImgType(imgtype), imgs);
                }
                if (!string.IsNullOrEmpty(audpath))
                {
                    string mapPath = MapMediaPath(audpath);
                    string audaltetype = System.IO.Path.GetExtension(mapPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, audaltetype) < 0)
                    {
                        throw new Exception("音频文件类型不支持");
                    }
                    System.IO.FileStream fs = new System.IO.FileStream(mapPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgs = new byte[fs.Length];
                    fs.Read(imgs, 0, (int)fs.Length);
                    fs.Close();
                    mmframe.Audio = new SeldeVan.MMs.MMLib.MMFrameContent(getAudioType(audaltetype), imgs);
                }
                byte[] btcont = System.Text.Encoding.Default.GetBytes(textpath);
                mmframe.Text = new SeldeVan.MMs.MMLib.MMFrameContent(getTextType("plain"), btcont);
                // A frame that has content but an empty or non-numeric time throws here. That
                // reaches the outer catch and aborts the save.
                mmframe.Duration = int.Parse(frametime);
                testmmFile.AddFrame(mmframe);
            }
            string relativePath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string mapPath2 = Server.MapPath(relativePath);
            testmmFile.Subject = title;
            SeldeVan.MMs.MMLib.MMFile.Save(mapPath2, testmmFile);

            Model.mms mms = new Model.mms();
            mms.MmsID = int.Parse(mmsid);
            mms.MmsName = title;
            mms.MMFilePath = mapPath2;
            mms.MMFileRelativePath = relativePath;
            mms.MMSSize = int.Parse(mmssize);
            // MmsFrame records the submitted block count, not the number of frames added. With 3
            // blocks where block 2 is blank, the file holds 2 frames and MmsFrame is 3.
            mms.MmsFrame = blocknum;
            mms.UserID = u.userid;
            var updated = new BLL.MMSBLL().Update(mms);
            if (updated > 0)
            {
                Model.Log logs = new Model.Log();
                logs.ip = Common.Utils.GetIp();
                logs.content = "编辑彩信草稿成功";
                logs.userid = u.userid;
                new BLL.LogBLL().Add(logs);

                Response.Write("<script language='javascript'>alert('编辑彩信草稿成功');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }
            else
            {
                Model.Log logs = new Model.Log();
                logs.ip = Common.Utils.GetIp();
                logs.content = "编辑彩信草稿失败";
                logs.userid = u.userid;
                new BLL.LogBLL().Add(logs);

                StringBuilder sbrHtml = new StringBuilder();
                sbrHtml.Append("<script language='javascript'>");
                sbrHtml.AppendFormat("alert('{0}');", "编辑彩信草稿失败。");
                sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
                sbrHtml.Append("</script>");
                Response.Write(sbrHtml.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception exc)
        {
            StringBuilder sbrHtml = new StringBuilder();
            sbrHtml.Append("<script language='javascript'>");
            sbrHtml.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + exc.Message);
            sbrHtml.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            sbrHtml.Append("</script>");
            Response.Write(sbrHtml.ToString());
            Response.End();
        }
    }


    /// <summary>
    /// Charges the user's MMS points, keeps the whitelist up to date for small sends, writes the
    /// phone list file and inserts a parent MMS task. It returns the new parent task id.
    /// </summary>
    private int addparentmmstask(string phones, string title, string MMFilePath, Model.user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize, DateTime startime)
    {
        //计算该账户的彩信条数如是邮箱账户则彩信账户中扣除要发送的手机总数
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-"
            + phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        // The voucher row records a negative amount equal to the recipient count. It also records
        // the remaining balance: with mmspoint 100, mmsisusedpoint 30 and 5 phones, voucher is -5
        // and remainpoint is 65. Single quotes in the company name are doubled so the SQL literal
        // stays intact.
        new BLL.TaskBLL().UpdateSql(sql);

        // Only sends of 50 numbers or fewer update the whitelist.
        if (phonelength <= 50)
        {
            //如有白名单的短信则自动将手机号加入到白名单中
            string[] mobiles = phones.Split(",".ToCharArray());
            Model.white m = new BLL.WhiteBLL().GetUModel(u.userid);
            string mobile = "";
            if (m != null)
            {
                mobile = m.mobile;
                // Appends each non-empty number not already found as text in the stored list. Each
                // one is added with a leading comma.
                for (int i = 0; i < mobiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mobiles[i]) &&
                        mobile.IndexOf(mobiles[i]) == -1)
                    {
                        mobile = mobile + "," + mobiles[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < mobiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mobiles[i]) &&
                        mobile.IndexOf(mobiles[i]) == -1)
                    {
                        mobile = mobile + "," + mobiles[i];
                    }
                }
            }

            Model.white mw = new Model.white();
            mw.userid = u.userid;
            if (m == null)
            {
                // Without an existing row, the built list starts with a comma, and Substring(1)
                // removes it before the insert.
                mw.mobile = mobile.Substring(1);
                new BLL.WhiteBLL().Add(mw);
            }
            else
            {
                mw.mobile = mobile;
                new BLL.WhiteBLL().Update(mw);
            }
        }

        // The phone file holds one number per line. Its name is seeded with romdom+123.
        string fileName = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        string url = Request.Url.AbsoluteUri;
        string path = Request.Url.AbsolutePath;
        url = url.Replace(path, "");
        Model.parentmmstask pt = new Model.parentmmstask();
        pt.TaskName = title;
        pt.NoFilePath = Server.MapPath("sendfile/" + fileName);
        pt.MMFilePath = MMFilePath;
        pt.UserID = u.userid;
        int auditoption = new SQLServerDAL.InterfaceDao().GetConfigModel().status;//系统设置为需要审核,1为不开启审核功能
        // IsAudit becomes 0 only when the user has isaudit 1, the config status is not 1 and the
        // recipient count exceeds auditnum. For example, auditnum 100 with 150 phones gives 0, and
        // with 80 phones gives 1.
        if (u.isaudit == 1)//当管理员为该用户开启审核功能后并且只有该用户当日发送条数小于待审核条数的时候才去判断下面是否需要审核功能
        {
            if (auditoption == 1)
            {
                pt.IsAudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    pt.IsAudit = 0;
                }
                else
                {
                    pt.IsAudit = 1;
                }
            }
        }
        else
        {
            pt.IsAudit = 1;
        }

        pt.AtTime = startime;
        pt.TotalCount = phonelength;
        // The stored relative paths are prefixed with the site base URL from PubConstant.
        pt.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        pt.NoFileRelativePath = Common.PubConstant.WwwneUrl + "sendfile/" + fileName;
        pt.MMSSize = mmssize;
        int r = new BLL.ParentMMSTaskBLL().Add(pt);
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交彩信任务" + r + "成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        return r;
    }

    /// <summary>
    /// 将号码按运营商分别提交给三个接口
    /// </summary>
    /// <param name="mobile"></param>
    /// <param name="mobilelt"></param>
    /// <param name="mobileyd"></param>
    /// <param name="mobiledx"></param>
    /// <param name="taskname"></param>
    /// <param name="MMFilePath"></param>
    /// <param name="MMFileRelativePath"></param>
    /// <param name="u"></param>
    /// <param name="startime"></param>
    /// <param name="parentmmstaskid"></param>
    /// <returns></returns>
    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, Model.user u, string startime, int parentmmstaskid)
    {
        try
        {
            StringBuilder sbrHtml = new StringBuilder("");
            string returnstr = "";
            // Counts every comma-separated entry in the full list, empty ones included. That count
            // decides priority: 50 or fewer numbers get priority 1, otherwise 0.
            int mobilecount = mobile.Split(",".ToCharArray()).Length;
            int priority = 0;
            if (mobilecount <= 50)
            {
                priority = 1;
            }
            // Carrier groups are submitted in this order: dx as type 1, then yd as type 2, then lt
            // as type 3. The first non-empty error string stops the rest and is returned.
            if (mobiledx != "")
            {
                returnstr = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, priority);
                if (returnstr != "")
                {
                    return returnstr;
                }
            }
            if (mobileyd != "")
            {
                returnstr = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, priority);
                if (returnstr != "")
                {
                    return returnstr;
                }
            }
            if (mobilelt != "")
            {
                returnstr = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, priority);
                if (returnstr != "")
                {
                    return returnstr;
                }
            }
            return "提交成功";
        }
        catch (Exception exc)
        {
            Console.WriteLine(exc.Message);
            Console.WriteLine(exc.Source);
            Console.WriteLine(exc.ToString());
            return "程序异常";
        }
    }

    /// <summary>
    /// 按运行商分给接口
    /// </summary>
    /// <param name="sendTime"></param>
    /// <param name="mobile"></param>
    /// <param name="taskname"></param>
    /// <param name="MMFilePath"></param>
    /// <param name="MMFileRelativePath"></param>
    /// <param name="userid"></param>
    /// <param name="interfacetype"></param>
    /// <param name="parentmmstaskid"></param>
    /// <param name="priority"></param>
    /// <returns></returns>
    private string sorting(string sendTime, string mobile, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int interfacetype, int parentmmstaskid, int priority)
    {
        // The number count for the task comes from splitting on commas. interfacetype is passed
        // twice, once as the file-name seed and once as the carrier type.
        string[] arr = mobile.Split(",".ToCharArray());
        if (!addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, arr.Length, interfacetype, parentmmstaskid, interfacetype, priority))
        {
            return "通道繁忙";
        }
        return "";
    }

    /// <summary>
    /// Picks a sending interface for the carrier type and writes the phone file. It then adds one
    /// MMS task row linked to the parent task through TaskID.
    /// </summary>
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype, int priority)
    {
        int interfaceId = 0;
        int vipid = 0;
        List<Model.userinterface> userinterfacelist = new BLL.UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);
        // Any MMS interface row bound to this user marks the lookup as VIP with vipid = 1.
        if (userinterfacelist.Count > 0)
        {
            vipid = 1;
        }

        BLL.InterfaceBLL interfacebll = new BLL.InterfaceBLL();
        // The call both sets interfaceId through out and returns a value. The assignment runs
        // after the call, so the returned value is the one kept.
        interfaceId = interfacebll.GetMMSInterface("", "", userid, vipid, phonelength, interfacetype, out interfaceId);
        // For types 2 and 3, a zero result is retried as type 1 and then as any active MMS
        // interface. Type 1 falls straight back to the active interface.
        if (interfacetype == 2 || interfacetype == 3)//动态轮询取三大运营商取不出通道后取移动通道
        {
            if (interfaceId == 0)
            {
                interfaceId = interfacebll.GetMMSInterface("", "", userid, vipid, phonelength, 1, out interfaceId);
                if (interfaceId == 0)
                {
                    interfaceId = interfacebll.GetActiveMMSInterface(out interfaceId);
                }
            }
        }
        else
        {
            if (interfaceId == 0)
            {
                interfaceId = interfacebll.GetActiveMMSInterface(out interfaceId);
            }
        }

        // The file name seed is romdom+parentmmstaskid. For example, type 2 and parent 40 give
        // seed 42.
        string fileName = writePhone(phones, romdom + parentmmstaskid);
        string url = Common.PubConstant.WwwneUrl ?? "";

        Model.mmstask mt = new Model.mmstask();
        mt.InterfaceId = interfaceId;
        // An empty send time means send now. Any other text must parse as a DateTime or the method
        // throws.
        if (sendTime == "")
        {
            mt.AtTime = DateTime.Now;
        }
        else
        {
            mt.AtTime = DateTime.Parse(sendTime);
        }
        mt.TaskName = taskname;
        mt.NoFileRelativePath = url + "sendfile/" + fileName;
        mt.NoFilePath = Server.MapPath("sendfile/" + fileName);
        mt.UserId = userid;
        mt.MMFileRelativePath = MMFileRelativePath;
        mt.MMFilePath = MMFilePath;
        mt.Priority = priority;
        mt.TotalCount = phonelength;
        mt.TaskID = parentmmstaskid;

        new BLL.MMSTaskBLL().Add(mt);
        return true;
    }


    /// <summary>
    /// 彩信任务产生报警任务
    /// </summary>
    /// <param name="taskname"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    private bool addAlarmtask(string taskname, string content)
    {
        int interfaceid = 0;

        BLL.InterfaceBLL interfacebll = new BLL.InterfaceBLL();
        interfaceid = interfacebll.GetActiveInterface(out interfaceid);
        //如果没有可用通道，则返回
        if (interfaceid == 0)
        {
            return false;
        }

        Model.parenttask parent = new Model.parenttask();
        parent.taskName = taskname;
        parent.filepath = Common.PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        parent.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        parent.msgContent = content;
        parent.msgCount = 1;
        parent.num = 1;
        string startime = DateTime.Now.ToString();
        parent.startTime = startime;
        parent.issend = 0;
        parent.fileurl =Common.PubConstant.Path + @"clientsite\sendfile\Alarm.txt";
        parent.isread = 0;
        parent.iscall = 0;

        // The child task needs the parent's id, so the parent is inserted first.
        int parentid = new BLL.TaskBLL().AddParent(parent);

        Model.task task = new Model.task();
        task.interfaceID = interfaceid;
        task.taskName = taskname;
        task.filepath = Common.PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        task.absolutepath = Common.PubConstant.Path + @"clientsite\sendfile\Alarm.txt";
        task.msgContent =  content;
        task.msgCount = 1;
        task.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        task.priority = 1;
        task.parenttaskid = parentid;
        task.status = 0;

        new BLL.TaskBLL().Add(task);

        return true;
    }

    /// <summary>
    /// Builds "log" + an 18-digit timestamp + the seed + ".txt". Seed 7 gives a name that ends in
    /// "7.txt" after the 18 timestamp digits.
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime bjTime = DateTime.Now;
        return "log" + bjTime.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    /// <summary>
    /// Writes the phone text to a file under sendfile/ and returns only the file name.
    /// FileMode.Create replaces any file with the same name, and any failure is logged and returns
    /// "".
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        try
        {
            string filepath = Server.MapPath("sendfile/");

            //根据北京时间生成文件名
            string filename = Common.Utils.GetSaveFilePath(rondom);
            //一个任务创建彩信分包文件
            System.IO.FileStream fs = new System.IO.FileStream(filepath + filename, System.IO.FileMode.Create);
            System.IO.StreamWriter w = new System.IO.StreamWriter(fs);
            w.Write(phones);
            w.Close();
            fs.Close();
            return filename;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Message);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.Source);
            LogsHelper.Error("mmsdraftedit {0} # ", ex.ToString());
        }
        return "";
    }

    #endregion

    /// <summary>
    /// Wraps the script in a script tag, writes it and ends the response. jsContent is used as a
    /// composite format string, so literal braces in it must be doubled or AppendFormat throws a
    /// FormatException.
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
    /// Maps a lowercase extension to an image MIME value. Anything other than gif, png or jpg,
    /// including jpeg, becomes IMAGE_Default.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getImgType(string imgtype)
    {
        if (imgtype == "gif")
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Gif;
        else if (imgtype == "png")
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Png;
        else if (imgtype == "jpg")
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Jpg;
        else
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Default;
    }
    /// <summary>
    /// Maps a lowercase extension to an audio MIME value. Only mp3, midi and wav are distinguished;
    /// mid and amr become AUDIO_Default.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getAudioType(string imgtype)
    {
        if (imgtype == "mp3")
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Mp3;
        else if (imgtype == "midi")
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Midi;
        else if (imgtype == "wav")
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Wav;
        else
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Default;
    }
    /// <summary>
    /// Maps a text type name to a MIME value, with any unknown name becoming TEXT_Html. Within this
    /// class it is only called with "plain".
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getTextType(string imgtype)
    {
        if (imgtype == "xml")
            return SeldeVan.MMs.MMLib.Mime.TEXT_Xml;
        else if (imgtype == "plain")
            return SeldeVan.MMs.MMLib.Mime.TEXT_Plain;
        else if (imgtype == "richtext")
            return SeldeVan.MMs.MMLib.Mime.TEXT_RichText;
        else
            return SeldeVan.MMs.MMLib.Mime.TEXT_Html;
    }
}
