/*
 * Holds a single static send method, getsmssend, which returns an empty string whatever arguments
 * it is given and does nothing else.
 */
using System.Xml.Schema;
using System.Security.Cryptography; 
using Model;

namespace Common
{
    public class SmsAPIHelper
    {
        //短信发送
        public static string getsmssend(string userid, string account, string password, string mobile, string content, string sendTime, string taskname, string extno, string iscall)
        {
            string restmp = "";

            return restmp;
        }
    }
}
