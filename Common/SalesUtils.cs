/*
 * Builds and parses positional, values-only query strings. getPagePath reads the current request's
 * raw query string, splits its value segment on "_" and pairs the pieces with the comma-separated
 * names in keystr by position. When there is no query string, it falls back to named request
 * values. GetUrlPath works the other way: it copies such a map, overrides or drops entries, and
 * joins only the values with a separator, so with "_" it yields the format getPagePath reads back.
 * Both getPagePath overloads need a live HttpContext, while GetUrlPath works on any IDictionary
 * and getFType is a static value these methods never use.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web;
using Common;
using Model;

namespace Common
{
    /// <summary>
    /// SalesUtils 的摘要说明
    /// </summary>
    public class SalesUtils
    {
        /// <summary>
        /// Static, so one value is shared by every caller and request in the application domain
        /// rather than held per page.
        /// </summary>
        private static string _getFType = ""; //模块F类型
        public static string getFType
        {
            get { return _getFType; }
            set { _getFType = value; }
        }
        /*********************************
         * 取得路径参数列表
         * keystr：传入列队参数
         * 处理当前页面URL地址参数
         * *********************************/
        /// <summary>
        /// getUrlPath
        /// </summary>
        /// <param name="map">IDictionary</param>
        /// <param name="keystr">string</param>
        /// <param name="keyvalue">string</param>
        /// <param name="strSplit">string</param>
        /// <returns></returns>
        /// <date>2012/10/09</date>
        public static string GetUrlPath(IDictionary map, string keystr, string keyvalue, string strSplit)
        {
            if (map == null) return "";
            string pageStr = "";
            int index = 0;
            // Copies into a new map so the caller's map is left untouched; the non-generic Add
            // into Dictionary<string, string> throws if a key or value is not a string.
            IDictionary pageMap = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry pair in map)
            {
                pageMap.Add(pair.Key, pair.Value);                
            }

            //传入参数
            string[] keysArr = StringHelper.SplitString(keystr, ",");
            // Values are split on "-" and matched to keys by position, so a key that is present in
            // the map needs a value at the same index or the lookup below throws
            // IndexOutOfRangeException.
            string[] valuesArr = StringHelper.SplitString(keyvalue, "-");
            index = 0;
            for (; index < keysArr.Length; index++)
            {
                // Keys absent from the map are ignored rather than added. Example: map {a:"1",
                // b:"2"}, keystr "b", keyvalue "9" and strSplit "_" give "?1_9".
                if (pageMap.Contains(keysArr[index])) pageMap[keysArr[index]] = valuesArr[index];
            }
            //拼串

            index = 0;
            // Only values are written, in the dictionary's enumeration order, because the reader
            // matches values to names by position; a null value throws on ToString.
            foreach (System.Collections.DictionaryEntry pair in pageMap)
            {
                if (index == 0)
                    pageStr += pair.Value.ToString();
                else
                    pageStr += strSplit + pair.Value.ToString();
                index++;
            }
            // The "?" is added only when something was written, so an empty map yields an empty
            // string.
            if (pageStr != "") pageStr = "?" + pageStr;
            return pageStr;



        }

        /// <summary>
        /// getUrlPath
        /// </summary>
        /// <param name="map">IDictionary</param>
        /// <param name="moveKey">string</param>
        /// <param name="strSplit">string</param>
        /// <returns></returns>
        /// <date>2012/10/09</date>
        public static string GetUrlPath(IDictionary map, string moveKey, string strSplit)
        {
            if (map == null) return "";
            string pageStr = "";
            int index = 0;
            IDictionary pageMap = new Dictionary<string, string>();
            foreach (System.Collections.DictionaryEntry pair in map)
            {
                pageMap.Add(pair.Key, pair.Value);
            }
            //删掉传入参数
            if (pageMap.Contains(moveKey))
                pageMap.Remove(moveKey);
            //拼串
            foreach (System.Collections.DictionaryEntry pair in pageMap)
            {
                // Unlike the other overload, no "?" is prefixed; map {a:"1", b:"2", c:"3"} with
                // moveKey "b" and "_" gives "1_3".
                if (index == 0)
                    pageStr += pair.Value.ToString();
                else
                    pageStr = pageStr + strSplit + pair.Value;
                index++;
            }
            return pageStr;
        }

        /// <summary>
        /// 根据页面输入的KEY值取得页面传递参数值
        /// </summary>
        /// <param name="keystr">参数格式：1,2,3 对应页面地址URL中的值</param>
        /// <returns></returns>
        /// <date>2012/10/09</date>
        public static IDictionary getPagePath(string keystr,string formKey)//取得传入参数
        {
            // The raw query string carries values without names, as in page.aspx?5_8_2, and keystr
            // supplies the names.
            string queryString = HttpContext.Current.Request.ServerVariables["Query_String"];

            IDictionary pageMap = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(queryString))
            {
                string[] queryValues;
                //URL中存在&
                if (queryString.IndexOf('&') > 0)
                {
                    string[] queryParts = StringHelper.SplitString(queryString, "&");//传入头部参数
                    // When '&' appears after the first character, only the last '&'-separated part
                    // is taken, so "x=1&5_8" gives "5_8"; a leading '&' falls to the else branch
                    // and the whole string is split.
                    string lastQueryPart = queryParts[queryParts.Length - 1];
                    queryValues = StringHelper.SplitString(lastQueryPart, "_");//取回头部参数
                }
                else
                {
                    queryValues = StringHelper.SplitString(queryString, "_");//取回头部参数
                }
                //比对key值（页面跳转或传递参数的格式）数量和，取回头部参数的数量 是否相同来保证参数的正确性。
                string[] arr = StringHelper.SplitString(keystr, ",");//截取keystr传进来的格式匹配地址中参数值；
                //判断keystr，对应参数值是否与页面地址中参数值相匹配
                if (queryValues.Length == arr.Length)
                {
                    // A count mismatch maps every key to "" instead of pairing partially: keystr
                    // "type,id" with "5_8" gives {type:"5", id:"8"}, but with "5" both are empty.
                    for (int i = 0; i < arr.Length; i++)
                    {
                        // Add throws ArgumentException if keystr repeats a name.
                        pageMap.Add(arr[i], queryValues[i]);//格式匹配
                    }
                }
                else
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        pageMap.Add(arr[i], "");//格式不匹配
                    }
                }
            }
            else//页面传递参数
            {
                string[] arr = StringHelper.SplitString(keystr, ",");
                for (int i = 0; i < arr.Length; i++)
                {
                    // With no query string, each name is looked up through Request's combined
                    // collections and passed through StringHelper.NullToSting.
                    pageMap.Add(arr[i], StringHelper.NullToSting(HttpContext.Current.Request[arr[i]]));
                }
            }

            //页面数组形式参数
            if (!string.IsNullOrEmpty(formKey) && !string.IsNullOrEmpty(HttpContext.Current.Request.Form.ToString()))
            {
                // Form values only replace names already taken from keystr, and they are stored as
                // read without NullToSting, so a missing form field stores null.
                string[] formKeys = StringHelper.SplitString(formKey, ",");
                for (int i = 0; i < formKeys.Length; i++)
                {
                    if (pageMap.Contains(formKeys[i]))
                        pageMap[formKeys[i]] = HttpContext.Current.Request[formKeys[i]];
                }
            }


            return pageMap;
        }

        /// <summary>
        /// 取得页面传递参数值
        /// </summary>
        /// <param name="keystr">K1,K2,K3</param>
        /// <returns></returns>
        /// <date>2012/10/09</date>
        public static IDictionary getPagePath(string keystr)//取得传入参数
        {
            string queryString = HttpContext.Current.Request.ServerVariables["Query_String"];

            IDictionary pageMap = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(queryString))
            {
                string[] queryValues;
                if (queryString.IndexOf('&') > 0)
                {
                    string[] queryParts = StringHelper.SplitString(queryString, "&");//传入头部参数
                    // Unlike the two-argument overload, this takes the second '&' part rather than
                    // the last, so "x=1&5_8&y=2" yields "5_8".
                    queryValues = StringHelper.SplitString(queryParts[1], "_");//传入头部参数

                }
                else
                {
                    queryValues = StringHelper.SplitString(queryString, "_");
                }

                string[] arr = StringHelper.SplitString(keystr, ",");


                if (queryValues.Length == arr.Length)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        pageMap.Add(arr[i], queryValues[i]);//格式匹配
                    }
                }
                else
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        pageMap.Add(arr[i], "");//格式不匹配
                    }
                }
            }
            else//页面传递参数
            {
                string[] arr = StringHelper.SplitString(keystr, ",");
                for (int i = 0; i < arr.Length; i++)
                {
                    pageMap.Add(arr[i], StringHelper.NullToSting(HttpContext.Current.Request[arr[i]]));
                }
            }

            // No form override is applied here, so posted values never replace the ones taken from
            // the query string.
            return pageMap;
        }
    }
}
