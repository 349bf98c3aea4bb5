/*
 * Serves an SMS platform's HTTP interface: the "action" request value picks between sending a
 * message, reading the balance, checking text against blocked words and changing the password, and
 * any other value gets a "参数错误" reply. Each action looks the user up by account, password and
 * userid through UserBLL, then runs its checks in order, writing a failure reply and ending the
 * response at the first one that fails. A send passes through signature placement, length and
 * blocked-word checks, then send works out the billed count and addparenttask records a voucher
 * row, writes the numbers to a file through writePhone and stores a parent task, raising alarm
 * tasks through addAlarmtask when the task must wait for review. writePhone names its files from
 * the application-wide "txtIndex" counter, so every request shares it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Model;
using BLL;
using System.Text;
using System.IO;
using Common;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public partial class smsJson : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Typed view of the request's profile; the cast throws if the configured profile is of another
    /// type.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    /// <summary>
    /// Typed view of the running application object, cast to the site's global application class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Reads the three credentials once for every action. Response.End stops the page by throwing
    /// ThreadAbortException, so a failed check never lets later code run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            // A missing action becomes "" so the Equals calls below can't throw, and it falls
            // through to the final "参数错误" reply.
            action = "";
        }
        string userid = Request["userid"];
        string account = Request["account"];
        string password = Request["password"];
        // The content type is set before Clear, and Clear drops anything already buffered, so the
        // reply holds only what the branches write.
        Response.ContentType = "text/json";
        Response.Charset = "UTF-8";
        Response.Clear();
        //发送短信
        if (action.Equals("send"))
        {
            string mobile = Request["mobile"];
            string content = Request["content"];
            string sendTime = Request["sendTime"];
            string taskname = Request["taskname"];
            string extno = Request["extno"];
            string iscall = Request["iscall"];
            // An empty send time is kept as ""; addparenttask later turns it into the current
            // time.
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
			string sendResult = "";
			string rt;
			string signStr = "";
            int Position = 0;
            // Credentials are checked first, before any of the content or number rules.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            // Content and numbers are screened by DataSecurity.checkSqlStr here, before their
            // emptiness checks further down.
            if (DataSecurity.checkSqlStr(content) == false)
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            if (DataSecurity.checkSqlStr(mobile) == false)
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            // The extension number is optional; when given it is trimmed, then must be at most 15
            // characters and pass DataValidate.IsNumber.
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 15)
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "扩展子号不能超过15位数字", 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
                if (!DataValidate.IsNumber(extno))
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
            }

            // The enterprise id must be numeric before it reaches the user lookup.
            if (!DataValidate.IsNumber(userid))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            UserBLL bll = new BLL.UserBLL();
            // All three values must match one user; null means no match and the next check ends
            // the request.
            Model.user u = bll.GetModel(account, password, userid);//account, password, userid
            if (u == null)
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            // When the user is bound to an address, the caller's address must equal valiipaddruse
            // exactly as a string; an empty valiipaddruse lets any address through.
            if (u.valiipaddr == 1)//客户是否限制了访问地址
            {
                if ((!string.IsNullOrEmpty(u.valiipaddruse)) && (!Request.UserHostAddress.Equals(u.valiipaddruse)))
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
            }
            // ispass returns true for every input, so this branch does not reject with the code as
            // written.
            if (!ispass(password))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            if (string.IsNullOrEmpty(mobile))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "短信号码不能为空", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }

            // Position decides where a signature must sit: 2 means at the start, 1 at the end, and
            // 0 or 4 anywhere. Config MustSign 2 takes sendForceSignLocs 1, 2 or 3 and maps any
            // other value to 4; MustSign 1 and a missing config give 3; any other MustSign leaves
            // 0.
            Model.config config = getConfigInfo();
            Position = 0;
            if (config != null)
            {
                if (config.MustSign == 2)
                {
                    if (config.sendForceSignLocs == 1)
                    {
                        Position = 1;
                    }
                    else if (config.sendForceSignLocs == 2)
                    {
                        Position = 2;
                    }
                    else if (config.sendForceSignLocs == 3)
                    {
                        Position = 3;
                    }
                    else
                    {
                        Position = 4;
                    }
                }
                else if (config.MustSign == 1)
                {
                    Position = 3;
                }

            }
            else
            {
                Position = 3;
            }
            // Position 3 defers to the user: user sendForceSignLocs 2 gives 2, 1 gives 1, anything
            // else 0. For example config MustSign 1 with user locs 2 ends at 2, start of message.
            if (Position == 3)
            {
                if (u.sendForceSignLocs == 2)
                {
                    Position = 2;
                }
                else if (u.sendForceSignLocs == 1)
                {
                    Position = 1;
                }
                else
                {
                    Position = 0;
                }
            }
            // Forced signature: only the first non-empty line of forceSign is used, since the
            // split treats CR and LF each as a separator. For "【A】\r\n【B】" signStr is "【A】". It is
            // prepended when Position is 2 and appended in every other case.
            if (u.sendForceSign == 1)//是否强制签名
            {

                if (!string.IsNullOrEmpty(u.forceSign))
                {
                    string[] signArr = u.forceSign.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    signStr = signArr[0];
                }
                else
                {
                    // An empty or null forceSign is kept as is, and concatenating it leaves the
                    // content unchanged.
                    signStr = u.forceSign;
                }
                if (Position == 2)
                {
                    content = signStr + content;
                }
                else
                {
                    content = content + signStr;
                }
            }
            // The bracket rule applies when config demands it for all (MustSign 2) or config 1
            // defers to a user who has MustSign 1; a missing config skips it.
            if (config != null && (config.MustSign == 2 || (config.MustSign == 1 && u.MustSign == 1)))
            {//必带签名
                string sendResultmsg = "";
                string sgin = "";
                // This first pattern finds any 【…】 anywhere; the greedy .* spans from the first 【
                // to the last 】 on one line. An empty result is treated as no match.
                RegexpTester rtgin = new Common.RegexpTester();
                rtgin.Add(@"【.*】");
                sgin = rtgin.MatchReturnStr(content);

                RegexpTester rtcontent = new Common.RegexpTester();
                // The second pattern is anchored by Position: ^ for start, $ for end, unanchored
                // otherwise, with a matching error text.
                if (Position == 2)
                {
                    rtcontent.Add(@"^【.*】");
                    sendResultmsg = "短信开头必须带【】格式签名";
                }
                else if (Position == 1)
                {
                    rtcontent.Add(@"【.*】$");
                    sendResultmsg = "短信结尾必须带【】格式签名";
                }
                else
                {
                    rtcontent.Add(@"【.*】");
                    sendResultmsg = "短信必须带【】格式签名";
                }
                // Content with no bracketed signature at all fails here, before any automatic
                // repositioning is tried.
                if (string.IsNullOrEmpty(sgin))
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", sendResultmsg, 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
                // A signature exists but sits in the wrong place; it is moved only when config
                // sendForceSignAuto is 1, or 2 and the user's setting is 1, and otherwise the send
                // fails.
                rt = rtcontent.MatchReturnStr(content);
                if (rt == "")
                {
                    if (config.sendForceSignAuto == 1 || (config.sendForceSignAuto == 2 && u.sendForceSignAuto == 1))
                    {//强制签名位置
                        if (Position == 1)
                        {
                            // End required: a leading signature is swapped to the end, "【A】hi"
                            // becomes "hi【A】". If the content doesn't start with a signature the
                            // regex doesn't match and the text goes on unchanged.
                            string rehead = @"^(【.*】)([\s\S]*)$";
                            string rehheadPeplaceStr = "$2$1";
                            content = Regex.Replace(content, rehead, rehheadPeplaceStr);
                        }
                        else if (Position == 2)
                        {
                            // Start required: a trailing signature is moved to the front, "hi【A】"
                            // becomes "【A】hi". [\s\S] lets the body span line breaks, which .
                            // alone would not.
                            string rehead = @"^([\s\S]*)(【.*】)$";
                            string rehheadPeplaceStr = "$2$1";
                            content = Regex.Replace(content, rehead, rehheadPeplaceStr);
                        }
                    }
                    else
                    {
                        sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", sendResultmsg, 0, "0", "0");
                        Response.Write(sendResult);
                        Response.End();
                    }
                }
            }
            // Checked again because the signature steps above rewrote the content.
            if (string.IsNullOrEmpty(content))
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }

            // Long-message accounts are limited by the platform's smslongs, others by the
            // account's own smslong. Length counts UTF-16 characters, and any signature added
            // above is included.
            if (u.islongsms == 1)//是否允许长短信
            {
                if (content.Length > config.smslongs)
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "短信内容不能大于" + config.smslongs + "字符", 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
            }
            else
            {
                if (content.Length > u.smslong)
                {
                    sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, "0", "0");
                    Response.Write(sendResult);
                    Response.End();
                }
            }
            // getMyKeyword supplies blocked words keyed by interface id, -1 being the global set;
            // checkMyKeyword returns the first hit or "".
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string keywordresullt = checkMyKeyword(u.userid, content, mykeyword);
            if (keywordresullt != "")
            {
                sendResult = BLL.CreateResponseJson.getSendStatusJson("Faild", "包含屏蔽词：" + keywordresullt, 0, "0", "0");
                Response.Write(sendResult);
                Response.End();
            }
            // CRLF separators become commas and single quotes are dropped before counting; bare LF
            // is left as it is.
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");
            // send builds the whole JSON reply, success or failure, and this branch writes it
            // unchanged.
            sendResult = send(mobile, content, u, extno, sendTime);
            Response.Write(sendResult);
            Response.End();
            return;
        }
        else if (action.Equals("overage"))//余额查询
        {
            // Balance query: same credential steps as send, then replies with the pay-mode label,
            // the remaining points (point minus isusedpoint) and the total points.
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseJson.getOverageStatusJson("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(result);
                Response.End();
            }
            UserBLL bll = new BLL.UserBLL();
            Model.user u = bll.GetModel(account, password, userid);
            if (u == null)
            {
                result = BLL.CreateResponseJson.getOverageStatusJson("Faild", "用户名或密码错误", "", "0", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseJson.getOverageStatusJson("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", "", "0", "0");
                Response.Write(result);
                Response.End();
            }
            result = BLL.CreateResponseJson.getOverageStatusJson("Sucess", "", getPayInfo(u.payinfo), (u.point - u.isusedpoint) + "", u.point + "");
            Response.Write(result);
            Response.End();
            return;
        }
        else if (action.Equals("checkkeyword"))//屏蔽词检测
        {
            // Blocked-word check: authenticates, screens and requires content, then always replies
            // Success with either a "none" text or the word found.
            string content = Request["content"];
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "用户名或密码不能为空", "0");
                Response.Write(result);
                Response.End();
            }
            UserBLL bll = new BLL.UserBLL();
            Model.user u = bll.GetModel(account, password, userid);
            if (u == null)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", "0");
                Response.Write(result);
                Response.End();
            }
            if (DataSecurity.checkSqlStr(content) == false)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "检测内容包含sql注入字符", content);
                Response.Write(result);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "检测内容不能为空", "");
                Response.Write(result);
                Response.End();
            }
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string keywordresullt = checkMyKeyword(u.userid, content, mykeyword);
            string checkresult = "没有包含屏蔽词";
            if (keywordresullt != "")
            {
                checkresult = "包含屏蔽字符：" + keywordresullt;
            }
            result = BLL.CreateResponseJson.getCheckWordStatusXml("Success", checkresult, content);
            Response.Write(result);
            Response.End();
            return;
        }

        else if (action.Equals("changespwd"))//客户修改密码
        {
            // Password change: the current password is the authenticating one, so it is checked
            // again for emptiness and checkSqlStr after the lookup.
            string result = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "用户名,密码或用户ID不能为空", "0");
                Response.Write(result);
                Response.End();
            }
            UserBLL bll = new BLL.UserBLL();
            Model.user u = bll.GetModel(account, password, userid);
            if (u == null)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(result);
                Response.End();
            }
            if (!ispass(password))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", "0");
                Response.Write(result);
                Response.End();
            }
            if (string.IsNullOrEmpty(password))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "原密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            if (DataSecurity.checkSqlStr(password) == false)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "原密码包含sql注入字符", password);
                Response.Write(result);
                Response.End();
            }
            // New and confirm passwords must each be non-empty, pass checkSqlStr and be equal
            // before anything is written.
            string newpwd = Request["newpwd"];
            string renewpwd = Request["renewpwd"];
            if (string.IsNullOrEmpty(newpwd))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "新密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            if (DataSecurity.checkSqlStr(newpwd) == false)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "新密码包含sql注入字符", newpwd);
                Response.Write(result);
                Response.End();
            }
            if (string.IsNullOrEmpty(renewpwd))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "确认密码不能为空", "");
                Response.Write(result);
                Response.End();
            }
            if (DataSecurity.checkSqlStr(renewpwd) == false)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "确认密码包含sql注入字符", renewpwd);
                Response.Write(result);
                Response.End();
            }
            if (!newpwd.Equals(renewpwd))
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "确认密码和新密码输入不一致，请确认", "");
                Response.Write(result);
                Response.End();
            }
            // The update object carries only userid and the new password; UpdatePass returning
            // more than 0 is taken as success.
            Model.user updateuser = new user();
            updateuser.userid = u.userid;
            updateuser.password = newpwd;
            if (bll.UpdatePass(updateuser) > 0)
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Success", "密码修改成功", "");
            }
            else
            {
                result = BLL.CreateResponseJson.getCheckWordStatusXml("Faild", "密码修改失败", "");
            }
            Response.Write(result);
            Response.End();
            return;
        }
        // Reached only when no branch above matched the action.
        string defualt = BLL.CreateResponseJson.getSendStatusJson("Faild", "参数错误", 0, "0", "0");
        Response.Write(defualt);
        Response.End();
    }

    private string checkKeyword(string content, string userid)
    {
        // Builds the blocked-word lists straight from the database: the global row (InterfaceID -1
        // or null) plus the rows for each interface linked to the user. The reply stays "没有包含屏蔽词"
        // when nothing matches.
        string checkresult = "没有包含屏蔽词";
        KeyWordBLL kbll = new BLL.KeyWordBLL();
        long uid;
        // A non-numeric userid leaves uid at 0 and the query runs with it.
        long.TryParse(userid, out uid);
        string where = @"InterfaceID in (select interfaceId from tbl_userinterface " +
                                           " where userid=" + uid + ")";
        List<keyword> ks = kbll.GetModelList(where);
        Model.keyword gk = new BLL.KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string keyWord = "";
        string keyWordz = "";
        if (gk != null)
        {
            keyWord = gk.keywordinfo;
            keyWordz = gk.keywordz;
        }
        if (ks != null && ks.Count > 0)
        {
            foreach (keyword k in ks)
            {
                // Plain words are joined with commas and regex patterns with newlines, so both
                // lists split back into single entries.
                keyWord += "," + k.keywordinfo;
                keyWordz += "\n" + k.keywordz;
            }
        }
        if (!string.IsNullOrEmpty(keyWord.Trim()))
        {
            // Full-width commas are normalised so either comma separates words.
            keyWord = keyWord.Replace("，", ",");//替换掉中文逗号	
            string[] keys = keyWord.Split(",".ToCharArray());
            foreach (string item in keys)
            {
                // The loop doesn't stop at a hit, so the last matching plain word is the one
                // reported.
                if (!string.IsNullOrEmpty(item) && content.IndexOf(item) != -1)
                {
                    checkresult = "包含屏蔽字符：" + item;
                }
            }
        }
        if (!string.IsNullOrEmpty(keyWordz.Trim()))
        {
            string[] keysz = keyWordz.Split("\n".ToCharArray());
            RegexpTester tester = new RegexpTester();
            foreach (string itemZ in keysz)
            {
                if (!string.IsNullOrEmpty(itemZ.Trim()))
                {
                    tester.Add(itemZ);
                }
            }
            // A regex hit overrides any plain-word result, since it is assigned afterwards.
            string result = tester.MatchReturnStr(content);
            if (result != "")
            {
                checkresult = "包含屏蔽字符：" + result;
            }
        }
        return checkresult;
    }


    private string send(string mobile, string content, Model.user u, string extno, string startime)
    {
        try
        {
            string mobilenumber = Request["mobilenumber"];//提交的短信号码数量 
            string countnumber = Request["countnumber"];//根据规则计算的扣费条数（根据内容长度变化）
            string telephonenumber = Request["telephonenumber"];//去重后的有效号码
            // The caller has already rejected an empty mobile, so Substring has at least one
            // character; one trailing comma is cut, "a,b," becomes "a,b".
            string phonefile = mobile.Substring(mobile.Length - 1);
            if (phonefile.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            // The count includes every comma-separated entry, duplicates and empty entries
            // included.
            string[] phonearray = mobile.Split(",".ToCharArray());
            int phonelength = phonearray.Length;
            // Billed count from mobilecount: messages per number times numbers.
            int number = mobilecount(content.Length, u.smslong, phonelength);//本条提交需要扣费的条数。

            Model.config configInfo = getConfigInfo();

            // UseMinMax 0 turns count limits off, 1 uses the account's limits, any other value the
            // platform's; a limit of 0 means no bound on that side.
            if (configInfo.UseMinMax != 0)
            {
                int minnum = 0, maxnum = 0;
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
                if (minnum != 0 && phonearray.Length < minnum)
                {
                    return BLL.CreateResponseJson.getSendStatusJson("Faild", "提交号码数小于最小号码数" + minnum + "，请增加号码后提交", 0, "0", "0");
                }
                if (maxnum != 0 && phonearray.Length > maxnum)
                {
                    return BLL.CreateResponseJson.getSendStatusJson("Faild", "提交号码数大于最大号码数" + maxnum + "，请减少号码后提交", 0, "0", "0");
                }
            }
            // Prepaid accounts (payinfo 0) need the billed count within remaining points; with 10
            // points left and 12 billed, the send fails. Other pay modes skip this check.
            if (u.payinfo == 0 && number > u.point - u.isusedpoint)
            {
                return BLL.CreateResponseJson.getSendStatusJson("Faild", "账户余额不足，请充值！", 0, "0", "0");
            }
            else
            {
                int iscalls = 0;
                if (!string.IsNullOrEmpty(u.iscall))
                {
                    // int.Parse throws on a non-numeric iscall; the catch below turns that into a
                    // failure reply.
                    iscalls = int.Parse(u.iscall);
                }
                string filepath = "";
                int res = addparenttask(mobile, phonearray, content, u, phonearray.Length, u.userid, extno, iscalls, startime, number, out filepath);
                if (res > 0)
                {
                    int scar = phonearray.Length;//提交号码数量
                    // The balance in the reply is computed from the user as loaded at the start of
                    // the request minus this charge; res is the new task id.
                    return BLL.CreateResponseJson.getSendStatusJson("Success", "ok", u.point - u.isusedpoint - number, res + "", phonearray.Length.ToString());
                }
                else
                {
                    return BLL.CreateResponseJson.getSendStatusJson("Faild", "程序异常，请重试或联系客服！1", 0, res + "", phonearray.Length.ToString());
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception becomes a failure reply that includes the exception message.
            return BLL.CreateResponseJson.getSendStatusJson("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, "0", "0");
        }
    }

    /// <summary>
    /// Order matters here: the voucher row goes in first, then the number file, then the parent
    /// task, then any alarm and a log entry. The return value is the id from AddParent; the out
    /// filepath ends up as the full local file path.
    /// </summary>
    private int addparenttask(string phones, string[] phonearray, string content, Model.user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, out string filepath)//用于构造实际数据库，创建任务
    {
        // The voucher stores the charge as a negative amount and the balance after it; the company
        // name has its quotes doubled for the SQL text.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
        TaskBLL bll6 = new BLL.TaskBLL();
        bll6.UpdateSql(sql);
        // writePhone returns a path relative to the sendfile folder, used to build both the URL
        // and the local path below.
        filepath = writePhone(phones, romdom);
        string serverport = Request.Url.AbsoluteUri;
        string vitualPath = Request.Url.AbsolutePath;
        serverport = serverport.Replace(vitualPath, "");//去除虚拟路径名称，剩下的便是服务器端口地址
        Model.parenttask ut = new Model.parenttask();
        ut.taskName = "";
        ut.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
        ut.userid = u.userid;
        ut.msgContent = content;
        ut.msgCount = phonelength;
        ut.num = number;
        ut.Extno = extno;
        // Empty start time means now, in the server culture's default format.
        if (string.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        ut.startTime = startime;
        ut.issend = 0;
        ut.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        ut.isread = 0;
        Model.config configInfo = getConfigInfo();
        // Review state: 0 is pending, 1 in review and 2 approved, as the inline note lists.
        // Accounts that need review go to 1 when config status is 1, to 0 when the number count
        // exceeds auditnum, and otherwise on to the accumulation check. Accounts without review go
        // to 1.
        if (u.isaudit == 1)
        {
            if (configInfo.status == 1)
            {//如果全局表示定的话 直接为审核中 2016-06-15
                ut.isaudit = 1;
            }
            else if (u.auditnum < phonelength)//按照客户表示定设置自动审核 客户自动审核设置
            {
                int isaudit = 0;
                ut.isaudit = isaudit;
            }
            else
            {
                if (u.isaccumulate == 1)//客户是否累加时间段累加提交条数
                {
                    TaskBLL bll3 = new TaskBLL();
                    // Sums msgcount of this user's tasks with identical content created in the
                    // last previoustime hours; ISNULL makes it 0 when there are none.
                    string resh = bll3.GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                    if (string.IsNullOrEmpty(resh))
                    {
                        resh = "0";
                    }
                    string time = "0";

                    // time is always "0", so the sum is the earlier count alone.
                    int accumulatedCount = int.Parse(resh) + int.Parse(time);//累加间隔时间内本次后的条数和
                    // Example: accumulate 500, 450 already sent in the window, 100 now gives 550 >
                    // 500, so the task waits for review.
                    if ((accumulatedCount + phonelength) > u.accumulate)
                    {
                        int isaudit = 0;
                        ut.isaudit = isaudit;//如果累积条数大于预设的自动审核条数 ？待审核 ，1审核中，2审核通过，-1审核失败
                    }
                    else
                    {
                        ut.isaudit = 1;
                    }
                }
                else
                {
                    ut.isaudit = 1;
                }
            }
        }
        else
        {
            ut.isaudit = 1;
        }
        ut.iscall = 1;
        ut.mobiles = phones;

        // Alarm is raised only for a pending task and only when isAlarmSmsSendOnce is 0.
        bool alarmmessage = false;
        if (ut.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                alarmmessage = true;
            }
            else
            {
                int c3 = configInfo.isAlarmSmsSendOnce;
            }
        }
        TaskBLL bll = new BLL.TaskBLL();
        int part = bll.AddParent(ut);
        // The alarm runs after AddParent so its text can carry the new task number; an email goes
        // out as well through SmtpMail.
        if (alarmmessage)
        {
            addAlarmtask(configInfo, "", "任务编号:" + part + "等待审核" + configInfo.AlarmSign);
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }
        // Replaces the relative path from writePhone with the full local path for the out value.
        filepath = ut.fileurl;
        Model.Log ml = new Model.Log();
        ml.ip = Utils.GetIp();
        ml.content = "提交任务" + part + "成功";
        ml.userid = u.userid;
        new BLL.LogBLL().Add(ml);
        return part;
    }
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        // Sends an alarm text to configInfo.alarmMobile. Returns false when that list is missing
        // or shorter than 5 characters before or after cleanup, otherwise true.
        string phones = configInfo.alarmMobile;
        if (phones == null || phones.Trim() == "" || phones.Trim().Length < 5)
        {
            return false;
        }
        phones = phones.Trim();
        // Line breaks become commas; underscores, hyphens and spaces are removed so numbers can
        // match the carrier patterns.
        phones = phones.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (phones == null || phones.Trim() == "" || phones.Trim().Length < 5)
        {
            return false;
        }
        string[] phoneAll = phones.Split(",".ToCharArray());
        // Each buffer starts with a tag so every append can lead with ","; the tag and its first
        // comma are removed after the loop.
        StringBuilder yd = new System.Text.StringBuilder("yd");
        StringBuilder lt = new System.Text.StringBuilder("lt");
        StringBuilder dx = new System.Text.StringBuilder("dx");
        foreach (string phone in phoneAll)//循环号码进行分类
        {
            // Patterns are tried in the order lt, yd, dx, so a number matching several goes to the
            // first group; numbers matching none are dropped.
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
        // "yd," is removed first, then a bare "yd" left when no number was added; "yd,138…"
        // becomes "138…" and an empty group becomes "".
        yd = yd.Replace("yd,", "");
        yd = yd.Replace("yd", "");
        lt = lt.Replace("lt,", "");
        lt = lt.Replace("lt", "");
        dx = dx.Replace("dx,", "");
        dx = dx.Replace("dx", "");
        // Groups of more than 5 characters get a task; a config value of 1 skips that group, any
        // other value is the interface id the child task is routed to.
        if (!string.IsNullOrEmpty(yd.ToString()) && yd.ToString().Length > 5)
        {//移动
            int ydAlarm = configInfo.AlarmYD;
            if (ydAlarm != 1)
            {
                string[] ydphone = yd.ToString().Split(",".ToCharArray());
                string ydfilepath = writePhone(yd.ToString(), 100101);
                TaskBLL bll = new BLL.TaskBLL();

                // The alarm parent task is owned by user id 10, marked approved (isaudit 2) and
                // read, so it skips the review path that customer tasks take.
                Model.parenttask ut = new Model.parenttask();
                ut.taskName = taskname;
                ut.filepath = PubConstant.WwwneUrl + "sendfile/" + ydfilepath;
                ut.userid = 10;
                ut.msgContent = content;
                ut.msgCount = ydphone.Length;
                ut.num = ydphone.Length;
                string startime = DateTime.Now.ToString();
                ut.startTime = startime;
                ut.issend = 0;
                ut.isaudit = 2;
                ut.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + ydfilepath;
                ut.isread = 1;
                ut.iscall = 0;
                ut.mobiles = yd.ToString();
                int ydpart = bll.AddParent(ut);
                // One child task carries every number of the group to the chosen interface with
                // priority 5, linked through parenttaskid.
                Model.task t = new Model.task();
                t.startTime = startime;
                t.mobiles = yd.ToString();
                t.interfaceID = ydAlarm;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + ydfilepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + ydfilepath;
                t.msgContent = content;
                t.msgCount = ydphone.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = ydpart;
                t.status = 0;
                bll.Add(t);
                // After the child task is added, the parent is marked issend 6 with the "分包完成，待发送"
                // note.
                string ydsql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ydpart;
                bll.executeSql(ydsql);
            }
        }
        if (!string.IsNullOrEmpty(lt.ToString()) && lt.ToString().Length > 5)
        {//联通
            int ltAlarm = configInfo.AlarmLT;
            if (ltAlarm != 1)
            {
                string[] ltphone = lt.ToString().Split(",".ToCharArray());
                string ltfilepath = writePhone(lt.ToString(), 100102);
                TaskBLL bll = new BLL.TaskBLL();

                Model.parenttask ut = new Model.parenttask();
                ut.taskName = taskname;
                ut.filepath = PubConstant.WwwneUrl + "sendfile/" + ltfilepath;
                ut.userid = 10;
                ut.msgContent = content;
                ut.msgCount = ltphone.Length;
                ut.num = ltphone.Length;
                string startime = DateTime.Now.ToString();
                ut.startTime = startime;
                ut.issend = 0;
                ut.isaudit = 2;
                ut.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + ltfilepath;
                ut.isread = 1;
                ut.iscall = 0;
                ut.mobiles = lt.ToString();
                int ltpart = bll.AddParent(ut);
                Model.task t = new Model.task();
                t.startTime = startime;
                t.mobiles = lt.ToString();
                t.interfaceID = ltAlarm;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + ltfilepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + ltfilepath;
                t.msgContent = content;
                t.msgCount = ltphone.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = ltpart;
                t.status = 0;
                bll.Add(t);
                string ltsql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ltpart;
                bll.executeSql(ltsql);
            }
        }
        if (!string.IsNullOrEmpty(dx.ToString()) && dx.ToString().Length > 5)
        {//电信
            int dxAlarmphone = configInfo.AlarmDX;
            if (dxAlarmphone != 1)
            {
                string[] dxphone = dx.ToString().Split(",".ToCharArray());
                string dxfilepath = writePhone(dx.ToString(), 100103);
                TaskBLL bll = new BLL.TaskBLL();

                Model.parenttask ut = new Model.parenttask();
                ut.taskName = taskname;
                ut.filepath = PubConstant.WwwneUrl + "sendfile/" + dxfilepath;
                ut.userid = 10;
                ut.msgContent = content;
                ut.msgCount = dxphone.Length;
                ut.num = dxphone.Length;
                string startime = DateTime.Now.ToString();
                ut.startTime = startime;
                ut.issend = 0;
                ut.isaudit = 2;
                ut.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + dxfilepath;
                ut.isread = 1;
                ut.iscall = 0;
                ut.mobiles = dx.ToString();
                int dxpart = bll.AddParent(ut);
                Model.task t = new Model.task();
                t.startTime = startime;
                t.mobiles = dx.ToString();
                t.interfaceID = dxAlarmphone;
                t.taskName = taskname;
                t.filepath = PubConstant.WwwneUrl + "sendfile/" + dxfilepath;
                t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + dxfilepath;
                t.msgContent = content;
                t.msgCount = dxphone.Length;
                t.userid = 10;
                t.priority = 5;
                t.parenttaskid = dxpart;
                t.status = 0;
                bll.Add(t);
                string dxsql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + dxpart;
                bll.executeSql(dxsql);
            }
        }
        return true;
    }


    /// <summary>
    /// Tiered billing by content length in steps of 54 characters: up to 60 one message per number,
    /// 61–114 two, 115–168 three, 169–222 four, above that five. Example: 100 characters to 3
    /// numbers gives 6.
    /// </summary>
    public static int telcount(int contentLength, int telNum)//计算实际扣费条数
    {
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

    public static int mobilecount(int contentLength, int firstLength, int phonelength)//计算实际扣费条数
    {
        // A per-message length of 3 or less falls back to 70, and non-positive content length
        // counts as 1.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int number = phonelength;
        // Messages after splitting hold 3 fewer characters than a single message.
        int contentLen = firstLength - 3;
        if (contentLength <= firstLength)
        {
            number = phonelength;
        }
        else
        {
            // Example: firstLength 70, 140 characters, 2 numbers: ceil(140 / 67) = 3, so 6 billed;
            // 70 characters fits once, so 2.
            number = Convert.ToInt32(Math.Ceiling((double)contentLength / (double)contentLen)) * phonelength;
        }
        return number;
    }

    //把任务写入一个文件，返回文件地址
    private string writePhone(string phones, int rondom)
    {
        // Application["txtIndex"] must already hold an int before the first call, or the unboxing
        // cast throws. The increment, wrap and read stay inside one lock so each caller gets its
        // own index.
        int txtIndex = 0;

        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;//保证线程安全
        // The counter wraps above 9999999 back to 1.
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();

        string ParentPath = PubConstant.Path + "clientsite\\sendfile\\";
        // Common.Utils.GetSaveFilePath turns the index into the relative file path that is
        // returned.
        string DestPath = Common.Utils.GetSaveFilePath(txtIndex);

        Console.WriteLine(DestPath + ":" + txtIndex);
        // FileMode.Create overwrites any existing file with the same name, so a reused index
        // replaces that earlier file. StreamWriter writes UTF-8 by default, and closing it also
        // closes the stream.
        FileStream fs = new FileStream(ParentPath + DestPath, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return DestPath;
    }

    public static string GetSaveFilePathLog(int rondom)
    {
        // Name is "log", a timestamp using the 12-hour hh, the given number and ".txt", so one
        // morning and one evening time can produce the same name.
        DateTime current = DateTime.Now;
        return "log" + current.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    private static string getPayInfo(int payinfo)
    {
        // payinfo 0 is reported as prepaid; every other value as postpaid.
        string info = "";
        if (payinfo == 0)
        {
            info = "预付费";
        }
        else
        {
            info = "后付费";
        }
        return info;
    }

    public bool ispass(string str)
    {
        // Accepts every password string.
        return true;
    }

    /// <summary>
    /// 检测是否有屏蔽词
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="content"></param>
    /// <returns>没有包含屏蔽词，返回""，反之返回关键词</returns>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        //全局屏蔽词全部通用
        if (mykeyword.ContainsKey(-1))
        {
            // Checks the global entry -1 first, then each interface linked to the user in list
            // order, and returns the first hit. For each entry key 0 holds a comma-separated word
            // string and key 1 a RegexpTester.
            Dictionary<int, object> keys = mykeyword[-1];
            if (keys.ContainsKey(0))
            {
                string keyWord = (keys[0]).ToString();
                if (!string.IsNullOrEmpty(keyWord.Trim()))
                {
                    string[] keywords = keyWord.Split(",".ToCharArray());
                    foreach (string item in keywords)
                    {
                        // Trim only decides whether an entry is empty; the word is searched
                        // untrimmed, so "a, b" looks for " b" with its space. IndexOf with a
                        // string argument compares using the current culture.
                        if (!string.IsNullOrEmpty(item.Trim()) && content.IndexOf(item) != -1)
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
            if (keys.ContainsKey(1))
            {
                // The stored object under key 1 must be a RegexpTester or the cast throws.
                RegexpTester tester = (RegexpTester)keys[1];
                string result = tester.MatchReturnStr(content);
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
            LogsHelper.Info("屏蔽词全局中未找到通道id:-1");
        }
        UserBLL mybll = new UserBLL();
        // Interfaces linked to this user; ids with no entry in the dictionary are only logged.
        List<Model.userinterface> userinterfaces = mybll.GetInterfaceList(" userid=" + userid);
        foreach (var userinterface in userinterfaces)
        {
            int interfaceid = userinterface.interfaceid;
            if (mykeyword.ContainsKey(interfaceid))
            {
                Dictionary<int, object> keys = mykeyword[interfaceid];
                if (keys.ContainsKey(0))
                {
                    string keyWord = (keys[0]).ToString();
                    if (!string.IsNullOrEmpty(keyWord.Trim()))
                    {
                        string[] keywords = keyWord.Split(",".ToCharArray());
                        foreach (string item in keywords)
                        {
                            if (!string.IsNullOrEmpty(item.Trim()) && content.IndexOf(item) != -1)
                            {
                                return item;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + interfaceid + "中未找到普通屏蔽词");
                }
                if (keys.ContainsKey(1))
                {
                    RegexpTester tester = (RegexpTester)keys[1];
                    string result = tester.MatchReturnStr(content);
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
                LogsHelper.Info("屏蔽词全局中未找到通道id:" + interfaceid);
            }
        }
        // "" tells callers no blocked word or pattern matched.
        return "";
    }
}
