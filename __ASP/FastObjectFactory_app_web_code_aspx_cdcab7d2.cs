/*
 * Holds a private static method that returns a new code.aspx page instance; the private
 * constructor stops the holder class itself from being created.
 */
namespace __ASP {
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    internal class FastObjectFactory_app_web_code_aspx_cdcab7d2 {
        private FastObjectFactory_app_web_code_aspx_cdcab7d2() {
        }
        private static object Create_ASP_code_aspx() {
            return new ASP.code_aspx();
        }
    }
}
