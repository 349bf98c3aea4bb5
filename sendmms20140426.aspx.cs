/*
 * Serves an endpoint that queues MMS sends from request parameters and answers with short numeric
 * codes. Page_Load takes only action "send" to doUpload, which checks credentials and required
 * fields and then writes whatever code send returns. addparentmmstask records the point debit,
 * extends the user's number list for small sends and stores a parent task whose audit flag depends
 * on user and config settings. sendto hands each carrier's number group through sorting to
 * addtask, which picks a sending interface and stores a child task tied to the parent id. The Mime
 * helpers map lower-case file extensions to MMLib content types.
 */
using System;
using System.Web.SessionState;
using System.IO;
using System.Text;
using SeldeVan.MMs.MMLib;
using System.Collections.Generic;
using System.Web;

public partial class _sendmms20140426 : Common.Base, System.Web.SessionState.IRequiresSessionState
{

    public int isbad = 0;
    /// <summary>
    /// Set by doUpload once the account lookup succeeds, then passed on to the task-building
    /// methods.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        this.Response.ContentType = "text/html";
        Response.Charset = "UTF-8";
        // Clears anything already buffered so the reply body is only the numeric code.
        Page.Response.Clear();

        string function = Convert.ToString(action);
        switch (function)
        {
            case "send":
                doUpload();
                break;
            default:
                // Any action other than "send", including a missing one, gets "0".
                Response.Write("0");
                break;
        }
    }

    protected void doUpload()
    {
        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];

        // Response.End stops the request here, so codes 1 through 4 each end processing before any
        // task is built.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            Response.Write("1");
            Response.End();
        }
        //先判断用户
        u = new BLL.UserBLL().GetModel(account, password, userid);
        if (u == null)
        {
            Response.Write("2");
            Response.End();
        }

        string mobile = Request["mobile"];
        string title = Request["title"];
        string content = Request["content"];

        DateTime startTime;
        if (string.IsNullOrEmpty(Request["startTime"]))
        {
            startTime = DateTime.Now;
        }
        else
        {
            // DateTime.Parse throws on text it cannot read, so a malformed startTime fails the
            // request rather than falling back to now.
            startTime = DateTime.Parse(Request["startTime"]);
        }

        if (string.IsNullOrEmpty(mobile))
        {
            Response.Write("3");
            Response.End();
        }

        if (string.IsNullOrEmpty(content))
        {
            Response.Write("4");
            Response.End();
        }

        if (string.IsNullOrEmpty(title))
        {
            title = "";
        }

        string returnCode = send(mobile, title, content, u, startTime);

        Response.Write(returnCode);
    }

    private int addparentmmstask(string phones, string title, string MMFilePath, Model.user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize, DateTime startime)
    {
        // Doubling single quotes keeps the company name inside its SQL literal, e.g. O'Neil
        // becomes O''Neil.
        string company = (u.company ?? "").Replace("'", "''");
        // Writes a negative voucher for the number count and stores the balance left after this
        // send, e.g. mmspoint 1000, used 200 and 30 numbers give voucher -30 and remainpoint 770.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + company + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        new BLL.TaskBLL().UpdateSql(sql);

        // Only sends of 50 numbers or fewer add their numbers to the user's stored list.
        if (phonelength <= 50)
        {
            string[] phonelist = phones.Split(",".ToCharArray());
            Model.white wmodel = new BLL.WhiteBLL().GetUModel(u.userid);
            string whitemobiles = "";
            if (wmodel != null)
            {
                whitemobiles = wmodel.mobile;
                for (int i = 0; i < phonelist.Length; i++)
                {
                    if (!string.IsNullOrEmpty(phonelist[i]))
                    {
                        // IndexOf is a substring test on the comma-joined list, so a number
                        // already contained in a longer stored entry is not appended again.
                        if (whitemobiles.IndexOf(phonelist[i]) == -1)
                        {
                            whitemobiles += "," + phonelist[i];
                        }
                    }
                }
            }
            else
            {
                // With no stored record the list starts empty and every entry gains a leading
                // comma, which Substring(1) removes before Add.
                for (int i = 0; i < phonelist.Length; i++)
                {
                    if (!string.IsNullOrEmpty(phonelist[i]))
                    {
                        if (whitemobiles.IndexOf(phonelist[i]) == -1)
                        {
                            whitemobiles += "," + phonelist[i];
                        }
                    }
                }
            }

            Model.white w = new Model.white();
            w.userid = u.userid;

            if (wmodel == null)
            {
                w.mobile = whitemobiles.Substring(1);
                new BLL.WhiteBLL().Add(w);
            }
            else
            {
                w.mobile = whitemobiles;
                new BLL.WhiteBLL().Update(w);
            }
        }

        // The parent's number file holds one number per line; the name seed is the caller's random
        // value plus 123.
        string phonefilepath = writePhone(phones.Replace(",", "\r\n"), romdom + 123);
        string applicationpath = Request.Url.AbsoluteUri;
        string path = Request.Url.AbsolutePath;
        applicationpath = applicationpath.Replace(path, "");
        Model.parentmmstask parentmmstask = new Model.parentmmstask();
        parentmmstask.TaskName = title;
        parentmmstask.NoFilePath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phonefilepath;
        parentmmstask.MMFilePath = MMFilePath;
        parentmmstask.UserID = u.userid;
        Model.config g = getConfigInfo();

        // Audit rules: users without the audit flag, or a config status of 1, pass at once;
        // otherwise a count above auditnum holds the task, e.g. auditnum 100 and 150 numbers give
        // IsAudit 0.
        if (u.isaudit == 1)
        {
            if (g.status == 1)
            {
                parentmmstask.IsAudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    parentmmstask.IsAudit = 0;

                }
                else
                {
                    parentmmstask.IsAudit = 1;
                }
            }

        }
        else
        {
            parentmmstask.IsAudit = 1;
        }

        parentmmstask.AtTime = startime;
        parentmmstask.TotalCount = phonelength;
        parentmmstask.MMFileRelativePath = Common.PubConstant.Url + MMFileRelativePath;
        parentmmstask.NoFileRelativePath = Common.PubConstant.Url + "sendfile/" + phonefilepath;
        parentmmstask.MMSSize = mmssize;
        parentmmstask.ismms = 1;
        int parentmmstaskid = new BLL.ParentMMSTaskBLL().Add(parentmmstask);
        // A held task triggers a mail carrying the account and number count, sent after the parent
        // row exists.
        if (parentmmstask.IsAudit == 0)
        {
            Common.SmtpMail.SendMail(g, u.account + ",彩信数量：" + phonelength + "待审核", u.account + ",彩信数量：" + phonelength + "待审核");
        }
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交彩信任务" + parentmmstaskid + "成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);


        return parentmmstaskid;
    }

    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, Model.user u, string startime, int parentmmstaskid)
    {
        try
        {
            StringBuilder returncode = new StringBuilder("");
            string s = "";
            //下面进行信息分配处理
            int length = mobile.Split(",".ToCharArray()).Length;
            int priority = 0;
            // Sends of 50 numbers or fewer get priority 1 on every child task.
            if (length <= 50)
            {
                priority = 1;
            }

            // Carrier groups are queued in a fixed order with interface types 1, 2 and 3; an empty
            // group is skipped.
            if (mobiledx != "")
            {
                s = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, priority);
                if (s != "")
                {
                    return s;
                }
            }

            if (mobileyd != "")
            {

                s = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, priority);
                if (s != "")
                {
                    return s;
                }
            }

            if (mobilelt != "")
            {
                s = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, priority);
                if (s != "")
                {
                    return s;
                }
            }

            return "0";

        }
        catch (Exception e)
        {
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.Message);
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.Source);
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.ToString());
            return "8";
        }

    }

    private string sorting(string sendTime, string mobile, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int interfacetype, int parentmmstaskid, int priority)
    {

        string[] temp = mobile.Split(",".ToCharArray());

        // The interface type is passed twice, once as the file-name seed and once as the carrier
        // type for interface selection.
        addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, temp.Length, interfacetype, parentmmstaskid, interfacetype, priority);

        return "";
    }

    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int parentmmstaskid, int interfacetype, int priority)
    {
        int bOipid = 0;//单独的用户，有多个接口的运营商
        int islongmms = 0; //是否为长彩信用户
        // A user with at least one MMS interface row of its own is treated as a long-MMS user in
        // the interface lookup.
        List<Model.userinterface> userregionallist = new BLL.UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);
        if (userregionallist.Count > 0)
        {
            islongmms = 1;
        }
        BLL.InterfaceBLL interfacebll = new BLL.InterfaceBLL();
        bOipid = interfacebll.GetMMSInterface("", "", userid, islongmms, phonelength, interfacetype, ref bOipid);//获得优先的接口
        // Types 2 and 3 fall back first to a type 1 interface, then to any active one; type 1 goes
        // straight to the active lookup. A result of 0 means none was found.
        if (interfacetype == 2 || interfacetype == 3)
        {
            if (bOipid == 0)//如果接口不存在
            {
                bOipid = interfacebll.GetMMSInterface("", "", userid, islongmms, phonelength, 1, ref bOipid);//获得优先的接口
                if (bOipid == 0)
                {
                    bOipid = interfacebll.GetActiveMMSInterface(ref bOipid);
                }
            }
        }
        else
        {
            if (bOipid == 0)//如果接口不存在
            {
                bOipid = interfacebll.GetActiveMMSInterface(ref bOipid);
            }
        }

        // Seeding the child file name with carrier type plus parent id keeps each group's file
        // name distinct within one parent.
        var filename = writePhone(phones, romdom + parentmmstaskid);
        string applicationpath = Common.PubConstant.Url == null ? "" : Common.PubConstant.Url;

        Model.mmstask mmstask = new Model.mmstask();
        mmstask.InterfaceId = bOipid;
        // An empty send time means now; other text is parsed and throws if unreadable.
        if (sendTime == "")
        {
            mmstask.AtTime = DateTime.Now;
        }
        else
        {
            mmstask.AtTime = DateTime.Parse(sendTime);
        }

        mmstask.TaskName = taskname;
        mmstask.NoFileRelativePath = applicationpath + "sendfile/" + filename;
        mmstask.NoFilePath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filename;
        mmstask.UserId = userid;

        mmstask.MMFileRelativePath = Common.PubConstant.Url + MMFileRelativePath;
        mmstask.MMFilePath = MMFilePath;
        mmstask.Priority = priority;
        mmstask.TotalCount = phonelength;

        // TaskID links the child back to its parent row from addparentmmstask.
        mmstask.TaskID = parentmmstaskid;
        new BLL.MMSTaskBLL().Add(mmstask);

        return true;
    }

    private Mime getAudioType(string imgtype)
    {
        //“mp3” OR “midi” OR “wav” OR “others”.
        //Mime.AUDIO_MP3 OR Mime.AUDIO_MIDI OR Mime.AUDIO_WAVE
        switch(imgtype){
            case "mp3":
                return Mime.AUDIO_MP3;
            case "midi":
                return Mime.AUDIO_MIDI;
            case "wav":
                return Mime.AUDIO_WAVE;
            default :
                return Mime.AUDIO_OTHERS;
            }
       
    }
    private Mime getImgType(string imgtype)
    {
        //“gif” OR “png” OR “jpeg” OR “others”
        //Mime.IMAGE_GIF OR Mime.IMAGE_PNG OR Mime.IMAGE_JPEG OR Mime.IMAGE_OTHERS
        switch (imgtype)
        {
            case "gif":
                return Mime.IMAGE_GIF;
            case "png":
                return Mime.IMAGE_PNG;
            // Only "jpg" maps to IMAGE_JPEG; "jpeg" falls through to IMAGE_OTHERS.
            case "jpg":
                return Mime.IMAGE_JPEG;
            default:
                return Mime.IMAGE_OTHERS;
        }
    }
    private Mime getTextType(string imgtype)
    {
        // “xml” OR “plain” OR “richtext” OR “others”.
	    //Mime.TEXT_XML OR Mime.TEXT_PLAIN OR Mime.TEXT_RICHTEXT OR Mime.TEXT_OTHERS
        switch (imgtype)
        {
            case "xml":
                return Mime.TEXT_XML;
            case "plain":
                return Mime.TEXT_PLAIN;
            // "txt" and "plain" both give TEXT_PLAIN, while "html" lands in the default.
            case "txt":
                return Mime.TEXT_PLAIN;
            case "richtext":
                return Mime.TEXT_RICHTEXT;
            default:
                //html
                return Mime.TEXT_OTHERS;
        }
    }

    private bool getHtmlBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        // After lower-casing, membership is a substring test on the joined list, so fragments such
        // as "ml" or an empty string also return true; the image and audio checks below work the
        // same way.
        if ("txt,xml,plain,richtext,html".IndexOf(imgtype) != -1)
        {
            return true;
        }
        return false;
    }

    private bool getImgBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        if ("gif,png,jpg".IndexOf(imgtype) != -1)
        {
            return true;
        }
        return false;
    }
    private bool getAudioBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        if ("mp3,midi,wav".IndexOf(imgtype) != -1)
        {
            return true;
        }
        return false;
    }

    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime currentTime = DateTime.Now;
        // The hh pattern is a 12-hour clock, so morning and afternoon times with the same hour
        // give the same digits; the random value appended after the timestamp tells them apart.
        return "log" + currentTime.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    private string writePhone(string phones, int rondom)
    {
        try
        {
            string serverpath = Common.PubConstant.Path + "clientsite\\sendfile\\";
            string path = Common.Utils.GetSaveFilePath(rondom);
            // FileMode.Create overwrites an existing file of the same name.
            FileStream writer = new FileStream(serverpath + path, FileMode.Create);
            StreamWriter sw = new StreamWriter(writer);
            sw.Write(phones);
            sw.Close();
            writer.Close();
            // Callers receive only the file name and build full and relative paths from it
            // themselves.
            return path;
        }
        catch (Exception e)
        {
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.Message);
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.Source);
            Common.LogsHelper.Error("sendmms20140426 {0} # ", e.ToString());
            // On failure an empty name is returned, so callers' paths end at the sendfile
            // directory.
            return "";
        }
    }
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";

}
