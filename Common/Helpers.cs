using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Common
{
    /// <summary>
    /// 正则屏蔽词：逐个正则匹配内容
    /// </summary>
    public class RegexpTester
    {
        private List<Regex> _List = new List<Regex>();

        public void Add(string pattern)
        {
            _List.Add(new Regex(pattern.Trim()));
        }

        /// <summary>
        /// 返回第一个匹配到的文字，无匹配时为空串
        /// </summary>
        public string MatchReturnStr(string content)
        {
            foreach (Regex regex in _List)
            {
                Match m = regex.Match(content);
                if (m.Success)
                {
                    return m.Value;
                }
            }
            return "";
        }
    }

    /// <summary>
    /// 手机号码集合(同 mmssend.MobileSet)：手机号码+序号作为key
    /// </summary>
    public class MobileSet
    {
        private Dictionary<string, string> _Map = new Dictionary<string, string>();
        private HashSet<string> _Mobiles = new HashSet<string>();

        /// <summary>
        /// 新增手机号码
        /// </summary>
        public void Add(string mobile, int rondom)
        {
            _Map[mobile + rondom] = mobile;
            _Mobiles.Add(mobile);
        }

        /// <summary>
        /// 集合中的号码，逗号分隔
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", new List<string>(_Map.Values).ToArray());
        }

        /// <summary>
        /// 指定手机号码是否在集合之中
        /// </summary>
        public bool Contains(string mobile)
        {
            return _Mobiles.Contains(mobile);
        }

        /// <summary>
        /// 把逗号分隔的号码加入集合
        /// </summary>
        public void FromString(string mobiles)
        {
            string[] arr = mobiles.Split(",".ToCharArray());
            for (int i = 0; i < arr.Length; i++)
            {
                Add(arr[i], i);
            }
        }
    }

    /// <summary>
    /// 彩信内容的一个文件(MM7 附件)
    /// </summary>
    public class MM7Content
    {
        public string FileID { get; set; }
        public byte[] Data { get; set; }
    }

    public class DataHelper
    {
        /// <summary>
        /// 读取文本文件内容，文件不存在时为空串
        /// </summary>
        public static string getFileReadStr(string path)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            return File.ReadAllText(path, Encoding.UTF8);
        }
    }

    public class DataHelper2
    {
        /// <summary>
        /// 按指定编码解析请求的查询串与表单正文
        /// </summary>
        public static NameValueCollection ReadHttpData(HttpRequest request, Encoding encoding)
        {
            NameValueCollection coll = new NameValueCollection();
            string query = request.Url.Query;
            if (query.StartsWith("?"))
            {
                coll.Add(HttpUtility.ParseQueryString(query.Substring(1), encoding));
            }
            if (request.ContentLength > 0 && request.HttpMethod == "POST")
            {
                Stream stream = request.InputStream;
                stream.Position = 0;
                string body = new StreamReader(stream, encoding).ReadToEnd();
                stream.Position = 0;
                coll.Add(HttpUtility.ParseQueryString(body, encoding));
            }
            return coll;
        }
    }

    public class MapsDataHelper
    {
        /// <summary>
        /// 通道id=>通道名称
        /// </summary>
        public static Dictionary<int, string> getInterfaceDic(List<Model.Interface> list)
        {
            Dictionary<int, string> dic = new Dictionary<int, string>();
            if (list != null)
            {
                foreach (Model.Interface item in list)
                {
                    dic[item.interfaceID] = item.interfaceName;
                }
            }
            return dic;
        }

        /// <summary>
        /// 屏蔽词所属通道id=>通道id
        /// </summary>
        public static Dictionary<int, int> getkeywordDic(List<Model.keyword> list)
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            if (list != null)
            {
                foreach (Model.keyword item in list)
                {
                    dic[item.InterfaceID] = item.InterfaceID;
                }
            }
            return dic;
        }
    }

    public class SECEncryptDecrypt
    {
        /// <summary>
        /// DES解密(CBC，密钥与向量均为key的前8个字节)：Base64密文=>UTF-8明文，解不开时为空串
        /// </summary>
        public static string DESDecode3(string data, string key)
        {
            if (string.IsNullOrEmpty(data))
            {
                return "";
            }
            try
            {
                byte[] keyBytes = Encoding.ASCII.GetBytes(key.PadRight(8).Substring(0, 8));
                using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                using (ICryptoTransform decryptor = des.CreateDecryptor(keyBytes, keyBytes))
                {
                    byte[] input = Convert.FromBase64String(data);
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(input, 0, input.Length));
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("SECEncryptDecrypt # DESDecode3 # {0}", ex.Message);
                return "";
            }
        }
    }
}
