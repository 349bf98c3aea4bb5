namespace __ASP {
    using System.Web;
    using System.Web.Security;
    using System.Web.Caching;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_user_aspx_cdcab7d2 類別。
    ///此類別上的方法在取代頁面的建構函式時，
    ///由 ASP.NET 頁面架構當做 Factory 使用。
    ///</summary>
    internal class FastObjectFactory_app_web_user_aspx_cdcab7d2 {
        
        /// <summary>
        /// The private constructor means this class is never instantiated. Only its static factory
        /// method is used.
        /// </summary>
        private FastObjectFactory_app_web_user_aspx_cdcab7d2() {
        }
        
        /// <summary>
        ///這個方法提供快速物件建立功能來取代
        ///  new ASP.user_aspx。
        ///</summary>
        private static object Create_ASP_user_aspx() {
            // Returns a new page for each call. Instances are not shared between requests, but the
            // static resources set in the page constructor are shared.
            return new ASP.user_aspx();
        }
    }
}
