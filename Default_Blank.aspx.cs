/*
 * Code-behind for the blank home page. On load it sends requests without a session user to
 * session.aspx and keeps the session user in u. getList builds the announcement HTML that the page
 * renders, limited to the user's own or related news when the account has a parent.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using System.Collections.Generic;
using Model;

public class _Default_Blank : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Filled from the session in Page_Load on non-postback requests, and read by getList and the
    /// render code.
    /// </summary>
    public Model.user u;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        object o = this.Session["userinfo"];
        if (o == null)
        {
            // With no session user the request is handed to session.aspx, so the rest of this page
            // does not run.
            Server.Transfer("session.aspx");
            Response.End();
        }

        if (!IsPostBack)
        {
            DataSecurity.ProcessRequest();
            u = (user)this.Session["userinfo"];
       }
    }

    public string getList()
    {
        string result = "";
        // This always-true base clause lets each optional filter be appended starting with "and".
        string strWhere=" 1=1 ";
        if (u.parentuserid != 0)
        {
            // Accounts with a parent see only news they posted or news linked to their userid in
            // tbl_news_relation.
            strWhere += " and (optuserid=" + u.userid + " or newid in (select newid from tbl_news_relation where userid="+u.userid+"))";
        }
        int totalCount = 0;
        string fieldstr = "*";
        string sqlOrder = "order by newid desc";
        NewsBLL bll = new NewsBLL();
        // Fetches matching news, newest id first.
        List<Model.news> list = bll.GetPageList(10, 1, strWhere, fieldstr, out totalCount, sqlOrder);
        if (list != null && list.Count > 0)
        {
            int i = 0;
            foreach (Model.news d in list)
            {
                result += "<p style='line-height:25px'><a href='newsshow.aspx?newid=" + d.newid + "'>·" + d.createtime.ToString("yyyy-MM-dd") 
                    + " &nbsp;&nbsp; " + HttpUtility.HtmlEncode(d.title) + " </a></p>";
                // Only the first item, the one with the highest newid, gets a content preview.
                if (i == 0)
                {
                    string s = d.content;
                    // For example, 150 characters become the first 99 plus the ellipsis, while
                    // exactly 100 characters are kept whole.
                    if (s.Length > 100)
                    {
                        s = s.Substring(0, 99) + "……";
                    }
                    // The full content goes into the tooltip, attribute-encoded, and the short
                    // preview is HTML-encoded.
                    result += "<p style='line-height:25px' title='" + HttpUtility.HtmlAttributeEncode(d.content) + "'>&nbsp;&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(s) + "</p>";
                }
                i++;
            }
        }
        else
        {
            // A null or empty result gives a single placeholder paragraph.
            result += "<p style='HEIGHT:25px'>· <a>暂无最新公告信息</a></p>";
        }



        return result;  
    }
}
