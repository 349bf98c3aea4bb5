using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Common
{
    /// <summary>
    /// 请求与文件名工具
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// 客户端IP
        /// </summary>
        public static string GetIp()
        {
            HttpContext context = HttpContext.Current;
            if (context == null)
            {
                return "";
            }
            return context.Request.UserHostAddress ?? "";
        }

        /// <summary>
        /// 站点地址(以/结尾)，如 http://host:port/
        /// </summary>
        public static string GetPath()
        {
            HttpRequest request = HttpContext.Current.Request;
            string appPath = request.ApplicationPath ?? "/";
            if (!appPath.EndsWith("/"))
            {
                appPath += "/";
            }
            return request.Url.GetLeftPart(UriPartial.Authority) + appPath;
        }

        /// <summary>
        /// 号码文件名：时间+序号.txt
        /// </summary>
        public static string GetSaveFilePath(int rondom)
        {
            return DateTime.Now.ToString("yyyyMMddhhmmssffff") + rondom + ".txt";
        }

        /// <summary>
        /// 用户上传文件名(不含扩展名)：用户id_时间+随机码
        /// </summary>
        public static string GetSaveFilePath3(int userid, string code)
        {
            return userid + "_" + DateTime.Now.ToString("yyyyMMddHHmmssffff") + code;
        }
    }

    /// <summary>
    /// http客户端：GET 时参数接在地址后，POST 时作为表单正文
    /// </summary>
    public class HttpRequestor
    {
        public enum Method
        {
            GET,
            POST
        }

        /// <summary>
        /// 请求与返回内容的编码
        /// </summary>
        public string Charset = "UTF-8";

        public string Request(string url, Method method, string data)
        {
            Encoding encoding = Encoding.GetEncoding(Charset);
            if (method == Method.GET && !string.IsNullOrEmpty(data))
            {
                url += (url.IndexOf('?') >= 0 ? "&" : "?") + data;
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method.ToString();
            if (method == Method.POST)
            {
                byte[] body = encoding.GetBytes(data ?? "");
                request.ContentType = "application/x-www-form-urlencoded; charset=" + Charset;
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// 防SQL注入与HTML编码
    /// </summary>
    public class DataSecurity
    {
        private static readonly Regex SqlWords = new Regex(@"\b(exec|execute|insert|select|delete|update|drop|truncate|declare|union|alter|create|xp_cmdshell|sp_executesql)\b", RegexOptions.IgnoreCase);
        private static readonly Regex SqlChars = new Regex(@"'|;|--|/\*|\*/");

        /// <summary>
        /// 检查请求的查询串与表单值，含注入字符时提示并结束请求
        /// </summary>
        public static void ProcessRequest()
        {
            HttpContext context = HttpContext.Current;
            foreach (System.Collections.Specialized.NameValueCollection values in new[] { context.Request.QueryString, context.Request.Form })
            {
                foreach (string key in values.AllKeys)
                {
                    if (key == null || key.StartsWith("__"))
                    {
                        continue;
                    }
                    if (!checkSqlStr(values[key]))
                    {
                        context.Response.Write("<script type='text/javascript'>alert('参数包含非法字符');history.go(-1);</script>");
                        context.Response.End();
                    }
                }
            }
        }

        /// <summary>
        /// 不含SQL关键字与注入字符时为true
        /// </summary>
        public static bool checkSqlStr(string str)
        {
            return ProcessSqlStr(str) == "" && ProcessSqlConsStr(str) == "";
        }

        /// <summary>
        /// 返回内容中的第一个SQL关键字，没有时为空串
        /// </summary>
        public static string ProcessSqlStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            Match m = SqlWords.Match(str);
            return m.Success ? m.Value : "";
        }

        /// <summary>
        /// 返回内容中的第一个注入字符(' ; -- /* */)，没有时为空串
        /// </summary>
        public static string ProcessSqlConsStr(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return "";
            }
            Match m = SqlChars.Match(str);
            return m.Success ? m.Value : "";
        }

        public static string HtmlEncode(string str)
        {
            return HttpUtility.HtmlEncode(str);
        }

        public static string HtmlDecode(string str)
        {
            return HttpUtility.HtmlDecode(str);
        }
    }

    /// <summary>
    /// 类型转换，转换失败时取默认值
    /// </summary>
    public class DataConverter
    {
        public static int StrToInt(object obj, int defValue)
        {
            return obj == null ? defValue : StrToInt(obj.ToString(), defValue);
        }

        public static int StrToInt(string str, int defValue)
        {
            int result;
            return int.TryParse(str, out result) ? result : defValue;
        }

        public static int SafeInt32(string str)
        {
            return StrToInt(str, 0);
        }

        /// <summary>
        /// 1/true/on 为true
        /// </summary>
        public static bool StrToBool(string str)
        {
            return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(str, "on", StringComparison.OrdinalIgnoreCase);
        }

        public static decimal StrToDecimal(string str, decimal defValue)
        {
            decimal result;
            return decimal.TryParse(str, out result) ? result : defValue;
        }
    }

    /// <summary>
    /// 字符串工具
    /// </summary>
    public class StringHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// null 转为空串
        /// </summary>
        public static string NullToSting(string str)
        {
            return str ?? "";
        }

        /// <summary>
        /// CSV 字段：含逗号、引号或换行时加引号，内部引号双写
        /// </summary>
        public static string CsvField(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }

        public static string[] SplitString(string str, string split)
        {
            return str.Split(new string[] { split }, StringSplitOptions.None);
        }

        /// <summary>
        /// 随机码(数字与小写字母)
        /// </summary>
        public static string GetRandomCode(int length)
        {
            const string chars = "0123456789abcdefghijklmnopqrstuvwxyz";
            StringBuilder sb = new StringBuilder();
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    sb.Append(chars[random.Next(chars.Length)]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 文本框的多行内容(换行、中英文逗号分隔)转为逗号分隔，去掉空项
        /// </summary>
        public static string getTextAreaDotStr(string str)
        {
            string[] items = str.Split(new string[] { "\r\n", "\n", "\r", ",", "，" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> list = new List<string>();
            foreach (string item in items)
            {
                if (item.Trim() != "")
                {
                    list.Add(item.Trim());
                }
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 文本框的多行号段转为逗号分隔，只留有效号段
        /// </summary>
        public static string getTextAreaDotSegMobileStr(string str)
        {
            List<string> list = new List<string>();
            foreach (string item in getTextAreaDotStr(str).Split(','))
            {
                if (DataValidate.IsMobileSegm(item))
                {
                    list.Add(item);
                }
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 本机已在监听的TCP端口(端口号=>端口号)
        /// </summary>
        public static Dictionary<string, string> getlisportdic()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            foreach (IPEndPoint ep in System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners())
            {
                dic[ep.Port.ToString()] = ep.Port.ToString();
            }
            return dic;
        }

        /// <summary>
        /// 需记录接口日志的用户id：appSettings 的 LogUserIds(逗号分隔)
        /// </summary>
        public static Dictionary<string, string> getuserdic()
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string ids = ConfigurationManager.AppSettings["LogUserIds"];
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    dic[id.Trim()] = id.Trim();
                }
            }
            return dic;
        }

        public static void writelogs(string str)
        {
            LogsHelper.Temps("{0}", str);
        }

        /// <summary>
        /// UTF-8 URL编码
        /// </summary>
        public static string convtoUTF8(string str)
        {
            return HttpUtility.UrlEncode(str, Encoding.UTF8);
        }

        public static string convtoUTF8(int value)
        {
            return convtoUTF8(value.ToString());
        }

        public static string StringListToString(List<string> list, string split)
        {
            return string.Join(split, list.ToArray());
        }
    }

    /// <summary>
    /// 数据格式校验
    /// </summary>
    public class DataValidate
    {
        private static bool IsMatch(string str, string pattern)
        {
            return str != null && Regex.IsMatch(str, pattern);
        }

        public static bool IsNumber(string str)
        {
            return IsMatch(str, @"^[0-9]+$");
        }

        public static bool IsDecimal(string str)
        {
            return IsMatch(str, @"^-?[0-9]+(\.[0-9]+)?$");
        }

        /// <summary>
        /// 11位手机号码
        /// </summary>
        public static bool IsMobile(string str)
        {
            return IsMatch(str, @"^1[3-9][0-9]{9}$");
        }

        /// <summary>
        /// 手机号段(3到11位)
        /// </summary>
        public static bool IsMobileSegm(string str)
        {
            return IsMatch(str, @"^1[3-9][0-9]{1,9}$");
        }

        public static bool IsEmail(string str)
        {
            return IsMatch(str, @"^[\w\.\-+]+@[\w\-]+(\.[\w\-]+)+$");
        }
    }
}
