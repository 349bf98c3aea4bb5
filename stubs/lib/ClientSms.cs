// Stands in for ClientSms, the client library (not on any package registry) through which the site's quick-send
// pages (csmssend.aspx, submitsms.aspx) hand an SMS task to the platform: SmsLib.sendReq posts it to the platform's
// own send interface (smsapis.aspx, action=send, at appSettings Url) and reads back its XML answer
// (<returnsms><returnstatus/><message/>...</returnsms>); the platform runs its checks and writes the task there.
using System.Web;
using System.Xml;
using Common;

namespace ClientSms
{
    public class SendResponse
    {
        public string returnstatus;
        public string message;
    }

    public class SmsLib
    {
        public static SendResponse sendReq(int userid, string account, string password, string mobiles, string content, string startTime,
            string taskName, string checkcontent, string mobilenumber, string countnumber, string telephonenumber)
        {
            string data = "action=send&userid=" + userid + "&account=" + HttpUtility.UrlEncode(account) + "&password=" + HttpUtility.UrlEncode(password)
                + "&mobile=" + HttpUtility.UrlEncode(mobiles) + "&content=" + HttpUtility.UrlEncode(content) + "&sendTime=" + HttpUtility.UrlEncode(startTime)
                + "&taskname=" + HttpUtility.UrlEncode(taskName) + "&checkcontent=" + HttpUtility.UrlEncode(checkcontent)
                + "&mobilenumber=" + HttpUtility.UrlEncode(mobilenumber) + "&countnumber=" + HttpUtility.UrlEncode(countnumber)
                + "&telephonenumber=" + HttpUtility.UrlEncode(telephonenumber);
            HttpRequestor client = new HttpRequestor();
            client.Charset = "UTF-8";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(client.Request(PubConstant.Url + "smsapis.aspx", HttpRequestor.Method.POST, data));
            SendResponse sr = new SendResponse();
            sr.returnstatus = SmsSubmitInterface.FormatNodeValue(doc.SelectSingleNode("/returnsms/returnstatus/text()"));
            sr.message = SmsSubmitInterface.FormatNodeValue(doc.SelectSingleNode("/returnsms/message/text()"));
            return sr;
        }
    }
}
