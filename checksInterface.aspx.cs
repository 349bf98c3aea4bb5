/*
 * Serves an XML-over-HTTP endpoint for an SMS account. Page_Load reads the request parameters,
 * picks a handler by the action value, and each handler writes one XML reply and ends the
 * response. Every handler first requires a non-empty account, password and userid, then loads the
 * user through UserBLL.GetModel and stops with a failure reply when no user matches. sends and
 * checkkeyword both pass the content to checkMyKeyword, which searches the global entry (-1) and
 * then each channel linked to the user for a plain or regex blocked word. Response.End is what
 * stops a handler after a failure reply, and later steps, such as reading fields of the loaded
 * user, rely on that.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
public partial class checksInterface : Common.Base
{
    /// <summary>
    /// Dispatches on the action parameter. Every parameter is read here even though each handler
    /// uses only some of them. The content type and charset are set first, so every reply below
    /// goes out as UTF-8 XML.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        // A missing action becomes "" so the Equals calls below cannot throw on null, and the
        // request falls through to the generic error reply.
        if (string.IsNullOrEmpty(action)) action = "";
        string UserId = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];
        string statusNum = Request["statusNum"];
        string mobile = Request["mobile"];
        string content = Request["content"];
        string sendTime = Request["sendTime"];
        string taskname = Request["taskname"];
        string extno = Request["extno"];
        string iscall = Request["iscall"];
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();
        string resposexml = "";
        if (action.Equals("send"))
        {
            sends(UserId, account, password, statusNum, mobile, content, sendTime, taskname, extno, iscall);
        }
        else if (action.Equals("overage"))
        {
            balance(UserId, account, password);
        }
        else if (action.Equals("checkkeyword"))
        {
            checkkeyword(UserId, account, password, content);
        }
        else if (action.Equals("reports"))
        {
            reports(UserId, account, password, statusNum);
        }
        else if (action.Equals("mos"))
        {
            mos(UserId, account, password, statusNum);
        }
        else
        {
            // Any action other than send, overage, checkkeyword, reports or mos gets this generic
            // failure reply.
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild", "信息错误", 0, "0", "0");            
            Response.Write(resposexml);
            Response.End();
        }

    }

    /// <summary>
    /// Validates a send request one rule at a time, writing a failure reply and ending the response
    /// at the first rule broken. The order is cheap parameter checks, then the user lookup, then
    /// rules that read the user record and configuration, then the blocked-word check. When every
    /// check passes it writes a fixed success reply.
    /// </summary>
    public void sends(string userid,string account, string password, string statusNum
        , string mobile, string content, string sendTime, string taskname, string extno,string iscall)
    {
        if (string.IsNullOrEmpty(sendTime))
        {
            sendTime = "";
        }
        string resposexml = "";
        if (string.IsNullOrEmpty(account)
            || string.IsNullOrEmpty(password)
            || string.IsNullOrEmpty(userid))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                , "用户名或密码不能为空", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        // Both content and mobile are screened by checkSqlStr before the user lookup, and both use
        // the same failure message.
        if (!Common.DataSecurity.checkSqlStr(content))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
                "发送内容包含非法字符", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (!Common.DataSecurity.checkSqlStr(mobile))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
                "发送内容包含非法字符", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        // The extension number is optional. When given it is trimmed first, so " 123 " is checked
        // as "123"; it must then be at most 10 characters and numeric.
        if (!string.IsNullOrEmpty(extno))
        {
            extno = extno.Trim();        
            if (extno.Length > 10)
            {
                resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
                "扩展子号不能超过10位数字", 0, "0", "0");
                Response.Write(resposexml);
                Response.End();
            }
            if (!(Common.DataValidate.IsNumber(extno)))
            {
                resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
                "扩展子号只能是数字", 0, "0", "0");
                Response.Write(resposexml);
                Response.End();
            }
        }
        // userid must be numeric before it is passed to GetModel together with account and
        // password.
        if (!(Common.DataValidate.IsNumber(userid)))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
            "企业id只能是数字", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        Model.user usermodel = new BLL.UserBLL().GetModel(account, password, userid);
        // Response.End ends the request here, which keeps the following lines from reading fields
        // of a null usermodel.
        if (usermodel == null)
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
            "用户名或密码错误", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }

        // The address lock applies only when valiipaddr is 1 and an address is stored. The
        // caller's UserHostAddress must then equal the stored string exactly, by plain string
        // comparison.
        if (usermodel.valiipaddr == 1 && !string.IsNullOrEmpty(usermodel.valiipaddruse)
            && (!Request.UserHostAddress.Equals(usermodel.valiipaddruse)))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
            "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (!ispass(password))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
    "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (string.IsNullOrEmpty(mobile))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                , "短信号码不能为空", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (string.IsNullOrEmpty(content))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                , "短信内容不能为空", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
       
        // getConfigInfo supplies smslongs, the limit used below for accounts that allow long
        // messages.
        Model.config configmode = getConfigInfo();
        if (string.IsNullOrEmpty(content))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                , "短信内容不能为空", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        // The length limit depends on the account. With islongsms equal to 1 the configured
        // smslongs applies; otherwise the user's own smslong applies. For example, with smslong 70
        // a 71-character content is rejected and a 70-character one passes.
        if (usermodel.islongsms == 1)
        {
            //统一按照长短处理
            if (content.Length > configmode.smslongs)
            {
                resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                    , "短信内容不能大于" + configmode.smslongs + "字符", 0, "0", "0");
                Response.Write(resposexml);
                Response.End();
            }
        }
        else
        {
            if (content.Length > (usermodel.smslong))
            {
                resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild"
                    , "该账号不支持长短，短信内容不能大于" + usermodel.smslong + "字符", 0, "0", "0");
                Response.Write(resposexml);
                Response.End();
            }
        }
        ///前台屏蔽
        Dictionary<long, Dictionary<int, object>> keyworddic = getMyKeyword();
        // checkMyKeyword returns the first blocked word or regex match it finds, or "" when there
        // is none, and that text is put into the failure message.
        string checkfront = checkMyKeyword(usermodel.userid, content, keyworddic);
        if (checkfront != "")
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + checkfront, 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        taskname = "";
        // Line breaks between numbers become commas, and single quotes are removed from the mobile
        // list.
        mobile = mobile.Replace("\r\n", ",").Replace("'","");
        // The success reply carries fixed numeric fields, not values computed from this request.
        resposexml = BLL.CreateResponseXml.getSendStatusXml("Success"
                    , "ok", 1000, "10000", "2000");
        Response.Write(resposexml);
        Response.End();
    }

    /// <summary>
    /// Answers an overage request. After the same credential checks as sends, it writes a fixed
    /// prepaid balance reply. The empty-credential reply uses the overage XML builder, while the
    /// later failures use the send-status builder.
    /// </summary>
    public void balance(string userid,string account, string password)
    {
        string resposexml = "";
        Model.user usermodel = null;
        if (string.IsNullOrEmpty(account)
            || string.IsNullOrEmpty(password)
            || string.IsNullOrEmpty(userid))
        {
            resposexml = BLL.CreateResponseXml.getOverageStatusXml("Faild"
                , "用户名或密码不能为空", "", "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        usermodel = new BLL.UserBLL().GetModel(account, password, userid);
        if (usermodel == null)
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
            "用户名或密码错误", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (!ispass(password))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
    "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        resposexml = BLL.CreateResponseXml.getOverageStatusXml("Sucess", "预付费", "1", "1000", "1000");
        Response.Write(resposexml);
        Response.End();
    }
    /// <summary>
    /// 检测短信内容中是否包含敏感词
    /// </summary>
    public void checkkeyword(string userid,string account, string password, string content)
    {
        // The credential, user and password checks come before the content checks, so a bad login
        // is reported even when the content is also invalid. The keyword result is reported as
        // Success either way; only the message says whether a blocked word was found.
        string resposexml = "";
        if (string.IsNullOrEmpty(account)
           || string.IsNullOrEmpty(password)
           || string.IsNullOrEmpty(userid))
        {
            resposexml = BLL.CreateResponseXml.getCheckWordStatusXml("Faild"
                , "用户名或密码不能为空", "0");
            Response.Write(resposexml);
            Response.End();
        }
        Model.user usermodel = new BLL.UserBLL().GetModel(account, password, userid);
        if (usermodel == null)
        {
            resposexml = BLL.CreateResponseXml.getCheckWordStatusXml("Faild",
                "用户名或密码错误", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (!ispass(password))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
    "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        // Content that fails checkSqlStr is echoed back in the failure reply.
        if (!Common.DataSecurity.checkSqlStr(content))
        {
            resposexml = BLL.CreateResponseXml.getCheckWordStatusXml("Faild"
                      , "检测内容包含sql注入字符", content);
            Response.Write(resposexml);
            Response.End();
        }
        if (string.IsNullOrEmpty(content))
        {
            resposexml = BLL.CreateResponseXml.getCheckWordStatusXml("Faild"
                     , "检测内容不能为空", "");
            Response.Write(resposexml);
            Response.End();
        }

        Dictionary<long, Dictionary<int, object>> keyworddic = getMyKeyword();
        string checkfront = checkMyKeyword(usermodel.userid,content, keyworddic);
        String message = "没有包含屏蔽词";
        if (checkfront != "")
        {
            message = "包含屏蔽字符：" + checkfront;
        }
        resposexml = BLL.CreateResponseXml.getCheckWordStatusXml("Success"
             , message, content);
        Response.Write(resposexml);
        Response.End();
    }

    /// <summary>
    /// Serves status report requests. statusNum is an optional count that defaults to 4000, and it
    /// must be a number from 1 to 10000 before the report XML is produced.
    /// </summary>
    public void reports(string userid, string account, string password, string statusNum)
    {
        string resposexml = "";
        if (string.IsNullOrEmpty(account)
            || string.IsNullOrEmpty(password)
            || string.IsNullOrEmpty(userid))
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("1"
                , "用户名或密码不能为空");
            Response.Write(resposexml);
            Response.End();
        }        
        // statusNum is trimmed before the numeric check, so int.Parse below only sees text that
        // IsNumber accepted.
        if (statusNum != null && statusNum != "")
        {
            statusNum = statusNum.Trim();
            if (!(Common.DataValidate.IsNumber(statusNum)))
            {
                resposexml = BLL.CreateResponseXml.getErrorStatusXml("4",
                "号码数只能是数字");
                Response.Write(resposexml);
                Response.End();
            }
        }
        Model.user usermodel = new BLL.UserBLL().GetModel(account, password, userid);
        if (usermodel == null)
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("2", "用户名或密码错误");
            Response.Write(resposexml);
            Response.End();
        }
        if (!ispass(password))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
                "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }

        // An isstatus value of -1 blocks report access for this user with code 3.
        if (usermodel.isstatus == -1)
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("3", "该用户不允许查看状态报告");
            Response.Write(resposexml);
            Response.End();
        }
        // Example: statusNum "0" parses to 0 and gets the less-than-1 error; "10001" gets the
        // greater-than-10000 error; an empty value keeps 4000.
        int numcount = 4000;
        if (statusNum != null && statusNum != "")
        {
            numcount = int.Parse(statusNum);
        }
        if (numcount < 1)
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("4", "号码数不能小于1");
            Response.Write(resposexml);
            Response.End();
        }
        else if (numcount > 10000)
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("4", "号码数不能大于10000");
            Response.Write(resposexml);
            Response.End();
        }

        // The outer try turns any failure while building the report into an error reply with code
        // 5 and the exception message. The finally ends the response on both paths.
        try{
            resposexml = BLL.CreateResponseXml.getStatusXmlTests();
            // Logging is wrapped separately, so a failure while writing the log only writes a
            // short note and does not replace the report already built.
            try
            {
                // A report fetch is logged only for users whose id is a key in getuserdic. The log
                // holds the time, the id, the caller IP and the full XML.
                Dictionary<string, string> useripcount = Common.StringHelper.getuserdic();
                if (useripcount.ContainsKey(userid))
                {
                    StringBuilder logstr = new StringBuilder();
                    logstr.Append("测试——获取报告日志_获取报告日志——").Append(DateTime.Now.ToString()).Append("\r\n");
                    logstr.Append("用户ID——").Append(userid).Append("\r\n");
                    logstr.Append("获取IP——").Append(Common.Utils.GetIp()).Append("\r\n");
                    logstr.Append("获取数据——").Append(resposexml).Append("\r\n");
                    Common.StringHelper.writelogs(logstr.ToString());
                }
            }
            catch (Exception ef) {
                Common.StringHelper.writelogs("日志写入异常——" + ef.Message);
            }
            Response.Write(resposexml);
        }
        catch (Exception ex)
        {
            Common.LogsHelper.Error("reports # ", ex);
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
            Response.Write(resposexml);
        }
        finally
        {
            Response.End();
        }
    }
    //获取回复
    public void mos(string userid, string account, string password, string statusNum)
    {
        // Serves requests for reply messages, using the same credential steps as reports. A user
        // whose iscall is "0" is refused with code 3. Otherwise the reply XML is built, logged
        // with the caller IP, user id and account, and written.
        string resposexml = "";
        if (string.IsNullOrEmpty(account)
            || string.IsNullOrEmpty(password)
            || string.IsNullOrEmpty(userid))
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml(
                "1", "用户名或密码不能为空");
            Response.Write(resposexml);
            Response.End();
        }
        Model.user usermodel = new BLL.UserBLL().GetModel(account, password, userid);
        if (usermodel == null)
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml(
            "2", "用户名或密码错误");
            Response.Write(resposexml);
            Response.End();
        }
        if (!ispass(password))
        {
            resposexml = BLL.CreateResponseXml.getSendStatusXml("Faild",
    "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
            Response.Write(resposexml);
            Response.End();
        }
        if (usermodel.iscall == "0")
        {
            resposexml = BLL.CreateResponseXml.getErrorStatusXml(
            "3", "该用户不支持上行");
            Response.Write(resposexml);
            Response.End();
        }

        try{
            resposexml = BLL.CreateResponseXml.getCallXmlTest();
            Common.LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}"
                , Common.Utils.GetIp(), userid, account, "", resposexml);
            Response.Write(resposexml);
        }
        catch (Exception ex)
        {
            // The exception is logged four ways (message, source, full text and the object itself)
            // before the code 5 error reply.
            Common.LogsHelper.Error("mos # {0}", ex.Message);
            Common.LogsHelper.Error("mos # {0}", ex.Source);
            Common.LogsHelper.Error("mos # {0}", ex.ToString());
            Common.LogsHelper.Error("mos # {0}", ex);
            resposexml = BLL.CreateResponseXml.getErrorStatusXml("5", "程序异常，请重试或联系客服！" + ex.Message);
            Response.Write(resposexml);
        }
        finally
        {
            Response.End();
        }
    }

    //密码
    public bool ispass(string str)
    { 
        // Returns true for any input, so the ispass checks in the handlers never reject a request.
        return true; 
    }

    /// <summary>
    /// 检测是否包含前台屏蔽词
    /// </summary>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        //顶级
        if (mykeyword.ContainsKey(-1))
        {
            // Key -1 in mykeyword is checked for every user. Inside each entry, key 0 holds a
            // comma-separated list of plain words and key 1 holds a RegexpTester. Plain words are
            // checked before the regex, and the first hit is returned at once; for example, the
            // list "foo,abc" with content "xabcx" returns "abc".
            Dictionary<int, object> keyworddic = mykeyword[-1];
            //普通
            if (keyworddic.ContainsKey(0))
            {
                string normal = keyworddic[0].ToString();
                // Entries that are empty or only spaces after Trim are skipped, so "a,,b" checks
                // only "a" and "b".
                foreach (var item in normal.Split(','))
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                    {
                        if (content.IndexOf(item) != -1) return item;
                    }
                }
            }
            else {
                Common.LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            //正则
            if (keyworddic.ContainsKey(1))
            {
                Common.RegexpTester regexp = (Common.RegexpTester)keyworddic[1];
                string regs = regexp.MatchReturnStr(content);
                if (regs != "") return regs;
            }
            else {
                Common.LogsHelper.Info("通道id-1中未找到正则屏蔽词");
            }
        }else{
            Common.LogsHelper.Info("屏蔽词全局中未找到通道id:-1");
        }
        //企业
        List<Model.userinterface> userinterList = new BLL.UserBLL().GetInterfaceList(" userid=" + userid);
        // Next, each channel linked to the user through GetInterfaceList is checked in list order
        // with the same plain-then-regex rule. Channels with no entry in mykeyword are only
        // logged, and "" is returned when nothing matches anywhere.
        foreach (var inter in userinterList)
        {
            //具体
            int interfaceid = inter.interfaceid;
            if (mykeyword.ContainsKey(interfaceid))
            {
                Dictionary<int, object> keyworddic = mykeyword[interfaceid];
                //普通
                if (keyworddic.ContainsKey(0))
                {
                    string normal = keyworddic[0].ToString();
                    foreach (var item in normal.Split(','))
                    {
                        if (!string.IsNullOrEmpty(item.Trim()))
                        {
                            if (content.IndexOf(item) != -1) return item;
                        }
                    }
                }
                else
                {
                    Common.LogsHelper.Info("通道id:" + interfaceid + "中未找到普通屏蔽词");
                }
                //正则
                if (keyworddic.ContainsKey(1))
                {
                    Common.RegexpTester regexp = (Common.RegexpTester)keyworddic[1];
                    string regs = regexp.MatchReturnStr(content);
                    if (regs != "") return regs;
                }
                else
                {
                    Common.LogsHelper.Info("通道id:" + interfaceid + "中未找到正则屏蔽词");
                }
            }
            else
            {
                Common.LogsHelper.Info("屏蔽词全局中未找到通道id:" + interfaceid);
            }
        }
        //排除屏蔽词_包含返回屏蔽词
        return "";
    } 
}
