/*
 * Sends SMS messages and queries replies, delivery reports and balance over HTTP, then returns the
 * raw response text after logging it. Every call goes through the one static _Client, setting its
 * Charset before the request, so all callers share that client's state. The account fields are
 * URL-encoded into a query string, sent by GET for queries and by POST for sending. Responses are
 * XML under a returnsms root, and fields are read through FormatNodeValue, which turns a missing
 * node into an empty string. Only the reply and report queries catch XML errors; the other two let
 * them reach the caller.
 */
using System;
using System.Web;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 短信功能接口
    /// </summary>
    public class SmsSubmitInterface
    {
        /// <summary>
        /// http客户端
        /// </summary>
        public static HttpRequestor _Client = new HttpRequestor();

        /// <summary>
        /// 获取回复内容
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userid"></param>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string QueryMoList(string url, string userid, string account, string password)
        {
            // Each value is URL-encoded so that a '&' or '=' inside it cannot split off an extra
            // field; for example the password "a&b" is sent as "a%26b".
            string postDataStr = string.Format("userid={0}&account={1}&password={2}", HttpUtility.UrlEncode(userid), HttpUtility.UrlEncode(account), HttpUtility.UrlEncode(password));
            // _Client is static and shared by every method and thread, so this setting applies to
            // whatever request the client makes next.
            _Client.Charset = "UTF-8";

            string vResult = _Client.Request(url, HttpRequestor.Method.GET, postDataStr);
            LogsHelper.Info("获取回复信息，提交返回值 # {0}", vResult);
            try
            {
                //解析返回值
                //<?xml version="1.0" encoding="UTF-8"?>
                //<returnsms>
                //<callbox> 
                //<mobile>[手机号码]</mobile>
                //<content>[短信内容]</content>
                //<taskid>[相应的任务id]</taskid>
                //</callbox>
                //</returnsms>

                XmlDocument doc = new XmlDocument();
                // LoadXml throws on an empty or non-XML response; the catch below logs it, and the
                // raw text is still returned.
                doc.LoadXml(vResult);
                // If no callbox elements match, the list is empty and the loop body never runs.
                XmlNodeList returnboxList = doc.SelectNodes("/returnsms/callbox");


                foreach (XmlNode returnbox in returnboxList)
                {
                 
                    // The paths select text() nodes because an element's own Value is null; an
                    // empty or missing element gives an empty string.
                    string mobile = FormatNodeValue(returnbox.SelectSingleNode("./mobile/text()"));
                    string content = FormatNodeValue(returnbox.SelectSingleNode("./content/text()"));
                    string taskId = FormatNodeValue(returnbox.SelectSingleNode("./taskid/text()"));
                }
            }
            catch (Exception ex)
            {
                // The message, source and full text are logged as separate entries, followed by
                // the exception object itself.
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.Message);
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.Source);
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.ToString());
                LogsHelper.Error(ex);
            }

            // The raw response is returned whether or not parsing succeeded, so callers must do
            // their own parsing.
            return vResult;
        }


        /// <summary>
        /// 获取状态报告
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userid"></param>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string QueryReportList(string url, string userid, string account, string password)
        {

            // The parameters are built and encoded the same way as in QueryMoList.
            string postDataStr = string.Format("userid={0}&account={1}&password={2}", HttpUtility.UrlEncode(userid), HttpUtility.UrlEncode(account), HttpUtility.UrlEncode(password));
            _Client.Charset = "UTF-8";
            string vResult = _Client.Request(url, HttpRequestor.Method.GET, postDataStr);

            LogsHelper.Info("获取状态报告信息，提交返回值 # {0}", vResult);
            try
            {
                //解析返回值
                //每一个<statusbox></statusbox>标签为一条状态报告
                //<? xml version="1.0" encoding="UTF-8"?>
                //<returnsms>
                //<statusbox>
                //<mobile>[手机号码]</mobile>
                //<taskid>[相应的任务id]</taskid>
                //<status>[成功或失败]</status>
                //<errorcode>[具体的相应状态码]</errorcode>
                //</statusbox>
                //</returnsms>

                XmlDocument doc = new XmlDocument();
                // Parse failures are caught and logged just as in QueryMoList, and the raw text is
                // still returned.
                doc.LoadXml(vResult);
                // Each statusbox element holds one report, and every one is read in turn.
                XmlNodeList returnboxList = doc.SelectNodes("/returnsms/statusbox");


                foreach (XmlNode returnbox in returnboxList)
                {

                    string mobile = FormatNodeValue(returnbox.SelectSingleNode("./mobile/text()"));
                    string status = FormatNodeValue(returnbox.SelectSingleNode("./status/text()"));
                    string taskId = FormatNodeValue(returnbox.SelectSingleNode("./taskid/text()"));
                    // errorcode is an empty string when the element is absent or empty.
                    string errorcode = FormatNodeValue(returnbox.SelectSingleNode("./errorcode/text()"));
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.Message);
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.Source);
                LogsHelper.Error("SMS-SmsSubmitInterface-HTTP# # {0}", ex.ToString());
                LogsHelper.Error(ex);
            }

            return vResult;
        }

        /// <summary>
        /// 获取余额
        /// </summary>
        /// <param name="url"></param>
        /// <param name="userid"></param>
        /// <param name="account"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string QueryBalance(string url, string userid, string account, string password)
        {

            string postDataStr = string.Format("userid={0}&account={1}&password={2}", HttpUtility.UrlEncode(userid), HttpUtility.UrlEncode(account), HttpUtility.UrlEncode(password));
            _Client.Charset = "UTF-8";
            string vResult = _Client.Request(url, HttpRequestor.Method.GET, postDataStr);
            LogsHelper.Info("获取余额信息，提交返回值 # {0}", vResult);

            #region MyRegion
            //解析返回值
            //<?xml version="1.0" encoding="UTF-8"?>
            //<returnsms>
            //<returnstatus>[固定值 Sucess]</returnstatus> 
            //<message>[解释内容 ok]</message> 
            //<overage>[剩余短信条数 100]</overage>
            //<sendTotal>[固定值 1]</sendTotal>
            //</returnsms>
            #endregion

            XmlDocument doc = new XmlDocument();
            // This call is outside any try block, so a malformed response throws an XmlException
            // to the caller.
            doc.LoadXml(vResult);
            // The check below is an exact, case-sensitive match against the value "Sucess" shown
            // in the format comment.
            string returnstatus = FormatNodeValue(doc.SelectSingleNode("/returnsms/returnstatus/text()"));
            string message = FormatNodeValue(doc.SelectSingleNode("/returnsms/message/text()"));
            //“Sucess”时取出余额
            if (returnstatus == "Sucess")
            {
                // Convert.ToInt32 on the empty string that a missing node gives throws
                // FormatException, which is not caught; text such as "100" parses to 100.
                int remainpoint = Convert.ToInt32(FormatNodeValue(doc.SelectSingleNode("/returnsms/overage/text()")));
                int sendTotal = Convert.ToInt32(FormatNodeValue(doc.SelectSingleNode("/returnsms/sendTotal/text()")));
            }
            else
            {

            }

            return vResult;
        }


        /// <summary>
        /// Gives the node's Value, or an empty string when the XPath matched nothing, so callers
        /// never receive null.
        /// </summary>
        public static string FormatNodeValue(XmlNode xmlNode)
        {
            if (xmlNode == null)
            {
                return string.Empty;
            }
            return xmlNode.Value;
        }


        /// <summary>
        /// 发送短信
        /// </summary>
        /// <param name="mobiles">接收手机号码</param>
        /// <param name="content">短信内容</param>
        /// <param name="extno">扩展码，非必须参数</param>
        /// <returns></returns>
        public static string SubmitInternal(string url, string userid, string account, string password, string mobiles, string content, string extno)
        {
            _Client.Charset = "UTF-8";    
            
            // If extno is null, UrlEncode returns null and string.Format writes it as nothing, so
            // the request carries "extno=" with no value.
            string postDataStr = "userid={0}&account={1}&password={2}&mobile={3}&content={4}&extno={5}";
            // UrlEncode uses UTF-8, so Chinese text in content becomes %XX byte sequences and
            // spaces become '+'.
            postDataStr = string.Format(postDataStr, HttpUtility.UrlEncode(userid), HttpUtility.UrlEncode(account), HttpUtility.UrlEncode(password), HttpUtility.UrlEncode(mobiles), HttpUtility.UrlEncode(content), HttpUtility.UrlEncode(extno));

            // Only sending uses POST; the query methods use GET.
            string vResult = _Client.Request(url, HttpRequestor.Method.POST, postDataStr);
            LogsHelper.Info("获取提交信息，提交返回值 # {0}", vResult);

            //解析返回值
            //<?xml version="1.0" encoding="UTF-8"?>
            //<returnsms>
            //<returnstatus>[固定值 Sucess]</returnstatus>
            //<message>[解释内容 ok]</message>
            //<remainpoint>[剩余的费用 100.00]</remainpoint>
            //<taskID>[固定值 0]</taskID>
            //<successCounts>[固定值 1]</successCounts>
            //</returnsms>

            XmlDocument doc = new XmlDocument();
            // No try block surrounds this, so a non-XML response throws to the caller.
            doc.LoadXml(vResult);
            string returnstatus = FormatNodeValue(doc.SelectSingleNode("/returnsms/returnstatus/text()"));
            string message = FormatNodeValue(doc.SelectSingleNode("/returnsms/message/text()"));
            string remainpoint = FormatNodeValue(doc.SelectSingleNode("/returnsms/remainpoint/text()"));
            string taskID = FormatNodeValue(doc.SelectSingleNode("/returnsms/taskID/text()"));
            string successCounts = FormatNodeValue(doc.SelectSingleNode("/returnsms/successCounts/text()"));

            return vResult;
        }




    }
}
