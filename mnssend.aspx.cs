/*
 * Runs the MMS send page: Page_Load checks the session and the account's message flags, then uses
 * the act request value to pick one of three paths. With act=importmms it reads a stored message
 * file that belongs to the current user, writes each frame's image and audio to temporary files,
 * and returns preview markup plus a script string kept in loadmmsinfos. With act=draft it rebuilds
 * a message from the posted per-frame fields and saves it as a .mms file and a draft record. With
 * act=save it takes the posted phone numbers, charges the account, merges small batches into the
 * user's whitelist, writes the numbers to a file and adds a parent send task. Most outcomes end
 * the response with a script that shows an alert and redirects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using Common;
using BLL;
using Model;
using System.Text;
using SeldeVan.MMs.MMLib;

public partial class mnssend : Base
{
    public int isbad = 0;



    /// <summary>
    /// Assigned from Session["userinfo"] in Page_Load. The later handlers read userid, the point
    /// balances and the audit settings from it, so none of them can run before Page_Load has set
    /// it.
    /// </summary>
    public user u = null;//当前登录用户

    /// <summary>
    /// Script statements built by loadingmmsinfo that fill in the title, size and frame count and
    /// enable the step buttons. It stays unset until an import has run.
    /// </summary>
    public string loadmmsinfos;

    public string taskName = "", startTime = "", msgcontent = "", checkcontent = "0";
    public string action = "", sms = "";
    public string iscall = "0", tel = "";

    /// <summary>
    /// mmsid is copied from the request in Page_Load and later parsed with int.Parse by
    /// loadingmmsinfo and send. loadmnsfile and loadmnsname are filled only when the stored file
    /// exists on disk.
    /// </summary>
    public string mmsid = "", loadmnsfile = "", loadmnsname = "";
    public string mmssize = "";
    //页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check comes before anything else reads Session["userinfo"]. Server.Transfer
        // hands the request over to session.aspx, so the cast further down runs only when a user
        // object is present.
        object userObj = Session["userinfo"];
        if (userObj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        // These flags are read straight from session strings, so ToString expects the keys to have
        // been set already. Only an MMS flag equal to "E" lets the page go on.
        IsSms = Session["isSms"].ToString();
        IsMms = Session["isMms"].ToString();
        IsVms = Session["isVms"].ToString();

        // Any MMS flag other than "E" stops the request here with an alert and a step back in the
        // browser history.
        if (IsMms != "E")
        {
            Response.Write(@"<script language=""javascript"" type=""text/javascript"">alert('暂未开通彩信功能！');history.back();</script>");
            Response.End();
        }

        // This runs before any request field is read by the handlers below.
        DataSecurity.ProcessRequest();

        u = (user)Session["userinfo"];
        InterfaceBLL bll = new InterfaceBLL();
        // MmsSizes is loaded from the shared config record on every request, whatever the action.
        config c=bll.GetConfigModel();
        MmsSizes = c.MmsSizes;

        // act selects the branch. The save and draft branches both return after their handler, so
        // the import branch never runs in the same request as either of them.
        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }

        //群发下一页点击保存表单提交
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            // A send needs the id of a message saved earlier. Without it the user is sent back to
            // the draft list.
            if (!string.IsNullOrEmpty(Request["mmsid"]))
            {
                mmsid = Request["mmsid"];
                doUpload();
            }
            else
            {
                Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于数据丢失导致手机报发送失败，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }

            return;
        }

        // The draft branch runs without any id, because it builds a new message from the posted
        // frames.
        if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            doDraft();
            return;
        } 

        //载入彩信信息
        if (!string.IsNullOrEmpty(action) && action.Equals("importmms") && !string.IsNullOrEmpty(Request["mmsid"]))
        {
            mmsid = Request["mmsid"];
            ViewState["loadingmmsinfo"] = loadingmmsinfo();
        }
    }


    /// <summary>
    /// These hold the raw session flag strings copied in Page_Load.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    //加载彩信信息
    public string loadingmmsinfo()
    {
        // sb collects the per-frame preview markup that is returned. sbjs collects script
        // statements that are stored in loadmmsinfos at the end.
        StringBuilder sb = new StringBuilder();
        StringBuilder sbjs = new StringBuilder();

        try
        {
            MMSBLL bll = new MMSBLL();
            // int.Parse throws on an mmsid that is not a number, and the catch below turns that
            // into the load-error alert.
            mms t = bll.GetModel(int.Parse(mmsid));
            // A record owned by another user is handled the same as a missing one, so one account
            // cannot preview another account's message.
            if (t == null || t.UserID != u.userid)
            {
                throw new Exception("彩信不存在");
            }
            //验证文件存存
            string filepath = Server.MapPath(t.MMFileRelativePath);

            // If the record exists but its file is gone from disk, the user is redirected to the
            // draft list instead of getting an empty preview.
            if (System.IO.File.Exists(filepath))
            {
                loadmnsfile = t.MMFileRelativePath;
                loadmnsname = t.MmsName;
                MMFile file = MMFile.Open(filepath);
                // j numbers the preview elements from 1 while i indexes frames from 0. For
                // example, frame 0 gets the ids cxphonemms1, yl1, txtyl1, audyl1 and frametime1.
                int j = 1;
                int framecount = file.FrameCount;
                // A file with no frames gives empty markup and an empty script, so the page's step
                // buttons stay as they were.
                if (framecount > 0)
                {
                    // The subject is JavaScript-string encoded because it goes inside a
                    // single-quoted literal.
                    sbjs.Append("document.getElementById('mmstitle').value='").Append(System.Web.HttpUtility.JavaScriptStringEncode(file.Subject)).Append("';");

                    for (int i = 0; i < framecount; i++)
                    {
                        MMFrame frame = file.GetFrame(i);

                        //生成图片帧大小  
                        string img = converToImage(frame.Image.Data, frame.Image.Type);
                        //生成音频帧大小
                        string aud = converToAudio(frame);
                        //生成文本帧大小
                        string txt = System.Text.Encoding.Default.GetString(frame.Text.Data);

                        // Only the first frame's box starts visible. Every later box carries
                        // display:none.
                        if (i == 0)
                        {
                            sb.Append("  <div class='cxph_box' id='cxphonemms").Append(j).Append("' >");
                        }
                        else
                        {
                            sb.Append("  <div class='cxph_box' id='cxphonemms").Append(j).Append("' style='display:none;' >");
                        }
                        // A frame without an image shows the placeholder toum.gif, so every box
                        // keeps the same 159 by 122 layout.
                        if (img == "")
                        {
                            sb.Append("      <img id='yl").Append(j).Append("' src='images/toum.gif' width='159' height='122' />");
                        }
                        else
                        {
                            sb.Append("      <img id='yl").Append(j).Append("' src='").Append(img).Append("' width='159' height='122' />");
                        }
                        // The frame text is HTML-encoded before it goes into the div. The image
                        // and audio paths need no encoding because this class builds them itself.
                        sb.Append("      <div id='txtyl").Append(j).Append("'>").Append(Server.HtmlEncode(txt)).Append("</div>");
                        sb.Append("      <embed SRC='").Append(aud).Append("' style='display:none' id='audyl").Append(j).Append("' ></embed>");
                        // Each frame's Duration goes into a hidden frametimeN input, so the page
                        // can read it back per frame.
                        sb.Append("  <div style='display:none;'><input type='hidden' name='frametime").Append(j).Append("' id='frametime").Append(j).Append("' value='").Append(frame.Duration).Append("'></div>");
                        sb.Append("      </div>");

                        j++;
                    }

                    // The size is shown in kilobytes by integer division plus one. For example,
                    // 3000 bytes gives 3000/1024 = 2, then 3. An exact 2048 also becomes 3. A size
                    // of 0 or less shows 0.
                    if (t.MMSSize > 0)
                    {
                        sbjs.Append("document.getElementById('mmssize').value=").Append((t.MMSSize / 1024) + 1).Append(";");
                        sbjs.Append("document.getElementById('hmmssize').value=").Append((t.MMSSize / 1024) + 1).Append(";");
                    }
                    else
                    {
                        sbjs.Append("document.getElementById('mmssize').value=0;");
                        sbjs.Append("document.getElementById('hmmssize').value=0;");
                    }
                    // mblock gets the frame count. On a draft save, doDraft reads the posted
                    // mblock as the number of img, aud, txt and time field sets to expect.
                    sbjs.Append("document.getElementById('mblock').value=").Append(framecount).Append(";");
                    sbjs.Append("document.getElementById('allstepstr').style.display='';");
                    sbjs.Append("document.getElementById('allstepsspt').innerHTML=").Append(framecount).Append(";");
                    sbjs.Append("document.getElementById('selfstep').removeAttribute('disabled');");
                    sbjs.Append("document.getElementById('laststep').removeAttribute('disabled');");
                    sbjs.Append("document.getElementById('nextstep').removeAttribute('disabled');");
                    sbjs.Append("document.getElementById('pousestep').removeAttribute('disabled');");
                    sbjs.Append("document.getElementById('sendmnses').removeAttribute('disabled');");
                }
            }
            else
            {
                Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载失败或可能已经丢失，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }
        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            // Any failure during the load, including an unknown id or one owned by another user,
            // is logged three ways and sends the user back to the draft list.
            Response.Write("<script language='javascript'>alert('尊敬的用户你好，由于彩信文件加载异常，请联稍后再试或者系管理员');location.href='mmsdraft.aspx';</script>");
            Response.End();
        }

        // This point is reached only when no Response.End has fired earlier. The script and the
        // markup are returned even when the file had no frames.
        loadmmsinfos = sbjs.ToString();
        return sb.ToString();
    }

    //单发彩信保存草稿
    protected void doDraft()
    {
        try
        {
            // mblock, title and mmssize come from the form the page posts. A missing title is
            // replaced with an empty string before save runs.
            string mblock = Request["mblock"];
            string title = Request["title"];
            string mmssize = Request["mmssize"];

            if (string.IsNullOrEmpty(title))
            {
                title = "";
            }
            save(title,  mblock, u,  mmssize);  
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "程序异常，上传失败。");
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    private void save(string title, string mblock, user u, string mmssize)
    {
        try
        {
            // framecount sets how many numbered field sets are read. A missing or non-numeric
            // mblock throws and ends up in the catch below.
            int framecount = int.Parse(mblock);

            MMFile file = new MMFile();

            for (int i = 1; i <= framecount; i++)
            {
                // The fields are numbered from 1 to framecount. All four must be posted for every
                // frame, because Trim on a missing field throws.
                string imgf = Request["img" + i].Trim();
                string aud = Request["aud" + i].Trim();
                string txt = Request["txt" + i].Trim();
                string tm = Request["time" + i].Trim();

                MMFrame frame = new MMFrame();

                // 处理图片
                if (!String.IsNullOrEmpty(imgf))
                {
                    // The posted image path is mapped to a file path by MapMediaPath. Its
                    // extension, lowercased and without the dot, must be one of the listed types,
                    // or the whole save fails with a message.
                    string imgfilepath = MapMediaPath(imgf);
                    string imgtype = Path.GetExtension(imgfilepath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, imgtype) < 0) throw new Exception("图片格式不支持。");
                    // The whole file is read into one buffer the size of its length.
                    System.IO.FileStream fs = new System.IO.FileStream(imgfilepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] imgdata = new byte[fs.Length];
                    fs.Read(imgdata, 0, (int)fs.Length);
                    fs.Close();
                    // getImgType gives gif and png their own types. jpg, jpeg, bmp and 3gp all map
                    // to the JPEG type.
                    frame.Image = new MMFrameContent(getImgType(imgtype), imgdata);
                }

                // 处理音频
                if (!String.IsNullOrEmpty(aud))
                {
                    string filepath = MapMediaPath(aud);
                    string type = Path.GetExtension(filepath).TrimStart('.').ToLower();
                    // Audio accepts the listed extensions, but getAudioType gives mid and amr the
                    // default audio type, because only mp3, midi and wav have their own types.
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, type) < 0) throw new Exception("音频格式不支持。");
                    System.IO.FileStream fs = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] data = new byte[fs.Length];
                    fs.Read(data, 0, (int)fs.Length);
                    fs.Close();
                    frame.Audio = new MMFrameContent(getAudioType(type), data);
                }

                // 处理文字
                byte[] textdata = System.Text.Encoding.Default.GetBytes(txt);
                // Text is always attached, even when it is empty. It is encoded with the default
                // code page and typed as plain.
                frame.Text = new MMFrameContent(getTextType("plain"), textdata);

                //处理时间
                frame.Duration = int.Parse(tm);

                //添加帧
                file.AddFrame(frame);
            }

            //保存到文件
            string MMFileRelativePath = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";

            //组装彩信发送的路径
            string MMFilePath = Server.MapPath(MMFileRelativePath);

            // The subject is set just before saving, so the stored file carries the title. The
            // file name comes from the current time down to ten-thousandths of a second.
            file.Subject = title;// 设置MMS标题     
            MMFile.Save(MMFilePath, file);
            //保存草稿信箱
            mms t = new mms();
            t.MmsName = title;
            t.MMFilePath = MMFilePath;
            t.MMFileRelativePath = MMFileRelativePath;
            // The stored size comes from the posted mmssize, not from the length of the saved
            // file. A value that is not a number throws into the catch below.
            t.MMSSize = int.Parse(mmssize);
            t.MmsFrame = framecount; t.UserID = u.userid;
            // Drafts saved here get ismms 1. addparentmmstask sets 2 on send tasks.
            t.ismms = 1;
            MMSBLL mbll = new MMSBLL();

            // A positive result from Add counts as success. Both branches end the response with a
            // redirect to mmssend.aspx.
            if (mbll.Add(t) > 0)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "保存成功。");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript'>");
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
            sb.Append(@"<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }
    //彩信点击发送表单提交
    protected void doUpload()
    {
        try
        {
            // mobile is the raw number list from the form. send normalises it before counting.
            string mobile = Request["mobile"];//接收的手机号码
            DateTime startTime;
            string title = Request["title"];

            // An empty startTime means send now. Otherwise DateTime.Parse must accept the posted
            // text, or the catch shows an upload error.
            if (string.IsNullOrEmpty(Request["startTime"]))
            {
                startTime = System.DateTime.Now;
            }
            else
            {
                startTime = DateTime.Parse(Request["startTime"]);
            }


            //验证号码不为空
            if (string.IsNullOrEmpty(mobile))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript' defer>");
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
            // send reads the mmsid set in Page_Load. mblock and mmssize are passed as null and
            // empty because send takes the size from the stored record.
            send(mobile, title, null, u, "", startTime);

        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "程序异常，上传失败。" + e.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    //发送彩信
    private void send(string mobile, string title,string mblock, user u, string mmssize, DateTime startime)
    {
        try
        {
            MMSBLL mbll = new MMSBLL();
            // The stored record must exist and belong to the current user. Its file paths and size
            // are used rather than anything posted.
            mms m = mbll.GetModel(int.Parse(mmsid));
            if (m == null || m.UserID != u.userid)
            {
                throw new Exception("彩信不存在");
            }
            string MMFileRelativePath = m.MMFileRelativePath;
            string MMFilePath = m.MMFilePath;
            mmssize = m.MMSSize.ToString();
            // The numbers are normalised: line breaks become commas; underscores, hyphens and
            // spaces are removed; and empty entries are dropped. For example, "138-0000
            // 0001\r\n\r\n139_1" becomes "13800000001,1391".
            mobile = string.Join(",", mobile.Replace("\r\n", ",").Replace("\n", ",").Replace("_", "").Replace("-", "").Replace(" ", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            // After the join no trailing comma is left, so this trims only if one remains. Input
            // that held no numbers at all leaves an empty string, Substring then throws, and the
            // catch reports it.
            string last = mobile.Substring(mobile.Length - 1);
            if (last.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }

            // phonelength is the recipient count, and it is also the number of points charged.
            string[] temp = mobile.Split(",".ToCharArray());
            int phonelength = temp.Length;
            // Only accounts with payinfo 0 are checked against the remaining balance, which is
            // mmspoint minus mmsisusedpoint. For example, with 100 points and 95 used, six numbers
            // are refused and five go through.
            if (u.payinfo == 0 && phonelength > u.mmspoint - u.mmsisusedpoint)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "账户余额不足，请充值！");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            // This value is from 0 to 9. addparentmmstask adds 123 to it and passes the sum to
            // writePhone for the name of the number file.
            Random r = new Random();
            int romdom = r.Next(10);// 随机数

            // addparentmmstask writes the charge, the whitelist and the task in that order, and
            // returns the new task id.
            int parenttaskid = addparentmmstask(mobile, title, MMFilePath, u, phonelength, romdom, MMFileRelativePath, int.Parse(mmssize), startime);
            //修改session中的用户信息

            if (parenttaskid > 0)
            {
                // After a successful task the session user is loaded again by id, so later
                // requests read fresh account values instead of the ones cached in the session.
                Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(@"<script language='javascript'>");
                sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服！");
                sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            // The success alert reports the number count after normalisation.
            StringBuilder sbs = new StringBuilder();
            sbs.Append(@"<script language='javascript'>");
            sbs.AppendFormat("alert('").Append("提交任务成功-共计" + temp.Length + "条").Append("');");
            sbs.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sbs.Append("</script>");
            Response.Write(sbs.ToString());
            Response.End();
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception e)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<script language='javascript'>");
            sb.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + e.Message);
            sb.AppendFormat("location.href='{0}'", "mmssend.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
    }

    //添加彩信主任务
    private int addparentmmstask(string phones, string title, string MMFilePath, user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize, DateTime startime)
    {
        //消费积分
        string company = u.company == null ? "" : u.company.Replace("'", "''");
        // A voucher row is written first. Its amount is the negative of the recipient count, and
        // it stores the balance left after this send. Single quotes in the company name are
        // doubled for the SQL literal. For example, 100 points, 40 used and 5 numbers give a
        // voucher of -5 and a remainder of 55.
        string sqlpoint = " insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + company + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        new TaskBLL().UpdateSql(sqlpoint);
        //扣取相同的短信白名单指定的
        if (phonelength <= 50)
        {
            // For batches of 50 or fewer, each number is merged into the user's whitelist record.
            // A number is skipped when IndexOf finds it anywhere in the list built so far.
            string[] sendphone = phones.Split(",".ToCharArray());
            white wmodel = new BLL.WhiteBLL().GetUModel(u.userid);
            string phoneresulit = "";
            if (wmodel != null)
            {
                phoneresulit = wmodel.mobile;
                for (int i = 0; i < sendphone.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sendphone[i]) && phoneresulit.IndexOf(sendphone[i]) == -1)
                    {
                        phoneresulit = phoneresulit + "," + sendphone[i];
                    }
                }
            }
            else
            {
                // With no stored record the list starts empty, so the loop leaves a leading comma
                // in front of the first number.
                for (int i = 0; i < sendphone.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sendphone[i]) && phoneresulit.IndexOf(sendphone[i]) == -1)
                    {
                        phoneresulit = phoneresulit + "," + sendphone[i];
                    }
                }
            }


            white w = new white();
            w.userid = u.userid;

            if (wmodel == null)
            {
                // Substring(1) removes the leading comma before the new record is added. For an
                // existing record the numbers are appended after its own mobile value, so nothing
                // needs trimming.
                w.mobile = phoneresulit.Substring(1);
                new WhiteBLL().Add(w);
            }
            else
            {
                w.mobile = phoneresulit;
                new WhiteBLL().Update(w);
            }

        }

        // The number file holds one number per line. Its name comes back from writePhone, and it
        // is an empty string if the write failed.
        string phoneresult = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        string url = Request.Url.AbsoluteUri;
        string absolutepath = Request.Url.AbsolutePath;
        url = url.Replace(absolutepath, "");
            
        parentmmstask p = new parentmmstask();
        p.Mobiles = phones;
        p.TotalCount = phonelength;
        // All per-carrier number lists and counts start empty or at zero for the new task.
        p.CtMobiles = ""; p.DeductMobiles = ""; p.DeductNum = 0; p.ErrMobiles = ""; p.CmMobiles = ""; p.CuMobiles = "";
        p.Ctnum = 0; p.Cunum = 0;
        p.Cmnum = 0;
        p.Errnum = 0;
        p.TaskName = title;
        p.NoFilePath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneresult;
        p.MMFilePath = MMFilePath;
        p.UserID = u.userid;
        config c = getConfigInfo();
        //判断用户设置了审核，全局审核没有设置时，判断用户是否有审核额度
        if (u.isaudit == 1)
        {
            // With user-level auditing on, a config status of 1 sets IsAudit to 1. Otherwise
            // IsAudit is 1 only when auditnum covers the batch: auditnum 10 with 12 numbers gives
            // 0, and with 10 numbers gives 1. Users with auditing off always get 1.
            if (c.status == 1)
            {
                p.IsAudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    p.IsAudit = 0;

                }
                else
                {
                    p.IsAudit = 1;
                }
            }
        }
        else
        {
            p.IsAudit = 1;
        }
        p.AtTime = startime;
        p.TotalCount = phonelength;
        // The relative paths are prefixed with PubConstant.WwwneUrl, while NoFilePath uses the
        // disk root PubConstant.Path.
        p.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        p.NoFileRelativePath = Common.PubConstant.WwwneUrl + "sendfile/" + phoneresult;
        p.MMSSize = mmssize;
        // ismms 2 marks a send task, unlike the value 1 that save writes on drafts.
        p.ismms = 2;
        ParentMMSTaskBLL taskbll = new ParentMMSTaskBLL();
        // The id from Add is logged and returned, and send treats 0 or less as a failure. The
        // voucher and whitelist writes above have already happened by this point, whatever Add
        // returns.
        int parentmmstaskid = taskbll.Add(p);
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交彩信任务" + parentmmstaskid + "成功";
        log.userid = u.userid;
        LogBLL logbll = new LogBLL();
        logbll.Add(log);
        return parentmmstaskid;
    }


    /// <summary>
    /// Set from config in Page_Load on every request.
    /// </summary>
    public int MmsSizes { get; set; }

    /// <summary>
    /// Submits the mobiledx, mobileyd and mobilelt lists as interface types 1, 2 and 3, in that
    /// order, skipping any empty list. It returns the first non-empty result from sorting, or a
    /// success string.
    /// </summary>
    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, user u, string startime, int parentmmstaskid)
    {
        try
        {
            StringBuilder sb = new StringBuilder("");
            string result = "";
            // phonelength counts the combined mobile list. Batches of 50 or fewer get priority 1
            // and larger ones get 0.
            int phonelength = mobile.Split(",".ToCharArray()).Length;
            int priority = 0;
            if (phonelength <= 50)
            {
                priority = 1;
            }
            if (mobiledx != "")
            {
                result = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, priority);
                if (result != "")
                {
                    return result;
                }

            }

            if (mobileyd != "")
            {
                result = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, priority);
                if (result != "")
                {
                    return result;
                }
            }

            if (mobilelt != "")
            {
                result = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, priority);
                if (result != "")
                {
                    return result;
                }
            }

            return "提交成功";
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            Console.WriteLine(e.Source);
            Console.WriteLine(e.ToString());
            return "程序异常";
        }

    }

    /// <summary>
    /// Wraps addtask for one carrier list. interfacetype is passed in both the romdom and
    /// interfacetype slots. A false result becomes a busy message, and an empty string means
    /// success.
    /// </summary>
    private string sorting(string sendTime, string mobile, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int interfacetype, int parentmmstaskid, int priority)
    {


        string[] temp = mobile.Split(",".ToCharArray());
        bool sendflag = addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, temp.Length, interfacetype, parentmmstaskid, interfacetype, priority);
        if (!sendflag)
        {
            return "通道繁忙";
        }

        return "";
    }

    //根据权重选择彩信通道
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype, int priority)
    {
        int interfaceID = 0;
        int ismms = 0;
        // ismms becomes 1 when the user has at least one MMS interface row of their own. That
        // value is then passed to the interface lookup.
        List<userinterface> list = new UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);

        if (list.Count > 0)
        {
            ismms = 1;
        }

        InterfaceBLL ibll = new InterfaceBLL();
        // The lookup first uses the requested carrier type. For types 2 and 3, a zero result is
        // retried with type 1, and any result still zero falls back to GetActiveMMSInterface.
        // Types other than 2 and 3 go straight to that fallback. Each call's return value is
        // assigned over its out value.
        interfaceID = ibll.GetMMSInterface("", "", userid, ismms, phonelength, interfacetype, out interfaceID);
        if (interfacetype == 2 || interfacetype == 3)
        {
            if (interfaceID == 0)
            {
                interfaceID = ibll.GetMMSInterface("", "", userid, ismms, phonelength, 1, out interfaceID);
                if (interfaceID == 0)
                {
                    interfaceID = ibll.GetActiveMMSInterface(out interfaceID);
                }
            }
        }
        else
        {
            if (interfaceID == 0)
            {
                interfaceID = ibll.GetActiveMMSInterface(out interfaceID);
            }
        }
        // romdom plus the parent task id is passed to writePhone as the file name seed. On this
        // path romdom carries the interface type from sorting.
        string phoneresult = writePhone(phones, romdom + parentmmstaskid);//生成文件路径
        string url = Common.PubConstant.WwwneUrl == null ? "" : Common.PubConstant.WwwneUrl;
        mmstask task = new mmstask();
        task.InterfaceId = interfaceID;
        // An empty sendTime means now. Any other text must parse as a date, or the exception
        // reaches the caller.
        if (sendTime == "")
        {
            task.AtTime = System.DateTime.Now;
        }
        else
        {
            task.AtTime = System.DateTime.Parse(sendTime);
        }
        task.TaskName = taskname;
        task.NoFileRelativePath = url + "sendfile/" + phoneresult;
        task.NoFilePath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneresult;
        task.UserId = userid;
        task.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        task.MMFilePath = MMFilePath;
        task.Priority = priority;
        task.TotalCount = phonelength;
        task.TaskID = parentmmstaskid;
        // The task row is added only when the lookup found an interface id other than 0. The
        // return value is true in both cases.
        if (interfaceID != 0)
        {
            MMSTaskBLL tbll = new MMSTaskBLL();
            tbll.Add(task);
        }
        return true;
    }

    //插入日志接口 监控服务器
    private bool addAlarmtask(string taskname, string content)
    {
        // Queues a one-message text alert under the system admin user. It needs an active
        // interface, then adds a parent task and a child task, both pointing at
        // sendfile/Alarm.txt.
        int interfaceID = 0;
        InterfaceBLL ibll = new InterfaceBLL();
        interfaceID = ibll.GetActiveInterface(out interfaceID);
        if (interfaceID == 0)
        {
            // Without an active interface nothing is written and false is returned.
            return false;
        }
        parenttask parant = new parenttask();
        parant.taskName = taskname;
        parant.filepath = Common.PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        parant.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        parant.msgContent = content;
        parant.msgCount = 1;
        parant.num = 1;
        string dtm = (DateTime.Now).ToString();
        parant.startTime = dtm;
        parant.issend = 0;
        parant.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + "Alarm.txt";
        parant.isread = 0;
        parant.iscall = 0;
        TaskBLL tbll = new TaskBLL();
        // The parent id from AddParent links the child task, so the parent has to be added first.
        int parentid = tbll.AddParent(parant);
        task t = new task();
        t.interfaceID = interfaceID;
        t.taskName = taskname;
        t.filepath = Common.PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        t.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + "Alarm.txt";
        t.msgContent = content;
        t.msgCount = 1;
        t.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        t.priority = 1;
        t.parenttaskid = parentid;
        t.status = 0;
        tbll.Add(t);

        return true;
    }

    /// <summary>
    /// Builds a name from "log", the current time as yyyyMMddhhmmssffff, the given number and
    /// ".txt". With 7, for example, the name ends in 7.txt.
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)//随机生成文件路径
    {
        DateTime dt = System.DateTime.Now;
        return "log" + dt.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    /// <summary>
    /// Writes the phone text to a file under PubConstant.Path in clientsite\sendfile, named by
    /// Common.Utils.GetSaveFilePath from the given number, and returns only the file name.
    /// FileMode.Create replaces a file of the same name. Any error is logged and gives an empty
    /// string.
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        try
        {
            string directory = Common.PubConstant.Path + "clientsite\\sendfile\\";
            string filepath = Common.Utils.GetSaveFilePath(rondom);
            FileStream fs = new FileStream(directory + filepath, FileMode.Create);
            System.IO.StreamWriter writer = new System.IO.StreamWriter(fs);
            //开始写入
            writer.Write(phones);
            //清空缓冲区
            writer.Close();
            //关闭流
            fs.Close();
            return filepath;
        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            return "";
        }
    }

    //处理彩信的方法
    //该类主要是和前台交互
    #region

    protected void WriteJs(string jsContent)
    {
        // Wraps the given text in a script tag, writes it and ends the response. The text is
        // passed to AppendFormat as the format string, so any braces in it are read as format
        // items.
        StringBuilder sb = new StringBuilder();
        sb.Append(@"<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    /// <summary>
    /// Compares exact lowercase strings. Only gif and png get their own types, and every other
    /// value maps to the JPEG type.
    /// </summary>
    private Mime getImgType(string imgtype)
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
            return Mime.IMAGE_Jpg;
        }
    }

    /// <summary>
    /// Only mp3, midi and wav get their own types. mid, amr and any other value get AUDIO_Default.
    /// </summary>
    private Mime getAudioType(string imgtype)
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
    /// Any name not listed, including an empty string, falls back to HTML. save always passes
    /// plain.
    /// </summary>
    private Mime getTextType(string imgtype)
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
            return Mime.TEXT_RichText;
        }
        else
        {
            return Mime.TEXT_Html;
        }
    }

    //处理图片格式
    private string converToImage(byte[] imgs, Mime me)
    {
        try
        {
            // Maps the image type back to an extension, using bmp for anything other than gif, png
            // and jpg. It then writes the bytes to a new file under mmsfile/temp and returns that
            // relative path for the preview img src.
            string type = "bmp";
            int length = imgs.Length;
            // Empty data returns an empty string, so the preview shows the placeholder image.
            if (length == 0)
            {
                return "";
            }
            if (me == Mime.IMAGE_Gif)
            {
                type = "gif";
            }
            else if (me == Mime.IMAGE_Png)
            {
                type = "png";
            }
            else if (me == Mime.IMAGE_Jpg)
            {
                type = "jpg";
            }
            else
            {
                type = "bmp";
            }
            // The name joins the timestamp with five characters from CreateRandomCode, which keeps
            // apart files written within the same tick.
            string tempPath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + CreateRandomCode(5) + "." + type;
            string saveFile = Server.MapPath(tempPath);
            System.IO.File.Exists(saveFile);
            // File.Create replaces any existing file at that path.
            System.IO.Stream stream = System.IO.File.Create(saveFile);
            stream.Write(imgs, 0, length);
            stream.Close();
            return tempPath;
        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            return "";
        }
    }

    //处理音频格式
    private string converToAudio(MMFrame mmFrame)
    {
        try
        {
            // Only mp3, midi and wav are written out. Any other audio type, such as the default
            // type getAudioType gives mid and amr, returns an empty string, so the preview embed
            // gets no source.
            string type = "mp3";
            Mime me = mmFrame.Audio.Type;
            byte[] imgs = mmFrame.Audio.Data;
            int length = imgs.Length;
            if (length == 0)
            {
                return "";
            }
            if (me == Mime.AUDIO_Mp3)
            {
                type = "mp3";
            }
            else if (me == Mime.AUDIO_Midi)
            {
                type = "midi";
            }
            else if (me == Mime.AUDIO_Wav)
            {
                type = "wav";
            }
            else
            {
                return "";
            }
            string tempPath = "mmsfile/temp/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + "_" + CreateRandomCode(5) + "." + type;
            string saveFile = Server.MapPath(tempPath);
            // An existing file with the same name is deleted before the file is created again.
            if (System.IO.File.Exists(saveFile))
            {
                System.IO.File.Delete(saveFile);
            }
            System.IO.Stream stream = System.IO.File.Create(saveFile);
            stream.Write(imgs, 0, length);
            stream.Close();
            return tempPath;
        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            return "";
        }
    }

    //处理文字格式
    private string convertToText(MMFrame mmFrame)
    {
        try
        {
            // Decodes the frame text with the default code page. The type check only picks a name
            // for the log line, except that rich text returns the literal string "richtext"
            // instead of the content.
            byte[] context = mmFrame.Text.Data;
            Mime type = mmFrame.Text.Type;
            string texttype = "html";
            int length = context.Length;
            // Empty text data returns an empty string before any type check.
            if (length == 0)
            {
                return "";
            }

            if (type == Mime.TEXT_Html)
            {
                texttype = "html";
            }
            else if (type == Mime.TEXT_Xml)
            {
                texttype = "xml";
            }
            else if (type == Mime.TEXT_Plain)
            {
                texttype = "plain";
            }
            else if (type == Mime.TEXT_RichText)
            {
                return "richtext";
            }
            else
            {
                texttype = "html";
            }

            LogsHelper.Info("mnsresourceedit texttype = {0} # ", texttype);

            return System.Text.Encoding.Default.GetString(context);

        }
        catch (Exception e)
        {
            LogsHelper.Error("mnssend {0} # ", e.Message);
            LogsHelper.Error("mnssend {0} # ", e.Source);
            LogsHelper.Error("mnssend {0} # ", e.ToString());
            return "";
        }
    }

    //生成随机数
    private string CreateRandomCode(int length)
    {
        int number;
        char code;
        string checkCode = String.Empty;
        // Seeded from a new GUID's hash, so calls made in quick succession get different
        // sequences.
        System.Random random = new Random(Guid.NewGuid().GetHashCode());
        for (int i = 0; i < length; i++)
        {
            number = random.Next();
            // A draw divisible by 3 gives 'A' plus the draw mod 26, and any other draw gives a
            // digit from the draw mod 10. For example, 30 gives 'A' + 4 = 'E', and 31 gives '1'.
            if (number % 3 == 0)
            {
                code = (char)('A' + (char)(number % 26));
            }
            else
            {
                code = (char)('0' + (char)(number % 10));
            }
            checkCode += code.ToString();
        }
        return checkCode;
    }

    #endregion
}
