/*
 * Page code that sends visitors without a "userinfo" session entry to session.aspx, runs a request
 * check, then stores the session user in a public field.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;

public partial class checkPhone : Common.Base
{
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object s = Session["userinfo"];
        if (s == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();

        // The cast throws if the session entry is not a user.
        u = (user)Session["userinfo"];
    }
}
