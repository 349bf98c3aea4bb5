/*
 * Reports the session user's remaining balances as plain text: it reloads the user by id, stores
 * that fresh copy back in the session, then writes both differences and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public partial class _getremain : Common.Base
{
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        // These headers stop browsers and proxies from reusing a stale balance.
        Response.Expires = -1;
        Response.AddHeader("Pragma", "no-cache");
        Response.AddHeader("Cache-Control", "no-cache");
        u = (Model.user)Session["userinfo"];
        // Without a session user, nothing is written.
        if (u != null)
        {
            getuserremain();
        }
    }
    protected void getuserremain()
    {
          Model.user p_model = new BLL.UserBLL().GetModel(u.userid);
          Session["userinfo"] = p_model;
          // For example, point 100, isusedpoint 30, mmspoint 20 and mmsisusedpoint 5 give "70 /
          // 15".
          Response.Write(Convert.ToString(p_model.point - p_model.isusedpoint) + " " + "/" + " " + Convert.ToString(p_model.mmspoint - p_model.mmsisusedpoint));
          Response.End();
    }
}
