/*
 * Serves an XML-over-HTTP SMS interface whose behaviour is chosen by the "action" request value:
 * "sendp2p" (a different text per number), "send" (one text to many numbers), "overage" (balance),
 * "checkkeyword" and "changespwd". Each branch authenticates through UserBLL.GetModel with
 * account, password and userid, then runs its checks in a fixed order; the first failure writes a
 * status XML and ends the response. The send paths bill with mobilecount, enforce number-count and
 * balance limits, then addparenttask or addparenttaskp2p write a voucher, a number file via
 * writePhone and a parent task. Tasks held for audit raise alarm tasks through addAlarmtask.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;


using Model;
using BLL;
using Common;

public partial class smsp2pGbk : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Hides the inherited Profile with a version cast to DefaultProfile, so page code gets the
    /// typed profile from the current Context.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    /// <summary>
    /// Exposes the running application object cast to the site's global_asax type, so its own
    /// members are reachable from the page.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// Dispatches on "action". Every rejection writes an XML status and calls Response.End, which
    /// in ASP.NET stops the request by throwing ThreadAbortException. That is why each check needs
    /// no else and later checks never see input an earlier check rejected. Removing one
    /// Response.End would let processing fall through to the next step.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        // A missing action becomes "", so the Equals tests below cannot hit a null. An empty or
        // unknown action falls through to the final branch and gets the "参数错误" reply.
        if (string.IsNullOrEmpty(action)) action = "";
        string account = Request["account"];
        string password = Request["password"];
        // The XML is declared as gb2312. Clear discards anything already buffered, so the body
        // holds only the XML written by the branch.
        Response.ContentType = "text/xml";
        Response.Charset = "gb2312";
        Response.Clear();
        // userid is read once here and used by every branch. It is the third credential GetModel
        // matches together with account and password.
        string userid = Request["userid"];
        if (action.Equals("sendp2p"))
        {
            string p2pcontent = Request["p2pcontent"];
            string sendTime = Request["sendTime"];
            string taskname = Request["taskname"];
            string extno = Request["extno"];
            string iscall = Request["iscall"];
            // The password is logged as a fixed mask and never as its value. The content is logged
            // in full before any validation.
            Common.LogsHelper.Info("smsp2p # userid={0} account={1}  password={2}  taskname={3}  extno={4}  iscall={5}   p2pcontent={6} ", userid, account, "******", taskname, extno, iscall, p2pcontent);
            // An empty start time is normalised to "". addparenttaskp2p later replaces "" with the
            // current time, so the task is scheduled immediately.
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            string returnUrl = "";
            // All three credentials must be present. With Response.End, nothing after this runs
            // for an incomplete login.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The raw p2p content is screened by DataSecurity.checkSqlStr before it is known to be
            // non-empty. The empty check comes later, after authentication.
            if (!DataSecurity.checkSqlStr(p2pcontent))
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // extno is optional. When present it is trimmed, must be at most 10 characters, and
            // must pass DataValidate.IsNumber. For example, " 123 " becomes "123" and passes,
            // while an 11-digit value fails the length test first.
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 10)
                {
                    returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过10位数字", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
                else if (!DataValidate.IsNumber(extno))
                {
                    returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            // userid must be numeric before it reaches the user lookup.
            if (!DataValidate.IsNumber(userid))
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The user must match account, password and userid together. A null result rejects the
            // request as a bad username or password.
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The IP lock applies only when valiipaddr is 1 and a value is stored. The caller's
            // UserHostAddress must then equal valiipaddruse exactly as a string.
            if (u.valiipaddr == 1 && !string.IsNullOrEmpty(u.valiipaddruse))
            {
                if (!Request.UserHostAddress.Equals(u.valiipaddruse))
                {
                    returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            if (!ispass(password))
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(p2pcontent))
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "点对点短信内容不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The keyword scan runs over the whole raw p2p string, separators included, before it
            // is parsed. The first blocked word or regex match found is echoed back in the error.
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string keyword = checkMyKeyword(u.userid, p2pcontent, mykeyword);
            if (keyword != "")
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + keyword, 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            //解析内容
            string[] contents = p2pcontent.Split(new string[] { "|||||" }, StringSplitOptions.RemoveEmptyEntries);
            // The content is parsed as entries separated by "|||||", each holding "number|||text".
            // phones starts with the literal "phone" so every key can be appended with a leading
            // comma. addparenttaskp2p strips that prefix again. file accumulates the tab-separated
            // body of the number file.
            StringBuilder phones = new StringBuilder("phone");
            StringBuilder file = new StringBuilder("");
            Dictionary<string, string> p2pdic2 = new Dictionary<string, string>();
            int phonecount = 0;
            int phonelength = 0;
            int num = 0;
            int phonelength0 = contents.Length;
            foreach (string p2pcontentstr in contents)
            {
                if (!string.IsNullOrEmpty(p2pcontentstr))
                {
                    // num counts non-empty entries and is appended to the number to form the
                    // dictionary key. The same number sent twice, as entries 1 and 3, gets two
                    // keys (number+"1" and number+"3"), so both messages are kept instead of the
                    // second overwriting the first.
                    num++;
                    string[] p2pcontents = p2pcontentstr.Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
                    // An entry that does not split into exactly two parts, or whose number fails
                    // CommonsHelper.mobile, is not put into p2pdic2. It still increments
                    // phonelength and adds a charge computed as if it were a 10-character message.
                    if (p2pcontents != null && p2pcontents.Length == 2)
                    {
                        if (!Regex.IsMatch(p2pcontents[0], CommonsHelper.mobile))
                        {
                            phonelength++;
                            phonecount = phonecount + CommonsHelper.mobilecount(10, u.smslong, 1);
                        }
                        else
                        {
                            p2pdic2[p2pcontents[0] + (num)] = p2pcontents[1];
                        }
                    }
                    else
                    {
                        phonelength++;
                        phonecount = phonecount + CommonsHelper.mobilecount(10, u.smslong, 1);
                    }
                }
            }
            // Platform configuration is fetched once and used for the length limit and the
            // signature rule below.
            Model.config configInfo = getConfigInfo();

            Dictionary<string, string> p2pdic3 = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> item in p2pdic2)
            {
                // With sendForceSign 1, the first non-empty line of forceSign is appended to each
                // text. For example, a forceSign of "【A】\r\n【B】" appends "【A】". An empty forceSign
                // appends nothing.
                if (u.sendForceSign == 1)
                {
                    if (!string.IsNullOrEmpty(u.forceSign))
                    {
                        string[] forceSigns = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        p2pdic3[item.Key] = item.Value + forceSigns[0];
                    }
                    else
                    {
                        p2pdic3[item.Key] = item.Value + u.forceSign;
                    }
                }
                else
                {
                    p2pdic3[item.Key] = item.Value;
                }
            }
            num = 0;
            // phonelength0 now holds the count of valid entries. This lets the loop below omit the
            // line break after the last file line.
            phonelength0 = p2pdic2.Count;

            // For each signed message this adds one recipient, adds its charge from
            // CommonsHelper.mobilecount on the signed text length, and appends the key to phones.
            // It also writes "number<TAB>text" to the file body, with CRLF between lines.
            foreach (KeyValuePair<string, string> item in p2pdic3)
            {
                num++;
                phonelength++;
                phonecount = phonecount + CommonsHelper.mobilecount(item.Value.Length, u.smslong, 1);
                phones.Append(",").Append(item.Key);
                // The first 11 characters drop the num suffix added when the key was built, giving
                // back the number alone for the file line.
                file.Append(item.Key.Substring(0, 11));
                file.Append("\t");
                file.Append(item.Value);
                if (num < phonelength0)
                {
                    file.Append("\r\n");
                }
            }
            // phonelength can be zero only when the content produced no non-empty entries at all.
            if (phonelength == 0)
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "点对点短信内容不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The first message over the limit stops the scan. overLength 1 means longer than the
            // platform cap configInfo.smslongs for long-SMS accounts. overLength 2 means longer
            // than the account's own smslong for other accounts. Lengths include the forced
            // signature.
            int overLength = 0;
            foreach (KeyValuePair<string, string> item in p2pdic3)
            {
                if (u.islongsms == 1)
                {

                    if (item.Value.Length > configInfo.smslongs)
                    {
                        overLength = 1;
                        break;
                    }
                }
                else
                {

                    if (item.Value.Length > u.smslong)
                    {
                        overLength = 2;
                        break;

                    }
                }
            }
            if (overLength == 1)
            {

                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            else if (overLength == 2)
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }

            int missingSign = 0;//短信结尾强制必须为签名的标志
            // MustSign 2 in the configuration forces the rule for everyone. MustSign 1 applies it
            // only to users whose own MustSign is 1. The pattern requires each text to end with a
            // 【…】 block. An empty match result marks the batch as missing a signature, and one
            // unsigned message rejects the whole request.
            if ((configInfo != null && configInfo.MustSign == 2) || (configInfo.MustSign == 1 && u.MustSign == 1))
            {
                RegexpTester helper = new RegexpTester();
                helper.Add(@"【.*】$");
                string sign = "";
                foreach (KeyValuePair<string, string> item in p2pdic3)
                {
                    sign = helper.MatchReturnStr(item.Value);
                    if (sign == "")
                    {
                        missingSign = 1;
                        break;
                    }
                }
            }

            if (missingSign == 1)
            {
                returnUrl = BLL.CreateResponseXml.getSendStatusXml("Faild", "短信结尾必须带【】格式签名", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }

            // The client's taskname is discarded. isbad is fixed at 0, which addparenttaskp2p
            // turns into an issend value of 0.
            taskname = "";
            int isbad = 0;
            // phonelength travels as sendp2p's phonecount (the recipient count checked against
            // min/max). phonecount travels as msgcount (the billed amount checked against the
            // balance).
            returnUrl = sendp2p(p2pdic3, phones.ToString(), file.ToString(), phonelength, isbad, phonecount, u, extno, sendTime);

            // The submission log is wrapped on its own, so a logging failure is only recorded to
            // the error log and the reply below is still written.
            try
            {
                Common.LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}", Utils.GetIp(), userid, account, p2pcontent, "", returnUrl);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("smsp2p.aspx # {0}", ex.Message);
                Common.LogsHelper.Error("smsp2p.aspx # {0}", ex.Source);
                Common.LogsHelper.Error("smsp2p.aspx # {0}", ex.ToString());
                Common.LogsHelper.Error(ex);
            }
            Response.Write(returnUrl);
            Response.End();
        }
        else if (action.Equals("send"))
        {//发送短信接口
            // Handles the single-content send. mobile is a list of numbers separated by commas or
            // CRLF. Unlike sendp2p, the length and signature checks here come before the keyword
            // check.
            string mobile = Request["mobile"];
            string content = Request["content"];
            string sendTime = Request["sendTime"];
            string taskname = Request["taskname"];
            string extno = Request["extno"];
            string iscall = Request["iscall"];
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            string returnUrl = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!DataSecurity.checkSqlStr(content))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // The number list goes through the same checkSqlStr screen as the content and gets the
            // same error text.
            if (!DataSecurity.checkSqlStr(mobile))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 10)
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "扩展子号不能超过10位数字", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
                else if (!DataValidate.IsNumber(extno))
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            if (!DataValidate.IsNumber(userid))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (u.valiipaddr == 1 && !string.IsNullOrEmpty(u.valiipaddruse))
            {
                if (!Request.UserHostAddress.Equals(u.valiipaddruse))
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            if (!ispass(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(mobile))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            Model.config configInfo = getConfigInfo();

            //当客户端设置了强制签名的时候，自动将签名到短信内容的后面
            if (u.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(u.forceSign))
                {
                    string[] forceSigns = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    content = content + forceSigns[0];
                }
                else
                {
                    content = content + u.forceSign;
                }
            }
            if (string.IsNullOrEmpty(content))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }

            // Example: an account with islongsms 0 and smslong 70 submitting 75 characters,
            // signature included, is rejected with a message quoting 70.
            if (u.islongsms == 1)
            {

                if (content.Length > configInfo.smslongs)
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            else
            {

                if (content.Length > u.smslong)
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();

                }
            }

            // This is the same signature rule as the p2p branch, applied to the single content
            // string.
            if ((configInfo != null && configInfo.MustSign == 2) || (configInfo.MustSign == 1 && u.MustSign == 1))
            {
                RegexpTester helper = new RegexpTester();
                helper.Add(@"【.*】$");
                string sign = helper.MatchReturnStr(content);
                if (sign == "")
                {
                    returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "短信结尾必须带【】格式签名", 0, "0", "0");
                    Response.Write(returnUrl);
                    Response.End();
                }
            }
            // Keywords are checked on the signed content, so a blocked word inside the forced
            // signature also rejects the send.
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string keyword = checkMyKeyword(u.userid, content, mykeyword);
            if (keyword != "")
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + keyword, 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // Line breaks become separators and apostrophes are removed. For example, "A\r\nB'"
            // becomes "A,B".
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");
            returnUrl = send(mobile, content, u, extno, sendTime);
            Response.Write(returnUrl);
            Response.End();
        }
        else if (action.Equals("overage"))
        {
            //获取余额接口
            string returnUrl = "";
            // Returns the billing type from getPayInfo, the remaining balance (point minus
            // isusedpoint) and the total point. For example, point 1000 with isusedpoint 250
            // reports "750" and "1000".
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnUrl = BLL.CreateGbkResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!ispass(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            returnUrl = BLL.CreateGbkResponseXml.getOverageStatusXml("Sucess", "", getPayInfo(u.payinfo), (u.point - u.isusedpoint) + "", u.point + "");
            Response.Write(returnUrl);
            Response.End();
        }
        else if (action.Equals("checkkeyword"))
        {
            //检测屏蔽词接口
            string content = Request["content"];
            string returnUrl = "";
            // This branch only reports keywords. A hit still produces a "Success" reply, with the
            // matched word in its message text.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "用户名或密码不能为空", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!ispass(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            // checkSqlStr runs before the empty check, and a rejected content string is echoed
            // back in the reply.
            if (!DataSecurity.checkSqlStr(content))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "检测内容包含sql注入字符", content);
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "检测内容不能为空", "");
                Response.Write(returnUrl);
                Response.End();
            }
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            String keyword = checkMyKeyword(u.userid, content, mykeyword);
            string returnstr = "没有包含屏蔽词";
            if (keyword != "")
            {
                returnstr = "包含屏蔽字符：" + keyword;
            }
            returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Success", returnstr, content);
            Response.Write(returnUrl);
            Response.End();
        }
        else if (action.Equals("changespwd"))
        {
            //修改密码接口
            string returnUrl = "";
            // Authentication uses the old password. newpwd and renewpwd must each be non-empty,
            // pass checkSqlStr and be equal before any update.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "用户名,密码或用户ID不能为空", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            Model.user u = new BLL.UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!ispass(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "原密码不能为空", "");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!DataSecurity.checkSqlStr(password))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "原密码包含sql注入字符", password);
                Response.Write(returnUrl);
                Response.End();
            }
            string newpwd = Request["newpwd"];
            string renewpwd = Request["renewpwd"];
            if (string.IsNullOrEmpty(newpwd))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "新密码不能为空", "");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!DataSecurity.checkSqlStr(newpwd))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "新密码包含sql注入字符", newpwd);
                Response.Write(returnUrl);
                Response.End();
            }
            if (string.IsNullOrEmpty(renewpwd))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "确认密码不能为空", "");
                Response.Write(returnUrl);
                Response.End();
            }
            if (!DataSecurity.checkSqlStr(renewpwd))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "确认密码包含sql注入字符", renewpwd);
                Response.Write(returnUrl);
                Response.End();
            }
            if (!newpwd.Equals(renewpwd))
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "确认密码和新密码输入不一致，请确认", "");
                Response.Write(returnUrl);
                Response.End();
            }

            // The update uses a fresh model carrying only userid and the new password. A return
            // value above zero from UpdatePass is treated as success.
            Model.user userModel = new Model.user();
            userModel.userid = u.userid;

            userModel.password = newpwd;
            if (new BLL.UserBLL().UpdatePass(userModel) > 0)
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Success", "密码修改成功", "");
            }
            else
            {
                returnUrl = BLL.CreateGbkResponseXml.getCheckWordStatusXml("Faild", "密码修改失败", "");
            }
            Response.Write(returnUrl);
            Response.End();
        }
        else
        {
            //错误的接口
            string returnUrl = BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
            Response.Write(returnUrl);
            Response.End();
        }
    }
    /// <summary>
    /// Builds the keyword rules straight from the database. It combines the global rule
    /// (InterfaceID -1 or null) with the rules of every interface linked to the user. It returns a
    /// ready-made message instead of the bare word.
    /// </summary>
    private string checkKeyword(string content, string userid)
    {
        //屏蔽词规则
        string keywordcontent = "没有包含屏蔽词";
        BLL.KeyWordBLL kbll = new BLL.KeyWordBLL();

        long useridValue;
        // A non-numeric userid leaves useridValue at 0, so the subquery then looks up interfaces
        // for user 0.
        long.TryParse(userid, out useridValue);
        string swhere = "InterfaceID in (select interfaceId from tbl_userinterface  where userid=" + useridValue + ")";
        List<keyword> keywordlist = kbll.GetModelList(swhere);
        keyword smmodel = new BLL.KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string keyword = "";
        string keywordz = "";
        if (smmodel != null)
        {
            keyword = smmodel.keywordinfo;
            keywordz = smmodel.keywordz;
        }
        if (keywordlist != null && keywordlist.Count > 0)
        {
            foreach (keyword item in keywordlist)
            {
                // Plain words are joined with commas and regex rules with newlines, so the global
                // rule and each interface rule become one list of each kind.
                keyword = keyword + "," + item.keywordinfo;
                keywordz = keywordz + "\n" + item.keywordz;
            }
        }
        //检测屏蔽词是否存在
        if (!string.IsNullOrEmpty(keyword.Trim()))
        {
            // Full-width commas are normalised first, so "a，b" splits into "a" and "b". The loop
            // does not stop on a hit, so the last matching word in list order is the one reported.
            keyword = keyword.Replace("，", ",");
            string[] arrKeyWord = keyword.Split(",".ToCharArray());
            foreach (string temp in arrKeyWord)
            {
                if (!string.IsNullOrEmpty(temp))
                {
                    if (content.IndexOf(temp) != -1)
                    {
                        keywordcontent = "包含屏蔽字符：" + temp;
                    }
                }
            }
        }
        //检测正则屏蔽词
        if (!string.IsNullOrEmpty(keywordz.Trim()))
        {
            // Each non-blank line becomes one pattern in a single RegexpTester. A regex match
            // overrides any plain-word message set above.
            string[] arrKeyWord = keywordz.Split("\n".ToCharArray());
            RegexpTester objReg = new RegexpTester();
            foreach (string temp in arrKeyWord)
            {
                if (!string.IsNullOrEmpty(temp.Trim()))
                {
                    objReg.Add(temp);
                }
            }
            string strReturn = objReg.MatchReturnStr(content);
            if (strReturn != "")
            {
                keywordcontent = "包含屏蔽字符：" + strReturn;
            }
        }
        return keywordcontent;
    }
    /// <summary>
    /// Validates and submits a single-content task to the number list. Every failure inside,
    /// including exceptions, is returned as a "Faild" XML string instead of being thrown.
    /// </summary>
    private string send(string mobile, string content, Model.user u, string extno, string startime)
    {
        try
        {
            string mobilenumber = "";
            string countnumber = "";
            string telephonenumber = "";

            if (Request["mobilenumber"] != null)
            {
                mobilenumber = Request["mobilenumber"];
            }

            if (Request["countnumber"] != null)
            {
                countnumber = Request["countnumber"];
            }

            if (Request["telephonenumber"] != null)
            {
                telephonenumber = Request["telephonenumber"];
            }

            // A trailing comma is dropped. A mobile string that is empty here, such as one that
            // held only apostrophes before they were removed, makes Substring throw, and the catch
            // turns that into the generic error reply.
            string last = mobile.Substring(mobile.Length - 1);
            if (last.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            // The recipient count is the number of comma-separated pieces; blanks and duplicates
            // are not removed. For example, "A,B," becomes "A,B", which counts as 2.
            string[] arrmobile = mobile.Split(",".ToCharArray());
            int phonecount = arrmobile.Length;
            // Example with this page's mobilecount: 150 characters, smslong 70 and 2 numbers
            // exceed one segment. Each segment holds 67 characters, ceil(150/67) = 3, so 6 units
            // are billed.
            int totalcount = mobilecount(content.Length, u.smslong, phonecount);
            Model.config configInfo = getConfigInfo();
            // UseMinMax 0 disables the count limits, 1 takes them from the user, and any other
            // value takes them from the configuration. A limit of 0 disables that bound only.
            if (configInfo.UseMinMax != 0)
            {

                int minVal = 0;
                int maxVal = 0;

                if (configInfo.UseMinMax == 1)
                {

                    minVal = u.MinNum;
                    maxVal = u.MaxNum;
                }
                else
                {
                    minVal = configInfo.MinNum;
                    maxVal = configInfo.MaxNum;
                }

                if (minVal != 0 && arrmobile.Length < minVal)
                {
                    return BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "提交号码数小于最小号码数" + minVal + "，请增加号码后提交", 0, "0", "0");
                }
                if (maxVal != 0 && arrmobile.Length > maxVal)
                {
                    return BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "提交号码数大于最大号码数" + maxVal + "，请减少号码后提交", 0, "0", "0");
                }
            }
            // Only payinfo 0 accounts are checked against the remaining balance. Other billing
            // types submit without a balance check.
            if (u.payinfo == 0)
            {
                if (totalcount > (u.point - u.isusedpoint))
                {
                    return BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
                }
            }
            int iscallValue = 0;
            // u.iscall is parsed with int.Parse, so a non-numeric value throws and is reported
            // through the catch below.
            if (!string.IsNullOrEmpty(u.iscall)) { iscallValue = int.Parse(u.iscall); }
            string filepath = "";
            int taskid = addparenttask(mobile, arrmobile, content, u, arrmobile.Length, u.userid, extno, iscallValue, startime, totalcount, out filepath);
            if (taskid > 0)
            {
                int phonelength = arrmobile.Length;
                // The reply reports the balance after this charge, the new task id and the
                // recipient count.
                return BLL.CreateGbkResponseXml.getSendStatusXml("Success", "ok", u.point - u.isusedpoint - totalcount, taskid + "", phonelength + "");
            }
            else
            {
                return BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid + "", arrmobile.Length + "");
            }
        }
        catch (Exception ex)
        {
            return BLL.CreateGbkResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, "0", "0");
        }
    }

    /// <summary>
    /// Charges and creates the parent task, in this order: voucher row, session refresh, number
    /// file, audit decision, task insert, optional alarm, log entry. The voucher is written before
    /// the task insert, so a failed insert leaves the charge recorded. On return, filepath holds
    /// the disk path of the number file.
    /// </summary>
    private int addparenttask(string phones, string[] phonearray, string content, Model.user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, out string filepath)
    {
        // The voucher amount is written negative and remainpoint is the balance after the charge.
        // For example, point 1000, isusedpoint 250 and number 6 give -6 and 744. Apostrophes in
        // the company name are doubled to keep the SQL literal intact.
        string voucherSql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-"
                        + number + ","
                        + u.userid + ","
                        + u.userid + ",'"
                        + (u.company + "").Replace("'", "''") + "','消费',0,"
                        + (u.point - u.isusedpoint - number) + ","
                        + u.userid + ")";
        BLL.TaskBLL tasksql = new BLL.TaskBLL();
        tasksql.UpdateSql(voucherSql);
        // The session copy of the user is reloaded after the voucher so it reflects the new usage.
        this.Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
        filepath = writePhone(phones, romdom);
        string url = Request.Url.AbsoluteUri;
        string path = Request.Url.AbsolutePath;
        url = url.Replace(path, "");
        Model.parenttask parenttask = new Model.parenttask();
        parenttask.taskName = "";
        // filepath holds the web URL and fileurl the disk path of the same file returned by
        // writePhone.
        parenttask.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
        parenttask.userid = u.userid;
        parenttask.msgContent = content;
        parenttask.msgCount = phonelength;
        parenttask.num = number;
        parenttask.Extno = extno;
        if (string.IsNullOrEmpty(startime))
        {
            // An empty start time becomes the current time, formatted by DateTime.ToString under
            // the current culture.
            startime = DateTime.Now.ToString();
        }
        parenttask.startTime = startime;
        parenttask.issend = 0;
        parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        parenttask.isread = 0;
        Model.config configInfo = getConfigInfo();
        // Sets parenttask.isaudit. Users with isaudit other than 1 get 1. Otherwise, configuration
        // status 1 gives 1. A recipient count above auditnum gives 0. With isaccumulate 1, the
        // same user's tasks with identical content in the last previoustime hours are summed. For
        // example, auditnum 100, 50 recipients, accumulate 200 and 180 already sent give 230,
        // above 200, so the result is 0.
        if (u.isaudit == 1)
        {

            if (configInfo.status == 1)
            {
                parenttask.isaudit = 1;
            }
            else
            {
                if (u.auditnum < phonelength)
                {
                    parenttask.isaudit = 0;
                }
                else
                {
                    if (u.isaccumulate == 1)
                    {
                        string returnStr = new TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                        if (string.IsNullOrEmpty(returnStr))
                        {
                            returnStr = "0";
                        }
                        string returnStr2 = "0";
                        int retInt = (int.Parse(returnStr) + int.Parse(returnStr2));
                        if (retInt + phonelength > u.accumulate)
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
        // iscall is stored as 1 here whatever value the caller passed in.
        parenttask.iscall = 1;
        parenttask.mobiles = phones;
        bool isaudit = false;
        // A task left at isaudit 0 raises the waiting-for-audit alarm and mail only when
        // isAlarmSmsSendOnce is 0.
        if (parenttask.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                isaudit = true;
            }
        }
        int taskid = new BLL.TaskBLL().AddParent(parenttask);
        if (isaudit)
        {
            // The alarm text includes the new task id, so the alarm must run after AddParent has
            // returned it.
            addAlarmtask(configInfo, "", "任务编号:" + taskid + "等待审核" + configInfo.AlarmSign);
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }
        filepath = parenttask.fileurl;
        //log
        Model.Log logMode = new Model.Log();
        logMode.ip = Utils.GetIp();
        logMode.content = "提交任务" + taskid + "成功";
        logMode.userid = u.userid;
        new BLL.LogBLL().Add(logMode);

        return taskid;
    }
    /// <summary>
    /// 提交告警短信任务
    /// </summary>
    /// <param name="configInfo"></param>
    /// <param name="taskname"></param>
    /// <param name="content"></param>
    /// <returns></returns>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        // Turns the configured alarm number list into immediate alarm tasks. It returns false
        // without queueing anything when the list is missing or shorter than 5 characters.
        // Otherwise it returns true, even if no group ends up queued.
        string alarmMobile = configInfo.alarmMobile;
        if (alarmMobile == null || alarmMobile.Trim() == "" || alarmMobile.Trim().Length < 5)
        {
            return false;
        }
        alarmMobile = alarmMobile.Trim();
        // Normalisation example: "12-34 5\r\n678" becomes "12345,678". A single Replace pass on
        // ",," shortens a run of three commas only to two.
        alarmMobile = alarmMobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (alarmMobile == null || alarmMobile.Trim() == "" || alarmMobile.Trim().Length < 5) return false;
        string[] alarmArr = alarmMobile.Split(",".ToCharArray());
        // The prefixes let every number be appended as "," + number. Replacing "yd," and then "yd"
        // removes the prefix both when the group has entries and when it is empty.
        StringBuilder ydmobile = new StringBuilder("yd");
        StringBuilder ltmobile = new StringBuilder("lt");
        StringBuilder dxmobile = new StringBuilder("dx");
        foreach (string item in alarmArr)
        {
            // Each number goes to the first of the three groups whose CommonsHelper patterns it
            // matches, tested in the order lt, yd, dx. A number matching none of the patterns is
            // dropped.
            if (System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobilelt3) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobilelt5) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobilelt1) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobilelt4) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobilelt7))
            {
                ltmobile.Append(",").Append(item);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyd3) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyd5) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyd8) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyd9) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyd7) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobileyds))
            {
                ydmobile.Append(",").Append(item);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxm1) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxm2) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxm3) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxm4) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxm7) || System.Text.RegularExpressions.Regex.IsMatch(item, Common.CommonsHelper.mobiledxlt1))
            {
                dxmobile.Append(",").Append(item);
            }
        }
        ydmobile = ydmobile.Replace("yd,", "").Replace("yd", "");
        ltmobile = ltmobile.Replace("lt,", "").Replace("lt", "");
        dxmobile = dxmobile.Replace("dx,", "").Replace("dx", "");
        // A group must exceed 5 characters to be sent. Its AlarmYD value of 1 skips it; any other
        // value is used as the child task's interfaceID.
        if (!string.IsNullOrEmpty(ydmobile.ToString()) && ydmobile.ToString().Length > 5)
        {
            int itemp = 0;
            itemp = configInfo.AlarmYD;
            if (itemp != 1)
            {
                string[] itmp = ydmobile.ToString().Split(",".ToCharArray());
                string temp = writePhone(ydmobile.ToString(), 100101);
                BLL.TaskBLL tbll = new BLL.TaskBLL();
                // The parent task is stored under fixed user id 10, with isaudit 2 and isread 1,
                // and the current time as its start time.
                Model.parenttask ptmodel = new Model.parenttask();
                ptmodel.taskName = taskname;
                ptmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                ptmodel.userid = 10;
                ptmodel.msgContent = content;
                ptmodel.msgCount = itmp.Length;
                ptmodel.num = itmp.Length;
                string startime = DateTime.Now.ToString();
                ptmodel.startTime = startime;
                ptmodel.issend = 0;
                ptmodel.isaudit = 2;
                ptmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                ptmodel.isread = 1;
                ptmodel.iscall = 0;
                ptmodel.mobiles = ydmobile.ToString();
                int _taskid = tbll.AddParent(ptmodel);
                //添加到主表
                Model.task taskmodel = new Model.task();
                taskmodel.startTime = startime;
                taskmodel.mobiles = ydmobile.ToString();
                taskmodel.interfaceID = itemp;
                taskmodel.taskName = taskname;
                taskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                taskmodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                taskmodel.msgContent = content;
                taskmodel.msgCount = itmp.Length;
                taskmodel.userid = 10;
                taskmodel.priority = 5;
                taskmodel.parenttaskid = _taskid;
                taskmodel.status = 0;
                tbll.Add(taskmodel);
                // After both rows exist, the parent is marked isread 1 and issend 6 with a status
                // text, so it is treated as already split into child tasks.
                string str = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + _taskid;
                tbll.executeSql(str);
            }
        }
        // Same steps as the yd group, gated by AlarmLT. Each writePhone call takes the next shared
        // file index, so the groups never share a file.
        if (!string.IsNullOrEmpty(ltmobile.ToString()) && ltmobile.ToString().Length > 5)
        {
            int itemp = 0;
            itemp = configInfo.AlarmLT;
            if (itemp != 1)
            {
                string[] itmp = ltmobile.ToString().Split(",".ToCharArray());
                string temp = writePhone(ltmobile.ToString(), 100102);
                BLL.TaskBLL tbll = new BLL.TaskBLL();
                Model.parenttask ptmodel = new Model.parenttask();
                ptmodel.taskName = taskname;
                ptmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                ptmodel.userid = 10;
                ptmodel.msgContent = content;
                ptmodel.msgCount = itmp.Length;
                ptmodel.num = itmp.Length;
                string startime = DateTime.Now.ToString();
                ptmodel.startTime = startime;
                ptmodel.issend = 0;
                ptmodel.isaudit = 2;
                ptmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                ptmodel.isread = 1;
                ptmodel.iscall = 0;
                ptmodel.mobiles = ltmobile.ToString();
                int _taskid = tbll.AddParent(ptmodel);
                //添加到主表
                Model.task taskmodel = new Model.task();
                taskmodel.startTime = startime;
                taskmodel.mobiles = ltmobile.ToString();
                taskmodel.interfaceID = itemp;
                taskmodel.taskName = taskname;
                taskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                taskmodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                taskmodel.msgContent = content;
                taskmodel.msgCount = itmp.Length;
                taskmodel.userid = 10;
                taskmodel.priority = 5;
                taskmodel.parenttaskid = _taskid;
                taskmodel.status = 0;
                tbll.Add(taskmodel);
                string str = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + _taskid;
                tbll.executeSql(str);
            }
        }
        // Same steps again for the dx group, gated by AlarmDX.
        if (!string.IsNullOrEmpty(dxmobile.ToString()) && dxmobile.ToString().Length > 5)
        {
            int itemp = 0;
            itemp = configInfo.AlarmDX;
            if (itemp != 1)
            {
                string[] itmp = dxmobile.ToString().Split(",".ToCharArray());
                string temp = writePhone(dxmobile.ToString(), 100103);
                BLL.TaskBLL tbll = new BLL.TaskBLL();
                Model.parenttask ptmodel = new Model.parenttask();
                ptmodel.taskName = taskname;
                ptmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                ptmodel.userid = 10;
                ptmodel.msgContent = content;
                ptmodel.msgCount = itmp.Length;
                ptmodel.num = itmp.Length;
                string startime = DateTime.Now.ToString();
                ptmodel.startTime = startime;
                ptmodel.issend = 0;
                ptmodel.isaudit = 2;
                ptmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                ptmodel.isread = 1;
                ptmodel.iscall = 0;
                ptmodel.mobiles = dxmobile.ToString();
                int _taskid = tbll.AddParent(ptmodel);
                //添加到主表
                Model.task taskmodel = new Model.task();
                taskmodel.startTime = startime;
                taskmodel.mobiles = dxmobile.ToString();
                taskmodel.interfaceID = itemp;
                taskmodel.taskName = taskname;
                taskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + temp;
                taskmodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + temp;
                taskmodel.msgContent = content;
                taskmodel.msgCount = itmp.Length;
                taskmodel.userid = 10;
                taskmodel.priority = 5;
                taskmodel.parenttaskid = _taskid;
                taskmodel.status = 0;
                tbll.Add(taskmodel);
                string str = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + _taskid;
                tbll.executeSql(str);
            }
        }
        return true;
    }

    /// <summary>
    /// 计算短信计费条数（国际包）
    /// </summary>
    /// <param name="contentLength">内容长度</param>
    /// <param name="telNum">号码数量</param>
    /// <returns>短信条数</returns>
    public static int telcount(int contentLength, int telNum)
    {
        // Tiered count per number: up to 60 characters is 1, 61–114 is 2, 115–168 is 3, 169–222 is
        // 4, and anything longer is 5. For example, 120 characters to 3 numbers gives 9.
        int count = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            count = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            count = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            count = telNum * 4;
        }
        else if (contentLength > 222)
        {
            count = telNum * 5;
        }
        return count;
    }
    /// <summary>
    /// 计算短信计费条数（国内包）
    /// </summary>
    /// <param name="contentLength">短信内容长度</param>
    /// <param name="firstLength">首条片长度</param>
    /// <param name="phonelength">号码数量</param>
    /// <returns>需要发送的总条数</returns>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A firstLength of 3 or less falls back to 70, and a non-positive length is billed as 1
        // character. Text that fits firstLength costs one unit per number. Longer text is split
        // into segments of firstLength-3 characters. For example, 140 characters with firstLength
        // 70 gives ceil(140/67) = 3 per number. A phonelength of 0 always yields 0.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int count = phonelength;

        int couNum = firstLength - 3;

        if (contentLength <= firstLength)
        {
            count = phonelength;
        }
        else
        {
            count = Convert.ToInt32(Math.Ceiling(contentLength * 1.0 / couNum)) * phonelength;
        }
        return count;
    }
    /// <summary>
    /// 写入号码文件
    /// </summary>
    /// <param name="phones">号码字符串</param>
    /// <returns>文件名</returns>
    private string writePhone(string phones, int rondom)
    {

        // The Application lock makes the read-increment-write of the shared "txtIndex" counter
        // atomic, so concurrent requests never get the same file index. The counter wraps from
        // 9999999 back to 1. The key must already hold an int, because unboxing a missing value
        // throws.
        int txtIndex = 0;
        this.Application.Lock();
        this.Application["txtIndex"] = (int)this.Application["txtIndex"] + 1;
        if ((int)this.Application["txtIndex"] > 9999999)
        {
            this.Application["txtIndex"] = 1;
        }
        txtIndex = (int)this.Application["txtIndex"];
        this.Application.UnLock();
        string path = PubConstant.Path + "clientsite\\sendfile\\";
        // The file name comes only from the counter value through Utils.GetSaveFilePath.
        string filename = Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(filename + ":" + txtIndex);
        // FileMode.Create overwrites any existing file with that name. StreamWriter writes with
        // its default UTF-8 encoding, and closing the writer also closes the stream.
        FileStream fs = new FileStream(path + filename, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return filename;

    }

    public static string GetSaveFilePathLog(int rondom)
    {
        // The name is "log" plus a timestamp plus rondom plus ".txt". The hh format is the 12-hour
        // clock hour.
        DateTime CurrentTime = DateTime.Now;
        return "log" + CurrentTime.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    //获取计费类型
    private static string getPayInfo(int payinfo)
    {
        // Only payinfo 0 maps to prepaid; every other value reports postpaid.
        string pay = "";
        if (payinfo == 0)
        {
            pay = "预付费";
        }
        else
        {
            pay = "后付费";
        }
        return pay;
    }

    public bool ispass(string str)
    {
        return true;
    }

    public string checkMyKeyword(int userid, string content, Dictionary<Int64, Dictionary<int, object>> mykeyword)
    {
        // mykeyword maps an interface id to its rules: inner key 0 holds a comma-separated string
        // of plain words, and key 1 holds a prepared RegexpTester. The global entry -1 is checked
        // first, then each of the user's interfaces. The first hit is returned, and "" means
        // nothing matched.
        if (mykeyword.ContainsKey(-1))
        {
            Dictionary<int, object> keywordInfo = mykeyword[-1];
            if (keywordInfo.ContainsKey(0))
            {
                string keyWord = keywordInfo[0].ToString();
                string[] arrKeyWord = keyWord.Split(",".ToCharArray());
                foreach (string temp in arrKeyWord)
                {
                    // Trim is used only to skip blank words. Matching uses the word as stored, so
                    // " a" must appear with its space to match.
                    if (!string.IsNullOrEmpty(temp.Trim()))
                    {
                        if (content.IndexOf(temp) != -1)
                        {
                            return temp;
                        }
                    }
                }
            }
            else
            {
                // Missing rule sets are only logged, and the check carries on with the next
                // source.
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            //检测正则屏蔽词
            if (keywordInfo.ContainsKey(1))
            {
                RegexpTester objReg = (RegexpTester)keywordInfo[1];
                string strReturn = objReg.MatchReturnStr(content);
                if (strReturn != "")
                {
                    return strReturn;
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
        UserBLL buss = new UserBLL();
        // The user's interface list is read from the database on every call, and its order decides
        // which interface's rules are tried first.
        List<Model.userinterface> list = buss.GetInterfaceList(" userid=" + userid);
        foreach (Model.userinterface item in list)
        {
            int id = item.interfaceid;
            if (mykeyword.ContainsKey(id))
            {
                Dictionary<int, object> keywordInfo = mykeyword[id];
                if (keywordInfo.ContainsKey(0))
                {
                    string keyWord = keywordInfo[0].ToString();
                    string[] arrKeyWord = keyWord.Split(",".ToCharArray());
                    foreach (string temp in arrKeyWord)
                    {
                        if (!string.IsNullOrEmpty(temp.Trim()))
                        {
                            if (content.IndexOf(temp) != -1)
                            {
                                return temp;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + id + "中未找到普通屏蔽词");
                }
                //检测正则屏蔽词
                if (keywordInfo.ContainsKey(1))
                {
                    RegexpTester objReg = (RegexpTester)keywordInfo[1];
                    string strReturn = objReg.MatchReturnStr(content);
                    if (strReturn != "")
                    {
                        return strReturn;
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + id + "中未找到正则屏蔽词");
                }
            }
            else
            {
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + id);
            }
        }
        return "";
    }


    /// <summary>
    /// 点对点短信
    /// </summary>
    /// <param name="p2pdic2"></param>
    /// <param name="mobiles"></param>
    /// <param name="contents"></param>
    /// <param name="phonecount"></param>
    /// <param name="isbad"></param>
    /// <param name="msgcount"></param>
    /// <param name="u"></param>
    /// <param name="extno"></param>
    /// <param name="startTime"></param>
    /// <returns></returns>
    private string sendp2p(Dictionary<string, string> p2pdic2, string mobiles, string contents, int phonecount, int isbad, int msgcount, user u, string extno, string startTime)
    {
        // Runs the same count-limit and balance checks as send, but with the caller's counts:
        // phonecount is the number of valid messages and msgcount the billed units. Replies are
        // built with CreateResponseXml, and exceptions become a "Faild" reply.
        try
        {
            string mobilenumber = "";
            string countnumber = "";
            string telephonenumber = "";

            if (Request["mobilenumber"] != null)
            {
                mobilenumber = Request["mobilenumber"];
            }

            if (Request["countnumber"] != null)
            {
                countnumber = Request["countnumber"];
            }

            if (Request["telephonenumber"] != null)
            {
                telephonenumber = Request["telephonenumber"];
            }
            Model.config configInfo = getConfigInfo();
            if (configInfo.UseMinMax != 0)
            {

                int minVal = 0;
                int maxVal = 0;

                if (configInfo.UseMinMax == 1)
                {

                    minVal = u.MinNum;
                    maxVal = u.MaxNum;
                }
                else
                {
                    minVal = configInfo.MinNum;
                    maxVal = configInfo.MaxNum;
                }

                if (minVal != 0 && phonecount < minVal)
                {
                    return BLL.CreateResponseXml.getSendStatusXml("Faild", "提交号码数小于最小号码数" + minVal + "，请增加号码后提交", 0, "0", "0");
                }
                if (maxVal != 0 && phonecount > maxVal)
                {
                    return BLL.CreateResponseXml.getSendStatusXml("Faild", "提交号码数大于最大号码数" + maxVal + "，请减少号码后提交", 0, "0", "0");
                }
            }
            if (u.payinfo == 0)
            {
                if (msgcount > (u.point - u.isusedpoint))
                {
                    return BLL.CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
                }
            }
            int iscallValue = 0;
            if (!string.IsNullOrEmpty(u.iscall)) { iscallValue = int.Parse(u.iscall); }
            string filepath = "";
            // mobiles still carries the "phone" prefix, and contents (the tab-separated file body)
            // becomes the text written to the number file. The constant 2 passed as romdom goes on
            // to writePhone.
            int taskid = addparenttaskp2p(mobiles.ToString(), contents, phonecount, u, 2, isbad + "", iscallValue, startTime, msgcount, extno, out filepath);
            if (taskid > 0)
            {
                return BLL.CreateResponseXml.getSendStatusXml("Success", "ok", u.point - u.isusedpoint - msgcount, taskid + "", phonecount + "");
            }
            else
            {
                return BLL.CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid + "", phonecount + "");
            }
        }
        catch (Exception ex)
        {
            return BLL.CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, "0", "0");
        }
    }
    private int addparenttaskp2p(string mobiles, string phones, int phonelength, Model.user u, int romdom, string isbad, int iscall, string startime, int number, string extno, out string filepath)
    {
        // The whole body is guarded. On an exception the error is logged and taskidtemp is
        // returned, which is 0 if AddParent had not yet completed, so sendp2p reports a failure.
        // filepath is still assigned on every path.
        string filepathtemp = "";
        int taskidtemp = 0;
        try
        {
            string voucherSql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-"
                            + number + ","
                            + u.userid + ","
                            + u.userid + ",'"
                            + (u.company + "").Replace("'", "''") + "','消费',0,"
                            + (u.point - u.isusedpoint - number) + ","
                            + u.userid + ")";
            BLL.TaskBLL tasksql = new BLL.TaskBLL();
            tasksql.UpdateSql(voucherSql);
            this.Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
            filepathtemp = writePhone(phones, romdom);
            string url = Request.Url.AbsoluteUri;
            string path = Request.Url.AbsolutePath;
            url = url.Replace(path, "");
            Model.parenttask parenttask = new Model.parenttask();
            parenttask.taskName = "";
            parenttask.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepathtemp;
            parenttask.userid = u.userid;
            // The task stores a fixed placeholder instead of message text, since the per-number
            // texts live in the file. The accumulation query below filters on this same
            // placeholder, so it sums all of the user's p2p tasks in the time window.
            parenttask.msgContent = "--点对点接口短信，短信内容请查看号码文件！";
            parenttask.msgCount = phonelength;
            parenttask.num = number;
            parenttask.Extno = extno;
            // isbad "1" is remapped to "2" before being parsed into issend. The caller passes 0,
            // which gives an issend of 0.
            if (isbad == "1")
            {
                isbad = "2";
            }
            if (string.IsNullOrEmpty(startime))
            {
                startime = DateTime.Now.ToString();
            }
            parenttask.startTime = startime;
            parenttask.issend = int.Parse(isbad);
            parenttask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepathtemp;
            parenttask.isread = 0;
            parenttask.isP2p = 1;//这个字段用来标识点对点短信，与配置文件无关
            Model.config configInfo = getConfigInfo();
            // Same audit decision as addparenttask, except that the accumulation total comes only
            // from the placeholder-content query.
            if (u.isaudit == 1)
            {

                if (configInfo.status == 1)
                {
                    parenttask.isaudit = 1;
                }
                else
                {
                    if (u.auditnum < phonelength)
                    {
                        parenttask.isaudit = 0;
                    }
                    else
                    {
                        if (u.isaccumulate == 1)
                        {
                            string returnStr = new TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='--点对点接口短信，短信内容请查看号码文件！' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                            if (string.IsNullOrEmpty(returnStr))
                            {
                                returnStr = "0";
                            }
                            int retInt = (int.Parse(returnStr));
                            if (retInt + phonelength > u.accumulate)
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
            parenttask.iscall = 1;
            //去掉phone和逗号
            mobiles = mobiles.Replace("phone,", "").Replace("phone", "");
            parenttask.mobiles = mobiles;
            int taskid = new BLL.TaskBLL().AddParent(parenttask);
            taskidtemp = taskid;
            // Unlike addparenttask, a held p2p task always raises the alarm without checking
            // isAlarmSmsSendOnce. The alarm text has no AlarmSign, and the mail names the company.
            if (parenttask.isaudit == 0)
            {
                addAlarmtask(configInfo, "", "任务编号:" + taskid + "等待审核");
                SmtpMail.SendMail(configInfo, u.company + ",数量：" + phonelength, "点对点短信");
            }
            filepathtemp = parenttask.fileurl;
            //log
            Model.Log logMode = new Model.Log();
            logMode.ip = Utils.GetIp();
            logMode.content = "提交任务" + taskid + "成功";
            logMode.userid = u.userid;
            new BLL.LogBLL().Add(logMode);
        }
        catch (Exception ex)
        {
            LogsHelper.Error("——addparenttaskp2p——sr-" + ex.Message);
            LogsHelper.Error("——addparenttaskp2p——sr-" + ex.Source);
            LogsHelper.Error("——addparenttaskp2p——sr-" + ex.ToString());
        }
        filepath = filepathtemp;
        return taskidtemp;
    }
}
