/*
 * Serves a page that lists and edits blocked-word records, with one record per channel plus a
 * shared record with InterfaceID -1 that applies to all channels. Page_Load checks the session
 * user and an access right, then acts on the action parameter. An add saves the posted words and
 * redirects back, and a clear blanks one record and ends the response with a script. In all other
 * cases it builds the table into ViewState. keywordList first calls cleansKeyWord so the keyword
 * table matches the current channel list, then renders HTML rows with view, edit and clear links.
 * Both write paths add a log entry with the caller's IP and user id.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using Common;
using System.Text;
using Model;
using BLL;

public class _keywordForSort : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set from the session in Page_Load. keywordList, clearKeyWord and addKeyWord read its userid,
    /// so they depend on Page_Load having run first.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        object userSession = Session["userinfo"];
        if (userSession == null)
        {
            // With no session user, the request is transferred to session.aspx before the user
            // cast below.
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without right 64, the user gets an alert and a script redirect to Default.aspx, and the
        // response ends before any data work.
        if (!checkright(64))//无访问权限
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }

        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        string action = Request["action"];
        // A missing action becomes an empty string, so the Equals calls below cannot throw and the
        // request falls through to rendering the list.
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        if (action.Equals("add"))
        {
            addKeyWord();
            // The redirect makes the browser load the list with a fresh request, so a refresh does
            // not repeat the add.
            Response.Redirect("keywordForSort.aspx");
            Response.End();
        }
        if (action.Equals("clear"))
        {
            // clearKeyWord ends the response itself, so the list below is built only when neither
            // action ran.
            clearKeyWord();
        }

        this.ViewState["keywordList"] = keywordList();
    }

    #region 定义变量

    private int _InterfaceID;
    private int _keywordid;


    #endregion

    /// <summary>
    /// Builds the table body with one row per record whose InterfaceID is not 0. Each row shows the
    /// channel name, the word list and the replacement text. It returns an empty string when no
    /// record matches.
    /// </summary>
    public String keywordList()
    {
        // Syncing first makes sure each current channel and the -1 record have a row before the
        // query below reads them.
        cleansKeyWord();
        StringBuilder sb = new StringBuilder();
        KeyWordForSortBLL keywordBLL = new KeyWordForSortBLL();
        InterfaceBLL bll = new InterfaceBLL();
        string strWhere = "1=1 ";

        config conf = getConfigInfo();
        string kwWhere = " InterfaceID<>0 ";
        // Names and entries are both limited to the user's granted channels, but the
        // all-channels list (-1) is still shown.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conf != null && conf.setuseagents == 1)
        {
            strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
            kwWhere += " and (InterfaceID=-1 or InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ")) ";
        }
        List<Interface> li = bll.GetModelList(strWhere);
        List<keyword> lk = keywordBLL.GetModelList(kwWhere);

        if (lk != null && lk.Count > 0)
        {
            Dictionary<int, String> diInter = getinterName(li);
            String interfaceName = "";
            String keywordinfo = "";
            String keywordz = "";

            foreach (keyword kk in lk)
            {
                // A record whose channel has no name in the map gets a blank name, except the -1
                // record, which gets a red label. That label is appended unencoded, while channel
                // names are HTML-encoded.
                if (diInter.ContainsKey(kk.InterfaceID))
                {
                    interfaceName = HttpUtility.HtmlEncode(diInter[kk.InterfaceID]);
                }
                else
                {
                    interfaceName = "";
                    if (kk.InterfaceID == -1)
                    {
                        interfaceName = "<font color='red'>所有通道屏蔽词(针对所有通道屏蔽)</font>";
                    }
                }
                keywordinfo = kk.keywordinfo;
                keywordz = kk.keywordz;
                // Display is trimmed only. For example, a 60-character word list shows its first
                // 50 characters plus "...", and replacements are cut at 20 the same way.
                if (keywordinfo.Length > 50)
                {
                    keywordinfo = keywordinfo.Substring(0, 50) + "...";
                }
                if (keywordz.Length > 20)
                {
                    keywordz = keywordz.Substring(0, 20) + "...";
                }
                sb.Append("<TR><td style='padding-left:5px;'>").Append(interfaceName).Append("</td>");
                sb.Append("<td>").Append(HttpUtility.HtmlEncode(keywordinfo)).Append("</td>");
                sb.Append("<td>").Append(HttpUtility.HtmlEncode(keywordz)).Append("</td>");
                // The view and edit links both open keywordForSortedit.aspx with the record id.
                // The clear link passes the id and InterfaceID to the page script isclearkeyw.
                sb.Append("<td><a href='keywordForSortedit.aspx?keywordid=")
                    .Append(kk.keywordid).Append("'>查看</a><a href='keywordForSortedit.aspx?keywordid=")
                    .Append(kk.keywordid).Append("'>|编辑</a><a href='#' onclick='isclearkeyw(")
                    .Append(kk.keywordid).Append(",").Append(kk.InterfaceID).Append(");'>|清除</a></td>");
            }

        }
        return sb.ToString();
    }

    /**
     * 清除屏蔽词
     */
    public void clearKeyWord()
    {
        // The record is kept but its words and replacements are set to empty strings. Then a
        // notice is added, the channel id is logged, and the response ends with a success alert.
        Model.keyword mm = new Model.keyword();
        if (!string.IsNullOrEmpty(Request["keywordid"]))
        {
            mm.keywordid = int.Parse(Request["keywordid"]);
        }
        else
        {
            // Without keywordid, nothing is updated: an alert is written and the response ends.
            Response.Write("<script type='text/javascript'>alert('数据丢失导致屏蔽词清除失败，请联系管理员');location.href='keywordForSort.aspx';</script>");
            Response.End();
        }
        if (!string.IsNullOrEmpty(Request["InterfaceID"]))
        {
            mm.InterfaceID = int.Parse(Request["InterfaceID"]);
        }
        mm.keywordinfo = "";
        mm.keywordz = "";
        KeyWordForSortBLL keywordBLL = new KeyWordForSortBLL();
        keywordBLL.Update(mm);

        NotifyBLL notifyBLL = new NotifyBLL();
        notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDSNOUSEFORSORT);

        Model.Log logg = new Model.Log();
        logg.ip = Utils.GetIp();
        logg.content = "清除分包屏蔽词" + mm.InterfaceID;
        logg.userid = u.userid;
        new LogBLL().Add(logg);
        Response.Write("<script type='text/javascript'>alert('屏蔽词清除成功');location.href='keywordForSort.aspx';</script>");
        Response.End();
    }
    /**
     * 获取通道名称
     */
    public Dictionary<int, String> getinterName(List<Model.Interface> interList)
    {
        // Maps interfaceID to interfaceName. Because the indexer overwrites, a repeated id keeps
        // the last name, and null or empty input gives an empty map.
        Dictionary<int, String> diInter = new Dictionary<int, String>();
        if (interList != null && interList.Count > 0)
        {
            foreach (Model.Interface M in interList)
            {
                diInter[M.interfaceID] = M.interfaceName;
            }
        }
        return diInter;
    }
    /// <summary>
    /// 客户端脚本
    /// </summary>
    /// <param name="jsContent">js内容</param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbJsContent = new StringBuilder();
        sbJsContent.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any literal braces in it must be doubled or
        // AppendFormat throws a FormatException. The response ends after the script is written.
        sbJsContent.AppendFormat(jsContent);
        sbJsContent.Append("</script>");
        Response.Write(sbJsContent.ToString());
        Response.End();
    }
    /**
     * 添加屏蔽词
     */
    public void addKeyWord()
    {
        string keyword = Request["keyword"];
        // Each field is rejected with an alert and a step back in history whenever ProcessSqlStr
        // returns a non-empty result.
        if (DataSecurity.ProcessSqlStr(keyword) != "")
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        string keywordz = Request["keywordz"];
        if (DataSecurity.ProcessSqlStr(keywordz) != "")
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        Model.keyword mm = new Model.keyword();
        // A missing keywordid or InterfaceID leaves that field unset on the model passed to
        // Update.
        if (!string.IsNullOrEmpty(Request["keywordid"]))
        {
            mm.keywordid = int.Parse(Request["keywordid"]);
        }
        if (!string.IsNullOrEmpty(Request["InterfaceID"]))
        {
            mm.InterfaceID = int.Parse(Request["InterfaceID"]);
        }
        // Line breaks become commas, and a single pass collapses double commas. For example,
        // "a\n\nb" becomes "a,b". Empty pieces that are still left, such as from three commas in a
        // row, are skipped in the loop.
        keyword = keyword.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",");
        string[] kw = keyword.Split(",".ToCharArray());
        keyword = "";
        int index = 0;
        for (int i = 0; i < kw.Length; i++)
        {
            // Whole words are compared, so only exact repeats are dropped. For example,
            // "spam\nspa\nspam" is saved as "spam,spa".
            if (kw[i] != "" && ("," + keyword + ",").IndexOf("," + kw[i] + ",") == -1)
            {
                // index counts the kept words, so only the first one is stored without a leading
                // comma.
                if (index == 0)
                {
                    keyword = kw[i];
                    index++;
                }
                else
                {
                    keyword = keyword + "," + kw[i];
                    index++;
                }
            }
        }

        // Replacements are split on line breaks only, so a comma inside a replacement line stays
        // part of that line.
        keywordz = keywordz.Replace("\r\n", "\n");
        string[] kwz = keywordz.Split("\n".ToCharArray());
        keywordz = "";
        int indexz = 0;
        for (int i = 0; i < kwz.Length; i++)
        {
            // Replacement lines are deduplicated the same way, as whole lines, and stay one per
            // line.
            if (kwz[i] != "" && ("\n" + keywordz + "\n").IndexOf("\n" + kwz[i] + "\n") == -1)
            {
                if (indexz == 0)
                {
                    keywordz = kwz[i];
                    indexz++;
                }
                else
                {
                    keywordz = keywordz + "\n" + kwz[i];
                    indexz++;
                }
            }
        }
        // Update writes both deduplicated lists to the record chosen by keywordid. This method
        // does not end the response; Page_Load redirects afterwards.
        mm.keywordinfo = keyword;
        mm.keywordz = keywordz;
        KeyWordForSortBLL keywordBLL = new KeyWordForSortBLL();
        keywordBLL.Update(mm);

        Model.Log logg = new Model.Log();
        logg.ip = Utils.GetIp();
        logg.content = "编辑关键词";
        logg.userid = u.userid;
        new LogBLL().Add(logg);
    }

    public Model.keyword getList()
    {
        KeyWordForSortBLL keywordBLL = new KeyWordForSortBLL();
        return keywordBLL.GetModel();
    }


    /*
     *  初始化时 检查接口的屏蔽词是否增加
     */
    public void cleansKeyWord()
    {
        // Brings the keyword table in line with the channel table in three steps. It adds an empty
        // record for each channel id other than 0 and 1 that lacks one, deletes records whose
        // channel is gone (except -1), and adds the -1 record if it is missing. Any exception is
        // logged and swallowed, so the list is still rendered.
        try
        {
            KeyWordForSortBLL keywordBLL = new KeyWordForSortBLL();
            InterfaceBLL bll = new InterfaceBLL();
            List<Model.Interface> li = bll.GetModelList("");
            List<keyword> lk = keywordBLL.GetModelList(" InterfaceID<>0 ");
            Dictionary<int, String> diInter = MapsDataHelper.getInterfaceDic(li);
            Dictionary<int, int> diKw = MapsDataHelper.getkeywordDic(lk);
            foreach (KeyValuePair<int, String> k in diInter)
            {
                // Example: with channels 0, 1, 5 and 7 and a record only for 5, one empty record
                // is added for 7.
                if (!diKw.ContainsKey(k.Key) && k.Key != 0 && k.Key != 1)
                {
                    Model.keyword kk = new keyword();
                    kk.InterfaceID = k.Key;
                    kk.keywordinfo = "";
                    kk.keywordz = "";
                    keywordBLL.Add(kk);
                    // This keeps diKw in step with the rows just added. Those ids are in diInter,
                    // so the delete loop below leaves them alone.
                    diKw[k.Key] = k.Key;
                }
            }
            foreach (KeyValuePair<int, int> k in diKw)
            {
                // Example: if records exist for 5 and -1 but channel 5 is gone,
                // DeleteForInterface(5) runs and -1 is kept.
                if (!diInter.ContainsKey(k.Key) && k.Key != -1)
                {
                    keywordBLL.DeleteForInterface(k.Key);
                }
            }
            if (!diKw.ContainsKey(-1))
            {
                Model.keyword kk = new keyword();
                kk.InterfaceID = -1;
                kk.keywordinfo = "";
                kk.keywordz = "";
                keywordBLL.Add(kk);
            }
        }
        catch (Exception err)
        {
            // The message, source and full text are logged separately, followed by the exception
            // object itself.
            LogsHelper.Error("_keywordForSort  # {0} ", err.Message);
            LogsHelper.Error("_keywordForSort  # {0} ", err.Source);
            LogsHelper.Error("_keywordForSort  # {0} ", err.ToString());
            LogsHelper.Error(err);
        }
    }
    /// <summary>
    /// A plain get and set over _InterfaceID, with no checks.
    /// </summary>
    public int InterfaceID
    {
        set
        {
            _InterfaceID = value;
        }
        get
        {
            return _InterfaceID;
        }
    }


    /// <summary>
    /// A plain get and set over _keywordid, with no checks.
    /// </summary>
    public int keywordid
    {
        set
        {
            _keywordid = value;
        }
        get
        {
            return _keywordid;
        }
    }
}
