/*
 * Builds the XML response strings of the SMS interface. Each is text under a single returnsms root
 * with a utf-8 declaration, assembled by appending literal tags and values rather than through an
 * XML writer. Most methods put scalar arguments into a fixed set of elements, and the list methods
 * emit one child element per item. Free-text fields go through XmlText or XmlFilter for escaping,
 * while ids, counts, times and status arguments are appended as given. The reply and report list
 * methods also run an SQL statement that deletes or flags the rows they have just written out, so
 * building their XML consumes those rows.
 */
using System;
using Model;
using System.Collections.Generic;
using System.Security;
using System.Text;

namespace Common
{
    /// <summary>
    /// Holds no fields: every method is static and depends only on its arguments, apart from the
    /// database writes made by getCallNewXml, getCallXml and getStatusXml.
    /// </summary>
    public class CreateResponseXmls
    {
        /// <summary>
        /// 短信发送状态响应报文
        /// </summary>
        /// <param name="status">发送状态</param>
        /// <param name="message">提示信息</param>
        /// <param name="payinfo">返利短信:;计费短信:1</param>
        /// <param name="overage">剩余条数</param>
        /// <param name="sendTotal">消费信息</param>
        /// <returns>返回xml字符串</returns>
        public static string getOverageStatusXml(string status, string message, string payinfo, string overage, string sendTotal)
        {
            // Every argument is appended unescaped, so each must already be text that is valid
            // inside an XML element; a null string adds nothing and leaves that element empty.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            bufxml.Append("<message>").Append(message).Append("</message>\n ");
            bufxml.Append("<payinfo>").Append(payinfo).Append("</payinfo>\n ");
            bufxml.Append("<overage>").Append(overage).Append("</overage>\n ");
            bufxml.Append("<sendTotal>").Append(sendTotal).Append("</sendTotal>\n ");
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }


        /// <summary>
        /// 关键词屏蔽返回字符串
        /// </summary>
        /// <param name="message">提示：Success:提交成功 Failed:提交失败 Messagets too long:短信过长 ContMessage error:余额不支持群发</param>
        /// <returns>xml</returns>
        public static string getKeyWordXml(string message)
        {
            // Only the message element is written; the message values listed above are not checked
            // here, and any string is emitted unescaped.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<message>").Append(message).Append("</message>\n ");
            bufxml.Append("</returnsms>");
            return bufxml.ToString();


        }

