/*
 * Serves an HTTP SMS endpoint that answers every request with XML. action=send checks an account's
 * message and numbers and queues a send task, action=overage reports the account's balance, and
 * any other action gets a parameter-error reply. For send, Page_Load runs a chain of checks:
 * credentials, characters, length, signature placement, blocked words and required text. Then send
 * counts the billable messages and enforces number limits and balance. Finally addparenttask
 * records a charge, writes the number list to a file through writePhone and stores the parent
 * task. When that task waits for review and the config allows it, addAlarmtask queues alert
 * messages to the configured alarm numbers, split into three groups, and an email is sent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

using Common;
using Model;
using BLL;

/// <summary>
/// Page class whose helpers read the current Request and Application state; getConfigInfo and
/// getMyKeyword come from Common.Base.
/// </summary>
public class SmsPage : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes an empty string, so the Equals calls below never run on null
        // and such a request falls through to the parameter-error reply.
        string action = Request["action"];

        if (string.IsNullOrEmpty(action))
        {
            action = string.Empty;
        }

        string account = Request["account"];
        string password = Request["password"];

        // Every branch writes a single XML document, so the content type and charset are set once
        // and any buffered output is cleared before the first write.
        this.Response.ContentType = "text/xml";
        this.Response.Charset = "UTF-8";
        this.Response.Clear();

        string userid = Request["userid"];
        if (action.Equals("send"))
        {
            string mobile = Request["mobile"];
            string content = Request["content"];
            string sendTime = Request["sendTime"];

            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
          
            string responseXml = "";

            // Response.End stops the request after the error XML is written, so each failed check
            // below ends processing. Later steps rely on the earlier checks having passed; for
            // example, u is non-null once the lookup check is past.
            if (string.IsNullOrEmpty(account)||string.IsNullOrEmpty(password)||string.IsNullOrEmpty(userid))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild","用户名或密码不能为空", 0, "0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            // checkSqlStr screens both content and mobile, and a rejection of either reports the
            // same message.
            if (!DataSecurity.checkSqlStr(content))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            if (!DataSecurity.checkSqlStr(mobile))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            UserBLL bll = new UserBLL();
            // The account is looked up by account, password and userid together; null means no
            // match and ends the request.
            Model.user u = bll.GetModel(account, password, userid);
            if (u == null)
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
             if (string.IsNullOrEmpty(mobile))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            Model.config configInfo= getConfigInfo();
            if (string.IsNullOrEmpty(content))
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }

            // The length limit depends on the account: islongsms 1 uses the site-wide smslongs,
            // and any other value uses the account's own smslong. For example, with smslong 70 a
            // 71-character message is rejected here.
            if (u.islongsms == 1)
            {
                if (content.Length > configInfo.smslongs)
                {
                    responseXml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能大于"+configInfo.smslongs+"字符", 0,"0","0");
                    this.Response.Write(responseXml);
                    this.Response.End();
                }
            }
            else if(content.Length > u.smslong)
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }

            // sendForceSignLocs decides where the 【】 signature must sit: 1 at the end, 2 at the
            // start, any other value anywhere. Config MustSign 2 takes the config's location (1, 2
            // or 3, else 4). MustSign 1 or a null config gives 3, which hands the choice to the
            // account. Any other MustSign leaves 0.
            int sendForceSignLocs = 0;
            if (configInfo != null)
            {
                if (configInfo.MustSign == 2)
                {
                    if (configInfo.sendForceSignLocs == 1)
                    {
                        sendForceSignLocs = 1;
                    }
                    else if (configInfo.sendForceSignLocs == 2)
                    {
                        sendForceSignLocs = 2;
                    }
                    else if (configInfo.sendForceSignLocs == 3)
                    {
                        sendForceSignLocs = 3;
                    }
                    else
                    {
                        sendForceSignLocs = 4;
                    }
                }
                else if (configInfo.MustSign == 1)
                {
                    sendForceSignLocs = 3;
                    
                }
            }
            else
            {
                sendForceSignLocs = 3;
            }
            // 3 is resolved to the account's own preference: 2 or 1 are kept, anything else
            // becomes 0. Example: config MustSign 1 with account sendForceSignLocs 2 gives 2, so
            // the signature must open the message. 4 is not remapped and takes the "anywhere" path
            // below, as 0 does.
            if (sendForceSignLocs == 3)
            {
                if (u.sendForceSignLocs == 2)
                {
                    sendForceSignLocs = 2;
                }
                else if (u.sendForceSignLocs == 1)
                {
                    sendForceSignLocs = 1;
                }
                else
                {
                    sendForceSignLocs = 0;
                }
            }
            // Signature checks apply when the config demands a signature for every account
            // (MustSign 2), or when the config leaves it per account (1) and this account has
            // MustSign 1.
            if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1))
            {
                string _tmpStr = "";
                string sign = "";
                // regexpTester1 only decides whether a bracketed signature exists anywhere.
                // regexpTester then gets the location-specific pattern, and _tmpStr gets the
                // matching error text.
                RegexpTester regexpTester1 = new RegexpTester();
                regexpTester1.Add("【.*】");
                sign = regexpTester1.MatchReturnStr(content);
                RegexpTester regexpTester = new RegexpTester();
                if (sendForceSignLocs == 2)
                {
                    regexpTester.Add("^【.*】");
                    _tmpStr = "短信开头必须带【】格式签名";
                }
                else if (sendForceSignLocs == 1)
                {
                    regexpTester.Add("【.*】$");
                    _tmpStr = "短信结尾必须带【】格式签名";
                }
                else
                {
                    regexpTester.Add("【.*】");
                    _tmpStr = "短信必须带【】格式签名";
                }
                // Content with no signature anywhere is rejected even when automatic placement is
                // enabled, since there is nothing to move.
                if (string.IsNullOrEmpty(sign))
                {
                    responseXml = CreateResponseXml.getSendStatusXml("Faild", _tmpStr, 0,"0","0");
                    this.Response.Write(responseXml);
                    this.Response.End();
                }
                // sign is recomputed with the location pattern; an empty result means a signature
                // exists but is not where required.
                sign = regexpTester.MatchReturnStr(content);
                string strRegex = "^(【.*】)([\\s\\S]*)$";
                string replacement = "$2$1";
                if (sign == "")
                {
                    // Automatic placement is on when the config enables it globally (1), or defers
                    // to the account (2) and the account has it on. Otherwise the misplaced
                    // signature is rejected with the location message.
                    if (configInfo.sendForceSignAuto == 1 || (configInfo.sendForceSignAuto == 2 && u.sendForceSignAuto == 1))
                    {
                        //短信加签名
                        if (sendForceSignLocs == 1)
                        {
                            // End required: a leading signature is moved to the end by swapping
                            // the two groups, e.g. "【Shop】Hello" becomes "Hello【Shop】". Content
                            // that does not begin with 【 does not match and is left as it is.
                            strRegex = "^(【.*】)([\\s\\S]*)$";
                            replacement = "$2$1";
                            content = Regex.Replace(content, strRegex, replacement);
                        }
                        else if (sendForceSignLocs == 2)
                        {
                            // Start required: a trailing signature is moved to the front, e.g.
                            // "Hello【Shop】" becomes "【Shop】Hello". Content that does not end with
                            // 】 is left as it is.
                            strRegex = "^([\\s\\S]*)(【.*】)$";
                            replacement = "$2$1";
                            content = Regex.Replace(content, strRegex, replacement);
                        }
                    }
                    else
                    {
                        responseXml = CreateResponseXml.getSendStatusXml("Faild", _tmpStr, 0,"0","0");
                        this.Response.Write(responseXml);
                        this.Response.End();
                    }
                
                }
            }
            // Blocked words are checked after signature placement, so they see the final text; the
            // first hit found is echoed back in the error.
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
           string tmpupc= checkMyKeyword(u.userid, content,mykeyword);
            if (tmpupc != "")
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词："+tmpupc, 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }

            // opflags records the required-text check. "1" means the content passes: no list is
            // configured, the check is not enabled for this account, or the content contains a key
            // of containstextusedtextdic. "0" means it failed. A failure is rejected when
            // containstextsends is 0. When it is 1, the failure becomes "2", which addparenttask
            // maps to isaudit 0. Any other value lets "0" through unchanged.
            string opflags = "0";
            if (configInfo.containstextusedtextdic != null && configInfo.containstextusedtextdic.Count > 0)
            {
                if (configInfo.containstextused == 1 || (configInfo.containstextused == 2 && u.containstextused == 1))
                {
                    foreach (KeyValuePair<string, string> kvp in configInfo.containstextusedtextdic)
                    {
                        if (content.Contains(kvp.Key))
                        {
                            opflags = "1";
                            break;
                        }
                    }
                }
                else
                {
                    opflags = "1";
                }
            }
            else
            {
                opflags = "1";
            }

            if (opflags == "0" && configInfo.containstextsends == 0)
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild","短信内容不符合标准，请修正后提交或联系客服", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            else if (opflags == "0" && configInfo.containstextsends == 1)
            {
                opflags = "2";
            }
            int isbad = 0;

            // Line breaks between numbers become commas, the separator send splits on, and
            // apostrophes are removed from the list.
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");

            // isbad is 0 on this path. send builds the final XML for both success and failure and
            // does not end the response itself.
            responseXml = send(mobile, content,  u, "" + isbad + "", sendTime, configInfo, opflags);
            // A failure while logging is caught and logged in detail, so the reply below is still
            // written.
            try
            {
                LogsHelper.Smsi("输出信息 # 平台提交--输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(),userid, account, content, mobile, responseXml);
            }
            catch (Exception e1)
            {
                LogsHelper.Error("sms.aspx # {0}", e1.Message);
                LogsHelper.Error("sms.aspx # {0}", e1.Source);
                LogsHelper.Error("sms.aspx # {0}", e1.ToString());
                LogsHelper.Error(e1);
            }
            this.Response.Write(responseXml);
            this.Response.End();
            return;
        }
        else if (action.Equals("overage"))
        {
            // Balance query: it needs the same three credentials as send and replies with the
            // pay-type label, the remaining points (point minus isusedpoint) and the total points.
            // Example: point 1000 and isusedpoint 250 give "750" and "1000".
            string responseXml = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                responseXml = CreateResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "","0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            UserBLL bll = new UserBLL();
            Model.user u = bll.GetModel(account, password, userid);

            if (u == null)
            {
                responseXml = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0,"0","0");
                this.Response.Write(responseXml);
                this.Response.End();
            }
            responseXml = CreateResponseXml.getOverageStatusXml("Sucess", "", getPayInfo(u.payinfo),u.point-u.isusedpoint+"",u.point+"");
            this.Response.Write(responseXml);
            this.Response.End();
            return;
        }
        else
        {
            // Any action other than send or overage, including a missing one, gets this reply.
            string responseXml = CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0,"0","0");
            this.Response.Write(responseXml);
            this.Response.End();
        }

    }
    /// <summary>
    /// Turns a checked request into a queued task and returns the XML reply. It counts billable
    /// messages, applies number-count limits and the balance check, then calls addparenttask. A
    /// positive task id yields Success with the projected balance, the task id and the number
    /// count. Any exception inside, such as a non-numeric telephonenumber, comes back as a Faild
    /// reply carrying its message instead of propagating.
    /// </summary>
    private  string send(string mobile, string content,  Model.user u, string isbad, string startime, Model.config configInfo, string opflags)
    {
        try
        {
            // telephonenumber is how many of the submitted entries are landlines billed by
            // telcount; it defaults to 0 when the request omits it.
            string telephonenumber = "0";
            if (Request["mobilenumber"] != null)
            {
                string mobilenumber = Request["mobilenumber"];
            }
            if (Request["countnumber"] != null)
            {
                string countnumber = Request["countnumber"];
            }
            if (Request["telephonenumber"] != null)
            {
                telephonenumber = Request["telephonenumber"];
            }
            // One trailing comma is dropped so Split does not yield an empty last entry that would
            // be counted and billed as a number.
            string lastChar = mobile.Substring(mobile.Length - 1);
            if (lastChar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            int phonelength = phonearray.Length;
            int telNum = int.Parse(telephonenumber);
            // The landline count must lie between 0 and the number of entries, inclusive.
            if (telNum < 0 || telNum > phonelength)
            {
                return CreateResponseXml.getSendStatusXml("Faild", "固话号码数错误", 0, "0","0");
            }
            // The billable count splits the entries: mobiles are billed by the account's smslong,
            // landlines by fixed bands. Example: 10 entries, telNum 3, a 100-character message and
            // smslong 70. mobilecount gives ceil(100/67)*7 = 14 and telcount gives 3*2 = 6, so
            // number is 20.
            int number = mobilecount(content.Length, u.smslong, phonelength - telNum);
            number+=telcount(content.Length, telNum);

            // UseMinMax 0 disables the limits; 1 takes them from the account, and any other value
            // from the config. A limit of 0 means no bound on that side. The limits compare the
            // entry count, not the billable count.
            if (configInfo.UseMinMax != 0)
            {
                int MinNum = 0;
                int MaxNum = 0;
                if (configInfo.UseMinMax == 1)
                {
                    MinNum = u.MinNum;
                    MaxNum = u.MaxNum;
                }
                else
                {
                    MinNum = configInfo.MinNum;
                    MaxNum = configInfo.MaxNum;
                }
                if (MinNum != 0 && phonearray.Length < MinNum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild","提交号码数小于最小号码数" + MinNum + "，请增加号码后提交", 0, "0","0");
                }
                if (MaxNum != 0 && phonearray.Length > MaxNum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild","提交号码数大于最大号码数" + MaxNum + "，请减少号码后提交", 0, "0","0");
                }
            }
            // Only payinfo 0 accounts, labelled prepaid by getPayInfo, are refused when the
            // billable count exceeds point minus isusedpoint. Other accounts are not checked
            // against their balance here.
            if (u.payinfo == 0 && number > (u.point- u.isusedpoint))
            {
                return CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0","0");
            }
            // An empty iscall on the account is passed as 0; a non-numeric one throws and ends in
            // the catch below.
            int iscall = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {
                iscall = int.Parse(u.iscall);
            }
            string filepath = "";
            int taskid = addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, "" + isbad + "", iscall, startime, number, configInfo, opflags,out  filepath);
            if (taskid > 0)
            {
                int sumphone = phonearray.Length;
                // The reported balance uses the account as loaded before the voucher insert, minus
                // this task's billable count.
                return CreateResponseXml.getSendStatusXml("Success", "ok", (u.point-u.isusedpoint - number), taskid+"", sumphone+"");
            }
            else
            {
                return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid+"", phonearray.Length+"");
            }
        }
        catch (Exception e)
        {
            return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + e.Message, 0, "0","0");
        }
    }

    /// <summary>
    /// Doubles single quotes so a value can sit inside a quoted SQL string literal; null is
    /// returned as null.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    //----------添加任务
    private int addparenttask(string phones, string[] phonearray, string content, Model.user u, int phonelength, int romdom, string isbad, int iscall, string startime, int number, Model.config configInfo, string opflags, out string filepath)
    {
        // Charges the account first: a voucher row with a negative amount equal to the billable
        // count and the balance left after it, written before the task exists. Then the number
        // list is written to a file, the parent task is built and stored, and its id is returned.
        // filepath comes back as the task's local file path.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + EscapeSql(u.company) + "','消费',0," + ((u.point - u.isusedpoint) - number) + "," + u.userid + ")";

        TaskBLL bll = new TaskBLL();
        bll.UpdateSql(sql);
        filepath = writePhone(phones, romdom);
        string webUrl = this.Request.Url.AbsoluteUri;
        string url = this.Request.Url.AbsolutePath;
        webUrl = webUrl.Replace(url, "");
        Model.parenttask parentTask = new Model.parenttask();
        // The number file is stored twice: as a URL under PubConstant.WwwneUrl in filepath, and as
        // a disk path under PubConstant.Path in fileurl.
        string path = PubConstant.WwwneUrl;
        parentTask.taskName = "";
        parentTask.filepath =  path + "sendfile/" + filepath;
        parentTask.userid = u.userid;
        parentTask.msgContent = content;
        parentTask.msgCount = phonelength;
        parentTask.num = number;
        // isbad "1" is stored as issend 2; any other value is stored as its own number, so "0"
        // gives issend 0 and a non-numeric value throws.
        if (isbad == "1")
        {
            isbad = "2";
        }
        // No scheduled time means now, in the server's default date and time format.
        if (string.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        parentTask.startTime = startime;
        parentTask.issend = int.Parse(isbad);
        parentTask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        parentTask.isread = 0;
        parentTask.Extno = "";
        // opflags "2" (required text missing) gives isaudit 0. Otherwise only accounts with
        // isaudit 1 can get 0. Config status 1 gives 1, and more entries than auditnum gives 0.
        // With isaccumulate 1, this batch plus the msgcount of the same content sent by this
        // account in the last previoustime hours is compared to accumulate. Example: accumulate
        // 1000, 900 already sent and 200 now gives 1100 > 1000, so 0. Every other path gives 1.
        if (opflags == "2")
        {
            parentTask.isaudit = 0;
        }
        else
        {
            if (u.isaudit == 1)
            {
                if (configInfo.status == 1)
                {
                    parentTask.isaudit = 1;
                }
                else if (u.auditnum < phonelength)
                {
                    //用户超限审核
                    int isaudit1 = 0;
                    parentTask.isaudit = isaudit1;
                }
                else if (u.isaccumulate == 1)
                {
                    //用户积累审核
                    string summsgCount1 = bll.GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + EscapeSql(content) + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                    // ISNULL makes the query return 0 when no earlier task matches; the empty
                    // check covers a blank scalar result.
                    if (string.IsNullOrEmpty(summsgCount1))
                    {
                        summsgCount1 = "0";
                    }
                    string summsgCount2 = "0";
                    int summsgCount = int.Parse(summsgCount1) + int.Parse(summsgCount2);
                    if ((summsgCount + phonelength) > u.accumulate)
                    {
                        //用户累计审核
                        int isaudit2 = 0;
                        parentTask.isaudit = isaudit2;
                    }
                    else
                    {
                        parentTask.isaudit = 1;
                    }
                }
                else
                {
                    parentTask.isaudit = 1;
                }
            }
            else
            {
                parentTask.isaudit = 1;
            }
        }
        parentTask.iscall = 1;
        parentTask.mobiles = phones;
       
        //---------------审核短信
        bool isaudit = false;
        // isaudit 0 triggers the waiting-for-review alarm and email unless isAlarmSmsSendOnce is
        // nonzero. They are sent after AddParent so the alarm text can carry the new task id.
        if (parentTask.isaudit == 0)
        {
            if(configInfo.isAlarmSmsSendOnce==0)
            {
                isaudit = true;
            }
        }
        int id = bll.AddParent(parentTask);
        if (isaudit)
        {
            addAlarmtask(configInfo, "", "任务编号:" + id + "等待审核" + configInfo.AlarmSign);
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }
        // The out value is replaced by the full local path, not the bare file name that writePhone
        // returned.
        filepath = parentTask.fileurl;
        //日志record
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交任务" + id + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);
        return id;
    }


    /// <summary>
    /// Queues the alert content to the numbers in configInfo.alarmMobile. The list is normalised,
    /// each number is sorted into one of three groups by the CommonsHelper patterns, and each
    /// non-empty group gets its own parent task and child task on the interface id configured for
    /// that group. Returns false only when the list is blank or shorter than 5 characters before or
    /// after normalising; otherwise it returns true, even if no task was created.
    /// </summary>
    private bool addAlarmtask(Model.config configInfo,string taskname,string content)
    {
        string mobile = configInfo.alarmMobile;
        if (mobile == null || mobile.Trim() == "" || mobile.Trim().Length < 5)
        {
            return false;
        }
        mobile = mobile.Trim();
        // Line breaks become commas, and dashes, underscores and spaces are removed, which can
        // shorten the text, so the length check is repeated.
        mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (mobile == null || mobile.Trim() == "" || mobile.Trim().Length < 5)
        {
            return false;
        }
        string[] mobileArray = mobile.Split(",".ToCharArray());
        // Each builder starts with a marker so every append can add ",number"; the marker and its
        // first comma are stripped afterwards. Example: "yd,a,b" becomes "a,b", and an untouched
        // "yd" becomes empty.
        StringBuilder ydList = new StringBuilder("yd");
        StringBuilder ltList = new StringBuilder("lt");
        StringBuilder dxList = new StringBuilder("dx");
        // The lt patterns are tried first, then yd, then dx, so a number matching patterns of
        // several groups goes to the first one. Numbers matching none are dropped.
        foreach (string tmpMobile in mobileArray)
        {
            //删除不是号码的部分
            if (Regex.IsMatch(tmpMobile, CommonsHelper.mobilelt3)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobilelt5)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobilelt1)
                 || Regex.IsMatch(tmpMobile, CommonsHelper.mobilelt4)
                   || Regex.IsMatch(tmpMobile, CommonsHelper.mobilelt7)
                )
            { //联通
                ltList.Append(",").Append(tmpMobile);
            }
            else if (Regex.IsMatch(tmpMobile, CommonsHelper.mobileyd3)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobileyd5)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobileyd8)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobileyd9)
                 || Regex.IsMatch(tmpMobile, CommonsHelper.mobileyd7)
                  || Regex.IsMatch(tmpMobile, CommonsHelper.mobileyds))
            {
                //移动
                ydList.Append(",").Append(tmpMobile);
            }
            else if (Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxm1)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxm2)
                || Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxm4)
                 || Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxm7)
                 || Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxm3)
                 || Regex.IsMatch(tmpMobile, CommonsHelper.mobiledxlt1))
            {
                dxList.Append(",").Append(tmpMobile);
            }
        }//end foreach
        ydList = ydList.Replace("yd,", "").Replace("yd", "");
        ltList = ltList.Replace("lt,", "").Replace("lt", "");
        dxList = dxList.Replace("dx,", "").Replace("dx", "");

        // A group is sent only if its text exceeds 5 characters and its configured interface id
        // (AlarmYD here) is not 1. The parent task is owned by user 10 with isaudit 2 and isread
        // 1. A child task on that interface points at it by parenttaskid. The parent row is then
        // updated to issend 6 with a note that splitting is done and it waits to be sent.
        if (!string.IsNullOrEmpty(ydList.ToString()) && ydList.ToString().Length > 5)//移动
        {
            int ydId = configInfo.AlarmYD;
            if (ydId != 1)
            {
                string[] ydArray = ydList.ToString().Split(",".ToCharArray());

                string phone_filepath = writePhone(ydList.ToString(), 100101);
                string path = PubConstant.WwwneUrl ;
                TaskBLL taskBLL = new TaskBLL();
                Model.parenttask parentTask = new Model.parenttask();
                parentTask.taskName = taskname;

                parentTask.filepath =path + "sendfile/" + phone_filepath;
                parentTask.userid = 10;
                parentTask.msgContent = content;
                parentTask.msgCount = ydArray.Length;
                parentTask.num = ydArray.Length;
                string startTime1 = DateTime.Now.ToString();
                parentTask.startTime = startTime1;
                parentTask.issend = 0;
                parentTask.isaudit = 2;
                parentTask.fileurl = PubConstant.Path  + "clientsite\\sendfile\\" + phone_filepath;
                parentTask.isread = 1;
                parentTask.iscall = 0;
                parentTask.mobiles = ydList.ToString();
                int parentid = taskBLL.AddParent(parentTask);
                Model.task Task = new Model.task();
                Task.startTime = startTime1;
                Task.mobiles = ydList.ToString();
                Task.interfaceID = ydId;
                Task.taskName = taskname;
                Task.filepath = path + "sendfile/" + phone_filepath;
                Task.absolutepath =PubConstant.Path +"clientsite\\sendfile\\" + phone_filepath;
                Task.msgContent = content;
                Task.msgCount = ydArray.Length;
                Task.userid = 10;
                Task.priority = 5;
                Task.parenttaskid = parentid;
                Task.status = 0;
                taskBLL.Add(Task);

                string updateSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" +
                parentid;
                taskBLL.executeSql(updateSql);

            }
        }
        // Same sequence as above for the lt group, using AlarmLT as the interface id.
        if (!string.IsNullOrEmpty(ltList.ToString()) && ltList.ToString().Length > 5)//联通
        {
            int ydId = configInfo.AlarmLT;
            if (ydId != 1)
            {
                string[] ydArray = ltList.ToString().Split(",".ToCharArray());

                string phone_filepath = writePhone(ltList.ToString(), 100102);
                string path = PubConstant.WwwneUrl ;
                TaskBLL taskBLL = new TaskBLL();
                Model.parenttask parentTask = new Model.parenttask();
                parentTask.taskName = taskname;
                parentTask.filepath = path + "sendfile/" + phone_filepath;
                parentTask.userid = 10;
                parentTask.msgContent = content;
                parentTask.msgCount = ydArray.Length;
                parentTask.num = ydArray.Length;
                string startTime1 = DateTime.Now.ToString();
                parentTask.startTime = startTime1;
                parentTask.issend = 0;
                parentTask.isaudit = 2;
                parentTask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + phone_filepath;
                parentTask.isread = 1;
                parentTask.iscall = 0;
                parentTask.mobiles = ltList.ToString();
                int parentid = taskBLL.AddParent(parentTask);
                Model.task Task = new Model.task();
                Task.startTime = startTime1;
                Task.mobiles = ltList.ToString();
                Task.interfaceID = ydId;
                Task.taskName = taskname;
                Task.filepath =  path + "sendfile/" + phone_filepath;
                Task.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + phone_filepath;
                Task.msgContent = content;
                Task.msgCount = ydArray.Length;
                Task.userid = 10;
                Task.priority = 5;
                Task.parenttaskid = parentid;
                Task.status = 0;
                taskBLL.Add(Task);
                string updateSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" +
                parentid;
                taskBLL.executeSql(updateSql);
            }
        }
        // Same sequence as above for the dx group, using AlarmDX as the interface id.
        if (!string.IsNullOrEmpty(dxList.ToString()) && dxList.ToString().Length > 5)//电信
        {
            int ydId = configInfo.AlarmDX;
            if (ydId != 1)
            {
                string[] ydArray = dxList.ToString().Split(",".ToCharArray());

                string phone_filepath = writePhone(dxList.ToString(), 100103);
                string path = PubConstant.WwwneUrl ;
                TaskBLL taskBLL = new TaskBLL();
                Model.parenttask parentTask = new Model.parenttask();
                parentTask.taskName = taskname;
                parentTask.filepath = path + "sendfile/" + phone_filepath;
                parentTask.userid = 10;
                parentTask.msgContent = content;
                parentTask.msgCount = ydArray.Length;
                parentTask.num = ydArray.Length;
                string startTime1 = DateTime.Now.ToString();
                parentTask.startTime = startTime1;
                parentTask.issend = 0;
                parentTask.isaudit = 2;
                parentTask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + phone_filepath;
                parentTask.isread = 1;
                parentTask.iscall = 0;
                parentTask.mobiles = dxList.ToString();
                int parentid =taskBLL.AddParent(parentTask);
                Model.task Task = new Model.task();
                Task.startTime = startTime1;
                Task.mobiles = dxList.ToString();
                Task.interfaceID = ydId;
                Task.taskName = taskname;
                Task.filepath =path+  "sendfile/" + phone_filepath;
                Task.absolutepath =PubConstant.Path  + "clientsite\\sendfile\\" + phone_filepath;
                Task.msgContent = content;
                Task.msgCount = ydArray.Length;
                Task.userid = 10;
                Task.priority = 5;
                Task.parenttaskid = parentid;
                Task.status = 0;
                taskBLL.Add(Task);
                string updateSql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" +
                parentid;
                taskBLL.executeSql(updateSql);

            }
        }
        return true;
    }
    /**
     * 普通用户发送短信条数统计
     *根据短信长度计算总短信数
     * */
    public static int telcount(int contentLength, int telNum)
    {
        // Landlines are billed by fixed length bands: up to 60 characters 1 message each, 61 to
        // 114 two, 115 to 168 three, 169 to 222 four, and above 222 five. Example: 3 landlines and
        // 120 characters give 9.
        int newPhonelength = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            newPhonelength = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            newPhonelength = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            newPhonelength = telNum * 4;
        }
        else if (contentLength > 222)
        {
            newPhonelength = telNum * 5;
        }
        return newPhonelength;
    }
    //发送短信条数统计 普通
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A firstLength of 3 or less falls back to 70, and a non-positive length counts as 1.
        // Content within firstLength costs one message per number. Longer content is split into
        // parts of firstLength minus 3 characters. Example: 150 characters, firstLength 70 and 10
        // numbers give ceil(150/67) = 3 parts, so 30.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int newPhonelength = phonelength;
        int firstLengths = firstLength - 3;
        if (contentLength <= firstLength)
        {
            newPhonelength = phonelength;
        }
        else
        {
            newPhonelength = Convert.ToInt32(Math.Ceiling((contentLength) / (double)(firstLengths))) * phonelength;
        }
        return newPhonelength;
    }
    //写入号码文件
    private string writePhone(string phones, int rondom)
    {
        // Application["txtIndex"] is a counter shared across requests, so it is read, incremented
        // and read back under Application.Lock, and it must already hold a number. It wraps to 1
        // after 9999999, and the resulting index names the file through Utils.GetSaveFilePath.
        int tmpIndex = 0;
        Application.Lock();
        Application["txtIndex"] = Int32.Parse(Application["txtIndex"].ToString()) + 1;
        if (Int32.Parse(Application["txtIndex"].ToString()) > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        tmpIndex = Int32.Parse(Application["txtIndex"].ToString());
        Application.UnLock();
        string path = PubConstant.Path+  "clientsite\\sendfile\\";
        string fileName = Utils.GetSaveFilePath(tmpIndex);
        Console.WriteLine(fileName + ":" + tmpIndex);
        // FileMode.Create replaces any existing file of the same name. The numbers are written as
        // given, comma-separated, in StreamWriter's default UTF-8 encoding.
        FileStream f = new FileStream(path + fileName, FileMode.Create);
        StreamWriter sw = new StreamWriter(f);
        sw.Write(phones);
        sw.Close();
        f.Close();
        return fileName;
    }

    //日志文件名
    public static string GetSaveFilePathLog(int rondom)
    {
        // The name is "log", then the current time as yyyyMMddhhmmssffff (hh is the 12-hour hour),
        // then rondom and ".txt". For example, rondom 5 yields "log", 18 digits and "5.txt".
        DateTime dt = DateTime.Now;
        return "log" + dt.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }


    /// <summary>
    /// Maps payinfo 0 to the prepaid label and every other value to the postpaid label.
    /// </summary>
    private static string getPayInfo(int payinfo)
    {
        string types = "";
        if (payinfo == 0)
        {
            types = "预付费";
        }
        else
        {
            types = "后付费";
        }

        return types;
    }
    /// <summary>
    /// 屏蔽词判断
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    public string checkMyKeyword(int userid,string  content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        //全局屏蔽词
        if (mykeyword.ContainsKey((long)(-1)))
        {

           // mykeyword maps a channel id to a table where key 0 holds a comma-separated word list
           // and key 1 a RegexpTester. Id -1 is the global table, checked before any channel of
           // the account.
           Dictionary<int, object>  _mykeyword = mykeyword[(long)(-1)];
            if (_mykeyword.ContainsKey(0))
            {
               // Each non-blank entry is searched for as a substring and the first hit is
               // returned. Entries are only trimmed for the blank test, so spaces next to commas
               // stay part of the word searched for.
               string _content = _mykeyword[0].ToString();
                //检测全局普通短信是否包含询屏蔽词
                string[] _contenrArray = _content.Split(",".ToCharArray());
                foreach (string _tc in _contenrArray)
                {
                    if ((!string.IsNullOrEmpty(_tc.Trim()) && (content.IndexOf(_tc) != -1)))
                    {
                        return _tc;
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id" + (long)(-1) + "中未找到普通屏蔽词");
            }
            // 检测是否包含正则屏蔽词
            if (_mykeyword.ContainsKey(1))
            {
                // A non-empty regex match is returned as the blocked text.
                RegexpTester _regexpTester = (RegexpTester)(_mykeyword[1] );
                string _tmpupc= _regexpTester.MatchReturnStr(content);
                if (_tmpupc != "")
                {
                    return _tmpupc;
                }
            }
            else
            {
                LogsHelper.Info("通道id" + (long)(-1) + "中未找到正则屏蔽词");
            }
        }
        else
        {
            // A missing table or entry is only logged at Info level; it never blocks the message.
            LogsHelper.Info("屏蔽词全局中未找到通道id:" + (long)(-1));
        }

        //获取用户第三方通道
        UserBLL userBLL = new UserBLL();
        // After the global table, each channel linked to the account is checked the same way, in
        // the order GetInterfaceList returns them. The first hit ends the search, and "" means
        // nothing was found.
        List<Model.userinterface> userInterfaceList = userBLL.GetInterfaceList(" userid=" + userid);
        foreach (Model.userinterface model in userInterfaceList)
        {
            long channel = model.interfaceid;
             //检测该通道是否有屏蔽词
            if (mykeyword.ContainsKey(channel))
            {

                Dictionary<int, object>  _mykeyword = mykeyword[channel];
                if (_mykeyword.ContainsKey(0))
                {
                    string _content = _mykeyword[0].ToString();
                    //检测普通短信是否包含询屏蔽词
                    string[] _contenrArray = _content.Split(",".ToCharArray());
                    foreach (string _tc in _contenrArray)
                    {
                        if ((!string.IsNullOrEmpty(_tc.Trim()) && (content.IndexOf(_tc) != -1)))
                        {
                            return _tc;
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + channel + "中未找到普通屏蔽词");
                }
                // 检测是否包含正则屏蔽词
                if (_mykeyword.ContainsKey(1))
                {
                    RegexpTester _regexpTester = (RegexpTester)(_mykeyword[1] );
                    string _tmpupc= _regexpTester.MatchReturnStr(content);
                    if (_tmpupc != "")
                    {
                        return _tmpupc;
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + channel + "中未找到正则屏蔽词");
                }
            }
            else {
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + channel);
            }
        }
        return "";
    }
}
