/*
 * Serves an HTTP endpoint that answers in XML. Page_Load reads an action and credentials from the
 * request and branches to sending, balance query, blocked-word check or password change, and each
 * reply is built by CreateResponseXml and followed by Response.End. A send request is
 * authenticated and validated, has its signature placed, and has its length, blocked words and
 * required text checked. It then goes to send, which enforces number-count and balance limits and
 * calls addparenttask to debit points, write the numbers to a file and store a parent task.
 * addparenttask decides whether the task is held for review and, if it is, calls addAlarmtask,
 * which splits the configured alarm numbers into three pattern groups and queues tasks for each
 * group. writePhone is shared by both paths and takes file numbers from an application-wide
 * counter.
 */
using Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using BLL;
using Model;
using System.Text.RegularExpressions;

/// <summary>
/// Inherits getConfigInfo and getMyKeyword from Common.Base, and implements IRequiresSessionState
/// so ASP.NET gives requests to this page session state.
/// </summary>
public class smsapis : Common.Base,IRequiresSessionState
{
    /// <summary>
    /// Chooses one branch by the action parameter; every branch writes exactly one XML document and
    /// ends the response, so nothing else is ever appended to the output.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing action becomes an empty string so the Equals calls below cannot throw on null;
        // an empty action falls through to the parameter-error branch at the end.
        string action = Request["action"];
        if(string.IsNullOrEmpty(action))
        {
            action = "";
        }
        // Clear runs after the headers are set and before any Write, discarding anything already
        // buffered so the body holds only the XML written below.
        Response.ContentType = "text/xml";
        Response.Charset = "UTF-8";
        Response.Clear();
        // Request[...] returns null for a key that is absent, which is why the checks below test
        // for null or empty before using these values.
        string userid = Request["userid"],account=Request["account"],password=Request["password"],mobiles=Request["mobile"],content=Request["content"],
            sendTime=Request["sendTime"],taskname=Request["taskname"],extno=Request["extno"],iscall=Request["iscall"];
        #region
        // Send path order: credentials present, content and numbers accepted by checkSqlStr,
        // extension number, numeric user id, login, IP restriction, non-empty numbers and content,
        // signature placement, length, blocked words, required text, then send.
        if (action.Equals("send"))
        {
            // An empty send time is passed on as "", and addparenttask replaces it with the
            // current time, so the task starts immediately.
            if (string.IsNullOrEmpty(sendTime))
            {
                sendTime = "";
            }
            string returnxml = "", sign = "";
            int signat = 0;
            // Response.End raises ThreadAbortException in classic ASP.NET, so each failed check
            // stops the request here and later checks only run when all earlier ones passed.
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码不能为空", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // The content is checked before its emptiness is tested; the empty-content replies
            // come later, after authentication.
            if (!Common.DataSecurity.checkSqlStr(content))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // The number list gets the same check and the same reply text as the content check
            // above.
            if (!Common.DataSecurity.checkSqlStr(mobiles))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "发送内容包含非法字符", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // The extension number is optional; when given it is trimmed and must be at most 15
            // characters and pass IsNumber, so "  123 " is stored as "123".
            if (!string.IsNullOrEmpty(extno))
            {
                extno = extno.Trim();
                if (extno.Length > 15)
                {
                    returnxml = CreateResponseXml.getSendStatusXml("Faild", "扩展子号不能超过15位数字", 0, "0", "0");
                    Response.Write(returnxml);
                    Response.End();
                }
                if (!Common.DataValidate.IsNumber(extno))
                {
                    returnxml = CreateResponseXml.getSendStatusXml("Faild", "扩展子号只能是数字", 0, "0", "0");
                    Response.Write(returnxml);
                    Response.End();
                }
            }
            // userid has to pass IsNumber before it is handed to GetModel together with account
            // and password.
            if (!Common.DataValidate.IsNumber(userid))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "企业id只能是数字", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // GetModel looks the user up by account, password and userid together; a null result
            // means the combination did not match and the request is rejected.
            Model.user userinfo = new UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // The restriction applies only when valiipaddr is 1 and an address is stored; the
            // caller's address must then equal that one stored string exactly.
            if (userinfo.valiipaddr == 1 && !string.IsNullOrEmpty(userinfo.valiipaddruse) && !Request.UserHostAddress.Equals(userinfo.valiipaddruse))//启用接入地址限定
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "发送地址被平台强制限定，接入地址错误，请联系平台管理员", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (!ispass(password))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // The number list and the content may only be empty up to this point; from here on
            // both are treated as present.
            if (string.IsNullOrEmpty(mobiles))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "短信号码不能为空", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (string.IsNullOrEmpty(content))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            //获取签名
            Model.config configInfo = base.getConfigInfo();
            // signat fixes where the signature must stand: 2 means at the start, 1 means at the
            // end, and 0 or 4 means anywhere. With MustSign 2 the platform's sendForceSignLocs 1,
            // 2 or 3 is copied and any other value gives 4. MustSign 1 or a missing config gives
            // 3, and any other MustSign leaves 0.
            signat = 0;
            if (configInfo != null)
            {
                if (configInfo.MustSign == 2)//平台和账号套嵌
                {
                    if (configInfo.sendForceSignLocs == 1)
                    {
                        signat = 1;
                    }
                    else if (configInfo.sendForceSignLocs == 2)
                    {
                        signat = 2;
                    }
                    else if (configInfo.sendForceSignLocs == 3)
                    {
                        signat = 3;
                    }
                    else
                    {
                        signat = 4;
                    }
                }
                else if (configInfo.MustSign == 1)//平台带签名
                {

                    signat = 3;
                }
            }
            else
            {
                signat = 3;
            }
            // The value 3 hands the choice to the account: its sendForceSignLocs 2 gives the
            // start, 1 gives the end and anything else gives 0. For example, MustSign 2 with
            // platform setting 3 and account setting 2 ends with signat 2.
            if (signat == 3)
            {
                if (userinfo.sendForceSignLocs == 2)//账户短信前用平台套嵌
                {
                    signat = 2;
                }
                else if (userinfo.sendForceSignLocs == 1)//账户短信后用平台套嵌
                {
                    signat = 1;
                }
                else
                {
                    signat = 0;
                }
            }
            // When the account forces a signature, the first non-empty line of forceSign is used,
            // so "【X】\r\n【Y】" yields "【X】". It is put in front of the content only when signat is
            // 2 and appended in every other case.
            if (userinfo.sendForceSign == 1)
            {
                if (!string.IsNullOrEmpty(userinfo.forceSign))
                {
                    string[] strs = userinfo.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    sign = strs[0];
                }
                else
                {
                    sign = userinfo.forceSign;
                }

                if (signat == 2)
                {
                    content = sign + content;
                }
                else
                {
                    content += sign;
                }
            }
            // The bracket check runs when the platform's MustSign is 2, or when it is 1 and the
            // account's MustSign is also 1. It runs after the forced signature was added, so a
            // forced signature satisfies it.
            if (configInfo != null && (configInfo.MustSign == 2 || (configInfo.MustSign == 1 && userinfo.MustSign == 1)))//短信必须要带签名
            {
                string returnstr = "", regstr = "";
                // xTest looks for a bracketed span anywhere and hTest for one in the required
                // position. Because .* is greedy, "【a】text【b】" counts as one span from the first 【
                // to the last 】.
                RegexpTester xTest = new RegexpTester();
                xTest.Add("【.*】");
                regstr = xTest.MatchReturnStr(content);
                RegexpTester hTest = new RegexpTester();
                if (signat == 2)
                {
                    hTest.Add("^【.*】");
                    returnstr = "短信开头必须带【】格式签名";
                }
                else if (signat == 1)
                {
                    hTest.Add("【.*】$");
                    returnstr = "短信结尾必须带【】格式签名";
                }
                else
                {
                    hTest.Add("【.*】");
                    returnstr = "短信必须带【】格式签名";
                }
                // The code treats an empty result from MatchReturnStr as no match. With no bracket
                // anywhere the request is rejected and no automatic move is tried.
                if (string.IsNullOrEmpty(regstr))//短信内容中没有带签名
                {
                    returnxml = CreateResponseXml.getSendStatusXml("Faild", returnstr, 0, "0", "0");
                    Response.Write(returnxml);
                    Response.End();
                }
                else//内容中带签名了
                {
                    // A bracket exists but is not where signat requires it. It is moved
                    // automatically if the platform's sendForceSignAuto is 1, or if it is 2 and
                    // the account's is 1; otherwise the request is rejected.
                    regstr = hTest.MatchReturnStr(content);//判断签名是否在正确位置
                if (regstr==""){
                    if (configInfo.sendForceSignAuto == 1 || (configInfo.sendForceSignAuto == 2 && userinfo.sendForceSignAuto == 1))//平台或账户支持自动调整签名位置
                    {
                        if (signat == 1)//签名放结尾
                        {
                            // Moves a leading bracketed span to the end: "【A】hello" becomes
                            // "hello【A】". Content that does not start with a bracketed span is
                            // left unchanged by Regex.Replace.
                            string pattern = "^(【.*】)([\\s\\S]*)$";

                            string replacement = "$2$1";
                            content = System.Text.RegularExpressions.Regex.Replace(content, pattern, replacement);
                        }
                        else if (signat == 2)//签名放开头
                        {
                            // Moves a trailing bracketed span to the front: "hello【A】" becomes
                            // "【A】hello".
                            string pattern = "^([\\s\\S]*)(【.*】)$";

                            string replacement = "$2$1";
                            content = System.Text.RegularExpressions.Regex.Replace(content, pattern, replacement);
                        }
                    }
                    else//不符合平台判断要求
                        {
                            returnxml = CreateResponseXml.getSendStatusXml("Faild", returnstr, 0, "0", "0");
                            Response.Write(returnxml);
                            Response.End();
                        }
                    }
                    
                }
            }
            // Emptiness is checked again because the signature steps above may have rewritten the
            // content.
            if (string.IsNullOrEmpty(content))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能为空", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // Long-message accounts are limited by the platform's smslongs and all others by the
            // account's smslong. For example, with smslong 70 a non-long account is rejected at 71
            // characters.
            if (userinfo.islongsms == 1)//长短信账号
            {
                if (content.Length > configInfo.smslongs)
                {
                    returnxml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不能大于" + configInfo.smslongs + "字符", 0, "0", "0");
                    Response.Write(returnxml);
                    Response.End();
                }
            }
            else//非长短信账号
            {
                if (content.Length > userinfo.smslong)
                {
                    returnxml = CreateResponseXml.getSendStatusXml("Faild", "该账号不支持长短，短信内容不能大于" + userinfo.smslong + "字符", 0, "0", "0");
                    Response.Write(returnxml);
                    Response.End();
                }
            }
            // checkMyKeyword returns the first blocked word or regex match it finds, or "" when
            // there is none, and that text is reported back to the caller.
            Dictionary<long, Dictionary<int, object>> mykeyword = base.getMyKeyword();
            string smskeyword = checkMyKeyword(userinfo.userid, content, mykeyword);
            if (smskeyword != "")
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "包含屏蔽词：" + smskeyword, 0,"0","0");
                Response.Write(returnxml);
                Response.End();
            }


            // opflags "1" means the content passes, "0" means the required text is missing, and
            // "2" means it is sent but held for review. The content passes when the platform
            // dictionary is null or empty, when the check is not enabled (containstextused 1, or 2
            // with the account's 1), or when the content contains any dictionary key.
            string opflags = "0";
            if (configInfo.containstextusedtextdic != null && configInfo.containstextusedtextdic.Count > 0)
            {
                if (configInfo.containstextused == 1 || (configInfo.containstextused == 2 && userinfo.containstextused == 1))
                {
                    foreach (KeyValuePair<string, string> p in configInfo.containstextusedtextdic)
                    {
                        if (content.Contains(p.Key))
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
            // Missing required text is rejected when containstextsends is 0 and becomes "2" when
            // it is 1. Any other value leaves "0", which addparenttask handles like "1" because it
            // only tests for "2".
            if (opflags == "0" && configInfo.containstextsends == 0)
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "短信内容不符合标准，请修正后提交或联系客服", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            else if (opflags == "0" && configInfo.containstextsends == 1)
            {
                opflags = "2";
            }
            // Only "\r\n" pairs become commas, so "A\r\nB" becomes "A,B" while a lone "\n" stays.
            // Apostrophes are removed before the list reaches the task record and the file.
            mobiles = mobiles.Replace("\r\n", ",").Replace("'","");
            // send returns the reply XML instead of writing it, so the request is logged before
            // the reply goes out.
            returnxml = send(mobiles, content,userinfo,extno, sendTime,configInfo,opflags);
            // Logging failures are caught and written to the error log in four forms, so a logging
            // error cannot stop the reply from being sent.
            try
            {
                LogsHelper.Smsi("输出信息 # 输出提交 # 用户地址:{0} # 用户ID{1} # 用户账号:{2} # 提交内容:{3} # 提交号码:{4} # 返回内容:{5}",
                    Common.Utils.GetIp(), userid, account, content, mobiles, returnxml);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("sms.aspx # {0}", ex.Message);
                LogsHelper.Error("sms.aspx # {0}", ex.Source);
                LogsHelper.Error("sms.aspx # {0}", ex.ToString());
                LogsHelper.Error(ex);
            }

            Response.Write(returnxml);
            Response.End();
        }
        else if (action.Equals("overage"))//余额查询
        {
            // Balance query: same credential checks as sending, then a reply with the pay type,
            // the remaining points and the total points.
            string returnxml = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnxml = CreateResponseXml.getOverageStatusXml("Faild", "用户名或密码不能为空", "", "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            Model.user userinfo = new UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "用户名或密码错误", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (!ispass(password))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // Remaining points are point minus isusedpoint: point 500 and isusedpoint 120 report
            // "380" remaining and "500" in total. payinfo 0 shows the prepaid label.
            returnxml = CreateResponseXml.getOverageStatusXml("Sucess", "", getPayInfo(userinfo.payinfo), (userinfo.point-userinfo.isusedpoint).ToString(), userinfo.point.ToString());
            Response.Write(returnxml);
            Response.End();
        }
        else if (action.Equals("checkkeyword"))//关键字检测
        {
            // Blocked-word check without sending: the same authentication, then the content is run
            // through checkMyKeyword and echoed back.
            string returnxml = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码不能为空", "0");
                Response.Write(returnxml);
                Response.End();
            }
            Model.user userinfo = new UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (!ispass(password))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            // Content rejected by checkSqlStr is echoed back in the failure reply, and this check
            // comes before the emptiness check.
            if (!Common.DataSecurity.checkSqlStr(content))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容包含sql注入字符", content);
                Response.Write(returnxml);
                Response.End();
            }
            if (string.IsNullOrEmpty(content)) {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "检测内容不能为空", "");
                Response.Write(returnxml);
                Response.End();
            }
            Dictionary<long, Dictionary<int, object>> mykeyword = base.getMyKeyword();
            string smskeyword=checkMyKeyword(userinfo.userid, content, mykeyword);
            // The reply is always "Success" once the checks pass; whether a blocked word was found
            // is carried only in the message text.
            string myword = "没有包含屏蔽词";
            if (smskeyword != "")
            {
                myword = "包含屏蔽字符：" + smskeyword;
            }
            returnxml = CreateResponseXml.getCheckWordStatusXml("Success",myword, content);
            Response.Write(returnxml);
            Response.End();
        }
        else if (action.Equals("changespwd"))//个人用户修改密码
        {
            // Password change: the current password must authenticate through GetModel before
            // newpwd and renewpwd are read.
            string returnxml = "";
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(userid))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名,密码或用户ID不能为空", "0");
                Response.Write(returnxml);
                Response.End();
            }
            Model.user userinfo = new UserBLL().GetModel(account, password, userid);
            if (userinfo == null)
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "用户名或密码错误", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (!ispass(password))
            {
                returnxml = CreateResponseXml.getSendStatusXml("Faild", "为了你的帐号安全，请先登陆客户端修改密码后提交", 0, "0", "0");
                Response.Write(returnxml);
                Response.End();
            }
            if (string.IsNullOrEmpty(password)) {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "原密码不能为空", "");
                Response.Write(returnxml);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(password))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "原密码包含sql注入字符", password);
                Response.Write(returnxml);
                Response.End();
            }
            // The new password and its confirmation must both be present, both pass checkSqlStr
            // and match exactly, since string.Equals compares ordinally and case-sensitively.
            string newpwd = Request["newpwd"],renewpwd=Request["renewpwd"];
            if (string.IsNullOrEmpty(newpwd))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "新密码不能为空", "");
                Response.Write(returnxml);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(newpwd))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "新密码包含sql注入字符", newpwd);
                Response.Write(returnxml);
                Response.End();
            }
            if (string.IsNullOrEmpty(renewpwd))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码不能为空", "");
                Response.Write(returnxml);
                Response.End();
            }
            if (!Common.DataSecurity.checkSqlStr(renewpwd))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码包含sql注入字符", renewpwd);
                Response.Write(returnxml);
                Response.End();
            }
            if (!newpwd.Equals(renewpwd))
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "确认密码和新密码输入不一致，请确认", "");
                Response.Write(returnxml);
                Response.End();
            }
            // A fresh model carries only userid and the new password, so UpdatePass gets nothing
            // else from this request. A count above 0 is treated as success.
            Model.user xmodel = new Model.user();
            xmodel.userid = userinfo.userid; xmodel.password = newpwd;//这边update方法用的是新密码
            int count = new UserBLL().UpdatePass(xmodel);
            if (count > 0)
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Success", "密码修改成功", "");
            }
            else
            {
                returnxml = CreateResponseXml.getCheckWordStatusXml("Faild", "密码修改失败", "");
            }
            Response.Write(returnxml);
            Response.End();
        }
        else
        {
            // Any unrecognised or empty action gets the parameter-error reply in the send-status
            // format.
            string returnxml = CreateResponseXml.getSendStatusXml("Faild", "参数错误", 0, "0", "0");
            Response.Write(returnxml);
            Response.End();
        }
        #endregion
    }

    /// <summary>
    /// 检测屏蔽词
    /// </summary>
    /// <param name="content"></param>
    /// <returns></returns>
    private string checkKeyword(string content,string userid)
    {
        string returnmess = "没有包含屏蔽词";
        KeyWordBLL keyword = new KeyWordBLL();
        int uid;
        int.TryParse(userid, out uid);
        string swhere = "InterfaceID in (select interfaceId from tbl_userinterface  where userid=" + uid + ")";
        List<Model.keyword> kewwordslist = keyword.GetModelList(swhere);
        Model.keyword key = new KeyWordBLL().GetModel("InterfaceID=-1 or InterfaceID is null");
        string cj = "";
        string reg = "";
        if (key != null)
        {
            cj = key.keywordinfo;
            reg = key.keywordz;
        }
        if (kewwordslist != null && kewwordslist.Count > 0)
        {
            foreach (Model.keyword k in kewwordslist)
            {
                cj += "," + k.keywordinfo;
                reg += "\n" + k.keywordz;
            }
        }
        if (!string.IsNullOrEmpty(cj.Trim()))
        {
            cj = cj.Replace("，", ",");
            string[] bhzs = cj.Split(",".ToCharArray());
            foreach (string z in bhzs)
            {
                if (!string.IsNullOrEmpty(z) && content.IndexOf(z) != -1)
                {
                    returnmess = "包含屏蔽字符：" + z;
                }
            }
        }
        if (!string.IsNullOrEmpty(reg.Trim()))
        {
            string[] regs = reg.Split("\n".ToCharArray());
            RegexpTester tester2 = new RegexpTester();
            foreach (string r in regs)
            {
                if (!string.IsNullOrEmpty(r.Trim()))
                {
                    tester2.Add(r);
                }
            }
            string returnstr = tester2.MatchReturnStr(content);
            if (returnstr != "")
            {
                returnmess = "包含屏蔽字符："+returnstr;
            }
        }
        return returnmess;
    }

    /// <summary>
    /// 发送
    /// </summary>
    /// <param name="mobile"></param>
    /// <param name="content"></param>
    /// <param name="u"></param>
    /// <param name="extno"></param>
    /// <param name="startime"></param>
    /// <param name="configInfo"></param>
    /// <param name="opflags"></param>
    /// <returns></returns>
    private string send(string mobile, string content, Model.user u,string extno,string startime,Model.config configInfo,string opflags)
    {
        // Any exception in this method, including one from int.Parse on the account's iscall, is
        // turned into a failure reply that carries the exception message.
        try
        {
            string mobilenumber = "", countnumber = "", telephonenumber = "";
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
            // One trailing comma is cut off so the split does not count an empty last entry:
            // "A,B," becomes "A,B" and two numbers. "A,," still splits into "A" and "", so it
            // counts as two.
            string index = mobile.Substring(mobile.Length - 1);
            if (index.Equals(","))
            {
                mobile = mobile.Substring(0, mobile.Length - 1);
            }
            string[] phonearray = mobile.Split(",".ToCharArray());
            int phonelength = phonearray.Length;
            // number is the count of billed messages (segments times numbers). It is computed with
            // the account's smslong as the single-message length and drives the balance check, the
            // debit and the reported balance.
            int number = mobilecount(content.Length, u.smslong, phonelength);
            // Number-count limits apply when UseMinMax is not 0: 1 takes the account's MinNum and
            // MaxNum, any other value takes the platform's. A limit of 0 means that bound is not
            // checked.
            if (configInfo.UseMinMax != 0)//是否按最小最大号码判断
            {
                int minnum = 0, maxnum = 0;
                if (configInfo.UseMinMax == 1)//优先账户
                {
                    minnum = u.MinNum; maxnum = u.MaxNum;
                }
                else//优先平台
                {
                    minnum = configInfo.MinNum; maxnum = configInfo.MaxNum;
                }
                if (minnum != 0 && phonearray.Length < minnum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild", "提交号码数小于最小号码数" + minnum+"，请增加号码后提交", 0, "0", "0");
                }
                if (maxnum != 0 && phonearray.Length > maxnum)
                {
                    return CreateResponseXml.getSendStatusXml("Faild", "提交号码数大于最大号码数"+maxnum+"，请减少号码后提交", 0, "0", "0");
                }
            }
            // Only prepaid accounts (payinfo 0) are checked. With point 100, isusedpoint 90 and
            // number 12, 12 exceeds the 10 left and the send is rejected.
            if (u.payinfo == 0 && number > (u.point - u.isusedpoint))//判断余额
            {
                return CreateResponseXml.getSendStatusXml("Faild", "账户余额不足，请充值！", 0, "0", "0");
            }
            // The account's user id is passed on as romdom and ends up as the second argument of
            // writePhone.
            int taskme = u.userid, iscalls = 0;
            if (!string.IsNullOrEmpty(u.iscall))
            {
                iscalls = int.Parse(u.iscall);
            }
            string filepath = "";
            int retu = addparenttask(mobile,phonearray, content, u, phonearray.Length, taskme, extno, iscalls, startime, number,configInfo,opflags,out filepath);
            // addparenttask returns the new parent task id. Success reports the balance after
            // subtracting number, the task id and the count of numbers.
            if (retu > 0)
           {
                return CreateResponseXml.getSendStatusXml("Success", "ok", (u.point - u.isusedpoint - number), retu.ToString(), phonearray.Length.ToString());
            }
            else
            {
                return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！1", 0, retu.ToString(), phonearray.Length.ToString());
            }
        }
        catch (Exception e)
        {
            return CreateResponseXml.getSendStatusXml("Faild", "程序异常，请重试或联系客服！" + e.Message, 0, "0", "0");
        }
    }
    /// <summary>
    /// 添加在线任务
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="phonearray"></param>
    /// <param name="content"></param>
    /// <param name="u"></param>
    /// <param name="phonelength"></param>
    /// <param name="romdom"></param>
    /// <param name="extno"></param>
    /// <param name="iscall"></param>
    /// <param name="startime"></param>
    /// <param name="configInfo"></param>
    /// <returns></returns>
    private int addparenttask(string phones, string[] phonearray,string content, Model.user u,int phonelength,int romdom,string extno,int iscall,string startime,int number,Model.config configInfo,string opflags,out string filepath)
    {
        // Records the debit first as a negative voucher of number points, with the remaining
        // balance worked out from the values loaded at login. Apostrophes in the company name are
        // doubled for the SQL literal.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - number) + "," + u.userid + ")";
        TaskBLL taskbll = new TaskBLL();
        taskbll.UpdateSql(sql);
        // Writes the number list to a new file; the returned file name is used for both the URL
        // and the absolute path set below.
        filepath=writePhone(phones, romdom);
        string urlbase = HttpContext.Current.Request.Url.AbsoluteUri;
        string urlpath = HttpContext.Current.Request.Url.AbsolutePath;
        urlbase = urlbase.Replace(urlpath, "");
        Model.parenttask y = new Model.parenttask();
        y.taskName = "";
        // filepath holds a URL under PubConstant.WwwneUrl, while fileurl holds the absolute disk
        // path under PubConstant.Path for the same file.
        y.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
        y.userid = u.userid;
        y.msgContent = content;
        y.msgCount = phonelength;
        y.num = number;
        y.Extno = extno;//特服号
        if (string.IsNullOrEmpty(startime))
        {
            // An empty start time becomes the current time, formatted with the server's current
            // culture.
            startime = DateTime.Now.ToString();
        }
        y.startTime = startime;//任务开始时间
        y.issend = 0;
        y.fileurl = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;//存入绝对路径
        y.isread = 0;
        // isaudit 0 holds the task for review and 1 lets it through. Opflags "2" always holds it,
        // and accounts with isaudit other than 1 always pass. Otherwise a config status of 1
        // passes, more numbers than auditnum holds, and accumulation may hold.
        if (opflags == "2")//关键词为审核模式
        {
            y.isaudit = 0;
        }
        else if (u.isaudit == 1)
        {
            if (configInfo.status == 1)
            {
                y.isaudit = 1;//强制关
            }
            else if (u.auditnum < phonelength)//超过审核号码数进入审核
            {
                y.isaudit = 0;
            }
            else if (u.isaccumulate == 1)
            {
                //查询发送间隔条数
                string msgnum = new TaskBLL().GetScar("select  ISNULL(sum(msgcount),0) as msgnum from tbl_sms_task where msgcontent='" + content.Replace("'", "''") + "' and userid='" + u.userid + "' and createtime>=DATEADD(hh,-" + u.previoustime + ",getdate()) ").ToString();
                if (string.IsNullOrEmpty(msgnum))
                {
                    msgnum = "0";
                }
                string bktask = "0";
                int totalnum = int.Parse(msgnum) + int.Parse(bktask);
                if (totalnum + phonelength > u.accumulate)
                {
                    y.isaudit = 0;
                }
                else
                {
                    y.isaudit = 1;
                }
            }
            else
            {
                y.isaudit = 1;
            }
        }
        else
        {
            y.isaudit = 1;
        }
        y.iscall = 1;
        y.mobiles = phones;
        //判断是否发送告警短信
        bool issendmsg= false;
        if (y.isaudit == 0)//进入审核
        {
            if (configInfo.isAlarmSmsSendOnce == 0)//告警可用
            {
                issendmsg = true;
            }
        }
        // AddParent stores the task and returns its id; the id is needed for the alarm text, the
        // log entry and the caller's reply, so the alarm comes after it.
        int parentid = new TaskBLL().AddParent(y);
        if (issendmsg)//申请是否告警，加入队列
        {
            // The alarm SMS names the task id and carries AlarmSign. The mail carries the account,
            // the number count and the content.
            addAlarmtask(configInfo, "", "任务编号:" + parentid + "等待审核" + configInfo.AlarmSign);//告警手机号码
            SmtpMail.SendMail(configInfo, u.account + ",数量：" + phonearray.Length,content);//邮箱告警
        }
        // The out value is replaced with the absolute path, so the caller ends up with the disk
        // path and not the bare file name.
        filepath = y.fileurl;
        //写入提交日志
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "提交任务" + parentid + "成功";
        log.userid = u.userid;
        new LogBLL().Add(log);
        return parentid;
    }

    /// <summary>
    /// Queues alarm messages to the platform's alarm numbers. It returns false when the list is
    /// null, blank or shorter than 5 characters before or after cleanup, and true otherwise, even
    /// when no group was queued.
    /// </summary>
    private bool addAlarmtask(Model.config configInfo, string taskname,string content)
    {
        string mobilesstr = configInfo.alarmMobile;
        if (mobilesstr == null || mobilesstr.Trim() == "" || mobilesstr.Trim().Length < 5)
        {
            return false;
        }
        mobilesstr = mobilesstr.Trim();
        // Line breaks become commas, and underscores, dashes and spaces are removed; a single pass
        // replaces each ",," with ",".
        mobilesstr = mobilesstr.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");
        if (mobilesstr == null || mobilesstr.Trim() == "" || mobilesstr.Trim().Length < 5)
        {
            return false;
        }
        string[] pnoeearray = mobilesstr.Split(",".ToCharArray());
        // Each builder starts with a fixed prefix so every number can be appended as ",number";
        // the prefix is stripped again further down.
        StringBuilder ydmobile = new StringBuilder("yd");
        StringBuilder ltmobile = new StringBuilder("lt");
        StringBuilder dxmobile = new StringBuilder("dx");
        foreach (string p in pnoeearray)
        {

            // A number goes into the first group whose patterns match and is checked against the
            // groups in this order. Numbers that match none of the patterns are dropped.
            if (System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobilelt3) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobilelt5) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobilelt1) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobilelt4) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobilelt7))
            {
                ltmobile.Append(",").Append(p);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyd3) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyd5) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyd8) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyd9) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyd7) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobileyds))
            {
                ydmobile.Append(",").Append(p);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxm1) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxm2) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxm3) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxm4) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxm7) || System.Text.RegularExpressions.Regex.IsMatch(p, CommonsHelper.mobiledxlt1))
            {
                dxmobile.Append(",").Append(p);
            }
        }
        // Removing the prefix together with its comma leaves "A,B" from "yd,A,B"; the second
        // Replace empties a group that received no number.
        ydmobile = ydmobile.Replace("yd,", "").Replace("yd", "");
        ltmobile = ltmobile.Replace("lt,", "").Replace("lt", "");
        dxmobile = dxmobile.Replace("dx,", "").Replace("dx", "");
        // A group is queued only if its list has more than 5 characters. AlarmYD works both as the
        // switch (any value but 1 enables it) and as the child task's interfaceID.
        if (!string.IsNullOrEmpty(ydmobile.ToString()) && ydmobile.ToString().Length > 5)
        {
            if (configInfo.AlarmYD != 1)
            {
                string[] phones = ydmobile.ToString().Split(",".ToCharArray());
                // Writes this group's numbers to a file and builds a parent task with msgCount and
                // num both equal to the count of numbers, since each alarm is billed as one
                // message per number.
                string filepath = writePhone(ydmobile.ToString(), 100101);
                TaskBLL TaskBLL = new TaskBLL();
                Model.parenttask y = new Model.parenttask();
                y.taskName = taskname;
                y.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                y.userid = 10;
                y.msgContent = content;
                y.msgCount = phones.Length;
                y.num = phones.Length;
                string startTime = DateTime.Now.ToString();
                y.startTime = startTime;//任务开始时间
                y.issend = 0;
                // isaudit 2 is a third state beside 0 and 1, set so the parent task skips the
                // review decision made for customer tasks.
                y.isaudit = 2;//不经过审核
                y.fileurl = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;//存入绝对路径
                y.isread = 1;
                y.iscall = 0;
                y.mobiles = ydmobile.ToString();
                // The parent is stored first because its id links the child task. The child then
                // records the interface, a priority of 5 and the same file.
                int parentid = TaskBLL.AddParent(y);
                Model.task m = new Model.task();
                m.startTime = startTime;
                m.mobiles = ydmobile.ToString();
                m.interfaceID = configInfo.AlarmYD;
                m.taskName = taskname;
                m.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                m.absolutepath = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;
                m.msgContent = content;
                m.msgCount = phones.Length;
                m.userid = 10;
                m.priority = 5;
                m.parenttaskid = parentid;
                m.status = 0;
                TaskBLL.Add(m);
                // After the child is added, the parent is marked read with issend 6 and a status
                // text, so it is not split again.
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                TaskBLL.executeSql(sql);
            }
        }
        // Same steps as the first group, with AlarmLT as the switch and interface and the second
        // fixed writePhone argument.
        if (!string.IsNullOrEmpty(ltmobile.ToString()) && ltmobile.ToString().Length > 5)
        {
            if (configInfo.AlarmLT != 1)
            {
                string[] phones = ltmobile.ToString().Split(",".ToCharArray());
                string filepath = writePhone(ltmobile.ToString(), 100102);
                TaskBLL TaskBLL = new TaskBLL();
                Model.parenttask y = new Model.parenttask();
                y.taskName = taskname;
                y.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                y.userid = 10;
                y.msgContent = content;
                y.msgCount = phones.Length;
                y.num = phones.Length;
                string startTime = DateTime.Now.ToString();
                y.startTime = startTime;//任务开始时间
                y.issend = 0;
                y.isaudit = 2;//不经过审核
                y.fileurl = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;//存入绝对路径
                y.isread = 1;
                y.iscall = 0;
                y.mobiles = ltmobile.ToString();
                int parentid = TaskBLL.AddParent(y);
                Model.task m = new Model.task();
                m.startTime = startTime;
                m.mobiles = ltmobile.ToString();
                m.interfaceID = configInfo.AlarmLT;
                m.taskName = taskname;
                m.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                m.absolutepath = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;
                m.msgContent = content;
                m.msgCount = phones.Length;
                m.userid = 10;
                m.priority = 5;
                m.parenttaskid = parentid;
                m.status = 0;
                TaskBLL.Add(m);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                TaskBLL.executeSql(sql);
            }
        }
        // Same steps again, with AlarmDX as the switch and interface and the third fixed
        // writePhone argument.
        if (!string.IsNullOrEmpty(dxmobile.ToString()) && dxmobile.ToString().Length > 5)
        {
            if (configInfo.AlarmDX != 1)
            {
                string[] phones = dxmobile.ToString().Split(",".ToCharArray());
                string filepath = writePhone(dxmobile.ToString(), 100103);
                TaskBLL TaskBLL = new TaskBLL();
                Model.parenttask y = new Model.parenttask();
                y.taskName = taskname;
                y.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                y.userid = 10;
                y.msgContent = content;
                y.msgCount = phones.Length;
                y.num = phones.Length;
                string startTime = DateTime.Now.ToString();
                y.startTime = startTime;//任务开始时间
                y.issend = 0;
                y.isaudit = 2;//不经过审核
                y.fileurl = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;//存入绝对路径
                y.isread = 1;
                y.iscall = 0;
                y.mobiles = dxmobile.ToString();
                int parentid = TaskBLL.AddParent(y);
                Model.task m = new Model.task();
                m.startTime = startTime;
                m.mobiles = dxmobile.ToString();
                m.interfaceID = configInfo.AlarmDX;
                m.taskName = taskname;
                m.filepath = Common.PubConstant.WwwneUrl + "sendfile/" + filepath;
                m.absolutepath = Common.PubConstant.Path + @"clientsite\sendfile\" + filepath;
                m.msgContent = content;
                m.msgCount = phones.Length;
                m.userid = 10;
                m.priority = 5;
                m.parenttaskid = parentid;
                m.status = 0;
                TaskBLL.Add(m);
                string sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                TaskBLL.executeSql(sql);
            }
        }
        return true;
    }

    /// <summary>
    /// 短信拆分
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="telNum"></param>
    /// <returns></returns>
    public static int telcount(int contentLength, int telNum)
    {
        // Multiplies the count of numbers by tiers of content length: up to 60 characters gives 1,
        // up to 114 gives 2, up to 168 gives 3, up to 222 gives 4 and above that 5. For example,
        // 100 characters to 3 numbers gives 6.
        int telNumCount = telNum;
        if (contentLength > 60 && contentLength <= 114)
        {
            telNumCount = telNum * 2;
        }
        else if (contentLength > 114 && contentLength <= 168)
        {
            telNumCount = telNum * 3;
        }
        else if (contentLength > 168 && contentLength <= 222)
        {
            telNumCount = telNum * 4;
        }
        else if (contentLength > 222)
        {
            telNumCount = telNum * 5;
        }
        return telNumCount;
    }

    /// <summary>
    /// 写入号码文件
    /// </summary>
    /// <param name="phones"></param>
    /// <param name="rondom"></param>
    /// <returns></returns>
    private string writePhone(string phones,int rondom)
    {
        // Takes the next file number from the application-wide counter under Application.Lock, so
        // concurrent requests never get the same number. Past 9999999 it wraps to 1, and the cast
        // needs Application["txtIndex"] to already hold an int.
        int txtIndex = 0;
        Application.Lock();
        Application["txtIndex"] = (int)Application["txtIndex"] + 1;
        if ((int)Application["txtIndex"] > 9999999)
        {
            Application["txtIndex"] = 1;
        }
        txtIndex = (int)Application["txtIndex"];
        Application.UnLock();
        // The file goes to the clientsite\sendfile folder under PubConstant.Path, the same folder
        // that both stored paths point to.
        string path=Common.PubConstant.Path+@"clientsite\sendfile\";
        string txtname = Common.Utils.GetSaveFilePath(txtIndex);
        Console.WriteLine(txtname+":"+txtIndex);
        // FileMode.Create overwrites any file of the same name, so a wrapped counter reuses an old
        // name.
        System.IO.FileStream fs = new System.IO.FileStream(path + txtname, System.IO.FileMode.Create);
        System.IO.StreamWriter sw = new System.IO.StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return txtname;
    }
    /// <summary>
    /// 写入日志文件
    /// </summary>
    /// <param name="rondom"></param>
    /// <returns></returns>
    public static string GetSaveFilePathLog(int rondom)
    {
        // Builds "log" plus a timestamp with a 12-hour hour field and ten-thousandths of a second,
        // then the given number and ".txt".
        DateTime filePath = DateTime.Now;
        return "log" + filePath.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
    }


    /// <summary>
    /// 短信发送条数
    /// </summary>
    /// <param name="contentLength"></param>
    /// <param name="firstLength"></param>
    /// <param name="phonelength"></param>
    /// <returns></returns>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A single-message length of 3 or less falls back to 70, and empty content counts as 1
        // character. Longer content uses segments of length minus 3: with 70, 150 characters need
        // ceil(150/67) = 3 segments, so 4 numbers give 12.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int number = phonelength;
        int appendLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            number = phonelength;
        }
        else
        {
            number = (Convert.ToInt32(Math.Ceiling((double)contentLength / (double)appendLength))) * phonelength;
        }
        return number;
    }
    /// <summary>
    /// 获取付费类型
    /// </summary>
    /// <param name="payinfo"></param>
    /// <returns></returns>
    private static string getPayInfo(int payinfo)
    {
        // Any payinfo other than 0 is reported with the postpaid label.
        string payinfos = "";
        if (payinfo == 0)
        {
            payinfos = "预付费";
        }
        else
        {
            payinfos = "后付费";
        }
        return payinfos;
    }
    public bool ispass(string str)
    {
        return true;
    }

    /// <summary>
    /// Looks for blocked words in the shared dictionary: key -1 holds the global entries and other
    /// keys are interface ids. Within each entry, slot 0 holds comma-separated plain words and slot
    /// 1 a RegexpTester. The first hit is returned, global before the user's interfaces, else "".
    /// </summary>
    public string checkMyKeyword(int userid,string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        // A missing global entry or missing slot is only logged at Info level, and the check then
        // continues with the user's interfaces.
        if (mykeyword.ContainsKey(-1))
        {
            Dictionary<int, object> ht = mykeyword[-1];
            if (ht.ContainsKey(0))
            {
                string keywordstr = ht[0].ToString();
                string[] strs = keywordstr.Split(',');
                foreach (string s in strs)
                {
                    // Emptiness is tested on the trimmed word but the untrimmed word is searched,
                    // so in "a, b" the second word is " b" with its leading space.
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
            if (ht.ContainsKey(1))
            {
                // Slot 1 is cast to RegexpTester and a non-empty result from MatchReturnStr counts
                // as a hit.
                RegexpTester rt = (RegexpTester)ht[1];
                string returnstr = rt.MatchReturnStr(content);
                if (returnstr != "")
                {
                    return returnstr;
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
        UserBLL ubll = new UserBLL();
        // The user's interface ids come from UserBLL. Each id is looked up in the same dictionary
        // and checked the same way as the global entry, plain words first.
        List<Model.userinterface> userinterfaces = ubll.GetInterfaceList(" userid=" + userid);
        foreach (Model.userinterface u in userinterfaces)
        {
            int interfaceid = u.interfaceid;
            if (mykeyword.ContainsKey(interfaceid))
            {
                Dictionary<int, object> ht = mykeyword[interfaceid];
                if (ht.ContainsKey(0))
                {
                    string keywordstr = ht[0].ToString();
                    string[] strs = keywordstr.Split(',');
                    foreach (string s in strs)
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
                    LogsHelper.Info("通道id:" + interfaceid + "中未找到普通屏蔽词");
                }
                if (ht.ContainsKey(1))
                {
                    RegexpTester rt = (RegexpTester)ht[1];
                    string returnstr = rt.MatchReturnStr(content);
                    if (returnstr != "")
                    {
                        return returnstr;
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
        // An empty string means no blocked word was found; Page_Load relies on this when it
        // compares the result to "".
        return "";
    }
}
