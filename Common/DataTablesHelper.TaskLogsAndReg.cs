/*
 * Converts single ADO.NET DataRow objects into model instances for task send records, sub-task
 * logs, delivery status reports, auto-reply settings, repeat-status statistics, resend records,
 * user registration settings and repeated-mobile statistics. Every method has the same shape: a
 * null row gives null, otherwise the model is created, each named column is read through the row
 * indexer, turned into a string, and then parsed or copied into a property. Columns whose text is
 * empty are usually skipped, so the model keeps its own default for them. Any exception, such as a
 * column name the row lacks or text that int.Parse rejects, is caught and passed to
 * LogsHelper.Error, and the method still returns the object filled up to that point. The methods
 * are static, share no state and can be called in any order.
 */
using System;
using System.Data;
using Model;
using LTP.Common;
namespace Common
{
    /// <summary>
    /// 说明：     DataRow与Model转换类
    /// </summary>
    public partial class DataTablesHelper
    {
        #region 数据转换Model

        #region 获取用户发送任务信息转化成实体
        /// <summary>
        /// 获取用户发送任务信息转化成实体
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static taskuserinterface gettaskuserinterfaces2(DataRow rows)
        {
            // Stays null only when the row itself is null. Once the object is created below, it is
            // returned even if a later column fails, so a non-null result does not mean every
            // column was read.
            taskuserinterface taskUserInterface = null;
            try
            {
                // A null row skips all work and returns null without logging anything.
                if (rows != null)
                {
                    taskUserInterface = new taskuserinterface();

                    // A DBNull column's ToString() gives an empty string, so this check leaves
                    // taskID at the model's default for a null column. A value of "12" becomes 12.
                    // Text such as "12.5" or "abc" makes int.Parse throw, which jumps to the catch
                    // and leaves every later property unset.
                    if (rows["taskID"].ToString() != "")
                    {
                        taskUserInterface.taskID = int.Parse(rows["taskID"].ToString());
                    }

                    // WeekIndex is parsed as an int here; getstatusalls keeps the same column as a
                    // string.
                    if (rows["WeekIndex"].ToString() != "")
                    {
                        taskUserInterface.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                    }
                    if (rows["interfaceID"].ToString() != "")
                    {
                        taskUserInterface.interfaceID = int.Parse(rows["interfaceID"].ToString());
                    }

                    // The integer columns are read strictly in order, so the first one that fails
                    // to parse decides how much of the object is filled when it is returned.
                    if (rows["userid"].ToString() != "")
                    {
                        taskUserInterface.userid = int.Parse(rows["userid"].ToString());
                    }
                    // taskName and msgContent are copied with no empty check, so a DBNull column
                    // becomes an empty string instead of leaving the property at its default.
                    taskUserInterface.taskName = rows["taskName"].ToString();
                    taskUserInterface.msgContent = rows["msgContent"].ToString();
                    // msgCount is parsed like the ids: empty text is skipped, and text outside the
                    // int range raises OverflowException, which the catch handles.
                    if (rows["msgCount"].ToString() != "")
                    {
                        taskUserInterface.msgCount = int.Parse(rows["msgCount"].ToString());
                    }
                    if (rows["priority"].ToString() != "")
                    {
                        taskUserInterface.priority = int.Parse(rows["priority"].ToString());
                    }
                    // remark is also copied unconditionally, so DBNull turns into an empty string.
                    taskUserInterface.remark = rows["remark"].ToString();

                    if (rows["status"].ToString() != "")
                    {
                        taskUserInterface.status = int.Parse(rows["status"].ToString());
                    }
                    if (rows["currentIndex"].ToString() != "")
                    {
                        taskUserInterface.currentIndex = int.Parse(rows["currentIndex"].ToString());
                    }
                    if (rows["parenttaskid"].ToString() != "")
                    {
                        taskUserInterface.parenttaskid = int.Parse(rows["parenttaskid"].ToString());
                    }

                    // startTime is kept as raw text and is never parsed, unlike createTime below,
                    // so any format stored in the column passes through unchanged.
                    if (rows["startTime"].ToString() != "")
                    {
                        taskUserInterface.startTime = rows["startTime"].ToString();
                    }
                    // errorMsg is copied unconditionally; a null column gives an empty string.
                    taskUserInterface.errorMsg = rows["errorMsg"].ToString();

                    if (rows["success"].ToString() != "")
                    {
                        taskUserInterface.success = int.Parse(rows["success"].ToString());
                    }

                    // DateTime.Parse reads the text with the current thread culture. Text that
                    // culture cannot read throws, and the path and name fields that follow stay
                    // unset.
                    if (rows["createTime"].ToString() != "")
                    {
                        taskUserInterface.createTime = DateTime.Parse(rows["createTime"].ToString());
                    }

                    // The path and name columns are copied only when they have text, so a null
                    // column leaves the model's own default rather than an empty string.
                    if (rows["absolutepath"].ToString() != "")
                    {
                        taskUserInterface.absolutepath = rows["absolutepath"].ToString();
                    }
                    if (rows["filepath"].ToString() != "")
                    {
                        taskUserInterface.filepath = rows["filepath"].ToString();
                    }
                    if (rows["realname"].ToString() != "")
                    {
                        taskUserInterface.realname = rows["realname"].ToString();
                    }
                    if (rows["company"].ToString() != "")
                    {
                        taskUserInterface.company = rows["company"].ToString();
                    }
                    if (rows["interfaceName"].ToString() != "")
                    {
                        taskUserInterface.interfaceName = rows["interfaceName"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged in four calls: its message, its source, its full text,
                // and the exception object itself. Nothing is rethrown, so the caller gets the
                // partly filled object and cannot tell from the return value that a column failed.
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces2 # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces2 # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces2 # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns null only for a null row; in every other case it returns the object,
            // complete or partly filled.
            return taskUserInterface;
        }
        #endregion

        #region 获取子任务日志账号(包含内容){重复手机号}

        /// <summary>
        /// 获取子任务日志账号(包含内容){重复手机号}
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static taskuserinterface getsubtasklogalls(DataRow rows)
        {
            // Uses the same column-to-property mapping as gettaskuserinterfaces2 and adds one last
            // step that reads the Mobiles column. A row without a Mobiles column therefore makes
            // the indexer throw only after every other field has been set.
            taskuserinterface taskUserInterface = null;
            try
            {
                if (rows != null)
                {
                    taskUserInterface = new taskuserinterface();

                    // The empty-text check protects against DBNull only. Non-numeric text still
                    // throws, and the catch then returns the object with later fields at their
                    // defaults.
                    if (rows["taskID"].ToString() != "")
                    {
                        taskUserInterface.taskID = int.Parse(rows["taskID"].ToString());
                    }

                    if (rows["WeekIndex"].ToString() != "")
                    {
                        taskUserInterface.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                    }
                    if (rows["interfaceID"].ToString() != "")
                    {
                        taskUserInterface.interfaceID = int.Parse(rows["interfaceID"].ToString());
                    }

                    if (rows["userid"].ToString() != "")
                    {
                        taskUserInterface.userid = int.Parse(rows["userid"].ToString());
                    }
                    // taskName and msgContent are copied unconditionally, so DBNull becomes an
                    // empty string.
                    taskUserInterface.taskName = rows["taskName"].ToString();
                    taskUserInterface.msgContent = rows["msgContent"].ToString();
                    if (rows["msgCount"].ToString() != "")
                    {
                        taskUserInterface.msgCount = int.Parse(rows["msgCount"].ToString());
                    }
                    if (rows["priority"].ToString() != "")
                    {
                        taskUserInterface.priority = int.Parse(rows["priority"].ToString());
                    }
                    taskUserInterface.remark = rows["remark"].ToString();

                    if (rows["status"].ToString() != "")
                    {
                        taskUserInterface.status = int.Parse(rows["status"].ToString());
                    }
                    if (rows["currentIndex"].ToString() != "")
                    {
                        taskUserInterface.currentIndex = int.Parse(rows["currentIndex"].ToString());
                    }
                    if (rows["parenttaskid"].ToString() != "")
                    {
                        taskUserInterface.parenttaskid = int.Parse(rows["parenttaskid"].ToString());
                    }

                    // startTime stays text, exactly as in gettaskuserinterfaces2.
                    if (rows["startTime"].ToString() != "")
                    {
                        taskUserInterface.startTime = rows["startTime"].ToString();
                    }
                    taskUserInterface.errorMsg = rows["errorMsg"].ToString();

                    if (rows["success"].ToString() != "")
                    {
                        taskUserInterface.success = int.Parse(rows["success"].ToString());
                    }

                    // The date is parsed with the current culture; a failure here leaves the
                    // paths, names and mobile unset.
                    if (rows["createTime"].ToString() != "")
                    {
                        taskUserInterface.createTime = DateTime.Parse(rows["createTime"].ToString());
                    }

                    if (rows["absolutepath"].ToString() != "")
                    {
                        taskUserInterface.absolutepath = rows["absolutepath"].ToString();
                    }
                    if (rows["filepath"].ToString() != "")
                    {
                        taskUserInterface.filepath = rows["filepath"].ToString();
                    }
                    if (rows["realname"].ToString() != "")
                    {
                        taskUserInterface.realname = rows["realname"].ToString();
                    }
                    if (rows["company"].ToString() != "")
                    {
                        taskUserInterface.company = rows["company"].ToString();
                    }
                    if (rows["interfaceName"].ToString() != "")
                    {
                        taskUserInterface.interfaceName = rows["interfaceName"].ToString();
                    }
                    // The Mobiles column is stored whole in mobile with no splitting or
                    // validation, so a list of several numbers arrives as one string.
                    if (rows["Mobiles"].ToString() != "")
                    {
                        taskUserInterface.mobile = rows["Mobiles"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the same four entries as the other methods and swallows the exception; the
                // partly filled object is still returned.
                LogsHelper.Error("DataTablesHelper # getsubtasklogalls # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getsubtasklogalls # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getsubtasklogalls # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return taskUserInterface;
        }
        #endregion

        #region 获取回执状态信息转化成实体
        /// <summary>
        /// 获取回执状态信息转化成实体
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static _status getstatusalls(DataRow rows)
        {
            // Stays null only for a null row; otherwise the status object is returned even if a
            // column fails.
            _status dbstatus = null;
            try
            {
                if (rows != null)
                {
                    dbstatus = new _status();


                    // Id is kept as a string, so no numeric parsing can fail on it.
                    if (rows["id"].ToString() != "")
                    {
                        dbstatus.Id = rows["id"].ToString();
                    }
                    // mid is copied unconditionally; DBNull gives an empty string.
                    dbstatus.mid = rows["mid"].ToString();
                    // WeekIndex is a string in this model, unlike the task models, which parse it
                    // as an int.
                    if (rows["WeekIndex"].ToString() != "")
                    {
                        dbstatus.WeekIndex = rows["WeekIndex"].ToString();
                    }

                    // mobile is copied without a check, so a null column gives an empty string.
                    dbstatus.mobile = rows["mobile"].ToString();
                    if (rows["taskid"].ToString() != "")
                    {
                        dbstatus.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    // The InterfaceID column fills the interfaceid property; both are matched by
                    // the names written here.
                    if (rows["InterfaceID"].ToString() != "")
                    {
                        dbstatus.interfaceid = int.Parse(rows["InterfaceID"].ToString());
                    }

                    // content is copied as-is, and DBNull becomes an empty string.
                    dbstatus.content = rows["content"].ToString();

                    if (rows["userid"].ToString() != "")
                    {
                        dbstatus.userid = int.Parse(rows["userid"].ToString());
                    }

                    // The updatetime column is what fills receivetime, so the receive time comes
                    // from the row's update column. Parsing uses the current culture.
                    if (rows["updatetime"].ToString() != "")
                    {
                        dbstatus.receivetime = DateTime.Parse(rows["updatetime"].ToString());
                    }

                    // addtime is parsed the same way. A value that fails to parse skips status,
                    // the error codes, the area and access fields, dealStatus and oldinterface.
                    if (rows["addtime"].ToString() != "")
                    {
                        dbstatus.addtime = DateTime.Parse(rows["addtime"].ToString());
                    }

                    if (rows["status"].ToString() != "")
                    {
                        dbstatus.status = int.Parse(rows["status"].ToString());
                    }
                    // Both error codes are kept as text and are copied even when empty.
                    dbstatus.SubmitErrorCode = rows["SubmitErrorCode"].ToString();
                    dbstatus.ReportErrorCode = rows["ReportErrorCode"].ToString();

                    // mobilearea, ExtNo and AccessCode are copied unconditionally, so null columns
                    // become empty strings.
                    dbstatus.mobilearea = rows["mobilearea"].ToString();
                    dbstatus.ExtNo = rows["ExtNo"].ToString();
                    dbstatus.AccessCode = rows["AccessCode"].ToString();

                    // dealStatus and oldinterface are parsed only when they have text; otherwise
                    // the model defaults remain.
                    if (rows["dealStatus"].ToString() != "")
                    {
                        dbstatus.dealStatus = int.Parse(rows["dealStatus"].ToString());
                    }
                    if (rows["oldinterface"].ToString() != "")
                    {
                        dbstatus.oldinterface = int.Parse(rows["oldinterface"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and whatever was filled before the
                // failing column is returned.
                LogsHelper.Error("DataTablesHelper # getstatusalls # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getstatusalls # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getstatusalls # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return dbstatus;
        }
        #endregion

        #region 自动回复短信

        /// <summary>
        /// 自动回复短信
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblExconfigParams getTblExconfigParamsAll(DataRow rows)
        {
            // Stays null only for a null row.
            TblExconfigParams exconfigParams = null;
            try
            {
                if (rows != null)
                {
                    exconfigParams = new TblExconfigParams();



                    // string.IsNullOrEmpty acts the same as the empty-string checks in the other
                    // methods, because a DBNull column's ToString() gives an empty string, not
                    // null.
                    if (!string.IsNullOrEmpty(rows["id"].ToString()))
                    {
                        exconfigParams.id = int.Parse(rows["id"].ToString());
                    }
                    // ctype is parsed as an int, and non-numeric text throws into the catch,
                    // skipping every mobile and telephone column after it.
                    if (!string.IsNullOrEmpty(rows["ctype"].ToString()))
                    {
                        exconfigParams.ctype = int.Parse(rows["ctype"].ToString());
                    }
                    // The mobile number columns are stored as raw text with no splitting, so each
                    // property holds the column's whole string.
                    if (!string.IsNullOrEmpty(rows["ydmobile"].ToString()))
                    {
                        exconfigParams.ydmobile = rows["ydmobile"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["ltmobile"].ToString()))
                    {
                        exconfigParams.ltmobile = rows["ltmobile"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["dxmobile"].ToString()))
                    {
                        exconfigParams.dxmobile = rows["dxmobile"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["dxltmobile"].ToString()))
                    {
                        exconfigParams.dxltmobile = rows["dxltmobile"].ToString();
                    }
                    // mobiles and telephones are copied only when they have text, so null columns
                    // keep the model's defaults.
                    if (!string.IsNullOrEmpty(rows["mobiles"].ToString()))
                    {
                        exconfigParams.mobiles = rows["mobiles"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["telephones"].ToString()))
                    {
                        exconfigParams.telephones = rows["telephones"].ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs and swallows the exception; the caller gets the partly filled settings
                // object.
                LogsHelper.Error("DataTablesHelper # getTblExconfigParamsAll # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblExconfigParamsAll # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblExconfigParamsAll # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return exconfigParams;
        }

        #endregion

        #region 获取tbltaskstatusrepeat状态统计信息

        /// <summary>
        /// 获取tbltaskstatusrepeat状态统计信息
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static Tbltaskstatusrepeat getTbltaskstatusrepeatAlls(DataRow rows)
        {
            // Stays null only for a null row.
            Tbltaskstatusrepeat dbstatus = null;
            try
            {
                if (rows != null)
                {
                    dbstatus = new Tbltaskstatusrepeat();

                    // id, taskid and userid are parsed as ints. Empty text is skipped, and bad
                    // text throws into the catch.
                    if (rows["id"].ToString() != "")
                    {
                        dbstatus.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["taskid"].ToString() != "")
                    {
                        dbstatus.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        dbstatus.userid = int.Parse(rows["userid"].ToString());
                    }
                    // createtime is kept as text and never parsed as a date.
                    if (!string.IsNullOrEmpty(rows["createtime"].ToString()))
                    {
                        dbstatus.createtime = rows["createtime"].ToString();
                    }
                    // The status count columns are stored as strings, not numbers, so a value such
                    // as "15" stays "15". Any arithmetic on them needs parsing by the caller.
                    if (!string.IsNullOrEmpty(rows["status10"].ToString()))
                    {
                        dbstatus.status10 = rows["status10"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["status20"].ToString()))
                    {
                        dbstatus.status20 = rows["status20"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["status2"].ToString()))
                    {
                        dbstatus.status2 = rows["status2"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["status0"].ToString()))
                    {
                        dbstatus.status0 = rows["status0"].ToString();
                    }
                    // isdeals and ismms are the only flag columns here parsed as ints. updatetime,
                    // between them, stays text.
                    if (!string.IsNullOrEmpty(rows["isdeals"].ToString()))
                    {
                        dbstatus.isdeals = int.Parse(rows["isdeals"].ToString());
                    }
                    if (!string.IsNullOrEmpty(rows["updatetime"].ToString()))
                    {
                        dbstatus.updatetime = rows["updatetime"].ToString();
                    }
                    if (!string.IsNullOrEmpty(rows["ismms"].ToString()))
                    {
                        dbstatus.ismms = int.Parse(rows["ismms"].ToString());
                    }

                }
            }
            catch (Exception ex)
            {
                // Logs the exception in four calls and returns the object filled so far.
                LogsHelper.Error("DataTablesHelper # getTbltaskstatusrepeatAlls # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTbltaskstatusrepeatAlls # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTbltaskstatusrepeatAlls # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return dbstatus;
        }
        #endregion

        #region 获取发送重发

        /// <summary>
        /// 获取发送重发
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblSmsTaskResend getTblSmsTaskResendAlls(DataRow rows)
        {
            // Stays null only for a null row.
            TblSmsTaskResend taskResend = null;
            try
            {
                if (rows != null)
                {
                    taskResend = new TblSmsTaskResend();



                    // The id columns are parsed as ints only when they have text. A value above
                    // 2147483647 raises OverflowException, which the catch handles.
                    if (rows["id"].ToString() != "")
                    {
                        taskResend.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["TaskID"].ToString() != "")
                    {
                        taskResend.TaskID = int.Parse(rows["TaskID"].ToString());
                    }
                    // Mobiles is copied as one raw string, with no splitting into single numbers.
                    if (rows["Mobiles"].ToString() != "")
                    {
                        taskResend.Mobiles = rows["Mobiles"].ToString();
                    }
                    if (rows["status"].ToString() != "")
                    {
                        taskResend.status = int.Parse(rows["status"].ToString());
                    }
                    if (rows["UserID"].ToString() != "")
                    {
                        taskResend.UserID = int.Parse(rows["UserID"].ToString());
                    }
                    // CreateTime is kept as text and is not parsed.
                    if (rows["CreateTime"].ToString() != "")
                    {
                        taskResend.CreateTime = rows["CreateTime"].ToString();
                    }
                    // isdeals is the last column read, so any earlier failure leaves it at the
                    // model default.
                    if (rows["isdeals"].ToString() != "")
                    {
                        taskResend.isdeals = int.Parse(rows["isdeals"].ToString());
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the partly filled resend object is
                // returned.
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskResendAlls # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskResendAlls # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskResendAlls # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return taskResend;
        }
        #endregion

        #region 获取用户reg扩展
        /// <summary>
        /// 获取用户reg扩展
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static reg getregalls(DataRow rows)
        {
            // Stays null only for a null row. The later flag columns below set explicit fallbacks,
            // but only if reading reaches them.
            reg regModel = null;
            try
            {
                if (rows != null)
                {
                    regModel = new reg();

                    // The message and code columns are copied only when they have text, so the
                    // model keeps its own defaults for null columns.
                    if (rows["regvalicode"].ToString() != "")
                    {
                        regModel.regvalicode = rows["regvalicode"].ToString();
                    }
                    if (rows["sendusedmsg"].ToString() != "")
                    {
                        regModel.sendusedmsg = rows["sendusedmsg"].ToString();
                    }
                    if (rows["sendregsmsg"].ToString() != "")
                    {
                        regModel.sendregsmsg = rows["sendregsmsg"].ToString();
                    }
                    // From here through sendForceSign, every flag and id is parsed as an int and
                    // skipped when empty, keeping the model default. Any non-numeric text throws
                    // and stops the reading.
                    if (rows["isopen"].ToString() != "")
                    {
                        regModel.isopen = int.Parse(rows["isopen"].ToString());
                    }
                    if (rows["useip"].ToString() != "")
                    {
                        regModel.useip = int.Parse(rows["useip"].ToString());
                    }
                    if (rows["usephone"].ToString() != "")
                    {
                        regModel.usephone = int.Parse(rows["usephone"].ToString());
                    }
                    if (rows["point"].ToString() != "")
                    {
                        regModel.point = int.Parse(rows["point"].ToString());
                    }
                    // price is parsed as an int, so a stored value with decimals, for example
                    // "0.05", throws FormatException and ends the conversion at this point.
                    if (rows["price"].ToString() != "")
                    {
                        regModel.price = int.Parse(rows["price"].ToString());
                    }
                    if (rows["price"].ToString() != "")
                    {
                        regModel.price = int.Parse(rows["price"].ToString());
                    }
                    if (rows["parentuserid"].ToString() != "")
                    {
                        regModel.parentuserid = int.Parse(rows["parentuserid"].ToString());
                    }

                    if (rows["payinfo"].ToString() != "")
                    {
                        regModel.payinfo = int.Parse(rows["payinfo"].ToString());
                    }
                    if (rows["iscall"].ToString() != "")
                    {
                        regModel.iscall = int.Parse(rows["iscall"].ToString());
                    }
                    if (rows["islongsms"].ToString() != "")
                    {
                        regModel.islongsms = int.Parse(rows["islongsms"].ToString());
                    }
                    if (rows["issub"].ToString() != "")
                    {
                        regModel.issub = int.Parse(rows["issub"].ToString());
                    }
                    if (rows["charge"].ToString() != "")
                    {
                        regModel.charge = int.Parse(rows["charge"].ToString());
                    }
                    if (rows["isstatus"].ToString() != "")
                    {
                        regModel.isstatus = int.Parse(rows["isstatus"].ToString());
                    }
                    if (rows["isdownload"].ToString() != "")
                    {
                        regModel.isdownload = int.Parse(rows["isdownload"].ToString());
                    }
                    if (rows["isauto"].ToString() != "")
                    {
                        regModel.isauto = int.Parse(rows["isauto"].ToString());
                    }
                    // deduct and deductstart are ints like the other numeric settings; empty text
                    // keeps the default.
                    if (rows["deduct"].ToString() != "")
                    {
                        regModel.deduct = int.Parse(rows["deduct"].ToString());
                    }
                    if (rows["smslong"].ToString() != "")
                    {
                        regModel.smslong = int.Parse(rows["smslong"].ToString());
                    }
                    if (rows["usertype"].ToString() != "")
                    {
                        regModel.usertype = int.Parse(rows["usertype"].ToString());
                    }
                    if (rows["mmspoint"].ToString() != "")
                    {
                        regModel.mmspoint = int.Parse(rows["mmspoint"].ToString());
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        regModel.ismms = int.Parse(rows["ismms"].ToString());
                    }

                    if (rows["businessuserid"].ToString() != "")
                    {
                        regModel.businessuserid = int.Parse(rows["businessuserid"].ToString());
                    }
                    if (rows["financialuserid"].ToString() != "")
                    {
                        regModel.financialuserid = int.Parse(rows["financialuserid"].ToString());
                    }
                    if (rows["serviceuserid"].ToString() != "")
                    {
                        regModel.serviceuserid = int.Parse(rows["serviceuserid"].ToString());
                    }
                    if (rows["isaudit"].ToString() != "")
                    {
                        regModel.isaudit = int.Parse(rows["isaudit"].ToString());
                    }
                    if (rows["isalarm"].ToString() != "")
                    {
                        regModel.isalarm = int.Parse(rows["isalarm"].ToString());
                    }
                    if (rows["isshowinterface"].ToString() != "")
                    {
                        regModel.isshowinterface = int.Parse(rows["isshowinterface"].ToString());
                    }
                    if (rows["isrestore"].ToString() != "")
                    {
                        regModel.isrestore = int.Parse(rows["isrestore"].ToString());
                    }
                    if (rows["subpackage"].ToString() != "")
                    {
                        regModel.subpackage = int.Parse(rows["subpackage"].ToString());
                    }
                    if (rows["isuse"].ToString() != "")
                    {
                        regModel.isuse = int.Parse(rows["isuse"].ToString());
                    }
                    if (rows["isaccumulate"].ToString() != "")
                    {
                        regModel.isaccumulate = int.Parse(rows["isaccumulate"].ToString());
                    }
                    if (rows["accumulate"].ToString() != "")
                    {
                        regModel.accumulate = int.Parse(rows["accumulate"].ToString());
                    }
                    // previoustime is parsed as an int, not as a date or time value.
                    if (rows["previoustime"].ToString() != "")
                    {
                        regModel.previoustime = int.Parse(rows["previoustime"].ToString());
                    }
                    if (rows["auditnum"].ToString() != "")
                    {
                        regModel.auditnum = int.Parse(rows["auditnum"].ToString());
                    }
                    if (rows["isreissue"].ToString() != "")
                    {
                        regModel.isreissue = int.Parse(rows["isreissue"].ToString());
                    }
                    if (rows["manageruserid"].ToString() != "")
                    {
                        regModel.manageruserid = int.Parse(rows["manageruserid"].ToString());
                    }
                    if (rows["priority"].ToString() != "")
                    {
                        regModel.priority = int.Parse(rows["priority"].ToString());
                    }

                    if (rows["isresend"].ToString() != "")
                    {
                        regModel.isresend = int.Parse(rows["isresend"].ToString());
                    }
                    if (rows["deductstart"].ToString() != "")
                    {
                        regModel.deductstart = int.Parse(rows["deductstart"].ToString());
                    }
                    if (rows["interfaceGroupId"].ToString() != "")
                    {
                        regModel.interfaceGroupId = int.Parse(rows["interfaceGroupId"].ToString());
                    }
                    if (rows["interfaceMMSGroupId"].ToString() != "")
                    {
                        regModel.interfaceMMSGroupId = int.Parse(rows["interfaceMMSGroupId"].ToString());
                    }
                    if (rows["sendForceSign"].ToString() != "")
                    {
                        regModel.sendForceSign = int.Parse(rows["sendForceSign"].ToString());
                    }
                    // forceSign and regmsg are copied unconditionally, so a DBNull column becomes
                    // an empty string.
                    regModel.forceSign = rows["forceSign"].ToString();
                    regModel.regmsg = rows["regmsg"].ToString();
                    // Convert.ToInt32 on a non-null string rejects the same text int.Parse does.
                    // Unlike the fields above, an empty column here sets an explicit fallback
                    // instead of keeping the model default.
                    if (rows["iscollectwhite"].ToString() != "")
                    {
                        regModel.iscollectwhite = Convert.ToInt32(rows["iscollectwhite"].ToString());
                    }
                    else
                    {
                        // An empty iscollectwhite column gives 0; isusewhite below falls back to 0
                        // the same way.
                        regModel.iscollectwhite = 0;
                    }
                    if (rows["isusewhite"].ToString() != "")
                    {
                        regModel.isusewhite = Convert.ToInt32(rows["isusewhite"].ToString());
                    }
                    else
                    {
                        regModel.isusewhite = 0;
                    }
                    // Empty isbtnfilter gives 1, not 0. A DBNull column therefore ends as 1, a
                    // stored "0" ends as 0, and a stored "1" ends as 1.
                    if (rows["isbtnfilter"].ToString() != "")
                    {
                        regModel.isbtnfilter = Convert.ToInt32(rows["isbtnfilter"].ToString());
                    }
                    else
                    {
                        regModel.isbtnfilter = 1;
                    }
                    // isbtnsecfilter and isbtnsame follow the same rule, with 1 when empty.
                    if (rows["isbtnsecfilter"].ToString() != "")
                    {
                        regModel.isbtnsecfilter = Convert.ToInt32(rows["isbtnsecfilter"].ToString());
                    }
                    else
                    {
                        regModel.isbtnsecfilter = 1;
                    }
                    if (rows["isbtnsame"].ToString() != "")
                    {
                        regModel.isbtnsame = Convert.ToInt32(rows["isbtnsame"].ToString());
                    }
                    else
                    {
                        regModel.isbtnsame = 1;
                    }
                    // Each query, resource, order and repeat flag from here on also falls back to
                    // 1 when its column is empty.
                    if (rows["isqueryphone"].ToString() != "")
                    {
                        regModel.isqueryphone = Convert.ToInt32(rows["isqueryphone"].ToString());

                    }
                    else
                    {
                        regModel.isqueryphone = 1;
                    }
                    if (rows["isqueryvoucher"].ToString() != "")
                    {
                        regModel.isqueryvoucher = Convert.ToInt32(rows["isqueryvoucher"].ToString());
                    }
                    else
                    {
                        regModel.isqueryvoucher = 1;
                    }
                    if (rows["isfileresource"].ToString() != "")
                    {
                        regModel.isfileresource = Convert.ToInt32(rows["isfileresource"].ToString());
                    }
                    else
                    {
                        regModel.isfileresource = 1;
                    }
                    if (rows["isresource"].ToString() != "")
                    {
                        regModel.isresource = Convert.ToInt32(rows["isresource"].ToString());
                    }
                    else
                    {
                        regModel.isresource = 1;
                    }
                    if (rows["isordersms"].ToString() != "")
                    {
                        regModel.isordersms = Convert.ToInt32(rows["isordersms"].ToString());
                    }
                    else
                    {
                        regModel.isordersms = 1;
                    }
                    // isrepeat falls back to 1 when empty, the same as the flags before it.
                    if (rows["isrepeat"].ToString() != "")
                    {
                        regModel.isrepeat = Convert.ToInt32(rows["isrepeat"].ToString());
                    }
                    else
                    {
                        regModel.isrepeat = 1;
                    }
                    // mobilemaxsend falls back to 0, not 1, when empty.
                    if (rows["mobilemaxsend"].ToString() != "")
                    {
                        regModel.mobilemaxsend = Convert.ToInt32(rows["mobilemaxsend"].ToString());
                    }
                    else
                    {
                        regModel.mobilemaxsend = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // If an earlier column throws, for example price, none of the explicit 0 or 1
                // fallbacks after it run. Those flags then keep the model's own defaults. The
                // exception is logged and the partly filled object is returned.
                LogsHelper.Error("DataTablesHelper # getregalls # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getregalls # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getregalls # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return regModel;
        }
        #endregion

        #region 获取重复手机号统计信息
        /// <summary>
        /// 获取重复手机号统计信息
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static repeatmobiles getrepeatmobiles(DataRow rows)
        {
            // Stays null only for a null row.
            repeatmobiles repeatMobiles = null;
            try
            {
                if (rows != null)
                {
                    repeatMobiles = new repeatmobiles();

                    // id is parsed with no empty check. A DBNull id gives "", int.Parse throws,
                    // and the returned object has every field at its default.
                    repeatMobiles.id = int.Parse(rows["id"].ToString());
                    // StatTime is kept as text and is not parsed.
                    if (rows["StatTime"].ToString() != "")
                    {
                        repeatMobiles.StatTime = rows["StatTime"].ToString();
                    }


                    if (rows["UserID"].ToString() != "")
                    {
                        repeatMobiles.UserID = int.Parse(rows["UserID"].ToString());
                    }
                    // Count is parsed as an int, and empty text keeps the default.
                    if (rows["Count"].ToString() != "")
                    {
                        repeatMobiles.Count = int.Parse(rows["Count"].ToString());
                    }
                    // mobiles holds the column's whole string, with no splitting.
                    if (rows["mobiles"].ToString() != "")
                    {
                        repeatMobiles.mobiles = rows["mobiles"].ToString();
                    }
                    // phonenumber is parsed as an int. Text above 2147483647, such as an
                    // eleven-digit number, raises OverflowException, which the catch logs, leaving
                    // this field at its default.
                    if (rows["phonenumber"].ToString() != "")
                    {
                        repeatMobiles.phonenumber = int.Parse(rows["phonenumber"].ToString());
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is logged in four calls and swallowed.
                LogsHelper.Error("DataTablesHelper # getrepeatmobiles # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getrepeatmobiles # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getrepeatmobiles # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns null only for a null row; otherwise the object comes back, complete or
            // partly filled.
            return repeatMobiles;
        }
        #endregion


        #endregion
    }
}
