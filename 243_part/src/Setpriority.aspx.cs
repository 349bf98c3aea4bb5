using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model; 
using System.Security.AccessControl;
using Common;
using BLL;

public partial class setpriority : Base, System.Web.SessionState.IRequiresSessionState
{
}
