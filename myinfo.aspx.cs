/*
 * Loads the signed-in user from session on first request, redirecting to session.aspx when none is
 * stored, then looks up that user's customer group and exposes its name through GroupName
 * alongside the user through u.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;

public partial class _myinfo : Common.Base
{
    public string GroupName { get; set; }
    private Model.user _user;
    public Model.user u { get { return _user; } set { _user = value; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postback neither u nor GroupName is set.
        if (!IsPostBack)
        {

            Object user = Session["userinfo"];

            if (user == null)
            {
                // Transfer ends this page's processing, so the cast below never sees a null user.
                Server.Transfer("session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)user;
            BLL.CustgroupBLL bll = new BLL.CustgroupBLL();
            Model.Custgroup Group = bll.GetModel(u.custgroupid);
            // A missing group and a group with a null name both give an empty GroupName.
            if (Group != null && Group.custgroupname != null)
            {
                GroupName = Group.custgroupname;
            }
            else
            {
                GroupName = "";
            }
          
        }

    
    }
}
