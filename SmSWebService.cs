/*
 * Runs an SMS web service with four web methods: send messages, query balance, and pull delivery
 * status reports and reply messages. SendSms applies a chain of checks: the service token,
 * credentials, the content and number character checks, the extension number, the IP binding, the
 * signature policy, the length limits, blocked words and the content phrase rules. It then hands
 * off to send, which counts billable messages, checks number-count limits and balance, and calls
 * addparenttask. addparenttask writes a voucher row, a number file and a parent task record.
 * QueryStatus and QueryCall read rows from temporary tables and delete exactly the rows they
 * return, so each row is handed out once. Shared values ("config", "keyword", "runningToken",
 * "txtIndex") live in HttpApplicationState, and most reads and increments happen under
 * Application.Lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.IO;
using Common;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Net.Sockets;

/// <summary>
/// SmSWebService 的摘要说明
/// </summary>
[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
[System.Web.Script.Services.ScriptService]
public class SmSWebService : System.Web.Services.WebService
{
    public SmSWebService()
    {
    }
    /// <summary>
    /// 发送短信
    /// </summary>
    /// <param name="account">用户账户名</param>
    /// <param name="password">用户密码</param>
    /// <param name="mobile">目标手机号码（多个号码以逗号隔开，例如15898980001,15898980002,13888888888）</param>
    /// <param name="content">短信内容</param>
    /// <param name="sendTime">发送时间</param>
    /// <returns>状态、返回的Msgid、余额、账户名等相关信息</returns>
    [WebMethod]
    public WsSendResponse SendSms(string userid, string account, string password, string mobile, string content, string sendTime, string extno)
    {
        // Every exit path replaces rsp with a fresh response. appendRet holds the forced signature
        // line once the user's signature policy has picked it.
        WsSendResponse rsp = new WsSendResponse();
        string appendRet = "";

        // The token check runs first, so no credential or database lookup happens while the
        // service is marked unavailable.
        if (!CheckRadius())
        {
            rsp = new WsSendResponse("Faild", "接口暂不可用，请联系接口平台！", 0, 0, 0);
            return rsp;
        }
        // userid is required and must be numeric (checked below), although the XML doc comment
        // above does not list it. All three values take part in the user lookup.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            rsp = new WsSendResponse("Faild", "用户名或密码不能为空", 0, 0, 0);
            return rsp;
        }
        // Content and mobile both go through the same DataSecurity.checkSqlStr test and return the
        // same message, so a caller cannot tell from the reply which of the two failed.
        if (!DataSecurity.checkSqlStr(content))
        {
            rsp = new WsSendResponse("Faild", "发送内容包含非法字符", 0, 0, 0);
            return rsp;
        }
        if (!DataSecurity.checkSqlStr(mobile))
        {
            rsp = new WsSendResponse("Faild", "发送内容包含非法字符", 0, 0, 0);
            return rsp;
        }
        // The extension number is optional. When it is given, it is trimmed first, and the trimmed
        // value is both the one checked for length (at most 10) and digits, and the one passed on
        // to send.
        if (!string.IsNullOrEmpty(extno))
        {
            extno = extno.Trim();
            if (extno.Length > 10)
            {
                rsp = new WsSendResponse("Faild", "扩展子号不能超过10位数字", 0, 0, 0);
                return rsp;
            }
            if (!DataValidate.IsNumber(extno))
            {
                rsp = new WsSendResponse("Faild", "扩展子号只能是数字", 0, 0, 0);
                return rsp;
            }
        }
        // This numeric check comes before the user lookup, and QueryStatus and QueryCall later
        // paste userid into SQL filters.
        if (!DataValidate.IsNumber(userid))
        {
            rsp = new WsSendResponse("Faild", "企业id只能是数字", 0, 0, 0);
            return rsp;
        }
        BLL.UserBLL userBLL = new BLL.UserBLL();
        // GetModel matches on account, password and userid together; a null result covers any
        // mismatch, and the reply does not say which field was wrong.
        Model.user uInfo = userBLL.GetModel(account, password, userid);

        if (uInfo == null)
        {
            rsp = new WsSendResponse("Faild", "用户名或密码错误", 0, 0, 0);
            return rsp;
        }

        // IP binding applies only when valiipaddr is 1 and a bound address is stored. The
        // comparison is exact string equality with Request.UserHostAddress, so no trimming or
        // normalisation takes place.
        if (uInfo.valiipaddr == 1 && (!string.IsNullOrEmpty(uInfo.valiipaddruse) && !HttpContext.Current.Request.UserHostAddress.Equals(uInfo.valiipaddruse)))
        {
            rsp = new WsSendResponse("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, 0, 0);
            return rsp;
        }
        // These emptiness checks run after the user lookup, so an authenticated caller gets the
        // specific message, while bad credentials are reported first.
        if (string.IsNullOrEmpty(mobile))
        {
            rsp = new WsSendResponse("Faild", "短信号码不能为空", 0, 0, 0);
            return rsp;
        }

        if (string.IsNullOrEmpty(content))
        {
            rsp = new WsSendResponse("Faild", "短信内容不能为空", 0, 0, 0);
            return rsp;
        }

        // Trailing whitespace is removed before any signature test, so an end-anchored check such
        // as "【.*】$" is not defeated by spaces or newlines after the signature.
        content = content.TrimEnd();

        // configSignSendType encodes where a signature must sit: 1 means at the end and 2 at the
        // start, as the checks further down show. 3 means the user's own policy decides, and 4 or
        // 0 means anywhere. MustSign 2 takes the location from the global sendForceSignLocs,
        // MustSign 1 defers to the user, a missing config also defers, and any other MustSign
        // value leaves 0.
        Model.config configInfo = getConfigInfo();
        int configSignSendType = 0;
        if (configInfo != null)
        {
            if (configInfo.MustSign == 2)
            {
                if (configInfo.sendForceSignLocs == 1)
                {
                    configSignSendType = 1;
                }
                else if (configInfo.sendForceSignLocs == 2)
                {
                    configSignSendType = 2;
                }
                else if (configInfo.sendForceSignLocs == 3)
                {
                    configSignSendType = 3;
                }
                else
                {
                    configSignSendType = 4;
                }
            }
            else if (configInfo.MustSign == 1)
            {
                configSignSendType = 3;
            }
        }
        else
        {
            configSignSendType = 3;
        }

        //子用户策略优先
        if (configSignSendType == 3)//等于3时，采用签名必须带这种方式，且其子用户策略将作用于这里
        {
            // The user's sendForceSignLocs resolves the deferred case: 2 means start, 1 means end,
            // and anything else means 0, which allows the signature anywhere. After this block
            // configSignSendType is never 3.
            if (uInfo.sendForceSignLocs == 2)
            {
                configSignSendType = 2;
            }
            else if (uInfo.sendForceSignLocs == 1)
            {
                configSignSendType = 1;
            }
            else
            {
                configSignSendType = 0;
                //策略完结，没有可参考的
            }
        }

        // With sendForceSign set, the user's forced signature is added to the content: prefixed
        // when the start position is required, appended otherwise. When forceSign is null or
        // empty, appendRet takes that value and the concatenation leaves the content text
        // unchanged.
        if (uInfo.sendForceSign == 1)//签名策略
        {
            if (!string.IsNullOrEmpty(uInfo.forceSign))
            {
                // Only the first non-empty line of a multi-line forceSign is used. Example:
                // "【A】\r\n【B】" splits to ["【A】","【B】"], so "hello" becomes "hello【A】", or
                // "【A】hello" when configSignSendType is 2.
                string[] forceSignArray = uInfo.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries); 
                appendRet = forceSignArray[0];
            }
            else
            {
                appendRet = uInfo.forceSign;
            }
            if (configSignSendType == 2)
            {
                content = appendRet + content;
            }
            else
            {
                content = content + appendRet;
            }
        }

        //强制带签名策略
        if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && uInfo.MustSign == 1))
        {
            // Signature enforcement applies when the global MustSign is 2, or when both the global
            // and the user MustSign are 1. renturnzf holds the position-specific error text, and
            // renturnzfva holds the last match result.
            string renturnzf = "";
            string renturnzfva = "";
            RegexpTester Testerzf = new RegexpTester();
            Testerzf.Add("【.*】");
            // First test: some 【…】 group must exist anywhere. MatchReturnStr yields an empty
            // string on no match, as the comparisons below rely on. The greedy .* spans from the
            // first 【 to the last 】 on one line, because . does not cross newlines by default.
            renturnzfva = Testerzf.MatchReturnStr(content);

            // Second pattern, chosen by position: anchored at the start for 2, anchored at the end
            // for 1, unanchored otherwise. For the unanchored case it repeats the first test, so
            // it can fail only for positions 1 and 2.
            RegexpTester Tester = new RegexpTester();
            if (configSignSendType == 2)
            {
                Tester.Add("^【.*】");
                renturnzf = "短信开头必须带【】格式签名";
            }
            else if (configSignSendType == 1)
            {
                Tester.Add("【.*】$");
                renturnzf = "短信结尾必须带【】格式签名";
            }
            else
            {
                Tester.Add("【.*】");
                renturnzf = "短信必须带【】格式签名";
            }

            // A missing signature is rejected outright, even when automatic repositioning is
            // enabled; repositioning only moves a signature that already exists.
            if (string.IsNullOrEmpty(renturnzfva))
            {
                rsp = new WsSendResponse("Faild", renturnzf, 0, 0, 0);
                return rsp;
            }
            else
            {
                renturnzfva = Tester.MatchReturnStr(content);
                if (renturnzfva == "")
                {
                    // Repositioning is enabled either globally (sendForceSignAuto 1) or per user
                    // (global 2 and the user's flag 1). Without it, a misplaced signature is
                    // rejected with the position message.
                    if (configInfo.sendForceSignAuto == 1 || (configInfo.sendForceSignAuto == 2 && uInfo.sendForceSignAuto == 1))
                    {
                        if (configSignSendType == 1)
                        {
                            // End required: a leading 【…】 group is captured and swapped behind the
                            // rest, so "【A】hello" becomes "hello【A】". If the group sits in the
                            // middle, the pattern does not match, Regex.Replace returns the
                            // content unchanged, and the method continues with it.
                            string regstr = "^(【.*】)([\\s\\S]*)$";
                            string tostr = "$2$1";
                            content = Regex.Replace(content, regstr, tostr);
                        }
                        else if (configSignSendType == 2)
                        {
                            // Start required: a trailing 【…】 group is moved to the front, so
                            // "hello【A】" becomes "【A】hello"; as with the end case, a group in the
                            // middle leaves the content as it was.
                            string regstr = "^([\\s\\S]*)(【.*】)$";
                            string tostr = "$2$1";
                            content = Regex.Replace(content, regstr, tostr);
                        }
                    }
                    else
                    {
                        rsp = new WsSendResponse("Faild", renturnzf, 0, 0, 0);
                        return rsp;
                    }
                }
            }
        }

        // The content is checked again after the signature handling, just before the length limits
        // are applied.
        if (string.IsNullOrEmpty(content))
        {
            rsp = new WsSendResponse("Faild", "短信内容不能为空", 0, 0, 0);
            return rsp;
        }

        // Users with long messages enabled are limited by the global smslongs; all others by their
        // own smslong. Example: smslong 70 and a 71-character text (the signature included) is
        // rejected.
        if (uInfo.islongsms == 1)
        {
            if (content.Length > configInfo.smslongs)
            {
                rsp = new WsSendResponse("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, 0, 0);
                return rsp;
            }
        }
        else
        {
            if (content.Length > uInfo.smslong)
            {
                rsp = new WsSendResponse("Faild", "该账号不支持长短，短信内容不能大于" + uInfo.smslong + "字符", 0, 0, 0);
                return rsp;
            }
        }

        //第五步：检查账户独立屏蔽词全局屏蔽词
        Dictionary<long, Dictionary<int, object>> mykeywordDictionary = getMyKeyword();
        // checkMyKeyword returns the first blocked word or regex match it finds, or an empty
        // string when the content is clean. The global list is checked before the lists of the
        // user's interfaces.
        string keywordRet = checkMyKeyword(uInfo.userid, content, mykeywordDictionary);
        if (keywordRet != "")
        {
            rsp = new WsSendResponse("Faild", "包含屏蔽词：" + keywordRet, 0, 0, 0);
            return rsp;
        }

        /*第六步：检查短信内容是否合格*/
        string containsmszf = "0";
        // containsmszf ends as "1" when a required phrase from containstextusedtextdic appears in
        // the content, or when the phrase rule is off or empty. It ends as "0" when the rule
        // applies and no phrase matched. The rule is on when the global containstextused is 1, or
        // when it is 2 and the user's flag is 1.
        if (configInfo.containstextusedtextdic != null && configInfo.containstextusedtextdic.Count > 0)
        {
            if (configInfo.containstextused == 1 || (configInfo.containstextused == 2 && uInfo.containstextused == 1))
            {
                foreach (KeyValuePair<string, string> item in configInfo.containstextusedtextdic)
                {
                    if (content.Contains(item.Key))
                    {
                        containsmszf = "1";
                        break;
                    }
                }
            }
            else
            {
                containsmszf = "1";
            }
        }
        else
        {
            containsmszf = "1";
        }
        // An unmatched text is rejected when containstextsends is 0. When it is 1, the value
        // becomes "2": the text still goes out, but addparenttask marks the task with isaudit 0.
        // Any other containstextsends value passes "0" through unchanged.
        if (containsmszf == "0" && configInfo.containstextsends == 0)
        {
            rsp = new WsSendResponse("Faild", "短信内容不符合标准，请修正后提交或联系客服", 0, 0, 0);
            return rsp;
        }
        else if (containsmszf == "0" && configInfo.containstextsends == 1)
        {
            containsmszf = "2";
        }

        // CRLF line breaks in the number list become commas and apostrophes are removed; bare "\n"
        // separators are left as they are. send then splits only on commas.
        mobile = mobile.Replace("\r\n", ",").Replace("'", "");
        try
        {
            // Logging is wrapped in its own try so that a logging failure is recorded but does not
            // stop the send.
            LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(), userid, account, content, mobile, "");
        }
        catch (Exception ex)
        {
            LogsHelper.Error("SmSWebService.cs # {0}", ex.Message);
            LogsHelper.Error("SmSWebService.cs # {0}", ex.Source);
            LogsHelper.Error("SmSWebService.cs # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
        // sendTime is passed through untouched; addparenttask replaces an empty value with the
        // current time. containsmszf travels on as the opflags argument.
        return send(mobile, content, uInfo, extno, sendTime, configInfo, containsmszf);
    }

    /// <summary>
    /// 余额查询
    /// </summary>
    /// <param name="userid">企业ID</param> 
    /// <param name="account">用户账号</param>
    /// <param name="password">用户密码</param>
    /// <returns></returns>
    [WebMethod]
    public WsOverageResponse QueryOverage(string userid, string account, string password)
    {
        // Balance query: same credential and numeric userid checks as SendSms, but without the
        // token gate or the IP binding.
        WsOverageResponse rsp = new WsOverageResponse();
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            rsp = new WsOverageResponse("Faild", "用户名或密码不能为空", "", 0, 0);
            return rsp;
        }
        if (!DataValidate.IsNumber(userid))
        {
            rsp = new WsOverageResponse("Faild", "企业id只能是数字", "", 0, 0);
            return rsp;
        }
        BLL.UserBLL userBLL = new BLL.UserBLL();
        Model.user uInfo = userBLL.GetModel(account, password, userid);
        if (uInfo == null)
        {
            rsp = new WsOverageResponse("Faild", "用户名或密码错误", "", 0, 0);
            return rsp;
        }
        // The remaining balance is point minus isusedpoint, and point is returned as the total.
        // Example: point 1000 and isusedpoint 250 give 750 remaining.
        rsp = new WsOverageResponse("Success", "ok", getPayInfo(uInfo.payinfo), uInfo.point - uInfo.isusedpoint, uInfo.point);
        return rsp;
    }

    /// <summary>
    /// 批量获取状态报告，每次获取前请清空存储的报告数据
    /// </summary>
    /// <param name="userid">企业ID</param> 
    /// <param name="account">用户账号</param>
    /// <param name="password">用户密码</param>
    /// <param name="statusNum">获取数量不超过10000条</param>
    /// <returns></returns>
    [WebMethod]
    public WsStatusResponse QueryStatus(string userid, string account, string password, string statusNum)
    {
        // Return codes: 0 means no data (the default when the query finds nothing), 1 means rows
        // were returned, and 2 to 9 identify the failing check or an exception.
        WsStatusResponse rsp = new WsStatusResponse(0, "暂无数据", new List<WsStatusBox>());
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            rsp = new WsStatusResponse(2, "用户名或密码不能为空");
            return rsp;
        }

        // statusNum is optional; a blank or null value keeps the default of 4000 set below.
        if (statusNum != null && statusNum != "")
        {
            statusNum = statusNum.Trim();
            if (!DataValidate.IsNumber(statusNum))
            {
                rsp = new WsStatusResponse(3, "号码数只能是数字");
                return rsp;
            }
        }

        if (!DataValidate.IsNumber(userid))
        {
            rsp = new WsStatusResponse(4, "企业id只能是数字");
            return rsp;
        }
        BLL.UserBLL userBLL = new BLL.UserBLL();
        Model.user uInfo = userBLL.GetModel(account, password, userid);
        if (uInfo == null)
        {
            rsp = new WsStatusResponse(5, "用户名或密码错误");
            return rsp;
        }
        if (uInfo.isstatus == 0)
        {
            rsp = new WsStatusResponse(6, "该用户未开通状态报告");
            return rsp;
        }
        // The row filter is built by concatenating userid, which has passed the numeric check
        // above.
        string sql = " userid=" + userid + " ";

        BLL.StatusBLL statusBLL = new BLL.StatusBLL();
        // The accepted range is 1 to 10000; both bounds are checked after parsing.
        int statusCount = 4000;
        if (statusNum != null && statusNum != "")
        {
            statusCount = int.Parse(statusNum);
        }
        if (statusCount < 1)
        {
            rsp = new WsStatusResponse(7, "号码数不能小于1");
            return rsp;
        }

        if (statusCount > 10000)
        {
            rsp = new WsStatusResponse(8, "号码数不能大于10000");
            return rsp;
        }
        try
        {

            // Rows come back oldest first (id ascending), capped at statusCount, and only for this
            // user.
            List<Model.tempstatus> statusresult = statusBLL.GetTempModelList(statusCount, sql, " id asc", "tbl_sms_status_temp");
            if (statusresult != null && statusresult.Count > 0)
            {
                rsp.ReturnStatus = 1;
                rsp.Message = "ok";
                StringBuilder sqlDelete = new StringBuilder();
                // The list is seeded with -1 so the IN clause is valid before any id is added.
                // Example: rows 5 and 6 give "delete from tbl_sms_status_temp where id
                // in(-1,5,6)".
                sqlDelete.Append("delete from tbl_sms_status_temp where id in(-1");
                WsStatusBox box = new WsStatusBox();
                foreach (var dr in statusresult)
                {
                    box = new WsStatusBox(dr.mobile, dr.taskid, dr.status, dr.ReportTime.ToString("yyyy-MM-dd HH:mm:ss"), dr.ErrorCode, dr.Extno);
                    rsp.StatusList.Add(box);
                    sqlDelete.Append(",").Append(dr.id);
                }
                sqlDelete.Append(")");
                // The rows are deleted before the response is returned, so they will not be handed
                // out again on a later call whether or not the client receives this reply.
                DbHelperSQL.ExecuteSql(sqlDelete.ToString());

                // A logging failure here is caught separately so it cannot turn a completed fetch
                // and delete into error 9.
                try
                {
                    if (statusresult != null && statusresult.Count > 0)
                    {
                        LogsHelper.Status("短信状态 # 输出信息 # 输出报告 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userid, account, statusresult.Count, rsp);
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

            LogsHelper.Error("app_code # smswebservice # reports # 获取报告信息记录 # 用户地址:{0} # 用户编号:{1} # 用户账号:{2} # 获取数量:{3} ", Utils.GetIp(), userid, account, statusNum);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Message);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.Source);
            LogsHelper.Error("app_code # smswebservice # reports # {0}", ex.ToString());
            LogsHelper.Error(ex);
            // Any exception during the fetch or the delete becomes code 9 with the exception
            // message attached; rows fetched before the failure stay out of the response.
            rsp = new WsStatusResponse(9, "程序异常，请重试或联系客服！" + ex.Message);
            return rsp;
        }
        return rsp;
    }

    /// <summary>
    /// 批量获取上行，每次回去前请清空存储的上行数据
    /// </summary>
    /// <param name="userid">企业ID</param> 
    /// <param name="account">用户账号</param>
    /// <param name="password">用户密码</param>
    /// <param name="callNum">获取数量不超过10000条</param>
    /// <returns></returns>
    [WebMethod]
    public WsCallResponse QueryCall(string userid, string account, string password, string callNum)
    {
        // Mirrors QueryStatus for reply messages, with a default batch of 500 and an allowed range
        // of 10 to 10000.
        WsCallResponse rsp = new WsCallResponse(0, "暂无数据", new List<WsCallBox>());
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
        {
            rsp = new WsCallResponse(2, "用户名或密码不能为空");
            return rsp;
        }

        if (callNum != null && callNum != "")
        {
            callNum = callNum.Trim();
            if (!DataValidate.IsNumber(callNum))
            {
                rsp = new WsCallResponse(3, "号码数只能是数字");
                return rsp;
            }
        }

        if (!DataValidate.IsNumber(userid))
        {
            rsp = new WsCallResponse(4, "企业id只能是数字");
            return rsp;
        }
        BLL.UserBLL userBLL = new BLL.UserBLL();
        Model.user uInfo = userBLL.GetModel(account, password, userid);
        if (uInfo == null)
        {
            rsp = new WsCallResponse(5, "用户名或密码错误");
            return rsp;
        }
        // iscall is stored as a string, and only the exact value "0" blocks access; send parses
        // the same field as an integer.
        if (uInfo.iscall == "0")
        {
            rsp = new WsCallResponse(6, "该用户未开通上行");
            return rsp;
        }
        string sql = " userid=" + userid + " ";

        BLL.CallBLL callBLL = new BLL.CallBLL();
        // callNum overrides the default 500 when it is present and numeric; it is then
        // range-checked.
        int callCount = 500;
        if (callNum != null && callNum != "")
        {
            callCount = int.Parse(callNum);
        }
        if (callCount < 10)
        {
            rsp = new WsCallResponse(7, "号码数不能小于10");
            return rsp;
        }


        if (callCount > 10000)
        {
            rsp = new WsCallResponse(8, "号码数不能大于10000");
            return rsp;
        }
        try
        {
            // Rows come back oldest first, capped at callCount, and are deleted by id in the same
            // call, using the same -1-seeded IN list as QueryStatus.
            List<Model.tempcall> statusresult = callBLL.GetTempModelList(callCount, sql, " id asc", "tbl_sms_call_temp");
            if (statusresult != null && statusresult.Count > 0)
            {
                rsp.ReturnStatus = 1;
                rsp.Message = "ok";
                StringBuilder sqlDelete = new StringBuilder();
                sqlDelete.Append("delete from tbl_sms_call_temp where id in(-1");
                WsCallBox box = new WsCallBox();
                foreach (var dr in statusresult)
                {
                    box = new WsCallBox(dr.mobile, dr.taskid, dr.content, dr.updatetime.ToString("yyyy-MM-dd HH:mm:ss"), dr.Extno);
                    rsp.CallList.Add(box);
                    sqlDelete.Append(",").Append(dr.id);
                }
                sqlDelete.Append(")");
                // The delete runs before the response is returned, so these reply rows will not be
                // returned again.
                DbHelperSQL.ExecuteSql(sqlDelete.ToString());
                try
                {
                    if (statusresult != null && statusresult.Count > 0)
                    {
                        LogsHelper.Call("短信回复 # 输出信息 # 输出回复 # 用户地址:{0} # 用户ID： # {1} # 用户账号:{2} # 获取数量:{3} # 获取内容:{4}", Utils.GetIp(), userid, account, statusresult.Count, rsp);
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

            // Unlike QueryStatus, this path does not log the exception; it only returns code 9
            // with the message.
            rsp = new WsCallResponse(9, "程序异常，请重试或联系客服！" + ex.Message);
            return rsp;
        }
        return rsp;
    }

    /// <summary>
    /// 获取服务器配置信息
    /// </summary>
    /// <returns></returns>
    private Model.config getConfigInfo()
    {
        // The config object is read under the application lock. The result is null when "config"
        // was never stored; SendSms treats a null config as the signature-deferring case.
        Application.Lock();
        Model.config configInfo = (Model.config)Application["config"];
        Application.UnLock();
        return configInfo;
    }

    /// <summary>
    /// 检查屏蔽词
    /// </summary>
    /// <param name="userid">用户id</param>
    /// <param name="content">检查内容</param>
    /// <param name="mykeyword">平台屏蔽词</param>
    /// <returns></returns>
    private string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        // The dictionary is keyed by interface id, and -1 holds the global lists. In each inner
        // dictionary, key 0 holds a comma-separated string of plain words and key 1 holds a
        // RegexpTester. A missing entry is logged at Info level and skipped.
        if (mykeyword.ContainsKey(-1L))
        {
            Dictionary<int, object> interfacedic = mykeyword[-1];
            if (interfacedic.ContainsKey(0))
            {
                // Entries that are blank after trimming are skipped, but the untrimmed entry is
                // what gets searched for. Example: "abc, def" looks for " def" with its leading
                // space.
                string keywordsGeneral = interfacedic[0].ToString();
                string[] keywordsArrayG = keywordsGeneral.Split(",".ToCharArray());
                foreach (string item in keywordsArrayG)
                {
                    if (!string.IsNullOrEmpty(item.Trim()))
                    {
                        // The first plain word found wins and is returned as is. Example: list
                        // "a,b" and content "xbx" return "b".
                        if (content.IndexOf(item) != -1)
                        {
                            return item;
                        }
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            if (interfacedic.ContainsKey(1))
            {
                // The regex list is consulted only after no plain word matched at this level.
                RegexpTester tester = (RegexpTester)interfacedic[1];
                string ret = tester.MatchReturnStr(content);
                if (ret != "")
                {
                    return ret;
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

        // After the global lists, each interface bound to this user is checked in the order
        // GetInterfaceList returns, with the same plain-then-regex sequence.
        BLL.UserBLL userBLL = new BLL.UserBLL();
        List<Model.userinterface> userinterfaceList = userBLL.GetInterfaceList(" userid=" + userid);
        foreach (Model.userinterface item in userinterfaceList)
        {
            int interfaceid = item.interfaceid;
            if (mykeyword.ContainsKey(interfaceid))
            {
                Dictionary<int, object> interfacedic = mykeyword[interfaceid];
                if (interfacedic.ContainsKey(0))
                {
                    string keywordsProvince = interfacedic[0].ToString();
                    string[] keywordsArrayP = keywordsProvince.Split(",".ToCharArray());
                    foreach (string node in keywordsArrayP)
                    {
                        if (!string.IsNullOrEmpty(node.Trim()))
                        {
                            if (content.IndexOf(node) != -1)
                            {
                                return node;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + interfaceid + "中未找到普通屏蔽词");
                }
                if (interfacedic.ContainsKey(1))
                {
                    RegexpTester tester = (RegexpTester)interfacedic[1];
                    string ret = tester.MatchReturnStr(content);
                    if (ret != "")
                    {
                        return ret;
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + interfaceid + "中未找到正则屏蔽词");
                }
            }
            else
            {
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + interfaceid);
            }
        }

        // An empty string means no blocked word was found; SendSms compares against exactly this
        // value.
        return "";
    }

    /// <summary>
    /// 获取屏蔽字
    /// </summary>
    /// <returns></returns>
    private Dictionary<long, Dictionary<int, object>> getMyKeyword()
    {
        // Returns the cached keyword dictionary read under the application lock; checkMyKeyword
        // expects the -1 and per-interface layout described there.
        Application.Lock();
        Dictionary<long, Dictionary<int, object>> keywordDic = (Dictionary<long, Dictionary<int, object>>)Application["keyword"];
        Application.UnLock();

        return keywordDic;
    }

    /// <summary>
    /// 值守程序，检测授权码是否有效
    /// </summary>
    /// <returns></returns>
    private bool CheckRadius()
    {
        // The cached token state is seeded with an empty string, which means not yet verified, so
        // the ToString call below has a value to work on.
        if (Application["runningToken"] == null)
        {
            Application["runningToken"] = "";
        }
        string isRunning = Application["runningToken"].ToString();
        // While the state is empty, PubConstant.CheckToken runs on every call. Once it succeeds,
        // the marker value is stored and later calls return true without calling CheckToken again.
        if (string.IsNullOrEmpty(isRunning))
        {
            if (PubConstant.CheckToken())
            {
                Application["runningToken"] = "CylaNia";
                return true;
            }
            return false;
        }
        else if (isRunning == "CylaNia")
        {
            // Only the stored marker value counts as verified; any other non-empty value returns
            // false.
            return true;
        }
        // A failed CheckToken leaves the state empty, so the next request tries again.
        return false;
    }

    /// <summary>
    /// 短信发送
    /// </summary>
    /// <param name="mobile">目标号码，手机号码之间加入回车符（\r\n）</param>
    /// <param name="content">短信内容</param>
    /// <param name="u">用户信息</param>
    /// <param name="extno">扩展码</param>
    /// <param name="startime">指定发送时间</param>
    /// <param name="configInfo">服务器配置</param>
    /// <param name="opflags">去重类型</param>
    /// <returns></returns>
    private WsSendResponse send(string mobile, string content, Model.user u, string extno, string startime, Model.config configInfo, string opflags)
    {
        // Exceptions from this method are turned into a failure response, for example Substring on
        // an empty number string or int.Parse on a non-numeric iscall.
        try
        {
            //号码处理
            string lastS = mobile.Substring(mobile.Length - 1);
            // A single trailing comma is removed before splitting. Example:
            // "13800000001,13800000002," gives 2 numbers. Duplicates and empty entries between
            // commas are still counted.
            if (lastS.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            // The billable count comes from mobilecount with the user's smslong as the segment
            // length; see mobilecount for a worked case.
            int phonelength = phonearray.Length;
            /*计算计费条数*/
            int number = mobilecount(content.Length, u.smslong, phonelength);


            /*判断账户号码数量是否允许发送*/
            int minNum;
            // UseMinMax 0 disables the count limits, 1 takes them from the user, and any other
            // value takes them from the config. Within the chosen pair, a bound of 0 disables that
            // bound.
            int maxNum;
            if (configInfo.UseMinMax != 0)
            {
                minNum = 0;
                maxNum = 0;
                if (configInfo.UseMinMax == 1)
                {
                    minNum = u.MinNum;
                    maxNum = u.MaxNum;
                }
                else
                {
                    minNum = configInfo.MinNum;
                    maxNum = configInfo.MaxNum;
                }

                // Example: MinNum 10 and 3 numbers are rejected. MaxNum 0 with 50000 numbers
                // passes, since a zero bound is skipped.
                if (minNum != 0 && phonearray.Length < minNum)
                {
                    return new WsSendResponse("Faild", "提交号码数小于最小号码数" + minNum + "，请增加号码后提交", 0, 0, 0);
                }
                if (maxNum != 0 && phonearray.Length > maxNum)
                {
                    return new WsSendResponse("Faild", "提交号码数大于最大号码数" + maxNum + "，请减少号码后提交", 0, 0, 0);
                }
            }

            /*检查用户余额是否足够发送*/
            if (u.payinfo == 0)
            {
                // Only prepaid accounts (payinfo 0) are checked against the remaining balance.
                // Postpaid accounts skip this check, and addparenttask charges them the same way.
                if (number > (u.point - u.isusedpoint))
                {
                    return new WsSendResponse("Faild", "账户余额不足，请充值！", 0, 0, 0);
                }
            }

            /*回复开通状态*/
            int iscall = 0;
            // A null or empty iscall counts as 0; the value is passed on to addparenttask.
            if (!string.IsNullOrEmpty(u.iscall))
            {
                iscall = int.Parse(u.iscall);
            }
            /*添加主任务*/
            string filepath = "";

            // The out value from addparenttask is received here; the reply uses only the returned
            // task id.
            int parenttaskID = addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, iscall, startime, number, configInfo, opflags, out filepath);
            if (parenttaskID > 0)
            {
                // The reported balance is computed locally and is not re-read. Example: point
                // 1000, isusedpoint 250 and 6 billable messages give 744, with the task id and the
                // number count.
                return new WsSendResponse("Success", "ok", u.point - u.isusedpoint - number, parenttaskID, phonearray.Length);
            }
            else
            {
                return new WsSendResponse("Faild", "程序异常，请重试或联系客服！1", 0, 0, 0);
            }
        }
        catch (Exception ex)
        {
            // The exception message is appended to the reply text; the cause of the failure is not
            // logged here.
            return new WsSendResponse("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, 0, 0);
        }
    }

    /// <summary>
    /// 增加主任务
    /// </summary>
    /// <param name="phones">号码，通过换行符分割</param>
    /// <param name="phonearray">号码数组</param>
    /// <param name="content">内容</param>
    /// <param name="u">用户信息</param>
    /// <param name="phonelength">号码总数</param>
    /// <param name="romdom">前端地址随机编号</param>
    /// <param name="extno">扩展码</param>
    /// <param name="iscall">短信上行开通状态</param>
    /// <param name="startime">指定发送时间</param>
    /// <param name="number">计费条数</param>
    /// <param name="configInfo">服务器配置</param>
    /// <param name="opflags">去重类型</param>
    /// <param name="filepath">文件存储地址</param>
    /// <returns></returns>
    private int addparenttask(string phones, string[] phonearray, string content, Model.user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, Model.config configInfo, string opflags, out string filepath)
    {
        // The charge is recorded first as a voucher with a negative amount and the computed
        // remaining balance. Apostrophes in the company name are doubled for the SQL literal.
        // Example: number 6 with a remaining balance of 750 inserts -6 and 744.
        string updateString = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
        BLL.TaskBLL taskBLL = new BLL.TaskBLL();
        taskBLL.UpdateSql(updateString);

        // writePhone returns a file name relative to the send folder; both the URL form and the
        // disk form of the path below are built from it.
        filepath = writePhone(phones, romdom);

        Model.parenttask parenttask = new Model.parenttask();
        parenttask.taskName = "";
        // filepath is the web URL of the number file, and fileurl at the disk path is its
        // counterpart; both point to the same file.
        parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
        parenttask.userid = u.userid;
        parenttask.msgContent = content;
        parenttask.msgCount = phonelength;
        parenttask.num = number;
        parenttask.Extno = extno;
        // An empty send time becomes DateTime.Now.ToString(), whose format follows the server's
        // current culture.
        if (string.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        parenttask.startTime = startime;
        parenttask.issend = 0;//默认未发送
        parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        parenttask.isread = 0;//外部用户需要分包，程序发送后自动修改为1
        // opflags "2" comes from the content-phrase rule in SendSms and sets isaudit 0 regardless
        // of the user's audit settings. According to the comments in addAlarmtask, 0 means waiting
        // for review and 1 means passed.
        if (opflags == "2")
        {
            parenttask.isaudit = 0;
        }
        else
        {
            //是否需要审核
            if (u.isaudit == 1)
            {
                //全局审核优先
                if (configInfo.status == 1)//全局审核
                {
                    // When the user is subject to review, a global status of 1 lets the task pass
                    // without the count checks below.
                    parenttask.isaudit = 1;
                }
                else
                {
                    // A batch with more numbers than auditnum is held for review. Example:
                    // auditnum 100 and 150 numbers give isaudit 0.
                    if (u.auditnum < phonelength)
                    {
                        parenttask.isaudit = 0;
                    }
                    else
                    {
                        if (u.isaccumulate == 1)
                        {
                            // For accumulating users, the number counts of this user's tasks with
                            // identical content in the last previoustime hours are summed. ISNULL
                            // makes the sum 0 when no tasks match.
                            string accumulateDataString = new BLL.TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                            if (string.IsNullOrEmpty(accumulateDataString))
                            {
                                accumulateDataString = "0";
                            }
                            string intoDataString = "0";
                            int accumulateData = int.Parse(accumulateDataString) + int.Parse(intoDataString);
                            // The task is held when the previous total plus this batch exceeds
                            // accumulate. Example: 180 earlier plus 50 now against a limit of 200
                            // gives 230, which exceeds 200, so isaudit is 0.
                            if ((accumulateData + phonelength) > u.accumulate)
                            {
                                parenttask.isaudit = 0;
                            }
                            else
                            {
                                parenttask.isaudit = 1;
                            }
                        }
                        else
                        {
                            parenttask.isaudit = 1;
                        }
                    }
                }
            }
            else
            {
                parenttask.isaudit = 1;
            }
        }

        parenttask.iscall = 1;//是否发送增值业务，短信发送后要重新取出来
        parenttask.mobiles = phones;
        //是否发送审核提醒短信
        bool isSendAlarmSms = false;
        // Alert messages and mail are sent only for tasks held for review, and only when
        // isAlarmSmsSendOnce is 0.
        if (parenttask.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                isSendAlarmSms = true;
            }
        }

        // The task must be inserted first, because the alert text below includes its id.
        int parenttaskID = new BLL.TaskBLL().AddParent(parenttask);
        
        if (isSendAlarmSms)
        {
            // The alert goes to the configured alert numbers as separate internal tasks; the mail
            // carries the account name, the number count and the content.
            addAlarmtask(configInfo, "", "任务编号:" + parenttaskID + "等待审核" + configInfo.AlarmSign);

            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);

        }
        // The out value ends as the disk path of the number file, replacing the relative name from
        // writePhone.
        filepath = parenttask.fileurl;
        Model.Log log111 = new Model.Log();
        log111.ip = Utils.GetIp();
        log111.content = "提交任务" + parenttaskID + "成功";
        log111.userid = u.userid;
        new BLL.LogBLL().Add(log111);
        return parenttaskID;
    }

    /// <summary>
    /// 向平台号码发送任务
    /// </summary>
    /// <param name="taskname">内部标记任务名称</param>
    /// <param name="content">需要报提交平台的内容</param>
    /// <returns></returns>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        // Returns false when alarmMobile is missing or shorter than 5 characters, both before and
        // after cleanup; otherwise it returns true even when no group is submitted.
        string phones = configInfo.alarmMobile;
        if (phones == null || phones.Trim() == "" || phones.Trim().Length < 5)
        {
            return false;
        }
        phones = phones.Trim();
        // Line breaks become commas, and dashes, underscores and spaces are removed. A single
        // Replace pass turns ",,," into ",,", so runs of separators can leave empty entries.
        phones = phones.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (phones == null || phones.Trim() == "" || phones.Trim().Length < 5)
        {
            return false;
        }
        string[] phonearray = phones.Split(",".ToCharArray());
        // Each builder starts with its own prefix so it can be told apart from an empty result;
        // the prefix is removed after classification.
        System.Text.StringBuilder ydphones = new System.Text.StringBuilder("yd");
        System.Text.StringBuilder ltphones = new System.Text.StringBuilder("lt");
        System.Text.StringBuilder dxphones = new System.Text.StringBuilder("dx");
        string[] ydarray;
        string[] ltarray;
        string[] dxarray;
        foreach (string num in phonearray)
        {
            // The lt patterns are tested first, then yd, then dx, and each number goes into the
            // first group it matches. A number that matches none of the patterns is dropped
            // without a message.
            if (Regex.IsMatch(num, CommonsHelper.mobilelt3) || Regex.IsMatch(num, CommonsHelper.mobilelt5)
                || Regex.IsMatch(num, CommonsHelper.mobilelt1) || Regex.IsMatch(num, CommonsHelper.mobilelt4) || Regex.IsMatch(num, CommonsHelper.mobilelt7))
            {
                ltphones.Append(",").Append(num);
            }
            else if (Regex.IsMatch(num, CommonsHelper.mobileyd3) || Regex.IsMatch(num, CommonsHelper.mobileyd5) || Regex.IsMatch(num, CommonsHelper.mobileyd8) || Regex.IsMatch(num, CommonsHelper.mobileyd9) || Regex.IsMatch(num, CommonsHelper.mobileyd7) || Regex.IsMatch(num, CommonsHelper.mobileyds))
            {
                ydphones.Append(",").Append(num);
            }
            else if (Regex.IsMatch(num, CommonsHelper.mobiledxm1) || Regex.IsMatch(num, CommonsHelper.mobiledxm2) || Regex.IsMatch(num, CommonsHelper.mobiledxm3) || Regex.IsMatch(num, CommonsHelper.mobiledxm4) || Regex.IsMatch(num, CommonsHelper.mobiledxm7) || Regex.IsMatch(num, CommonsHelper.mobiledxlt1))
            {
                dxphones.Append(",").Append(num);
            }
        }



        // The "yd," form is removed first and then any bare "yd", so "yd,138…" becomes "138…" and
        // an untouched builder becomes an empty string. The same applies to lt and dx.
        ydphones = ydphones.Replace("yd,", "").Replace("yd", "");
        ltphones = ltphones.Replace("lt,", "").Replace("lt", "");
        dxphones = dxphones.Replace("dx,", "").Replace("dx", "");
        // A group is sent only when its list is longer than 5 characters.
        if (!string.IsNullOrEmpty(ydphones.ToString()) && ydphones.ToString().Length > 5)
        {
            // AlarmYD is used as the interface id of the child task; the value 1 skips this group
            // entirely. AlarmLT and AlarmDX work the same way for their groups.
            int yd = configInfo.AlarmYD;
            if (yd != 1)
            {
                ydarray = ydphones.ToString().Split(",".ToCharArray());
                int userid = 10;

                // Each group writes its own number file through writePhone, which takes the next
                // value of the shared file counter.
                string txtpath = writePhone(ydphones.ToString(), 100101);
                BLL.TaskBLL taskBLL = new BLL.TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                parenttask.userid = userid;
                parenttask.msgContent = content;
                parenttask.msgCount = ydarray.Length;
                parenttask.num = ydarray.Length;

                string fbDateTime = DateTime.Now.ToString();
                parenttask.startTime = fbDateTime;
                parenttask.issend = 0;
                // Alert tasks are stored with isaudit 2 and isread 1, and are owned by userid 10.
                parenttask.isaudit = 2;//0为审核，1为通过，2为拒绝
                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                parenttask.isread = 1;
                parenttask.iscall = 0;
                parenttask.mobiles = ydphones.ToString();
                // The parent task is inserted first, because the child task below needs its id in
                // parenttaskid.
                int parenttaskID = taskBLL.AddParent(parenttask);

                //新增完父任务，需要新增一个子任务
                Model.task task = new Model.task();
                task.startTime = fbDateTime;
                task.mobiles = ydphones.ToString();
                task.interfaceID = yd;

                task.taskName = taskname;
                task.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                task.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                task.msgContent = content;
                task.msgCount = ydarray.Length;
                task.userid = userid;
                // The child task carries the interface id chosen above, priority 5 and status 0,
                // together with the same number list and file paths as its parent.
                task.priority = 5;
                task.parenttaskid = parenttaskID;
                task.status = 0;
                taskBLL.Add(task);

                // The parent row is then marked as already split (isread 1, issend 6), which sets
                // it apart from user tasks that addparenttask stores with isread 0.
                string resetString = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parenttaskID;
                taskBLL.executeSql(resetString);
            }

        }
        // Same sequence as the yd group, with AlarmLT as the interface and its own number file.
        if (!string.IsNullOrEmpty(ltphones.ToString()) && ltphones.ToString().Length > 5)
        {
            int lt = configInfo.AlarmLT;
            if (lt != 1)
            {
                ltarray = ltphones.ToString().Split(",".ToCharArray());
                int userid = 10;

                string txtpath = writePhone(ltphones.ToString(), 100102);
                BLL.TaskBLL taskBLL = new BLL.TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                parenttask.userid = userid;
                parenttask.msgContent = content;
                parenttask.msgCount = ltarray.Length;
                parenttask.num = ltarray.Length;

                string fbDateTime = DateTime.Now.ToString();
                parenttask.startTime = fbDateTime;
                parenttask.issend = 0;
                parenttask.isaudit = 2;//0为审核，1为通过，2为拒绝
                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                parenttask.isread = 1;
                parenttask.iscall = 0;
                parenttask.mobiles = ltphones.ToString();
                int parenttaskID = taskBLL.AddParent(parenttask);

                //新增完父任务，需要新增一个子任务
                Model.task task = new Model.task();
                task.startTime = fbDateTime;
                task.mobiles = ltphones.ToString();
                task.interfaceID = lt;

                task.taskName = taskname;
                task.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                task.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                task.msgContent = content;
                task.msgCount = ltarray.Length;
                task.userid = userid;
                task.priority = 5;
                task.parenttaskid = parenttaskID;
                task.status = 0;
                taskBLL.Add(task);

                string resetString = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parenttaskID;
                taskBLL.executeSql(resetString);
            }
        }
        // Same sequence again for the dx group, with AlarmDX as the interface.
        if (!string.IsNullOrEmpty(dxphones.ToString()) && dxphones.ToString().Length > 5)
        {
            int dx = configInfo.AlarmDX;
            if (dx != 1)
            {
                dxarray = dxphones.ToString().Split(",".ToCharArray());
                int userid = 10;

                string txtpath = writePhone(dxphones.ToString(), 100103);
                BLL.TaskBLL taskBLL = new BLL.TaskBLL();
                Model.parenttask parenttask = new Model.parenttask();
                parenttask.taskName = taskname;
                parenttask.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                parenttask.userid = userid;
                parenttask.msgContent = content;
                parenttask.msgCount = dxarray.Length;
                parenttask.num = dxarray.Length;

                string fbDateTime = DateTime.Now.ToString();
                parenttask.startTime = fbDateTime;
                parenttask.issend = 0;
                parenttask.isaudit = 2;//0为审核，1为通过，2为拒绝
                parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                parenttask.isread = 1;
                parenttask.iscall = 0;
                parenttask.mobiles = dxphones.ToString();
                int parenttaskID = taskBLL.AddParent(parenttask);

                //新增完父任务，需要新增一个子任务
                Model.task task = new Model.task();
                task.startTime = fbDateTime;
                task.mobiles = dxphones.ToString();
                task.interfaceID = dx;

                task.taskName = taskname;
                task.filepath = PubConstant.WwwneUrl + "sendfile/" + txtpath;
                task.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + txtpath;
                task.msgContent = content;
                task.msgCount = dxarray.Length;
                task.userid = userid;
                task.priority = 5;
                task.parenttaskid = parenttaskID;
                task.status = 0;
                taskBLL.Add(task);

                string resetString = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parenttaskID;
                taskBLL.executeSql(resetString);
            }
        }

        // The method returns true whether or not any group was submitted; the only false results
        // come from the length checks at the top.
        return true;
    }

    /// <summary>
    /// 计算计费条数
    /// </summary>
    /// <param name="contentLength">内容字数</param>
    /// <param name="telNum">电话号码数</param>
    /// <returns></returns>
    private static int telcount(int contentLength, int telNum)
    {
        // Tiered count: up to 60 characters is 1 message per number, 61–114 is 2, 115–168 is 3,
        // 169–222 is 4 and anything above is 5. Example: 120 characters to 10 numbers gives 30.
        int getNum = telNum;

        if (contentLength > 60 && contentLength <= 114)
        {
            getNum = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            getNum = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            getNum = telNum * 4;
        }
        else if (contentLength > 222)
        {
            getNum = telNum * 5;
        }
        return getNum;
    }

    /// <summary>
    /// 新的识别号码段数量计算方法
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="firstLength"></param>
    /// <param name="phonelength"></param>
    /// <returns></returns>
    private static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        //firstLength第一条短信字数量。长短信分条后，的每条短信字数量
        if (firstLength <= 3)
        {
            // A segment length of 3 or less falls back to 70, which keeps the split length below
            // positive.
            firstLength = 70;//默认为平台最低长度
        }
        // Empty content is billed as one message per number.
        if (contentLength <= 0)
        {
            contentLength = 1;//短信为空，则按一条短信计费
        }
        int count = phonelength;
        // Each part of a split message holds 3 characters fewer than firstLength. Example: with
        // 70, each part holds 67 characters.
        int long_SplitNumber = firstLength - 3;
        //获取实际需要收费的条数
        if (contentLength <= firstLength)
        {
            count = phonelength;
        }
        else
        {
            // Example: firstLength 70, content of 150 characters and 4 numbers: 150 divided by 67
            // is about 2.24, rounded up to 3, times 4 gives 12. A content of exactly 70 characters
            // gives 4.
            count = (System.Convert.ToInt32(Math.Ceiling((double)contentLength / (double)long_SplitNumber))) * phonelength;
        }
        return count;
    }

    /// <summary>
    /// 写号码文本
    /// </summary>
    /// <param name="phones">号码</param>
    /// <param name="rondom">随机编号</param>
    /// <returns></returns>
    private string writePhone(string phones, int rondom)
    {
        int txtIndex = 0;
        // The shared counter is incremented under the application lock, so concurrent requests get
        // distinct values. It wraps from 9999999 back to 1. Application["txtIndex"] must already
        // hold an int.
        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();
        string filepath = PubConstant.Path + "clientsite\\sendfile\\";
        // The file name comes from Utils.GetSaveFilePath for the counter value; the file is
        // created under PubConstant.Path in clientsite\sendfile.
        string saveFilePath = Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(saveFilePath + ":" + txtIndex);
        // FileMode.Create overwrites an existing file of the same name, which can happen after the
        // counter wraps.
        FileStream fs = new FileStream(filepath + saveFilePath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        // Only the relative name is returned; callers prefix it with the URL base or the disk base
        // as needed.
        return saveFilePath;
    }

    /// <summary>
    /// 日志生成
    /// </summary>
    /// <param name="rondom"></param>
    /// <returns></returns>
    private static string GetSaveFilePathLog(int rondom)
    {
        DateTime time = DateTime.Now;
        // The time format uses "hh", a 12-hour clock, so 01 and 13 o'clock give the same hour
        // digits. Example: rondom 7 gives "log" followed by 18 time digits and "7.txt".
        return "log" + time.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    /// <summary>
    /// 格式转换返回预付费,预付费,post付费
    /// </summary>
    /// <param name="payinfo">0:预付费;1:后付费</param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        string ret = "";
        // 0 maps to prepaid, and any other value, not just 1, maps to postpaid.
        if (payinfo == 0)
        {
            ret = "预付费";
        }
        else
        {
            ret = "后付费";
        }
        return ret;
    }

    #region 过滤字符
    /// <summary>
    /// 过滤XML中非文本内容
    /// </summary>
    /// <param name="xml">XML字符串</param>
    /// <returns>过滤后的安全性字符串</returns>
    private static string XmlFilter(string xml)
    {
        // The input is trimmed before the emptiness check, so callers must pass a non-null string.
        // Whitespace-only input returns an empty string.
        xml = xml.Trim();
        if (string.IsNullOrEmpty(xml))
        {
            return string.Empty;
        }

        // The ampersand is replaced first so that the entities added by the later replacements are
        // not escaped again. Example: "a<b" becomes "a&lt;b".
        xml = xml.Replace("&", "&amp;");
        xml = xml.Replace("<", "&lt;");
        xml = xml.Replace(">", "&gt;");
        xml = xml.Replace("\"", "&quot;");
        xml = xml.Replace("'", "&apos;");

        return xml;
    }
    #endregion
}
