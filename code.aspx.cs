using System;



using System.Web;

using System.Web.Security;

using System.Web.UI;

using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;

using System.Web.UI.HtmlControls;

using System.Web.SessionState;

using System.Web.Profile;

public class code : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// IdentifyCode is called with 4, and its result is saved under Session["Code"]. The same
    /// string then goes to DrawIdentifyCode with 10 and 10.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        string s = Pub.Class.Identify.IdentifyCode(4);
        // The session is writable because the class implements IRequiresSessionState, so later
        // requests in this session can read the value.
        Session["Code"] = s;
        Pub.Class.Identify.DrawIdentifyCode(s, 10, 10);
    }
}
