/*
 * Holds a static method that creates instances of the repeatmobiles_aspx page.
 */
namespace __ASP {
    internal class @FastObjectFactory_app_web_repeatmobiles_aspx_cdcab7d2 {
        
        private @FastObjectFactory_app_web_repeatmobiles_aspx_cdcab7d2() {
        }
        
        private static object @Create_ASP_repeatmobiles_aspx() {
            return new ASP.repeatmobiles_aspx();
        }
    }
}
