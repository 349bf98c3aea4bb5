/*
 * Holds a single factory method that creates the p2pimpexcel3_aspx page with new; the private
 * constructor keeps the holder class itself from being instantiated.
 */
namespace __ASP {
    using System.Web;
    using System.Web.UI;
    using System.Web.SessionState;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_p2pimpexcel3_aspx_cdcab7d2 类。
    ///此类已添加，以确保提高动态编译页的运行速度。
    ///</summary>
    internal class FastObjectFactory_app_web_p2pimpexcel3_aspx_cdcab7d2
    {
        private FastObjectFactory_app_web_p2pimpexcel3_aspx_cdcab7d2()
        {
        }

        /// <summary>
        /// Create_ASP_p2pimpexcel3_aspx 方法。
        /// 此方法已添加，以确保提高动态编译页的运行速度。
        /// </summary>
        private static object Create_ASP_p2pimpexcel3_aspx()
        {
            return new ASP.p2pimpexcel3_aspx();
        }
    }
}
