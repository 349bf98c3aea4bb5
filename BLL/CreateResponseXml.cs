using System.Text;

namespace BLL
{
    /// <summary>
    /// 各种返回状态xml格式 (utf-8). The xml methods of CreateResponseJson under the name the pages call,
    /// plus the three that only the xml callers use (their json twins are in CreateResponseJson).
    /// </summary>
    public class CreateResponseXml : CreateResponseJson
    {
        /// <summary>
        /// 常用应答: 接口代码, 状态码, 结果, 提示信息
        /// </summary>
        public static string getCommonsXml(string code, string status, string returnstatus, string message)
        {
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<code>").Append(code).Append("</code>\n ");
            statusList.Append("<status>").Append(status).Append("</status>\n ");
            statusList.Append("<returnstatus>").Append(returnstatus).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }

        /// <summary>
        /// commons status
        /// </summary>
        public static string getCommonsStatusXml(string status, string remarks)
        {
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(remarks).Append("</message>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }

        /// <summary>
        /// 用户信息: 状态, 提示, 联系人, 余额, 公司
        /// </summary>
        public static string getUsersStatusXml(string status, string message, string realname, string overage, string company)
        {
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            statusList.Append("<realname>").Append(realname).Append("</realname>\n ");
            statusList.Append("<overage>").Append(overage).Append("</overage>\n ");
            statusList.Append("<company>").Append(company).Append("</company>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
    }
}
