/*
 * Handles the posted form of the MMS composer page. Page_Load requires a session user, loads the
 * configured MMS size and then dispatches on the "act" parameter. "draft" and "gosendmms" both
 * build an MMFile from numbered frame fields, save it under mmsfile/, insert a Model.mms record
 * and answer with a script that alerts and/or redirects. "save" only checks for a mobile list and
 * transfers to mmssend.aspx. The remaining helpers write phone-list files, charge vouchers, choose
 * MMS interfaces and create parent and child task records; the Mime mappers turn file extensions
 * into frame content types.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Text;
using Common;
using SeldeVan.MMs.MMLib;



public partial class mmsdraftadd : Common.Base
{
    public int isbad;
    /// <summary>
    /// Set in Page_Load from the session before any action handler runs; the save paths read its
    /// userid for the draft record and every log entry.
    /// </summary>
    public Model.user u;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";

    /// <summary>
    /// Backing value for mblockalls, starting at "1"; doDraft overwrites it with the posted
    /// mblockalls field, which save then parses as the frame count.
    /// </summary>
    public string _mblockalls = "1";
    public string mblockalls
    {
        get { return _mblockalls; }
        set { _mblockalls = value; }
    }
    /// <summary>
    /// Copied from the configuration model on every load, before the action dispatch.
    /// </summary>
    public int MmsSizes { get; set; }


    /// <summary>
    /// Server.Transfer ends processing of this page, so the cast of Session["userinfo"] further
    /// down only runs when a session user exists.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj2 = Session["userinfo"];
        if (obj2 == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Runs after the session check and before any request value is read.
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];

        //彩信大小
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        Model.config config = bll.GetConfigModel();
        MmsSizes = config.MmsSizes;

        // When "act" is missing or empty, action stays "" and none of the branches below match, so
        // the page just renders.
        if (!string.IsNullOrEmpty(Request["act"]))
        {
            action = Request["act"];
        }

        // The comparisons are case-sensitive: a posted "Save" matches nothing and the page renders
        // normally.
        if (!string.IsNullOrEmpty(action) && action.Equals("save"))
        {
            doUpload();
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("draft"))
        {
            doDraft();
        }
        else if (!string.IsNullOrEmpty(action) && action.Equals("gosendmms"))
        {
            doGosend();
        }
    }
    /// <summary>
    /// A null title becomes "" so the MMS subject and record name are never null. The
    /// ThreadAbortException clause is needed because the callee finishes with Response.End; without
    /// the rethrow, the general catch would turn a normal finish into an error alert.
    /// </summary>
    protected void doGosend()
    {
        try
        {
            string mblocks = Request["mblock"];
            string titles = Request["title"];
            string mmssize = Request["mmssize"];
            if (string.IsNullOrEmpty(titles))
            {
                titles = "";
            }
            gosaveandsendmms(titles, mblocks, u, mmssize);
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Error reply: an alert carrying ex.Message, then a redirect to mmssend.aspx, after
            // which the response is ended.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<script language='javascript' defer>");
            stringBuilder.AppendFormat("alert('{0}');", "程序异常，上传失败。" + ex.Message);
            stringBuilder.AppendFormat("location.href='{0}'", "mmssend.aspx");
            stringBuilder.Append("</script>");
            Response.Write(stringBuilder.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// Frames are numbered 1..mb, and each one must post all four fields img, aud, txt and time. A
    /// missing field makes Request return null, .Trim() throws, and the catch at the end reports
    /// the failure. Example: mblock "2" reads img1, aud1, txt1, time1, img2 and so on. A text part
    /// is added to every frame, even when it is empty.
    /// </summary>
    private void gosaveandsendmms(string title, string mblock, Model.user u, string mmssize)
    {
        try
        {
            // "0" produces a file with no frames; a non-numeric value throws FormatException and
            // goes to the catch.
            int mb = Int32.Parse(mblock);
            MMFile mMFile = new MMFile();
            for (int i = 1; i <= mb; i++)
            {
                string img = Request["img" + i].Trim();
                string aud = Request["aud" + i].Trim();
                string txt = Request["txt" + i].Trim();
                string time = Request["time" + i].Trim();
                MMFrame md = new MMFrame();
                // The extension comes from the mapped path and is lowercased, so "a.JPG" becomes
                // "jpg". Anything outside the list throws and aborts the whole save. jpeg, bmp and
                // 3gp pass the check, but getImgType maps them to IMAGE_Default.
                if (!string.IsNullOrEmpty(img))
                {
                    string absImgPath = MapMediaPath(img);
                    string tp = Path.GetExtension(absImgPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, tp) < 0) throw new Exception("图片格式不支持。");
                    // The whole file is loaded into one buffer sized from the stream length.
                    FileStream fs = new FileStream(absImgPath, FileMode.Open, FileAccess.Read);
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, (int)fs.Length);
                    fs.Close();
                    md.Image = new MMFrameContent(getImgType(tp), buffer);
                }
                // "mid" and "amr" pass this check, but getAudioType only recognises mp3, midi and
                // wav, so those two get AUDIO_Default.
                if (!string.IsNullOrEmpty(aud))
                {
                    string absAudPath = MapMediaPath(aud);
                    string tp = Path.GetExtension(absAudPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, tp) < 0) throw new Exception("音频格式不支持。");
                    FileStream fs = new FileStream(absAudPath, FileMode.Open, FileAccess.Read);
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    fs.Close();
                    md.Audio = new MMFrameContent(getAudioType(tp), bytes);
                }
                // Encoding.Default is the server's ANSI code page on .NET Framework, so the stored
                // text bytes depend on the machine's settings.
                byte[] buffer1 = System.Text.Encoding.Default.GetBytes(txt);
                md.Text = new MMFrameContent(getTextType("plain"), buffer1);
                // A missing or non-numeric time value throws here and fails the whole request.
                md.Duration = int.Parse(time);
                mMFile.AddFrame(md);
            }
            // "hh" is the 12-hour clock, so 14:05 is written as 02 and 02:05 is also written as
            // 02; "ffff" adds ten-thousandths of a second.
            string path = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            // Both forms are stored on the record: the absolute path for server-side file access
            // and the relative one, which is used just below to find the record again.
            string filePath = Server.MapPath(path);
            mMFile.Subject = title;
            MMFile.Save(filePath, mMFile);
            Model.mms model = new Model.mms();
            model.MmsName = title;
            model.MMFilePath = filePath;
            model.MMFileRelativePath = path;
            // The size comes from the posted mmssize field, not from the saved file, and a
            // non-numeric value throws.
            model.MMSSize = int.Parse(mmssize);
            model.MmsFrame = mb;
            model.UserID = u.userid;
            model.ismms = 1;
            // Any id greater than 0 counts as a successful insert.
            int i_id = new BLL.MMSBLL().Add(model);
            if (i_id > 0)
            {
                Model.Log mslog = new Model.Log();
                mslog.ip = Common.Utils.GetIp();
                mslog.content = "新增彩信草稿成功";
                mslog.userid = u.userid;
                new BLL.LogBLL().Add(mslog);

                // The new record is looked up by its relative path to get its MmsID for the
                // redirect to mmssend.aspx with act=importmms. If no row comes back, the user gets
                // an alert and is sent to the draft list.
                string strwhere1 = " MMFileRelativePath='" + path + "'";
                List<Model.mms> mmslt = new BLL.MMSBLL().GetModelList(strwhere1);
                if (mmslt != null && mmslt.Count > 0)
                {
                    Model.mms ms = mmslt[0];
                    Response.Write("<script language='javascript'>location.href='mmssend.aspx?act=importmms&mmsid=" + ms.MmsID + "';</script>");
                }
                else
                {
                    Response.Write("<script language='javascript'>alert('程序异常，请重试或联系客服。');location.href='mmsdraft.aspx';</script>");
                }
                // Response.End raises ThreadAbortException, which the rethrow clause below lets
                // through unchanged.
                Response.End();
            }
            else
            {
                // On an insert that returns 0 or less, a failure log is written and the browser is
                // sent to the draft list without an alert.
                Model.Log mslog = new Model.Log();
                mslog.ip = Common.Utils.GetIp();
                mslog.content = "新增彩信草稿失败";
                mslog.userid = u.userid;
                new BLL.LogBLL().Add(mslog);

                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("<script language='javascript'>");
                stringBuilder.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
                stringBuilder.Append("</script>");
                Response.Write(stringBuilder.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Every other failure, including format, file and parse errors from above, is logged
            // generically and shown with ex.Message before redirecting to the draft list.
            Model.Log mslog = new Model.Log();
            mslog.ip = Common.Utils.GetIp();
            mslog.content = "操作失败";
            mslog.userid = u.userid;
            new BLL.LogBLL().Add(mslog);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<script language='javascript'>");
            stringBuilder.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            stringBuilder.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            stringBuilder.Append("</script>");
            Response.Write(stringBuilder.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// Same flow as doGosend, but the frame count is read from the "mblockalls" field and kept in
    /// the mblockalls property, and the work goes to save.
    /// </summary>
    protected void doDraft()
    {
        try
        {
            mblockalls = Request["mblockalls"];
            string titles = Request["title"];
            string mmssize = Request["mmssize"];
            if (string.IsNullOrEmpty(titles))
            {
                titles = "";
            }
            save(titles, mblockalls, u, mmssize);
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<script language='javascript' defer>");
            stringBuilder.AppendFormat("alert('{0}');", "程序异常，上传失败。" + ex.Message);
            stringBuilder.AppendFormat("location.href='{0}'", "mmssend.aspx");
            stringBuilder.Append("</script>");
            Response.Write(stringBuilder.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// Differs from gosaveandsendmms in two ways. A frame whose fields are missing is logged and
    /// skipped. A frame whose img, aud and txt are all empty is skipped even if time is posted.
    /// MmsFrame still records the posted count: with mblockalls "3" and frame 2 empty, the file
    /// holds 2 frames while MmsFrame is 3.
    /// </summary>
    private void save(string title, string mblock, Model.user u, string mmssize)
    {
        try
        {
            int mb = Int32.Parse(mblock);
            MMFile mMFile = new MMFile();
            for (int i = 1; i <= mb; i++)
            {
                string img = "";
                string aud = "";
                string txt = "";
                string time = "";
                try
                {
                    img = Request["img" + i].Trim();
                    aud = Request["aud" + i].Trim();
                    txt = Request["txt" + i].Trim();
                    time = Request["time" + i].Trim();

                    // The time field is not part of this test, so a frame with content but an
                    // empty time gets past it and then fails at int.Parse, aborting the whole
                    // save.
                    if ((img == "" && aud == "" && txt == ""))
                    {
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    // The message, the source and the full exception text are written as three
                    // separate entries before moving on to the next frame.
                    Common.LogsHelper.Error("clientupdata {0} # ", ex.Message);//异常的信息
                    Common.LogsHelper.Error("clientupdata {0} # ", ex.Source);//异常的信息
                    Common.LogsHelper.Error("clientupdata {0} # ", ex.ToString());//异常的信息
                    continue;
                }
                MMFrame md = new MMFrame();
                if (!string.IsNullOrEmpty(img))
                {
                    string absImgPath = MapMediaPath(img);
                    string tp = Path.GetExtension(absImgPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "gif", "png", "jpg", "jpeg", "bmp", "3gp" }, tp) < 0) throw new Exception("图片格式不支持。");
                    FileStream fs = new FileStream(absImgPath, FileMode.Open, FileAccess.Read);
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, (int)fs.Length);
                    fs.Close();
                    md.Image = new MMFrameContent(getImgType(tp), buffer);
                }
                if (!string.IsNullOrEmpty(aud))
                {
                    string absAudPath = MapMediaPath(aud);
                    string tp = Path.GetExtension(absAudPath).TrimStart('.').ToLower();
                    if (Array.IndexOf(new string[] { "mp3", "midi", "mid", "wav", "amr" }, tp) < 0) throw new Exception("音频格式不支持。");
                    FileStream fs = new FileStream(absAudPath, FileMode.Open, FileAccess.Read);
                    byte[] bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, (int)fs.Length);
                    fs.Close();
                    md.Audio = new MMFrameContent(getAudioType(tp), bytes);
                }
                byte[] buffer1 = System.Text.Encoding.Default.GetBytes(txt);
                md.Text = new MMFrameContent(getTextType("plain"), buffer1);
                md.Duration = int.Parse(time);
                mMFile.AddFrame(md);
            }
            string path = "mmsfile/" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            string filePath = Server.MapPath(path);
            mMFile.Subject = title;
            MMFile.Save(filePath, mMFile);
            Model.mms model = new Model.mms();
            model.MmsName = title;
            model.MMFilePath = filePath;
            model.MMFileRelativePath = path;
            model.MMSSize = int.Parse(mmssize);
            model.MmsFrame = mb;
            model.UserID = u.userid;
            model.ismms = 1;
            // On success the user is alerted and sent to the draft list; on failure a log entry
            // and an alert follow.
            if (new BLL.MMSBLL().Add(model) > 0)
            {
                Model.Log mslog = new Model.Log();
                mslog.ip = Common.Utils.GetIp();
                mslog.content = "新增彩信草稿成功";
                mslog.userid = u.userid;
                new BLL.LogBLL().Add(mslog);
                Response.Write("<script language='javascript'>alert('新增彩信草稿成功');location.href='mmsdraft.aspx';</script>");
                Response.End();
            }
            else
            {
                Model.Log tminfo = new Model.Log();
                tminfo.ip = Common.Utils.GetIp();
                tminfo.content = "新增彩信草稿失败";
                tminfo.userid = u.userid;
                new BLL.LogBLL().Add(tminfo);
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("<script language='javascript'>");
                stringBuilder.AppendFormat("alert('{0}');", "新增彩信草稿失败。");
                stringBuilder.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
                stringBuilder.Append("</script>");
                Response.Write(stringBuilder.ToString());
                Response.End();
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // Any other exception is logged, shown with ex.Message, and the user is returned to
            // the draft list.
            Model.Log tminfo = new Model.Log();
            tminfo.ip = Common.Utils.GetIp();
            tminfo.content = "新增短信草稿失败";
            tminfo.userid = u.userid;
            new BLL.LogBLL().Add(tminfo);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<script language='javascript'>");
            stringBuilder.AppendFormat("alert('{0}');", "程序异常，请重试或联系客服。" + ex.Message);
            stringBuilder.AppendFormat("location.href='{0}'", "mmsdraft.aspx");
            stringBuilder.Append("</script>");
            Response.Write(stringBuilder.ToString());
            Response.End();
        }
    }
    /// <summary>
    /// Requires a non-empty mobile field, then hands the same request to mmssend.aspx through
    /// Server.Transfer, so that page receives the original form fields. An unparsable startTime
    /// throws before that point and produces the error alert.
    /// </summary>
    protected void doUpload()
    {
        try
        {
            string mobiles = Request["mobile"];
            string framenums = Request["framenum"];
            DateTime sendstarttime;
            if (string.IsNullOrEmpty(Request["startTime"]))
            {
                sendstarttime = DateTime.Now;
            }
            else
            {
                sendstarttime = DateTime.Parse(Request["startTime"]);
            }
            string titles = Request["title"];
            string mmssize = Request["mmssize"];
            if (string.IsNullOrEmpty(mobiles))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("<script language='javascript' defer>");
                stringBuilder.AppendFormat("alert('{0}');", "短信号码不能为空。");
                stringBuilder.AppendFormat("location.href='{0}'", "mmssend.aspx");
                stringBuilder.Append("</script>");
                Response.Write(stringBuilder.ToString());
                Response.End();
            }
            if (string.IsNullOrEmpty(titles))
            {
                titles = "";
            }
            Server.Transfer("mmssend.aspx");
        }
        catch (Exception ex)
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<script language='javascript' defer>");
            stringBuilder.AppendFormat("alert('{0}');", "程序异常，上传失败。" + ex.Message);
            stringBuilder.AppendFormat("location.href='{0}'", "mmssend.aspx");
            stringBuilder.Append("</script>");
            Response.Write(stringBuilder.ToString());
            Response.End();
        }
    }
    //增加父任务
    private int addparentmmstask(string phones, string title, string MMFilePath, Model.user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize, DateTime startime)
    {
        //减点
        string inserstr = @"insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        // Runs the voucher insert built above. It records a debit of phonelength points as a
        // negative voucher, with a remaining balance of mmspoint minus mmsisusedpoint minus
        // phonelength; for example 500, 120 and 30 give a debit of -30 and a balance of 350.
        // Quotes in the company name are doubled for the SQL literal.
        new BLL.TaskBLL().UpdateSql(inserstr);

        // Only batches of at most 50 numbers are merged into the user's white record.
        if (phonelength <= 50)
        {
            string[] phs = phones.Split(",".ToCharArray());
            //加入到白名单
            Model.white model = new BLL.WhiteBLL().GetUModel(u.userid);
            string phs1 = "";
            if (model != null)
            {
                // Matching uses a substring search on the stored comma-joined text, so a number is
                // skipped when it appears inside any longer stored entry: "123" is not added if
                // "12345" is already there.
                phs1 = model.mobile;
                for (int i = 0; i < phs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(phs[i]) && phs1.IndexOf(phs[i]) == -1)
                    {
                        phs1 += "," + phs[i];
                    }
                }
            }
            else
            {
                // With no existing record, phs1 starts empty and every number is prefixed with a
                // comma, which is why the leading character is dropped at insert time. If no
                // non-empty number exists, phs1 stays "" and Substring(1) throws
                // ArgumentOutOfRangeException.
                for (int i = 0; i < phs.Length; i++)
                {
                    if (!string.IsNullOrEmpty(phs[i]) && phs1.IndexOf(phs[i]) == -1)
                    {
                        phs1 += "," + phs[i];
                    }
                }
            }
            Model.white wmodel = new Model.white();
            wmodel.userid = u.userid;
            if (model == null)
            {
                wmodel.mobile = phs1.Substring(1);
                new BLL.WhiteBLL().Add(wmodel);
            }
            else
            {
                // The stored list already starts with a number, so the appended text is saved
                // unchanged.
                wmodel.mobile = phs1;
                new BLL.WhiteBLL().Update(wmodel);
            }
        }
        // The phone file holds one number per line; 123 is added to the caller's number to form
        // writePhone's seed.
        string phonepath = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        Model.parentmmstask model1 = new Model.parentmmstask();
        model1.TaskName = title;
        model1.NoFilePath = Server.MapPath("sendfile/" + phonepath);
        model1.MMFilePath = MMFilePath;
        model1.UserID = u.userid;
        //判断是否须审核
        int status = new SQLServerDAL.InterfaceDao().GetConfigModel().status;
        // Audit rule: a user without the isaudit flag is always approved. With the flag, a config
        // status of 1 approves; otherwise the task needs review only when the count exceeds
        // auditnum. Example: auditnum 100 with 150 numbers gives 0, with 80 numbers gives 1.
        if (u.isaudit == 1)
        {
            if (status == 1)
            {
                model1.IsAudit = 1;
            }
            else if (u.auditnum < phonelength)
            {
                model1.IsAudit = 0;  //需审核，进入审核列表           
            }
            else
            {
                model1.IsAudit = 1;
            }
        }
        else
        {
            model1.IsAudit = 1;  //不需审核，默认为审核通过   
        }
        model1.AtTime = startime;
        model1.TotalCount = phonelength;
        // The stored relative paths are prefixed with WwwneUrl so they form full addresses.
        model1.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        model1.NoFileRelativePath = Common.PubConstant.WwwneUrl + "sendfile/" + phonepath;
        model1.MMSSize = mmssize;
        // The id is logged and returned without checking its value.
        int i_id = new BLL.ParentMMSTaskBLL().Add(model1);
        Model.Log mslog = new Model.Log();
        mslog.ip = Common.Utils.GetIp();
        mslog.content = "提交彩信任务" + i_id + "成功";
        mslog.userid = u.userid;
        new BLL.LogBLL().Add(mslog);
        return i_id;
    }
    /// <summary>
    /// Priority is 1 for at most 50 comma-separated entries in the full list, otherwise 0. The
    /// groups are submitted in the order mobiledx (type 1), mobileyd (type 2), mobilelt (type 3),
    /// and empty strings are skipped. The first non-empty result stops the remaining groups and is
    /// returned. Exceptions are written to the console and reported as a generic error text.
    /// </summary>
    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, Model.user u, string startime, int parentmmstaskid)
    {
        try
        {
            string reval = "";
            int allcount = mobile.Split(",".ToCharArray()).Length;
            int priority = 0;
            if (allcount <= 50)
            {
                priority = 1;
            }
            if (mobiledx != "")
            {
                reval = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, priority);
                if (reval != "")
                {
                    return reval;
                }
            }
            if (mobileyd != "")
            {
                reval = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, priority);
                if (reval != "")
                {
                    return reval;
                }
            }
            if (mobilelt != "")
            {
                reval = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, priority);
                if (reval != "")
                {
                    return reval;
                }
            }
            return "提交成功";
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
    /// The number count comes from splitting on commas. interfacetype is passed twice, once as
    /// addtask's romdom seed and once as its type. "" means success to sendto, and a false from
    /// addtask becomes the busy text.
    /// </summary>
    private string sorting(string sendTime, string mobile,
        string taskname, string MMFilePath, string MMFileRelativePath, int userid, int interfacetype, int parentmmstaskid, int priority)
    {
        string[] tels = mobile.Split(",".ToCharArray());
        bool b = addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, tels.Length, interfacetype, parentmmstaskid, interfacetype, priority);
        if (!b)
        {
            return "通道繁忙";
        }
        return "";
    }
    /// <summary>
    /// smsgroup becomes 1 when the user has any MMS interface rows. Each lookup's return value
    /// overwrites the out value it also assigns to routeid.
    /// </summary>
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype, int priority)
    {
        int routeid = 0;
        int smsgroup = 0;
        List<Model.userinterface> userinterface = new BLL.UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid + "");
        if (userinterface.Count > 0)
        {
            smsgroup = 1;
        }
        BLL.InterfaceBLL infBLL = new BLL.InterfaceBLL();
        routeid = infBLL.GetMMSInterface("", "", userid, smsgroup, phonelength, interfacetype, out routeid);
        // Fallback order: for types 2 and 3, a result of 0 retries with type 1 and then takes any
        // active MMS interface; for type 1, a 0 goes straight to any active interface.
        if (interfacetype == 2 || interfacetype == 3)
        {
            if (routeid == 0)
            {
                routeid = infBLL.GetMMSInterface("", "", userid, smsgroup, phonelength, 1, out routeid);
                if (routeid == 0)
                {
                    routeid = infBLL.GetActiveMMSInterface(out routeid);
                }
            }
        }
        else
        {
            if (routeid == 0)
            {
                routeid = infBLL.GetActiveMMSInterface(out routeid);
            }
        }
        // The seed is romdom plus the parent task id, so each carrier group of one parent gets a
        // different file name seed.
        string phonepath = writePhone(phones, romdom + parentmmstaskid);
        // A null WwwneUrl becomes "", which leaves the relative path starting at sendfile/.
        string url = PubConstant.WwwneUrl == null ? "" : PubConstant.WwwneUrl;
        Model.mmstask model = new Model.mmstask();
        model.InterfaceId = routeid;
        // An empty sendTime means send now; any other value must parse as a date or this throws.
        if (sendTime == "")
        {
            model.AtTime = DateTime.Now;
        }
        else
        {
            model.AtTime = DateTime.Parse(sendTime);
        }
        model.TaskName = taskname;
        model.NoFileRelativePath = url + "sendfile/" + phonepath;
        model.NoFilePath = Server.MapPath("sendfile/" + phonepath);
        model.UserId = userid;
        model.MMFileRelativePath = MMFileRelativePath;
        model.MMFilePath = MMFilePath;
        model.Priority = priority;
        model.TotalCount = phonelength;
        // TaskID links this child task to the parent task created by addparentmmstask.
        model.TaskID = parentmmstaskid;

        // The returned id is not checked; the method returns true whenever Add completes without
        // throwing.
        int mid = new BLL.MMSTaskBLL().Add(model);
        return true;
    }
    /// <summary>
    /// Returns false without writing anything when no active interface exists. Otherwise it writes
    /// a parent task and one child task for the system admin user, both pointing at
    /// sendfile/Alarm.txt with a single message, and links the child through parenttaskid with
    /// priority 1 and status 0.
    /// </summary>
    private bool addAlarmtask(string taskname, string content)
    {
        int routeid = 0;
        BLL.InterfaceBLL infBLL = new BLL.InterfaceBLL();
        routeid = infBLL.GetActiveInterface(out routeid);
        if (routeid == 0)
        {
            return false;
        }
        Model.parenttask stmodel = new Model.parenttask();
        stmodel.taskName = taskname;
        stmodel.filepath = PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        stmodel.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        stmodel.msgContent = content;
        stmodel.msgCount = 1;
        stmodel.num = 1;
        // DateTime.ToString() uses the current culture's format, so the stored start time text
        // depends on the server's culture.
        string startTime1 = DateTime.Now.ToString();
        stmodel.startTime = startTime1;
        stmodel.issend = 0;
        stmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\Alarm.txt";
        stmodel.isread = 0;
        stmodel.iscall = 0;

        int parenttaskid = new BLL.TaskBLL().AddParent(stmodel);
        Model.task tovermodel = new Model.task();
        tovermodel.interfaceID = routeid;
        tovermodel.taskName = taskname;
        tovermodel.filepath = PubConstant.WwwneUrl + "sendfile/Alarm.txt";
        tovermodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\Alarm.txt";
        tovermodel.msgContent = content;
        tovermodel.msgCount = 1;
        tovermodel.userid = CommonsParamatersHelper.SMS_SYS_USER_ADMINS;
        tovermodel.priority = 1;
        tovermodel.parenttaskid = parenttaskid;
        tovermodel.status = 0;
        new BLL.TaskBLL().Add(tovermodel);
        return true;
    }

    /// <summary>
    /// Builds "log", a timestamp in the same 12-hour format used for the .mms files, the seed and
    /// ".txt"; for example seed 7 ends in "7.txt".
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime dt = DateTime.Now;
        return "log" + dt.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
    /// <summary>
    /// Returns only the file name, which callers prefix with "sendfile/". On any exception it logs
    /// and returns "", so callers then build paths that end in "sendfile/" with no file name.
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        try
        {
            string path = Server.MapPath("sendfile/");
            string filepath = Utils.GetSaveFilePath(rondom);
            // FileMode.Create replaces an existing file with the same name.
            FileStream fs = new FileStream(path + filepath, FileMode.Create);
            // The writer is closed before the stream so its buffered text is flushed into the
            // file.
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(phones);
            sw.Close();
            fs.Close();
            return filepath;
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("clientupdata {0} # ", ex.Message);//异常的信息
            Common.LogsHelper.Error("clientupdata {0} # ", ex.Source);//异常的信息
            Common.LogsHelper.Error("clientupdata {0} # ", ex.ToString());//异常的信息
            return "";
        }
    }

    /// <summary>
    /// jsContent is used as a composite format string, so braces in it are read as format items,
    /// and a single "{" throws FormatException. Response.End then stops the page.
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
    /// The match is exact and lowercase; callers lowercase the extension first. Any unmatched
    /// value, such as jpeg, bmp or 3gp, gets IMAGE_Default.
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
            return Mime.IMAGE_Default;
        }
    }
    /// <summary>
    /// Only mp3, midi and wav have their own types; "mid", "amr" and anything else get
    /// AUDIO_Default.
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
    /// Any unknown value falls back to TEXT_Plain, the same result as "plain"; the page itself only
    /// passes "plain".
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
            return Mime.TEXT_Plain;
        }
    }
}
