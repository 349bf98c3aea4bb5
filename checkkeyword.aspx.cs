/*
 * Checks text posted in the "content" request value against blocked words for the logged-in user
 * and writes the result as plain text. Page_Load requires a session user and then passes the text
 * to checkKeyword. checkKeyword loads the keyword table with getMyKeyword and hands it to
 * checkMyKeyword. checkMyKeyword checks the global channel -1 first and then each interface id
 * linked to the user, and returns the first hit.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using Common;
using System.Collections.Generic;
using BLL;

public partial class checkkeyword : Common.Base
{
    /// <summary>
    /// Set from the session in Page_Load before checkKeyword runs, which reads its userid.
    /// </summary>
    public user u = null;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            // Without a session user the request goes to session.aspx and no check runs.
            Server.Transfer("session.aspx"); Response.End(); return;
        }
        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // If "content" is absent, the page produces no output of its own.
        if (Request["content"] != null)
        {
            checkKeyword(Request["content"]);
        }
    }
    protected void checkKeyword(string content)
    {
        try
        {
            // The outer key is a channel id (-1 for global). Inner key 0 holds a comma-separated
            // word list and key 1 holds a RegexpTester.
            Dictionary<long, Dictionary<int, object>> mykeyword = getMyKeyword();
            string retstr = checkMyKeyword(u.userid, content, mykeyword);
            // An empty string means no match. Any other value is the matched word or regex result.
            if (retstr != "")
            {
                Response.Write("包含屏蔽字符：" + retstr);
                Response.End();
            }
        }
        catch (Exception ex)
        {
            LogsHelper.Error("checkkeyword {0} # ", ex.Message);
            LogsHelper.Error("checkkeyword {0} # ", ex.Source);
            LogsHelper.Error("checkkeyword {0} # ", ex.ToString());
            Common.LogsHelper.Error(ex);
        }
        // Reached when retstr was empty or the check threw.
        Response.Write("没有包含屏蔽词");
        Response.End();
    }
    /// <summary>
    /// Returns the first match in this order: global words, global regex, then each interface's
    /// words and regex in list order. Returns "" when nothing matches or when an exception is
    /// caught.
    /// </summary>
    public string checkMyKeyword(int userid, string content, Dictionary<long, Dictionary<int, object>> mykeyword)
    {
        try
        {
            //全局屏蔽词检查
            if (mykeyword.ContainsKey(-1L))
            {
                Dictionary<int, object> keyword_content = mykeyword[-1L];
                if (keyword_content.ContainsKey(0))
                {
                    string strkeyword = keyword_content[0].ToString();
                    // Entries are not trimmed before matching. For "foo, bar" the second entry is
                    // " bar", so content "a bar" matches it and "abar" does not.
                    string[] strkeywordarr = strkeyword.Split(",".ToCharArray());
                    foreach (string qzfstr in strkeywordarr)
                    {
                        // Blank or whitespace-only entries, such as those from ",," or a trailing
                        // comma, are skipped. Without this, an empty entry would match any
                        // content.
                        if (!string.IsNullOrEmpty(qzfstr.Trim()) && content.IndexOf(qzfstr) != -1)
                        {
                            return qzfstr;
                        }
                    }
                }
                else
                {
                    LogsHelper.Info("通道id-1中未找到普通屏蔽词");
                }
                if (keyword_content.ContainsKey(1))
                {
                    // The cast assumes key 1 always holds a RegexpTester. Any other type throws
                    // and is caught below, which gives "".
                    RegexpTester regexp = (RegexpTester)keyword_content[1];
                    string retstr = regexp.MatchReturnStr(content);
                    if (retstr != "")
                        return retstr;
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
            //全局屏蔽词检查
            //<客户端-账户级别屏蔽词检查>
            UserBLL userbll = new UserBLL();
            // The filter string is built from the integer userid, so an id of 5 gives " userid=5".
            List<userinterface> userinterfacelist = userbll.GetInterfaceList(" userid=" + userid);
            foreach (var item in userinterfacelist)
            {
                int userinterface = item.interfaceid;
                // The int interface id widens to long to match the outer key type.
                if (mykeyword.ContainsKey(userinterface))
                {
                    Dictionary<int, object> keyword_content = mykeyword[userinterface];
                    if (keyword_content.ContainsKey(0))
                    {
                        string strkeyword = keyword_content[0].ToString();
                        string[] strkeywordarr = strkeyword.Split(",".ToCharArray());
                        foreach (string qzfstr in strkeywordarr)
                        {
                            if (!string.IsNullOrEmpty(qzfstr.Trim()) && content.IndexOf(qzfstr) != -1)
                            {
                                return qzfstr;
                            }
                        }
                    }
                    else
                    {
                        LogsHelper.Info("通道id:" + userinterface.ToString() + "中未找到普通屏蔽词");
                    }
                    if (keyword_content.ContainsKey(1))
                    {
                        RegexpTester regexp = (RegexpTester)keyword_content[1];
                        string retstr = regexp.MatchReturnStr(content);
                        if (retstr != "")
                            return retstr;
                    }
                    else
                    {
                        LogsHelper.Info("通道id:" + userinterface.ToString() + "中未找到正则屏蔽词");
                    }

                }
                else
                {
                    LogsHelper.Info("屏蔽词全局中未找到通道id:" + userinterface.ToString());
                }
            }
            //<客户端-账户级别屏蔽词检查>
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so a failed lookup reads as "no blocked word".
            LogsHelper.Error("checkkeyword {0} # ", ex.Message);
            LogsHelper.Error("checkkeyword {0} # ", ex.Source);
            LogsHelper.Error("checkkeyword {0} # ", ex.ToString());
            Common.LogsHelper.Error(ex);
        }
        // Also the result when the user has no interfaces and the global check found nothing.
        return "";
    }
}
