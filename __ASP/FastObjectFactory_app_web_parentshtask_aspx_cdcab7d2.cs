/*
 * Provides a static method that creates a new parentshtask_aspx page; the private constructor
 * prevents instances of the factory itself.
 */
#pragma warning disable 1591

namespace __ASP {
    
    
    internal class FastObjectFactory_app_web_parentshtask_aspx_cdcab7d2 {
        
        private FastObjectFactory_app_web_parentshtask_aspx_cdcab7d2() {
        }
        
        private static object Create_ASP_parentshtask_aspx() {
            return new ASP.parentshtask_aspx();
        }
    }
}

#pragma warning restore 1591
