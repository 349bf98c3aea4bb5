/*
 * Reads the session user into u and copies the isSms, isMms and isVms session values as strings,
 * transferring to session.aspx when no user is stored.
 */
using Common;
using System;
using Model;

public partial class _left : Base
{
    user _user;

    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = this.Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // The cast requires the stored session object to be a Model.user.
        u = (Model.user)obj;
        IsSms = this.Session["isSms"].ToString();
        IsMms = this.Session["isMms"].ToString();
        IsVms = this.Session["isVms"].ToString();
    }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
}
