/*
 * Turns one DataRow into a populated model object, with one method each for a report-configuration
 * row, an SMS user row and a task-deal record. All three methods follow the same path. A null row
 * yields null. Otherwise a new model is created, and each named column is read as text, skipped
 * when that text is empty, and otherwise parsed to int or DateTime or copied as a string. Any
 * exception is caught, written to LogsHelper four ways, and the model built so far is returned, so
 * a caller may get null, a complete object, or one filled only up to the failing column.
 */
using System;
using System.Data;
using Model;

namespace Common
{
    /// <summary>
    /// 静态类 DataTables相关函数
    /// </summary>
    public partial class DataTablesHelper
    {
        /// <summary>
        /// 得到发送返回获取状态配置
        /// </summary>
        /// <param name="rows">DataRow</param>
        /// <returns></returns>
        public static TblConfigReport getTblConfigReporta(DataRow rows)
        {
            // Starts as null, so a null row returns null to the caller.
            TblConfigReport dbModel = null;
            // A single try block covers every column, with no recovery per column. The first
            // failure stops the mapping, and every later property keeps the model's default value.
            try
            {
                // A null row is not treated as an error: mapping is skipped and null is returned
                // without any log entry.
                if (null != rows)
                {
                    // The model is created before any column is read. Once a row is present, the
                    // caller always gets a non-null object, even when a later column fails.
                    dbModel = new TblConfigReport();
                    // A database NULL arrives as DBNull, whose ToString() is the empty string, so
                    // this test treats NULL and empty text alike and leaves the property at its
                    // default. Indexing by name throws ArgumentException when the row's table has
                    // no column of that name, which ends the whole mapping. Every column below
                    // repeats this check-then-assign shape, and each cell is looked up and
                    // converted to text twice.
                    if ("" != rows["id"].ToString())
                    {
                        // int.Parse accepts only whole-number text within the Int32 range, read
                        // with the current culture. "42" gives 42, while "42.0", "abc" or
                        // "3000000000" throw and abort every remaining column.
                        dbModel.id = int.Parse( rows["id"].ToString());
                    }
                    // A cell holding only spaces passes the empty-string test, but int.Parse then
                    // throws FormatException on it. Whitespace-only cells therefore end the
                    // mapping rather than being skipped like NULL.
                    if ("" != rows["StopIsUsed"].ToString())
                    {
                        dbModel.StopIsUsed = int.Parse(rows["StopIsUsed"].ToString());
                    }
                    // The two columns read here are parsed as plain int, so their cells must hold
                    // integer text. A value such as "08:30" throws FormatException at this point.
                    if ("" != rows["Stopdealsttime"].ToString())
                    {
                        dbModel.Stopdealsttime = int.Parse(rows["Stopdealsttime"].ToString());
                    }
                    if ("" != rows["Stopdealettime"].ToString())
                    {
                        dbModel.Stopdealettime = int.Parse(rows["Stopdealettime"].ToString());
                    }
                    // The report start and end columns are kept as raw strings with no parsing.
                    // Whatever format the database holds passes through unchanged and can never
                    // throw here; interpreting it is left to the code that reads the model.
                    if ("" != rows["Stopreportstarttime"].ToString())
                    {
                        dbModel.Stopreportstarttime = rows["Stopreportstarttime"].ToString();
                    }
                    if ("" != rows["Stopreportendestime"].ToString())
                    {
                        dbModel.Stopreportendestime = rows["Stopreportendestime"].ToString();
                    }
                    // The four counter columns that follow are each parsed as int. If one of them
                    // were stored as a bit column, its ToString() would give "True" or "False",
                    // which int.Parse rejects, so these columns need numeric storage.
                    if ("" != rows["StopDelivered"].ToString())
                    {
                        dbModel.StopDelivered = int.Parse(rows["StopDelivered"].ToString());
                    }
                    if ("" != rows["StopUNDelivered"].ToString())
                    {
                        dbModel.StopUNDelivered = int.Parse(rows["StopUNDelivered"].ToString());
                    }
                    if ("" != rows["StopSUDelivered"].ToString())
                    {
                        dbModel.StopSUDelivered = int.Parse(rows["StopSUDelivered"].ToString());
                    }
                    // The NOStatus column is parsed like the three before it. An empty cell leaves
                    // the property at its default, which cannot be told apart afterwards from a
                    // stored zero if that default is zero.
                    if ("" != rows["StopNOStatus"].ToString())
                    {
                        dbModel.StopNOStatus = int.Parse(rows["StopNOStatus"].ToString());
                    }
                    // String columns are copied verbatim with no trimming or case change, so
                    // leading or trailing spaces stored in the database stay in the model.
                    if ("" != rows["StopDeliveredStr"].ToString())
                    {
                        dbModel.StopDeliveredStr = rows["StopDeliveredStr"].ToString();
                    }
                    if ("" != rows["StopSUDeliveredStr"].ToString())
                    {
                        dbModel.StopSUDeliveredStr = rows["StopSUDeliveredStr"].ToString();
                    }
                    if ("" != rows["StopUNDeliveredStr"].ToString())
                    {
                        dbModel.StopUNDeliveredStr = rows["StopUNDeliveredStr"].ToString();
                    }
                    // The RandomStart and RandomBig values are parsed independently. Nothing here
                    // checks how one relates to the other; for example, 50 and 10 are both stored
                    // as given.
                    if ("" != rows["StopRandomStart"].ToString())
                    {
                        dbModel.StopRandomStart = int.Parse(rows["StopRandomStart"].ToString());
                    }
                    if ("" != rows["StopRandomBig"].ToString())
                    {
                        dbModel.StopRandomBig = int.Parse(rows["StopRandomBig"].ToString());
                    }
                    // TaskNum is parsed with no range check, so negative numbers and zero are
                    // stored as they are.
                    if ("" != rows["StopTaskNum"].ToString())
                    {
                        dbModel.StopTaskNum = int.Parse(rows["StopTaskNum"].ToString());
                    }
                    // The user, task and interface identifiers of each group are kept as strings,
                    // while the userid at the end of the row is parsed as int. Non-numeric or
                    // multi-value text in these columns survives unchanged.
                    if ("" != rows["StopUserID"].ToString())
                    {
                        dbModel.StopUserID = rows["StopUserID"].ToString();
                    }
                    if ("" != rows["StopTaskID"].ToString())
                    {
                        dbModel.StopTaskID = rows["StopTaskID"].ToString();
                    }
                    if ("" != rows["StopInterfaceID"].ToString())
                    {
                        dbModel.StopInterfaceID = rows["StopInterfaceID"].ToString();
                    }
                    // MobileRepeatSleepTime is stored as the parsed integer only; no unit is
                    // applied or converted in this method.
                    if ("" != rows["StopMobileRepeatSleepTime"].ToString())
                    {
                        dbModel.StopMobileRepeatSleepTime = int.Parse(rows["StopMobileRepeatSleepTime"].ToString());
                    }
                    // The submitfailed, reportsuccess and reportfailed columns are three separate
                    // int parses. A failure in the first one leaves the other two, and every
                    // column after them, unset.
                    if ("" != rows["Stopsubmitfailed"].ToString())
                    {
                        dbModel.Stopsubmitfailed = int.Parse(rows["Stopsubmitfailed"].ToString());
                    }
                    if ("" != rows["Stopreportsuccess"].ToString())
                    {
                        dbModel.Stopreportsuccess = int.Parse(rows["Stopreportsuccess"].ToString());
                    }
                    if ("" != rows["Stopreportfailed"].ToString())
                    {
                        dbModel.Stopreportfailed = int.Parse(rows["Stopreportfailed"].ToString());
                    }
                    // TimeType and TimeBones are read as independent integers; this method does
                    // not check that they are consistent with each other.
                    if ("" != rows["StopTimeType"].ToString())
                    {
                        dbModel.StopTimeType = int.Parse(rows["StopTimeType"].ToString());
                    }
                    if ("" != rows["StopTimeBones"].ToString())
                    {
                        dbModel.StopTimeBones = int.Parse(rows["StopTimeBones"].ToString());
                    }
                    // Flags is parsed as a whole int, and no bits are split out here, so all of
                    // the value's interpretation happens in callers.
                    if ("" != rows["StopFlags"].ToString())
                    {
                        dbModel.StopFlags = int.Parse(rows["StopFlags"].ToString());
                    }
                    // The two IsBlack switches are stored as int, not bool. A stored 2 is kept as
                    // 2, because nothing limits them to 0 and 1.
                    if ("" != rows["StopIsBlackUsed"].ToString())
                    {
                        dbModel.StopIsBlackUsed = int.Parse(rows["StopIsBlackUsed"].ToString());
                    }
                    if ("" != rows["StopIsBlackSegUsed"].ToString())
                    {
                        dbModel.StopIsBlackSegUsed = int.Parse(rows["StopIsBlackSegUsed"].ToString());
                    }
                    // The YD, LT and DX variants of the delivered, undelivered and SU-delivered
                    // strings make nine separate string columns per group, each copied on its own.
                    // An empty variant keeps its default rather than falling back to the
                    // unsuffixed column.
                    if ("" != rows["StopDeliveredStrYD"].ToString())
                    {
                        dbModel.StopDeliveredStrYD = rows["StopDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["StopDeliveredStrLT"].ToString())
                    {
                        dbModel.StopDeliveredStrLT = rows["StopDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["StopDeliveredStrDX"].ToString())
                    {
                        dbModel.StopDeliveredStrDX = rows["StopDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["StopUNDeliveredStrYD"].ToString())
                    {
                        dbModel.StopUNDeliveredStrYD = rows["StopUNDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["StopUNDeliveredStrLT"].ToString())
                    {
                        dbModel.StopUNDeliveredStrLT = rows["StopUNDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["StopUNDeliveredStrDX"].ToString())
                    {
                        // The last three suffixed columns of the Stop block follow. After them,
                        // every Stop property has been attempted, and the next failure can only
                        // affect later groups.
                        dbModel.StopUNDeliveredStrDX = rows["StopUNDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["StopSUDeliveredStrYD"].ToString())
                    {
                        dbModel.StopSUDeliveredStrYD = rows["StopSUDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["StopSUDeliveredStrLT"].ToString())
                    {
                        dbModel.StopSUDeliveredStrLT = rows["StopSUDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["StopSUDeliveredStrDX"].ToString())
                    {
                        dbModel.StopSUDeliveredStrDX = rows["StopSUDeliveredStrDX"].ToString();
                    }
                    // The Finish group repeats the Stop group's columns in the same order and with
                    // the same conversions. A column added to one group's block is not picked up
                    // by the others unless it is added to each block.
                    if ("" != rows["FinishIsUsed"].ToString())
                    {
                        dbModel.FinishIsUsed = int.Parse(rows["FinishIsUsed"].ToString());
                    }
                    if ("" != rows["Finishdealsttime"].ToString())
                    {
                        dbModel.Finishdealsttime = int.Parse(rows["Finishdealsttime"].ToString());
                    }
                    if ("" != rows["Finishdealettime"].ToString())
                    {
                        dbModel.Finishdealettime = int.Parse(rows["Finishdealettime"].ToString());
                    }
                    // As in the Stop block, the Finish report start and end times stay strings,
                    // while the deal start and end values just above are parsed as int.
                    if ("" != rows["Finishreportstarttime"].ToString())
                    {
                        dbModel.Finishreportstarttime = rows["Finishreportstarttime"].ToString();
                    }
                    if ("" != rows["Finishreportendestime"].ToString())
                    {
                        dbModel.Finishreportendestime = rows["Finishreportendestime"].ToString();
                    }
                    if ("" != rows["FinishDelivered"].ToString())
                    {
                        dbModel.FinishDelivered = int.Parse(rows["FinishDelivered"].ToString());
                    }
                    if ("" != rows["FinishUNDelivered"].ToString())
                    {
                        dbModel.FinishUNDelivered = int.Parse(rows["FinishUNDelivered"].ToString());
                    }
                    if ("" != rows["FinishSUDelivered"].ToString())
                    {
                        dbModel.FinishSUDelivered = int.Parse(rows["FinishSUDelivered"].ToString());
                    }
                    if ("" != rows["FinishNOStatus"].ToString())
                    {
                        dbModel.FinishNOStatus = int.Parse(rows["FinishNOStatus"].ToString());
                    }
                    if ("" != rows["FinishDeliveredStr"].ToString())
                    {
                        dbModel.FinishDeliveredStr = rows["FinishDeliveredStr"].ToString();
                    }
                    if ("" != rows["FinishSUDeliveredStr"].ToString())
                    {
                        dbModel.FinishSUDeliveredStr = rows["FinishSUDeliveredStr"].ToString();
                    }
                    if ("" != rows["FinishUNDeliveredStr"].ToString())
                    {
                        dbModel.FinishUNDeliveredStr = rows["FinishUNDeliveredStr"].ToString();
                    }
                    // The Finish random bounds are parsed independently, just like the Stop pair,
                    // with no ordering check between them.
                    if ("" != rows["FinishRandomStart"].ToString())
                    {
                        dbModel.FinishRandomStart = int.Parse(rows["FinishRandomStart"].ToString());
                    }
                    if ("" != rows["FinishRandomBig"].ToString())
                    {
                        dbModel.FinishRandomBig = int.Parse(rows["FinishRandomBig"].ToString());
                    }
                    if ("" != rows["FinishTaskNum"].ToString())
                    {
                        dbModel.FinishTaskNum = int.Parse(rows["FinishTaskNum"].ToString());
                    }
                    if ("" != rows["FinishUserID"].ToString())
                    {
                        dbModel.FinishUserID = rows["FinishUserID"].ToString();
                    }
                    if ("" != rows["FinishTaskID"].ToString())
                    {
                        dbModel.FinishTaskID = rows["FinishTaskID"].ToString();
                    }
                    if ("" != rows["FinishInterfaceID"].ToString())
                    {
                        dbModel.FinishInterfaceID = rows["FinishInterfaceID"].ToString();
                    }
                    // The Finish sleep-time value is a plain int parse; text like "1.5" throws and
                    // leaves the rest of Finish, Others and Koul unset.
                    if ("" != rows["FinishMobileRepeatSleepTime"].ToString())
                    {
                        dbModel.FinishMobileRepeatSleepTime = int.Parse(rows["FinishMobileRepeatSleepTime"].ToString());
                    }
                    if ("" != rows["Finishsubmitfailed"].ToString())
                    {
                        dbModel.Finishsubmitfailed = int.Parse(rows["Finishsubmitfailed"].ToString());
                    }
                    if ("" != rows["Finishreportsuccess"].ToString())
                    {
                        dbModel.Finishreportsuccess = int.Parse(rows["Finishreportsuccess"].ToString());
                    }
                    if ("" != rows["Finishreportfailed"].ToString())
                    {
                        dbModel.Finishreportfailed = int.Parse(rows["Finishreportfailed"].ToString());
                    }
                    if ("" != rows["FinishTimeType"].ToString())
                    {
                        dbModel.FinishTimeType = int.Parse(rows["FinishTimeType"].ToString());
                    }
                    if ("" != rows["FinishTimeBones"].ToString())
                    {
                        dbModel.FinishTimeBones = int.Parse(rows["FinishTimeBones"].ToString());
                    }
                    if ("" != rows["FinishFlags"].ToString())
                    {
                        dbModel.FinishFlags = int.Parse(rows["FinishFlags"].ToString());
                    }
                    if ("" != rows["FinishIsBlackUsed"].ToString())
                    {
                        dbModel.FinishIsBlackUsed = int.Parse(rows["FinishIsBlackUsed"].ToString());
                    }
                    if ("" != rows["FinishIsBlackSegUsed"].ToString())
                    {
                        dbModel.FinishIsBlackSegUsed = int.Parse(rows["FinishIsBlackSegUsed"].ToString());
                    }
                    // The Finish suffixed strings mirror the Stop ones, nine copies with no
                    // fallback between variants.
                    if ("" != rows["FinishDeliveredStrYD"].ToString())
                    {
                        dbModel.FinishDeliveredStrYD = rows["FinishDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["FinishDeliveredStrLT"].ToString())
                    {
                        dbModel.FinishDeliveredStrLT = rows["FinishDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["FinishDeliveredStrDX"].ToString())
                    {
                        dbModel.FinishDeliveredStrDX = rows["FinishDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["FinishUNDeliveredStrYD"].ToString())
                    {
                        dbModel.FinishUNDeliveredStrYD = rows["FinishUNDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["FinishUNDeliveredStrLT"].ToString())
                    {
                        dbModel.FinishUNDeliveredStrLT = rows["FinishUNDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["FinishUNDeliveredStrDX"].ToString())
                    {
                        dbModel.FinishUNDeliveredStrDX = rows["FinishUNDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["FinishSUDeliveredStrYD"].ToString())
                    {
                        dbModel.FinishSUDeliveredStrYD = rows["FinishSUDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["FinishSUDeliveredStrLT"].ToString())
                    {
                        dbModel.FinishSUDeliveredStrLT = rows["FinishSUDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["FinishSUDeliveredStrDX"].ToString())
                    {
                        dbModel.FinishSUDeliveredStrDX = rows["FinishSUDeliveredStrDX"].ToString();
                    }
                    // The Others group is the third copy of the same column set. Because mapping
                    // runs top to bottom, a bad value in any Stop or Finish column leaves every
                    // Others property at its default.
                    if ("" != rows["OthersIsUsed"].ToString())
                    {
                        dbModel.OthersIsUsed = int.Parse(rows["OthersIsUsed"].ToString());
                    }
                    if ("" != rows["Othersdealsttime"].ToString())
                    {
                        dbModel.Othersdealsttime = int.Parse(rows["Othersdealsttime"].ToString());
                    }
                    if ("" != rows["Othersdealettime"].ToString())
                    {
                        dbModel.Othersdealettime = int.Parse(rows["Othersdealettime"].ToString());
                    }
                    // The Others report start and end columns are strings and cannot fail to
                    // convert; only a missing column would stop the mapping here.
                    if ("" != rows["Othersreportstarttime"].ToString())
                    {
                        dbModel.Othersreportstarttime = rows["Othersreportstarttime"].ToString();
                    }
                    if ("" != rows["Othersreportendestime"].ToString())
                    {
                        dbModel.Othersreportendestime = rows["Othersreportendestime"].ToString();
                    }
                    if ("" != rows["OthersDelivered"].ToString())
                    {
                        dbModel.OthersDelivered = int.Parse(rows["OthersDelivered"].ToString());
                    }
                    if ("" != rows["OthersUNDelivered"].ToString())
                    {
                        dbModel.OthersUNDelivered = int.Parse(rows["OthersUNDelivered"].ToString());
                    }
                    if ("" != rows["OthersSUDelivered"].ToString())
                    {
                        dbModel.OthersSUDelivered = int.Parse(rows["OthersSUDelivered"].ToString());
                    }
                    if ("" != rows["OthersNOStatus"].ToString())
                    {
                        dbModel.OthersNOStatus = int.Parse(rows["OthersNOStatus"].ToString());
                    }
                    if ("" != rows["OthersDeliveredStr"].ToString())
                    {
                        dbModel.OthersDeliveredStr = rows["OthersDeliveredStr"].ToString();
                    }
                    if ("" != rows["OthersSUDeliveredStr"].ToString())
                    {
                        dbModel.OthersSUDeliveredStr = rows["OthersSUDeliveredStr"].ToString();
                    }
                    if ("" != rows["OthersUNDeliveredStr"].ToString())
                    {
                        dbModel.OthersUNDeliveredStr = rows["OthersUNDeliveredStr"].ToString();
                    }
                    // The Others random bounds follow the same independent-parse rule as the
                    // earlier groups.
                    if ("" != rows["OthersRandomStart"].ToString())
                    {
                        dbModel.OthersRandomStart = int.Parse(rows["OthersRandomStart"].ToString());
                    }
                    if ("" != rows["OthersRandomBig"].ToString())
                    {
                        dbModel.OthersRandomBig = int.Parse(rows["OthersRandomBig"].ToString());
                    }
                    if ("" != rows["OthersTaskNum"].ToString())
                    {
                        dbModel.OthersTaskNum = int.Parse(rows["OthersTaskNum"].ToString());
                    }
                    if ("" != rows["OthersUserID"].ToString())
                    {
                        dbModel.OthersUserID = rows["OthersUserID"].ToString();
                    }
                    if ("" != rows["OthersTaskID"].ToString())
                    {
                        dbModel.OthersTaskID = rows["OthersTaskID"].ToString();
                    }
                    if ("" != rows["OthersInterfaceID"].ToString())
                    {
                        dbModel.OthersInterfaceID = rows["OthersInterfaceID"].ToString();
                    }
                    // The Others integer columns from here to IsBlackSegUsed all use int.Parse, so
                    // any one of them can end the mapping.
                    if ("" != rows["OthersMobileRepeatSleepTime"].ToString())
                    {
                        dbModel.OthersMobileRepeatSleepTime = int.Parse(rows["OthersMobileRepeatSleepTime"].ToString());
                    }
                    if ("" != rows["Otherssubmitfailed"].ToString())
                    {
                        dbModel.Otherssubmitfailed = int.Parse(rows["Otherssubmitfailed"].ToString());
                    }
                    if ("" != rows["Othersreportsuccess"].ToString())
                    {
                        dbModel.Othersreportsuccess = int.Parse(rows["Othersreportsuccess"].ToString());
                    }
                    if ("" != rows["Othersreportfailed"].ToString())
                    {
                        dbModel.Othersreportfailed = int.Parse(rows["Othersreportfailed"].ToString());
                    }
                    if ("" != rows["OthersTimeType"].ToString())
                    {
                        dbModel.OthersTimeType = int.Parse(rows["OthersTimeType"].ToString());
                    }
                    if ("" != rows["OthersTimeBones"].ToString())
                    {
                        dbModel.OthersTimeBones = int.Parse(rows["OthersTimeBones"].ToString());
                    }
                    if ("" != rows["OthersFlags"].ToString())
                    {
                        dbModel.OthersFlags = int.Parse(rows["OthersFlags"].ToString());
                    }
                    if ("" != rows["OthersIsBlackUsed"].ToString())
                    {
                        dbModel.OthersIsBlackUsed = int.Parse(rows["OthersIsBlackUsed"].ToString());
                    }
                    if ("" != rows["OthersIsBlackSegUsed"].ToString())
                    {
                        dbModel.OthersIsBlackSegUsed = int.Parse(rows["OthersIsBlackSegUsed"].ToString());
                    }
                    // The Others suffixed strings are copied as stored, each one separately.
                    if ("" != rows["OthersDeliveredStrYD"].ToString())
                    {
                        dbModel.OthersDeliveredStrYD = rows["OthersDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["OthersDeliveredStrLT"].ToString())
                    {
                        dbModel.OthersDeliveredStrLT = rows["OthersDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["OthersDeliveredStrDX"].ToString())
                    {
                        dbModel.OthersDeliveredStrDX = rows["OthersDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["OthersUNDeliveredStrYD"].ToString())
                    {
                        dbModel.OthersUNDeliveredStrYD = rows["OthersUNDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["OthersUNDeliveredStrLT"].ToString())
                    {
                        dbModel.OthersUNDeliveredStrLT = rows["OthersUNDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["OthersUNDeliveredStrDX"].ToString())
                    {
                        dbModel.OthersUNDeliveredStrDX = rows["OthersUNDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["OthersSUDeliveredStrYD"].ToString())
                    {
                        dbModel.OthersSUDeliveredStrYD = rows["OthersSUDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["OthersSUDeliveredStrLT"].ToString())
                    {
                        dbModel.OthersSUDeliveredStrLT = rows["OthersSUDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["OthersSUDeliveredStrDX"].ToString())
                    {
                        dbModel.OthersSUDeliveredStrDX = rows["OthersSUDeliveredStrDX"].ToString();
                    }
                    // The Koul group is the fourth and last copy of the group columns. It is read
                    // after the other three groups, so it is the first to lose values when an
                    // earlier column fails.
                    if ("" != rows["KoulIsUsed"].ToString())
                    {
                        dbModel.KoulIsUsed = int.Parse(rows["KoulIsUsed"].ToString());
                    }
                    if ("" != rows["Kouldealsttime"].ToString())
                    {
                        dbModel.Kouldealsttime = int.Parse(rows["Kouldealsttime"].ToString());
                    }
                    if ("" != rows["Kouldealettime"].ToString())
                    {
                        dbModel.Kouldealettime = int.Parse(rows["Kouldealettime"].ToString());
                    }
                    // The Koul report start and end times are raw strings, like those of the other
                    // groups.
                    if ("" != rows["Koulreportstarttime"].ToString())
                    {
                        dbModel.Koulreportstarttime = rows["Koulreportstarttime"].ToString();
                    }
                    if ("" != rows["Koulreportendestime"].ToString())
                    {
                        dbModel.Koulreportendestime = rows["Koulreportendestime"].ToString();
                    }
                    if ("" != rows["KoulDelivered"].ToString())
                    {
                        dbModel.KoulDelivered = int.Parse(rows["KoulDelivered"].ToString());
                    }
                    if ("" != rows["KoulUNDelivered"].ToString())
                    {
                        dbModel.KoulUNDelivered = int.Parse(rows["KoulUNDelivered"].ToString());
                    }
                    if ("" != rows["KoulSUDelivered"].ToString())
                    {
                        dbModel.KoulSUDelivered = int.Parse(rows["KoulSUDelivered"].ToString());
                    }
                    if ("" != rows["KoulNOStatus"].ToString())
                    {
                        dbModel.KoulNOStatus = int.Parse(rows["KoulNOStatus"].ToString());
                    }
                    if ("" != rows["KoulDeliveredStr"].ToString())
                    {
                        dbModel.KoulDeliveredStr = rows["KoulDeliveredStr"].ToString();
                    }
                    if ("" != rows["KoulSUDeliveredStr"].ToString())
                    {
                        dbModel.KoulSUDeliveredStr = rows["KoulSUDeliveredStr"].ToString();
                    }
                    if ("" != rows["KoulUNDeliveredStr"].ToString())
                    {
                        dbModel.KoulUNDeliveredStr = rows["KoulUNDeliveredStr"].ToString();
                    }
                    // The Koul random bounds are parsed with no ordering check; 0 and 0 are stored
                    // as given.
                    if ("" != rows["KoulRandomStart"].ToString())
                    {
                        dbModel.KoulRandomStart = int.Parse(rows["KoulRandomStart"].ToString());
                    }
                    if ("" != rows["KoulRandomBig"].ToString())
                    {
                        dbModel.KoulRandomBig = int.Parse(rows["KoulRandomBig"].ToString());
                    }
                    if ("" != rows["KoulTaskNum"].ToString())
                    {
                        dbModel.KoulTaskNum = int.Parse(rows["KoulTaskNum"].ToString());
                    }
                    if ("" != rows["KoulUserID"].ToString())
                    {
                        dbModel.KoulUserID = rows["KoulUserID"].ToString();
                    }
                    if ("" != rows["KoulTaskID"].ToString())
                    {
                        dbModel.KoulTaskID = rows["KoulTaskID"].ToString();
                    }
                    if ("" != rows["KoulInterfaceID"].ToString())
                    {
                        dbModel.KoulInterfaceID = rows["KoulInterfaceID"].ToString();
                    }
                    // The Koul sleep time and the counters after it follow the same int.Parse
                    // rules as the earlier groups.
                    if ("" != rows["KoulMobileRepeatSleepTime"].ToString())
                    {
                        dbModel.KoulMobileRepeatSleepTime = int.Parse(rows["KoulMobileRepeatSleepTime"].ToString());
                    }
                    if ("" != rows["Koulsubmitfailed"].ToString())
                    {
                        dbModel.Koulsubmitfailed = int.Parse(rows["Koulsubmitfailed"].ToString());
                    }
                    if ("" != rows["Koulreportsuccess"].ToString())
                    {
                        dbModel.Koulreportsuccess = int.Parse(rows["Koulreportsuccess"].ToString());
                    }
                    if ("" != rows["Koulreportfailed"].ToString())
                    {
                        dbModel.Koulreportfailed = int.Parse(rows["Koulreportfailed"].ToString());
                    }
                    if ("" != rows["KoulTimeType"].ToString())
                    {
                        dbModel.KoulTimeType = int.Parse(rows["KoulTimeType"].ToString());
                    }
                    if ("" != rows["KoulTimeBones"].ToString())
                    {
                        dbModel.KoulTimeBones = int.Parse(rows["KoulTimeBones"].ToString());
                    }
                    if ("" != rows["KoulFlags"].ToString())
                    {
                        dbModel.KoulFlags = int.Parse(rows["KoulFlags"].ToString());
                    }
                    if ("" != rows["KoulIsBlackUsed"].ToString())
                    {
                        dbModel.KoulIsBlackUsed = int.Parse(rows["KoulIsBlackUsed"].ToString());
                    }
                    if ("" != rows["KoulIsBlackSegUsed"].ToString())
                    {
                        dbModel.KoulIsBlackSegUsed = int.Parse(rows["KoulIsBlackSegUsed"].ToString());
                    }
                    // The Koul suffixed strings complete the four group blocks; nine string copies
                    // with no fallback.
                    if ("" != rows["KoulDeliveredStrYD"].ToString())
                    {
                        dbModel.KoulDeliveredStrYD = rows["KoulDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["KoulDeliveredStrLT"].ToString())
                    {
                        dbModel.KoulDeliveredStrLT = rows["KoulDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["KoulDeliveredStrDX"].ToString())
                    {
                        dbModel.KoulDeliveredStrDX = rows["KoulDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["KoulUNDeliveredStrYD"].ToString())
                    {
                        dbModel.KoulUNDeliveredStrYD = rows["KoulUNDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["KoulUNDeliveredStrLT"].ToString())
                    {
                        dbModel.KoulUNDeliveredStrLT = rows["KoulUNDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["KoulUNDeliveredStrDX"].ToString())
                    {
                        dbModel.KoulUNDeliveredStrDX = rows["KoulUNDeliveredStrDX"].ToString();
                    }
                    if ("" != rows["KoulSUDeliveredStrYD"].ToString())
                    {
                        dbModel.KoulSUDeliveredStrYD = rows["KoulSUDeliveredStrYD"].ToString();
                    }
                    if ("" != rows["KoulSUDeliveredStrLT"].ToString())
                    {
                        dbModel.KoulSUDeliveredStrLT = rows["KoulSUDeliveredStrLT"].ToString();
                    }
                    if ("" != rows["KoulSUDeliveredStrDX"].ToString())
                    {
                        dbModel.KoulSUDeliveredStrDX = rows["KoulSUDeliveredStrDX"].ToString();
                    }
                    // The minimum-count columns for all four groups are read together here, after
                    // every group block. A failure anywhere above therefore leaves all four at
                    // their defaults, whichever group it came from.
                    if ("" != rows["StopMinNums"].ToString())
                    {
                        dbModel.StopMinNums = int.Parse(rows["StopMinNums"].ToString());
                    }
                    // Each MinNums value is parsed on its own, and nothing compares it with the
                    // group's TaskNum or counters.
                    if ("" != rows["FinishMinNums"].ToString())
                    {
                        dbModel.FinishMinNums = int.Parse(rows["FinishMinNums"].ToString());
                    }
                    if ("" != rows["KoulMinNums"].ToString())
                    {
                        dbModel.KoulMinNums = int.Parse(rows["KoulMinNums"].ToString());
                    }
                    if ("" != rows["OthersMinNums"].ToString())
                    {
                        dbModel.OthersMinNums = int.Parse(rows["OthersMinNums"].ToString());
                    }
                    // DateTime.Parse reads the text with the current culture. A DateTime cell goes
                    // through its default ToString(), which shows no fractional seconds, so any
                    // sub-second part is lost. Text stored in another culture's date format can
                    // throw FormatException.
                    if ("" != rows["updatetime"].ToString())
                    {
                        dbModel.updatetime = DateTime.Parse(rows["updatetime"].ToString());
                    }
                    // userid is the last column read and is parsed as int, unlike the string user
                    // identifiers inside each group. A non-numeric value throws here only after
                    // every other property has been filled.
                    if ("" != rows["userid"].ToString())
                    {
                        dbModel.userid = int.Parse(rows["userid"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // The catch logs the message, the source, the full ToString() text and finally the
                // exception object, so one failure produces four error entries. Nothing is
                // rethrown, so the caller learns of the failure only from the log or from
                // properties left at their defaults.
                LogsHelper.Error("DataTablesHelper # getTblConfigReporta # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblConfigReporta # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblConfigReporta # {0} ", e.ToString());
                LogsHelper.Error(e);
            }

            // Returns null for a null row. Otherwise it returns the model, complete if every
            // column mapped or partly filled if an exception stopped the mapping partway.
            return dbModel;
        }

        /// <summary> getTblSmsUsers </summary>
        public static TblSmsUsers getTblSmsUsers(DataRow rows)
        {
            // Starts as null like the report mapper: a null row gives null, and any present row
            // gives at least an empty TblSmsUsers.
            TblSmsUsers dbModel = null;

            // In this row, id is the only column parsed as int and createtime the only one parsed
            // as DateTime; every other column is copied as a string. Conversion failures can
            // therefore come only from those two, while a missing column can stop the mapping
            // anywhere.
            try
            {
                if (null != rows)
                {
                    dbModel = new TblSmsUsers();
                    // id is read first. "7" becomes 7, but a non-integer id throws before any
                    // other property is set, and the caller receives an object whose properties
                    // are all defaults.
                    if ("" != rows["id"].ToString())
                    {
                        dbModel.id = int.Parse( rows["id"].ToString());
                    }
                    // A createtime the current culture cannot parse stops the mapping here, and
                    // every later property from clientip to WindowsPassword keeps its default.
                    if ("" != rows["createtime"].ToString())
                    {
                        dbModel.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                    if ("" != rows["clientip"].ToString())
                    {
                        dbModel.clientip = rows["clientip"].ToString();
                    }
                    // Url and AdminUrl are copied as raw strings with no validation or
                    // normalising. A trailing slash or a missing scheme reaches the model just as
                    // it was stored.
                    if ("" != rows["Url"].ToString())
                    {
                        dbModel.Url = rows["Url"].ToString();
                    }
                    if ("" != rows["AdminUrl"].ToString())
                    {
                        dbModel.AdminUrl = rows["AdminUrl"].ToString();
                    }
                    // In this row, userid is kept as a string, while the report and task-deal
                    // mappers parse their userid columns as int, so the same column name has a
                    // different type in each model.
                    if ("" != rows["userid"].ToString())
                    {
                        dbModel.userid = rows["userid"].ToString();
                    }
                    if ("" != rows["account"].ToString())
                    {
                        dbModel.account = rows["account"].ToString();
                    }
                    // The password text is copied into the model exactly as stored, with no change
                    // made by this method.
                    if ("" != rows["password"].ToString())
                    {
                        dbModel.password = rows["password"].ToString();
                    }
                    if ("" != rows["Path"].ToString())
                    {
                        dbModel.Path = rows["Path"].ToString();
                    }
                    // MachineID and CopyID are plain string copies with no format check; an empty
                    // cell leaves each one at its default.
                    if ("" != rows["MachineID"].ToString())
                    {
                        dbModel.MachineID = rows["MachineID"].ToString();
                    }
                    if ("" != rows["CopyID"].ToString())
                    {
                        dbModel.CopyID = rows["CopyID"].ToString();
                    }
                    // Validation is copied as text, and nothing is checked against it in this
                    // method.
                    if ("" != rows["Validation"].ToString())
                    {
                        dbModel.Validation = rows["Validation"].ToString();
                    }
                    // OpenFlag is stored as a string rather than parsed, so flag text such as "1"
                    // or "True" reaches the model unchanged, and callers must interpret it.
                    if ("" != rows["OpenFlag"].ToString())
                    {
                        dbModel.OpenFlag = rows["OpenFlag"].ToString();
                    }
                    // The three Windows columns end the row. Because they come last, any earlier
                    // failure leaves them unset even when their cells hold values.
                    if ("" != rows["WindowsUser"].ToString())
                    {
                        dbModel.WindowsUser = rows["WindowsUser"].ToString();
                    }
                    if ("" != rows["WindowsGroup"].ToString())
                    {
                        dbModel.WindowsGroup = rows["WindowsGroup"].ToString();
                    }
                    if ("" != rows["WindowsPassword"].ToString())
                    {
                        // WindowsPassword, like password, is copied exactly as stored.
                        dbModel.WindowsPassword = rows["WindowsPassword"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                // The same four-entry logging as in the report mapper. The method name in each
                // prefix shows which mapper failed.
                LogsHelper.Error("DataTablesHelper # getTblSmsUsers # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblSmsUsers # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblSmsUsers # {0} ", e.ToString());
                LogsHelper.Error(e);
            }

            // Returns null, a complete user, or a user filled up to the failing column, following
            // the same rule as the report mapper.
            return dbModel;
        }

        /// <summary>
        /// 得到任务处理记录
        /// </summary>
        /// <param name="rows">DataRow</param>
        /// <returns></returns>
        public static TblSmsTaskDeals getTblSmsTaskDealss(DataRow rows)
        {
            // Starts as null so that a null row returns null. This mapper reads seven columns in
            // the same check-then-assign pattern as the two above.
            TblSmsTaskDeals dbModel = null;
            try
            {
                // A null row skips mapping and returns null without logging.
                if (null != rows)
                {
                    dbModel = new TblSmsTaskDeals();
                    // A NULL or empty id leaves the default, and a non-integer id throws before
                    // taskid is read.
                    if ("" != rows["id"].ToString())
                    {
                        dbModel.id = int.Parse( rows["id"].ToString());
                    }
                    if ("" != rows["taskid"].ToString())
                    {
                        // taskid is kept as a string, while tasktype and dealflags below are
                        // parsed as int, so a task id such as "A12" is accepted here without
                        // error.
                        dbModel.taskid = rows["taskid"].ToString();
                    }
                    if ("" != rows["tasktype"].ToString())
                    {
                        // tasktype and dealflags are parsed with no range check, so any Int32
                        // value, including negatives, is stored.
                        dbModel.tasktype = int.Parse(rows["tasktype"].ToString());
                    }
                    if ("" != rows["dealflags"].ToString())
                    {
                        dbModel.dealflags = int.Parse(rows["dealflags"].ToString());
                    }
                    if ("" != rows["descs"].ToString())
                    {
                        // descs is free text copied as stored; its length is not checked here.
                        dbModel.descs = rows["descs"].ToString();
                    }
                    if ("" != rows["userid"].ToString())
                    {
                        // userid is parsed as int here, which matches the report mapper but not
                        // the SMS user mapper.
                        dbModel.userid = int.Parse(rows["userid"].ToString());
                    }
                    if ("" != rows["createtime"].ToString())
                    {
                        // createtime is the last column. A parse failure here still returns an
                        // object with every earlier field set, and the culture and
                        // fractional-second rules are the same as for updatetime in the report
                        // mapper.
                        dbModel.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // The same four error entries as the other two mappers, with nothing rethrown.
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskDealss # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskDealss # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getTblSmsTaskDealss # {0} ", e.ToString());
                LogsHelper.Error(e);
            }

            // Returns null for a null row, otherwise the task-deal model, which may be only partly
            // filled after a logged exception.
            return dbModel;
        }
    }
}
