/*
 * Serves an edit form for one blocked-word record and saves the posted changes. Page_Load requires
 * a session user and right 64, then takes one of two paths. When action is "add", addKeyWord
 * normalises the posted words and regex lines, checks interface permission, updates the record,
 * queues a notice and writes a log entry. Otherwise, on the first GET, it loads the record named
 * by keywordid into ViewState and properties for the markup. Non-admin users with the agent
 * setting enabled only see and edit interfaces granted to them in tbl_right.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Model;
using BLL;
using Common;
using System.Collections.Generic;

public partial class keywordForSortedit : Common.Base
{
    /// <summary>
    /// Backing fields for values the page exposes to its markup; they are filled from the loaded
    /// record in Page_Load.
    /// </summary>
    private Model.keyword _keywords;
    public Model.keyword keywords
    {
        set { _keywords = value; }
        get { return _keywords; }
    }
    private int _InterfaceID;
    public int InterfaceID
    {
        set { _InterfaceID = value; }
        get { return _InterfaceID; }
    }
    private int _keywordid;
    public int keywordid
    {
        set { _keywordid = value; }
        get { return _keywordid; }
    }
    /// <summary>
    /// The logged-in user taken from Session["userinfo"]; addKeyWord relies on it having been set
    /// here first.
    /// </summary>
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object o = Session["userinfo"];

        // Without a session user, control moves to session.aspx and Response.End stops the rest of
        // this handler.
        if (o == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

      
        // The rejection alert runs as script and sends the browser to Default.aspx; Response.End
        // keeps the edit code from running.
        if (!this.checkright(64))
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<script language='javascript' defer>");
            strb.AppendFormat("alert('{0}');", "无访问权限");
            strb.AppendFormat("location.href='{0}'", "Default.aspx");
            strb.Append("</script>");
            Response.Write(strb.ToString());
            Response.End();
        }

        DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        string action = Request["action"];
        if (string.IsNullOrEmpty(action))
        {
            action = "";
        }
        // A save request ends inside addKeyWord, which writes its own alert and ends the response.
        if (action.Equals("add"))
        {
            addKeyWord();
            Response.Redirect("keywordForSort.aspx");
            Response.End();
        }
        if (!IsPostBack)
        {
            string keywordid = Request["keywordid"];
            // With no keywordid there is nothing to edit, so a script sends the user back to the
            // list page.
            if (string.IsNullOrEmpty(keywordid))
            {
                StringBuilder strb = new StringBuilder();
                strb.Append("<script type='text/javascript' language='javascript' >");
                strb.AppendFormat("location.href='{0}'", "keywordForSort.aspx");
                strb.Append("</script>");
                Response.Write(strb.ToString());
                Response.End();
                return;
            }

            Model.keyword model = getList(keywordid);
            InterfaceBLL interfaceBLL = new InterfaceBLL();
            var searchText = "1=1 ";
            Model.config config = this.getConfigInfo();
            // Admins see every interface. Other users are limited to interfaces granted in
            // tbl_right, but only when the agent setting equals 1.
            if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS)
            {
                if (config != null && config.setuseagents == 1)
                {
                    searchText = searchText + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
                }
            }
            var ks = interfaceBLL.GetModelList(searchText);
            KeyWordForSortBLL kbll = new KeyWordForSortBLL();
            Dictionary<int, string> keyValues = kbll.getinterName(ks);
            if (model != null)
            {
                this.ViewState["keyword"] = model.keywordinfo;
                this.ViewState["keywordz"] = model.keywordz;
                this.keywordid = model.keywordid;
                this.InterfaceID = model.InterfaceID;
                // A record whose InterfaceID is not among the visible interfaces gets a red label
                // meaning it applies to all channels.
                if (keyValues.ContainsKey(model.InterfaceID))
                {
                    this.ViewState["interfacename"] = keyValues[model.InterfaceID];
                }
                else
                {
                    this.ViewState["interfacename"] = "<font color='red'>所有通道屏蔽词(针对所有通道屏蔽)</font>";
                }
            }
            else
            {
                // An id that matches no record sends the user back to the list.
                Response.Redirect("keywordForSort.aspx");
                Response.End();
            }
        }
    }
    /// <summary>
    /// Always returns an empty string.
    /// </summary>
    public string keywordList()
    {
        StringBuilder sb = new StringBuilder();
        return sb.ToString();
    }
    /// <summary>
    /// Wraps the given text in a script block, writes it and ends the response.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript' type='text/javascript'>");
        strb.AppendFormat(jsContent);
        strb.Append("</script>");
        Response.Write(strb.ToString());
        Response.End();
    }

    public void addKeyWord()
    {
        string keyword = Request["keyword"];
        // A non-empty result from ProcessSqlStr counts as a rejection: an alert runs and the
        // browser goes back one page.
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
        Model.keyword k = new Model.keyword();

        // Line breaks and full-width commas become commas before splitting. For example,
        // "a\r\nb,,c，a" becomes "a,b,c,a", then "a,b,c" after de-duplication. A single ",," pass
        // can still leave empty entries, and the loop skips those.
        keyword = keyword.Replace("\r\n", ",");
        keyword = keyword.Replace("\n", ",");
        keyword = keyword.Replace(",,", ",");
        keyword = keyword.Replace("，", ",");
        string[] keywords = keyword.Split(",".ToCharArray());
        keyword = "";
        int forNum = 0;
        Dictionary<string, string> daiLiShangDic = new Dictionary<string, string>();
        int forKeyWordNum = 0;
        if (keywords != null)
        {
            forKeyWordNum = keywords.Length;
        }
        for (int i = 0; i < forKeyWordNum; i++)
        {
            // The dictionary serves as a seen-set, so the first occurrence keeps its position.
            // forNum decides whether a comma goes in front of the word.
            if (keywords[i] != "" && !daiLiShangDic.ContainsKey(keywords[i]))
            {
                if (forNum == 0)
                {
                    daiLiShangDic[keywords[i]] = keywords[i];
                    keyword = keywords[i];
                    forNum++;
                }
                else
                {
                    daiLiShangDic[keywords[i]] = keywords[i];
                    keyword = keyword + "," + keywords[i];
                    forNum++;
                }
            }
        }

        //处理正则表达式
        keywordz = keywordz.Replace("\r\n", "\n");
        // Regex lines are split on newlines only, because commas may belong to a pattern. Blank
        // and repeated lines are dropped, so "x\r\n\r\ny\nx" becomes "x\ny".
        string[] keywordzs = keywordz.Split("\n".ToCharArray());
        keywordz = "";

        // A fresh set means regex lines are checked for duplicates only against each other, not
        // against the keywords.
        daiLiShangDic = new Dictionary<string, string>();
        int forKeyWordzNum = 0;
        for (int i = 0; i < keywordzs.Length; i++)
        {
            if (keywordzs[i] != "" && !daiLiShangDic.ContainsKey(keywordzs[i]))
            {
                if (forKeyWordzNum == 0)
                {
                    daiLiShangDic[keywordzs[i]] = keywordzs[i];
                    keywordz = keywordzs[i];
                    forKeyWordzNum++;
                }
                else
                {
                    daiLiShangDic[keywordzs[i]] = keywordzs[i];
                    keywordz = keywordz + "\n" + keywordzs[i];
                    forKeyWordzNum++;
                }
            }
        }
        k.keywordinfo = keyword;
        k.keywordz = keywordz;//正则表达式
        // A missing InterfaceID or keywordid leaves the default 0. A non-numeric value makes
        // int.Parse throw.
        if (!string.IsNullOrEmpty(Request["InterfaceID"]))
        {
            k.InterfaceID = int.Parse(Request["InterfaceID"]);
        }
        if (!string.IsNullOrEmpty(Request["keywordid"]))
        {
            k.keywordid = int.Parse(Request["keywordid"]);
        }
        if (k.keywordid < 0)
        {
            Response.Write("<script type='text/javascript'>alert('数据丢失导致屏蔽词编辑失败，请联系管理员');location.href='keywordForSort.aspx';</script>");
            Response.End();
            return;
        }
        Model.config cg = this.getConfigInfo();
        // Both the target interface and the interface already stored on the record must be
        // allowed. An InterfaceID of 0 skips the check, so moving a record from interface 5 to 0
        // still needs permission on 5.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cg != null && cg.setuseagents == 1)
        {
            Dictionary<int, string> allowed = new KeyWordForSortBLL().getinterName(new InterfaceBLL().GetModelList(" 1=1 and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") "));
            Model.keyword old = getList(Request["keywordid"]);
            if ((k.InterfaceID > 0 && !allowed.ContainsKey(k.InterfaceID))
                || (old != null && old.InterfaceID > 0 && !allowed.ContainsKey(old.InterfaceID)))
            {
                Response.Write("<script type='text/javascript'>alert('无访问权限');location.href='keywordForSort.aspx';</script>");
                Response.End();
                return;
            }
        }
        KeyWordForSortBLL bll = new KeyWordForSortBLL();
        // The update comes first, then a filter-word notice is queued and a log entry records the
        // edited id.
        bll.Update(k);
        NotifyBLL notifyBLL = new NotifyBLL();
        notifyBLL.Add(Common.CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDSNOUSEFORSORT);
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "编辑屏蔽词" + k.keywordid + "";
        log.userid = u.userid;
        LogBLL lbll = new LogBLL();
        lbll.Add(log);
        Response.Write("<script type='text/javascript'>alert('屏蔽词编辑成功');location.href='keywordForSort.aspx';</script>");
        Response.End();
    }
    /// <summary>
    /// TryParse turns a bad id into 0, so the query becomes "keywordid=0". Because id is an int,
    /// only digits reach the where clause. Callers treat a null result as "not found".
    /// </summary>
    public Model.keyword getList(string keywordid)
    {
        int id;
        int.TryParse(keywordid, out id);
        string searchText = " keywordid=" + id;
        KeyWordForSortBLL keywordForSortBLL = new KeyWordForSortBLL();
        return keywordForSortBLL.GetModel(searchText);
    }


}
