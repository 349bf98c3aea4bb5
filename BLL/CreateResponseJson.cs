/*
 * Builds the text replies sent back to API callers, either as XML documents rooted at returnsms or
 * as flat JSON objects, by appending fixed tags and the passed values in order. Every method is
 * static and the class holds no state, so calls are independent of each other. Three XML builders
 * for reply and report lists also run SQL through DbHelperSQL that deletes or flags the rows they
 * have just written, so each of those rows is handed out once. Escaping is chosen field by field:
 * some values go through SecurityElement.Escape, XmlFilter or HttpUtility.JavaScriptStringEncode,
 * and the rest are inserted as given.
 */
using Common;
using Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;

namespace BLL
{
    /// <summary>
    /// Holds both the XML builders and the JSON builders; several replies exist in both forms with
    /// the same arguments, e.g. getSendStatusXml and getSendStatusJson.
    /// </summary>
    public class CreateResponseJson
    {
        #region xml生成
        #region 获取余额和短信，彩信条数
        /// <summary>
        /// 获取余额和短信，彩信条数
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="payinfo"></param>
        /// <param name="overage"></param>
        /// <param name="sendTotal"></param>
        /// <returns></returns>
        public static string getOverageStatusXml(string status, string message, string payinfo,string overage, string sendTotal)
        {
            // All five values are written in the order of the arguments and inserted as given, so
            // a value that contains < or & has to be escaped by the caller to keep the document
            // well formed.
            StringBuilder statusList = new StringBuilder();
            // No newline follows the declaration here, so the output begins <?xml
            // ...?><returnsms>; the newline and space after each element only indent the next tag.
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            statusList.Append("<payinfo>").Append(payinfo).Append("</payinfo>\n ");
            statusList.Append("<overage>").Append(overage).Append("</overage>\n ");
            statusList.Append("<sendTotal>").Append(sendTotal).Append("</sendTotal>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复关键字
        /// <summary>
        /// 回复关键字
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public static string getKeyWordXml(string message)
        {
            // Smallest XML reply, carrying only a message element; for message hi the body is
            // <returnsms>\n <message>hi</message>\n </returnsms> after the declaration.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复发送短信状态
        /// <summary>
        /// 回复发送短信状态
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="remainpoint"></param>
        /// <param name="taskID"></param>
        /// <param name="successCounts"></param>
        /// <returns></returns>
        public static string getSendStatusXml(string status, string message, int remainpoint, string taskID, string successCounts)
        {
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            // remainpoint is an int and is written as its decimal text, e.g. 350 becomes
            // <remainpoint>350</remainpoint>.
            statusList.Append("<remainpoint>").Append(remainpoint).Append("</remainpoint>\n ");
            statusList.Append("<taskID>").Append(taskID).Append("</taskID>\n ");
            statusList.Append("<successCounts>").Append(successCounts).Append("</successCounts>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复屏蔽检测
        /// <summary>
        /// 回复屏蔽检测
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="messageCounts"></param>
        /// <returns></returns>
        public static string getCheckWordStatusXml(string status, string message, string messageCounts)
        {
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            statusList.Append("<message>").Append(message).Append("</message>\n ");
            // The messageCounts argument is written under the element name checkCounts, so readers
            // of this reply must look for checkCounts, not messageCounts.
            statusList.Append("<checkCounts>").Append(messageCounts).Append("</checkCounts>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复任务查询
        /// <summary>
        /// 回复任务查询
        /// </summary>
        /// <param name="tasks"></param>
        /// <returns></returns>
        public static string getTaskStatusXml(List<parenttask> tasks)
        {
            // Writes one task element per entry, in list order; an empty list yields a returnsms
            // element holding only whitespace. Here the declaration is followed by a newline and
            // nested tags get deeper indentation than in the other builders.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n ");
            statusList.Append("<returnsms>\n  ");
            foreach (parenttask task in tasks)
            {
                statusList.Append("<task>\n   ");
                statusList.Append("<taskid>").Append(task.taskID).Append("</taskid>\n   ");
                // Only taskName and msgContent pass through SecurityElement.Escape, which replaces
                // <, >, &, double quote and apostrophe with entities; id, count and creation time
                // are written with their default text.
                statusList.Append("<taskname>").Append(SecurityElement.Escape(task.taskName)).Append("</taskname>\n   ");
                statusList.Append("<msgContent>").Append(SecurityElement.Escape(task.msgContent)).Append("</msgContent>\n   ");
                statusList.Append("<msgCount>").Append(task.msgCount).Append("</msgCount>\n   ");
                statusList.Append("<createTime>").Append(task.createTime).Append("</createTime>\n  ");
                statusList.Append("</task>\n   ");
            }
            statusList.Append("</returnsms>");

            return statusList.ToString();
        }
        #endregion
        #region 回复错误任务查询
        /// <summary>
        /// 回复错误任务查询
        /// </summary>
        /// <param name="taskid"></param>
        /// <param name="taskName"></param>
        /// <param name="msgContent"></param>
        /// <param name="msgCount"></param>
        /// <param name="status"></param>
        /// <param name="createTime"></param>
        /// <param name="startTime"></param>
        /// <returns></returns>
        public static string getErrorTaskStatusXml(string taskid, string taskName, string msgContent, string msgCount,string status, string createTime, string startTime)
        {
            // Describes a single task from separate string arguments rather than a model, adding
            // status and startTime elements that getTaskStatusXml does not write; none of these
            // values is escaped.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<task>\n ");
            statusList.Append("<taskid>").Append(taskid).Append("</taskid>\n ");
            statusList.Append("<taskname>").Append(taskName).Append("</taskname>\n ");
            statusList.Append("<msgContent>").Append(msgContent).Append("</msgContent>\n ");
            statusList.Append("<msgCount>").Append(msgCount).Append("</msgCount>\n ");
            statusList.Append("<status>").Append(status).Append("</status>\n ");
            statusList.Append("<createTime>").Append(createTime).Append("</createTime>\n ");
            statusList.Append("<startTime>").Append(startTime).Append("</startTime>\n ");
            statusList.Append("</task>\n ");
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复上行信息查询
        /// <summary>
        /// 回复上行信息查询
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getCallNewXml(List<callnew> statuslist, string table)
        {
            // Writes the rows in statuslist and, in the same call, flags them in the given table,
            // so a row is returned by one call only. A null or empty list skips both the loop and
            // the SQL and returns an empty returnsms element.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder deleteSql = new StringBuilder();
                // The IN list is seeded with -1 so every id can be appended as a comma plus the id
                // without special handling of the first; for LOG_ID 8 and 9 the statement reads
                // update T set isdel=1 where LOGID in(-1,8,9). Rows are flagged with isdel=1 here
                // rather than removed.
                deleteSql.Append("update ").Append(table).Append(" set isdel=1 where LOGID in(-1");
                foreach (callnew status in statuslist)
                {
                    statusList.Append("<callbox>\n ");
                    statusList.Append("<mobile>").Append(status.Mobile).Append("</mobile>\n ");
                    statusList.Append("<extno>").Append(status.ExtNo).Append("</extno>\n ");
                    // Only the content text is escaped; mobile, extension number and delivery time
                    // are written as given.
                    statusList.Append("<content>").Append(SecurityElement.Escape(status.Content)).Append("</content>\n ");
                    statusList.Append("<deliverTime>").Append(status.DeliverTime).Append("</deliverTime>\n ");
                    statusList.Append("</callbox>\n ");
                    deleteSql.Append(",").Append(status.LOG_ID);
                }
                deleteSql.Append(")");
                // The update runs after the whole body is built and before the closing tag is
                // added; if ExecuteSql throws, the exception leaves the method and no reply string
                // is returned.
                DbHelperSQL.ExecuteSql(deleteSql.ToString());
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 回复回复信息查询
        /// <summary>
        /// 回复回复信息查询
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getCallXml(List<tempcall> statuslist,string table)
        {
            // Same flow as getCallNewXml for tempcall rows, except that the written rows are
            // deleted from the table by id instead of being flagged.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder deleteSql = new StringBuilder();
                // Seeded with -1 like the update above, so ids 3 and 4 give delete T where id
                // in(-1,3,4).
                deleteSql.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (tempcall status in statuslist)
                {
                    statusList.Append("<callbox>\n ");
                    statusList.Append("<mobile>").Append(status.mobile).Append("</mobile>\n ");
                    statusList.Append("<taskid>").Append(status.taskid).Append("</taskid>\n ");
                    statusList.Append("<content>").Append(SecurityElement.Escape(status.content)).Append("</content>\n ");
                    // The receivetime element carries the row's updatetime, and extno comes last
                    // in this reply, after content and receivetime.
                    statusList.Append("<receivetime>").Append(status.updatetime).Append("</receivetime>\n ");
                    statusList.Append("<extno>").Append(status.Extno).Append("</extno>\n ");
                    statusList.Append("</callbox>\n ");
                    deleteSql.Append(",").Append(status.id);
                }
                deleteSql.Append(")");
                DbHelperSQL.ExecuteSql(deleteSql.ToString());
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }

        /// <summary>
        /// 生成回复测试数据，4001条
        /// </summary>
        /// <returns></returns>
        public static string getCallXmlTest()
        {
            // Needs no database access and writes only constant values; the loop runs i from 0
            // through 4000, and every callbox is identical.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            for (int i = 0; i < 4001; i++)
            {
                statusList.Append("<callbox>\n ");
                statusList.Append("<mobile>").Append("13000000001").Append("</mobile>\n ");
                statusList.Append("<taskid>").Append("2582").Append("</taskid>\n ");
                statusList.Append("<content>").Append("退订T").Append("</content>\n ");
                statusList.Append("<receivetime>").Append("2005-05-05 05:05:05").Append("</receivetime>\n ");
                statusList.Append("<extno>").Append("").Append("</extno>\n ");
                statusList.Append("</callbox>\n ");
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion
        #region 子帐号信息
        /// <summary>
        /// 生成子帐号信息
        /// </summary>
        /// <param name="userlist"></param>
        /// <returns></returns>
        public static string getUserXml(List<user> userlist)
        {
            // Built by repeated string concatenation and with no newlines, so each user's fields
            // run together on one line; a null or empty list gives only the declaration and an
            // empty returnsms element.
            string statusList = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
            statusList += "<returnsms>";
            if (userlist != null && userlist.Count > 0)
            {
                foreach (user user in userlist)
                {
                    statusList += "<userbox>";
                    // Every user field is written with its default text and no escaping, in the
                    // fixed order below; a null field becomes an empty element, because string
                    // concatenation treats null as empty.
                    statusList += "<userid>" + user.userid + "</userid>";
                    statusList += "<account>" + user.account + "</account>";
                    statusList += "<password>" + user.password + "</password>";
                    statusList += "<realname>" + user.realname + "</realname>";
                    statusList += "<telephone>" + user.telephone + "</telephone>";
                    statusList += "<mobile>" + user.mobile + "</mobile>";
                    statusList += "<qq>" + user.qq + "</qq>";
                    statusList += "<email>" + user.email + "</email>";
                    statusList += "<point>" + user.point + "</point>";
                    statusList += "<isusedpoint>" + user.isusedpoint + "</isusedpoint>";
                    statusList += "<company>" + user.company + "</company>";
                    statusList += "<parentuserid>" + user.parentuserid + "</parentuserid>";
                    statusList += "<payinfo>" + user.payinfo + "</payinfo>";
                    statusList += "<price>" + user.price + "</price>";
                    statusList += "<remainpoint>" + user.remainpoint+ "</remainpoint>";
                    statusList += "<iscall>" + user.iscall + "</iscall>";
                    statusList += "<islongsms>" + user.islongsms + "</islongsms>";
                    statusList += "<issub>" + user.issub + "</issub>";
                    statusList += "<charge>" + user.charge + "</charge>";
                    statusList += "<isstatus>" + user.isstatus + "</isstatus>";
                    statusList += "<isdownload>" + user.isdownload + "</isdownload>";
                    statusList += "<manager>" + user.manager + "</manager>";
                    statusList += "<deduct>" + user.deduct + "</deduct>";
                    statusList += "<smslong>" + user.smslong + "</smslong>";
                    statusList += "<usertype>" + user.usertype + "</usertype>";
                    statusList += "<ismms>" + user.ismms + "</ismms>";
                    statusList += "<businessuserid>" + user.businessuserid + "</businessuserid>";
                    statusList += "<financialuserid>" + user.financialuserid + "</financialuserid>";
                    statusList += "<serviceuserid>" + user.serviceuserid + "</serviceuserid>";
                    statusList += "<isaudit>" + user.isaudit + "</isaudit>";
                    statusList += "<isalarm>" + user.isalarm + "</isalarm>";
                    statusList += "<isshowinterface>" + user.isshowinterface + "</isshowinterface>";
                    statusList += "<isrestore>" + user.isrestore + "</isrestore>";
                    statusList += "<subpackage>" + user.subpackage + "</subpackage>";
                    statusList += "<auditnum>" + user.auditnum + "</auditnum>";
                    statusList += "<isaccumulate>" + user.isaccumulate + "</isaccumulate>";
                    statusList += "<accumulate>" + user.accumulate + "</accumulate>";
                    statusList += "<previoustime>" + user.previoustime + "</previoustime>";
                    statusList += "<isreissue>" + user.isreissue + "</isreissue>";
                    statusList += "<manageruserid>" + user.manageruserid + "</manageruserid>";
                    statusList += "<isresend>" + user.isresend + "</isresend>";
                    statusList += "<deductstart>" + user.deductstart + "</deductstart>";
                    statusList += "<interfaceGroupId>" + user.interfaceGroupId + "</interfaceGroupId>";
                    statusList += "<interfaceMMSGroupId>" + user.interfaceMMSGroupId + "</interfaceMMSGroupId>";
                    statusList += "</userbox>";
                }
            }
            statusList += "</returnsms>";

            // statusList is already a string here, so ToString returns it unchanged.
            return statusList.ToString();
        }
        #endregion
        #region 状态报告
        /// <summary>
        /// 生成回复状态报告字符串
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getStatusXml(List<tempstatus> statuslist, string table)
        {
            // Writes pending status reports and deletes them from table by id in the same call,
            // with the same -1 seeded IN list and the same empty-list behaviour as getCallXml.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder deleteSql = new StringBuilder();
                deleteSql.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (tempstatus status in statuslist)
                {
                    // The stored status is reduced to two reply codes: 10 is kept and any other
                    // value becomes 20, e.g. 10 stays 10 while 0 or 3 become 20.
                    int s = status.status;
                    if (s != 10) s = 20;
                    statusList.Append("<statusbox>\n ");
                    statusList.Append("<mobile>").Append(status.mobile).Append("</mobile>\n ");
                    statusList.Append("<taskid>").Append(status.taskid).Append("</taskid>\n ");
                    statusList.Append("<status>").Append(s).Append("</status>\n ");
                    statusList.Append("<receivetime>").Append(status.ReportTime).Append("</receivetime>\n ");
                    // Error code and extension number go through XmlFilter, which also trims them
                    // and turns null into an empty element; mobile and taskid are written as
                    // given.
                    statusList.Append("<errorcode>").Append(XmlFilter(status.ErrorCode)).Append("</errorcode>\n ");
                    statusList.Append("<extno>").Append(XmlFilter(status.Extno)).Append("</extno>\n ");
                    statusList.Append("</statusbox>\n ");
                    deleteSql.Append(",").Append(status.id);
                }
                deleteSql.Append(")");
                DbHelperSQL.ExecuteSql(deleteSql.ToString());
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        /// <summary>
        /// 生成回复状态报告字符串--测试数据
        /// </summary>
        /// <returns></returns>
        public static string getStatusXmlTests()
        {
            // Builds constant test reports without database access. The loop runs l from 1 to
            // 4000, giving 4000 entries: l 1 to 2000 carry status 10 with OK, and l 2001 to 4000
            // carry 20 with UNDLV.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            int s = 10;
            string errorcode = "";
            for (int l = 1; l < 4001; l++)
            {
                // Both values are reset on every pass, so each entry depends only on the current l
                // and not on earlier passes.
                s = 10;
                errorcode = "OK";
                if (l > 2000) {
                    s = 20;
                    errorcode = "UNDLV";
                }
                statusList.Append("<statusbox>\n ");
                statusList.Append("<mobile>").Append("13000000002").Append("</mobile>\n ");
                statusList.Append("<taskid>").Append("23658").Append("</taskid>\n ");
                statusList.Append("<status>").Append(s).Append("</status>\n ");
                statusList.Append("<receivetime>").Append("2005-05-05 05:05:05").Append("</receivetime>\n ");
                statusList.Append("<errorcode>").Append(errorcode).Append("</errorcode>\n ");
                statusList.Append("<extno>").Append("").Append("</extno>\n ");
                statusList.Append("</statusbox>\n ");
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        /// <summary>
        /// 生成发送返回客户端的状态
        /// </summary>
        /// <returns></returns>
        public static string getErrorStatusXml(string status, string name)
        {
            // Wraps a code and a remark in an errorstatus element, with status written as error
            // and name as remark; neither value is escaped.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<errorstatus>\n ");
            statusList.Append("<error>").Append(status).Append("</error>\n ");
            statusList.Append("<remark>").Append(name).Append("</remark>\n ");
            statusList.Append("</errorstatus>\n ");
            // The closing tag is followed by a newline and a space, so the returned text ends in
            // trailing whitespace.
            statusList.Append("</returnsms>\n ");
            return statusList.ToString();
        }
        /// <summary>
        /// 生成发送返回客户端的状态
        /// </summary>
        /// <returns></returns>
        public static string getSuccessStatusXml(string status, string name)
        {
            // Produces the same elements as getErrorStatusXml, including the errorstatus and error
            // names; the only difference in output is the newline and space after the declaration.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>\n ");
            statusList.Append("<returnsms>\n ");
            statusList.Append("<errorstatus>\n ");
            statusList.Append("<error>").Append(status).Append("</error>\n ");
            statusList.Append("<remark>").Append(name).Append("</remark>\n ");
            statusList.Append("</errorstatus>\n ");
            statusList.Append("</returnsms>\n ");
            return statusList.ToString();
        }
        #endregion
        /// <summary>
        /// 处理XML数据格式中的非法字符
        /// </summary>
        protected static string XmlFilter(string xml)
        {
            // Null becomes empty and surrounding whitespace is trimmed before escaping, so null or
            // a run of spaces both come back as an empty string at the check below.
            xml = (xml ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(xml))
            {
                return string.Empty;
            }

            // The ampersand must be replaced first; replacing it later would turn the & of each
            // new entity into &amp;, giving &amp;lt;. For example a<b&c becomes a&lt;b&amp;c.
            xml = xml.Replace("&", "&amp;");
            xml = xml.Replace("<", "&lt;");
            xml = xml.Replace(">", "&gt;");
            xml = xml.Replace("\"", "&quot;");
            xml = xml.Replace("'", "&apos;");

            return xml;
        }
        /// <summary>
        /// 生成回复状态报告字符串--报告推送专用
        /// </summary>
        /// <param name="statuslist"></param>
        /// <returns></returns>
        public static string getCustomStatusXml(List<_status> statuslist)
        {
            // Writes _status records without any SQL, so nothing is deleted, and writes no extno
            // element, unlike getStatusXml.
            StringBuilder statusList = new StringBuilder();
            statusList.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            statusList.Append("<returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                foreach (_status status in statuslist)
                {
                    // status is nullable here; null becomes 0 through GetValueOrDefault and is
                    // then reported as 20 by the same 10-or-20 mapping as getStatusXml.
                    int s = status.status.GetValueOrDefault();
                    if (s != 10) s = 20;
                    statusList.Append("<statusbox>\n ");
                    statusList.Append("<mobile>").Append(status.mobile).Append("</mobile>\n ");
                    statusList.Append("<taskid>").Append(status.taskid).Append("</taskid>\n ");
                    statusList.Append("<status>").Append(s).Append("</status>\n ");
                    statusList.Append("<receivetime>").Append(status.receivetime).Append("</receivetime>\n ");
                    // ReportErrorCode goes through XmlFilter, so a null or blank code becomes an
                    // empty errorcode element.
                    statusList.Append("<errorcode>").Append(XmlFilter(status.ReportErrorCode)).Append("</errorcode>\n ");
                    statusList.Append("</statusbox>\n ");
                }
            }
            statusList.Append("</returnsms>");
            return statusList.ToString();
        }
        #endregion




        #region json 数据格式
        #region 回复发送短信状态
        /// <summary>
        /// JSON counterpart of getSendStatusXml: one object whose values are all JSON strings,
        /// including remainpoint, so 120 gives "remainpoint":"120". Only message goes through
        /// HttpUtility.JavaScriptStringEncode, which escapes quotes, backslashes and control
        /// characters so the text stays inside its quotes; the other values are inserted as given.
        /// </summary>
        public static string getSendStatusJson(string status, string message, int remainpoint, string taskID,
            string successCounts)
        {
            var statusList = new StringBuilder();
            statusList.Append("{");
            statusList.Append("\"returnstatus\":\"").Append(status).Append("\",");
            statusList.Append("\"message\":\"").Append(System.Web.HttpUtility.JavaScriptStringEncode(message)).Append("\",");
            statusList.Append("\"remainpoint\":\"").Append(remainpoint).Append("\",");
            statusList.Append("\"taskID\":\"").Append(taskID).Append("\",");
            statusList.Append("\"successCounts\":\"").Append(successCounts).Append("\"");
            
            statusList.Append("}");
            return statusList.ToString();
        }
        #endregion
        /// <summary>
        /// 获取余额和短信，彩信条数
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="payinfo"></param>
        /// <param name="overage"></param>
        /// <param name="sendTotal"></param>
        /// <returns></returns>
        public static string getOverageStatusJson(string status, string message, string payinfo, string overage,
            string sendTotal)
        {
            // Same five fields as getOverageStatusXml, each written as a quoted string; none of
            // them is passed through JavaScriptStringEncode.
            var statusList = new StringBuilder();
            statusList.Append("{");
            statusList.Append("\"returnstatus\":\"").Append(status).Append("\",");
            statusList.Append("\"message\":\"").Append(message).Append("\",");
            statusList.Append("\"payinfo\":\"").Append(payinfo).Append("\",");
            statusList.Append("\"overage\":\"").Append(overage).Append("\",");
            statusList.Append("\"sendTotal\":\"").Append(sendTotal).Append("\"");
            statusList.Append("}");
            return statusList.ToString();
        }

        
        /// <summary>
        /// Returns status, message, realname, overage and company as quoted strings in that order;
        /// only the last pair lacks a trailing comma, which keeps the object valid JSON.
        /// </summary>
        public static string getUsersStatusJson(string status, string message, string realname, string overage, string company)
        {
            var statusList = new StringBuilder();
            statusList.Append("{");
            statusList.Append("\"returnstatus\":\"").Append(status).Append("\",");
            statusList.Append("\"message\":\"").Append(message).Append("\",");
            statusList.Append("\"realname\":\"").Append(realname).Append("\",");
            statusList.Append("\"overage\":\"").Append(overage).Append("\",");
            statusList.Append("\"company\":\"").Append(company).Append("\"");
            statusList.Append("}");
            return statusList.ToString();
        }
        
        /// <summary>
        /// commons status
        /// </summary>
        /// <param name="status"></param>
        /// <param name="remarks"></param>
        /// <returns></returns>
        public static string getCommonsStatusJson(string status, string remarks)
        {
            // Smallest JSON reply, with remarks written under the key message; arguments 1 and ok
            // give {"returnstatus":"1","message":"ok"}.
            var statusList = new StringBuilder();
            statusList.Append("{");
            statusList.Append("\"returnstatus\":\"").Append(status).Append("\",");
            statusList.Append("\"message\":\"").Append(remarks).Append("\"");
            statusList.Append("}");
            return statusList.ToString();
        }

        /// <summary>
        /// 生成常见状态码应答的JSON串。getMsg Status
        /// 接收URL返回
        /// </summary>
        /// <param name="returnstatus"></param>
        /// <param name="message"></param>
        /// <param name="userid"></param>
        /// <param name="taskid"></param>
        /// <param name="mobiles"></param>
        /// <param name="contents"></param>
        /// <returns></returns>
        public static string getCommonsStatusGetMsgJson(string returnstatus, string message, string userid, string taskid,
            string mobiles,string contents)
        {
            // Six string fields; message and contents are encoded with JavaScriptStringEncode,
            // while returnstatus, userid, taskid and mobiles are inserted as given.
            var statusList = new StringBuilder();
            statusList.Append("{");
            statusList.Append("\"returnstatus\":\"").Append(returnstatus).Append("\",");
            statusList.Append("\"message\":\"").Append(System.Web.HttpUtility.JavaScriptStringEncode(message)).Append("\",");
            statusList.Append("\"userid\":\"").Append(userid).Append("\",");
            statusList.Append("\"taskid\":\"").Append(taskid).Append("\",");
            statusList.Append("\"mobiles\":\"").Append(mobiles).Append("\",");
            statusList.Append("\"contents\":\"").Append(System.Web.HttpUtility.JavaScriptStringEncode(contents)).Append("\"");
            statusList.Append("}");
            return statusList.ToString();
        }

        #endregion
    }
}
