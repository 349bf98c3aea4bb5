/*
 * Maps a single DataRow onto a task model object, with one static method for each row shape, and
 * each method reads a fixed list of named columns in a fixed order. Every method works the same
 * way. A null row yields null. Otherwise a new model is created and the columns are copied one by
 * one, with numeric cells going through int.Parse and creation times through DateTime.Parse only
 * when the cell's text is non-empty. Any exception, such as a missing column or text that cannot
 * be parsed, is logged through LogsHelper and swallowed, and the object is returned as far as it
 * was filled. The methods share no state, so they can be called in any order.
 */
using System;
using System.Data;

namespace Common
{
    public partial class DataTablesHelper
    {
        /// <summary>
        /// Reads a compact set of columns: the ids, msgCount, mobiles, errormobile, the
        /// ltnum/ydnum/dxnum/errnum/klnum/blackNum/BMDNum counts and the issend, WeekIndex and
        /// isdeal values. It reads no taskName, msgContent or time columns, so a narrower query
        /// result fits here. The row must still carry every column named below, because a missing
        /// name throws from the DataRow indexer and stops the copy at that point.
        /// </summary>
        public static Model.parenttask getparenttaskall4(DataRow  rows)
        {
            // Stays null only when the row is null. Once the object is constructed, it is returned
            // even if a later column throws, so a non-null result does not prove that every field
            // was copied.
            Model.parenttask vm = null;
            try
            {
                // A null row skips all work and logs nothing. The caller just receives null.
                if (rows != null)
            {
                vm = new Model.parenttask();
                // A DBNull cell turns into an empty string through ToString. This check therefore
                // leaves the property at its initial value for a NULL column instead of letting
                // int.Parse throw. For example, a NULL taskID leaves taskID unset while the later
                // columns still copy normally.
                if (rows["taskID"].ToString() != "")
                {
                    // int.Parse accepts only an optional sign, digits and surrounding whitespace.
                    // Text such as "3.0" or "abc" raises FormatException, and a value above
                    // 2147483647 raises OverflowException. Both end the copy and fall into the
                    // catch below.
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                // mobiles is plain text, so the guard only decides whether a NULL cell leaves the
                // property untouched. No parsing happens and nothing here can throw except a
                // missing column.
                if (rows["mobiles"].ToString() != "")
                {
                    vm.mobiles = rows["mobiles"].ToString();
                }
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                // errormobile is assigned without the empty check the other columns get, so a NULL
                // cell stores an empty string rather than leaving the property as constructed.
                vm.errormobile = (rows["errormobile"].ToString());
                if (rows["klnum"].ToString() != "")
                {
                    vm.klnum = int.Parse(rows["klnum"].ToString());
                }
                if (rows["blackNum"].ToString() != "")
                {
                    // The column is named blackNum while the property is BlackNum. The link
                    // between them is this explicit assignment, so renaming either side means
                    // editing this line.
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["WeekIndex"].ToString() != "")
                {
                    vm.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                }
                if (rows["BMDNum"].ToString() != "")
                {
                    vm.BMDNum = int.Parse(rows["BMDNum"].ToString());
                }
                if (rows["isdeal"].ToString() != "")
                {
                    // isdeal is read by this method alone among those here. It is also the last
                    // column, so it is set only when every earlier column was present and parsed.
                    vm.isdeal = int.Parse(rows["isdeal"].ToString());
                }

                }
            }
            catch (System.Exception e)
            {
                // Each failure is written three times with a format argument: the message, the
                // source, and then the full text including the stack trace. The tag before the
                // argument names this method so the log lines can be told apart.
                LogsHelper.Error("DataTablesHelper # getparenttaskall4 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskall4 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskall4 # {0} ", e.ToString());

                // The exception is also passed whole to the logger and is not rethrown. Nothing in
                // the return value marks that the copy stopped early.
                LogsHelper.Error(e);
            }
             // For example, if taskID is "7", msgCount is "3" and userid is "x", a FormatException
             // is raised after taskID and msgCount were set. The caller then gets an object with
             // taskID 7, msgCount 3 and every later field untouched.
             return vm;

        }


        /// <summary>
        /// Fills the wider detail shape: taskName, msgContent, remark, startTime, the file
        /// locations, the iscall/issend/isread/isP2p values, the ltnum/ydnum/dxnum/readnum/errnum
        /// counts, the mobile lists, readerror, klmobile, and the blackNum, extno and BMD columns.
        /// It reads no WeekIndex, so that property keeps its initial value.
        /// </summary>
        public static Model.parenttask getparenttaskall2(DataRow rows)
        {
            Model.parenttask vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.parenttask();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                // taskName and msgContent are copied without a guard, so NULL cells become empty
                // strings here.
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                // startTime stays a string taken from the cell's ToString text and is never
                // parsed. If the column holds a DateTime, its text follows the current culture's
                // default format.
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                // fileurl is guarded even though it is text, so a NULL cell keeps the property's
                // initial value rather than an empty string. statusfilepath below behaves the same
                // way.
                if (rows["fileurl"].ToString() != "")
                {
                    vm.fileurl = (rows["fileurl"].ToString());
                }
                if (rows["statusfilepath"].ToString() != "")
                {
                    vm.statusfilepath = (rows["statusfilepath"].ToString());
                }
                if (rows["iscall"].ToString() != "")
                {
                    vm.iscall = int.Parse(rows["iscall"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["isread"].ToString() != "")
                {
                    vm.isread = int.Parse(rows["isread"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["readnum"].ToString() != "")
                {
                    vm.readnum = int.Parse(rows["readnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                if (rows["isP2p"].ToString() != "")
                {
                    vm.isP2p = int.Parse(rows["isP2p"].ToString());
                }
                // The mobile-list and readerror columns that follow are copied without guards.
                // Each NULL cell among them becomes an empty string.
                vm.errormobile = (rows["errormobile"].ToString());
                vm.ydmobile = (rows["ydmobile"].ToString());
                vm.dxmobile = (rows["dxmobile"].ToString());
                vm.ltmobile = (rows["ltmobile"].ToString());
                vm.mobiles = (rows["mobiles"].ToString());
                vm.readerror = (rows["readerror"].ToString());
                vm.klmobile = (rows["klmobile"].ToString());
                if (rows["blackNum"].ToString() != "")
                {
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                vm.BlackMobile = (rows["blackMobile"].ToString());
                // Column extno feeds property Extno as raw text, with no check or parsing.
                vm.Extno = (rows["extno"].ToString());
                vm.BMDMobile = (rows["BMDMobile"].ToString());
                // BMDNum is the last column read. A failure anywhere above leaves it and BMDMobile
                // at their initial values.
                if (rows["BMDNum"].ToString() != "")
                {
                    vm.BMDNum = int.Parse(rows["BMDNum"].ToString());
                }
                }
            }
            catch (System.Exception e)
            {
                // The same four log calls are tagged with this method's name. The exception is
                // swallowed here as well.
                LogsHelper.Error("DataTablesHelper # getparenttaskall2 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskall2 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskall2 # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // Returns null for a null row, a partly filled object after a failure, or a fully
             // filled object.
             return vm;

        }


        /// <summary>
        /// Reads the same columns as getparenttaskall2 except that it adds WeekIndex and skips
        /// isP2p, klmobile, BMDMobile and BMDNum. A row for this method therefore need not carry
        /// those four columns, and the matching properties keep their initial values.
        /// </summary>
        public static Model.parenttask getparenttaskmake(DataRow rows)
        {
            Model.parenttask vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.parenttask();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                // Unguarded text, like the other text columns here apart from startTime, fileurl
                // and statusfilepath. A NULL cell becomes an empty string.
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                // Kept as text, so any formatting of the start time is left to whoever reads the
                // property.
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                if (rows["fileurl"].ToString() != "")
                {
                    vm.fileurl = (rows["fileurl"].ToString());
                }
                if (rows["statusfilepath"].ToString() != "")
                {
                    vm.statusfilepath = (rows["statusfilepath"].ToString());
                }
                if (rows["iscall"].ToString() != "")
                {
                    vm.iscall = int.Parse(rows["iscall"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["isread"].ToString() != "")
                {
                    vm.isread = int.Parse(rows["isread"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["readnum"].ToString() != "")
                {
                    vm.readnum = int.Parse(rows["readnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                vm.errormobile = (rows["errormobile"].ToString());
                vm.ydmobile = (rows["ydmobile"].ToString());
                vm.dxmobile = (rows["dxmobile"].ToString());
                vm.ltmobile = (rows["ltmobile"].ToString());
                vm.mobiles = (rows["mobiles"].ToString());
                vm.readerror = (rows["readerror"].ToString());
                if (rows["blackNum"].ToString() != "")
                {
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                // WeekIndex is read after blackNum in this method. A bad WeekIndex value therefore
                // leaves blackMobile and extno unset while BlackNum is already filled.
                if (rows["WeekIndex"].ToString() != "")
                {
                    vm.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                }
                vm.BlackMobile = (rows["blackMobile"].ToString());
                // extno is the final column here. Reaching it means every column above was present
                // and parsed.
                vm.Extno = (rows["extno"].ToString());
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name and swallowed. Whatever was copied
                // before the failure is kept.
                LogsHelper.Error("DataTablesHelper # getparenttaskmake # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskmake # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskmake # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // As in the other methods, only a null row produces null.
             return vm;

        }


        /// <summary>
        /// Reads the columns of getparenttaskall2 minus klmobile, plus WeekIndex taken second,
        /// right after taskID. Because columns copy in order, a row without a WeekIndex column
        /// aborts the copy with only taskID set.
        /// </summary>
        public static Model.parenttask getparenttasklogs1(DataRow rows)
        {
            Model.parenttask vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.parenttask();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                // A NULL WeekIndex leaves the property unset and the copy carries on. Only a
                // missing column or non-integer text stops it.
                if (rows["WeekIndex"].ToString() != "")
                {
                    vm.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                // startTime is copied as text when non-empty. A NULL cell leaves the property
                // untouched rather than storing an empty string.
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                if (rows["fileurl"].ToString() != "")
                {
                    vm.fileurl = (rows["fileurl"].ToString());
                }
                if (rows["statusfilepath"].ToString() != "")
                {
                    vm.statusfilepath = (rows["statusfilepath"].ToString());
                }
                if (rows["iscall"].ToString() != "")
                {
                    vm.iscall = int.Parse(rows["iscall"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["isread"].ToString() != "")
                {
                    vm.isread = int.Parse(rows["isread"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["readnum"].ToString() != "")
                {
                    vm.readnum = int.Parse(rows["readnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                // isP2p is parsed as an integer like the other flags. Text such as "true" throws
                // FormatException and stops the copy before the mobile lists.
                if (rows["isP2p"].ToString() != "")
                {
                    vm.isP2p = int.Parse(rows["isP2p"].ToString());
                }
                vm.errormobile = (rows["errormobile"].ToString());
                vm.ydmobile = (rows["ydmobile"].ToString());
                vm.dxmobile = (rows["dxmobile"].ToString());
                vm.ltmobile = (rows["ltmobile"].ToString());
                vm.mobiles = (rows["mobiles"].ToString());
                vm.readerror = (rows["readerror"].ToString());
                if (rows["blackNum"].ToString() != "")
                {
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                vm.BlackMobile = (rows["blackMobile"].ToString());
                vm.Extno = (rows["extno"].ToString());
                // BMDMobile is read before BMDNum here, which is the reverse of getparenttaskall2.
                // The order only matters for how far a failing row gets.
                vm.BMDMobile = (rows["BMDMobile"].ToString());
                if (rows["BMDNum"].ToString() != "")
                {
                    vm.BMDNum = int.Parse(rows["BMDNum"].ToString());
                }
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name. Its partly filled object is
                // returned just the same.
                LogsHelper.Error("DataTablesHelper # getparenttasklogs1 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttasklogs1 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttasklogs1 # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // The result is null only for a null row.
             return vm;

        }


        /// <summary>
        /// The broadest parent-task mapping. On top of the detail columns it reads parentuserid,
        /// account, realname, company, createTime, filepath, priority, the
        /// returnsuccess/returnfail/noreturn counts, klnum, klmobile, and the isrestore and isaudit
        /// values. A row therefore needs every one of these columns to copy fully.
        /// </summary>
        public static Model.parenttask getparenttaskv1(DataRow rows)
        {
            Model.parenttask vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.parenttask();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["WeekIndex"].ToString() != "")
                {
                    vm.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                // parentuserid is parsed like the other ids. A NULL cell leaves it at its initial
                // value.
                if (rows["parentuserid"].ToString() != "")
                {
                    vm.parentuserid = int.Parse(rows["parentuserid"].ToString());
                }
                // account and realname are unguarded text, so NULL becomes an empty string.
                vm.account = (rows["account"].ToString());
                vm.realname = (rows["realname"].ToString());
                // createTime is the only value in this method parsed as a DateTime. The cell's
                // text goes back through DateTime.Parse with the current culture. If the column
                // holds a DateTime, its default ToString drops fractional seconds, so 10:15:30.250
                // comes back as 10:15:30.
                if (rows["createTime"].ToString() != "")
                {
                    vm.createTime = DateTime.Parse(rows["createTime"].ToString());
                }
                if (rows["startTime"].ToString() != "")
                {
                    // startTime, unlike createTime, stays text and is not parsed.
                    vm.startTime = (rows["startTime"].ToString());
                }
                if (rows["filepath"].ToString() != "")
                {
                    vm.filepath = (rows["filepath"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                // isP2p is read by this method but not by getparenttaskv2.
                if (rows["isP2p"].ToString() != "")
                {
                    vm.isP2p = int.Parse(rows["isP2p"].ToString());
                }
                if (rows["fileurl"].ToString() != "")
                {
                    vm.fileurl = (rows["fileurl"].ToString());
                }
                if (rows["isread"].ToString() != "")
                {
                    vm.isread = int.Parse(rows["isread"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["iscall"].ToString() != "")
                {
                    vm.iscall = int.Parse(rows["iscall"].ToString());
                }
                // priority, and the three return counts after it, are parsed as integers. NULL
                // cells leave them unset.
                if (rows["priority"].ToString() != "")
                {
                    vm.priority = int.Parse(rows["priority"].ToString());
                }
                if (rows["returnsuccess"].ToString() != "")
                {
                    vm.returnsuccess = int.Parse(rows["returnsuccess"].ToString());
                }
                if (rows["returnfail"].ToString() != "")
                {
                    vm.returnfail = int.Parse(rows["returnfail"].ToString());
                }
                if (rows["noreturn"].ToString() != "")
                {
                    vm.noreturn = int.Parse(rows["noreturn"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["readnum"].ToString() != "")
                {
                    vm.readnum = int.Parse(rows["readnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                if (rows["statusfilepath"].ToString() != "")
                {
                    vm.statusfilepath = (rows["statusfilepath"].ToString());
                }
                vm.errormobile = (rows["errormobile"].ToString());
                vm.ydmobile = (rows["ydmobile"].ToString());
                vm.dxmobile = (rows["dxmobile"].ToString());
                vm.ltmobile = (rows["ltmobile"].ToString());
                vm.mobiles = (rows["mobiles"].ToString());
                vm.readerror = (rows["readerror"].ToString());
                // klnum is guarded and parsed, while klmobile after it is copied unguarded.
                if (rows["klnum"].ToString() != "")
                {
                    vm.klnum = int.Parse(rows["klnum"].ToString());
                }
                vm.klmobile = (rows["klmobile"].ToString());
                // isrestore and isaudit are integer columns. Non-numeric text in either throws and
                // leaves the blacklist, company, extno and BMD fields unset.
                if (rows["isrestore"].ToString() != "")
                {
                    vm.isrestore = int.Parse(rows["isrestore"].ToString());
                }
                if (rows["isaudit"].ToString() != "")
                {
                    vm.isaudit = int.Parse(rows["isaudit"].ToString());
                }
                if (rows["blackNum"].ToString() != "")
                {
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                vm.BlackMobile = (rows["blackMobile"].ToString());
                // Column company feeds property Company as raw text, so NULL becomes an empty
                // string.
                vm.Company = (rows["company"].ToString());
                vm.Extno = (rows["extno"].ToString());
                if (rows["BMDNum"].ToString() != "")
                {
                    vm.BMDNum = int.Parse(rows["BMDNum"].ToString());
                }
                vm.BMDMobile = (rows["BMDMobile"].ToString());
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name, and the object filled so far is
                // kept.
                LogsHelper.Error("DataTablesHelper # getparenttaskv1 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskv1 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskv1 # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // Returns null only for a null row.
             return vm;

        }


        /// <summary>
        /// Copies the same columns as getparenttaskv1 in the same order, except that it reads
        /// neither WeekIndex nor isP2p. Those properties keep their initial values, and the row may
        /// lack those two columns.
        /// </summary>
        public static Model.parenttask getparenttaskv2(DataRow rows)
        {
            Model.parenttask vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.parenttask();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                if (rows["parentuserid"].ToString() != "")
                {
                    vm.parentuserid = int.Parse(rows["parentuserid"].ToString());
                }
                vm.account = (rows["account"].ToString());
                vm.realname = (rows["realname"].ToString());
                // Parsed with the current culture, just as in getparenttaskv1. Text that the
                // culture cannot read throws FormatException, and the copy stops before startTime.
                if (rows["createTime"].ToString() != "")
                {
                    vm.createTime = DateTime.Parse(rows["createTime"].ToString());
                }
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                if (rows["filepath"].ToString() != "")
                {
                    vm.filepath = (rows["filepath"].ToString());
                }
                if (rows["num"].ToString() != "")
                {
                    vm.num = int.Parse(rows["num"].ToString());
                }
                if (rows["fileurl"].ToString() != "")
                {
                    vm.fileurl = (rows["fileurl"].ToString());
                }
                if (rows["isread"].ToString() != "")
                {
                    vm.isread = int.Parse(rows["isread"].ToString());
                }
                if (rows["issend"].ToString() != "")
                {
                    vm.issend = int.Parse(rows["issend"].ToString());
                }
                if (rows["iscall"].ToString() != "")
                {
                    vm.iscall = int.Parse(rows["iscall"].ToString());
                }
                // From priority onward the columns and their order match getparenttaskv1. A
                // failure at the same column leaves the same fields unset.
                if (rows["priority"].ToString() != "")
                {
                    vm.priority = int.Parse(rows["priority"].ToString());
                }
                if (rows["returnsuccess"].ToString() != "")
                {
                    vm.returnsuccess = int.Parse(rows["returnsuccess"].ToString());
                }
                if (rows["returnfail"].ToString() != "")
                {
                    vm.returnfail = int.Parse(rows["returnfail"].ToString());
                }
                if (rows["noreturn"].ToString() != "")
                {
                    vm.noreturn = int.Parse(rows["noreturn"].ToString());
                }
                if (rows["ltnum"].ToString() != "")
                {
                    vm.ltnum = int.Parse(rows["ltnum"].ToString());
                }
                if (rows["ydnum"].ToString() != "")
                {
                    vm.ydnum = int.Parse(rows["ydnum"].ToString());
                }
                if (rows["dxnum"].ToString() != "")
                {
                    vm.dxnum = int.Parse(rows["dxnum"].ToString());
                }
                if (rows["readnum"].ToString() != "")
                {
                    vm.readnum = int.Parse(rows["readnum"].ToString());
                }
                if (rows["errnum"].ToString() != "")
                {
                    vm.errnum = int.Parse(rows["errnum"].ToString());
                }
                if (rows["statusfilepath"].ToString() != "")
                {
                    vm.statusfilepath = (rows["statusfilepath"].ToString());
                }
                vm.errormobile = (rows["errormobile"].ToString());
                vm.ydmobile = (rows["ydmobile"].ToString());
                vm.dxmobile = (rows["dxmobile"].ToString());
                vm.ltmobile = (rows["ltmobile"].ToString());
                vm.mobiles = (rows["mobiles"].ToString());
                vm.readerror = (rows["readerror"].ToString());
                if (rows["klnum"].ToString() != "")
                {
                    vm.klnum = int.Parse(rows["klnum"].ToString());
                }
                vm.klmobile = (rows["klmobile"].ToString());
                if (rows["isrestore"].ToString() != "")
                {
                    vm.isrestore = int.Parse(rows["isrestore"].ToString());
                }
                if (rows["isaudit"].ToString() != "")
                {
                    vm.isaudit = int.Parse(rows["isaudit"].ToString());
                }
                if (rows["blackNum"].ToString() != "")
                {
                    vm.BlackNum = int.Parse(rows["blackNum"].ToString());
                }
                vm.BlackMobile = (rows["blackMobile"].ToString());
                // Stores the company text unguarded, so a NULL cell becomes an empty string.
                vm.Company = (rows["company"].ToString());
                vm.Extno = (rows["extno"].ToString());
                if (rows["BMDNum"].ToString() != "")
                {
                    vm.BMDNum = int.Parse(rows["BMDNum"].ToString());
                }
                vm.BMDMobile = (rows["BMDMobile"].ToString());
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name and swallowed.
                LogsHelper.Error("DataTablesHelper # getparenttaskv2 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskv2 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskv2 # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // The caller receives null, a partly filled object or a full one, with no flag
             // telling these apart.
             return vm;

        }


        /// <summary>
        /// Builds a Model.task rather than the parent-task model. Along with the common task
        /// columns it reads interfaceID, status, errorMsg, absolutepath, filepath and parenttaskid.
        /// msgCount and success are its only count columns.
        /// </summary>
        public static Model.task gettaskalls(DataRow rows)
        {
            Model.task vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.task();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                // interfaceID is read right after taskID. A row without this column stops the copy
                // with only taskID set.
                if (rows["interfaceID"].ToString() != "")
                {
                    vm.interfaceID = int.Parse(rows["interfaceID"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                // status is parsed as an integer. Text that is not a whole number throws and
                // leaves startTime and everything after it unset.
                if (rows["status"].ToString() != "")
                {
                    vm.status = int.Parse(rows["status"].ToString());
                }
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                // errorMsg is copied unguarded, so a NULL cell stores an empty string.
                vm.errorMsg = (rows["errorMsg"].ToString());
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                // createTime goes through DateTime.Parse with the current culture, as in the
                // parent-task methods.
                if (rows["createTime"].ToString() != "")
                {
                    vm.createTime = DateTime.Parse(rows["createTime"].ToString());
                }
                if (rows["absolutepath"].ToString() != "")
                {
                    vm.absolutepath = (rows["absolutepath"].ToString());
                }
                if (rows["filepath"].ToString() != "")
                {
                    vm.filepath = (rows["filepath"].ToString());
                }
                // parenttaskid is parsed as an integer. A NULL cell leaves the property at its
                // initial value.
                if (rows["parenttaskid"].ToString() != "")
                {
                    vm.parenttaskid = int.Parse(rows["parenttaskid"].ToString());
                }
                // mobiles is the last column and is copied unguarded. Any earlier failure leaves
                // it unset.
                vm.mobiles = (rows["mobiles"].ToString());
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name, and the partly filled task object
                // is returned.
                LogsHelper.Error("DataTablesHelper # gettaskalls # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # gettaskalls # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # gettaskalls # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // Returns null only for a null row.
             return vm;

        }


        /// <summary>
        /// Builds a Model.taskuserinterface from a row carrying the task columns plus priority,
        /// currentIndex, parenttaskid, realname, company, interfaceName and phoneType. Every named
        /// column must be present for a full copy.
        /// </summary>
        public static Model.taskuserinterface gettaskuserinterfaces1(DataRow rows)
        {
            Model.taskuserinterface vm = null;
            try
            {
                if (rows != null)
            {
                vm = new Model.taskuserinterface();
                if (rows["taskID"].ToString() != "")
                {
                    vm.taskID = int.Parse(rows["taskID"].ToString());
                }
                if (rows["interfaceID"].ToString() != "")
                {
                    vm.interfaceID = int.Parse(rows["interfaceID"].ToString());
                }
                if (rows["userid"].ToString() != "")
                {
                    vm.userid = int.Parse(rows["userid"].ToString());
                }
                vm.taskName = (rows["taskName"].ToString());
                vm.msgContent = (rows["msgContent"].ToString());
                if (rows["msgCount"].ToString() != "")
                {
                    vm.msgCount = int.Parse(rows["msgCount"].ToString());
                }
                if (rows["priority"].ToString() != "")
                {
                    vm.priority = int.Parse(rows["priority"].ToString());
                }
                vm.remark = (rows["remark"].ToString());
                if (rows["status"].ToString() != "")
                {
                    vm.status = int.Parse(rows["status"].ToString());
                }
                // currentIndex is parsed as an integer. A NULL cell leaves it unset and the copy
                // continues.
                if (rows["currentIndex"].ToString() != "")
                {
                    vm.currentIndex = int.Parse(rows["currentIndex"].ToString());
                }
                if (rows["parenttaskid"].ToString() != "")
                {
                    vm.parenttaskid = int.Parse(rows["parenttaskid"].ToString());
                }
                if (rows["startTime"].ToString() != "")
                {
                    vm.startTime = (rows["startTime"].ToString());
                }
                // errorMsg is the only text column in this method copied without a guard.
                vm.errorMsg = (rows["errorMsg"].ToString());
                if (rows["success"].ToString() != "")
                {
                    vm.success = int.Parse(rows["success"].ToString());
                }
                if (rows["createTime"].ToString() != "")
                {
                    vm.createTime = DateTime.Parse(rows["createTime"].ToString());
                }
                if (rows["absolutepath"].ToString() != "")
                {
                    vm.absolutepath = (rows["absolutepath"].ToString());
                }
                if (rows["filepath"].ToString() != "")
                {
                    vm.filepath = (rows["filepath"].ToString());
                }
                // Unlike the other methods, realname, company and interfaceName are guarded here.
                // NULL text in them leaves these properties at their initial values instead of
                // storing empty strings.
                if (rows["realname"].ToString() != "")
                {
                    vm.realname = (rows["realname"].ToString());
                }
                if (rows["company"].ToString() != "")
                {
                    vm.company = (rows["company"].ToString());
                }
                if (rows["interfaceName"].ToString() != "")
                {
                    vm.interfaceName = (rows["interfaceName"].ToString());
                }
                // Column phoneType is parsed into property PhoneType as an integer. Non-numeric
                // text throws, and the exception is caught below.
                if (rows["phoneType"].ToString() != "")
                {
                    vm.PhoneType = int.Parse(rows["phoneType"].ToString());
                }
                }
            }
            catch (System.Exception e)
            {
                // Failures are logged under this method's name and swallowed. The object keeps
                // what was copied before the failing column.
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces1 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces1 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # gettaskuserinterfaces1 # {0} ", e.ToString());

                LogsHelper.Error(e);
            }
             // Returns null for a null row, otherwise the object as far as it was filled.
             return vm;

        }

    }
}
