/*
 * Builds the page's state from the session and configuration, sending requests with no logged-in
 * user to session.aspx. On the first, non-postback load it also reads the user and alarm settings;
 * the title configuration is loaded on every request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using BLL;
using Model;
 
public partial class Index : Common.Base
{
    /// <summary>
    /// Assigned only on the first load, so it stays null during postbacks.
    /// </summary>
    public user u;
    public configs cons;

    public string IsSms
    {
        get;
        set;
    }
    public string IsMms
    {
        get;
        set;
    }
    public string IsVms
    {
        get;
        set;
    }
    public int UseAlarmRing
    {
        get;
        set;
    }
    public int useAlarmTips
    {
        get;
        set;
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        Object loginfo=Session["userinfo"];
        if (loginfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        IsSms = Session["isSms"].ToString();
        IsMms = Session["isMms"].ToString();
        IsVms = Session["isVms"].ToString();
        if (!IsPostBack)
        {
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            BLL.InterfaceBLL ibll = new BLL.InterfaceBLL();
            Model.config newconfig = ibll.GetConfigModel();
            useAlarmTips = newconfig.useAlarmTips;
            // The ring setting is copied only when tips are 1; any other value forces the ring to
            // 0.
            if (useAlarmTips == 1)
            {
                UseAlarmRing = newconfig.UseAlarmRing;
            }
            else
            {
                UseAlarmRing = 0;
            }
        }
        // Runs on postbacks too, unlike the block above.
        cons = CommonsSingleton.getCommonsSingleton().LoadingConfigTitles();
    }
}
