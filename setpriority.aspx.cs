/*
 * Handles a page request for setting user priorities: it sends the request to the session page
 * when no logged-in user is in session, reads the selected user ids and the acting user, and calls
 * setinter only when the request asks to set.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Model;
using BLL;


public partial class setpriority :Base
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    private string _userid = "";
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    public string userid
    {
        get
        {
            return this._userid;
        }
        set
        {
            this._userid = value;
        }
    }
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object sesuser = Session["userinfo"];
        if (sesuser == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        // Raw comma-separated id list, such as "3,17"; setinter checks its format before using it.
        userid = Request["userid"];
        u = (user)Session["userinfo"];

        string action = Request["action"];

        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setinter();
        }
    }

}
