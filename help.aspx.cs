/*
 * Runs on each load of the help page: when PubConstant.CheckToken returns true, it sends the
 * browser to login.aspx through a script.
 */
using System;


using System.Web;
using System.Security;
using System.Security.Permissions;
using System.Web.Caching;

using System.Web.Configuration;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;

using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Model;
using Common;

public class _help : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            if (PubConstant.CheckToken())
            {
                Response.Write("<script type='text/javascript'>window.location.href='login.aspx';</script>");
                // Ending the response here keeps the rest of the page from being sent after the
                // redirect script.
                Response.End();
            }
        }
        catch (Exception ex)
        {
            // Logs three separate entries for one failure, and the page still renders.
            LogsHelper.Error(ex.Message, new object[0]);
            LogsHelper.Error(ex.Source, new object[0]);
            LogsHelper.Error(ex.ToString(), new object[0]);
        }
    }

    public string MachineID
    {
        get;
        set;
    }
}
