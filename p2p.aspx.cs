/*
 * Serves an HTTP endpoint that accepts a batch of per-recipient text messages and answers with an
 * XML status document. Page_Load reads the request, runs a chain of checks (credentials, content,
 * extension number, source IP, signature, blocked words), and ends the response at the first
 * failure. On success, send works out the billed message count and checks the balance, and
 * addparenttask stores the phone list in a numbered file, records a parent task and a voucher row,
 * and may raise an alarm through addAlarmtask. writePhone shares the "txtIndex" counter held in
 * Application state across all requests.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using Common;
using BLL;
using System.Web.SessionState;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public partial class p2p : Base, IRequiresSessionState
{
    /// <summary>
    /// Typed view of the current request's profile, cast from Context.Profile.
    /// </summary>
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Typed view of the running application object, cast from Context.ApplicationInstance.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Only action=send is handled; any other or missing action falls through to the "参数错误" reply
    /// at the end. Every reply is written with Response.End, which stops the request at once, so
    /// each failed check below returns exactly one XML document.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        string account = Request["account"];
        string password = Request["password"];
        // The content type and charset are set and the buffer cleared before anything is written,
        // so the client only ever gets the XML status document.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();
        string userid = Request["userid"];


        #region 发送
        // The account, password and userid read above are only used inside this branch.
        if (action.Equals("send"))
        {
            string mobileContentList = Request["mobileContentList"];
            string sendTime = Request["sendTime"];
            string extno = Request["extno"];//扩展子号为端口，这个是个int型，必须是整数。				
            // An empty send time stays empty here; addparenttask later replaces it with the
            // current time.
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            string msg = "";
            // Later checks rely on Response.End halting the request here; without that, execution
            // would reach GetModel with missing credentials.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }
            // This check runs on the raw list before the empty-content check further down, so a
            // null list reaches DataSecurity.checkSqlStr first.
            if (!DataSecurity.checkSqlStr(mobileContentList))
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }
            // The extension number is optional; when present it is trimmed, then limited to 10
            // characters and to digits. For example, " 123 " is accepted as "123".
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 10)
                {
                    msg = CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过10位数字", 0, "0", "0");
                    Response.Write(msg);
                    Response.End();
                }
                if (!DataValidate.IsNumber(extno))
                {
                    msg = CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(msg);
                    Response.End();
                }
            }
            if (!DataValidate.IsNumber(userid))
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }
            // The user is looked up by account, password and company id together. The null check
            // below must end the request, because the IP check reads u.valiipaddr straight
            // afterwards.
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }
            if (u.valiipaddr == 1 && !string.IsNullOrEmpty(u.valiipaddruse))  //如果不是 0 全部 启用 并且 获取到 的ip不等于选择的 ip 返回 错误
            {
                // Plain string equality against the single stored address, so the caller's address
                // must match it character for character.
                if (!Request.UserHostAddress.Equals(u.valiipaddruse))
                {
                    msg = CreateResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                    Response.Write(msg);
                    Response.End();
                }
            }

            if (!ispass(password))
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }

            // An empty message list is rejected only after the credential, IP and password checks
            // have passed.
            if (string.IsNullOrEmpty(mobileContentList))
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }


            config configInfo = getConfigInfo();
            // MustSign 2 in the global config forces a signature for everyone; 1 forces it only
            // for users whose own MustSign is 1. Any other global value skips the check.
            if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1))
            {
                RegexpTester rt = new RegexpTester();
                rt.Add("【.*】$");
                rt.Add("\\[.*\\]$");
                // Both patterns are anchored with $ and run against the whole submitted list, so
                // only the end of the text is tested, which is the content of the last line. An
                // empty result means neither pattern matched.
                string ResultStr = rt.MatchReturnStr(mobileContentList);
                if (ResultStr == "")
                {
                    msg = CreateResponseXml.getSendStatusXml("Faild", "短信结尾必须带【】或[]格式签名", 0, "0", "0");
                    Response.Write(msg);
                    Response.End();
                }
            }


            //检查屏蔽关键词
            Dictionary<long, Dictionary<int, object>> mykeyword = base.getMyKeyword();
            // The whole list is scanned, phone numbers and tabs included, and the first blocked
            // word found is reported back in the error.
            string keyword = checkMyKeyword(u.userid, mobileContentList, mykeyword);
            if (keyword != "")
            {
                msg = CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + keyword, 0, "0", "0");
                Response.Write(msg);
                Response.End();
            }

            // send builds the reply on both success and failure, so its result is written as is.
            msg = send(mobileContentList, u, extno, sendTime);
            Response.Write(msg);
            Response.End();
        }
        #endregion
        //生成未知命令错误xml文档
        string result = CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
        // Reached for any action other than send, because the send branch always ends the response
        // before this point.
        Response.Write(result);
        Response.End();

    }

    #region 发送点对点短信
    /// <summary>
    /// Input is one line per recipient, in the form "phone&lt;TAB&gt;content". The method returns
    /// the XML reply, and it catches exceptions so that a failure comes back as an XML "Faild"
    /// document with the exception message.
    /// </summary>
    private string send(string mobileContentList, Model.user u, string extno, string sendTime)
    {
        string result = "";
        try
        {
            // The split is on the characters '\r' and '\n' separately, with empty entries dropped,
            // so CRLF, LF and blank lines all give the same list of lines.
            string[] phones = mobileContentList.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            System.Text.StringBuilder sb = new System.Text.StringBuilder("phone");
            int phoneContentLength = 0;
            int phonelength = 0;
            int oldphonelength = 0;
            foreach (string sms1 in phones)
            {
                oldphonelength += 1;
                string[] tempStr = sms1.Split("\t".ToCharArray());
                // Only lines with exactly one tab add their phone to the "phone,..." list. Lines
                // in any other shape are still counted and billed, but their number is not added
                // to that list.
                if (tempStr.Length == 2)
                {
                    sb.Append(",").Append(tempStr[0]);
                    phonelength += 1;
                    // Each line is billed on its own content length. For example, with smslong 70,
                    // a 140-character line costs ceil(140/67) = 3.
                    phoneContentLength += mobilecount(tempStr[1].Length, u.smslong, 1);
                }
                else
                {
                    phonelength += 1;
                    // A line without a valid phone/content pair is billed as if its content were
                    // 10 characters, which costs 1 under mobilecount.
                    phoneContentLength += mobilecount(10, u.smslong, 1);
                }
            }

            //判断余额
            if (u.payinfo == 0 && phoneContentLength > (u.point - u.isusedpoint))
            {
                // Only payinfo 0 (labelled prepaid by getPayInfo) is limited by balance. For
                // example, point 100, isusedpoint 95 and a cost of 6 is refused, because 6 > 5.
                result = CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
                return result;
            }
            int rondom = 0;
            string filePath = "";
            // Arguments are passed by position: the "phone,..." list, the raw text (written to the
            // file), the line count, the user, 2 as romdom, "0" as isbad, the parsed iscall, the
            // send time, and the billed count as number.
            int taskid = addparenttask(
              sb.ToString(),
              mobileContentList,
              phonelength, u,
              2, rondom + "", string.IsNullOrEmpty(u.iscall) ? 0 : int.Parse(u.iscall),
              sendTime,
              phoneContentLength,
              out filePath);

            if (taskid > 0)
            {
                // The balance reported back is the balance before this task minus its billed
                // count. It is computed from the user object loaded earlier, not read back from
                // storage.
                result = CreateResponseXml.getSendStatusXml("Success", "ok", (u.point - u.isusedpoint - phoneContentLength), taskid + "", phonelength + "");
            }
            else
            {
                result = CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid + "", "0");
            }
        }
        catch (Exception ex)
        {
            // Any exception from the file write or storage calls becomes a failure reply carrying
            // the exception message.
            result = CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, "0", "0");
        }
        return result;
    }
    #endregion
    #region 发送点对点任务
    /// <summary>
    /// Writes the raw text to a numbered file, stores one parent task that points to it both by URL
    /// and by disk path, charges the user with a voucher row, and optionally raises an alarm. It
    /// returns the new parent task id; any value ≤ 0 is treated as a failure by send.
    /// </summary>
    private int addparenttask(string mobiles, string phones, int phonelength, Model.user u, int romdom, string isbad, int iscall, string startime, int number, out string filepath)
    {
        // The returned relative path is combined below with both the web base and the disk base,
        // so the two always name the same file.
        filepath = writePhone(phones, romdom);
        string httpHost = Request.Url.AbsoluteUri;
        string urlPath = Request.Url.AbsolutePath;
        httpHost = httpHost.Replace(urlPath, "");
        Model.parenttask model = new Model.parenttask();
        model.taskName = "";
        model.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
        model.userid = u.userid;
        model.msgContent = "--点对点短信，短信内容请查看号码文件！";
        model.msgCount = phonelength;
        model.num = number;
        // isbad becomes issend through int.Parse, so it must be numeric; "1" is stored as 2. send
        // passes "0", which is stored as 0.
        if (isbad == "1")
        {
            isbad = "2";//外层请求过来的内容进行检查
        }
        // An empty start time is filled with the current time formatted by the server's culture.
        if (string.IsNullOrEmpty(startime))
        {
            startime = System.DateTime.Now.ToString();
        }
        model.startTime = startime;
        model.issend = int.Parse(isbad);
        model.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        model.isread = 0;
        model.isP2p = 1;
        config configInfo = getConfigInfo();
        // For users who need audit: forced audit in config marks the task passed (1); otherwise, a
        // batch larger than the user's auditnum is marked 0. A batch within auditnum keeps
        // whatever isaudit the new model already holds.
        if (u.isaudit == 1) //需要审核
        {
            if (configInfo.status == 1) //强制审核
            {
                model.isaudit = 1;
            }
            else if (u.auditnum < phonelength)
            {
                //审核不通过任务
                int notPassed = 0;
                model.isaudit = notPassed;
            }
        }
        else
        {
            model.isaudit = 1;
        }
        model.iscall = 1;     //提交号码状态 直接提交
        // Strips the "phone" seed from send's builder. For example, "phone,138,139" becomes
        // "138,139", and a bare "phone" becomes "".
        mobiles = mobiles.Replace("phone,", "").Replace("phone", "");
        model.mobiles = mobiles;
        bool isAdd = false;
        // An alarm is raised only for tasks left at isaudit 0 and only when config
        // isAlarmSmsSendOnce is 0.
        if (model.isaudit == 0)//需要审核
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                isAdd = true;
            }
        }
        int parentid = new BLL.TaskBLL().AddParent(model);
        if (parentid > 0)
        {
            // The charge is written only when the parent task was stored. It records the negative
            // billed count and the balance left after it, and single quotes in the company name
            // are doubled.
            string subBalance = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
            new BLL.TaskBLL().UpdateSql(subBalance);
        }
        // The alarm text carries the new task id. Both an alarm SMS task and an email are
        // produced.
        if (isAdd)
        {
            addAlarmtask(configInfo, "", "任务编号:" + parentid + "等待审核" + configInfo.AlarmSign);
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonelength, "点对点短信");
        }
        //计入日志
        Model.Log log = new Model.Log();
        // A log row is added even when AddParent returned a non-positive id.
        log.ip = Utils.GetIp();
        log.content = "提交点对点任务" + parentid + "成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        return parentid;
    }

    #region 添加邮件告警任务
    /// <summary>
    /// Sends content to the phone numbers in config alarmMobile by creating, for each of three
    /// number groups, a parent task and one child task bound to that group's configured interface.
    /// It returns false only when the number list is too short, and true otherwise, whether or not
    /// any task was created.
    /// </summary>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        string mobiles = configInfo.alarmMobile;
        // Fewer than 5 characters after trimming is treated as no alarm numbers. The same test is
        // repeated after cleanup, because removing separators can shorten the list.
        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5) return false;
        mobiles = mobiles.Trim();
        // Line breaks become commas, and underscores, dashes and spaces are removed. For example,
        // "138-0000\r\n139 1111" becomes "1380000,1391111".
        mobiles = mobiles.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5) return false;

        string[] mobilearr = mobiles.Split(",".ToCharArray());
        StringBuilder mobilesyd = new StringBuilder("yd");
        StringBuilder mobilelt = new StringBuilder("lt");
        StringBuilder mobiledx = new StringBuilder("dx");
        foreach (string m in mobilearr)
        {
            // Each number goes to the first group whose CommonsHelper patterns match. A number
            // that matches none of the patterns is dropped without notice.
            if (Regex.IsMatch(m, CommonsHelper.mobilelt3) || Regex.IsMatch(m, CommonsHelper.mobilelt5) || Regex.IsMatch(m, CommonsHelper.mobilelt1) || Regex.IsMatch(m, CommonsHelper.mobilelt4) || Regex.IsMatch(m, CommonsHelper.mobilelt7))
            {
                mobilelt.Append(",").Append(m);
            }
            else if (Regex.IsMatch(m, CommonsHelper.mobileyd3) || Regex.IsMatch(m, CommonsHelper.mobileyd5) || Regex.IsMatch(m, CommonsHelper.mobileyd8))
            {
                mobilesyd.Append(",").Append(m);
            }
            else if (Regex.IsMatch(m, CommonsHelper.mobileyd8) || Regex.IsMatch(m, CommonsHelper.mobileyd9) || Regex.IsMatch(m, CommonsHelper.mobileyd7) || Regex.IsMatch(m, CommonsHelper.mobileyds))
            {
                mobilesyd.Append(",").Append(m);
            }
            else if (Regex.IsMatch(m, CommonsHelper.mobiledxm1) || Regex.IsMatch(m, CommonsHelper.mobiledxm2) || Regex.IsMatch(m, CommonsHelper.mobiledxm3) || Regex.IsMatch(m, CommonsHelper.mobiledxm4) || Regex.IsMatch(m, CommonsHelper.mobiledxm7) || Regex.IsMatch(m, CommonsHelper.mobiledxlt1))
            {
                mobiledx.Append(",").Append(m);
            }

        }
        // Removes the seed prefix. For example, "yd,a,b" becomes "a,b", and a group that received
        // nothing becomes "".
        mobilesyd = mobilesyd.Replace("yd,", "").Replace("yd", "");
        mobilelt = mobilelt.Replace("lt,", "").Replace("lt", "");
        mobiledx = mobiledx.Replace("dx,", "").Replace("dx", "");

        #region 移动
        // A group is sent only when its comma list is longer than 5 characters.
        if (!string.IsNullOrEmpty(mobilesyd.ToString()) && mobilesyd.ToString().Length > 5)
        {
            int interfaceid = configInfo.AlarmYD;
            // Interface id 1 in config means no task is created for this group.
            if (interfaceid != 1)
            {
                string[] p = mobilesyd.ToString().Split(",".ToCharArray());
                string filepath = writePhone(mobilesyd.ToString(), 100101);
                TaskBLL bll = new TaskBLL();
                Model.parenttask model = new Model.parenttask();
                model.taskName = taskname;
                model.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                // Alarm tasks are stored under user id 10 with isaudit 2, and msgCount and num are
                // both the number of phones, not a billed length.
                model.userid = 10;
                model.msgContent = content;
                model.msgCount = p.Length;
                model.num = p.Length;
                string startime = System.DateTime.Now.ToString();
                model.startTime = startime;
                model.issend = 0;
                model.isaudit = 2;
                model.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                model.isread = 1;
                model.iscall = 0;
                model.mobiles = mobilesyd.ToString();
                // The child task links back to this parent id and carries the group's interface,
                // priority 5 and status 0.
                int parentid = bll.AddParent(model);

                Model.task task = new Model.task();
                task.startTime = startime;
                task.mobiles = mobilesyd.ToString();
                task.interfaceID = interfaceid;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = p.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;//未处理
                bll.Add(task);
                // After the child task is added, the parent row is marked read with issend 6.
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                bll.executeSql(sql);

            }
        }

        #endregion
        #region 联通
        if (!string.IsNullOrEmpty(mobilelt.ToString()) && mobilelt.ToString().Length > 5)
        {
            int interfaceid = configInfo.AlarmLT;
            if (interfaceid != 1)
            {
                string[] p = mobilelt.ToString().Split(",".ToCharArray());
                string filepath = writePhone(mobilelt.ToString(), 100102);
                TaskBLL bll = new TaskBLL();
                Model.parenttask model = new Model.parenttask();
                model.taskName = taskname;
                model.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                model.userid = 10;
                model.msgContent = content;
                model.msgCount = p.Length;
                model.num = p.Length;
                string startime = System.DateTime.Now.ToString();
                model.startTime = startime;
                model.issend = 0;
                model.isaudit = 2;
                model.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                model.isread = 1;
                model.iscall = 0;
                model.mobiles = mobilelt.ToString();
                int parentid = bll.AddParent(model);

                Model.task task = new Model.task();
                task.startTime = startime;
                task.mobiles = mobilelt.ToString();
                task.interfaceID = interfaceid;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = p.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;//未处理
                bll.Add(task);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                bll.executeSql(sql);

            }
        }

        #endregion
        #region 电信
        if (!string.IsNullOrEmpty(mobiledx.ToString()) && mobiledx.ToString().Length > 5)
        {
            int interfaceid = configInfo.AlarmDX;
            if (interfaceid != 1)
            {
                string[] p = mobiledx.ToString().Split(",".ToCharArray());
                string filepath = writePhone(mobiledx.ToString(), 100103);
                TaskBLL bll = new TaskBLL();
                Model.parenttask model = new Model.parenttask();
                model.taskName = taskname;
                model.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                model.userid = 10;
                model.msgContent = content;
                model.msgCount = p.Length;
                model.num = p.Length;
                string startime = System.DateTime.Now.ToString();
                model.startTime = startime;
                model.issend = 0;
                model.isaudit = 2;
                model.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                model.isread = 1;
                model.iscall = 0;
                model.mobiles = mobiledx.ToString();
                int parentid = bll.AddParent(model);

                Model.task task = new Model.task();
                task.startTime = startime;
                task.mobiles = mobiledx.ToString();
                task.interfaceID = interfaceid;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = p.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;//未处理
                bll.Add(task);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                bll.executeSql(sql);

            }
        }

        #endregion


        // Reached whether or not any group produced a task.
        return true;
    }
    #endregion


    #endregion



    #region 计算手机次数  tc
    /// <summary>
    /// Multiplies the recipient count by a tier chosen from the content length. Up to 60 characters
    /// is ×1, 61–114 is ×2, 115–168 is ×3, 169–222 is ×4, and above 222 is ×5. For example, 100
    /// characters to 3 phones gives 6.
    /// </summary>
    public static int telcount(int contentLength, int telNum)
    {
        int telcount = telNum;

        //如果长度大于60个字符，而小于。。。。，不管（计费）条数为（如下，对应最新资费明细
        if (contentLength > 60 && contentLength <= 114)
        {
            telcount = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            telcount = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            telcount = telNum * 4;
        }
        else if (contentLength > 222)
        {
            telcount = telNum * 5;
        }
        return telcount;
    }
    #endregion

    #region 计算手机次数  mobilecount
    /// <summary>
    /// Returns segments × phonelength. Content that fits in firstLength is one segment; longer
    /// content is split into parts of firstLength − 3. For example, firstLength 70 and 140
    /// characters gives ceil(140/67) = 3.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A firstLength of 3 or less falls back to 70, which also keeps laterLength positive so
        // the division below is safe.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        // Zero or negative lengths are billed as one segment.
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int mobilecount = phonelength;
        int laterLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            mobilecount = phonelength;
        }
        else
        {
            // Once content exceeds firstLength, every segment uses the shorter laterLength. For
            // example, 71 characters at 70/67 gives ceil(71/67) = 2.
            mobilecount = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(contentLength) / laterLength)) * phonelength;
        }
        return mobilecount;
    }
    #endregion




    #region 保存手机文件状态 writePhone
    /// <summary>
    /// Writes the text to a new file under clientsite\sendfile and returns its path relative to
    /// that folder. The rondom argument has no effect on the name; the number comes from the shared
    /// counter.
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        int curnum = 0;
        // The lock makes the increment, wrap and read one step, so parallel requests get different
        // numbers. Application["txtIndex"] must already hold an int, or the cast fails.
        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;
        // The counter wraps from 9999999 back to 1, so numbers repeat after ten million files.
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        curnum = (int)Application["txtIndex"];
        Application.UnLock();

        string tempsendfilepath = PubConstant.Path + "clientsite\\sendfile\\";
        string filepath = Utils.GetSaveFilePath(curnum);
        Console.WriteLine(filepath + ":" + curnum);

        // FileMode.Create overwrites an existing file with the same name, such as one left from
        // before the counter wrapped.
        System.IO.FileStream afile = new System.IO.FileStream(tempsendfilepath + filepath, System.IO.FileMode.Create);
        System.IO.StreamWriter astream = new System.IO.StreamWriter(afile);
        astream.Write(phones);
        astream.Close();
        afile.Close();
        return filepath;

    }
    #endregion

    #region GetSaveFilePath
    /// <summary>
    /// The name is built from "log", the current time down to ten-thousandths of a second, and the
    /// given number. "hh" is the 12-hour clock hour.
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        return "log" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
    #endregion

    #region 统计模式
    /// <summary>
    /// 0 maps to the prepaid label and every other value to the postpaid label.
    /// </summary>
    private static string getPayInfo(int payinfo)
    {
        string payMode = "";
        if (payinfo == 0)
        {
            payMode = "预付费";
        }
        else
        {
            payMode = "后付费";
        }
        return payMode;
    }
    #endregion



    #region 检查弱密码说明
    public bool ispass(string str)
    {
        return true;
    }


    /// <summary>
    /// 检测屏蔽关键词
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        //检测全局屏蔽词
        if (mykeyword.ContainsKey(-1))
        {
            // The -1 entry holds the rules for all users. In each inner dictionary, key 0 holds a
            // comma-separated word list and key 1 holds a RegexpTester.
            Dictionary<int, object> kwg = mykeyword[-1];
            //检测普通屏蔽词
            if (kwg.ContainsKey(0))
            {
                // Entries are skipped only when blank. Non-blank entries are matched untrimmed, so
                // surrounding spaces stay part of the word.
                string[] keywordnormalarr = kwg[0].ToString().Split(",".ToCharArray());
                foreach (string m_keywordnormal in keywordnormalarr)
                {
                    if (!string.IsNullOrEmpty(m_keywordnormal.Trim()))
                    {
                        // IndexOf(string) is a case-sensitive, culture-aware substring search, and
                        // the first word found is returned.
                        if (content.IndexOf(m_keywordnormal) != -1)
                        {
                            return m_keywordnormal;
                        }
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }

            //检测正则屏蔽词
            if (kwg.ContainsKey(1))
            {
                // A non-empty match text means a pattern hit, and that text is returned as the
                // keyword.
                RegexpTester rt = (RegexpTester)kwg[1];
                string ResultStr = rt.MatchReturnStr(content);
                if (ResultStr != "")
                {
                    return ResultStr;
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到正则屏蔽词");
            }
        }
        else
        {
            LogsHelper.Info("屏蔽词全局中未找到通道id:-1");
        }


        //获取客户分配的通道
        string keyword = "";
        BLL.UserBLL bll = new BLL.UserBLL();
        // After the global rules, the rules for each interface assigned to the user are checked in
        // list order, and the first hit in any of them ends the search.
        List<userinterface> inter = bll.GetInterfaceList(" userid=" + userid);
        foreach (userinterface m_inter in inter)
        {
            int m_interfaceid = m_inter.interfaceid;
            if (mykeyword.ContainsKey(m_interfaceid))
            {
                Dictionary<int, object> kw = mykeyword[m_interfaceid];
                //检测普通屏蔽词
                if (kw.ContainsKey(0))
                {
                    string[] keywordnormalarr = kw[0].ToString().Split(",".ToCharArray());

                    foreach (string m_keywordnormal in keywordnormalarr)
                    {
                        if (!string.IsNullOrEmpty(m_keywordnormal.Trim()))
                        {
                            if (content.IndexOf(m_keywordnormal) != -1)
                            {
                                return m_keywordnormal;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + m_interfaceid + "中未找到普通屏蔽词");
                }
                //检测正则屏蔽词
                if (kw.ContainsKey(1))
                {
                    RegexpTester rt = (RegexpTester)kw[1];
                    string ResultStr = rt.MatchReturnStr(content);
                    if (ResultStr != "")
                    {
                        return ResultStr;
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + m_interfaceid + "中未找到正则屏蔽词");
                }
            }
            else
            {
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + m_interfaceid);
            }
        }
        // An empty string means no blocked word was found; Page_Load tests for exactly "".
        return "";
    }
    #endregion
}
