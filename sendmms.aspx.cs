/*
 * Serves two request actions: "send" builds a multimedia message from encoded frames and queues it
 * for a list of numbers, and "overage" reports the caller's balance as XML. Both actions first
 * look the user up by account, password and userid. Page_Load hands "send" to doUpload, which
 * checks the inputs and calls send. send builds and saves the message file, normalizes the
 * numbers, and applies the size, count and balance limits. It then calls addparentmmstask to
 * deduct points, update the whitelist, write the number file through writePhone and store the
 * parent task row. The caller gets back a short numeric code, or "remaining:taskid" on success.
 */
using System;
using System.Data;
using System.Net.Mime;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Text;
using SeldeVan.MMs.MMLib;
using System.Collections.Generic;
using System.Web.SessionState;
public partial class _sendmms : Common.Base,IRequiresSessionState
{

    /// <summary>
    /// 用户信息
    /// </summary>
    public Model.user u;

    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";

    public int isbad;

    public string sms = "";
    public string iscall = "0";
    public string tel = "";

    /// <summary>
    /// The action value comes from the query string or the form, and a missing action is treated as
    /// an empty string so the Equals checks below never see null.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action)) action = "";
        Response.ContentType = "text/html";
        Response.Charset = "UTF-8";
        // The buffer is cleared after the headers are set, so the body holds only the code or XML
        // written below.
        Response.Clear();
      
        // Only "send" and "overage" are recognized, and the comparison is case-sensitive.
        if (action.Equals("send"))
        {
            doUpload();
        }
        else if (action.Equals("overage"))
        {
            string info = "";
            string userid = Request["userid"];
            string account = Request["account"];
            string password = Request["password"];
            // All three of account, password and userid must be present before the user lookup
            // runs.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                info = BLL.CreateResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(info);
                // Response.End stops the request here, so the lookup below runs only when all
                // three values were supplied.
                Response.End();
            }
            Model.user u = new BLL.UserBLL().GetModel(account, password,userid);
            if (u == null)
            {
                info = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(info);
                Response.End();
            }

            // The remaining balance is total points minus used points; for example 500 points with
            // 120 used reports "380" next to the total "500".
            info = BLL.CreateResponseXml.getOverageStatusXml("Success", "", getPayInfo(u.payinfo), (u.mmspoint - u.mmsisusedpoint).ToString(), u.mmspoint.ToString());


