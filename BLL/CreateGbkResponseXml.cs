/*
 * Builds the XML reply strings the SMS interface returns to clients. Each reply is a single .NET
 * string whose declaration names gb2312; turning it into bytes in that encoding is left to whoever
 * writes the response. Every method starts from the same declaration and returnsms root, then
 * appends one element per argument or one block per list item. The builders for reply, stop-reply
 * and status-report records also run a SQL statement on the given table. That statement deletes or
 * flags exactly the rows just written out, and it runs before the string is returned. No state is
 * shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;

namespace BLL
{
    /// <summary>
    /// 各种返回状态xml格式 GBK
    /// </summary>
    public class CreateGbkResponseXml
    {
        /// <summary>
        /// 返回帐户信息
        /// </summary>
        /// <returns></returns>
        public static string getOverageStatusXml(string status,string message,string payinfo,string overage,string sendTotal)
        {
            // Elements are appended in a fixed order, with status first and sendTotal last. The
            // closing returnsms tag is on the sendTotal line, so any new element must be appended
            // before that line.
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ");
            sb.Append("<returnstatus>").Append(status).Append("</returnstatus>\n ");
            sb.Append("<message>").Append(message).Append("</message>\n ");
            sb.Append("<payinfo>").Append(payinfo).Append("</payinfo>\n ");
            sb.Append("<overage>").Append(overage).Append("</overage>\n ");
            sb.Append("<sendTotal>").Append(sendTotal).Append("</sendTotal></returnsms>");
            return sb.ToString();
        }
        /// <summary>
        /// 返回关键词征集
        /// </summary>
        /// <returns></returns>
        public static string getKeyWordXml(string message)
        {
            // Produces only the declaration, the root and a single message element, with the
            // message text inserted as given.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ";
            sb = sb + "<message>" + message + "</message></returnsms>";
            return sb;
        }
        /// <summary>
        /// 发送短信返回信息
        /// </summary>
        /// <returns></returns>
        public static string getSendStatusXml(string status, string message, int remainpoint,string taskID ,string successCounts)
        {
            // remainpoint is an int, and string concatenation turns it into its decimal text; for
            // example, 120 is written as <remainpoint>120</remainpoint>.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ";
            sb = sb + "<returnstatus>" + status + "</returnstatus>\n ";
            sb = sb + "<message>" + message + "</message>\n ";
            sb = sb + "<remainpoint>" + remainpoint + "</remainpoint>\n ";
            sb = sb + "<taskID>"+taskID+"</taskID>\n ";
            sb = sb + "<successCounts>"+successCounts+"</successCounts></returnsms>";
            return sb;
        }
        /// <summary>
        /// 敏感词过滤错误返回信息
        /// </summary>
        /// <param name="status"></param>
        /// <param name="message"></param>
        /// <param name="messageCounts"></param>
        /// <returns></returns>
        public static string getCheckWordStatusXml(string status, string message, string messageCounts)
        {
            // The count arrives as messageCounts but is written into an element named checkCounts,
            // so clients read it under that tag.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ";
            sb = sb + "<returnstatus>" + status + "</returnstatus>\n ";
            sb = sb + "<message>" + message + "</message>\n ";
            sb = sb + "<checkCounts>" + messageCounts + "</checkCounts></returnsms>";
            return sb;
        }
        /// <summary>
        /// 拉取任务状态
        /// </summary>
        /// <returns></returns>
        public static string getTaskStatusXml(List<Model.parenttask> tasks)
        {
            // tasks must not be null, because foreach over a null list throws
            // NullReferenceException. An empty list yields only the declaration and an empty
            // returnsms element.
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?>\n ");
            sb.Append("<returnsms>\n  ");
            foreach (Model.parenttask temp in tasks)
            {
                sb.Append("<task>\n   ");
                sb.Append("<taskid>").Append(temp.taskID).Append("</taskid>\n   ");
                // taskName and msgContent go through SecurityElement.Escape, which turns &, <, >,
                // quotes and apostrophes into entities, so "A&B" is written as "A&amp;B". A null
                // value comes back as null, Append adds nothing, and the element is left empty.
                sb.Append("<taskname>").Append(System.Security.SecurityElement.Escape(temp.taskName)).Append("</taskname>\n   ");
                sb.Append("<msgContent>").Append(System.Security.SecurityElement.Escape(temp.msgContent)).Append("</msgContent>\n   ");
                sb.Append("<msgCount>").Append(temp.msgCount).Append("</msgCount>\n   ");
                sb.Append("<createTime>").Append(temp.createTime).Append("</createTime>\n  ");
                sb.Append("</task>\n   ");
            }
            sb.Append("</returnsms>");
            return sb.ToString();
        }
        /// <summary>
        /// 查询子任务状态错误信息返回
        /// </summary>
        /// <param name="taskid"></param>
        /// <param name="taskName"></param>
        /// <param name="msgContent"></param>
        /// <param name="msgCount"></param>
        /// <param name="status"></param>
        /// <param name="createTime"></param>
        /// <param name="startTime"></param>
        /// <returns></returns>
        public static string getErrorTaskStatusXml(string taskid, string taskName, string msgContent,
            string msgCount, string status, string createTime, string startTime)
        {
            // Writes a single task element from already formatted strings, inserted as given. It
            // includes status and startTime, which the list builder getTaskStatusXml does not
            // emit.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ";
            sb = sb + "<task>\n ";
            sb = sb + "<taskid>" + taskid + "</taskid>\n ";
            sb = sb + "<taskname>" + taskName + "</taskname>\n ";
            sb = sb + "<msgContent>" + msgContent + "</msgContent>\n ";
            sb = sb + "<msgCount>" + msgCount + "</msgCount>\n ";
            sb = sb + "<status>" + status + "</status>\n ";
            sb = sb + "<createTime>" + createTime + "</createTime>\n ";
            sb = sb + "<startTime>" + startTime + "</startTime>\n ";
            sb = sb + "</task>\n ";
            sb = sb + "</returnsms>";
            return sb;
        }
        /// <summary>
        /// 拉取停机回复XML
        /// </summary>
        /// <returns></returns>
        public static string getCallNewXml(List<Model.callnew> statuslist, string table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ");
            // A null or empty list skips both the loop and the SQL. The reply is then just the
            // empty returnsms element, and the table is left untouched.
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder sbid = new StringBuilder();
                // The IN list is seeded with -1 so that every LOG_ID can be appended with a
                // leading comma and the list is never empty. For LOG_IDs 4 and 9 and table T, the
                // statement becomes "update T set isdel=1 where LOGID in(-1,4,9)".
                sbid.Append("update ").Append(table).Append(" set isdel=1 where LOGID in(-1");
                foreach (Model.callnew temp in statuslist)
                {
                    sb.Append("<callbox>\n ");
                    sb.Append("<mobile>").Append(temp.Mobile).Append("</mobile>\n ");
                    sb.Append("<extno>").Append(temp.ExtNo).Append("</extno>\n ");
                    sb.Append("<content>").Append(System.Security.SecurityElement.Escape(temp.Content)).Append("</content>\n ");
                    sb.Append("<deliverTime>").Append(temp.DeliverTime).Append("</deliverTime>\n ");
                    sb.Append("</callbox>\n ");
                    sbid.Append(",").Append(temp.LOG_ID);
                }
                sbid.Append(")");
                // Runs only after every record is in the XML, so the rows flagged are exactly the
                // ones being returned. These rows are marked with isdel=1 rather than removed.
                DbHelperSQL.ExecuteSql(sbid.ToString());
            }
            sb.Append("</returnsms>");
            return sb.ToString();
        }
        /// <summary>
        /// 拉取回复XML
        /// </summary>
        /// <returns></returns>
        public static string getCallXml(List<Model.tempcall> statuslist,string table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ");
            // A null or empty list skips both the loop and the delete, leaving the table as it was
            // and returning an empty returnsms element.
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder sbid = new StringBuilder();
                // Uses the same -1 seed as getCallNewXml, but matched rows are deleted by id; ids
                // 3 and 5 give "delete T where id in(-1,3,5)".
                sbid.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (Model.tempcall temp in statuslist)
                {
                    sb.Append("<callbox>\n ");
                    sb.Append("<mobile>").Append(temp.mobile).Append("</mobile>\n ");
                    sb.Append("<taskid>").Append(temp.taskid).Append("</taskid>\n ");
                    sb.Append("<content>").Append(System.Security.SecurityElement.Escape(temp.content)).Append("</content>\n ");
                    // The element is named receivetime but carries the record's updatetime value.
                    sb.Append("<receivetime>").Append(temp.updatetime).Append("</receivetime>\n ");
                    sb.Append("</callbox>\n ");
                    sbid.Append(",").Append(temp.id);
                }
                sbid.Append(")");
                // Runs after the loop, so every callbox in the reply has had its row deleted from
                // the table before the caller receives the string.
                DbHelperSQL.ExecuteSql(sbid.ToString());
            }
            sb.Append("</returnsms>");
            return sb.ToString();
        }
        /// <summary>
        /// 拉取账户下级信息XML
        /// </summary>
        /// <returns></returns>
        public static string getUserXml(List<Model.user> userlist)
        {
            // Unlike the other builders, this one adds no line breaks, so the whole reply is one
            // line. A null or empty list gives just the declaration and an empty returnsms
            // element.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>";
            if (userlist !=null&&userlist.Count>0)
            {
                foreach (Model.user temp in userlist)
                {
                    // Each user becomes one userbox with its properties in a fixed order. Values
                    // are concatenated as given, and a null property yields an empty element.
                    sb += "<userbox>";
                    sb = sb + "<userid>" + temp.userid + "</userid>";
                    sb = sb + "<account>" + temp.account + "</account>";
                    sb = sb + "<password>" + temp.password + "</password>";
                    sb = sb + "<realname>" + temp.realname + "</realname>";
                    sb = sb + "<telephone>" + temp.telephone + "</telephone>";
                    sb = sb + "<mobile>" + temp.mobile + "</mobile>";
                    sb = sb + "<qq>" + temp.qq + "</qq>";
                    sb = sb + "<email>" + temp.email + "</email>";
                    sb = sb + "<point>" + temp.point + "</point>";
                    sb = sb + "<isusedpoint>" + temp.isusedpoint + "</isusedpoint>";
                    sb = sb + "<company>" + temp.company + "</company>";
                    sb = sb + "<parentuserid>" + temp.parentuserid + "</parentuserid>";
                    sb = sb + "<payinfo>" + temp.payinfo + "</payinfo>";
                    sb = sb + "<price>" + temp.price + "</price>";
                    sb = sb + "<remainpoint>" + temp.remainpoint + "</remainpoint>";
                    sb = sb + "<iscall>" + temp.iscall + "</iscall>";
                    sb = sb + "<islongsms>" + temp.islongsms + "</islongsms>";
                    sb = sb + "<issub>" + temp.issub + "</issub>";
                    sb = sb + "<charge>" + temp.charge + "</charge>";
                    sb = sb + "<isstatus>" + temp.isstatus + "</isstatus>";
                    sb = sb + "<isdownload>" + temp.isdownload + "</isdownload>";
                    sb = sb + "<manager>" + temp.manager + "</manager>";
                    sb = sb + "<deduct>" + temp.deduct + "</deduct>";
                    sb = sb + "<smslong>" + temp.smslong + "</smslong>";
                    sb = sb + "<usertype>" + temp.usertype + "</usertype>";
                    sb = sb + "<ismms>" + temp.ismms + "</ismms>";
                    sb = sb + "<businessuserid>" + temp.businessuserid + "</businessuserid>";
                    sb = sb + "<financialuserid>" + temp.financialuserid + "</financialuserid>";
                    sb = sb + "<serviceuserid>" + temp.serviceuserid + "</serviceuserid>";
                    sb = sb + "<isaudit>" + temp.isaudit + "</isaudit>";
                    sb = sb + "<isalarm>" + temp.isalarm + "</isalarm>";
                    sb = sb + "<isshowinterface>" + temp.isshowinterface + "</isshowinterface>";
                    sb = sb + "<isrestore>" + temp.isrestore + "</isrestore>";
                    sb = sb + "<subpackage>" + temp.subpackage + "</subpackage>";
                    sb = sb + "<auditnum>" + temp.auditnum + "</auditnum>";
                    sb = sb + "<isaccumulate>" + temp.isaccumulate + "</isaccumulate>";
                    sb = sb + "<accumulate>" + temp.accumulate + "</accumulate>";
                    sb = sb + "<previoustime>" + temp.previoustime + "</previoustime>";
                    sb = sb + "<isreissue>" + temp.isreissue + "</isreissue>";
                    sb = sb + "<manageruserid>" + temp.manageruserid + "</manageruserid>";
                    sb = sb + "<isresend>" + temp.isresend + "</isresend>";
                    sb = sb + "<deductstart>" + temp.deductstart + "</deductstart>";
                    sb = sb + "<interfaceGroupId>" + temp.interfaceGroupId + "</interfaceGroupId>";
                    sb = sb + "<interfaceMMSGroupId>" + temp.interfaceMMSGroupId + "</interfaceMMSGroupId>";
                    sb += "</userbox>";
                }
            }
            sb += "</returnsms>";
            return sb;
        }
        /// <summary>
        /// 拉取状态报告XML
        /// </summary>
        /// <returns></returns>
        public static string getStatusXml(List<Model.tempstatus> statuslist,string table)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ");
            if (statuslist != null && statuslist.Count > 0)
            {
                StringBuilder sbid = new StringBuilder();
                // Uses the same -1 seed as the other pull builders, deleting by id; ids 12 and 15
                // give "delete T where id in(-1,12,15)".
                sbid.Append("delete ").Append(table).Append(" where id in(-1");
                foreach (Model.tempstatus temp in statuslist)
                {
                    // Any status other than 10 is reported as 20, so a record with status 0 or 3
                    // appears as 20 and only 10 passes through unchanged.
                    int status = temp.status;
                    if (status != 10)
                    {
                        status = 20;
                    }
                    sb.Append("<statusbox>\n ");
                    sb.Append("<mobile>").Append(temp.mobile).Append("</mobile>\n ");
                    sb.Append("<taskid>").Append(temp.taskid).Append("</taskid>\n ");
                    sb.Append("<status>").Append(status).Append("</status>\n ");
                    sb.Append("<receivetime>").Append(temp.ReportTime).Append("</receivetime>\n ");
                    // ErrorCode goes through XmlFilter, which also trims it and turns null or
                    // whitespace-only input into an empty element.
                    sb.Append("<errorcode>").Append(XmlFilter(temp.ErrorCode)).Append("</errorcode>\n ");
                    sb.Append("</statusbox>\n ");
                    sbid.Append(",").Append(temp.id);
                }
                sbid.Append(")");

                // Runs after the loop, so each statusbox in the reply has had its row deleted
                // before the string is returned.
                DbHelperSQL.ExecuteSql(sbid.ToString());

            }
            sb.Append("</returnsms>");
            return sb.ToString();
        }
        /// <summary>
        /// 返回错误信息
        /// </summary>
        /// <returns></returns>
        public static string getErrorStatusXml(string status, string name)
        {
            // Wraps the status code and the name text in an errorstatus element. Unlike the other
            // builders, this string ends with a newline and a space after the closing returnsms
            // tag.
            string sb = "<?xml version=\"1.0\" encoding=\"gb2312\" ?><returnsms>\n ";
            sb = sb + "<errorstatus>\n ";
            sb = sb + "<error>" + status + "</error>\n ";
            sb = sb + "<remark>" + name + "</remark>\n ";
            sb = sb + "</errorstatus>\n ";
            sb = sb + "</returnsms>\n ";
            return sb;
        }
        /// <summary>
        /// Prepares a text value for use as XML element content. Null or whitespace-only input
        /// gives an empty string; otherwise the trimmed text has its five special characters
        /// replaced by entities.
        /// </summary>
        protected static string XmlFilter(string xml)
        {
            xml = (xml ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(xml))
                return string.Empty;
            // & must be replaced first. If it were replaced after <, the & inside the new &lt;
            // would be replaced again, giving &amp;lt;. Traced: "a<b & c" becomes "a&lt;b &amp;
            // c".
            xml = xml.Replace("&", "&amp;");
            xml = xml.Replace("<", "&lt;");
            xml = xml.Replace(">", "&gt;");
            xml = xml.Replace("\"", "&quot;");
            xml = xml.Replace("'", "&apos;");  
            return xml;
        }
    }
}
