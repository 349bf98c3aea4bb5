/*
 * Sends every request for this page on to logins.html before it renders; the other members only
 * wrap context objects in typed accessors or hold a plain integer flag.
 */
#region Using

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
#endregion

public class login : Common.Base
{
    int _isopen = 0;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Passing true ends the response here, so later page events and output never run.
        Response.Redirect("logins.html", true);
    }

    public int isopen
    {
        get { return _isopen; }
        set { _isopen = value; }
    }


}
