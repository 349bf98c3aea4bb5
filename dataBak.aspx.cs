/*
 * Runs access checks on first load only: a request with no "userinfo" session entry is transferred
 * to sessionin.aspx, DataSecurity.ProcessRequest runs, and a user failing checkright(4111) gets a
 * script that alerts and redirects to Default.aspx.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using Common;
using System.Web.SessionState;

public partial class dataBak : Base, IRequiresSessionState
{
    /// <summary>
    /// Set only on the first load, so it stays null on postbacks.
    /// </summary>
    public user u;
  
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Object tmpobj = Session["userinfo"];
            if (tmpobj == null)
            {
                Server.Transfer("sessionin.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            if (!checkright(4111))
            {
                StringBuilder strbuild = new StringBuilder();
                strbuild.Append("<script language='javascript' defer>");
                // The alert text says there is no access permission.
                strbuild.AppendFormat("alert('{0}');", "无访问权限");
                strbuild.AppendFormat("location.href='{0}'", "Default.aspx");
                strbuild.Append("</script>");
                Response.Write(strbuild.ToString());
                // Ends the response so the script is the page's last output.
                Response.End();
            }
           
        }
    }
}
