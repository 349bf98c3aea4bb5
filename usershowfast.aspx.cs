/*
 * On first load only, the page requires a session user and otherwise transfers to session.aspx. It
 * then runs `DataSecurity.ProcessRequest` and stores the session user in `u`. Next it loads the
 * viewed user from the userid query value into `userinfo`, redirecting to user.aspx when that
 * value is absent.
 */
using System;
using System.Web;
using System.Web.Profile;
using Model;
using BLL;
using Common;
using System.Web.SessionState;

public partial class _usershowFast : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private user _user;
    private user _userinfo;
    
    #region Page_Load
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object o = Session["userinfo"];
            if (o == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // The current user stored here is what `getInterface` reads when it decides whether to
            // filter interfaces.
            u = (Model.user)o;


            if (string.IsNullOrEmpty(Request["userid"]) == false)
            {
                // int.Parse throws on a userid value that is not numeric.
                userinfo = new BLL.UserBLL().GetModel(int.Parse(Request["userid"]));
            }
            else
            {
                Response.Redirect("user.aspx");
                Response.End();
            }
        }
    }
    #endregion
    /// <summary>
    /// 当前操作的用户
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    
    /// <summary>
    /// 查看的用户信息
    /// </summary>
    public user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }
}
