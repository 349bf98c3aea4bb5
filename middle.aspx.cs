/*
 * Code-behind page deriving from Base that declares it needs session state; its load handler adds
 * no logic.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;

public partial class middle : Base,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Empty, so loading runs only inherited behavior.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
