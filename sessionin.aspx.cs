/*
 * Ends the session when the page loads, then writes a script that alerts the user and sends the
 * frame two levels up to login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Text;

public class logoutin : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Remove("userinfo");

        Session.Abandon();

        // The alert says the login expired after long inactivity.
        Response.Write("<script type='text/javascript'>alert('您很久未操作系统，登陆失效，请重新登陆!');parent.parent.location.href='login.aspx';</script>");
    }
    protected void WriteJs(string jsContent)
    {
        StringBuilder script = new StringBuilder();

        script.Append("<script language='javascript' type='text/javascript'>");
        script.Append(jsContent);
        script.Append("</script>");

        Response.Write(script.ToString());

        // Ends the response here, so no page output follows the script.
        Response.End();
    }
}
