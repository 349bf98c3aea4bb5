/*
 * Shows one page of stored common SMS texts as HTML table rows, with delete, edit and send links,
 * and lets permitted users delete an entry. Page_Load runs only on the first request, not on
 * postbacks: it checks the session and right 20, applies an optional delete, then calls getList.
 * getList sets RecordCount and pageStr as side effects and returns the row markup, which is kept
 * in ViewState["smsList"].
 */
using System.Collections.Generic;

public class _common : Common.Base, System.Web.SessionState.IRequiresSessionState {
    #region 自动生成的字段
        
    /// <summary>
    /// Set from the session in Page_Load before deleteSms runs, because deleteSms reads u.userid.
    /// </summary>
    public Model.user u;

    private int recordCount;
    protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    protected void Page_Load(object sender, System.EventArgs e) {
        if (!IsPostBack) {
            object objUserInfo = this.Session["userinfo"];
            // With no session user, the request moves to session.aspx and Response.End stops the
            // rest of this method.
            if (objUserInfo == null) {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 20, a script is written that shows an alert and redirects to
            // Default.aspx, and the response is ended.
            if (!this.checkright(20)) {
                System.Text.StringBuilder jscript = new System.Text.StringBuilder();
                jscript.Append("<script language='javascript' defer>");
                jscript.AppendFormat("alert('{0}');", "无访问权限");
                jscript.AppendFormat("location.href='{0}'", "Default.aspx");
                jscript.Append("</script>");
                Response.Write(jscript.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)(this.Session["userinfo"]);
            
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) {
                action = "";
            }
            // Deletes only when action is "del" and right 132 is held; int.Parse throws if smsid
            // is missing or not a number.
            if (action.Equals("del") && this.checkright(132)) {
                deleteSms(int.Parse(Request["smsid"]));
            }
            // Runs after any delete, so the removed entry no longer shows in the list.
            ViewState["smsList"] = getList();
        }
    }

    /// <summary>
    /// Reads page pageIndex at pageSize rows, ordered by smsid descending, and maps each userid to
    /// an account name.
    /// </summary>
    public string getList() {
        string contents = "";
        string strWhere = " 1=1 ";
        int totalNum;
        string col = "*";
        string order = "order by smsid desc";
        BLL.SmsBLL bll = new BLL.SmsBLL();

        // Falls back to page 1 when "page" is missing or not a number.
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);

        List<Model._sms> mlist = bll.GetPageList(pageSize,this.PageIndex, strWhere,col,out totalNum, order);

        if (mlist != null && mlist.Count > 0) {
            // Loads every user with an empty filter, so one lookup table serves all rows.
            List<Model.user> ulist = new BLL.UserBLL().GetModelList("");
            Dictionary<int, string> dic = this.getUserDic(ulist);
            string account = "";
            foreach (Model._sms t in mlist) {
                if (dic.ContainsKey(t.userid)) {
                    account = dic[t.userid];
                }
                else {
                    // A userid with no matching user shows an empty account cell.
                    account = "";
                }
                string smsText = Server.HtmlEncode(System.Convert.ToString(t.sms));
                // The text is URL-encoded into the query and then HTML-encoded, since the URL sits
                // inside an href attribute.
                string sendUrl = Server.HtmlEncode("send.aspx?sms=" + Server.UrlEncode(System.Convert.ToString(t.sms)));
                contents += "<TR><td style='padding-left:5px;width:100px;'>" + Server.HtmlEncode(System.Convert.ToString(t.smstype)) + "</td><td style='width:100px;'>" + Server.HtmlEncode(System.Convert.ToString(t.subsmstype)) + "</td><td style='width:600px;word-break:break-all;'><a href=\"" + sendUrl + "\" title='点击发送'>" + smsText + "</a></td><td>" + Server.HtmlEncode(account) + "</td><td style='padding-left:10px;'>";
                // Delete needs right 132 and edit needs right 133; the send link is always added.
                if (this.checkright(132)) {
                    contents += "<a href='common.aspx?action=del&smsid=" + t.smsid + "'>删除</a> |";
                }
                if (this.checkright(133)) {
                    contents += "<a href='commonedit.aspx?smsid=" + t.smsid + "'>编辑</a> |";
                }
                contents += " <a href=\"" + sendUrl + "\">发短信</a></td></TR>";
            }
        }
        else {
            // A null or empty result gives one row spanning all five columns.
            contents += "<TR><td colspan='5' style='padding-left:5px;'>暂无常用短信</td></TR>";
        }

        this.RecordCount = totalNum;
        int page = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        this.pageStr = Common.MyPage.PageShow(pageSize, this.RecordCount, page, this.PageIndex, "", "", "", "个信息");
        return contents;
    }

    public void deleteSms(int smsid) {
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除常用短信成功";
        log.userid = u.userid;

        // The log entry is added before the delete is run.
        new BLL.LogBLL().Add(log);  //日志
        new BLL.SmsBLL().Delete(smsid);
    }
    /// <summary>
    /// If a userid appears twice, the later account wins; a null or empty list gives an empty
    /// dictionary.
    /// </summary>
    public Dictionary<int, string> getUserDic(List<Model.user> ulist) {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0) {
            foreach (Model.user u in ulist) {
                dic[u.userid] = u.account;
            }
        }
        return dic;
    }
    #region properities
    
    public System.Int32 PageIndex
    {
      get { return this.pageIndex; }
      set { this.pageIndex = value; }
    }
    public System.Int32 RecordCount
    {
        get
        {
            return this.recordCount;
        }
        set
        {
            this.recordCount = value;
        }
    }
    public string pageStr {
        get {
            return this._pageStr;
        }
        set {
            this._pageStr = value;
        }
    }

    #endregion


    /// <summary>
    /// Rows per page, passed to both GetPageList and PageShow.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    private string _pageStr = "";
}
