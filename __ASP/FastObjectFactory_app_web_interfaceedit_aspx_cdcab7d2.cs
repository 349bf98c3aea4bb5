/*
 * Holds a private static method that returns a new interfaceedit_aspx; the private constructor
 * prevents instantiating the holder class itself.
 */
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.Compilation;
    using ASP;
    
    
    internal class FastObjectFactory_app_web_interfaceedit_aspx_cdcab7d2 {
        
        private FastObjectFactory_app_web_interfaceedit_aspx_cdcab7d2() {
        }
        
        private static object Create_ASP_interfaceedit_aspx() {
            return new interfaceedit_aspx();
        }
    }
}
