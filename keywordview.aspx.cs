/*
 * Shows one keyword record, with its plain keywords, regex keywords and channel name, and saves
 * edited keyword lists with duplicates removed. Page_Load first requires a logged-in session and
 * right 64. On the first load it reads keywordid from the request, loads the record through
 * getList and looks up the channel name among the interfaces this user may see. The values go into
 * ViewState for the page to render. addKeyWord normalizes the submitted lists, saves them through
 * KeyWordBLL and writes a log entry, using the user that Page_Load stored in u.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Text;
using System.Net.NetworkInformation;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Windows;
using System.Web.Profile;
using System.Collections.Generic;
using System.Security.Principal;
//using Maticsoft.DBUtility; (unused; a library not to be had)
//using MySql.Data; (unused)
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Runtime.Serialization.Json;
using System.Messaging;
using Model;
using BLL;
using Common;

public partial class keywordview : Common.Base
{
    public user u;
    private keyword _keywords;
    private int _InterfaceID;

    private int _keywordid;

    protected void Page_Load(object sender, EventArgs e)
    {
        //您是否有权限 
        if (Session["userinfo"] == null)//是否登陆
        {
            // Without a logged-in user the request goes to session.aspx and stops, so later lines
            // can cast Session["userinfo"] without a null check.
            Server.Transfer("session.aspx");
            Response.End();
        }
        // When checkright(64) fails, a script shows an alert and redirects to Default.aspx, and
        // Response.End stops the page.
        if (!this.checkright(64))
        {
            StringBuilder script = new StringBuilder();
            script.Append("<script language='javascript' defer>");
            script.AppendFormat("alert('{0}');", "无访问权限");
            script.AppendFormat("location.href='{0}'", "Default.aspx");
            script.Append("</script>");
            Response.Write(script.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        this.u = (Model.user)Session["userinfo"];
        // Data is loaded only on the first request; on postbacks the values come back from
        // ViewState.
        if (!this.IsPostBack)
        {
            string keywordid = Request["keywordid"];
            // A missing or empty id sends the browser back to keyword.aspx through a script
            // redirect.
            if (string.IsNullOrEmpty(keywordid))
            {

                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script type='text/javascript' language='javascript' >");
                strScript.AppendFormat("location.href='{0}'", "keyword.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
                return;
            }
            Model.keyword keyword = getList(keywordid);
            InterfaceBLL bll = new InterfaceBLL();
            // The "1=1 " base lets each later condition start with " and " without checking
            // whether it is the first.
            string strWhere = "1=1 ";
            Model.config config = this.getConfigInfo();
            //2014.8.8 非管理员 && 已开启开关 判断用户是否有此栏目的权限
            if (this.u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config!= null && config.setuseagents == 1)
            {
                // Channels are limited to those listed in tbl_right for this user only when the
                // user is not the admin, config exists and setuseagents is 1; a null config means
                // no limit.
                strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + this.u.userid + ") ";
            }
            List<Interface> list = bll.GetModelList(strWhere);
            Dictionary<int, string> interfaceName = new KeyWordBLL().getinterName(list);
            if (keyword != null)
            {
                this.ViewState["keyword"] = keyword.keywordinfo;
                this.ViewState["keywordz"] = keyword.keywordz;
                this.keywordid = keyword.keywordid;
                this.InterfaceID = keyword.InterfaceID;
                // A record whose InterfaceID is not among the visible channels is labeled in red
                // as the rule that blocks for all channels.
                if (interfaceName.ContainsKey(keyword.InterfaceID))
                {
                    this.ViewState["interfacename"] = interfaceName[keyword.InterfaceID];
                }
                else
                {
                    this.ViewState["interfacename"] = "<font color='red'>所有通道屏蔽词(针对所有通道屏蔽)</font>";
                }
            }
            else
            {
                // With no matching record every field is an empty string, so the page renders
                // blanks rather than null.
                this.ViewState["keyword"] = "";this.ViewState["keywordz"] ="";
                this.ViewState["interfacename"] = "";
            }
        }
    }

    public string keywordList()
    {
        StringBuilder wherrB = new StringBuilder();
        return wherrB.ToString();
    }

    /// <summary>
    /// jsContent is used as a format string with no arguments, so callers must double any literal {
    /// or }, or AppendFormat throws. The response always ends here.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();

    }

    public void addKeyWord()
    {
        string keywords = Request["keyword"];
        string keywordz = Request["keywordz"];
        // Any non-empty result from ProcessSqlStr counts as a rejection, and the response ends
        // before anything is saved.
        if (Common.DataSecurity.ProcessSqlStr(keywords) != "")
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        if (Common.DataSecurity.ProcessSqlStr(keywordz) != "")
        {
            Response.Write("<script type='text/javascript'>alert('关键词包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        Model.keyword keywords_Model = new Model.keyword();
        //去除重复关键词
        keywords = keywords.Replace("\r\n", ",").Replace("\n", ",");
        keywords = keywords.Replace(",,", ",");
        string[] key = keywords.Split(",".ToCharArray());
        keywords = "";
        // i counts kept entries, so only the first kept entry is written without a leading comma.
        int i = 0;
        for (int j = 0; j < key.Length; j++)
        {
            if (key[j] != "")
            {
                // An entry is skipped when it already appears as a whole entry in the text built
                // so far. So with input "abc,ab" both "abc" and "ab" are kept.
                if (("," + keywords + ",").IndexOf("," + key[j] + ",") == -1)
                {
                    if (i == 0)
                    {
                        keywords = key[j];
                        i++;
                    }
                    else
                    {
                        keywords = keywords + "," + key[j];
                        i++;
                    }

                }
            }
        }
        //去除重复正则表达关键词
        keywordz = keywordz.Replace("\r\n", "\n");
        string[] key2 = keywordz.Split("\n".ToCharArray());
        keywordz = "";
        int t = 0;
        for (int o = 0; o < key2.Length; o++)
        {
            if (key2[o] != "")
            {
                // This is the same whole-entry test as for plain words, one pattern a line.
                if (("\n" + keywordz + "\n").IndexOf("\n" + key2[o] + "\n") == -1)
                {
                    if (t == 0)
                    {
                        keywordz = key2[o];
                        t++;
                    }
                    else
                    {
                        keywordz = keywordz + "\n" + key2[o];
                        t++;
                    }

                }
            }
        }
        // Only the two deduplicated lists are set on the new model before Update is called.
        keywords_Model.keywordinfo = keywords;
        keywords_Model.keywordz = keywordz;
        KeyWordBLL keywordBll = new KeyWordBLL();
        keywordBll.Update(keywords_Model);
        // Every save adds a log entry with the client IP and the id of the user that Page_Load
        // stored in u.
        Model.Log ssLog = new Model.Log();
        ssLog.ip = Common.Utils.GetIp();
        ssLog.content = "编辑关键词";
        ssLog.userid = this.u.userid;
        LogBLL slogBll = new LogBLL();
        slogBll.Add(ssLog);
    }

    public Model.keyword getList(string keywordid)
    {
        // The request value is placed directly after "keywordid=" in the filter. Page_Load treats
        // a null result from GetModel as no record.
        string strwhere = "keywordid=" + keywordid;
        KeyWordBLL keywordsBLL = new KeyWordBLL();
        return keywordsBLL.GetModel(strwhere);
    }

    public keyword keywords
    {
        get { return _keywords; }
        set { _keywords = value; }
    }

    /// <summary>
    /// 通道ID
    /// </summary>
    public int InterfaceID
    {
        get { return _InterfaceID; }
        set { _InterfaceID = value; }
    }



    /// <summary>
    /// Page_Load sets keywordid and InterfaceID from the loaded record, but only on the first
    /// request.
    /// </summary>
    public int keywordid
    {
        get { return _keywordid; }
        set { _keywordid = value; }
    }
}
