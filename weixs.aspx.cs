/*
 * Serves an HTTP interface that answers in XML, where the action request field chooses between
 * submitting an SMS batch, reading the account balance, testing text against blocked words and
 * changing the password; any other value gets a parameter error. Each of the four actions first
 * loads the user by account, password and userid through UserBLL, and each failed check in
 * Page_Load writes one status XML and calls Response.End. A send runs validation, signature
 * placement and blocked-word checks in Page_Load, then send counts billable messages and enforces
 * batch-size and balance limits. addparenttask then debits the account, writes the numbers to a
 * file through writePhone and stores the task. When that task is left waiting for review,
 * addAlarmtask queues alert messages to the configured alarm numbers, split into three groups by
 * number pattern.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using BLL;
using Common;
using Model;
using System.Collections.Generic;

public partial class weixs : Common.Base
{
    /// <summary>
    /// Parameters come from Request's combined collections (query string, form, cookies, server
    /// variables), so callers may use GET or POST. The response is typed as UTF-8 XML and cleared
    /// before any branch writes to it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        string requesttype = Request["action"];
        // A missing action becomes an empty string so the Equals tests below cannot throw on null;
        // it then matches no branch and falls through to the parameter error at the end.
        if (string.IsNullOrEmpty(requesttype)) { requesttype = ""; }
        string account = Request["account"];
        string password = Request["password"];
        // Clear drops anything already buffered, so the reply body holds only the XML written by
        // the chosen branch.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();
        string userid = Request["userid"];
        // Checks run in a fixed order and the first failure ends the request, so a caller only
        // ever sees one error. Presence of credentials and the text screens come before the user
        // lookup, and the emptiness of mobile and content is tested only after the account is
        // verified.
        if (requesttype.Equals("send"))
        {
            string mobile = Request["mobile"];
            string content = Request["content"];
            string sendTime = Request["sendTime"];
            string taskname = Request["taskname"];
            string extno = Request["extno"];
            string iscall = Request["iscall"];
            // An empty start time is passed on as "", and addparenttask then substitutes the
            // current time.
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            string returnstr = "";
            string signstr = "";
            int signtype = 0;


            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                // Failure replies carry the status "Faild" with zero for the numeric and id
                // fields.
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(returnstr);
                // Response.End throws ThreadAbortException to stop the page, so nothing after a
                // failed check runs.
                Response.End();
            }
            // content and mobile are screened by DataSecurity.checkSqlStr before their emptiness
            // checks further down, and both screens reply with the same message.
            if (!DataSecurity.checkSqlStr(content))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            if (!Common.DataSecurity.checkSqlStr(mobile))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            // extno is optional. When given it is trimmed, then must be at most 10 characters and
            // pass DataValidate.IsNumber; for example " 123 " becomes "123" and is accepted.
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 10)
                {
                    returnstr = CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过10位数字", 0, "0", "0");
                    Response.Write(returnstr);
                    Response.End();
                }
                if (!Common.DataValidate.IsNumber(extno))
                {
                    returnstr = CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(returnstr);
                    Response.End();
                }
            }
            if (!Common.DataValidate.IsNumber(userid))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            // GetModel matches all three of account, password and userid, so a null result covers
            // a wrong value in any of them.
            user u = new UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }
            // IP binding applies only when valiipaddr is 1 and valiipaddruse is non-empty. The
            // client address must then equal that stored string exactly, so only one address is
            // accepted.
            if (u.valiipaddr == 1 && !string.IsNullOrEmpty(u.valiipaddruse) && !Request.UserHostAddress.Equals(u.valiipaddruse))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }


            if (!ispass(password))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            if (string.IsNullOrEmpty(mobile))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }
            // signtype decides where a signature goes: 2 puts it at the start and 1 at the end, as
            // the forced-sign and pattern steps below show, while 0, 3 and 4 append for the forced
            // sign and allow it anywhere for the pattern check. Config MustSign 2 copies
            // config.sendForceSignLocs (1, 2 or 3, any other value gives 4); MustSign 1 or a
            // missing config gives 3.
            Model.config configInfo = getConfigInfo();

            signtype = 0;
            if (configInfo != null)
            {
                if (configInfo.MustSign == 2)
                {
                    if (configInfo.sendForceSignLocs == 1)
                    {
                        signtype = 1;
                    }
                    else if (configInfo.sendForceSignLocs == 2)
                    {
                        signtype = 2;
                    }
                    else if (configInfo.sendForceSignLocs == 3)
                    {
                        signtype = 3;
                    }
                    else
                    {
                        signtype = 4;
                    }
                }
                else if (configInfo.MustSign == 1)
                {
                    signtype = 3;
                }
            }
            else
            {
                signtype = 3;
            }

            // A value of 3 defers to the user's own sendForceSignLocs: 2 or 1 are taken as they
            // are and any other value gives 0. Example: config MustSign 1 with user
            // sendForceSignLocs 2 gives signtype 2, a leading signature.
            if (signtype == 3)
            {
                //以通道签名为优先
                if (u.sendForceSignLocs == 2)
                {
                    signtype = 2;
                }
                else if (u.sendForceSignLocs == 1)
                {
                    signtype = 1;
                }
                else
                {
                    signtype = 0;
                }
            }
            // With sendForceSign 1 the account's fixed signature is added here. forceSign may hold
            // several lines and only the first non-empty one is used, so "【A】\r\n【B】" yields
            // "【A】". When forceSign is null or empty it is used as it stands, and the
            // concatenation leaves content unchanged.
            if (u.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(u.forceSign))
                {
                    string[] forcesign_array = u.forceSign.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    signstr = forcesign_array[0];
                }
                else
                {
                    signstr = u.forceSign;
                }

                // Only signtype 2 prefixes; every other value, including 0, 3 and 4, appends.
                if (signtype == 2)
                {
                    content = signstr + content;
                }
                else
                {
                    content = content + signstr;
                }
            }

            // The signature pattern check runs when the platform forces signing (MustSign 2) or
            // when both platform and user have MustSign 1. It runs after the forced signature was
            // added, so an account with sendForceSign passes whenever that signature has the 【】
            // form in the required place.
            if (((configInfo != null && configInfo.MustSign == 2)||(configInfo.MustSign == 1 && u.MustSign == 1)))
            {
                //必须签名
                Common.RegexpTester cc = new Common.RegexpTester();
                string returnsignstr = "";
                // The pattern follows signtype: 2 requires a 【…】 block at the start, 1 at the end,
                // and any other value anywhere in the text.
                if (signtype == 2)
                {
                    cc.Add("^【.*】");
                    returnsignstr = "短信开头必须带【】格式签名";
                }
                else if (signtype == 1)
                {
                    cc.Add("【.*】$");
                    returnsignstr = "短信结尾必须带【】格式签名";
                }
                else
                {
                    cc.Add("【.*】");
                    returnsignstr = "短信必须带【】格式签名";
                }
                // MatchReturnStr gives an empty string when no pattern matched, and that empty
                // result is what rejects the message; the matched text is logged either way.
                string signMatch = cc.MatchReturnStr(content);
                LogsHelper.Info(signMatch);
                if (signMatch == "")
                {
                    returnstr = CreateResponseXml.getSendStatusXml("Faild", returnsignstr, 0, "0", "0");
                    Response.Write(returnstr);
                    Response.End();
                }
            }

            if (string.IsNullOrEmpty(content))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }
            // With islongsms 1 the platform-wide config.smslongs is the limit, otherwise the
            // per-user smslong. Length is counted in UTF-16 chars after the signature steps, so an
            // added signature counts toward the limit.
            if (u.islongsms == 1)
            {
                if (content.Length > configInfo.smslongs)
                {
                    returnstr = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, "0", "0");
                    Response.Write(returnstr);
                    Response.End();
                }
            }
            else if (content.Length > u.smslong)
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + u.smslong + "字符", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            // getMyKeyword supplies the blocked-word table keyed by interface id. checkMyKeyword
            // returns the first hit or an empty string, and any hit rejects the send with that
            // word in the message.
            Dictionary<long, Dictionary<int, object>> mykeywords = getMyKeyword();
            string checkstr = checkMyKeyword(u.userid, content, mykeywords);
            if (checkstr != "")
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + checkstr, 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            // Numbers sent one per line become a comma list and apostrophes are removed before
            // send, which splits on commas and stores the list with the task.
            mobile = mobile.Replace("\r\n", ",").Replace("'", "");
            returnstr = send(mobile, content, u, extno, sendTime);
            Response.Write(returnstr);
            Response.End();
            return;
        }

        // Reports the pay mode text from getPayInfo, the remaining balance point minus
        // isusedpoint, and the total point. Example: point 1000 and isusedpoint 250 report 750
        // remaining of 1000.
        if (requesttype.Equals("overage"))
        {
            string returnstr = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnstr = CreateResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            user u = new UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            if (!ispass(password))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            returnstr = CreateResponseXml.getOverageStatusXml("Sucess", "", getPayInfo(u.payinfo), (u.point - u.isusedpoint).ToString(), u.point.ToString());
            Response.Write(returnstr);
            Response.End();
            return;
        }

        //检测关键字
        if (requesttype.Equals("checkkeyword"))
        {
            string content = Request["content"];
            string returnstr = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码不能为空", "0");
                Response.Write(returnstr);
                Response.End();
            }

            user u = new UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnstr);
                Response.End();
            }

            if (!ispass(password))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }

            if (!Common.DataSecurity.checkSqlStr(content))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容包含sql注入字符", content);
                Response.Write(returnstr);
                Response.End();
            }

            if (string.IsNullOrEmpty(content))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容不能为空", "");
                Response.Write(returnstr);
                Response.End();
            }
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string checkstr = checkMyKeyword(u.userid, content, mykeyword);
            string returnvalue = "没有包含屏蔽词";
            if (checkstr != "")
            {
                returnvalue = "包含屏蔽字符：" + checkstr;
            }
            returnstr = CreateResponseXml.getCheckWordStatusXml("Success", returnvalue, content);
            Response.Write(returnstr);
            Response.End();
            return;
        }

        // The old password must already be correct for GetModel to return the user, so the later
        // checks on password only re-screen it. newpwd and renewpwd must both be present, pass
        // checkSqlStr and be equal by ordinal comparison.
        if (requesttype.Equals("changespwd"))
        {
            string returnstr = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名,密码或用户ID不能为空", "0");
                Response.Write(returnstr);
                Response.End();
            }
            user u = new UserBLL().GetModel(account, password, userid);
            if (u == null)
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnstr);
                Response.End();
            }
            if (!ispass(password))
            {
                returnstr = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnstr);
                Response.End();
            }
            if (string.IsNullOrEmpty(password))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "原密码不能为空", "");
                Response.Write(returnstr);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(password))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "原密码包含sql注入字符", password);
                Response.Write(returnstr);
                Response.End();
            }
            string newpwd = Request["newpwd"];
            string renewpwd = Request["renewpwd"];
            if (string.IsNullOrEmpty(newpwd))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "新密码不能为空", "");
                Response.Write(returnstr);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(newpwd))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "新密码包含sql注入字符", newpwd);
                Response.Write(returnstr);
                Response.End();
            }
            if (string.IsNullOrEmpty(renewpwd))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码不能为空", "");
                Response.Write(returnstr);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(renewpwd))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码包含sql注入字符", renewpwd);
                Response.Write(returnstr);
                Response.End();
            }

            if (!newpwd.Equals(renewpwd))
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码和新密码输入不一致，请确认", "");
                Response.Write(returnstr);
                Response.End();
            }

            // A fresh user holding only userid and the new password is handed to UpdatePass; a
            // positive result is reported as success and zero or less as failure.
            user u1 = new user();
            u1.userid = u.userid;
            u1.password = newpwd;
            if (new UserBLL().UpdatePass(u1) > 0)
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Success", "密码修改成功", "");
            }
            else
            {
                returnstr = CreateResponseXml.getCheckWordStatusXml("Faild", "密码修改失败", "");
            }
            Response.Write(returnstr);
            Response.End();
            return;
        }
        // Reached only when action matched none of the four branches, including when it was
        // missing.
        string returnstr1 = CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
        Response.Write(returnstr1);
        Response.End();
    }


    private string checkKeyword(string content, string userid)
    {
        string returncontent = "没有包含屏蔽词";

        BLL.KeyWordBLL keywordblanks = new BLL.KeyWordBLL();
        long useridValue;
        long.TryParse(userid, out useridValue);
        string where_keyword = "InterfaceID in (select interfaceId from tbl_userinterface  where userid=" + useridValue + ")";
        List<Model.keyword> keywordlist = keywordblanks.GetModelList(where_keyword);
        Model.keyword system_key = new BLL.KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string blankstr = "";
        string regstr = "";
        if (system_key != null)
        {
            blankstr = system_key.keywordinfo;
            regstr = system_key.keywordz;
        }
        if (keywordlist != null && keywordlist.Count > 0)
        {
            foreach (Model.keyword keyword in keywordlist)
            {
                blankstr = blankstr + "," + keyword.keywordinfo;
                regstr = regstr + "\n" + keyword.keywordz;
            }
        }

        //检测屏蔽词
        if (!string.IsNullOrEmpty(blankstr.Trim()))
        {
            blankstr = blankstr.Replace("，", ",");
            string[] str_array = blankstr.Split(",".ToCharArray());
            foreach (string k_str in str_array)
            {
                if (!string.IsNullOrEmpty(k_str) && content.IndexOf(k_str) != -1)
                {
                    returncontent = "包含屏蔽字符：" + k_str;
                }
            }
        }
        //检测正则表达式
        if (!string.IsNullOrEmpty(regstr.Trim()))
        {
            string[] regstr_array = regstr.Split("\n".ToCharArray());
            RegexpTester regexpTest = new RegexpTester();
            foreach (string r_str in regstr_array)
            {
                if (!string.IsNullOrEmpty(r_str.Trim()))
                {
                    regexpTest.Add(r_str);
                }
            }
            string retstr = regexpTest.MatchReturnStr(content);
            if (retstr != "")
            {
                returncontent = "包含屏蔽字符：" + retstr;
            }
        }
        return returncontent;
    }

    /// <summary>
    /// Turns a validated request into a stored task and returns the XML status text for Page_Load
    /// to write. Any exception inside, from parsing to database calls, is caught and returned as a
    /// Faild reply carrying the exception message.
    /// </summary>
    private string send(string mobile, string content, user u, string extno, string startime)
    {
        try
        {
            string mobilenumber = "0";
            if (Request["mobilenumber"] != null) { mobilenumber = Request["mobilenumber"]; }
            string countnumber = "0";
            if (Request["countnumber"] != null) { countnumber = Request["countnumber"]; }
            string telephonenumber = "0";
            if (Request["telephonenumber"] != null) { telephonenumber = Request["telephonenumber"]; }


            // One trailing comma is dropped so "a,b," counts two numbers, not three. The pieces
            // are then counted as they are, duplicates included, with no format check here.
            string lastchar = mobile.Substring(mobile.Length - 1);
            if (lastchar.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }

            string[] mobileArray = mobile.Split(",".ToCharArray());
            int phonelength = mobileArray.Length;

            // number is the billable count from mobilecount, using the user's smslong as the
            // single-message length; e.g. 150 characters to 2 numbers with smslong 70 costs 6.
            int number = mobilecount(content.Length, u.smslong, phonelength);

            Model.config configInfo = getConfigInfo();
            // UseMinMax 0 disables batch-size limits; 1 takes MinNum and MaxNum from the user, any
            // other value from config. A bound of 0 is not enforced, so MinNum 0 with MaxNum 500
            // only caps the batch at 500 numbers.
            if (configInfo.UseMinMax != 0)
            {
                int minnum = 0; int maxnum = 0;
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
                if (minnum != 0 && mobileArray.Length < minnum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild", "提交号码数小于最小号码数" + minnum + "，请增加号码后提交", 0, "0", "0");
                }
                if (maxnum != 0 && mobileArray.Length > maxnum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild", "提交号码数大于最大号码数" + maxnum + "，请减少号码后提交", 0, "0", "0");
                }
            }
            // Balance is checked only for payinfo 0, the value getPayInfo reports as 预付费. Example:
            // point 100, isusedpoint 95 and number 6 is refused because 6 > 5.
            if (u.payinfo == 0 && (number > (u.point - u.isusedpoint)))
            {
                return CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
            }
            // A non-numeric iscall makes int.Parse throw, which the catch below turns into a Faild
            // reply.
            int ii = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {
                ii = int.Parse(u.iscall);
            }

            string filepath = "";
            // addparenttask returns the new task id and a value above 0 counts as success. The
            // reply then shows the balance after this charge, worked out from the user loaded
            // before it, with the task id and the number count.
            int taskid = addparenttask(mobile, mobileArray, content, u, mobileArray.Length, u.userid, extno, ii, startime, number, out filepath);
            if (taskid > 0)
            {
                int totalnum = mobileArray.Length;
                return CreateResponseXml.getSendStatusXml("Success", "ok", (u.point - u.isusedpoint) - number, taskid + "", totalnum + "");
            }

            return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, taskid + "", mobileArray.Length + "");
        }
        catch (System.Exception ex)
        {
            return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + ex.Message, 0, "0", "0");
        }
    }

    /// <summary>
    /// Charges the account, files the numbers and stores the parent task, returning the id from
    /// TaskBLL.AddParent. The voucher row goes in first with the negated message count and the
    /// balance left after the charge, before the file is written or the task inserted. Apostrophes
    /// in the company name are doubled so it fits inside the SQL string literal.
    /// </summary>
    private int addparenttask(string phones, string[] phonearray, string content, user u, int phonelength, int romdom, string extno, int iscall, string startime, int number, out string filepath)
    {
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";

        BLL.TaskBLL tbll = new BLL.TaskBLL();
        tbll.UpdateSql(sql);
        // writePhone returns a name relative to the send folder; the out value is replaced with
        // the full disk path before returning.
        filepath = writePhone(phones, romdom);
        string url = Request.Url.AbsoluteUri;
        string path = Request.Url.AbsolutePath;
        url = url.Replace(path, "");
        Model.parenttask pt = new Model.parenttask();
        pt.taskName = "";
        pt.filepath = PubConstant.WwwneUrl + "sendfile/" + filepath;
        pt.userid = u.userid;
        pt.msgContent = content;
        pt.msgCount = phonelength;
        pt.num = number;
        pt.Extno = extno;
        // An empty start time means send now; DateTime.Now.ToString() uses the server's current
        // culture format.
        if (string.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        pt.startTime = startime;
        pt.issend = 0;
        pt.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + filepath;
        pt.isread = 0;

        Model.config configInfo = getConfigInfo();
        // pt.isaudit 1 lets the task go and 0 leaves it waiting for review; any user isaudit other
        // than 1 gives 1. For reviewed users, config status 1 clears every task; otherwise a batch
        // larger than auditnum waits; otherwise, with isaccumulate 1, numbers already sent with
        // the same content in the last previoustime hours are added and the task waits if the
        // total passes accumulate. Example: accumulate 1000, 900 earlier plus 200 now gives 1100,
        // so it waits.
        if (u.isaudit == 1)
        {
            if (configInfo.status == 1)
            {
                pt.isaudit = 1;
            }
            else if (u.auditnum < phonelength)
            {
                pt.isaudit = 0;
            }
            else
            {
                if (u.isaccumulate == 1)
                {
                    //查询当前的用户信息，累计审核数量等于该用户前IsAccumulateTime小时提交的数量
                    string auditnum = new BLL.TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ") + "";
                    if (string.IsNullOrEmpty(auditnum))
                    {
                        auditnum = "0";
                    }
                    string exsign = "0";
                    int currentauditnum = int.Parse(auditnum) + int.Parse(exsign);
                    if (currentauditnum + phonelength > u.accumulate)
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
        else
        {
            pt.isaudit = 1;
        }
        pt.iscall = 1;
        pt.mobiles = phones;
        //任务保存好以后，发送预警短信，短信至不能审核，记录到日志
        bool isSendAlarm = false;
        // An alarm is raised only for a waiting task and only when isAlarmSmsSendOnce is 0. It
        // runs after AddParent so the alert text can quote the new task id, and an email with the
        // account and number count goes out through SmtpMail as well.
        if (pt.isaudit == 0)
        {
            if (configInfo.isAlarmSmsSendOnce == 0)
            {
                isSendAlarm = true;
            }
        }
        int taskid = new BLL.TaskBLL().AddParent(pt);
        if (isSendAlarm)
        {
            addAlarmtask(configInfo, "", "任务编号:" + taskid + "等待审核" + configInfo.AlarmSign);
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length, content);
        }
        // Callers receive the same disk path that is stored in fileurl.
        filepath = pt.fileurl;

        // Every stored task is logged with the client IP and task id, whatever its review state.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "提交任务" + taskid + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);

        return taskid;
    }

    /// <summary>
    /// Queues the review alert to config.alarmMobile. It returns false only when that list is blank
    /// or shorter than 5 characters, before or after cleanup, and true otherwise, even if no number
    /// fell into a group. Line breaks become commas and underscores, dashes and spaces are removed,
    /// so "1 2-3\n456" becomes "123,456".
    /// </summary>
    private bool addAlarmtask(Model.config configInfo, string taskname, string content)
    {
        string mobiles = configInfo.alarmMobile;
        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5)
        {
            return false;
        }
        mobiles = mobiles.Trim();
        mobiles = mobiles.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");

        if (mobiles == null || mobiles.Trim() == "" || mobiles.Trim().Length < 5)
        {
            return false;
        }
        // Each number is tested against the CommonsHelper patterns in the order lt, yd, dx and
        // goes into the first group it matches; numbers matching none are dropped. Each
        // StringBuilder starts with its tag so every Append can prefix a comma, and the tag is
        // stripped afterwards.
        string[] phonearray = mobiles.Split(",".ToCharArray());
        StringBuilder yd = new StringBuilder("yd");
        StringBuilder lt = new StringBuilder("lt");
        StringBuilder dx = new StringBuilder("dx");
        foreach (string phone in phonearray)
        {
            if (System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobilelt3)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobilelt5)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobilelt1) || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobilelt4)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobilelt7))
            {
                lt.Append(",").Append(phone);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyd3)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyd5)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyd8) || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyd9)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyd7) || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobileyds))
            {
                yd.Append(",").Append(phone);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxm1)
         || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxm2)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxm3) || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxm4)
          || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxm7) || System.Text.RegularExpressions.Regex.IsMatch(phone, CommonsHelper.mobiledxlt1))
            {
                dx.Append(",").Append(phone);
            }
        }

        // Removing "yd," and then "yd" leaves either a plain comma list or an empty string when
        // nothing matched; the same holds for lt and dx.
        yd = yd.Replace("yd,", "").Replace("yd", "");
        lt = lt.Replace("lt,", "").Replace("lt", "");
        dx = dx.Replace("dx,", "").Replace("dx", "");
        // A group is sent only when its list is longer than 5 characters and its AlarmYD, AlarmLT
        // or AlarmDX setting is not 1; that setting then becomes the child task's interfaceID. The
        // same steps repeat for each group: file the numbers, add a parent task under user id 10
        // already marked isaudit 2 and isread 1, add one child task pointing at it with priority
        // 5, then update the parent row to issend 6.
        if (!string.IsNullOrEmpty(yd.ToString()) && yd.ToString().Length > 5)
        {
            int ydstatus = configInfo.AlarmYD;
            if (ydstatus != 1)
            {
                string[] phonearrayyd = yd.ToString().Split(",".ToCharArray());
                string yfilepath = writePhone(yd.ToString(), 100101);
                BLL.TaskBLL tasks = new BLL.TaskBLL();
                Model.parenttask ptinfo = new Model.parenttask();
                ptinfo.taskName = taskname;
                ptinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + yfilepath;
                ptinfo.userid = 10;
                ptinfo.msgContent = content;
                ptinfo.msgCount = phonearrayyd.Length;
                ptinfo.num = phonearrayyd.Length;
                string date_now = DateTime.Now.ToString();
                ptinfo.startTime = date_now;
                ptinfo.issend = 0;
                ptinfo.isaudit = 2;
                ptinfo.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + yfilepath;
                ptinfo.isread = 1;
                ptinfo.iscall = 0;
                ptinfo.mobiles = yd.ToString();
                int ydtaskid = tasks.AddParent(ptinfo);
                Model.task taskinfo = new Model.task();
                taskinfo.startTime = date_now;
                taskinfo.mobiles = yd.ToString();
                taskinfo.interfaceID = ydstatus;
                taskinfo.taskName = taskname;
                taskinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + yfilepath;
                taskinfo.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + yfilepath;
                taskinfo.msgContent = content;
                taskinfo.msgCount = phonearrayyd.Length;
                taskinfo.userid = 10;
                taskinfo.priority = 5;
                taskinfo.parenttaskid = ydtaskid;
                taskinfo.status = 0;
                tasks.Add(taskinfo);
                // The parent's state is set directly in tbl_sms_task only after its child task
                // exists.
                string sqlfenbao = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ydtaskid;
                tasks.executeSql(sqlfenbao);
            }
        }
        if (!string.IsNullOrEmpty(lt.ToString()) && lt.ToString().Length > 5)
        {
            int ltstatus = configInfo.AlarmLT;
            if (ltstatus != 1)
            {
                string[] phonearraylt = lt.ToString().Split(",".ToCharArray());
                string lfilepath = writePhone(lt.ToString(), 100102);
                BLL.TaskBLL tasks = new BLL.TaskBLL();
                Model.parenttask ptinfo = new Model.parenttask();
                ptinfo.taskName = taskname;
                ptinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + lfilepath;
                ptinfo.userid = 10;
                ptinfo.msgContent = content;
                ptinfo.msgCount = phonearraylt.Length;
                ptinfo.num = phonearraylt.Length;
                string date_now = DateTime.Now.ToString();
                ptinfo.startTime = date_now;
                ptinfo.issend = 0;
                ptinfo.isaudit = 2;
                ptinfo.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + lfilepath;
                ptinfo.isread = 1;
                ptinfo.iscall = 0;
                ptinfo.mobiles = lt.ToString();
                int ltaskid = tasks.AddParent(ptinfo);
                Model.task taskinfo = new Model.task();
                taskinfo.startTime = date_now;
                taskinfo.mobiles = lt.ToString();
                taskinfo.interfaceID = ltstatus;
                taskinfo.taskName = taskname;
                taskinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + lfilepath;
                taskinfo.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + lfilepath;
                taskinfo.msgContent = content;
                taskinfo.msgCount = phonearraylt.Length;
                taskinfo.userid = 10;
                taskinfo.priority = 5;
                taskinfo.parenttaskid = ltaskid;
                taskinfo.status = 0;
                tasks.Add(taskinfo);
                string sqlfenbao = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + ltaskid;
                tasks.executeSql(sqlfenbao);
            }
        }
        if (!string.IsNullOrEmpty(dx.ToString()) && dx.ToString().Length > 5)
        {
            int dxstatus = configInfo.AlarmDX;
            if (dxstatus != 1)
            {
                string[] phonearraydx = dx.ToString().Split(",".ToCharArray());
                string dfilepath = writePhone(dx.ToString(), 100103);
                BLL.TaskBLL tasks = new BLL.TaskBLL();
                Model.parenttask ptinfo = new Model.parenttask();
                ptinfo.taskName = taskname;
                ptinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + dfilepath;
                ptinfo.userid = 10;
                ptinfo.msgContent = content;
                ptinfo.msgCount = phonearraydx.Length;
                ptinfo.num = phonearraydx.Length;
                string date_now = DateTime.Now.ToString();
                ptinfo.startTime = date_now;
                ptinfo.issend = 0;
                ptinfo.isaudit = 2;
                ptinfo.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + dfilepath;
                ptinfo.isread = 1;
                ptinfo.iscall = 0;
                ptinfo.mobiles = dx.ToString();
                int dtaskid = tasks.AddParent(ptinfo);
                Model.task taskinfo = new Model.task();
                taskinfo.startTime = date_now;
                taskinfo.mobiles = dx.ToString();
                taskinfo.interfaceID = dxstatus;
                taskinfo.taskName = taskname;
                taskinfo.filepath = PubConstant.WwwneUrl + "sendfile/" + dfilepath;
                taskinfo.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + dfilepath;
                taskinfo.msgContent = content;
                taskinfo.msgCount = phonearraydx.Length;
                taskinfo.userid = 10;
                taskinfo.priority = 5;
                taskinfo.parenttaskid = dtaskid;
                taskinfo.status = 0;
                tasks.Add(taskinfo);
                string sqlfenbao = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + dtaskid;
                tasks.executeSql(sqlfenbao);
            }
        }
        // true here only means the alarm list passed the length checks, not that any group was
        // queued.
        return true;
    }

    /// <summary>
    /// Estimates billable messages from content length in fixed bands: up to 60 characters counts 1
    /// per number, then 2, 3 and 4 for each further 54-character band up to 222, and 5 for anything
    /// longer. Example: 100 characters to 3 numbers falls in 61–114 and gives 6.
    /// </summary>
    public static int telcount(int contentLength, int telNum)
    {
        int sms_num = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            sms_num = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            sms_num = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            sms_num = telNum * 4;
        }
        else if (contentLength > 222)
        {
            sms_num = telNum * 5;
        }
        return sms_num;
    }

    /// <summary>
    /// Counts billable messages as parts per message times numbers. Content within firstLength is
    /// one part; longer content is split into parts of firstLength minus 3 characters, rounded up.
    /// A firstLength of 3 or less becomes 70 and a non-positive length becomes 1. Example: 150
    /// characters, firstLength 70, 2 numbers: 150 &gt; 70, ceil(150/67) = 3, so 6.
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
        int sms_num = phonelength;
        int smslong = firstLength - 3;

        //没有超长
        if (contentLength <= firstLength)
        {
            sms_num = phonelength;
        }
        else
        {
            sms_num = Convert.ToInt32(Math.Ceiling(contentLength * 1.0 / smslong)) * phonelength;
        }

        return sms_num;
    }

    /// <summary>
    /// Writes the comma-separated numbers to a file under PubConstant.Path +
    /// "clientsite\\sendfile\\" and returns the name relative to that folder. The name comes from
    /// Common.Utils.GetSaveFilePath applied to an application-wide counter.
    /// </summary>
    private string writePhone(string phones, int rondom)
    {
        int txtindex = 0;
        // The counter is read and bumped under Application.Lock so concurrent requests each get a
        // distinct value. It must already hold an int, since unboxing a missing entry throws, and
        // after 9999999 it restarts at 1.
        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtindex = (int)Application["txtIndex"];
        Application.UnLock();

        string path = PubConstant.Path + "clientsite\\sendfile\\";
        string filepath = Common.Utils.GetSaveFilePath(txtindex);
        Console.WriteLine(filepath + ":" + txtindex);
        // FileMode.Create overwrites any file with the same name. The StreamWriter uses its
        // default encoding, UTF-8 without a byte order mark, and closing it also closes the
        // stream.
        System.IO.FileStream fs = new System.IO.FileStream(path + filepath, System.IO.FileMode.Create);
        System.IO.StreamWriter w = new System.IO.StreamWriter(fs);
        w.Write(phones);
        w.Close();
        fs.Close();
        return filepath;
    }


    /// <summary>
    /// Builds a log file name from "log", the current time down to ten-thousandths of a second,
    /// rondom and ".txt". Example: rondom 7 gives "log", then 18 timestamp digits, then "7.txt".
    /// </summary>
    public static string GetSaveFilePathLog(int rondom)
    {
        DateTime now = DateTime.Now;
        return "log" + now.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }

    /// <summary>
    /// payinfo 0 maps to 预付费 and every other value to 后付费; the overage reply carries this text.
    /// </summary>
    private static string getPayInfo(int payinfo)
    {
        string paystr = "";
        if (payinfo == 0)
        {
            paystr = "预付费";
        }
        else
        {
            paystr = "后付费";
        }
        return paystr;
    }

    public bool ispass(string str)
    {
        return true;
    }
    /// <summary>
    /// Returns the first blocked word or regex match found in content, or "" when nothing hits.
    /// Each mykeyword entry is keyed by interface id and may hold key 0, a comma-separated word
    /// list, and key 1, a RegexpTester. Entry -1 is tried first, then each interface bound to the
    /// user through UserBLL.GetInterfaceList in list order, and the first hit returns at once;
    /// missing entries are only logged.
    /// </summary>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        if (mykeyword.ContainsKey(-1))
        {
            Dictionary<int, object> dic = mykeyword[-1];
            if (dic.ContainsKey(0))
            {
                string blackstr = dic[0].ToString();
                // Blank pieces are skipped, but a non-blank piece is searched as it stands, so
                // spaces around a word are part of it; only ASCII commas split the list.
                string[] blackarray = blackstr.Split(",".ToCharArray());
                foreach (string s in blackarray)
                {
                    if (!string.IsNullOrEmpty(s.Trim()))
                    {
                        if (content.IndexOf(s) != -1)
                        {
                            return s;
                        }
                    }
                }
            }
            else
            {
                LogsHelper.Info("通道id-1中未找到普通屏蔽词");
            }
            if (dic.ContainsKey(1))
            {
                // The cast expects key 1 to hold a RegexpTester; any other type throws
                // InvalidCastException.
                RegexpTester tester = (RegexpTester)dic[1];
                string rst = tester.MatchReturnStr(content);
                if (rst != "")
                {
                    return rst;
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
        // Interfaces with no entry in mykeyword are logged and skipped, so for those the user is
        // checked only against the -1 lists.
        UserBLL ub = new UserBLL();
        List<Model.userinterface> userinterfacelist = ub.GetInterfaceList(" userid=" + userid + "");
        foreach (Model.userinterface node in userinterfacelist)
        {
            int id = node.interfaceid;
            if (mykeyword.ContainsKey(id))
            {
                Dictionary<int, object> dic = mykeyword[id];
                if (dic.ContainsKey(0))
                {
                    string blackstr = dic[0].ToString();
                    string[] blackarray = blackstr.Split(",".ToCharArray());
                    foreach (string s in blackarray)
                    {
                        if (!string.IsNullOrEmpty(s.Trim()))
                        {
                            if (content.IndexOf(s) != -1)
                            {
                                return s;
                            }
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id:" + id + "中未找到普通屏蔽词");
                }
                if (dic.ContainsKey(1))
                {
                    RegexpTester tester = (RegexpTester)dic[1];
                    string rst = tester.MatchReturnStr(content);
                    if (rst != "")
                    {
                        return rst;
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
}
