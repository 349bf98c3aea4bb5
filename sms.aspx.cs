/*
 * Serves an HTTP SMS interface that answers in XML. Page_Load reads the request parameters and
 * branches on "action" into four paths: sending a message, reporting the balance, checking text
 * for blocked words, or changing the password. A send runs a fixed chain of checks: credentials,
 * character filters, extension number, login, bound address, signature placement, length, blocked
 * words and required text. It then calls send(), which counts billing units, applies number-count
 * and balance limits and calls addparenttask; that writes a deduction voucher, writes the numbers
 * to a file through writePhone and stores a parent task with its review state. Every reply is
 * written with Response.Write followed by Response.End, which ends the request, so the first
 * failing check decides the answer.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// 短信接口处理类
/// </summary>
public class sms : Common.Base,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Entry point for every request. Each of the four actions and the fallback write one XML reply
    /// and end the response. The parameters read below are shared by all branches, even where a
    /// branch does not use some of them.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            // A missing action becomes empty so the Equals calls below cannot fail on null. An
            // empty action matches no branch and gets the parameter-error reply.
            action = "";
        }
        // Sets the XML content type and charset and clears anything already buffered, so the body
        // holds only the XML written later.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();
        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];
        string mobile = Request["mobile"];
        string content = Request["content"];
        string sendTime = Request["sendTime"];
        string taskname = Request["taskname"];
        string extno = Request["extno"];
        string iscall = Request["iscall"];
        // Each failing check below stops the stopwatch, builds a failure XML, logs it through
        // writelogs and ends the response. Because Response.End ends the request, later steps may
        // rely on every earlier check having passed; for example, model is dereferenced only after
        // its null check.
        if (action.Equals("send"))
        {
            // Timing runs from here to whichever exit is taken, and the elapsed milliseconds are
            // logged on every exit.
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            // In this branch forceSign holds the reply XML, not a signature; the signature text
            // itself is kept in sendsign.
            string forceSign = "";
            string sendsign = "";
            // sendForceSignLocs encodes where the signature must sit. A value of 2 means at the
            // start, 1 means at the end, and any other value means anywhere in the text. It is
            // derived from the configuration and the user further down.
            int sendForceSignLocs = 0;
            if (string.IsNullOrEmpty(account)
                || string.IsNullOrEmpty(password)
                || string.IsNullOrEmpty(userid))
            {
                stopwatch.Stop();
                // Failure replies pass 0, "0" and "0" in the places where the success reply in
                // send() passes the remaining balance, the task id and the number count.
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // Content and the number list go through the same character filter and share one
            // illegal-character message. This filter runs before the emptiness checks further
            // down.
            if (!Common.DataSecurity.checkSqlStr(content))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(mobile))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // The extension number is optional. When given, it is trimmed first, so surrounding
            // spaces count neither toward the 15-character limit nor against the digit check.
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 15)
                {
                    stopwatch.Stop();
                    forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过15位数字", 0, "0", "0");
                    writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                    Response.Write(forceSign);
                    Response.End();
                }
                if (!Common.DataValidate.IsNumber(extno))
                {
                    stopwatch.Stop();
                    forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                    Response.Write(forceSign);
                    Response.End();
                }
            }
            // userid must be numeric before it is used for the login lookup.
            if (!Common.DataValidate.IsNumber(userid))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            var userbll = new BLL.UserBLL();
            // The user is looked up by account, password and userid together. A null model means
            // the three do not match any user.
            Model.user model = userbll.GetModel(account, password, userid);
            if (model == null)
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // With valiipaddr set to 1 and a bound address stored, the caller's address must equal
            // it as an exact string. An empty bound address turns the restriction off.
            if (model.valiipaddr == 1)
            {
                if (!string.IsNullOrEmpty(model.valiipaddruse))
                {
                    if (!Request.UserHostAddress.Equals(model.valiipaddruse))
                    {
                        stopwatch.Stop();
                        forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                        writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                        Response.Write(forceSign);
                        Response.End();
                    }
                }
            }
            // ispass returns true for every input, so this branch is not taken.
            if (!ispass(password))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // The number and content emptiness checks come after login, so a caller with bad
            // credentials gets the credential error instead of these messages.
            if (string.IsNullOrEmpty(mobile))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // Derives sendForceSignLocs from the configuration. With MustSign 2, the
            // configuration's own location is used: 1, 2 and 3 are kept and any other value
            // becomes 4. MustSign 1, or no configuration at all, gives 3, which defers to the
            // user. Any other MustSign value leaves 0.
            var configInfo = getConfigInfo();
            sendForceSignLocs = 0;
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
            // A value of 3 lets the user's own location decide: user 2 gives 2, user 1 gives 1,
            // and anything else gives 0. Example: MustSign 1 with user location 2 yields 3, then
            // 2, so the signature must lead the text.
            if (sendForceSignLocs == 3)
            {
                if (model.sendForceSignLocs == 2)
                {
                    sendForceSignLocs = 2;
                }
                else if (model.sendForceSignLocs == 1)
                {
                    sendForceSignLocs = 1;
                }
                else
                {
                    sendForceSignLocs = 0;
                }
            }
            #region 强制签名
            // With forced signing on, the first non-empty line of the stored signature is taken.
            // It goes at the front when the location is 2 and at the end otherwise. Example:
            // stored "【A】\r\n【B】" with location 1 turns "hi" into "hi【A】". An empty stored
            // signature adds nothing to the content.
            if (model.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(model.forceSign))
                {
                    string[] forceSignArray = model.forceSign.Split(new char[] { '\r', '\n' },
                                                                    StringSplitOptions.RemoveEmptyEntries);
                    sendsign = forceSignArray[0];
                }
                else
                {
                    sendsign = model.forceSign;
                }
                if (sendForceSignLocs == 2)
                {
                    content = sendsign + content;
                }
                else
                {
                    content = content + sendsign;
                }
            }
            #endregion
            #region 签名处理规则
            //发送规则
            //1、如果发送规则有开启判断签名，先判断签名，再判断自动置顶（发送规则判断是否要自动置顶签名）
            //2、如果发送没有开启判断签名，再判断发送账号，如果账号开启判断签名，以账号为主（发送账号时，要判断账号里是否有自动置顶）

            if (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && model.MustSign == 1))
            {
                // First, a 【…】 must exist somewhere in the content. Without one, the request fails
                // with the position-specific message chosen below.
                string msg = "";
                string sign = "";
                Common.RegexpTester sreg = new Common.RegexpTester();
                sreg.Add("【.*】");
                sign = sreg.MatchReturnStr(content);
                Common.RegexpTester reg = new Common.RegexpTester();
                // reg holds the pattern for the required position: anchored at the start for 2, at
                // the end for 1, and unanchored otherwise.
                if (sendForceSignLocs == 2)
                {
                    reg.Add("^【.*】");
                    msg = "短信开头必须带【】格式签名";
                }
                else if (sendForceSignLocs == 1)
                {
                    reg.Add("【.*】$");
                    msg = "短信结尾必须带【】格式签名";
                }
                else
                {
                    reg.Add("【.*】");
                    msg = "短信必须带【】格式签名";
                }
                if (string.IsNullOrEmpty(sign))
                {
                    stopwatch.Stop();
                    forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", msg, 0, "0", "0");
                    writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                    Response.Write(forceSign);
                    Response.End();
                }
                // If a signature exists but not in the required place, it is moved automatically
                // when the configuration enables that (1), or defers (2) to a user who enables it.
                // Otherwise the request fails.
                sign = reg.MatchReturnStr(content);
                if (sign == "")
                {
                    if (configInfo.sendForceSignAuto == 1 ||
                        (configInfo.sendForceSignAuto == 2 && model.sendForceSignAuto == 1))
                    {
                        //发送规则签名开启自动补充签名或单个账号发送签名开启时自动补充签名
                        if (sendForceSignLocs == 1)
                        {
                            // Moves a leading signature to the end, so "【A】hello" becomes
                            // "hello【A】". If the text does not start with a signature, the pattern
                            // does not match and Replace returns the content unchanged.
                            string sregularExpression = @"^(【.*】)([\s\S]*)$";

                            string replaceValue = "$2$1";
                            content = System.Text.RegularExpressions.Regex.Replace(content, sregularExpression,
                                                                                   replaceValue);
                        }
                        else if (sendForceSignLocs == 2)
                        {
                            // Moves a trailing signature to the front, so "hello【A】" becomes
                            // "【A】hello". Text that does not end in a signature passes through
                            // unchanged.
                            string sregularExpression = @"^([\s\S]*)(【.*】)$";

                            string replaceValue = "$2$1";
                            content = System.Text.RegularExpressions.Regex.Replace(content, sregularExpression,
                                                                                   replaceValue);
                        }
                    }
                    else
                    {
                        stopwatch.Stop();
                        forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", msg, 0, "0", "0");
                        writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                        Response.Write(forceSign);
                        Response.End();
                    }
                }
            }
            #endregion
            // Content is checked for emptiness again after the signature steps, which are the only
            // places in this branch that rewrite it.
            if (string.IsNullOrEmpty(content))
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // The length limit counts the final text, signature included, in UTF-16 characters.
            // Long-message accounts are held to the configuration's smslongs; other accounts are
            // held to their own smslong.
            if (model.islongsms == 1)
            {
                if (content.Length > configInfo.smslongs)
                {
                    stopwatch.Stop();
                    forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild",
                                                                       "短信内容不能大于" + configInfo.smslongs + "字符", 0,
                                                                       "0", "0");
                    writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                    Response.Write(forceSign);
                    Response.End();
                }
            }
            else
            {
                if (content.Length > model.smslong)
                {
                    stopwatch.Stop();
                    forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild",
                                                                       "该账号不支持长短，短信内容不能大于" + model.smslong + "字符", 0,
                                                                       "0", "0");
                    writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                    Response.Write(forceSign);
                    Response.End();
                }
            }
            #region 检查屏蔽词
            // getMyKeyword supplies the blocked-word table that checkMyKeyword searches. The first
            // hit is named in the failure reply.
            var mykeyword = getMyKeyword();
            var mystr = checkMyKeyword(model.userid, content, mykeyword);
            if (mystr != "")
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild",
                                                                   "包含屏蔽词：" + mystr, 0,
                                                                   "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            // txtuo records the required-text rule: "1" passes, "0" means none of the listed texts
            // was found while the rule applies, and "2" means such text is let through but marked.
            // The rule applies only when the list is non-empty and the configuration enables it
            // (1), or defers (2) to a user who enables it; in every other case txtuo is "1".
            string txtuo = "0";
            if (configInfo.containstextusedtextdic != null && configInfo.containstextusedtextdic.Count > 0)
            {
                if (configInfo.containstextused == 1 || (configInfo.containstextused == 2 && model.containstextused == 1))
                {
                    foreach (var spwsd in configInfo.containstextusedtextdic)
                    {
                        // One listed text found anywhere in the content is enough; only the
                        // dictionary keys are compared.
                        if (content.Contains(spwsd.Key))
                        {
                            txtuo = "1";
                            break;
                        }
                    }
                }
                else
                {
                    txtuo = "1";
                }
            }
            else
            {
                txtuo = "1";
            }
            // When no listed text was found, containstextsends 0 rejects the request and 1 changes
            // txtuo to "2", which addparenttask uses to put the task into review. Other values
            // leave "0", and the task follows the normal review rules.
            if (txtuo == "0" && configInfo.containstextsends == 0)
            {
                stopwatch.Stop();
                forceSign = BLL.CreateResponseXml.getSendStatusXml("Faild",
                                                                   "短信内容不符合标准，请修正后提交或联系客服", 0,
                                                                   "0", "0");
                writelogs(stopwatch.ElapsedMilliseconds, userid, account, content, mobile, forceSign);
                Response.Write(forceSign);
                Response.End();
            }
            else if (txtuo == "0" && configInfo.containstextsends == 1)
            {
                txtuo = "2";
            }
            #endregion
            // Line breaks between numbers become commas, the separator send() splits on.
            // Apostrophes are dropped before the list is stored and written to file.
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");
            // send returns reply XML for both success and failure and catches its own exceptions,
            // so there is always a reply to log and write.
            forceSign = send(mobile, content, model, extno, sendTime, configInfo, txtuo);
            // Logging is wrapped so a logging error cannot stop the reply from being written. It
            // records the same fields as writelogs.
            try
            {
                stopwatch.Stop();
                Common.LogsHelper.Smsi("输出信息 # 发送任务接收到返回处理耗时--{0}ms # 输出提交 # 用户地址:{1} # 用户ID{2} # 用户账号:{3} # 提交内容:{4} # 提交号码:{5} # 返回内容:{6}",
                                 stopwatch.ElapsedMilliseconds, Common.Utils.GetIp(), userid, account, content, mobile, forceSign);
            }
            catch (System.Exception ee)
            {
                Common.LogsHelper.Error("sms.aspx # {0}", ee.Message);
                Common.LogsHelper.Error("sms.aspx # {0}", ee.Source);
                Common.LogsHelper.Error("sms.aspx # {0}", ee.ToString());
                Common.LogsHelper.Error(ee);
            }
            Response.Write(forceSign);
            Response.End();
        }
        else if (action.Equals("overage"))//还剩短信数
        {
            // The balance query repeats the credential checks of the send branch. On success it
            // replies with the payment-type label, the remaining points (point minus isusedpoint)
            // and the total point.
            string result = "";
            if (string.IsNullOrEmpty(account)
                || string.IsNullOrEmpty(password)
                || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(result);
                Response.End();
            }
            var userbll = new BLL.UserBLL();
            Model.user model = userbll.GetModel(account, password, userid);
            if (model == null)
            {
                // A failed login here answers in the send-status XML shape rather than the balance
                // shape.
                result = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(result);
                Response.End();
            }
            // Example: a prepaid account with point 1000 and isusedpoint 250 gets the prepaid
            // label, "750" and "1000".
            result = BLL.CreateResponseXml.getOverageStatusXml("Sucess", "", getPayInfo(model.payinfo), (model.point - model.isusedpoint).ToString(), model.point.ToString());
            Response.Write(result);
            Response.End();
        }
        else if (action.Equals("checkkeyword"))//检测屏蔽词
        {
            // Checks text against the same blocked-word table as a send, without sending or
            // charging. The success reply echoes the content and reports whether a word was found.
            string result = "";
            if (string.IsNullOrEmpty(account)
                || string.IsNullOrEmpty(password)
                || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码不能为空", "0");
                Response.Write(result);
                Response.End();
            }
            var model = new BLL.UserBLL().GetModel(account, password, userid);
            if (model == null)
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(result);
                Response.End();
            }
            // The character filter runs before the emptiness check, and rejected content is echoed
            // back in the reply.
            if (!Common.DataSecurity.checkSqlStr(content))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容包含sql注入字符", content);
                Response.Write(result);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容不能为空", "");
                Response.Write(result);
                Response.End();
            }
            var mykeyword = getMyKeyword();
            string keyword = checkMyKeyword(model.userid, content, mykeyword);
            string returnstr = "没有包含屏蔽词";
            if (keyword != "")
            {
                returnstr = "包含屏蔽字符：" + keyword;
            }
            result = BLL.CreateResponseXml.getCheckWordStatusXml("Success", returnstr, content);
            Response.Write(result);
            Response.End();
        }

        else if (action.Equals("changespwd"))//修改用户密码
        {
            // A password change needs the current credentials in account, password and userid. The
            // new password comes from newpwd and must be repeated in renewpwd.
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "用户名,密码或用户ID不能为空", "0");
                Response.Write(result);
                Response.End();
            }
            var model = new BLL.UserBLL().GetModel(account, password, userid);
            if (model == null)
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(result);
                Response.End();
            }


            if (string.IsNullOrEmpty(password))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "原密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            // The old password, the new password and the confirmation all pass the same character
            // filter as message content. Any rejected value is echoed in the reply.
            if (!Common.DataSecurity.checkSqlStr(password))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "原密码包含sql注入字符", password);
                Response.Write(result);
                Response.End();
            }
            var newpwd = Request["newpwd"];
            var renewpwd = Request["renewpwd"];
            if (string.IsNullOrEmpty(newpwd))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "新密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(newpwd))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "新密码包含sql注入字符", newpwd);
                Response.Write(result);
                Response.End();
            }
            if (string.IsNullOrEmpty(renewpwd))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(renewpwd))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码包含sql注入字符", renewpwd);
                Response.Write(result);
                Response.End();
            }
            // The comparison is exact and case-sensitive.
            if (!newpwd.Equals(renewpwd))
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码和新密码输入不一致，请确认", "");
                Response.Write(result);
                Response.End();
            }
            // Only userid and the new password are set on a fresh model, which is passed to
            // UpdatePass. A positive return counts as success.
            var udp = new Model.user();
            udp.userid = model.userid;
            udp.password = newpwd;
            if (new BLL.UserBLL().UpdatePass(udp) > 0)
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Success", "密码修改成功", "");
            }
            else
            {
                result = BLL.CreateResponseXml.getCheckWordStatusXml("Faild", "密码修改失败", "");
            }
            Response.Write(result);
            Response.End();
        }
        else
        {
            // Any other action, including a missing one, gets a generic parameter-error reply.
            string result = BLL.CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
            Response.Write(result);
            Response.End();
        }
    }
    /// <summary>
    /// Writes one SMS-log line with the elapsed time, caller address, ids, content, numbers and
    /// reply. Errors while logging go to the error log and are not rethrown, so a failing log does
    /// not change the response.
    /// </summary>
    private void writelogs(long ElapsedMilliseconds, string userid, string account, string content, string mobile, string status)
    {
        try
        {
            Common.LogsHelper.Smsi("输出信息 # 发送任务接收到返回处理耗时--{0}ms # 输出提交 # 用户地址:{1} # 用户ID{2} # 用户账号:{3} # 提交内容:{4} # 提交号码:{5} # 返回内容:{6}",
                                     ElapsedMilliseconds, Common.Utils.GetIp(), userid, account, content, mobile, status);
        }
        catch (System.Exception ee)
        {
            Common.LogsHelper.Error("sms.aspx # {0}", ee.Message);
            Common.LogsHelper.Error("sms.aspx # {0}", ee.Source);
            Common.LogsHelper.Error("sms.aspx # {0}", ee.ToString());
            Common.LogsHelper.Error(ee);
        }
    }
    /// <summary>
    /// Builds a blocked-word check straight from the database. The row for InterfaceID -1 or null
    /// supplies the global lists, and rows for the user's channels are appended to them. Plain
    /// words are comma-separated and regex patterns sit one per line. The result is a message text,
    /// not the bare word.
    /// </summary>
    private string checkKeyword(string content, string userid)
    {
        string str = "没有包含屏蔽词";
        var keywordbll = new BLL.KeyWordBLL();

        long useridValue;
        // A non-numeric userid parses to 0, and only the parsed number goes into the query text.
        long.TryParse(userid, out useridValue);
        string wherestr = "InterfaceID in (select interfaceId from tbl_userinterface  where userid=" + useridValue + ")";

        List<Model.keyword> list = keywordbll.GetModelList(wherestr);
        Model.keyword keyword = new BLL.KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string strs = "";
        string strf = "";
        if (keyword != null)
        {
            strs = keyword.keywordinfo;
            strf = keyword.keywordz;
        }
        if (list != null && list.Count > 0)
        {
            foreach (Model.keyword key in list)
            {
                strs += "," + key.keywordinfo;
                strf += "\n" + key.keywordz;
            }
        }
        if (!string.IsNullOrEmpty(strs.Trim()))
        {
            // Full-width commas are turned into ordinary commas before splitting, so either one
            // separates words.
            strs = strs.Replace("，", ",");
            var arr = strs.Split(",".ToCharArray());
            foreach (string a in arr)
            {
                if (!string.IsNullOrEmpty(a))
                {
                    // The loop does not stop at a hit, so when several words match, the last one
                    // in list order is reported.
                    if (content.IndexOf(a) != -1)
                    {
                        str = "包含屏蔽字符：" + a;
                    }
                }
            }
        }
        // Every non-empty pattern line goes into one RegexpTester. A regex hit replaces any
        // plain-word message.
        if (!string.IsNullOrEmpty(strf.Trim()))
        {
            var arr = strf.Split("\n".ToCharArray());
            var rc = new Common.RegexpTester();
            foreach (var f in arr)
            {
                if (!string.IsNullOrEmpty(f.Trim()))
                {
                    rc.Add(f);
                }
            }
            var strResult = rc.MatchReturnStr(content);
            if (strResult != "")
            {
                str = "包含屏蔽字符：" + strResult;
            }
        }
        return str;
    }
    /// <summary>
    /// 发送短信处理
    /// </summary>
    /// <param name="mobile"></param>
    /// <param name="content"></param>
    /// <param name="u"></param>
    /// <returns></returns>
    private string send(string mobile, string content, Model.user u, string extno, string startime, Model.config configInfo, string opflags)
    {
        // Turns the comma-separated numbers into a task. The list is split, units are counted with
        // mobilecount, count limits and the prepaid balance are checked, and addparenttask creates
        // the task. Any exception becomes a failure reply that carries the exception message.
        try
        {
            // Only a single trailing comma is dropped, so "a,b," counts two numbers while "a,,b"
            // counts three.
            string endstr = mobile.Substring(mobile.Length - 1);
            if (endstr.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            int phonelength = phonearray.Length;
            // number is the billing-unit count for the whole request. Example: 150 characters with
            // smslong 70 sent to 10 numbers gives 3 units each, 30 in total.
            int number = mobilecount(content.Length, u.smslong, phonelength);
            // UseMinMax 0 skips the number-count limits. A value of 1 takes them from the user,
            // and any other value takes them from the configuration. A limit of 0 means no bound
            // on that side.
            if (configInfo.UseMinMax != 0)
            {
                int minNum = 0;
                int maxNum = 0;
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
                if (minNum != 0)
                {
                    if (phonearray.Length < minNum)
                    {
                        return BLL.CreateResponseXml.getSendStatusXml("Faild", "提交号码数小于最小号码数" + minNum + "，请增加号码后提交", 0, "0", "0");
                    }
                }
                if (maxNum != 0)
                {
                    if (phonearray.Length > maxNum)
                    {
                        return BLL.CreateResponseXml.getSendStatusXml("Faild", "提交号码数大于最大号码数" + maxNum + "，请减少号码后提交", 0, "0", "0");
                    }
                }
            }
            // Only payinfo 0, labelled prepaid by getPayInfo, is checked against the balance.
            // Example: point 500, isusedpoint 480 and 30 units gives 30 > 20, so the request is
            // refused.
            if (u.payinfo == 0)
            {
                if (number > (u.point - u.isusedpoint))
                {
                    return BLL.CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
                }
            }
            // iscall is parsed with int.Parse, so a non-numeric value throws and ends in the
            // catch's failure reply.
            int irAudit = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {
                irAudit = int.Parse(u.iscall);
            }
            string filepath = "";
            int result = addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, irAudit, startime, number, configInfo, opflags, out filepath);
            // addparenttask returns the value from AddParent, which serves as the task number.
            // Above 0, the success reply carries the balance after this charge, that number and
            // the number count. Example: point 1000, isusedpoint 250 and 30 units reports 720.
            if (result > 0)
            {
                return BLL.CreateResponseXml.getSendStatusXml("Success", "ok", (u.point - u.isusedpoint - number), result.ToString(), phonearray.Length.ToString());
            }
            else
            {
                return BLL.CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, result.ToString(), phonearray.Length.ToString());
            }
        }
        catch (System.Exception ee)
        {
            Common.LogsHelper.Error("sms # {0}", ee.Message);
            Common.LogsHelper.Error("sms # {0}", ee.Source);
            Common.LogsHelper.Error("sms # {0}", ee.ToString());
            Common.LogsHelper.Error(ee);
            return BLL.CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + ee.Message, 0, "0", "0");
        }
    }
    /// <summary>
    /// 新建父任务
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="phonearray"></param>
    /// <param name="content"></param>
    /// <param name="u"></param>
    /// <param name="phonelength"></param>
    /// <param name="romdom"></param>
    /// <param name="extno"></param>
    /// <param name="filepath"></param>
    /// <returns></returns>
    private int addparenttask(string phones, string[] phonearray, string content, Model.user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, Model.config configInfo, string opflags, out string filepath)
    {
        //首先扣费
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";

        // The voucher records a deduction of number units and the balance left after it. It is
        // written first, before the number file and the task.
        var taskenums = new BLL.TaskBLL();
        taskenums.UpdateSql(sql);

        // writePhone returns the generated file name. filepath is later reassigned to the full
        // disk path, which is what the caller receives through the out parameter.
        filepath = writePhone(phones, romdom);
        string bAbsoluteUri = Request.Url.AbsoluteUri;
        string bAbsolutePath = Request.Url.AbsolutePath;
        bAbsoluteUri = bAbsoluteUri.Replace(bAbsolutePath, "");


        var model = new Model.parenttask();

        // The task stores two locations for the same file: a web address under WwwneUrl and a disk
        // path under PubConstant.Path.
        string tUri = Common.PubConstant.WwwneUrl;

        model.taskName = "";
        model.filepath = tUri + "sendfile/" + filepath;
        model.userid = u.userid;
        model.msgContent = content;
        model.msgCount = phonelength;
        model.num = number;

        model.Extno = extno;
        // Without a requested time the task starts now, stored as text in the server's current
        // culture format.
        if (string.IsNullOrEmpty(startime))
        {
            startime = System.DateTime.Now.ToString();    
        }
        model.startTime = startime;
        model.issend = 0;
        model.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        model.isread = 0;
        // isaudit 0 means the task waits for review, as the alarm text below shows, and 1 means it
        // goes ahead. opflags "2" (unmatched required text) always gives 0.
        if (opflags == "2")
        {
            model.isaudit = 0;
        }
        else
        {
            // For users marked for review, configuration status 1 gives 1 directly. Otherwise,
            // more numbers than auditnum gives 0. At or below auditnum, the accumulation rule
            // decides when it is on, and the task goes ahead when it is off.
            if (u.isaudit == 1)//提交审核
            {
                if (configInfo.status == 1)//全局审核
                {
                    model.isaudit = 1;
                }
                else
                {
                    if (u.auditnum < phonelength)
                    {
                        model.isaudit = 0;
                    }
                    else
                    {
                        // Accumulation adds the numbers this user already submitted with identical
                        // content within the last previoustime hours. Example: accumulate 200,
                        // with 180 earlier and 50 now, gives 230 > 200, so the task goes to
                        // review.
                        if (u.isaccumulate == 1)//启用累计
                        {
                            var taskenum = new BLL.TaskBLL();
                            string sqls = "select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ";
                            string txds = taskenum.GetScar(sqls).ToString();

                            if (string.IsNullOrEmpty(txds))
                            {
                                txds = "0";
                            }
                            string ic = "0";
                            int txdsi = int.Parse(txds) + int.Parse(ic);
                            if ((txdsi + phonelength) > u.accumulate)
                            {
                                model.isaudit = 0;
                            }
                            else
                            {
                                model.isaudit = 1;
                            }
                        }
                        else
                        {
                            model.isaudit = 1;
                        }
                    }
                }
            }
            else //不提交审核
            {
                model.isaudit = 1;//免审
            }
        }
        model.iscall = 1;

        model.mobiles = phones;

        var tasknums = new BLL.TaskBLL();
        bool awds = false;

        // The review alarm is raised only when isAlarmSmsSendOnce is 0. It is sent after AddParent
        // because its text needs the new task number.
        if (model.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                awds = true;
            }
        }

        var parentid = tasknums.AddParent(model);//添加父任务

        if (awds)
        {
            // Besides the alarm SMS tasks, a mail carrying the account, the number count and the
            // content goes out through SmtpMail.
            addAlarmtask(configInfo, "", "任务编号:" + parentid + "等待审核" + configInfo.AlarmSign);
            Common.SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }

        filepath = model.fileurl;
        // The operation log records the caller's address and the task number under the submitting
        // user.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交任务" + parentid.ToString() + "成功";
        log.userid = u.userid;
        var botb = new BLL.LogBLL().Add(log);
        return parentid;
    }
    /// <summary>
    /// Queues a notice text to the configured alarm numbers and returns false when there is nothing
    /// to send, true otherwise. Each number goes into the first of three groups whose patterns it
    /// matches; numbers matching none are dropped. Each group becomes its own parent and child
    /// task.
    /// </summary>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        string mobileinfo = configInfo.alarmMobile;
        if (mobileinfo == null || mobileinfo.Trim() == "" || mobileinfo.Trim().Length < 5)
        {
            return false;
        }
        mobileinfo = mobileinfo.Trim();
        // Line breaks become commas, doubled commas are collapsed once, and underscores, hyphens
        // and spaces are removed. The result must still be at least 5 characters long.
        mobileinfo = mobileinfo.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (mobileinfo == null || mobileinfo.Trim() == "" || mobileinfo.Trim().Length < 5)
        {
            return false;
        }
        var mobileinfoarry = mobileinfo.Split(",".ToCharArray());
        // Each builder starts with a marker so every number can be appended with a leading comma.
        // The Replace calls below strip the marker, so "yd,N1,N2" becomes "N1,N2" and a builder
        // with no numbers becomes empty.
        StringBuilder sMobileyd = new StringBuilder("yd");
        StringBuilder sMobilelt = new StringBuilder("lt");
        StringBuilder sMobiledx = new StringBuilder("dx");

        foreach (string s in mobileinfoarry)
        {
            if (Regex.IsMatch(s, Common.CommonsHelper.mobilelt3) || Regex.IsMatch(s, Common.CommonsHelper.mobilelt5) || Regex.IsMatch(s, Common.CommonsHelper.mobilelt1) || Regex.IsMatch(s, Common.CommonsHelper.mobilelt4) || Regex.IsMatch(s, Common.CommonsHelper.mobilelt7))
            {
                sMobilelt.Append(",").Append(s);
            }
            else if (Regex.IsMatch(s, Common.CommonsHelper.mobileyd3) || Regex.IsMatch(s, Common.CommonsHelper.mobileyd5) || Regex.IsMatch(s, Common.CommonsHelper.mobileyd8) || Regex.IsMatch(s, Common.CommonsHelper.mobileyd9) || Regex.IsMatch(s, Common.CommonsHelper.mobileyd7) || Regex.IsMatch(s, Common.CommonsHelper.mobileyds))
            {
                sMobileyd.Append(",").Append(s);
            }
            else if (Regex.IsMatch(s, Common.CommonsHelper.mobiledxm1) || Regex.IsMatch(s, Common.CommonsHelper.mobiledxm2) || Regex.IsMatch(s, Common.CommonsHelper.mobiledxm3) || Regex.IsMatch(s, Common.CommonsHelper.mobiledxm4) || Regex.IsMatch(s, Common.CommonsHelper.mobiledxm7) || Regex.IsMatch(s, Common.CommonsHelper.mobiledxlt1))
            {
                sMobiledx.Append(",").Append(s);
            }
        }
        sMobileyd = sMobileyd.Replace("yd,", "").Replace("yd", "");
        sMobilelt = sMobilelt.Replace("lt,", "").Replace("lt", "");
        sMobiledx = sMobiledx.Replace("dx,", "").Replace("dx", "");
        // A group is sent only when its list is longer than 5 characters and its alarm setting is
        // not 1. The setting's value then becomes the channel id of the child task.
        if (!string.IsNullOrEmpty(sMobileyd.ToString()) && sMobileyd.ToString().Length > 5)
        {
            var alarmYD = configInfo.AlarmYD;
            if (alarmYD != 1)
            {
                var arraymobileold = sMobileyd.ToString().Split(",".ToCharArray());
                string filepath = writePhone(sMobileyd.ToString(), 100101);
                // Creates a parent task with isaudit 2 and isread 1, then a child task on the
                // alarm channel with priority 5 linked through parenttaskid. Finally the parent
                // row is marked as split and waiting to send, with issend 6.
                var bll = new Model.parenttask();
                var parentbll = new BLL.TaskBLL();
                bll.taskName = taskname;
                bll.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                bll.userid = 10;
                bll.msgContent = content;
                bll.msgCount = arraymobileold.Length;
                bll.num = arraymobileold.Length;
                string stimenew = System.DateTime.Now.ToString();
                bll.startTime = stimenew;
                bll.issend = 0;
                bll.isaudit = 2;
                bll.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                bll.isread = 1;
                bll.iscall = 0;
                bll.mobiles = sMobileyd.ToString();
                var parentid = parentbll.AddParent(bll);
                var task = new Model.task();
                task.startTime = stimenew;
                task.mobiles = sMobileyd.ToString();
                task.interfaceID = alarmYD;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = arraymobileold.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;
                parentbll.Add(task);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                parentbll.executeSql(sql);
            }
        }
        // Same steps as the first group, applied to the second group's numbers and its own alarm
        // setting.
        if (!string.IsNullOrEmpty(sMobilelt.ToString()) && sMobilelt.ToString().Length > 5)
        {
            //联通
            var alarmLT = configInfo.AlarmLT;
            if (alarmLT != 1)
            {
                var arraymobileold = sMobilelt.ToString().Split(",".ToCharArray());
                string filepath = writePhone(sMobilelt.ToString(), 100102);
                var bll = new Model.parenttask();
                var parentbll = new BLL.TaskBLL();
                bll.taskName = taskname;
                bll.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                bll.userid = 10;
                bll.msgContent = content;
                bll.msgCount = arraymobileold.Length;
                bll.num = arraymobileold.Length;
                string stimenew = System.DateTime.Now.ToString();
                bll.startTime = stimenew;
                bll.issend = 0;
                bll.isaudit = 2;
                bll.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                bll.isread = 1;
                bll.iscall = 0;
                bll.mobiles = sMobilelt.ToString();
                var parentid = parentbll.AddParent(bll);
                var task = new Model.task();
                task.startTime = stimenew;
                task.mobiles = sMobilelt.ToString();
                task.interfaceID = alarmLT;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = arraymobileold.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;
                parentbll.Add(task);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                parentbll.executeSql(sql);
            }
        }
        // Same steps again for the third group's numbers and its alarm setting.
        if (!string.IsNullOrEmpty(sMobiledx.ToString()) && sMobiledx.ToString().Length > 5)
        {
            //电信
            var alarmDX = configInfo.AlarmDX;
            if (alarmDX != 1)
            {
                var arraymobileold = sMobiledx.ToString().Split(",".ToCharArray());
                string filepath = writePhone(sMobiledx.ToString(), 100103);
                var bll = new Model.parenttask();
                var parentbll = new BLL.TaskBLL();
                bll.taskName = taskname;
                bll.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                bll.userid = 10;
                bll.msgContent = content;
                bll.msgCount = arraymobileold.Length;
                bll.num = arraymobileold.Length;
                string stimenew = System.DateTime.Now.ToString();
                bll.startTime = stimenew;
                bll.issend = 0;
                bll.isaudit = 2;
                bll.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                bll.isread = 1;
                bll.iscall = 0;
                bll.mobiles = sMobiledx.ToString();
                var parentid = parentbll.AddParent(bll);
                var task = new Model.task();
                task.startTime = stimenew;
                task.mobiles = sMobiledx.ToString();
                task.interfaceID = alarmDX;
                task.taskName = taskname;
                task.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                task.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + filepath;
                task.msgContent = content;
                task.msgCount = arraymobileold.Length;
                task.userid = 10;
                task.priority = 5;
                task.parenttaskid = parentid;
                task.status = 0;
                parentbll.Add(task);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                parentbll.executeSql(sql);
            }
        }
        return true;
    }
    /// <summary>
    /// Counts billing units with fixed tiers. Up to 60 characters is one unit per number, 61–114
    /// two, 115–168 three, 169–222 four, and anything longer five. Example: 100 characters to 4
    /// numbers gives 8.
    /// </summary>
    public static int telcount(int contentLength, int telNum)
    {
        int phonelength = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            phonelength = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            phonelength = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            phonelength = telNum * 4;
        }
        else if (contentLength > 222)
        {
            phonelength = telNum * 5;
        }
        return phonelength;
    }
    /// <summary>
    /// Text within firstLength is one unit per number; longer text is split into parts of
    /// firstLength - 3 characters. A firstLength of 3 or less falls back to 70, and empty content
    /// counts as length 1. Example: 150 characters, firstLength 70 and 10 numbers gives
    /// ceil(150/67) = 3 per number, so 30; 70 characters gives 10.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int count = phonelength;

        int nextLength = firstLength - 3;

        if (contentLength <= firstLength)
        {
            count = phonelength;
        }
        else
        {
            count = Convert.ToInt32(Math.Ceiling(((double)contentLength / (double)nextLength))) * phonelength;
        }
        return count;
    }
    /// <summary>
    /// 文件名称
    /// </summary>
    /// <param name="phones"></param>
    /// <returns>文件名称</returns>
    private string writePhone(string phones, int rondom)
    {
        // Takes the next file index from the application-wide counter under Application.Lock, so
        // concurrent requests get different indexes. The counter wraps from 9999999 back to 1.
        // Application["txtIndex"] must already hold an int before the first call, since unboxing
        // null throws.
        int txtIndex = 0;
        Application.Lock();

        Application["txtIndex"] = ((int)Application["txtIndex"]) + 1;

        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }

        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();

        //创建txt文件
        string path = Common.PubConstant.Path + "clientsite\\sendfile\\";
        // GetSaveFilePath turns the index into the file name, which is returned relative to the
        // sendfile folder. FileMode.Create replaces any file with the same name.
        string filepath = Common.Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(filepath + ":" + txtIndex);

        System.IO.FileStream fs = new System.IO.FileStream(path + filepath, System.IO.FileMode.Create);
        System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
        // The numbers are written as the same comma-separated string that the task stores.
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return filepath;
    }
    /// <summary>
    /// Builds a log file name from "log", the current time down to ten-thousandths of a second with
    /// a 12-hour hour, the given number and ".txt".
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        System.DateTime d = System.DateTime.Now;
        return "log" + d.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }
    /// <summary>
    /// payinfo 0 maps to the prepaid label; every other value maps to postpaid.
    /// </summary>
    private static string getPayInfo(int payinfo)
    {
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
    /// <summary>
    /// Returns true for every input, so every password check made through it passes.
    /// </summary>
    public bool ispass(string str)
    {
        return true;
    }
    /// <summary>
    /// 检查自定义屏蔽词
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="content"></param>
    /// <param name="mykeyword"></param>
    /// <returns></returns>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        // Searches the preloaded table. Outer keys are channel ids, with -1 holding global
        // entries; inner key 0 holds a comma-separated word list and key 1 a RegexpTester. The
        // global entry is searched first, then each channel linked to the user in the order
        // GetInterfaceList returns, with plain words before patterns. Returns the first word or
        // match found, or "" when none; missing entries are only logged.
        if (mykeyword.ContainsKey(-1))
        {
            var userkeys = mykeyword[-1];
            if (userkeys.ContainsKey(0))
            {
                string keywordinfo = userkeys[0].ToString();
                string[] strs = keywordinfo.Split(",".ToCharArray());
                foreach (var a in strs)
                {
                    if (!string.IsNullOrEmpty(a.Trim()))
                    {
                        // Words are trimmed only to skip empty ones. The untrimmed word is
                        // searched, so "a, b" looks for " b" with its leading space.
                        if (content.IndexOf(a) != -1)
                        {
                            return a;
                        }
                    }
                }
            }
            else
            {
                Common.LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            if (userkeys.ContainsKey(1))
            {
                // The object under key 1 is cast to RegexpTester, so any other type stored there
                // throws.
                var rc = (Common.RegexpTester)userkeys[1];
                var mstr = rc.MatchReturnStr(content);
                if (mstr != "")
                {
                    return mstr;
                }
            }
            else
            {
                Common.LogsHelper.Info("通道id-1中未找到正则屏蔽词");
            }
        }
        else
        {
            Common.LogsHelper.Info("屏蔽词全局中未找到通道id:-1");
        }

        var userbll = new BLL.UserBLL();
        // userid is an int, so the filter text contains only digits.
        var misi = userbll.GetInterfaceList(" userid=" + userid);
        foreach (var m in misi)
        {
            int minfo = m.interfaceid;
            if (mykeyword.ContainsKey(minfo))
            {
                var userkeys = mykeyword[minfo];
                if (userkeys.ContainsKey(0))
                {
                    string keywordinfo = userkeys[0].ToString();
                    string[] strs = keywordinfo.Split(",".ToCharArray());
                    foreach (var a in strs)
                    {
                        if (!string.IsNullOrEmpty(a.Trim()))
                        {
                            if (content.IndexOf(a) != -1)
                            {
                                return a;
                            }
                        }
                    }
                }
                else
                {
                    Common.LogsHelper.Info("通道id:" + minfo + "中未找到普通屏蔽词");
                }
                if (userkeys.ContainsKey(1))
                {
                    var rc = (Common.RegexpTester)userkeys[1];
                    var mstr = rc.MatchReturnStr(content);
                    if (mstr != "")
                    {
                        return mstr;
                    }
                }
                else
                {
                    Common.LogsHelper.Info("通道id:" + minfo + "中未找到正则屏蔽词");
                }
            }
            else
            {
                Common.LogsHelper.Info("屏蔽词全局中未找到通道id:" + minfo);
            }
        }

        return "";
    }
}
