/*
 * Loads the session user, sending visitors with no session to session.aspx, and runs a request
 * check. It then shrinks the 280-character message limit by the forced signature's length; WriteJs
 * writes a script block.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Model;

public partial class p2psend_2 : Common.Base
{
    public int isbad;
    public user u;
    public int msgLength = 280;
    protected void Page_Load(object sender, EventArgs e)
    {
        object userInfo = Session["userinfo"];
        if (userInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        if (u.sendForceSign == 1)
        {
            // For example, a 20-character forceSign leaves msgLength at 260.
            msgLength = 280 - u.forceSign.Length;
        }
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder outstr = new System.Text.StringBuilder();
        outstr.Append("<script language='javascript' type='text/javascript'>");
        outstr.Append(jsContent);
        outstr.Append("</script>");
        Response.Write(outstr.ToString());
        // Ending the response here means no page markup follows the script.
        Response.End();
    }
}