        /// <summary>
        /// 短信发送状态响应报文
        /// </summary>
        /// <param name="status">发送状态</param>
        /// <param name="message">提示信息</param>
        /// <param name="remainpoint">剩余条数</param>
        /// <param name="taskID">任务ID</param>
        /// <param name="successCounts">成功发送数量</param>
        /// <returns>返回xml字符串</returns>
        public static string getSendStatusXml(string status, string message, int remainpoint, string taskID, string successCounts)
        {
            // remainpoint is an int written by StringBuilder.Append as its decimal text, so 150
            // gives <remainpoint>150</remainpoint>; the string arguments are appended unescaped.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            bufxml.Append("<message>").Append(message).Append("</message>\n ");
            bufxml.Append("<remainpoint>").Append(remainpoint).Append("</remainpoint>\n ");
            bufxml.Append("<taskID>").Append(taskID).Append("</taskID>\n ");
            bufxml.Append("<successCounts>").Append(successCounts).Append("</successCounts>\n ");
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 发送及时短信响应消息
        /// </summary>
        /// <param name="status">发送状态</param>
        /// <param name="message">提示信息</param>
        /// <param name="messageCounts">短信数量</param>
        /// <returns>返回xml字符串</returns>
        public static string getCheckWordStatusXml(string status, string message, string messageCounts)
        {
            // The messageCounts argument is written to an element named checkCounts, so clients
            // read the count from <checkCounts>.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            bufxml.Append("<message>").Append(message).Append("</message>\n ");
            bufxml.Append("<checkCounts>").Append(messageCounts).Append("</checkCounts>\n ");
            bufxml.Append("</returnsms>");
            return bufxml.ToString();

        }

        /// <summary>
        /// 获取短信报告XML
        /// </summary>
        /// <param name="tasks"></param>
        /// <returns></returns>
        public static string getTaskStatusXml(List<parenttask> tasks)
        {
            // tasks must not be null, since the foreach dereferences it; an empty list yields a
            // returnsms element holding only whitespace. Unlike the other builders, here the
            // declaration and the root open on separate lines.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n ");
            bufxml.Append("<returnsms>\n  ");
            foreach (parenttask task in tasks)
            {
                bufxml.Append("<task>\n   ");
                // Only taskName and msgContent are escaped through XmlText; taskID, msgCount and
                // createTime are appended in their default string form.
                bufxml.Append("<taskid>").Append(task.taskID).Append("</taskid>\n   ");
                bufxml.Append("<taskname>").Append(XmlText(task.taskName)).Append("</taskname>\n   ");
                bufxml.Append("<msgContent>").Append(XmlText(task.msgContent)).Append("</msgContent>\n   ");
                bufxml.Append("<msgCount>").Append(task.msgCount).Append("</msgCount>\n   ");
                bufxml.Append("<createTime>").Append(task.createTime).Append("</createTime>\n  ");
                bufxml.Append("</task>\n   ");
            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// Describes one task in the same element layout as getTaskStatusXml, adding status and
        /// startTime; only the name and the content are escaped.
        /// </summary>
        public static string getErrorTaskStatusXml(string taskid, string taskName, string msgContent, string msgCount, string status, string createTime, string startTime)
        {
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<task>\n ");
            bufxml.Append("<taskid>").Append(taskid).Append("</taskid>\n ");
            bufxml.Append("<taskname>").Append(XmlText(taskName)).Append("</taskname>\n ");
            bufxml.Append("<msgContent>").Append(XmlText(msgContent)).Append("</msgContent>\n ");
            bufxml.Append("<msgCount>").Append(msgCount).Append("</msgCount>\n ");
            bufxml.Append("<status>").Append(status).Append("</status>\n ");
            bufxml.Append("<createTime>").Append(createTime).Append("</createTime>\n ");
            bufxml.Append("<startTime>").Append(startTime).Append("</startTime>\n ");
            bufxml.Append("</task>\n ");
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 生成短信回复XML
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getCallNewXml(List<callnew> statuslist, string table)
        {
            // When statuslist is null or empty, the result is just the declaration and an empty
            // root, and no SQL is run.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder bufdel = new StringBuilder();
                // The id list is seeded with -1 so that every real id can be added with a leading
                // comma and the IN list is never empty. For LOG_ID values 7 and 12 the statement
                // reads update T set isdel=1 where LOGID in(-1,7,12), with T being the table
                // argument, which is inserted into the SQL text as given.
                bufdel.Append("update ").Append(table).Append(" set isdel=1 where LOGID in(-1");
                foreach (callnew oneitem in statuslist)
                {
                    bufxml.Append("<callbox>\n ");
                    bufxml.Append("<mobile>").Append(XmlText(oneitem.Mobile)).Append("</mobile>\n ");
                    bufxml.Append("<extno>").Append(XmlText(oneitem.ExtNo)).Append("</extno>\n ");
                    bufxml.Append("<content>").Append(XmlText(oneitem.Content)).Append("</content>\n ");
                    bufxml.Append("<deliverTime>").Append(oneitem.DeliverTime).Append("</deliverTime>\n ");
                    bufxml.Append("</callbox>\n ");
                    bufdel.Append(",").Append(oneitem.LOG_ID);
                }
                bufdel.Append(")");
                // Runs after every item has been appended and before the closing tag is added, so
                // if it throws, the method returns no XML at all.
                DbHelperSQL.ExecuteSql(bufdel.ToString());
            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 生成短信回复XML
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getCallXml(List<tempcall> statuslist, string table)
        {
            // Same shape as getCallNewXml, but the matched rows are deleted from table by id
            // instead of being flagged through isdel.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder bufdel = new StringBuilder();
                // Seeded with -1 for the same reason as in getCallNewXml; ids 3 and 4 give delete
                // T where id in(-1,3,4).
                bufdel.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (tempcall oneitem in statuslist)
                {
                    bufxml.Append("<callbox>\n ");
                    bufxml.Append("<mobile>").Append(XmlText(oneitem.mobile)).Append("</mobile>\n ");
                    bufxml.Append("<taskid>").Append(oneitem.taskid).Append("</taskid>\n ");
                    bufxml.Append("<content>").Append(XmlText(oneitem.content)).Append("</content>\n ");
                    // The element is named receivetime but carries the item's updatetime value.
                    bufxml.Append("<receivetime>").Append(oneitem.updatetime).Append("</receivetime>\n ");
                    bufxml.Append("<extno>").Append(XmlText(oneitem.Extno)).Append("</extno>\n ");
                    bufxml.Append("</callbox>\n ");
                    bufdel.Append(",").Append(oneitem.id);
                }
                bufdel.Append(")");
                DbHelperSQL.ExecuteSql(bufdel.ToString());
            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 生成短信回复XML
        /// </summary>
        /// <returns></returns>
        public static string getCallXmlTest()
        {
            // Produces fixed sample data with no database access: the loop runs for i from 0 to
            // 4000, so the root holds 4001 identical callbox entries.
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");

            for (int i = 0; i < 4001; i++)
            {
                bufxml.Append("<callbox>\n ");
                bufxml.Append("<mobile>").Append("13900000001").Append("</mobile>\n ");
                bufxml.Append("<taskid>").Append("2582").Append("</taskid>\n ");
                bufxml.Append("<content>").Append("退订T").Append("</content>\n ");
                bufxml.Append("<receivetime>").Append("2005-05-05 05:05:05").Append("</receivetime>\n ");
                bufxml.Append("<extno>").Append("").Append("</extno>\n ");
                bufxml.Append("</callbox>\n ");

            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 获取XML
        /// </summary>
        /// <param name="userlist"></param>
        /// <returns></returns>
        public static string getUserXml(List<user> userlist)
        {
            // Builds with string concatenation instead of a StringBuilder and, unlike the other
            // builders, puts no line breaks between elements. A null or empty userlist gives only
            // the declaration and an empty root.
            string bufxml = "<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>";
            if (userlist != null && userlist.Count > 0)
            {
                foreach (user oneitem in userlist)
                {
                    bufxml += "<userbox>";
                    // Text fields go through XmlText, while ids, flags, prices, counts and times
                    // are appended in their default string form; string concatenation turns a null
                    // value into an empty element.
                    bufxml += "<userid>" + oneitem.userid + "</userid>";
                    bufxml += "<account>" + XmlText(oneitem.account) + "</account>";
                    bufxml += "<password>" + XmlText(oneitem.password) + "</password>";
                    bufxml += "<realname>" + XmlText(oneitem.realname) + "</realname>";
                    bufxml += "<telephone>" + XmlText(oneitem.telephone) + "</telephone>";
                    bufxml += "<mobile>" + XmlText(oneitem.mobile) + "</mobile>";
                    bufxml += "<qq>" + XmlText(oneitem.qq) + "</qq>";
                    bufxml += "<email>" + XmlText(oneitem.email) + "</email>";
                    bufxml += "<point>" + oneitem.point + "</point>";
                    bufxml += "<isusedpoint>" + oneitem.isusedpoint + "</isusedpoint>";
                    bufxml += "<company>" + XmlText(oneitem.company) + "</company>";
                    bufxml += "<parentuserid>" + oneitem.parentuserid + "</parentuserid>";
                    bufxml += "<payinfo>" + oneitem.payinfo + "</payinfo>";
                    bufxml += "<price>" + oneitem.price + "</price>";
                    bufxml += "<remainpoint>" + oneitem.remainpoint + "</remainpoint>";
                    bufxml += "<iscall>" + oneitem.iscall + "</iscall>";
                    bufxml += "<islongsms>" + oneitem.islongsms + "</islongsms>";
                    bufxml += "<issub>" + oneitem.issub + "</issub>";
                    bufxml += "<charge>" + oneitem.charge + "</charge>";
                    bufxml += "<isstatus>" + oneitem.isstatus + "</isstatus>";
                    bufxml += "<isdownload>" + oneitem.isdownload + "</isdownload>";
                    bufxml += "<manager>" + oneitem.manager + "</manager>";
                    bufxml += "<deduct>" + oneitem.deduct + "</deduct>";
                    bufxml += "<smslong>" + oneitem.smslong + "</smslong>";
                    bufxml += "<usertype>" + oneitem.usertype + "</usertype>";
                    bufxml += "<ismms>" + oneitem.ismms + "</ismms>";
                    bufxml += "<businessuserid>" + oneitem.businessuserid + "</businessuserid>";
                    bufxml += "<financialuserid>" + oneitem.financialuserid + "</financialuserid>";
                    bufxml += "<serviceuserid>" + oneitem.serviceuserid + "</serviceuserid>";
                    bufxml += "<isaudit>" + oneitem.isaudit + "</isaudit>";
                    bufxml += "<isalarm>" + oneitem.isalarm + "</isalarm>";
                    bufxml += "<isshowinterface>" + oneitem.isshowinterface + "</isshowinterface>";
                    bufxml += "<isrestore>" + oneitem.isrestore + "</isrestore>";
                    bufxml += "<subpackage>" + oneitem.subpackage + "</subpackage>";
                    bufxml += "<auditnum>" + oneitem.auditnum + "</auditnum>";
                    bufxml += "<isaccumulate>" + oneitem.isaccumulate + "</isaccumulate>";
                    bufxml += "<accumulate>" + oneitem.accumulate + "</accumulate>";
                    bufxml += "<previoustime>" + oneitem.previoustime + "</previoustime>";
                    bufxml += "<isreissue>" + oneitem.isreissue + "</isreissue>";
                    bufxml += "<manageruserid>" + oneitem.manageruserid + "</manageruserid>";
                    bufxml += "<isresend>" + oneitem.isresend + "</isresend>";
                    bufxml += "<deductstart>" + oneitem.deductstart + "</deductstart>";
                    bufxml += "<interfaceGroupId>" + oneitem.interfaceGroupId + "</interfaceGroupId>";
                    bufxml += "<interfaceMMSGroupId>" + oneitem.interfaceMMSGroupId + "</interfaceMMSGroupId>";
                    bufxml += "</userbox>";

                }
            }
            bufxml += "</returnsms>";
            return bufxml;
        }

        /// <summary>
        /// 生成状态报告XML
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getStatusXml(List<tempstatus> statuslist, string table)
        {
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder bufdel = new StringBuilder();
                // Seeded with -1 as in getCallNewXml, so ids 5 and 9 give delete T where id
                // in(-1,5,9).
                bufdel.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (tempstatus oneitem in statuslist)
                {
                    // Reports collapse to two codes: 10 passes through and every other status
                    // becomes 20, so a stored 0 or 30 is sent as 20.
                    int reportStatus = oneitem.status;
                    if (reportStatus != 10)
                    {
                        reportStatus = 20;
                    }
                    bufxml.Append("<statusbox>\n ");
                    // mobile and taskid are appended unescaped, and the ErrorCode and Extno fields
                    // below use XmlFilter rather than XmlText.
                    bufxml.Append("<mobile>").Append(oneitem.mobile).Append("</mobile>\n ");
                    bufxml.Append("<taskid>").Append(oneitem.taskid).Append("</taskid>\n ");
                    bufxml.Append("<status>").Append(reportStatus).Append("</status>\n ");
                    bufxml.Append("<receivetime>").Append(oneitem.ReportTime).Append("</receivetime>\n ");
                    // ErrorCode and Extno go through XmlFilter, which trims them; a null value
                    // gives an empty element.
                    bufxml.Append("<errorcode>").Append(XmlFilter(oneitem.ErrorCode)).Append("</errorcode>\n ");
                    bufxml.Append("<extno>").Append(XmlFilter(oneitem.Extno)).Append("</extno>\n ");
                    bufxml.Append("</statusbox>\n ");
                    bufdel.Append(",").Append(oneitem.id);
                }
                bufdel.Append(")");
                // Deletes the reported rows only after the XML for all of them has been built, so
                // a later read of table no longer returns them.
                DbHelperSQL.ExecuteSql(bufdel.ToString());
            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// 生成状态报告XML
        /// </summary>
        /// <returns></returns>
        public static string getStatusXmlTests()
        {
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            // Builds fixed sample data with no database access. i runs from 1 to 4000, giving 4000
            // statusbox entries: i up to 2000 is reported as status 10 with errorcode OK, and i
            // from 2001 to 4000 as status 20 with UNDLV.
            int reportStatus = 10;
            string errorcode = "";
            for (int i = 1; i < 4001; i++)
            {

                reportStatus = 10;
                errorcode = "OK";
                if (i > 2000)
                {
                    reportStatus = 20;
                    errorcode = "UNDLV";
                }
                bufxml.Append("<statusbox>\n ");
                bufxml.Append("<mobile>").Append("13900000002").Append("</mobile>\n ");
                bufxml.Append("<taskid>").Append("23658").Append("</taskid>\n ");
                bufxml.Append("<status>").Append(reportStatus).Append("</status>\n ");
                bufxml.Append("<receivetime>").Append("2005-05-05 05:05:05").Append("</receivetime>\n ");
                bufxml.Append("<errorcode>").Append(errorcode).Append("</errorcode>\n ");
                bufxml.Append("<extno>").Append("").Append("</extno>\n ");
                bufxml.Append("</statusbox>\n ");

            }
            bufxml.Append("</returnsms>");
            return bufxml.ToString();
        }

        /// <summary>
        /// Both arguments are appended unescaped inside an errorstatus element; unlike the other
        /// builders, the result ends with a newline and a space after the closing root tag.
        /// </summary>
        public static string getErrorStatusXml(string status, string name)
        {
            StringBuilder bufxml = new StringBuilder();
            bufxml.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><returnsms>\n ");
            bufxml.Append("<errorstatus>\n ");
            bufxml.Append("<error>").Append(status).Append("</error>\n ");
            bufxml.Append("<remark>").Append(name).Append("</remark>\n ");
            bufxml.Append("</errorstatus>\n ");
            bufxml.Append("</returnsms>\n ");
            return bufxml.ToString();
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so a null value gives an empty
        /// element, and it formats any other object through its string form. SecurityElement.Escape
        /// then replaces &amp;, &lt;, &gt;, " and ' with entity references. Unlike XmlFilter, it
        /// does not trim.
        /// </summary>
        private static string XmlText(object value)
        {
            return SecurityElement.Escape(Convert.ToString(value));
        }

        /// <summary>
        /// Trims surrounding whitespace first, so "  DELIVRD " becomes "DELIVRD", and a null or
        /// whitespace-only value returns an empty string before any replacement. As an example,
        /// A&amp;B&lt;C comes out as A&amp;amp;B&amp;lt;C. It is protected, so derived classes can
        /// call it too.
        /// </summary>
        protected static string XmlFilter(string xml)
        {
            xml = (xml ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(xml)) return string.Empty;


            // The & character must be replaced first. If it came later, the & inside the &lt; and
            // &gt; already produced would be escaped again into &amp;lt;.
            xml = xml.Replace("&", "&amp;");
            xml = xml.Replace("<", "&lt;");
            xml = xml.Replace(">", "&gt;");
            // Quotes and apostrophes are replaced as well, so this escapes the same five
            // characters that SecurityElement.Escape handles in XmlText.
            xml = xml.Replace("\"", "&quot;");
            xml = xml.Replace("'", "&apos;");

            return xml;
        }
    }
}