            Response.Write(info);
            Response.End();
        }

        else
        {
            // Any other action, including an empty one, gets the single character "0".
            Response.Write("0");
        }    
    }
    /// <summary>
    /// 获取支付类型
    /// </summary>
    /// <param name="payinfo"></param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        // Only 0 maps to the prepaid label; every other value, negative ones included, is reported
        // as postpaid.
        if (payinfo == 0)
        {
            return "预付费";
        }
        else
        {
            return "后付费";
        }
    }
  

    /// <summary>
    /// Writes a one-character failure code and ends the request: 1 means a credential field is
    /// empty, 2 means the lookup failed, 3 means there is no mobile list, 4 means there is no
    /// content. Otherwise it writes whatever send returns.
    /// </summary>
    protected void doUpload()
    {
        // 验证	
        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            Response.Write("1");
            Response.End();
        }
        // Stores the looked-up user in the page field; send receives it again as a parameter.
        u = new BLL.UserBLL().GetModel(account, password,userid);
        if (u == null)
        {
            Response.Write("2");
            Response.End();
        }
        string mobile=Request["mobile"];
        DateTime startime;

        string title = Request["title"];
        string contents = Request["content"];

        // An empty startTime means send now. Any other value goes through DateTime.Parse, which
        // throws on unparseable text before send's try block is reached.
        if (string.IsNullOrEmpty(Request["startTime"]))
        {
            startime = DateTime.Now;
        }

        else
        {
            startime = DateTime.Parse(Request["startTime"]);
        }

        if (string.IsNullOrEmpty(mobile))
        {
            Response.Write("3");
            Response.End();
        }

        if (string.IsNullOrEmpty(contents))
        {
            Response.Write("4");
            Response.End();
        }
        // A missing title becomes an empty string, so the title byte count and the Subject later
        // never see null.
        if (string.IsNullOrEmpty(title)) title = "";

        string result = send(mobile, title, contents, u,startime);
        Response.Write(result);
    }


    /// <summary>
    /// 发送彩信
    /// </summary>
    /// <returns></returns>
    private string send(string mobile, string title, string contents, Model.user u, DateTime startime)
    {
        // Expects content as frames separated by ';'. Each frame is
        // "duration,type|base64,type|base64…", so ";" yields no frame and "5,jpg|<data>" yields
        // one five-second frame with one image part.
        try
        {
            int mmssize=0;
            MMFile mm = new MMFile();
            // Empty segments, such as the one after a trailing ';', are skipped by the
            // IsNullOrEmpty check below.
            string[] fra = contents.Split(";".ToCharArray());

            foreach (string fc in  fra)
            {
                if (!string.IsNullOrEmpty(fc))
                {
                    MMFrame f = new MMFrame();
                    string[] fa = fc.Split(",".ToCharArray());

                    // Index 0 of each frame holds the duration, so media parts start at index 1.
                    for (int j = 1; j <= fa.Length - 1; j++)
                    {
                        string[] ct = fa[j].Split("|".ToCharArray());
                        string imgbase64 = ct[1];
                        // Restores missing base64 padding. A 6-character payload has remainder 2,
                        // so the loop runs for 2 and 3 and appends "==", giving 8 characters; a
                        // payload whose length is already a multiple of 4 is left as is.
                        int syu = imgbase64.Length % 4;
                        if (syu != 0)
                        {
                            for (int yu = syu; yu < 4; yu++)
                            {
                                imgbase64 += "=";
                            }
                        }


                        byte[] Image = Convert.FromBase64String(imgbase64);
                        // Type checks run in the order image, text, audio. A second part of the
                        // same kind replaces the earlier one in the frame, but both are added to
                        // mmssize. Image parts are always tagged as JPEG and audio parts as WAV,
                        // whichever type name was given.
                        if (ct.Length == 2 && ct[0] != "" && imgbase64 != "" && getImgBool(ct[0]))
                        {
                            mmssize = mmssize + Image.Length;
                            f.Image = new MMFrameContent(Mime.IMAGE_Jpg, Image);
                        }

                        else if (ct.Length == 2 && ct[0] != "" && imgbase64 != "" && getHtmlBool(ct[0]))
                        {
                            mmssize =mmssize + Image.Length;
                            // Only text parts keep their named type, which getTextType maps from
                            // the lowercased name.
                            f.Text = new MMFrameContent(getTextType(ct[0].ToLower()), Image);
                        }
                        else if (ct.Length == 2 && ct[0] != "" && imgbase64 != "" && getAudioBool(ct[0]))
                        {
                            mmssize = mmssize + Image.Length;
                            f.Audio = new MMFrameContent(Mime.AUDIO_Wav, Image);
                        }
                    }
                    string dv = "0";
                    // An empty duration field defaults to "1".
                    if (string.IsNullOrEmpty(fa[0]))
                    {
                        dv = "1";
                    }
                    else
                    {
                        dv = fa[0];
                    }
                    // A non-numeric duration makes Int32.Parse throw, and the outer catch turns
                    // that into "8".
                    f.Duration = Int32.Parse(dv);
                    
                    mm.AddFrame(f);
                }
            }

            // The title's bytes in the platform default encoding count toward the message size.
            byte[] mytitle = System.Text.Encoding.Default.GetBytes(title);
            mmssize = mmssize + mytitle.Length;

            Model.config c = new BLL.InterfaceBLL().GetConfigModel();
            
            // The configured size is in kilobytes. With MmsSizes 50, anything over 51200 bytes of
            // parts plus title returns "9" before any file is written.
            if (mmssize > c.MmsSizes * 1024)
            {
                return "9";
            }

            //写文件名
            string midiastr = "mmsfile\\" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".mms";
            // The name is built from the current time down to ten-thousandths of a second, so two
            // saves in the same tick would share a name.
            string sendPath = Common.PubConstant.Path + "clientsite\\" + midiastr;
            mm.Subject = title;
            // The file is saved before the count and balance checks, so it exists on disk even
            // when "5" or "6" is returned below.
            MMFile.Save(sendPath, mm);
            // Normalizes the list. For example "123 45\r\n678-90\n" becomes "123 45,678-90," and
            // then "12345,67890," after dashes, underscores and spaces are removed.
            mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
            // If normalization leaves an empty string, Substring(-1) throws and the outer catch
            // returns "8".
            string lastchar = mobile.Substring(mobile.Length - 1);
            if (lastchar.Equals(",")) mobile = mobile.Substring(0, mobile.Length - 1);

            // Splitting with RemoveEmptyEntries and joining again drops leftover empty entries,
            // such as those from runs of three or more separators, so totalCount counts only
            // non-empty numbers.
            string[] onumbers = mobile.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            mobile = string.Join(",", onumbers);
            // More than 2000 numbers returns "5". For prepaid users (payinfo 0), more numbers than
            // remaining points returns "6", so 100 points with 95 used rejects a list of 6.
            // Postpaid users skip the balance check.
            int totalCount = onumbers.Length;

            //判断个数
            if (totalCount > 2000) return "5";
            //预付费是否用完金额
            else if (u.payinfo == 0 && totalCount > u.mmspoint - u.mmsisusedpoint)
            {
                return "6";
            }
            else
            {
                // Next(10) yields 0–9; addparentmmstask adds 123 to it to seed the number file
                // name.
                Random r = new Random();
                int superadd = r.Next(10);

                int parentmmstaskid = addparentmmstask(mobile, title, sendPath, u, totalCount, superadd, midiastr, mmssize,startime);

                if (parentmmstaskid > 0)
                {
                    // Reloads the user after the deduction so the session copy reflects the new
                    // balance.
                    Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);

                    // A failure while logging is caught here, so it cannot change the code
                    // returned to the caller.
                    try
                    {
                        Common.LogsHelper.Smsi("彩信提交 # 输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 彩信标题:{3} # 提交号码:{4} # 任务ID:{5}",
                            Common.Utils.GetIp(), u.userid, u.account, title, mobile, parentmmstaskid);
                    }
                    catch (Exception ex)
                    {
                        Common.LogsHelper.Error("sendmms.aspx # {0}", ex.Message);
                        Common.LogsHelper.Error("sendmms.aspx # {0}", ex.Source);
                        Common.LogsHelper.Error("sendmms.aspx # {0}", ex.ToString());
                        Common.LogsHelper.Error(ex);
                    }

                    // Uses the balance read before this send. With 100 points, 40 used and 10
                    // numbers it returns "50:" followed by the task id.
                    return (u.mmspoint - u.mmsisusedpoint - totalCount) + ":" + parentmmstaskid;
                }

                // A parent task id of zero or less is reported as "7".
                return "7";
            }
        }
        catch (Exception ex)
        {
            // Any exception during parsing, saving or task creation is logged and reported as "8".
            Common.LogsHelper.Error("sendmms {0} # ", ex.Message);
            Common.LogsHelper.Error("sendmms {0} # ", ex.Source);
            Common.LogsHelper.Error("sendmms {0} # ", ex.ToString());
            return "8";
        }
    }


    /// <summary>
    /// 写入总任务表
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="title"></param>
    /// <param name="u"></param>
    /// <returns></returns>
    private int addparentmmstask(string phones, string title, string MMFilePath, Model.user u, int phonelength, int romdom, string MMFileRelativePath, int mmssize,DateTime startime)
    {

        // 扣点
        string sqlvoucher = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','彩信消费',1," + (u.mmspoint - u.mmsisusedpoint - phonelength) + "," + u.userid + ")";
        // Records the deduction as a voucher row with a negative amount equal to the number count,
        // plus the balance left afterwards. Single quotes in the company name are doubled to fit
        // inside the SQL literal.
        new BLL.TaskBLL().UpdateSql(sqlvoucher);
        // Lists of at most 50 numbers are also merged into the user's whitelist row; larger lists
        // leave the whitelist untouched.
        if (phonelength <= 50)
        {
           
            string[] mobiles = phones.Split(",".ToCharArray());
            Model.white wm=new BLL.WhiteBLL().GetUModel(u.userid);
            string mobile = "";
            if (wm != null)
            {
                mobile = wm.mobile;
                
                for (int i = 0; i < mobiles.Length; i++)
                {
                    // A number is appended only if its text does not already occur anywhere in the
                    // accumulated string, which is a substring test, not an exact match against
                    // each entry.
                    if (!string.IsNullOrEmpty(mobiles[i]) && mobile.IndexOf(mobiles[i]) == -1)
                    {
                        mobile = mobile + "," + mobiles[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < mobiles.Length; i++)
                {
                    if (!string.IsNullOrEmpty(mobiles[i]) && mobile.IndexOf(mobiles[i]) == -1)
                    {
                        mobile = mobile + "," + mobiles[i];
                    }
                }
            }
           

            Model.white w = new Model.white();
            w.userid = u.userid;
            if (wm == null)
            {
                // A new list is built with a leading comma, so Substring(1) removes it before the
                // row is inserted.
                w.mobile = mobile.Substring(1);
                new BLL.WhiteBLL().Add(w);
            }
            else
            {
                w.mobile = mobile;
                new BLL.WhiteBLL().Update(w);
            }
        }
      
  
        // The number file stores one number per line, and its name is seeded with the random value
        // plus 123.
        string url = writePhone(phones.Replace(",", "\r\n"), romdom +123);
        string  ourl=Request.Url.AbsoluteUri;
        string submiturl = Request.Url.AbsolutePath;
        ourl = ourl.Replace(submiturl, "");

        Model.parentmmstask parent = new Model.parentmmstask();
        parent.Mobiles = phones;
        parent.TotalCount = phonelength;
        parent.CtMobiles = "";
        parent.DeductMobiles = "";
        parent.DeductNum = 0;
        parent.ErrMobiles = "";
        parent.CmMobiles = "";
        parent.CuMobiles = "";
        parent.Ctnum = 0;
        parent.Cunum = 0;
        parent.Cmnum = 0;
        parent.Errnum = 0;
        parent.TaskName = title;
        // The absolute path and the URL path below both point at the same file in sendfile.
        parent.NoFilePath = Common.PubConstant.Path + "clientsite\\sendfile\\" + url;
        parent.MMFilePath = MMFilePath;
        parent.UserID = u.userid;
        Model.config conf = getConfigInfo();
        // Users flagged for audit pass automatically when the config status is 1. Otherwise they
        // pass only if their audit threshold covers the count: with auditnum 100, a 150-number
        // task gets IsAudit 0 (pending) and a 100-number task gets 1.
        if (u.isaudit == 1)
        {
            if ((conf.status == 1))
            {
                parent.IsAudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    parent.IsAudit = 0;
                }
                else
                {
                    parent.IsAudit = 1;
                }
            }           
        }
        else
        {
            parent.IsAudit = 1;
        }
        parent.AtTime = startime;
        parent.TotalCount = phonelength;
        parent.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        parent.NoFileRelativePath = Common.PubConstant.WwwneUrl + "sendfile/" + url;
        parent.MMSSize = mmssize;
        parent.ismms = 1;
        // The id returned by Add becomes the task id that send reports back to the caller.
        int parentmmstaskid = new BLL.ParentMMSTaskBLL().Add(parent);
        // Pending tasks trigger a notification mail that uses the same text for subject and body.
        if (parent.IsAudit == 0)
        {
            Common.SmtpMail.SendMail(conf, (u.account + ",彩信数量：" + phonelength + "待审核"), (u.account + ",彩信数量：" + phonelength + "待审核"));
        }
        // An operation log entry is written whether or not the task id returned by Add is
        // positive.
        Model.Log lg = new Model.Log();
        lg.ip = Common.Utils.GetIp();
        lg.content = "提交彩信任务" + parentmmstaskid + "成功";
        lg.userid = u.userid;
        new BLL.LogBLL().Add(lg);

        return parentmmstaskid;
    }

    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="mobile"></param>
    /// <returns></returns>
    private string sendto(string mobile, string mobilelt, string mobileyd, string mobiledx, string taskname, string MMFilePath, string MMFileRelativePath, Model.user u, string startime, int parentmmstaskid)
    {
        // Takes one comma-joined list per carrier and returns "0" when all three succeed, the
        // first non-empty error from sorting, or "8" on an exception.
        try
        {
            string ownerr = "";
            
            int batchnum = mobile.Split(",".ToCharArray()).Length;
            int prionum = 0;
            // Batches of 50 numbers or fewer get priority 1; larger batches get 0.
            if (batchnum <= 50) 
            {
                prionum = 1;
            }
            

            // Each non-empty list is dispatched with its own interface type: mobiledx with 1,
            // mobileyd with 2, mobilelt with 3, in that order. An empty list is skipped.
            if (mobiledx != "")
            {

                ownerr = sorting(startime, mobiledx, taskname, MMFilePath, MMFileRelativePath, u.userid, 1, parentmmstaskid, prionum);

                if (!ownerr.Equals(""))
                    return ownerr;
            }

            if (mobileyd != "")
            {
                ownerr = sorting(startime, mobileyd, taskname, MMFilePath, MMFileRelativePath, u.userid, 2, parentmmstaskid, prionum);
                if (!ownerr.Equals(""))
                    return ownerr;
            }

            if (mobilelt != "")
            {
                ownerr = sorting(startime, mobilelt, taskname, MMFilePath, MMFileRelativePath, u.userid, 3, parentmmstaskid, prionum);
                if (!ownerr.Equals(""))
                    return ownerr;
            }

            return "0";
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("sendmms {0} # ", ex.Message);
            Common.LogsHelper.Error("sendmms {0} # ", ex.Source);
            Common.LogsHelper.Error("sendmms {0} # ", ex.ToString());
            return "8";
        }
    }

    /// <summary>
    /// 主副通道号码分拣
    /// </summary>
    /// <param name="sendTime"></param>
    /// <param name="priority"></param>
    /// <param name="mobile"></param>
    /// <param name="taskname"></param>
    /// <returns></returns>
    private string sorting(string sendTime, string mobile, string taskname, string MMFilePath, string MMFileRelativePath, int userid,  int interfacetype, int parentmmstaskid,int priority)
    {
        // Counts the numbers by splitting on commas, so an empty string still counts as one.
        string[] ownermobile = mobile.Split(",".ToCharArray());

        // interfacetype is passed twice, once as the file-name seed and once as the channel type.
        // This method always returns an empty string.
        addtask(sendTime, mobile, taskname, MMFilePath, MMFileRelativePath, userid, ownermobile.Length, interfacetype, parentmmstaskid, interfacetype, priority);
        return "";
    }

    /// <summary>
    /// 写入主表
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="taskname"></param>
    /// <param name="MMFilePath"></param>
    /// <param name="MMFileRelativePath"></param>
    /// <param name="userid"></param>
    /// <param name="phonelength"></param>
    /// <param name="interfacetype"></param>
    /// <param name="parentmmstaskid"></param>
    /// <param name="priority"></param>
    /// <returns></returns>
    private bool addtask(string sendTime, string phones, string taskname, string MMFilePath, string MMFileRelativePath, int userid, int phonelength, int romdom, int  parentmmstaskid, int interfacetype, int priority)
    {

        // Picks a channel, writes the number file and stores one child task row linked to the
        // parent task id.
        int interfaceid = 0;//默认的通道
        int hasparent=0;
        List<Model.userinterface> u = new BLL.UserBLL().GetInterfaceList(" ismms=1 and userid=" + userid);
        // hasparent becomes 1 when the user has at least one row in their interface list with
        // ismms=1.
        if (u.Count > 0) hasparent = 1;
        BLL.InterfaceBLL cbll = new BLL.InterfaceBLL();
        // The return value of GetMMSInterface is what ends up in interfaceid, since it is assigned
        // after the out argument.
        interfaceid = cbll.GetMMSInterface("", "", userid, hasparent, phonelength, interfacetype, out interfaceid);

        // For types 2 and 3, a zero result first falls back to type 1 and then to the active
        // interface.
        if (interfacetype == 2 || interfacetype == 3)
        {
            //如果判断的是移动或联通，发现为空的话就默认运营商
            if (interfaceid == 0)
            {

                interfaceid = cbll.GetMMSInterface("", "", userid, hasparent, phonelength, 1, out interfaceid);
                if (interfaceid == 0)
                {
                    interfaceid = cbll.GetActiveMMSInterface(out interfaceid);
                }
            }
        }
        else
        {//默认的通道
            // Type 1, and any other type, falls back straight to the active interface.
            if (interfaceid == 0)
            {
                interfaceid = cbll.GetActiveMMSInterface(out interfaceid);
            }
        }

        // The file-name seed is romdom plus the parent task id.
        string url = writePhone(phones, romdom + parentmmstaskid);
        string domain = Common.PubConstant.WwwneUrl ?? "";
        Model.mmstask task = new Model.mmstask();
        task.InterfaceId = interfaceid;
        // An empty sendTime means now; any other text must parse as a DateTime, or the exception
        // escapes this method.
        if (sendTime == "")
        {
            task.AtTime = DateTime.Now;
        }
        else
        {
            task.AtTime = DateTime.Parse(sendTime);
        }
        task.TaskName = taskname;
        task.NoFileRelativePath = (domain + "sendfile/" + url);
        task.NoFilePath = (Common.PubConstant.Path + "clientsite\\sendfile\\" + url);
        task.UserId = userid;
        task.MMFileRelativePath = Common.PubConstant.WwwneUrl + MMFileRelativePath;
        task.MMFilePath = MMFilePath;
        task.Priority = priority;
        task.TotalCount = phonelength;
        task.TaskID = parentmmstaskid;
        // Always returns true once Add has run; failures surface only as exceptions.
        new BLL.MMSTaskBLL().Add(task);
        return true;
    }

    #region 彩信类型转换

    /// <summary>
    /// Compares exact lowercase names; anything other than mp3, midi or wav maps to AUDIO_Default.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getAudioType(string imgtype)
    {
        if (imgtype == "mp3")
        {
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Mp3;
        }
        else if (imgtype == "midi")
        {
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Midi;
        }
        else if (imgtype == "wav")
        {
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Wav;
        }
        else
        {
            return SeldeVan.MMs.MMLib.Mime.AUDIO_Default;
        }
    }


    /// <summary>
    /// Exact lowercase names only. An unrecognized name returns the enum's default value, not a
    /// named image type.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getImgType(string imgtype)
    {
        if (imgtype == "gif")
        {
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Gif;
        }
        else if (imgtype == "png")
        {
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Png;
        }
        else if (imgtype == "jpg")
        {
            return SeldeVan.MMs.MMLib.Mime.IMAGE_Jpg;
        }
        else
        {
            return default(SeldeVan.MMs.MMLib.Mime);
        }
    }

    /// <summary>
    /// Both "plain" and "txt" map to plain text, and any unrecognized name falls through to HTML.
    /// </summary>
    private SeldeVan.MMs.MMLib.Mime getTextType(string imgtype)
    {
        if (imgtype == "xml")
        {
            return SeldeVan.MMs.MMLib.Mime.TEXT_Xml;
        }
        else if (imgtype == "plain")
        {
            return SeldeVan.MMs.MMLib.Mime.TEXT_Plain;
        }
        else if (imgtype == "txt")
        {
            return SeldeVan.MMs.MMLib.Mime.TEXT_Plain;
        }
        else if (imgtype == "richtext")
        {
            return SeldeVan.MMs.MMLib.Mime.TEXT_RichText;
        }
        else
        {
            return SeldeVan.MMs.MMLib.Mime.TEXT_Html;
        }
    }
    private bool getHtmlBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        // Returns true when the lowercased name occurs anywhere in the comma-joined list, so any
        // substring of that list also passes.
        if (("txt,xml,plain,richtext,html").IndexOf(imgtype) != -1)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }
    private bool getImgBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        // Same substring rule as the text check, applied to the image list.
        if (("gif,png,jpg").IndexOf(imgtype) != -1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    private bool getAudioBool(string imgtype)
    {
        imgtype = imgtype.ToLower();
        // Same substring rule, applied to the audio list.
        if (("mp3,midi,wav").IndexOf(imgtype) != -1)
        {
            return true;
        }
        else
        {
            return false;
        }

    }
    #endregion



    /// <summary>
    /// Builds "log", then a timestamp down to ten-thousandths of a second, then the seed, then
    /// ".txt".
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime CurrentTime = DateTime.Now;
        return "log" + CurrentTime.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
 

    /// <summary>
    /// 写入文件
    /// </summary>
    /// <param name="phones"></param>
    private string writePhone(string phones, int rondom)
    {
        // Writes the numbers as given into the sendfile folder under a name from
        // GetSaveFilePath(rondom) and returns that bare name. FileMode.Create replaces any file
        // that already has that name.
        try
        {
            string tmpPath_Log = Common.PubConstant.Path + "clientsite\\sendfile\\";
            string tmpFileName_Log = Common.Utils.GetSaveFilePath(rondom);
            System.IO.FileStream o = new System.IO.FileStream(tmpPath_Log + tmpFileName_Log, System.IO.FileMode.Create);
            System.IO.StreamWriter u = new System.IO.StreamWriter(o);
            u.Write(phones);
            u.Close();
            o.Close();
            return tmpFileName_Log;
        }


        catch (Exception ex)
        {
            Common.LogsHelper.Error("sendmms {0} # ", ex.Message);
            Common.LogsHelper.Error("sendmms {0} # ", ex.Source);
            Common.LogsHelper.Error("sendmms {0} # ", ex.ToString());
            // On failure the error is logged and an empty name is returned, so callers build paths
            // that end at the folder itself.
            return "";
        }
    }


}
