/*
 * Serves a page that lists, clears and saves blocked-word records for each channel, once the
 * request has a session user and passes permission bit 1 << 6. Page_Load acts on the action
 * request value: add saves the posted words and redirects back to keyword.aspx, clear empties one
 * record and ends the response with a script, and any other value falls through to building the
 * table rows, which go into ViewState. Before listing, cleansKeyWord matches records against
 * channels. It adds an empty record for each visible channel other than 0 and 1 that lacks one,
 * and for -1. It deletes records whose channel no longer exists. Each save or clear also adds a
 * notification and an operation log entry with the user id and IP.
 */
using BLL;
using Common;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;

public class _keyword : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The session user, set in Page_Load before any action runs; every method that reads u.userid
    /// depends on that order.
    /// </summary>
    public Model.user u;
    private int _InterfaceID = 0;
    private int _keywordid = 0;
    protected void Page_Load(object sender, EventArgs e)
    {
        object user = Session["userinfo"];
        if (null == user)
        {
            // Without a session user the request moves to session.aspx and the rest of this page
            // does not run.
            Server.Transfer("session.aspx");
            Response.End();
        }
        //变量初试化和权限检查
        if (!checkright(1 << 6))
        {
            // 1 << 6 is 64; a user who fails that check gets an alert, is sent to Default.aspx and
            // the response ends, so no action runs.
            StringBuilder sbr = new StringBuilder();
            sbr.Append("<script language='javascript' defer>");
            sbr.AppendFormat("alert('{0}');", "无访问权限");
            sbr.AppendFormat("location.href='{0}'", "Default.aspx");
            sbr.Append("</script>");
            Response.Write(sbr.ToString());
            Response.End();
        }
        //系统安全检测
        DataSecurity.ProcessRequest();

        u = (Model.user)Session["userinfo"];

        string action = Request["action"];
        // A missing action becomes empty so the Equals calls below cannot hit null; an unknown
        // action simply reaches the listing.
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }

        if (action.Equals("add"))
        {
            addKeyWord();
            // Redirecting after a save means a browser refresh reloads the list instead of posting
            // the words again.
            Response.Redirect("keyword.aspx");
            Response.End();
        }

        if (action.Equals("clear"))
        {
            // clearKeyWord ends the response itself, so the listing below is not built after a
            // clear.
            clearKeyWord();
        }

        ViewState["keywordList"] = keywordList();
    }
    /// <summary>
    /// 列表
    /// </summary>
    /// <returns></returns>
    public string keywordList()
    {
        // Running the check first means each visible channel and the -1 entry already have a row
        // before the query below reads them.
        cleansKeyWord();
        StringBuilder dataContent = new StringBuilder();
        BLL.KeyWordBLL bll = new BLL.KeyWordBLL();
        BLL.InterfaceBLL bllinterface = new BLL.InterfaceBLL();
        List<Model.Interface> interList = bllinterface.GetModelList("");
        // Rows with InterfaceID 0 are never listed, and cleansKeyWord never creates them either.
        string kwWhere = " InterfaceID<>0 ";
        Model.config cfgModel = getConfigInfo();
        // A restricted agent sees the lists of the channels granted to them and the all-channels
        // list (-1), as cleansKeyWord and keywordedit treat them.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cfgModel != null && cfgModel.setuseagents == 1)
        {
            kwWhere += " and (InterfaceID=-1 or InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ")) ";
        }
        List<Model.keyword> keyList = bll.GetModelList(kwWhere);
        if (keyList != null && keyList.Count > 0)
        {
            // Maps channel id to name; names are HTML-encoded on use, while the fixed -1 label is
            // trusted markup and goes in as is.
            Dictionary<int, string> diclist = getinterName(interList);
            string interName = "";
            string keywordinfo = "";
            string keywordz = "";
            foreach (Model.keyword item in keyList)
            {

                if (diclist.ContainsKey(item.InterfaceID))
                {
                    interName = HttpUtility.HtmlEncode(diclist[item.InterfaceID]);
                }
                else
                {
                    interName = "";
                    if (item.InterfaceID == -1)
                    {
                        interName = "<font color='red'>所有通道屏蔽词(针对所有通道屏蔽)</font>";
                    }
                }

                keywordinfo = item.keywordinfo;
                keywordz = item.keywordz;
                // A 60-character word list shows its first 50 characters plus "..."; keywordz is
                // cut at 20. Cutting happens before encoding, so an entity such as &amp; is never
                // split.
                if (keywordinfo.Length > 50)
                {
                    keywordinfo = keywordinfo.Substring(0, 50) + "...";
                }
                if (keywordz.Length > 20)
                {
                    keywordz = keywordz.Substring(0, 20) + "...";
                }
                dataContent.Append("<TR><td style='padding-left:5px;'>").Append(interName).Append("</td>");


                dataContent.Append("<td>").Append(HttpUtility.HtmlEncode(keywordinfo)).Append("</td>");
                dataContent.Append("<td>").Append(HttpUtility.HtmlEncode(keywordz)).Append("</td>");
                // The record id and the channel id are passed to the isclearkeyw page script.
                dataContent.Append("<td><a href='keywordview.aspx?keywordid=").Append(item.keywordid).Append("'>查看</a><a href='keywordedit.aspx?keywordid=").Append(item.keywordid).Append("'>|编辑</a><a href='#' onclick='isclearkeyw(").Append(item.keywordid).Append(",").Append(item.InterfaceID).Append(");'>|清除</a></td>");
            }
        }
        return dataContent.ToString();
    }

    /// <summary>
    /// 清除关键词
    /// </summary>
    public void clearKeyWord()
    {
        // Clearing writes empty strings into both word fields instead of deleting the row, so the
        // channel keeps its record.
        Model.keyword model = new Model.keyword();
        Model.Log logModel = new Model.Log();
        if (!string.IsNullOrEmpty(Request["keywordid"]))
        {
            // int.Parse throws FormatException on a non-numeric keywordid.
            model.keywordid = int.Parse(Request["keywordid"]);
        }
        else
        {
            // A missing keywordid ends the response here, so Update never runs without an id.
            Response.Write("<script type='text/javascript'>alert('数据丢失导致屏蔽词清除失败，请联系管理员');location.href='keyword.aspx';</script>");
            Response.End();
        }
        if (!string.IsNullOrEmpty(Request["InterfaceID"]))
        {
            // The channel id also goes into the log text; for channel 5 it reads 清除屏蔽词5.
            model.InterfaceID = int.Parse(Request["InterfaceID"]);
        }
        model.keywordinfo = "";
        model.keywordz = "";

        BLL.KeyWordBLL bll = new BLL.KeyWordBLL();
        bll.Update(model);
        BLL.NotifyBLL bllNotify = new BLL.NotifyBLL();
        // The same notification constant is added after a save in addKeyWord.
        bllNotify.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS);


        //操作日志
        logModel.ip = Utils.GetIp();
        logModel.content = "清除屏蔽词" + model.InterfaceID;
        logModel.userid = u.userid;
        BLL.LogBLL bllLog = new BLL.LogBLL();
        bllLog.Add(logModel);


        Response.Write("<script type='text/javascript'>alert('屏蔽词清除成功');location.href='keyword.aspx';</script>");
        Response.End();
    }

    public Dictionary<int, string> getinterName(List<Model.Interface> interList)
    {
        // The indexer assignment lets a later duplicate id overwrite the earlier name instead of
        // throwing; a null or empty list yields an empty map.
        Dictionary<int, string> diclist = new Dictionary<int, string>();
        if (interList != null && interList.Count > 0)
        {
            foreach (Model.Interface item in interList)
            {
                diclist[item.interfaceID] = item.interfaceName;
            }
        }
        return diclist;
    }

    #region WriteJs--输出返回执行结果
    protected void WriteJs(string jsContent)
    {
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        // AppendFormat treats jsContent as a format string, so literal braces in it must be
        // doubled as {{ }} or a FormatException is thrown.
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();
    }
    #endregion

    /// <summary>
    /// 添加关键词
    /// </summary>
    public void addKeyWord()
    {
        string keyword = Request["keyword"];
        // Any non-empty result from ProcessSqlStr counts as a rejection: the browser is sent back
        // and the response ends before anything is saved.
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

        Model.keyword model = new Model.keyword();
        // "a\r\nb\n\nc" becomes "a,b,,c" and then "a,b,c". Empty entries left over, for example
        // from ",,,", are skipped by the loop below.
        keyword = keyword.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",");//去掉换行符号
        string[] strArr = keyword.Split(",".ToCharArray());
        keyword = "";
        int arrcount = 0;
        // "a,b,a" yields "a,b". Wrapping both sides in commas stops the entry "a" from matching
        // inside "ab".
        for (int i = 0; i < strArr.Length; i++)
        {
            // An entry is skipped when it is empty or already occurs as an entry in the text built so
            // far.
            if (strArr[i] != "" && ("," + keyword + ",").IndexOf("," + strArr[i] + ",") == -1)
            {
                // arrcount only decides whether a comma separator is needed before the entry.
                if (arrcount == 0)
                {
                    keyword = strArr[i];
                    arrcount++;
                }
                else
                {
                    keyword += "," + strArr[i];
                    arrcount++;
                }
            }
        }
        // keywordz stays newline-separated and keeps commas within a line; "x\r\ny\nx" yields
        // "x\ny" by the same dedupe rule.
        keywordz = keywordz.Replace("\r\n", "\n");
        string[] strArrz = keywordz.Split("\n".ToCharArray());
        keywordz = "";
        int arrcountz = 0;
        for (int i = 0; i < strArrz.Length; i++)
        {
            if (strArrz[i] != "" && ("\n" + keywordz + "\n").IndexOf("\n" + strArrz[i] + "\n") == -1)
            {
                if (arrcountz == 0)
                {
                    keywordz = strArrz[i];
                    arrcountz++;
                }
                else
                {
                    keywordz += "\n" + strArrz[i];
                    arrcountz++;
                }
            }
        }
        model.keywordinfo = keyword;
        model.keywordz = keywordz;

        BLL.KeyWordBLL bll = new BLL.KeyWordBLL();
        // The update happens first, then the notification, then the log entry.
        bll.Update(model);
        BLL.NotifyBLL bllNotify = new BLL.NotifyBLL();
        bllNotify.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS);

        //操作日志
        Model.Log logModel = new Model.Log();
        logModel.ip = Utils.GetIp();
        logModel.content = "编辑关键词";
        logModel.userid = u.userid;
        BLL.LogBLL bllLog = new BLL.LogBLL();
        bllLog.Add(logModel);
    }

    /// <summary>
    /// 验证屏蔽词是否都有，没有则添加
    /// </summary>
    public void cleansKeyWord()
    {
        // Any failure is logged and swallowed, so keywordList still renders whatever rows exist.
        try
        {

            BLL.KeyWordBLL bll = new BLL.KeyWordBLL();
            BLL.InterfaceBLL bllinterface = new BLL.InterfaceBLL();
            //读取通道信息
            string strinfo = " 1=1 ";
            Model.config cfgModel = getConfigInfo();
            // The admin user, or a missing config, sees every channel; otherwise agent mode limits
            // the list to channels in the user's rights.
            if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cfgModel != null)
            {
                if (cfgModel.setuseagents == 1)
                {
                    strinfo += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
                }
            }
            List<Model.Interface> interList = bllinterface.GetModelList(strinfo);
            // Records are read for all channels regardless of user, so the checks below see every
            // existing row.
            List<Model.keyword> keyList = bll.GetModelList(" InterfaceID<>0 ");
            //转成字典
            Dictionary<int, string> interdic = MapsDataHelper.getInterfaceDic(interList);
            Dictionary<int, string> alldic = MapsDataHelper.getInterfaceDic(bllinterface.GetModelList(" 1=1 "));
            Dictionary<int, int> keydic = MapsDataHelper.getkeywordDic(keyList);

            //通过循环判断添加
            //通道存在，但是屏蔽词信息不存在
            foreach (KeyValuePair<int, string> item in interdic)
            {
                // Channels 0 and 1 never get a record here.
                if (!keydic.ContainsKey(item.Key) && item.Key != 0 && item.Key != 1)//不存在
                {
                    Model.keyword model = new Model.keyword();
                    model.InterfaceID = item.Key;
                    model.keywordinfo = "";
                    model.keywordz = "";
                    bll.Add(model);
                    //添加过的存起来
                    keydic[item.Key] = item.Key;
                }
            }
            //屏蔽词存在，但是通道信息不存在
            foreach (KeyValuePair<int, int> item in keydic)
            {
                // The check uses alldic, built from all channels, so a restricted user never
                // removes records for channels outside their rights; -1 has no channel and is
                // kept.
                if (!alldic.ContainsKey(item.Key) && item.Key != -1)//不存在
                {
                    bll.DeleteForInterface(item.Key);
                }
            }

            //所有屏蔽词，
            if (!keydic.ContainsKey(-1))//不存在
            {
                // The all-channels record (-1) is created once, the first time it is found
                // missing.
                Model.keyword model = new Model.keyword();
                model.InterfaceID = -1;
                model.keywordinfo = "";
                model.keywordz = "";
                bll.Add(model);
            }
        }
        catch (Exception ex)
        {
            // The message, source and full text are written as separate entries, then the
            // exception object itself is logged.
            LogsHelper.Error("_keyword  # {0} ", ex.Message);
            LogsHelper.Error("_keyword  # {0} ", ex.Source);
            LogsHelper.Error("_keyword  # {0} ", ex.ToString());
            //通过日志记录并将信息保存到指定的日志中去
            LogsHelper.Error(ex);
        }
    }

    /// <summary>
    /// 得到信息
    /// </summary>
    /// <returns></returns>
    public Model.keyword getList()
    {
        BLL.KeyWordBLL bll = new BLL.KeyWordBLL();
        // Takes the single record returned by GetModel called without criteria.
        Model.keyword model = bll.GetModel();//只取一个
        return model;
    }

    public int InterfaceID
    {
        get { return _InterfaceID; }
        set { _InterfaceID = value; }
    }

    public int keywordid
    {
        get { return _keywordid; }
        set { _keywordid = value; }
    }
}
