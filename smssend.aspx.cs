/*
 * Handles an HTTP SMS submission endpoint and answers every request with an XML status built by
 * CreateResponseXml. Page_Load checks the credentials and input, works out where a signature
 * belongs, and enforces the length limits. It then passes the numbers and text to send, which
 * computes the billable count with mobilecount and checks the prepaid balance. addparenttask then
 * records a voucher row, has writePhone store the numbers in a file, saves a parent task and logs
 * the submitting IP. writePhone draws file indices from the shared Application["txtIndex"]
 * counter, and the remaining helpers scan for blocked words, queue alarm tasks per number group or
 * price messages.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Security;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using global::Common;
using global::BLL;
using global::Model;

/// <summary>
/// Implementing IRequiresSessionState gives the page read/write access to session state during the
/// request.
/// </summary>
public class smssend : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reads the action, account, password and enterprise id from the request, whether they arrive
    /// in the query string or in the form. Every outcome is written as XML and ends the response.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action)) action = "";
        string securityCode = Request["account"]; //用户名
        string pwd = Request["password"]; //密码

        // The content type and charset are set and the buffer is cleared before any write, so that
        // only the single XML document reaches the client.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();

        string userid = Request["userid"];//企业id

        // Only the "send" action does work; any other value, including a missing one, falls
        // through to the parameter error at the end.
        if (action.Equals("send"))
        {
            string mobile = Request["mobile"];
            string content = Request["content"];
            string startTime = Request["sendTime"];
            string taskname = Request["taskname"];
            string extno = Request["extno"];
            string iscall = Request["iscall"];
            if (string.IsNullOrEmpty(startTime)) startTime = "";
            string returnString = ""; //返回的xml数据
            string sign = "";
            int sendtype = 0;
            // Response.End stops the request at this point, so each failed check below sends
            // exactly one failure XML and nothing after it runs.
            if (string.IsNullOrEmpty(securityCode) || string.IsNullOrEmpty(pwd) || string.IsNullOrEmpty(userid))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            // The character check on content and mobile runs before their emptiness checks. A
            // failure on mobile reuses the message written for content.
            if (!Common.DataSecurity.checkSqlStr(content))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(mobile))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            // extno is optional. When it is given, it is trimmed and must be at most 10 characters
            // and numeric, so "12345678901" is rejected for its length.
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 10)
                {
                    returnString = CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过10位数字", 0, "0", "0");
                    Response.Write(returnString);
                    Response.End();
                }
                if (!DataValidate.IsNumber(extno))
                {
                    returnString = CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(returnString);
                    Response.End();
                }
            }
            if (!DataValidate.IsNumber(userid))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            // The user is looked up by account, password and enterprise id together; a null result
            // means the credentials do not match.
            user u = new BLL.UserBLL().GetModel(securityCode, pwd, userid);
            if (u == null)
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            if (string.IsNullOrEmpty(mobile))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            // sendtype chooses where a signature must sit: 2 means the start of the text, 1 the
            // end, and other values anywhere. When MustSign is 2, the global sendForceSignLocs
            // decides. When MustSign is 1 or the config is missing, the value is 3. Any other
            // MustSign leaves it at 0.
            config configInfo = getConfigInfo();

            sendtype = 0;
            if (configInfo != null)
            {
                if (configInfo.MustSign == 2)
                {
                    if (configInfo.sendForceSignLocs == 1)
                    {
                        sendtype = 1;
                    }
                    else if (configInfo.sendForceSignLocs == 2)
                    {
                        sendtype = 2;
                    }
                    else if (configInfo.sendForceSignLocs == 3)
                    {
                        sendtype = 3;
                    }
                    else
                    {
                        sendtype = 4;
                    }
                }
                else if (configInfo.MustSign == 1)
                {
                    sendtype = 3;
                }
            }
            else
            {
                sendtype = 3;
            }
            // The value 3 hands the choice to the user's own sendForceSignLocs. For example, a
            // user with 2 ends up with 2, so the signature goes at the start.
            if (sendtype == 3)
            {
                if (u.sendForceSignLocs == 2)
                {
                    sendtype = 2;
                }
                else if (u.sendForceSignLocs == 1)
                {
                    sendtype = 1;
                }
                else
                {
                    sendtype = 0;
                }
            }
            // For users with a forced signature, only the first non-empty line of forceSign is
            // used. It is prepended when sendtype is 2 and appended in every other case.
            if (u.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(u.forceSign))
                {
                    string[] fs = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    sign = fs[0];
                }
                else
                {
                    sign = u.forceSign;
                }
                if (sendtype == 2)
                {
                    content = sign + content;
                }
                else
                {
                    content += sign;
                }
            }
            // The bracket-signature rule applies when the config demands it globally (MustSign 2),
            // or when the config allows it (MustSign 1) and the user has MustSign 1. The regex
            // anchor follows sendtype, and a content with no match is rejected.
            if (configInfo != null && (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1)))
            {
                RegexpTester tester = new RegexpTester();
                string mustSignStr = "";
                if (sendtype == 2)
                {
                    tester.Add("^【.*】");
                    mustSignStr = "短信开头必须带【】格式签名";
                }
                else if (sendtype == 1)
                {
                    tester.Add("【.*】$");
                    mustSignStr = "短信结尾必须带【】格式签名";
                }
                else
                {
                    tester.Add("【.*】");
                    mustSignStr = "短信必须带【】格式签名";
                }
                string re = tester.MatchReturnStr(content);
                if (re == "")
                {
                    returnString = CreateResponseXml.getSendStatusXml("Faild", mustSignStr, 0, "0", "0");
                    Response.Write(returnString);
                    Response.End();
                }
            }
            if (string.IsNullOrEmpty(content))
            {
                returnString = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnString);
                Response.End();
            }
            // The limits are measured on the content after any forced signature was added.
            // Long-SMS users are held to the config's smslongs, and only when a config exists.
            // Everyone else is held to their own smslong.
            if (u.islongsms == 1)//长短包
            {
                if (configInfo != null && content.Length > configInfo.smslongs)
                {
                    returnString = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, "0", "0");
                    Response.Write(returnString);
                    Response.End();
                }
            }
            else
            {
                if (content.Length > u.smslong)
                {
                    returnString = CreateResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, "0", "0");
                    Response.Write(returnString);
                    Response.End();
                }
            }
            // CRLF-separated numbers become comma-separated, and apostrophes are removed before
            // the list reaches send.
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");
            returnString = send(mobile, content, u, extno, startTime);
            Response.Write(returnString);//返回xml数据给客户端
            Response.End();
            return;
        }
        // Reached only when the action is not "send", because the send branch always ends the
        // response itself.
        string errorString = CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
        Response.Write(errorString);//返回xml数据给客户端
        Response.End();

    }

    // 如果屏蔽了关键字则返回关键字符
    private string checkKeyword(string content, string userid)
    {
        // Returns this default text when nothing matches. Otherwise it returns a prefix plus the
        // matched word or pattern result.
        string re = "没有包含屏蔽词";
        BLL.KeyWordBLL kbll = new BLL.KeyWordBLL();
        int uid;
        // If userid is not a number, uid stays 0 and the interface subquery uses userid=0.
        int.TryParse(userid, out uid);
        string sql = "InterfaceID in (select interfaceId from tbl_userinterface  where userid=" + uid + ")";
        List<keyword> klist = kbll.GetModelList(sql);
        // A keyword row with InterfaceID -1 or null holds the global list, which every user is
        // checked against. It is merged with the rows of the user's own interfaces.
        keyword all = new BLL.KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string keywordskind = "";
        string keywordskindz = "";
        if (all != null)
        {
            keywordskind = all.keywordinfo;
            keywordskindz = all.keywordz;
        }

        // Plain words from each row are joined with commas and regex patterns with newlines, so
        // both lists can be split again below.
        if (klist != null && klist.Count > 0)
        {
            foreach (keyword k in klist)
            {
                keywordskind += "," + k.keywordinfo;
                keywordskindz += "\n" + k.keywordz;
            }
        }
        if (!string.IsNullOrEmpty(keywordskind.Trim()))
        {
            // Full-width commas are normalised to ASCII commas before splitting, so either
            // separator works in stored keyword lists.
            keywordskind = keywordskind.Replace("，", ",");
            string[] karr = keywordskind.Split(",".ToCharArray());
            foreach (string kind in karr)
            {
                if (!string.IsNullOrEmpty(kind))
                {
                    // The loop does not stop at the first hit, so when several plain words occur,
                    // the message names the last one in the list.
                    if (content.IndexOf(kind) != -1)
                    {
                        re = "包含屏蔽字符：" + kind;
                    }
                }
            }
        }

        // Blank pattern lines are skipped. A regex hit replaces any plain-word result, so patterns
        // take precedence in the returned message.
        if (!string.IsNullOrEmpty(keywordskindz.Trim()))
        {
            string[] karr = keywordskindz.Split("\n".ToCharArray());
            RegexpTester regepst = new RegexpTester();
            foreach (string kindz in karr)
            {
                if (!string.IsNullOrEmpty(kindz.Trim()))
                {
                    regepst.Add(kindz);
                }
            }
            string str = regepst.MatchReturnStr(content);
            if (str != "")
            {
                re = "包含屏蔽字符：" + str;
            }
        }
        return re;
    }



    /// <summary>
    ///发送短信
    /// </summary>
    /// <param name="mobile"></param>
    /// <param name="content"></param>
    /// <param name="u"></param>
    /// <param name="extno"></param>
    /// <param name="startime"></param>
    /// <returns></returns>
    private string send(string mobile, string content, user u, string extno, string startime)
    {
        // Any exception in counting, parsing or task creation is caught below and turned into a
        // failure XML that includes the exception message.
        try
        {
            // One trailing comma is dropped so that Split does not produce an empty last entry.
            // For example, "a,b," becomes two numbers, not three.
            string lastchar = mobile.Substring(mobile.Length - 1);
            if (lastchar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(',');
            int phonelength = phonearray.Length;
            //计算条数
            int totalcount = mobilecount(content.Length, u.smslong, phonelength);
            // Only prepaid accounts (payinfo 0) are checked. The units must not exceed point minus
            // isusedpoint; for example, 9 units against a balance of 8 fail.
            if (u.payinfo == 0)//预付费
            {
                if (totalcount > (u.point - u.isusedpoint))
                {
                    return CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
                }
            }
            int iscall = 0;
            // int.Parse throws on a non-numeric iscall, and the catch below reports that as a
            // failure.
            if (!string.IsNullOrEmpty(u.iscall)) iscall = int.Parse(u.iscall);
            string filepath = "";
            int taskid = addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, iscall, startime, totalcount, out filepath);
            if (taskid > 0)
            {
                // The returned balance is the remaining points after this task's units are
                // subtracted, along with the task id and the recipient count.
                return CreateResponseXml.getSendStatusXml("Success", "ok", u.point - u.isusedpoint - totalcount, taskid + "", phonearray.Length + "");
            }
            else
                return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid + "", phonearray.Length + "");
        }
        catch (Exception e)
        {
            // The message, the source and the full exception text are logged separately before the
            // failure XML is built.
            Common.LogsHelper.Error("smssend # " + e.Message);
            Common.LogsHelper.Error("smssend # " + e.Source);
            Common.LogsHelper.Error("smssend # " + e.ToString());
            return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + e.Message, 0, "0", "0");
        }
    }


    /// <summary> 
    /// 添加发送任务 并返回输出文件路径
    /// </summary> 
    private int addparenttask(string phones, string[] phonearray, string content, user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, out string filepath)
    {
        // Records the consumption as a negative voucher of number units, together with the balance
        // that remains afterwards. This happens before the file is written or the task is stored.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
        TaskBLL tbll = new TaskBLL();
        tbll.UpdateSql(sql);
        //写文件
        filepath = writePhone(phones, romdom);
        parenttask pt = new parenttask();
        pt.taskName = "";
        pt.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
        pt.userid = u.userid;
        pt.msgContent = content;
        pt.msgCount = phonelength;
        pt.num = number;
        pt.Extno = extno;
        // Without a requested start time, the task starts at the current server time in its
        // default string format.
        if (string.IsNullOrEmpty(startime))
            startime = DateTime.Now.ToString();
        pt.startTime = startime;
        pt.issend = 0;
        pt.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        pt.isread = 0;
        config configInfo = getConfigInfo();
        pt.isaudit = 1; //待审核

        // The default isaudit of 1 becomes 0 only when the user has isaudit 1, the config status
        // is not 1, and the recipient count exceeds the user's auditnum.
        if (u.isaudit == 1 && configInfo.status != 1 && u.auditnum < phonelength)
            pt.isaudit = 0;
        pt.iscall = 1;

        pt.mobiles = phones;


        int taskid = new BLL.TaskBLL().AddParent(pt);
        // The out parameter is overwritten with the full local path, replacing the bare file name
        // returned by writePhone.
        filepath = pt.fileurl;
        //写操作日志 记录ip
        Log log = new Log();
        // An operation log with the caller's IP and the new task id is written after the task is
        // stored, whatever id AddParent returned.
        log.ip = Utils.GetIp();
        log.content = "提交任务" + taskid + "成功";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        return taskid;
    }
    ///  <summary>
    /// 发送报警短信
    ///  </summary>
    ///  <param name="configInfo"></param>
    ///  <param name="taskname"></param>
    ///  <param name="content"></param>
    private bool addAlarmtask(config configInfo, string taskname, string content)
    {
        // Returns false without queuing anything when the configured alarm numbers are missing or
        // shorter than 5 characters, both before and after normalisation.
        string alarmMobile = configInfo.alarmMobile;
        if (alarmMobile == null || alarmMobile.Trim() == "" || alarmMobile.Trim().Length < 5)
        {
            return false;
        }
        alarmMobile = alarmMobile.Trim();
        // Line breaks become commas, and underscores, hyphens and spaces are stripped. A single
        // doubled comma is also collapsed.
        alarmMobile = alarmMobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (alarmMobile == null || alarmMobile.Trim() == "" || alarmMobile.Trim().Length < 5)
        {
            return false;
        }
        string[] phonss = alarmMobile.Split(",".ToCharArray());
        StringBuilder ydstr = new StringBuilder("yd");
        StringBuilder ltstr = new StringBuilder("lt");
        StringBuilder dxstr = new StringBuilder("dx");
        // Each number goes to the first group whose CommonsHelper patterns match, checked in the
        // order lt, yd, dx. Numbers that match no pattern are dropped.
        foreach (string phone in phonss)
        {
            if (Regex.IsMatch(phone, CommonsHelper.mobilelt3) || Regex.IsMatch(phone, CommonsHelper.mobilelt5) || Regex.IsMatch(phone, CommonsHelper.mobilelt1) || Regex.IsMatch(phone, CommonsHelper.mobilelt4) || Regex.IsMatch(phone, CommonsHelper.mobilelt7))
            {
                ltstr.Append(",").Append(phone);
            }
            else if (Regex.IsMatch(phone, CommonsHelper.mobileyd3) || Regex.IsMatch(phone, CommonsHelper.mobileyd5) || Regex.IsMatch(phone, CommonsHelper.mobileyd8) || Regex.IsMatch(phone, CommonsHelper.mobileyd9) || Regex.IsMatch(phone, CommonsHelper.mobileyd7) || Regex.IsMatch(phone, CommonsHelper.mobileyds))
            {
                ydstr.Append(",").Append(phone);
            }
            else if (Regex.IsMatch(phone, CommonsHelper.mobiledxm1) || Regex.IsMatch(phone, CommonsHelper.mobiledxm2) || Regex.IsMatch(phone, CommonsHelper.mobiledxm3) || Regex.IsMatch(phone, CommonsHelper.mobiledxm4) || Regex.IsMatch(phone, CommonsHelper.mobiledxm7) || Regex.IsMatch(phone, CommonsHelper.mobiledxlt1))
            {
                dxstr.Append(",").Append(phone);
            }
        }
        // The builders start with their marker so that Append always adds a leading comma.
        // Removing "marker," and then a bare marker leaves the joined numbers, or an empty string
        // when no number was added.
        ydstr = ydstr.Replace("yd,", "").Replace("yd", "");
        ltstr = ltstr.Replace("lt,", "").Replace("lt", "");
        dxstr = dxstr.Replace("dx,", "").Replace("dx", "");
        // A group is queued only if its joined text is longer than 5 characters, and only if its
        // configured channel value is not 1.
        if (!string.IsNullOrEmpty(ydstr.ToString()) && ydstr.ToString().Length > 5)
        {
            // The channel value from the config becomes the interfaceID of the child task created
            // below.
            int yd = configInfo.AlarmYD;
            if (yd != 1)
            {
                string[] arr = ydstr.ToString().Split(",".ToCharArray());
                string phoneydfile = writePhone(ydstr.ToString(), 100101);
                TaskBLL tbll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phoneydfile;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = arr.Length;
                pt.num = arr.Length;
                string starttime = DateTime.Now.ToString();
                pt.startTime = starttime;
                pt.issend = 0;
                pt.isaudit = 2;
                pt.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneydfile;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = ydstr.ToString();
                // The parent task is stored first because its id links the child task through
                // parenttaskid.
                int taskid = tbll.AddParent(pt);
                task t = new task();
                t.startTime = starttime;
                t.mobiles = ydstr.ToString();
                t.interfaceID = yd;
                t.taskName = taskname;
                t.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phoneydfile;
                t.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneydfile;
                t.msgContent = content;
                t.msgCount = arr.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = taskid;
                t.status = 0;
                tbll.Add(t);
                // The parent row is then updated directly to isread 1 and issend 6 with a status
                // text.
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + taskid;
                tbll.executeSql(sql);
            }
        }
        if (!string.IsNullOrEmpty(ltstr.ToString()) && ltstr.ToString().Length > 5)
        {
            int lt = configInfo.AlarmLT;
            if (lt != 1)
            {
                string[] arr = ltstr.ToString().Split(",".ToCharArray());
                string phoneltfile = writePhone(ltstr.ToString(), 100102);
                TaskBLL tbll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phoneltfile;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = arr.Length;
                pt.num = arr.Length;
                string starttime1 = DateTime.Now.ToString();
                pt.startTime = starttime1;
                pt.issend = 0;
                pt.isaudit = 2;
                pt.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneltfile;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = ltstr.ToString();
                int taskid = tbll.AddParent(pt);
                task t = new task();
                t.startTime = starttime1;
                t.mobiles = ltstr.ToString();
                t.interfaceID = lt;
                t.taskName = taskname;
                t.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phoneltfile;
                t.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phoneltfile;
                t.msgContent = content;
                t.msgCount = arr.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = taskid;
                t.status = 0;
                tbll.Add(t);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + taskid;
                tbll.executeSql(sql);
            }
        }
        if (!string.IsNullOrEmpty(dxstr.ToString()) && dxstr.ToString().Length > 5)
        {
            int dx = configInfo.AlarmDX;
            if (dx != 1)
            {
                string[] arr = dxstr.ToString().Split(",".ToCharArray());
                string phonedxfile = writePhone(dxstr.ToString(), 100103);
                TaskBLL tbll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phonedxfile;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = arr.Length;
                pt.num = arr.Length;
                string starttime2 = DateTime.Now.ToString();
                pt.startTime = starttime2;
                pt.issend = 0;
                pt.isaudit = 2;
                pt.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + phonedxfile;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = dxstr.ToString();
                int taskid = tbll.AddParent(pt);
                task t = new task();
                t.startTime = starttime2;
                t.mobiles = dxstr.ToString();
                t.interfaceID = dx;
                t.taskName = taskname;
                t.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + phonedxfile;
                t.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + phonedxfile;
                t.msgContent = content;
                t.msgCount = arr.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = taskid;
                t.status = 0;
                tbll.Add(t);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + taskid;
                tbll.executeSql(sql);
            }
        }
        return true;
    }
    /// <summary>
    /// 计算实发费用 一条短信多少钱
    /// </summary>
    /// <param name="contentLength">信息长度</param>
    /// <param name="telNum">电话个数</param>
    /// <returns></returns>
    public static int telcount(int contentLength, int telNum)
    {
        // Units per recipient rise with length: up to 60 characters is 1, 61–114 is 2, 115–168 is
        // 3, 169–222 is 4, and above that is 5. For example, 100 characters to 2 numbers gives 4.
        int number = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            number = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            number = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            number = telNum * 4;
        }
        else if (contentLength > 222)
        {
            number = telNum * 5;
        }
        return number;
    }

    /// <summary>
    /// 计算实发费用 很多条短信多少钱
    /// </summary>
    /// <param name="contentLength">信息长度</param>
    /// <param name="firstLength">单条长度</param>
    /// <param name="phonelength">电话个数</param>
    /// <returns></returns>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A single-message length of 3 or less falls back to 70, and an empty text counts as
        // length 1.
        if (firstLength <= 3) firstLength = 70;
        if (contentLength <= 0) contentLength = 1;
        int number = phonelength;

        // A text longer than one message is split into parts of firstLength minus 3 characters.
        // For example, 150 characters with firstLength 70 gives ceil(150/67) = 3, so 3 numbers
        // cost 9; a 70-character text costs exactly 3.
        int onelength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            number = phonelength;
        }
        else
        {
            number = (Convert.ToInt32(Math.Ceiling((double)contentLength / (double)onelength))) * phonelength;
        }
        return number;
    }

    /// <summary>
    /// 将号码存入文件  
    /// </summary>
    ///  <param name="phones">以逗号分割的号码</param>
    /// <param name="rondom"></param>
    /// <returns></returns>
    private string writePhone(string phones, int rondom)
    {
        // Application must already hold an int under "txtIndex", since the casts below do not
        // handle a missing value.
        int txtIndex = 0;
        // The lock makes the increment, the wrap and the read one step, so concurrent requests get
        // distinct indices.
        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;
        // After 9999999 the counter wraps to 1.
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();


        string dir = Common.PubConstant.Path + "clientsite\\sendfile\\";
        string FileName = Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(FileName + ":" + txtIndex);
        FileStream FileWriter;
        // FileMode.Create replaces any existing file of the same name, such as one left from a
        // wrapped index.
        FileWriter = new FileStream(dir + FileName, FileMode.Create);
        StreamWriter StreamWriter = new StreamWriter(FileWriter);
        StreamWriter.Write(phones);
        StreamWriter.Close();
        FileWriter.Close();
        return FileName;
    }

    /// <summary>
    /// 产生记录日志文件的名称 
    /// </summary>
    /// <param name="rondom"></param>
    /// <returns></returns>
    public static string GetSaveFilePathLog(int rondom)
    {
        // The name is "log" plus the current time as yyyyMMddhhmmssffff (hh is the 12-hour clock),
        // then rondom, then ".txt".
        DateTime currentDate = System.DateTime.Now;
        return "log" + currentDate.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    /// <summary>
    /// 获取付费方式
    /// </summary>
    /// <param name="payinfo"></param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        // 0 maps to the prepaid label; every other value maps to the postpaid label.
        string payinfostr = "";
        if (payinfo == 0)
            payinfostr = "预付费";
        else
            payinfostr = "后付费";
        return payinfostr;

    }


    /// <summary>
    /// Returns true for any input.
    /// </summary>
    public bool ispass(string str)
    {
        return true;
    }

    /// <summary>
    /// mykeyword maps a channel id to a table in which key 0 holds comma-separated plain words and
    /// key 1 holds a RegexpTester. Channel -1 is checked first, then each interface of the user.
    /// The first hit is returned; "" means no match.
    /// </summary>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        if (mykeyword.ContainsKey(-1))
        {
            Dictionary<int, object> dictinedx = mykeyword[-1];//某个通道里的所有key 1脚本 0字符串
            if (dictinedx.ContainsKey(0))//如果0号Key存在字符串情况
            {
                string str = dictinedx[0].ToString();
                string[] karr = str.Split(",".ToCharArray());
                foreach (string kind in karr)
                {

                    // The trim only decides whether an entry is blank. The search uses the
                    // untrimmed word, so " abc" matches only when it is preceded by a space.
                    if (!string.IsNullOrEmpty(kind.Trim()))
                    {
                        if (content.IndexOf(kind) != -1)
                        {
                            return kind;
                        }
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            if (dictinedx.ContainsKey(1))//如果1号Key存在正则情况
            {
                RegexpTester regeptst = (RegexpTester)dictinedx[1];
                string kindstr = regeptst.MatchReturnStr(content);
                if (kindstr != "")
                {
                    return kindstr;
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
        //单个用户的屏蔽词逻辑
        BLL.UserBLL ubll = new BLL.UserBLL();
        // Missing channels or keys are only logged, and the loop moves on to the next interface.
        List<userinterface> klist = ubll.GetInterfaceList(" userid=" + userid);
        foreach (userinterface single in klist)
        {
            int interfaceId = single.interfaceid;//单个接口id
            if (mykeyword.ContainsKey(interfaceId))
            {
                Dictionary<int, object> dictinedx = mykeyword[interfaceId];//某个通道里的所有key 1脚本 0字符串
                if (dictinedx.ContainsKey(0))//如果0号Key存在字符串情况
                {
                    string str = dictinedx[0].ToString();
                    string[] karr = str.Split(",".ToCharArray());
                    foreach (string kind in karr)
                    {

                        if (!string.IsNullOrEmpty(kind.Trim()))
                        {
                            if (content.IndexOf(kind) != -1)
                            {
                                return kind;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + interfaceId + "中未找到普通屏蔽词");
                }
                if (dictinedx.ContainsKey(1))//如果1号Key存在正则情况
                {
                    RegexpTester regeptst = (RegexpTester)dictinedx[1];
                    string kindstr = regeptst.MatchReturnStr(content);
                    if (kindstr != "")
                    {
                        return kindstr;
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + interfaceId + "中未找到正则屏蔽词");
                }




            }
            else
            {
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + interfaceId);
            }
        }
        return "";
    }
}

#pragma warning restore 1591
