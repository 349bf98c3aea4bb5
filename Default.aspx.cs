/*
 * Renders the home page's news lists for the user held in session. Page_Load sends visitors with
 * no "userinfo" session entry to session.aspx, and on a first load it calls
 * DataSecurity.ProcessRequest. getList and getList2 each return a ready HTML string built from the
 * first page of a paged BLL query, newest newid first, so they need u to be set before they run.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using Common;
using BLL;
using Model;

public class _Default : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
         
        // Without a session user, u would stay null and both list methods would fail when they
        // dereference it.
        if (Session["userinfo"]==null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Both list methods read u while rendering, so it is set on every load, a postback too.
        u = (user)Session["userinfo"];
        if (!IsPostBack)
        {
            DataSecurity.ProcessRequest(); 
        }
    }

    public string getList()
    { 
        string str = "";
        string swhere = " 1=1 ";
        // A user whose parentuserid is 0 sees every news item; any other user sees only items they
        // created or that tbl_news_relation links to their userid.
        if(u.parentuserid!=0)
        {
            swhere = swhere + " and (optuserid=" + u.userid + " or newid in (select newid from tbl_news_relation where userid=" + u.userid + "))";
        }
            int count = 0;
            string fileds = "*";
            string orderby = "order by newid desc";
            NewsBLL bll = new NewsBLL();
            
            List<news> list = bll.GetPageList(10, 1, swhere, fileds, out count, orderby);

            if (list != null && list.Count > 0 )
            {
                int i = 0;
                foreach (news model in list)
                {
                    str += "<p style='line-height:25px'><a href='newsshow.aspx?newid=" + model.newid + "'>·" + model.createtime.ToString("yyyy-MM-dd") + " &nbsp;&nbsp; " + HttpUtility.HtmlEncode(model.title) + " </a></p>";
                    // Only the newest item, at i equal to 0, gets a preview paragraph under its
                    // link.
                    if (i == 0)
                    {
                        String content = model.content;
                        // Content of 150 characters becomes its first 99 characters plus "……",
                        // while the title attribute keeps the full text.
                        if (content.Length > 100)
                            content = content.Substring(0, 99) + "……";
                        str += "<p style='line-height:25px' title='" + HttpUtility.HtmlAttributeEncode(model.content) + "'>&nbsp;&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(content) + "</p>";
                    }
                    i++;
                }
            }
            else
            {
                str += "<p style='HEIGHT:25px'>· <a>暂无最新公告信息</a></p>";
            }
        return str;
    }
    public string getList2()
    {
        string str = "";
        string swhere = " 1=1 ";
       
        int parentUserId = u.parentuserid;
        
        int count = 0;
        string fileds = "*";
        string orderby = "order by newid desc";
        TblNewsTipsBLL bll = new TblNewsTipsBLL();

        // Up to 100 tips are listed with no user filter, and each one links to its edit page.
        List<TblNewsTips> list = bll.GetPageList(100, 1, swhere, fileds, out count, orderby);

        if (list != null && list.Count > 0)
        {
            foreach (TblNewsTips model in list)
            {
                str += "<li style=\"color:Red;\"><a href=\"newstipsedit.aspx?newid=" + model.newid + "\"><font color='red'>" + model.createtime.ToString("yyyy-MM-dd") + " &nbsp;&nbsp; " + HttpUtility.HtmlEncode(model.title) + "</font> </a></li>";
            }
        }
        else
        {
            str += "<li style='color:red;'><a>暂无最新公告信息</a></li>";
        }
        return str;
    }
}
