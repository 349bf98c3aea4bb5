/*
 * Runs an ASMX SMS gateway where clients submit messages, check their balance, and pull delivery
 * reports and inbound replies. There are two API families. One returns objects (SendSms,
 * QueryOverage, QueryStatus, QueryCall); the other returns strings or numeric codes and routes
 * through sendpmsgs and p2pwssends. A submission is checked for credentials, signature placement,
 * length and blocked words. Then send or sendsmsgw checks recipient limits and prepaid balance,
 * and addparenttask writes the numbers to a file under clientsite\sendfile and stores a parent
 * task. State shared across requests lives in Application: the config object, the keyword
 * dictionary, the availability token and the txtIndex file counter. Report and reply queries read
 * rows from temporary tables and delete exactly the rows they returned.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using BLL;
using Model;

/// <summary>
/// Exposed as an ASMX service; ScriptService also lets script clients call the web methods with
/// JSON. The class has no fields, so everything shared between requests goes through Application.
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class SmSWmgwWebService : System.Web.Services.WebService
{
    public SmSWmgwWebService()
    {
    }


    /// <summary>
    /// Validates one message for one or more numbers and returns a WsSendResponse whose first field
    /// is "Success" or "Faild". Each check returns at its first failure, with zeroed counters. The
    /// text is trimmed, signed and possibly rearranged only after login. The length and
    /// blocked-word checks run on that final text, so an added signature counts toward the limit.
    /// </summary>
    [WebMethod]
    public WsSendResponse SendSms(string userid, string account, string password, string mobile, string content, string sendTime,string extno)
    {
        WsSendResponse a = new WsSendResponse();
        
        // forceSign receives the first line of the user's forced signature. forceSignLocs ends as
        // 2 (signature must lead), 1 (must trail) or another value (anywhere, appended at the
        // end).
        string forceSign = "";
        int forceSignLocs = 0;
        //接口是否正常无假死
        if (!CheckRadius())
        {
            a = new WsSendResponse("Faild", "接口暂不可用，请联系接口平台！", 0, 0, 0);
            return a;

        }
        // userid is the enterprise id; all three values are passed to GetModel below, so all three
        // are required.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)||string.IsNullOrEmpty(userid))
        {
            a = new WsSendResponse("Faild", "用户名或密码不能为空", 0, 0, 0);
            return a;
        }
        // content and mobile go through DataSecurity.checkSqlStr before their emptiness is tested;
        // both failures return the same illegal-characters message.
        if (!DataSecurity.checkSqlStr(content))
        {
            a = new WsSendResponse("Faild", "发送内容包含非法字符", 0, 0, 0);
            return a;                
       
        }
        if (!DataSecurity.checkSqlStr(mobile))
        {
            a = new WsSendResponse("Faild", "发送内容包含非法字符", 0, 0, 0);
            return a;

        }
        //检测拓展子号的长度和是否为数字
        if (!string.IsNullOrEmpty(extno))
        {

            // The extension is trimmed before the length test, so " 123 " passes as "123". A null
            // or empty extno skips both checks and is passed on unchanged.
            extno = extno.Trim();

            if (extno.Length > 10)
            {
                a = new WsSendResponse("Faild", "扩展子号不能超过10位数字", 0, 0, 0);
                return a;
            }
            if (!DataValidate.IsNumber(extno))
            {
                a = new WsSendResponse("Faild", "扩展子号只能是数字", 0, 0, 0);
                return a;
            }
        }
        // The enterprise id must be digits. It is checked after the extension, so a bad extension
        // is reported first.
        if (!DataValidate.IsNumber(userid))
        {
            a = new WsSendResponse("Faild", "企业id只能是数字", 0, 0, 0);
            return a;
        }
        // GetModel returns null when account, password and enterprise id do not identify a user.
        // The model supplies every per-user limit used further down.
        user u = new UserBLL().GetModel(account, password,userid);
        if (u == null)
        {
            a = new WsSendResponse("Faild", "用户名或密码错误", 0, 0, 0);
            return a;
        }
        // The IP lock applies only when valiipaddr is 1 and an address is stored. The comparison
        // is exact string equality against UserHostAddress, so the stored value must be one
        // address in the same textual form.
        if(u.valiipaddr==1 &&!string.IsNullOrEmpty(u.valiipaddruse))
        {
            if(!HttpContext.Current.Request.UserHostAddress.Equals(u.valiipaddruse))
            {
                a = new WsSendResponse("Faild","发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, 0, 0);
                return a;
            }
        }
        // Emptiness of the numbers and the text is tested only after login, so a wrong password is
        // reported before missing data.
        if (string.IsNullOrEmpty(mobile))
        {
            a = new WsSendResponse("Faild", "短信号码不能为空", 0, 0, 0);
            return a;
        }

        if (string.IsNullOrEmpty(content))
        {
            a = new WsSendResponse("Faild", "短信内容不能为空", 0, 0, 0);
            return a;
        }
        // Only trailing whitespace is removed; leading spaces stay and count toward the length
        // limit.
        content = content.TrimEnd();
        config configInfo = this.getConfigInfo();
        // With MustSign 2, the platform's sendForceSignLocs decides the location: 1, 2, 3, or 4
        // for any other value. MustSign 1 or a missing config yields 3; any other MustSign leaves
        // 0. A 3 then defers to the user: user value 2 gives 2, 1 gives 1, anything else 0.
        // Example: config MustSign 1 with user sendForceSignLocs 2 gives 3, then 2, so the
        // signature must lead.
        forceSignLocs = 0;
        if (configInfo != null)
        {
            if (configInfo.MustSign == 2)
            {
                if (configInfo.sendForceSignLocs == 1)
                {
                    forceSignLocs = 1;
                }
                else if (configInfo.sendForceSignLocs == 2)
                {
                    forceSignLocs = 2;
                }
                else if (configInfo.sendForceSignLocs == 3)
                {
                    forceSignLocs = 3;
                }
                else
                {
                    forceSignLocs = 4;
                }
            }
            else if (configInfo.MustSign == 1)
            {
                forceSignLocs = 3;
            }
        }
        else
        {
            forceSignLocs = 3;
        }
        if (forceSignLocs == 3)
        {
            if (u.sendForceSignLocs == 2)
            {
                forceSignLocs = 2;
            }
            else if (u.sendForceSignLocs == 1)
            {
                forceSignLocs = 1;
            }
            else
            {
                forceSignLocs = 0;
            }
        }
        // A forced signature goes before the text for location 2 and after it for every other
        // location, including 0 and 4.
        if (u.sendForceSign == 1)
        {
            if (!string.IsNullOrEmpty(u.forceSign))
            {
                // Splitting on CR and LF with RemoveEmptyEntries takes the first non-empty line of
                // a multi-line signature setting.
                string[] forceSignTemp = u.forceSign.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                forceSign = forceSignTemp[0];
            }
            else
            {
                // forceSign is null or empty here, and concatenating either leaves content
                // unchanged.
                forceSign = u.forceSign;
            }
            if (forceSignLocs == 2)
            {
                content = forceSign + content;
            }
            else
            {
                content = content + forceSign;
            }
        }
        // Enforcement applies when the platform requires signatures for everyone (MustSign 2), or
        // per user (platform 1 and user 1). matchTm looks for a 【…】 block anywhere; forceTm checks
        // that it sits where forceSignLocs demands.
        if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1))
        {
            string exceptionMessage = "";
            string matchstr = "";
            RegexpTester matchTm = new RegexpTester();
            // The greedy .* runs from the first 【 to the last 】 on a line, so "【A】x【B】" matches as
            // one block.
            matchTm.Add(@"【.*】");
            matchstr = matchTm.MatchReturnStr(content);
            RegexpTester forceTm = new RegexpTester();

            // exceptionMessage is chosen together with the pattern so the reply names the required
            // position.
            if (forceSignLocs == 2)
            {
                forceTm.Add(@"^【.*】");
                exceptionMessage = "短信开头必须带【】格式签名";
            }
            else if (forceSignLocs == 1)
            {
                forceTm.Add(@"【.*】$");
                exceptionMessage = "短信结尾必须带【】格式签名";
            }
            else
            {
                forceTm.Add(@"【.*】");
                exceptionMessage = "短信必须带【】格式签名";
            }
            // Text with no bracket block fails even when auto-moving is enabled; auto-moving only
            // repositions a block that already exists.
            if (string.IsNullOrEmpty(matchstr))
            {
                a = new WsSendResponse("Faild", exceptionMessage, 0, 0, 0);
                return a;
            }
            else
            {
                matchstr = forceTm.MatchReturnStr(content);
                if (matchstr == "")
                {
                    // Auto-move is on when the platform enables it outright (1), or delegates it
                    // (2) and the user enabled it (1).
                    if (configInfo.sendForceSignAuto == 1 || (configInfo.sendForceSignAuto == 2 && u.sendForceSignAuto == 1))
                    {
                        // For a trailing location the leading block moves to the end: "【A】hello"
                        // becomes "hello【A】". If the text does not begin with a block, Replace
                        // returns it unchanged and no second test follows, so the message
                        // continues in that form.
                        if (forceSignLocs == 1)
                        {
                            string pattern = @"^(【.*】)([\s\S]*)$";
                            string replacement = "$2$1";
                            content = Regex.Replace(content, pattern, replacement);
                        }
                        else if (forceSignLocs == 2)
                        {
                            // For a leading location a trailing block moves to the front:
                            // "hello【A】" becomes "【A】hello". Other locations never reach this
                            // point, because their forceTm pattern equals matchTm's and has
                            // already matched.
                            string pattern = @"^([\s\S]*)(【.*】)$";
                            string replacement = "$2$1";
                            content = Regex.Replace(content, pattern, replacement);
                        }
                    }
                    else
                    {
                        a = new WsSendResponse("Faild", exceptionMessage, 0, 0, 0);
                        return a;
                    }
                }
            }
        }
        // Emptiness is tested again on the final text after signature handling.
        if (string.IsNullOrEmpty(content))
        {
            a = new WsSendResponse("Faild", "短信内容不能为空", 0, 0, 0);
            return a;
        }

        // Long-SMS users are limited by the platform's smslongs, everyone else by their own
        // smslong. Example: smslong 70 and 75 characters including the appended signature is
        // rejected for a non-long user.
        if (u.islongsms == 1)
        {
            if (content.Length > configInfo.smslongs)
            {
                a = new WsSendResponse("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, 0, 0);
                return a;
            }
        }
        else
        {
            if (content.Length > u.smslong)
            {
                a = new WsSendResponse("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, 0, 0);
                return a;
            }
        }

        //key 通道id -1表示全局，只key 值存的是关键词
        Dictionary<Int64, Dictionary<int, Object>> mykeyword = getMyKeyword();
        // checkMyKeyword returns the first blocked word or regex match, or "" when nothing hits.
        // It checks the global rules and the rules of every channel bound to the user.
        string keywords = checkMyKeyword(u.userid, content, mykeyword);
        if (keywords != "")
        {
            a = new WsSendResponse("Faild", "包含屏蔽词：" + keywords, 0, 0, 0);
            return a;
        }
        
        // CRLF between numbers becomes a comma and apostrophes are stripped. A lone LF is not
        // converted, and commas are the only separator send splits on.
        mobile = mobile.Replace("\r\n", ",").Replace("'", "");
        try
        {

            // The password is not logged. A logging exception is caught here so it cannot stop the
            // submission that follows.
            LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(), userid, account, content, mobile, "");

        }
        catch (Exception ex)
        {

            LogsHelper.Error("SmSWebService.cs # {0}", ex.Message);
            LogsHelper.Error("SmSWebService.cs # {0}", ex.Source);
            LogsHelper.Error("SmSWebService.cs # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }

        // Recipient-count limits, balance check, debit and task creation all happen inside send.
        return this.send(mobile, content, u, extno, sendTime);

    }

    /// <summary>
    /// Returns the account type label, remaining credit and total credit. Example: point 1000 and
    /// isusedpoint 250 reply 750 remaining and 1000 total. No availability or IP check runs on this
    /// path.
    /// </summary>
    [WebMethod]
    public WsOverageResponse QueryOverage(string userid, string account, string password)
    {
        WsOverageResponse a = new WsOverageResponse();

        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            a = new WsOverageResponse("Faild", "用户名或密码不能为空", "", 0, 0);
            return a;
        }
        if (!DataValidate.IsNumber(userid))
        {
            a = new WsOverageResponse("Faild", "企业id只能是数字", "", 0, 0);
            return a;
        }
        user u = new UserBLL().GetModel(account, password , userid);
        if (u == null)
        {
            a = new WsOverageResponse("Faild", "用户名或密码错误", "", 0, 0);
            return a;
        }
        a = new WsOverageResponse("Success", "ok", getPayInfo(u.payinfo), u.point - u.isusedpoint, u.point);
        return a;
    }



    /// <summary>
    /// Pulls delivery reports for the enterprise from tbl_sms_status_temp and deletes the rows it
    /// returned, so a report is handed out by at most one successful call. ReturnStatus values: 1
    /// data, 0 none, 2 empty credentials, 3 non-numeric count, 4 non-numeric id, 5 bad login, 6
    /// reports disabled, 7 and 8 count out of range, 9 exception.
    /// </summary>
    [WebMethod]
    public WsStatusResponse QueryStatus(string userid, string account, string password,string statusNum)
    {
        // This default reply, code 0 with an empty list, is what the caller gets when no rows are
        // found. The success path fills this same object in place.
        WsStatusResponse a = new WsStatusResponse(0,"暂无数据", new List<WsStatusBox>());
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)||string.IsNullOrEmpty(userid))
        {
            a = new WsStatusResponse(2, "用户名或密码不能为空");
            return a;
        }



        // statusNum is optional; without it the batch size stays at 4000.
        if (statusNum != null && statusNum != "")
        {
            statusNum = statusNum.Trim();
            if (!DataValidate.IsNumber(statusNum))
            {

                a = new WsStatusResponse(3, "号码数只能是数字");
                return a;
            }
        }
        if (!DataValidate.IsNumber(userid))
        {

            a = new WsStatusResponse(4, "企业id只能是数字");
            return a;
        }
        user u = new UserBLL().GetModel(account, password, userid);
        if (u == null)
        {

            a = new WsStatusResponse(5, "用户名或密码错误");
            return a;
        }
        if (u.isstatus == 0)
        {

            a = new WsStatusResponse(6, "该用户未开通状态报告");
            return a;
        }





        // The WHERE clause is built as text from the enterprise id that passed IsNumber above and
        // handed to the BLL.
        string strWhere = " userid=" + userid + " ";
        StatusBLL bll = new StatusBLL();
        int count = 4000;
        if (statusNum != null && statusNum != "")
        {
            // statusNum has passed IsNumber. A digit string beyond Int32 range makes int.Parse
            // throw here, before the try block below.
            count = int.Parse(statusNum);
        }


        // The accepted batch size is 1 to 10000 rows.
        if (count < 1)
        {
            a = new WsStatusResponse(7, "号码数不能小于1");
            return a;
        }

        if (count > 10000)
        {

            a = new WsStatusResponse(8, "号码数不能大于10000");
            return a;
        }
        try
        {
            // At most count rows are returned, oldest id first.
            List<tempstatus> list = bll.GetTempModelList(count, strWhere, " id asc","tbl_sms_status_temp");
            if (list != null && list.Count > 0)
            {
                a.ReturnStatus = 1;
                a.Message="ok";
                StringBuilder sbNewsId = new StringBuilder();
                // The IN list starts with -1 so every real id can be appended as ",id". For ids 5
                // and 9 the statement ends "in(-1,5,9)".
                sbNewsId.Append("delete from tbl_sms_status_temp where id in(-1");
                WsStatusBox box = new WsStatusBox();
                foreach (tempstatus m in list)
                {
                    box = new WsStatusBox(m.mobile, m.taskid,m.status,m.ReportTime.ToString("yyyy-MM-dd HH:mm:ss"), m.ErrorCode, m.Extno);
                    a.StatusList.Add(box);
                    sbNewsId.Append(",").Append(m.id);
                }
                sbNewsId.Append(")");
                // Rows are deleted right after being copied into the reply. If the delete throws,
                // the outer catch replaces the reply with code 9 and the rows remain for the next
                // call.
                DbHelperSQL.ExecuteSql(sbNewsId.ToString());
                // Logging has its own try, so a logging failure leaves the completed delete and
                // the filled reply intact.
                try
                {
                    if (list != null && list.Count > 0)
                    {
                        LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userid, account, list.Count, a);
                    }

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("app_code # smswebservice # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} ", Utils.GetIp(), userid, account, statusNum);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Message);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Source);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.ToString());
                    LogsHelper.Error(ex);
                    LogsHelper.Error("日志写入异常——" + ex.Message);
                }
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("reports # {0}", ex.Message);
            LogsHelper.Error("reports # {0}", ex.Source);
            LogsHelper.Error("reports # {0}", ex.ToString());
            LogsHelper.Error("reports # {0}", ex);
            a = new WsStatusResponse(9, "程序异常，请重试或联系客服！" + ex.Message);
            return a;
        }

        return a;


    }


    /// <summary>
    /// Same flow as QueryStatus, but for inbound replies in tbl_sms_call_temp. The default batch is
    /// 500 rows and the minimum is 10.
    /// </summary>
    [WebMethod]
    public WsCallResponse QueryCall(string userid, string account, string password, string callNum)
    {
        WsCallResponse a = new WsCallResponse(0, "暂无数据", new List<WsCallBox>());
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            a = new WsCallResponse(2, "用户名或密码不能为空");
            return a;
        }



        if (callNum != null && callNum != "")
        {
            callNum = callNum.Trim();
            if (!DataValidate.IsNumber(callNum))
            {

                a = new WsCallResponse(3, "号码数只能是数字");
                return a;
            }
        }
        if (!DataValidate.IsNumber(userid))
        {

            a = new WsCallResponse(4, "企业id只能是数字");
            return a;
        }
        user u = new UserBLL().GetModel(account, password, userid);
        if (u == null)
        {

            a = new WsCallResponse(5, "用户名或密码错误");
            return a;
        }
        // iscall is a string, and only the exact value "0" disables replies; null or empty passes
        // this test.
        if (u.iscall == "0")
        {

            a = new WsCallResponse(6, "该用户未开通上行");
            return a;
        }





        string strWhere = " userid=" + userid + " ";
        CallBLL bll = new CallBLL();
        int count = 500;
        if (callNum != null && callNum != "")
        {
            count = int.Parse(callNum);
        }


        // The accepted range is 10 to 10000; a smaller request is rejected, not raised to the
        // minimum.
        if (count < 10)
        {
            a = new WsCallResponse(7, "号码数不能小于10");
            return a;
        }

        if (count > 10000)
        {

            a = new WsCallResponse(8, "号码数不能大于10000");
            return a;
        }

        try
        {
            List<tempcall> list = bll.GetTempModelList(count, strWhere, " id asc", "tbl_sms_call_temp");
            if (list != null && list.Count > 0)
            {
                a.ReturnStatus = 1;
                a.Message = "ok";
                StringBuilder sbNewsId = new StringBuilder();
                // Same -1 seed as in QueryStatus, so each id is appended as ",id".
                sbNewsId.Append("delete from tbl_sms_call_temp where id in(-1");
                WsCallBox box = new WsCallBox();
                foreach (tempcall m in list)
                {
                    box = new WsCallBox(m.mobile, m.taskid, m.content, m.updatetime.ToString("yyyy-MM-dd HH:mm:ss"), m.Extno);
                    a.CallList.Add(box);
                    sbNewsId.Append(",").Append(m.id);
                }
                sbNewsId.Append(")");
                // Deletion comes before logging, as in QueryStatus; a failure here turns the reply
                // into code 9. This outer catch does not log.
                DbHelperSQL.ExecuteSql(sbNewsId.ToString());
                try
                {
                    if (list != null && list.Count > 0)
                    {
                        LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userid, account, list.Count, a);

                    }

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mos # {0}", ex.Message);
                    LogsHelper.Error("mos # {0}", ex.Source);
                    LogsHelper.Error("mos # {0}", ex.ToString());
                    LogsHelper.Error("mos # {0}", ex);
                    LogsHelper.Error("日志写入异常——" + ex.Message);

                }


            }



        }
        catch (Exception ex)
        {
            a = new WsCallResponse(9, "程序异常，请重试或联系客服！" + ex.Message);
            return a;
        }

        return a;


    }



    /// <summary>
    /// Reads the application-wide config entry under the Application lock. Every send path calls
    /// it, some more than once per request.
    /// </summary>
    private config getConfigInfo()
    {
        Application.Lock();//为了防止多个用户同时访问这段代码，我们使用Lock()和UnLock()方法来锁定应用程序变量，使得在一个特定的时刻只有一个用户可以修改这个变量 
        config configInfo = (config)Application["config"];
        Application.UnLock();
        return configInfo;
    }

    /// <summary>
    /// Outer key -1 holds platform-wide rules; any other key is a channel id. Inner key 0 holds a
    /// comma-separated word list and inner key 1 a RegexpTester. Global rules are checked first,
    /// then each channel bound to the user, and the first hit is returned. Example: list "abc,,xyz"
    /// and text "call xyz now" returns "xyz", with the blank entry skipped.
    /// </summary>
    private string checkMyKeyword(int userid, string content, Dictionary<Int64, Dictionary<int, Object>> mykeyword)
    {

        //批量检测全局关键词
        if (mykeyword.ContainsKey(-1))
        {
            Dictionary<int, Object> keywordContent = mykeyword[-1];
            if (keywordContent.ContainsKey(0))
            {
                // Words are split on commas only, and only the emptiness test trims them. A word
                // stored as " abc" therefore needs the leading space in the text. IndexOf(string)
                // is case-sensitive and uses the current culture.
                string keywords = keywordContent[0].ToString();

                string[] keywordArray = keywords.Split(",".ToCharArray());
                foreach (string keyword in keywordArray)
                {
                    if (!string.IsNullOrEmpty(keyword.Trim()))
                    {
                        if (content.IndexOf(keyword) != -1)
                        {
                            return keyword;
                        }
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }


            // The regex tester runs even when the word list is absent; MatchReturnStr returning ""
            // means no match.
            if (keywordContent.ContainsKey(1))
            {
                RegexpTester regTest = (RegexpTester)keywordContent[1];
                string result = regTest.MatchReturnStr(content);
                if (result != "")
                {
                    return result;
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到正则屏蔽词");
            }


        }
        else
        {
            //不存在-1 通道
            LogsHelper.Info("屏蔽词全局中未找到通道id:-1");
        }
        //批量检测通道关键词
        UserBLL ub = new UserBLL();

        // Channel bindings are loaded from the database on each call and checked in the returned
        // order. Channels with no entry in the dictionary are logged and skipped.
        List<userinterface> uis = ub.GetInterfaceList(" userid=" + userid);

        foreach (userinterface ui in uis)
        {
            int interfaceid = ui.interfaceid;
            if (mykeyword.ContainsKey(interfaceid))
            {

                Dictionary<int, Object> keywordContent = mykeyword[interfaceid];
                if (keywordContent.ContainsKey(0))
                {

                    string keywords = keywordContent[0].ToString();
                    string[] keywordArray = keywords.Split(",".ToCharArray());
                    foreach (string keyword in keywordArray)
                    {
                        if (!string.IsNullOrEmpty(keyword.Trim()))
                        {
                            if (content.IndexOf(keyword) != -1)
                            {
                                return keyword;
                            }
                        }
                    }
                }
                else
                {
                   
                    LogsHelper.Info("通道id:"+interfaceid+"中未找到普通屏蔽词");
                }


                if (keywordContent.ContainsKey(1))
                {
                    RegexpTester regTest = (RegexpTester)keywordContent[1];
                    string result = regTest.MatchReturnStr(content);
                    if (result != "")
                    {

                        return result;
                    }
                }
                else
                {

                    LogsHelper.Info("通道id:" + interfaceid + "中未找到正则屏蔽词");
                }



            }
            else
            {
                LogsHelper.Info("屏蔽词全局中未找到通道id:"+interfaceid);
            }
        }


        // "" is the no-hit value that every caller compares against.
        return "";
    }


    /// <summary>
    /// Reads the shared keyword dictionary under the Application lock. checkMyKeyword calls
    /// ContainsKey on the result directly, so the entry must be present.
    /// </summary>
    private Dictionary<Int64, Dictionary<int, Object>> getMyKeyword()
    {
        Application.Lock();//为了防止多个用户同时访问这段代码，我们使用Lock()和UnLock()方法来锁定应用程序变量，使得在一个特定的时刻只有一个用户可以修改这个变量 
        Dictionary<Int64, Dictionary<int, Object>> mykeyword = (Dictionary<Int64, Dictionary<int, Object>>)Application["keyword"];
        Application.UnLock();
        return mykeyword;
    }

    /// <summary>
    /// Works on Application["runningToken"]. A missing entry becomes "", and an empty token
    /// triggers PubConstant.CheckToken; on success a fixed marker is stored and later calls return
    /// true without checking again. A failed check stores nothing, so it is retried on the next
    /// call. A token holding any other text yields false.
    /// </summary>
    private bool CheckRadius()
    {
        if (Application["runningToken"] == null)
        {
            Application["runningToken"] = "";
        }
        string token = Application["runningToken"].ToString();

        if (string.IsNullOrEmpty(token))
        {
            if (PubConstant.CheckToken())
            {

                Application["runningToken"] = "CylaNia";
                return true;
            }

            return false;
        }
        else
        {
            if (token == "CylaNia")
            {
                return true;
            }
            return false;

        }
    }

    /// <summary>
    /// Second half of SendSms: it splits the recipients, prices the message, enforces count limits
    /// and prepaid balance, then creates the task. Success returns the balance left after this
    /// send, the task id and the recipient count. Any exception becomes a Faild reply carrying the
    /// exception message.
    /// </summary>
    private WsSendResponse send(string mobile, string content, user u, string extno, string startime)
    {

        try
        {
            // One trailing comma is dropped, so "a,b," counts two numbers. Split keeps empty
            // entries, so "a,,b" counts three.
            string lastChar = mobile.Substring(mobile.Length - 1);
            if (lastChar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            int romdom = phonearray.Length;
            int number = 0;
            // number is the credit cost for all recipients, computed by mobilecount from the text
            // length and the user's smslong.
            number = mobilecount(content.Length, u.smslong, romdom);
            config configInfo = this.getConfigInfo();
            // UseMinMax 0 disables count limits, 1 uses the user's MinNum and MaxNum, and any
            // other value the platform's. A limit of 0 disables that side. Example: a platform
            // MinNum of 10 rejects a send to 3 numbers.
            if (configInfo.UseMinMax != 0)
            {
                int minnum = 0;
                int maxnum = 0;
                if (configInfo.UseMinMax == 1)
                {
                    minnum = u.MinNum;
                    maxnum = u.MaxNum;
                }
                else
                {
                    minnum = configInfo.MinNum;
                    maxnum = configInfo.MaxNum;
                }
                if (minnum != 0)
                {
                    if (phonearray.Length < minnum)
                    {
                        return new WsSendResponse("Faild", "提交号码数小于最小号码数" + minnum + "，请增加号码后提交", 0, 0, 0);
                    }
                }

                if (maxnum != 0)
                {
                    if (phonearray.Length > maxnum)
                    {
                        return new WsSendResponse("Faild", "提交号码数大于最大号码数" + maxnum + "，请减少号码后提交", 0, 0, 0);
                    }
                }
            }


            // Only payinfo 0, labelled prepaid by getPayInfo, is checked against remaining credit;
            // other account types skip this test.
            if (u.payinfo == 0)
            {
                if (number > (u.point - u.isusedpoint))
                {
                    return new WsSendResponse("Faild", "账户余额不足，请充值！", 0, 0, 0);
                }
            }
            int iscall = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {

                // A non-numeric iscall value makes int.Parse throw; the catch below turns that
                // into a Faild reply.
                iscall = int.Parse(u.iscall);

            }
            string filepath = "";
            // The cost argument is recomputed from the same inputs, so it equals number; u.userid
            // fills the romdom parameter.
            int ret = this.addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, iscall, startime, mobilecount(content.Length, u.smslong, romdom), filepath);


            if (ret > 0)
            {
                // Remaining balance is the value loaded at login minus this cost; it is not
                // re-read after the debit.
                return new WsSendResponse("Success", "ok", (u.point - u.isusedpoint - number), ret, phonearray.Length);
            }
            else
            {

                return new WsSendResponse("Faild", "程序异常，请重试或联系客服！1", 0, 0, 0);
            }
        }
        catch (Exception ex1)
        {
            return new WsSendResponse("Faild", "程序异常，请重试或联系客服！"+ex1.Message, 0, 0, 0);
        }
    }

    /// <summary>
    /// Overload for callers without a designated message id; it passes "" and 0 for DesignMsgId and
    /// DesignIsused.
    /// </summary>
    private int addparenttask(string phones, string[] phonearray, string content, user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, string filepath)
    {
        return addparenttask(phones, phonearray, content, u, phonelength, romdom, extno, iscall, startime, number, "", 0, filepath);
    }
    /// <summary>
    /// First inserts a tbl_voucher row debiting number credits, then writes the numbers to a file,
    /// sets the audit state and saves the parent task with TaskBLL.AddParent. remainpoint comes
    /// from the loaded user: 500 left and a cost of 30 store -30 and 470. Callers treat the
    /// returned id as success when it is above zero.
    /// </summary>
    private int addparenttask(string phones, string[] phonearray, string content, user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, string DesignMsgId, int DesignIsused, string filepath)
    {
        // The company name has single quotes doubled so it fits inside the SQL literal; every
        // other value in the statement is numeric.
        string op = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
        TaskBLL scBll = new TaskBLL();
        scBll.UpdateSql(op);
        //把号码写入文件
        filepath = this.writePhone(phones, romdom);



        string taskName = "";

        parenttask pt = new parenttask();
        pt.taskName = taskName;
        // filepath is the web-relative form under Utils.GetPath(); fileurl below is the disk path
        // under PubConstant.Path. Both name the file just written.
        pt.filepath = Utils.GetPath() + "sendfile/" + filepath;
        pt.userid = u.userid;
        pt.msgContent = content;
        pt.msgCount = phonelength;
        pt.num = number;
        pt.Extno = extno;
        // An empty start time means now, formatted with the server's current culture.
        if (string.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        pt.startTime = startime;
        pt.issend = 0;
        pt.fileurl = PubConstant.Path+"clientsite\\sendfile\\" + filepath;
        pt.isread = 0;
        config configInfo = this.getConfigInfo();
        // isaudit becomes 1 in four cases: the user is not under audit, the platform status is 1,
        // accumulation is off and the count is within auditnum, or the accumulated total stays
        // within accumulate. Otherwise it is 0, the value that triggers the awaiting-review alarm
        // below. Example: auditnum 100 with 150 numbers gives 0.
        if (u.isaudit == 1)
        {
            if (configInfo.status == 1)
            {
                pt.isaudit = 1;
            }
            else
            {
                //判断最小审核量,小于最小审核量时，不再需要审核
                if (u.auditnum < phonelength)
                {
                    pt.isaudit = 0;
                }
                else
                {
                    //判断是否是累加，是否数据达到占额
                    if (u.isaccumulate == 1)
                    {
                        // Sums msgcount of this user's tasks with identical text created in the
                        // last previoustime hours. Example: 80 earlier plus 30 now is 110, above
                        // an accumulate of 100, so isaudit becomes 0.
                        TaskBLL bll = new TaskBLL();
                        string before = bll.GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                        if (string.IsNullOrEmpty(before))
                        {
                            before = "0";
                        }
                        string gfbefore = "0";
                        int bf = int.Parse(before) + int.Parse(gfbefore);
                        if (bf + phonelength > u.accumulate)
                        {
                            pt.isaudit = 0;
                        }
                        else
                        {
                            pt.isaudit = 1;
                        }
                    }
                    else
                    {
                        pt.isaudit = 1;
                    }
                }
            }

        }
        else
        {
            pt.isaudit = 1;
        }

        pt.iscall = 1;
        pt.mobiles = phones;
        bool alarm = false;
        // An alarm is raised only for tasks left at 0, and only when isAlarmSmsSendOnce is 0. It
        // is sent after AddParent so the alarm text can quote the new task id.
        if (pt.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                alarm = true;
            }
        }
        pt.DesignMsgId = DesignMsgId;
        pt.DesignIsused = DesignIsused;
        int ret = new TaskBLL().AddParent(pt);
        if (alarm)
        {

            addAlarmtask(configInfo, "", "任务编号:" + ret + "等待审核"+configInfo.AlarmSign);
            //发送邮件
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }

        filepath = pt.fileurl;
        //写入日志记录
        Log log = new Log();
        // A log row recording the submission is added for whatever id AddParent returned.
        log.ip = Utils.GetIp();
        log.content = "提交任务" + ret + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);
        return ret;

    }

    /// <summary>
    /// Sends an alarm text to the platform's alarmMobile numbers. For each qualifying number group
    /// it creates a parent task and a child task under user id 10. Returns false when alarmMobile
    /// is missing or shorter than 5 characters before or after cleanup; otherwise true, even if no
    /// group qualifies.
    /// </summary>
    private bool addAlarmtask(config configInfo, string taskname, string content)
    {
        string mobiles = configInfo.alarmMobile;
        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5)
        {
            return false;
        }

        mobiles = mobiles.Trim();
        // Line breaks become commas; underscores, hyphens and spaces are removed, so "12-34 5"
        // becomes "12345". Replace(",,", ",") collapses pairs in one pass, so three commas become
        // two.
        mobiles = mobiles.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5)
        {
            return false;
        }
        string[] phonearray = mobiles.Split(",".ToCharArray());

        // Each builder starts with its tag so every number can be added with Append(","); the tag
        // and its comma are stripped after the loop. Example: two numbers matching the yd patterns
        // give "yd,A,B", then "A,B".
        StringBuilder yd = new StringBuilder("yd");
        StringBuilder lt = new StringBuilder("lt");
        StringBuilder dx = new StringBuilder("dx");
        foreach (string phone in phonearray)
        {
            // A number goes to the first group whose patterns match, tested in the order lt, yd,
            // dx; a number matching none is dropped.
            if (Regex.IsMatch(phone, CommonsHelper.mobilelt3) || Regex.IsMatch(phone, CommonsHelper.mobilelt5) || Regex.IsMatch(phone, CommonsHelper.mobilelt1) || Regex.IsMatch(phone, CommonsHelper.mobilelt4) || Regex.IsMatch(phone, CommonsHelper.mobilelt7))
            {
                lt.Append(",").Append(phone);
            }
            else if (Regex.IsMatch(phone, CommonsHelper.mobileyd3) || Regex.IsMatch(phone, CommonsHelper.mobileyd5) || Regex.IsMatch(phone, CommonsHelper.mobileyd8) || Regex.IsMatch(phone, CommonsHelper.mobileyd9) || Regex.IsMatch(phone, CommonsHelper.mobileyd7) || Regex.IsMatch(phone, CommonsHelper.mobileyds))
            {
                yd.Append(",").Append(phone);

            }
            else if (Regex.IsMatch(phone, CommonsHelper.mobiledxm1) || Regex.IsMatch(phone, CommonsHelper.mobiledxm2) || Regex.IsMatch(phone, CommonsHelper.mobiledxm3) || Regex.IsMatch(phone, CommonsHelper.mobiledxm4) || Regex.IsMatch(phone, CommonsHelper.mobiledxm7) || Regex.IsMatch(phone, CommonsHelper.mobiledxlt1))
            {
                dx.Append(",").Append(phone);
            }
        }

        yd = yd.Replace("yd,", "").Replace("yd", "");
        lt = lt.Replace("lt,", "").Replace("lt", "");
        dx = dx.Replace("dx,", "").Replace("dx", "");


        // A group is sent only if its list is longer than 5 characters and its configured channel
        // id is not 1. The lt and dx blocks below repeat these steps with their own channel
        // setting.
        if (!string.IsNullOrEmpty(yd.ToString()) && yd.ToString().Length > 5)
        {
            int ydinterfaceid = configInfo.AlarmYD;
            if (ydinterfaceid != 1)
            {
                string[] phonearrayYD = yd.ToString().Split(",".ToCharArray());

                string filepath = this.writePhone(yd.ToString(), 100101);
                TaskBLL bll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = phonearrayYD.Length;
                pt.num = phonearrayYD.Length;

                string start = DateTime.Now.ToString();
                pt.startTime = start;
                pt.issend = 0;
                // The alarm parent is stored with isaudit 2, isread 1 and iscall 0. Customer tasks
                // from addparenttask get isaudit 0 or 1, isread 0 and iscall 1.
                pt.isaudit = 2;
                pt.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = yd.ToString();

                int ret = bll.AddParent(pt);

                // The child task is created here directly with the group's channel id and priority
                // 5, and is linked to the parent through parenttaskid.
                task t = new task();
                t.startTime = start;
                t.mobiles = yd.ToString();
                t.interfaceID = ydinterfaceid;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                t.msgContent = content;
                t.msgCount = phonearrayYD.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = ret;
                t.status = 0;
                bll.Add(t);
                // After the child exists, the parent row is set to issend 6 with a status note;
                // taskid is the id AddParent returned.
                string tasksql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ret;
                bll.executeSql(tasksql);
            }

        }
        if (!string.IsNullOrEmpty(lt.ToString()) && lt.ToString().Length > 5)
        {
            int ltinterfaceid = configInfo.AlarmLT;
            if (ltinterfaceid != 1)
            {

                string[] phonearrayLt = lt.ToString().Split(",".ToCharArray());
                string filepath = this.writePhone(lt.ToString(), 100102);
                TaskBLL bll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = phonearrayLt.Length;
                pt.num = phonearrayLt.Length;

                string start = DateTime.Now.ToString();
                pt.startTime = start;
                pt.issend = 0;
                pt.isaudit = 2;
                pt.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = lt.ToString();

                int ret = bll.AddParent(pt);

                task t = new task();
                t.startTime = start;
                t.mobiles = lt.ToString();
                t.interfaceID = ltinterfaceid;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                t.msgContent = content;
                t.msgCount = phonearrayLt.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = ret;
                t.status = 0;
                bll.Add(t);
                string tasksql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ret;
                bll.executeSql(tasksql);
            }

        }
        if (!string.IsNullOrEmpty(dx.ToString()) && dx.ToString().Length > 5)
        {
            int dxinterfaceid = configInfo.AlarmDX;
            if (dxinterfaceid != 1)
            {

                string[] phonearrayDx = dx.ToString().Split(",".ToCharArray());
                string filepath = this.writePhone(dx.ToString(), 100103);
                TaskBLL bll = new TaskBLL();
                parenttask pt = new parenttask();
                pt.taskName = taskname;
                pt.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                pt.userid = 10;
                pt.msgContent = content;
                pt.msgCount = phonearrayDx.Length;
                pt.num = phonearrayDx.Length;

                string start = DateTime.Now.ToString();
                pt.startTime = start;
                pt.issend = 0;
                pt.isaudit = 2;
                pt.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                pt.isread = 1;
                pt.iscall = 0;
                pt.mobiles = dx.ToString();

                int ret = bll.AddParent(pt);

                task t = new task();
                t.startTime = start;
                t.mobiles = dx.ToString();
                t.interfaceID = dxinterfaceid;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                t.msgContent = content;
                t.msgCount = phonearrayDx.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = ret;
                t.status = 0;
                bll.Add(t);
                string tasksql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ret;
                bll.executeSql(tasksql);
            }

        }


        return true;
    }



    /// <summary>
    /// 计算下条数
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="telNum"></param>
    /// <returns></returns>
    private static int telcount(int contentLength, int telNum)
    {
        // Tiered cost: up to 60 characters costs one per number, 61–114 two, 115–168 three,
        // 169–222 four, and above 222 five. Example: 120 characters to 4 numbers gives 12.
        int length = telNum;

        if (contentLength > 60 && contentLength <= 114)
        {
            length = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            length = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            length = telNum * 4;
        }
        else if (contentLength > 222)
        {
            length = telNum * 5;
        }
        return length;

    }

    /// <summary>
    /// 计算手机条数
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="firstLength"></param>
    /// <param name="phonelength"></param>
    /// <returns></returns>
    private static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // Text that fits in firstLength costs 1 per number; longer text is split into parts of
        // firstLength - 3 characters each. Example: firstLength 70 and 150 characters gives
        // ceil(150 / 67) = 3, so 10 numbers cost 30. A firstLength of 3 or less falls back to 70,
        // keeping partLength positive, and empty text counts as 1 character.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int length = phonelength;
        int partLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            length = phonelength;
        }
        else
        {
            length = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(contentLength) / Convert.ToDouble(partLength))) * phonelength;
        }
        return length;
    }



    /// <summary>
    /// 将号码写入文件
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="rondom"></param>
    private string writePhone(string phones, int rondom)
    {
        // Writes the text to a new file under clientsite\sendfile and returns its name relative to
        // that folder. The name comes from Utils.GetSaveFilePath with the Application["txtIndex"]
        // counter, which writeP2PPhone also uses. The cast requires the entry to already hold an
        // int.
        int txtIndex = 0;

        Application.Lock();//为了防止多个用户同时访问这段代码，我们使用Lock()和UnLock()方法来锁定应用程序变量，使得在一个特定的时刻只有一个用户可以修改这个变量                    
        Application["txtIndex"] = ((int)Application["txtIndex"]) + 1;
        // The counter is advanced and read under one lock, so concurrent calls get different
        // indexes; after 9999999 it wraps back to 1.
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();

        string filePath = PubConstant.Path + @"clientsite\sendfile\";

        string filepath = Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(filepath + ":" + txtIndex);
        // FileMode.Create overwrites an existing file of that name. StreamWriter writes UTF-8 by
        // default, and closing it first flushes the text before the stream closes.
        FileStream fs = new FileStream(filePath + filepath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return filepath;
    }


    /// <summary>
    /// 生成日志文件名
    /// </summary>
    /// <param name="rondom"></param>
    private static string GetSaveFilePathLog(int rondom)
    {
        // Builds "log" + timestamp + rondom + ".txt". hh is the 12-hour clock, so the same time in
        // the morning and afternoon gives the same digits; ffff adds ten-thousandths of a second.
        DateTime now = DateTime.Now;

        return "log" + now.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    #region 获取账户类型
    /// <summary>
    /// 获取账户类型
    /// </summary>
    /// <param name="payinfo"></param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        // 0 maps to the prepaid label and every other value to postpaid, matching send, which
        // checks the balance only for 0.
        string str = "";
        if (payinfo == 0)
        {
            str = "预付费";
        }
        else
        {
            str = "后付费";
        }

        return str;
    }
    #endregion

    #region XML过滤特殊字符
    /// <summary>
    /// XML过滤特殊字符
    /// </summary>
    /// <param name="xml"></param>
    private static string XmlFilter(string xml)
    {
        // Trims, returns empty for blank input, then escapes the five XML special characters. & is
        // replaced first so the entities added afterwards are not escaped again: "a<b" becomes
        // "a&lt;b", not "a&amp;lt;b".
        xml = xml.Trim();
        if (string.IsNullOrEmpty(xml))
        {
            return string.Empty;
        }
        xml = xml.Replace("&", "&amp;");
        xml = xml.Replace("<", "&lt;");
        xml = xml.Replace(">", "&gt;");
        xml = xml.Replace("\"", "&quot;");
        xml = xml.Replace("'", "&apos;");
        return xml;
    }
    #endregion



    /// <summary>
    /// Logs the request with the password masked and hands it to sendpmsgs with no message id. The
    /// result is the task id as text on success, or a CommonsParamatersHelper code.
    /// </summary>
    [WebMethod]
    public string MongateCsSpSendSmsNew(string userId,string password,string pszMobis,string pszMsg,int iMobiCount,string pszSubPort)
    {
        string results = "";
        LogsHelper.Temps("MongateCsSpSendSmsNew ＃ 提交地址：" + Utils.GetIp() + " 用户账号：" + userId + " 用户密码:" + "******" + " 提交号码:" + pszMobis + " 提交内容：" + pszMsg + " 号码个数：" + iMobiCount + " 子端口数：" + pszSubPort);

        results = sendpmsgs(userId, password, pszMobis, pszMsg, iMobiCount, pszSubPort, "");
        return results;

    }

    /// <summary>
    /// Like the method above but forwards MsgId. sendpmsgs blanks a non-numeric MsgId, and a
    /// non-empty one marks the task with DesignIsused 1.
    /// </summary>
    [WebMethod]
    public string MongateSendSubmit(string userId, string password, string pszMobis, string pszMsg, int iMobiCount, string pszSubPort, string MsgId)
    {
        string results = "";
        LogsHelper.Temps("MongateSendSubmit ＃ 提交地址：" + Utils.GetIp() + "" +
               " ＃ 用户账号：" + userId +
               " ＃ 用户密码:" + "******" +
               " ＃ 提交号码:" + pszMobis +
               " ＃ 提交内容：" + pszMsg +
               " ＃ 号码个数：" + iMobiCount +
               " ＃ 子端口数：" + pszSubPort +
               " ＃ 消息ID：" + MsgId);

        results = sendpmsgs(userId, password, pszMobis, pszMsg, iMobiCount, pszSubPort, MsgId);
        return results;
    }



    /// <summary>
    /// An empty payload returns the 110002 code; otherwise p2pwssends parses, checks and submits
    /// the whole batch as one task. The 100001 value assigned first is replaced on every path.
    /// </summary>
    [WebMethod]
    public string MongateMULTIXSend(string userId, string password,string multixmt)
    {

        string results = "";
        LogsHelper.Temps("MongateMULTIX2Send ＃ 提交地址：" + Utils.GetIp() + " 用户账号：" + userId + " 用户密码:" + "******" + " 提交内容：" + multixmt);
        results = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";

        if (string.IsNullOrEmpty(multixmt))
        {
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110002 + "";
        }

        results = p2pwssends(userId, password,multixmt);


        return results;
    }

    /// <summary>
    /// Records are separated by commas, and each has '|' fields: task id, message id, number,
    /// Base64 text. Every record is submitted as its own task through sendpmsgs. Records with fewer
    /// than four non-empty fields are skipped. Only the first result obtained without an exception
    /// is returned, or the 100001 code if there was none.
    /// </summary>
    [WebMethod]
    public string MongateMULTIX1Send(string userId, string password, string multixmt)
    {
        string results = "";
        string[] multixmtoes;
        string Addr = "";
        string Mobile = "";
        string MsgId = "";
        string taskid = "";
        int isp = 1;

        Dictionary<int, string> dictionarysp = new Dictionary<int, string>();
        int index = 0;

        string res = "";
        LogsHelper.Temps("MongateMULTIXSend ＃ 提交地址：" + Utils.GetIp() + " 用户账号：" + userId + " 用户密码:" + "******" + " 提交内容：" + multixmt);
        results = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";

        if (string.IsNullOrEmpty(multixmt))
        {
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110002 + "";
        }
        multixmtoes = multixmt.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        foreach (string multixmtlin in multixmtoes)
        {
            string[] messages = multixmtlin.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (4 <= messages.Length)
            {
                // Addr first holds the Base64 field and is then reused for the decoded text.
                Mobile = messages[2];
                Addr = messages[3];
                MsgId = messages[1];
                taskid = messages[0];
                isp = 1;
                // Decoding runs outside the try, so malformed Base64 throws out of the whole call
                // and later records are not sent.
                byte[] bytes = Convert.FromBase64String(Addr);
                // Encoding.Default is the server's system code page, so clients must encode the
                // text in that page before Base64.
                Addr = System.Text.Encoding.Default.GetString(bytes);
                Addr = CommonsHelper.replaceHTML(Addr);
                LogsHelper.Temps(" 提交地址：" + Utils.GetIp() + " 用户账号：" + userId + " 用户密码:" + "******" + " 提交内容：" + Addr);
                // A task id of "0" is treated as no task id.
                if (!string.IsNullOrEmpty(taskid))
                {
                    if (taskid == "0")
                    {
                        taskid = "";
                    }
                }
                if (!DataValidate.IsNumber(MsgId))
                {
                    MsgId = "";
                }
                try
                {
                    // Arguments bind by position: isp fills iMobiCount, MsgId fills pszSubPort
                    // (used as the extension), and taskid fills the MsgId parameter of sendpmsgs.
                    res = sendpmsgs(userId, password, Mobile, Addr, isp, MsgId,taskid);
                    dictionarysp[index] = res;
                    index++;
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("MongateMULTIXSend # {0}", ex.Message);
                    LogsHelper.Error("MongateMULTIXSend # {0}", ex.Source);
                    LogsHelper.Error("MongateMULTIXSend # {0}", ex.ToString());
                    LogsHelper.Error("MongateMULTIXSend # {0}", ex);
                }
            }
        }

        // Entries are added in record order, so key 0 is the result of the first record that did
        // not throw.
        if (dictionarysp != null)
        {
            if (dictionarysp.Count > 0)
            {
                results = dictionarysp[0];
            }
        }
        return results;
    }

    /// <summary>
    /// Same as the other batch entry point that hands the payload to p2pwssends: same empty check,
    /// same call.
    /// </summary>
    [WebMethod]
    public string MongateMULTIX2Send(string userId, string password, string multixmt)
    {

        string results = "";
        LogsHelper.Temps("MongateMULTIX2Send ＃ 提交地址：" + Utils.GetIp() + " 用户账号：" + userId + " 用户密码:" + "******" + " 提交内容：" + multixmt);
        results = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";

        if (string.IsNullOrEmpty(multixmt))
        {
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110002 + "";
        }

        results = p2pwssends(userId, password, multixmt);


        return results;
    }

    /// <summary>
    /// Returns up to 500 replies as comma-separated strings via querysCalls; null means a failed
    /// check or no data.
    /// </summary>
    [WebMethod]
    public string[] MongateCsGetSmsExEx(string userId, string password)
    {
        return querysCalls(userId, password, "500");


    }

    /// <summary>
    /// Returns up to 500 reports via querysStatus; null means a failed check or no data.
    /// </summary>
    [WebMethod]
    public string[] MongateCsGetStatusReportExEx(string userId, string password)
    {
        return querysStatus(userId, password, "500");


    }

    /// <summary>
    /// Returns remaining credit (point minus isusedpoint) for a user found by account and password
    /// alone. Empty credentials and a failed login both return the 110001 code as the int.
    /// </summary>
    [WebMethod]
    public int MongateQueryBalance(string userId, string password)
    {

        if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
        {
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110001;
        }
        user user = new UserBLL().GetModel(userId, password);
        if (user == null)
        {
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110001;
        }
        return user.point - user.isusedpoint;

    }

    /// <summary>
    /// iReqType 0 and 1 both fetch replies, 2 fetches reports, and any other value returns null.
    /// </summary>
    [WebMethod]
    public string[] MongateGetDeliver(string userId, string password, int iReqType)
    {
        string[] results = null;

        if (iReqType == 0)
        {
            results = querysCalls(userId, password, "500");
        }
        else if (iReqType == 1)
        {
            results = querysCalls(userId, password, "500");
        }
        else if (iReqType == 2)
        {
            results = querysStatus(userId, password, "500");
        }

        return results;
    }

    /// <summary>
    /// Report pull for the string API, with the same batch rules as QueryStatus, but every failure
    /// returns null. Each row becomes "date,time,taskid,mobile,state,error". State is 0 for status
    /// 10, 1 for status 0 and 2 otherwise; an empty error code is written as two spaces.
    /// </summary>
    public static string[] querysStatus(string userId, string password, string statusNum)
    {

        string[] results = null;
        if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
        {
            return results;
        }
        if (statusNum != null && statusNum != "")
        {
            statusNum = statusNum.Trim();
            if (!DataValidate.IsNumber(statusNum))
            {
                return results;
            }
        }

        // Login uses account and password only; the enterprise id in the WHERE clause comes from
        // the user found.
        user u = new UserBLL().GetModel(userId, password);
        if (u == null)
        {
            return results;
        }
        if (u.isstatus == 0)
        {
            return results;
        }






        string strWhere = " userid=" + u.userid + " ";
        StatusBLL bll = new StatusBLL();
        int count = 4000;
        if (statusNum != null && statusNum != "")
        {
            count = int.Parse(statusNum);
        }


        if (count < 1)
        {
            return results;
        }

        if (count > 10000)
        {
            return results;
        }






        try
        {
            // This catch only logs, so results is returned as it stands: null if the fetch threw,
            // or the filled array if the delete threw after the loop.
            List<tempstatus> list = bll.GetTempModelList(count, strWhere, " id asc","tbl_sms_status_temp");
            if (list != null && list.Count > 0)
            {

                StringBuilder sb = new StringBuilder();
                results = new string[list.Count];
                int index = 0;
                StringBuilder sbRe = new StringBuilder();
                StringBuilder sbNewsId = new StringBuilder();
                sbNewsId.Append("delete from tbl_sms_status_temp where id in(-1");
                foreach (tempstatus m in list)
                {
                    sbRe = new StringBuilder();
                    sbRe.Append(m.ReportTime.ToString("yyyy-MM-dd")).Append(",");
                    sbRe.Append(m.ReportTime.ToString("HH:mm:ss")).Append(",");
                    sbRe.Append(m.taskid).Append(",");
                    sbRe.Append(m.mobile).Append(",");
                    // Example: status 10 with no error code ends the row as ",0,  ".
                    if (m.status == 10)
                    {
                        sbRe.Append(0).Append(",");
                    }
                    else if (m.status == 0)
                    {
                        sbRe.Append(1).Append(",");
                    }
                    else
                    {
                        sbRe.Append(2).Append(",");
                    }
                    if (string.IsNullOrEmpty(m.ErrorCode))
                    {
                        sbRe.Append("  ").Append("");
                    }
                    else
                    {
                        sbRe.Append(m.ErrorCode).Append("");
                    }
                    results[index] = sbRe.ToString();
                    index++;
                    sbNewsId.Append(",").Append(m.id);
                    sb.Append(sbRe).Append(" # ");
                }
                sbNewsId.Append(")");
                DbHelperSQL.ExecuteSql(sbNewsId.ToString());
                try
                {
                    if (list != null && list.Count > 0)
                    {
                        // The log carries every formatted row joined with " # "; the account field
                        // is left blank on this path.
                        LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userId, "", list.Count, sb);

                    }

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("app_code # smswebservice # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} ", Utils.GetIp(), userId, "******", statusNum);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Message);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Source);
                    LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.ToString());
                    LogsHelper.Error(ex);
                }



            }



        }
        catch (Exception ex)
        {
            LogsHelper.Error("app_code # smswebservice # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} ", Utils.GetIp(), userId, "******", statusNum);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Message);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Source);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.ToString());
            LogsHelper.Error(ex);

        }
        return results;
    }

    /// <summary>
    /// Reply pull for the string API. Rows become "date,time,mobile,taskid,*,content", with mobile
    /// before taskid, the reverse of the report rows. Default 500, accepted 10 to 10000, null on
    /// any failure.
    /// </summary>
    public static string[] querysCalls(string userId, string password, string callNum)
    {

        string[] results = null;

        if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password))
        {


            return results;
        }



        if (callNum != null && callNum != "")
        {
            callNum = callNum.Trim();
            if (!DataValidate.IsNumber(callNum))
            {

                return results;
            }
        }


        user u = new UserBLL().GetModel(userId, password);
        if (u == null)
        {
            return results;
        }
        // Only the exact string "0" disables replies.
        if (u.iscall == "0")
        {
            return results;
        }






        string strWhere = " userid=" + u.userid + " ";
        CallBLL bll = new CallBLL();
        int count = 500;
        if (callNum != null && callNum != "")
        {
            count = int.Parse(callNum);
        }



        if (count < 10)
        {


            return results;
        }

        if (count > 10000)
        {


            return results;
        }

        try
        {
            // As in querysStatus, the catch below only logs, so results may come back filled even
            // when the delete threw.
            List<tempcall> list = bll.GetTempModelList(count, strWhere, " id asc","tbl_sms_call_temp");
            if (list != null && list.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                results = new string[list.Count];
                int index = 0;
                StringBuilder sbRe = new StringBuilder();
                StringBuilder sbNewsId = new StringBuilder();
                sbNewsId.Append("delete from tbl_sms_call_temp where id in(-1");
                foreach (tempcall m in list)
                {
                    sbRe = new StringBuilder();
                    sbRe.Append(m.updatetime.ToString("yyyy-MM-dd")).Append(",");
                    sbRe.Append(m.updatetime.ToString("HH:mm:ss")).Append(",");
                    sbRe.Append(m.mobile).Append(",");
                    sbRe.Append(m.taskid).Append(",");
                    sbRe.Append("*,");
                    if (string.IsNullOrEmpty(m.content))
                    {
                        sbRe.Append("  ").Append("");
                    }
                    else
                    {
                        sbRe.Append(m.content).Append("");
                    }
                    results[index] = sbRe.ToString();
                    index++;
                    sbNewsId.Append(",").Append(m.id);
                    sb.Append(sbRe).Append(" # ");
                }
                sbNewsId.Append(")");
                DbHelperSQL.ExecuteSql(sbNewsId.ToString());
                try
                {
                    if (list != null && list.Count > 0)
                    {
                        LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userId, "", list.Count, sb);

                    }

                }
                catch (Exception ex)
                {
                    LogsHelper.Error("mos # {0}", ex.Message);
                    LogsHelper.Error("mos # {0}", ex.Source);
                    LogsHelper.Error("mos # {0}", ex.ToString());
                    LogsHelper.Error("mos # {0}", ex);

                }


            }



        }
        catch (Exception ex)
        {
            LogsHelper.Error("mos # {0}", ex.Message);
            LogsHelper.Error("mos # {0}", ex.Source);
            LogsHelper.Error("mos # {0}", ex.ToString());
            LogsHelper.Error("mos # {0}", ex);


        }
        return results;
    }


    /// <summary>
    /// Send pipeline for the string API: the same signature, length and blocked-word rules as
    /// SendSms, but reporting numeric codes instead of messages. Login uses account and password
    /// only, and the final step is done by sendsmsgw with pszSubPort as the extension. Returns the
    /// task id as text on success.
    /// </summary>
    public string sendpmsgs(string userId, string password, string pszMobis, string pszMsg, int iMobiCount, string pszSubPort, string MsgId)
    {
        string result;
        string forceSign = "";
        int forceSignLocs = 0;
        // A non-numeric MsgId is blanked before anything else, so it is never stored.
        if (!DataValidate.IsNumber(MsgId))
        {
            MsgId = "";
        }

        if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(pszMobis) || string.IsNullOrEmpty(pszMsg))
        {

            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";

            return result;
        }
        // On this path only the number list goes through checkSqlStr.
        if (!DataSecurity.checkSqlStr(pszMobis))
        {

            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";

            return result;

        }

        user u = new UserBLL().GetModel(userId, password);
        if (u == null)
        {

            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110001 + "";

            return result;
        }

        // Location resolution is the same as in SendSms: MustSign 2 uses the platform location;
        // MustSign 1 or a missing config defers to the user.
        config configInfo = this.getConfigInfo();
        forceSignLocs = 0;
        if (configInfo != null)
        {
            if (configInfo.MustSign == 2)
            {
                if (configInfo.sendForceSignLocs == 1)
                {
                    forceSignLocs = 1;
                }
                else if (configInfo.sendForceSignLocs == 2)
                {
                    forceSignLocs = 2;
                }
                else if (configInfo.sendForceSignLocs == 3)
                {
                    forceSignLocs = 3;
                }
                else
                {
                    forceSignLocs = 4;
                }
            }
            else if (configInfo.MustSign == 1)
            {
                forceSignLocs = 3;
            }
        }
        else
        {
            forceSignLocs = 3;
        }
        if (forceSignLocs == 3)
        {
            if (u.sendForceSignLocs == 2)
            {
                forceSignLocs = 2;
            }
            else if (u.sendForceSignLocs == 1)
            {
                forceSignLocs = 1;
            }
            else
            {
                forceSignLocs = 0;
            }
        }
        if (u.sendForceSign == 1)
        {
            if (!string.IsNullOrEmpty(u.forceSign))
            {
                string[] forceSignTemp = u.forceSign.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                forceSign = forceSignTemp[0];
            }
            else
            {
                forceSign = u.forceSign;
            }
            if (forceSignLocs == 2)
            {
                pszMsg = forceSign + pszMsg;
            }
            else
            {
                pszMsg = pszMsg + forceSign;
            }
        }
        if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1))
        {
            string matchstr = "";
            RegexpTester matchTm = new RegexpTester();
            matchTm.Add(@"【.*】");
            matchstr = matchTm.MatchReturnStr(pszMsg);
            RegexpTester forceTm = new RegexpTester();
            if (forceSignLocs == 2)
            {
                forceTm.Add(@"^【.*】");
            }
            else if (forceSignLocs == 1)
            {
                forceTm.Add(@"【.*】$");
            }
            else
            {
                forceTm.Add(@"【.*】");
            }



            // A missing bracket block returns 100102 at once; a misplaced one returns the same
            // code unless auto-move is enabled.
            if (string.IsNullOrEmpty(matchstr))
            {
                result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                return result;
            }

            {
                // This brace block runs unconditionally after the early return above. It re-tests
                // with the position pattern and, when auto-move is enabled, swaps the block as
                // SendSms does.
                matchstr = forceTm.MatchReturnStr(pszMsg);
                if (matchstr == "")
                {
                    if (configInfo.sendForceSignAuto == 1 || (configInfo.sendForceSignAuto == 2 && u.sendForceSignAuto == 1))
                    {
                        if (forceSignLocs == 1)
                        {
                            string pattern = @"^(【.*】)([\s\S]*)$";
                            string replacement = "$2$1";
                            pszMsg = Regex.Replace(pszMsg, pattern, replacement);
                        }
                        else if (forceSignLocs == 2)
                        {
                            string pattern = @"^([\s\S]*)(【.*】)$";
                            string replacement = "$2$1";
                            pszMsg = Regex.Replace(pszMsg, pattern, replacement);
                        }
                    }
                    else
                    {
                        result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                        return result;
                    }
                }
            }
        }

        if (string.IsNullOrEmpty(pszMsg))
        {
            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            return result;
        }

        // Over-long text returns the same 100102 code as the signature and keyword failures, so
        // callers cannot tell these cases apart by code.
        if (u.islongsms == 1)
        {
            if (pszMsg.Length > configInfo.smslongs)
            {
                result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                return result;
            }
        }
        else
        {
            if (pszMsg.Length > u.smslong)
            {
                result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                return result;
            }
        }

        //key 通道id -1表示全局，只key 值存的是关键词
        string content = pszMsg;
        Dictionary<Int64, Dictionary<int, Object>> mykeyword = getMyKeyword();
        string keywords = checkMyKeyword(u.userid, content, mykeyword);
        if (keywords != "")
        {
            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            return result;
        }


        // Only CRLF separators become commas. The start time passed on is empty, which
        // addparenttask turns into now.
        pszMobis = pszMobis.Replace("\r\n", ",").Replace("'", "");
        result = sendsmsgw(pszMobis, pszMsg, u, pszSubPort, "",MsgId);
        try
        {
            LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(), u.userid, userId, pszMsg, pszMobis, MsgId);

        }
        catch (Exception ex)
        {
            LogsHelper.Error("sms.aspx # {0}", ex.Message);
            LogsHelper.Error("sms.aspx # {0}", ex.Source);
            LogsHelper.Error("sms.aspx # {0}", ex.ToString());
            LogsHelper.Error(ex);
            // If logging throws, the returned value becomes the 110009 code even though sendsmsgw
            // has already created the task.
            result = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110009 + "";

        }


        return result;
    }

    /// <summary>
    /// String-API version of send, with the same trailing-comma, count-limit, pricing and balance
    /// logic. It returns the task id as text or a code, and a non-empty MsgId is stored as
    /// DesignMsgId with DesignIsused 1. Count-limit failures return 110009, low prepaid balance
    /// 110003, and an exception or non-positive id 100102.
    /// </summary>
    private string sendsmsgw(string mobile, string content, user u, string extno, string startime, string MsgId)
    {

        try
        {

            // mobile is non-empty here because sendpmsgs rejected empty input.
            string lastChar = mobile.Substring(mobile.Length - 1);
            if (lastChar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            int romdom = phonearray.Length;
            int number = 0;

            number = mobilecount(content.Length, u.smslong, romdom);
            config configInfo = this.getConfigInfo();
            if (configInfo.UseMinMax != 0)
            {
                int minnum = 0;
                int maxnum = 0;
                if (configInfo.UseMinMax == 1)
                {
                    minnum = u.MinNum;
                    maxnum = u.MaxNum;
                }
                else
                {
                    minnum = configInfo.MinNum;
                    maxnum = configInfo.MaxNum;
                }
                if (minnum != 0)
                {
                    if (phonearray.Length < minnum)
                    {
                       return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110009 + "";
                    }
                }

                if (maxnum != 0)
                {
                    if (phonearray.Length > maxnum)
                    {
                        return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110009 + "";
                    }
                }
            }

            if (u.payinfo == 0)
            {
                if (number > (u.point - u.isusedpoint))
                {
                    return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110003 + "";
                }
            }
            int iscall = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {

                iscall = int.Parse(u.iscall);

            }
            string filepath = "";
            int issend = 0;
            if(!string.IsNullOrEmpty(MsgId))
            {
                issend = 1;
            }
            int ret = this.addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, iscall, startime, mobilecount(content.Length, u.smslong, romdom), MsgId, issend, filepath);


            if (ret > 0)
            {
                return "" + ret;
            }
            else
            {

                return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("mos # {0}", ex.Message);
            LogsHelper.Error("mos # {0}", ex.Source);
            LogsHelper.Error("mos # {0}", ex.ToString());
            LogsHelper.Error("mos # {0}", ex);
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
        }
    }

    /// <summary>
    /// Each comma-separated record has '|' fields, with the number in [2] and Base64 text in [3].
    /// Valid records are decoded and collected and the forced signature is appended. Every message
    /// must pass the blocked-word, length and bracket checks, and the first failure rejects the
    /// whole batch with 100102. The batch is then submitted as one task whose file holds one
    /// "number&lt;TAB&gt;text" line per message.
    /// </summary>
    private string p2pwssends(string userId,string password, string p2pcontent)
    {
        string messagecontent = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100001 + "";
        user u = new UserBLL().GetModel(userId, password);

        if (u == null || u.account == "")
        {
            // Login is by account and password only; a user with an empty account is treated like
            // a failed login.
            return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110006 + "";
        }
        string p2pcontenttemp = p2pcontent;
        string[] mos = p2pcontenttemp.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        StringBuilder sbphone = new StringBuilder("phone");
        StringBuilder sbm = new StringBuilder("");
        Dictionary<string, string> dic2 = new Dictionary<string, string>();
        int total = 0;
        int lagelTotal = 0;
        int index = 0;
        int phonecount = mos.Length;
        string phone = "";
        string mmsg = "";
        foreach (string mo in mos)
        {
            if (!string.IsNullOrEmpty(mo))
            {
                index++;
                string[] mos1 = mo.Split(new char[1] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                // A record is valid only with at least four non-empty fields and a number matching
                // CommonsHelper.mobile. Invalid records still add to total and to the cost in
                // lagelTotal.
                if (mos1 != null && mos1.Length >= 4 && Regex.IsMatch(mos1[2], CommonsHelper.mobile))
                {
                    phone = mos1[2];
                    mmsg = mos1[3];
                    byte[] bytes = Convert.FromBase64String(mmsg);
                    mmsg = System.Text.Encoding.Default.GetString(bytes);
                    mmsg = CommonsHelper.replaceHTML(mmsg);
                    // Keys are number plus record position, so the same number can appear several
                    // times. Line breaks and tabs are stripped because the task file uses them as
                    // separators.
                    dic2[phone + index] = mmsg.Replace("\r\n", "").Replace("\n", "").Replace("\r", "").Replace("\t", "").Trim();
                }
                else
                {
                    total++;
                    lagelTotal += CommonsHelper.mobilecount(10, u.smslong, 1);
                }
            }
        }
        Dictionary<string, string> dicnew;

        dicnew = new Dictionary<string, string>();
        string[] forceSignTemps;
        // Here the signature always goes at the end. The check below accepts a bracket block in
        // any position, and misplaced blocks are not moved.
        foreach (KeyValuePair<string, string> keyValue in dic2)
        {
            if (u.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(u.forceSign))
                {
                    forceSignTemps = u.forceSign.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    dicnew[keyValue.Key] = keyValue.Value + forceSignTemps[0];
                }
                else
                {
                    dicnew[keyValue.Key] = keyValue.Value + u.forceSign;
                }
            }
            else
            {
                dicnew[keyValue.Key] = keyValue.Value;
            }
        }

        Dictionary<Int64, Dictionary<int, Object>> mykeyword = getMyKeyword();
        config configInfo = this.getConfigInfo();
        foreach (KeyValuePair<string, string> keyValue in dicnew)
        {
            if (checkMyKeyword(u.userid, keyValue.Value, mykeyword) != "")
            {
                return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            }
            // Length limits match SendSms: smslongs for long-SMS users, smslong for everyone else.
            if ((u.islongsms == 1 && keyValue.Value.Length > configInfo.smslongs) || (u.islongsms != 1 && keyValue.Value.Length > u.smslong))
            {
                return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            }
            if ((configInfo.MustSign == 2 || (configInfo.MustSign == 1 && u.MustSign == 1)) && !Regex.IsMatch(keyValue.Value, @"【.*】"))
            {
                return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            }
        }

        index = 0;
        // phonecount counts valid messages only, so the last line gets no trailing CRLF; dicnew
        // has exactly the keys of dic2.
        phonecount = dic2.Count;

        foreach (KeyValuePair<string, string> keyValue in dicnew)
        {
            index++;
            total++;
            lagelTotal += CommonsHelper.mobilecount(keyValue.Value.Length, u.smslong, 1);
            // Substring(0, 11) takes the first 11 characters of the number+position key, which
            // recovers the number when it is 11 characters long. A key shorter than 11 characters
            // throws ArgumentOutOfRangeException.
            sbphone.Append(",").Append(keyValue.Key.Substring(0, 11));
            sbm.Append(keyValue.Key.Substring(0, 11));
            sbm.Append("\t");
            sbm.Append(keyValue.Value);
            if (index < phonecount)
            {
                sbm.Append("\r\n");
            }
        }
        // total includes invalid records, so it is 0 only when the payload had no non-empty record
        // at all. A batch of invalid records alone still reaches sendp2p with empty lists.
        if (total == 0)
        {

            messagecontent = CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110002 + "";
        }
        else
        {
            int isbad = 0;


            // isbad 0 is passed through and ends up as issend 0 on the parent task.
            messagecontent = sendp2p(dicnew, sbphone.ToString(), sbm.ToString(), total, isbad, lagelTotal, u, "", "");
        }

        try
        {

            LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(), sbphone, sbm, p2pcontent, "", messagecontent);

        }
        catch (Exception ex)
        {
            LogsHelper.Error("smsp2p.aspx # {0}", ex.Message);
            LogsHelper.Error("smsp2p.aspx # {0}", ex.Source);
            LogsHelper.Error("smsp2p.aspx # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }

        return messagecontent;
    }

    /// <summary>
    /// Applies the count limits to phonecount and the prepaid balance check to msgcount, then
    /// creates the task. Returns the id as text, 110003 for low balance, or 100102 for count
    /// limits, a non-positive id or an exception.
    /// </summary>
    private string sendp2p(Dictionary<string, string> p2pdic2, string mobiles, string contents, int phonecount, int isbad, int msgcount, user u, string extno, string startTime)
    {


        try
        {

            config configInfo = this.getConfigInfo();
            if (configInfo.UseMinMax != 0)
            {
                int minnum = 0;
                int maxnum = 0;
                if (configInfo.UseMinMax == 1)
                {
                    minnum = u.MinNum;
                    maxnum = u.MaxNum;
                }
                else
                {
                    minnum = configInfo.MinNum;
                    maxnum = configInfo.MaxNum;
                }
                if (minnum != 0)
                {
                    if (phonecount < minnum)
                    {
                        return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                    }
                }

                if (maxnum != 0)
                {
                    if (phonecount > maxnum)
                    {
                        return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
                    }
                }
            }

            if (u.payinfo == 0)
            {
                if (msgcount > (u.point - u.isusedpoint))
                {
                    return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_110003 + "";
                }

            }


            int iscall = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {

                iscall = int.Parse(u.iscall);

            }
            string filepath = "";
            // romdom is fixed at 2; the out parameter receives the file name relative to sendfile.
            int ret = this.addparenttaskp2p(mobiles.ToString(), contents, phonecount, u, 2, isbad + "", iscall, startTime, msgcount, extno, out filepath);


            if (ret > 0)
            {
                return ret + "";
            }
            else
            {

                return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("SmSWmgwWebService # sendp2p # {0}", ex.Message);
            LogsHelper.Error("SmSWmgwWebService # sendp2p # {0}", ex.Source);
            LogsHelper.Error("SmSWmgwWebService # sendp2p # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
        return CommonsParamatersHelper.SMSAPI_APPS_CODES_SMSWMGWWEBSERVICE_100102 + "";
    }


    /// <summary>
    /// Writes the "number&lt;TAB&gt;text" lines to a file and stores a parent task whose msgContent
    /// is a fixed placeholder, since each recipient's text lives in the file. Audit rules match
    /// addparenttask. The accumulated-volume query matches on that placeholder, so it sums all of
    /// the user's point-to-point tasks in the window. Any exception is logged and ret is returned
    /// as it stood: 0 unless AddParent had already returned.
    /// </summary>
    private int addparenttaskp2p(string mobiles, string phones, int phonelength, user u, int romdom, string isbad, int iscall, string startime, int number, string extno, out string filepath )
    {
        string batchcode = "";
        int ret = 0;
        try
        {
            //把号码写入文件
            batchcode = this.writeP2PPhone(phones, romdom);
            string taskName = "";

            parenttask pt = new parenttask();
            pt.taskName = taskName;
            pt.filepath = Utils.GetPath() + "sendfile/" + batchcode;
            pt.userid = u.userid;
            pt.msgContent = "--点对点接口短信，短信内容请查看号码文件！";
            pt.msgCount = phonelength;
            pt.num = number;
            pt.Extno = extno;
            // An isbad of "1" is stored as issend 2 and "0" stays 0; a non-numeric value throws at
            // int.Parse and lands in the catch.
            if (isbad == "1")
            {
                isbad = "2";
            }
            if (string.IsNullOrEmpty(startime))
            {
                startime = DateTime.Now.ToString();
            }
            pt.startTime = startime;
            pt.issend = int.Parse(isbad);
            pt.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + batchcode;
            pt.isread = 0;
            config configInfo = this.getConfigInfo();
            if (u.isaudit == 1)
            {
                if (configInfo.status == 1)
                {
                    pt.isaudit = 1;
                }
                else
                {
                    //判断最小审核量,小于最小审核量时，不再需要审核
                    if (u.auditnum < phonelength)
                    {
                        pt.isaudit = 0;
                    }
                    else
                    {
                        //判断是否是累加，是否数据达到占额
                        if (u.isaccumulate == 1)
                        {
                            TaskBLL bll = new TaskBLL();
                            string before = bll.GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='--点对点接口短信，短信内容请查看号码文件！' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                            if (string.IsNullOrEmpty(before))
                            {
                                before = "0";
                            }
                            if (int.Parse(before) + phonelength > u.accumulate)
                            {
                                pt.isaudit = 0;
                            }
                            else
                            {
                                pt.isaudit = 1;
                            }
                        }
                        else
                        {
                            pt.isaudit = 1;
                        }
                    }
                }

            }
            else
            {
                pt.isaudit = 1;
            }

            pt.iscall = 1;
            // Strips the "phone" seed added by p2pwssends, so "phone,A,B" becomes "A,B".
            mobiles = mobiles.Replace("phone,", "").Replace("phone", "");
            pt.mobiles = mobiles;

            ret = new TaskBLL().AddParent(pt);


            filepath = pt.fileurl;
            //写入日志记录
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "提交任务" + ret + "成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
        }
        catch (Exception ex)
        {

            LogsHelper.Error("SmSWmgwWebService # addparenttaskp2p # {0}", ex.Message);
            LogsHelper.Error("SmSWmgwWebService # addparenttaskp2p # {0}", ex.Source);
            LogsHelper.Error("SmSWmgwWebService # addparenttaskp2p # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
        // The out value ends as the file name relative to sendfile, replacing the full path set
        // above; it is "" if writing the file failed.
        filepath = batchcode;
        return ret;

    }

  






    /// <summary>
    /// Same counter-based file writing as writePhone, sharing Application["txtIndex"], so file
    /// names from both paths come from one sequence. Here the written text is the multi-line
    /// point-to-point content, not a number list.
    /// </summary>
    private string writeP2PPhone(string phones, int rondom)
    {
        int txtIndex = 0;

        Application.Lock();//为了防止多个用户同时访问这段代码，我们使用Lock()和UnLock()方法来锁定应用程序变量，使得在一个特定的时刻只有一个用户可以修改这个变量                    
        Application["txtIndex"] = ((int)Application["txtIndex"]) + 1;
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();

        string filePath = PubConstant.Path + @"clientsite\sendfile\";
        string filepath = Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(filepath + ":" + txtIndex);
        FileStream fs = new FileStream(filePath + filepath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();


        return filepath;
    }


}
