// Stands in for LTP.Common (the Maticsoft/LTP code generator's helper library, not on any package registry):
// DataCache over HttpRuntime.Cache and ConfigHelper over appSettings, with only the members the BLL calls.
using System;
using System.Configuration;
using System.Web;

namespace LTP.Common
{
    /// <summary>
    /// 缓存(HttpRuntime.Cache)
    /// </summary>
    public class DataCache
    {
        public static object GetCache(string CacheKey)
        {
            return HttpRuntime.Cache[CacheKey];
        }

        /// <summary>
        /// 存入缓存：绝对过期时间与相对过期时间(TimeSpan.Zero 为不用相对过期)
        /// </summary>
        public static void SetCache(string CacheKey, object objObject, DateTime absoluteExpiration, TimeSpan slidingExpiration)
        {
            HttpRuntime.Cache.Insert(CacheKey, objObject, null, absoluteExpiration, slidingExpiration);
        }
    }

    /// <summary>
    /// appSettings 读取
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// 整数设置，未配置或不是整数时为0
        /// </summary>
        public static int GetConfigInt(string key)
        {
            int result;
            return int.TryParse(ConfigurationManager.AppSettings[key], out result) ? result : 0;
        }
    }
}
