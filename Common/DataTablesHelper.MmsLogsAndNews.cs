/*
 * Turns one DataRow at a time into a model object for tables of segment settings, MMS send logs,
 * parent MMS tasks, SMS repush requests, news tips and a demo table. Each converter returns null
 * for a null row; otherwise it creates the model first and then copies columns one by one. Numbers
 * go through int.Parse and timestamps through DateTime.Parse, and a column whose text is empty is
 * skipped so the property keeps its default. A missing column or unparsable value jumps to the
 * catch, which writes four log entries through LogsHelper and does not rethrow. The model was
 * already created at that point, so the caller gets a partly filled object rather than null and
 * cannot tell a failed conversion from a row with blanks by the return value alone.
 */
using System;
using System.Data;
using Model;


namespace Common
{
    public partial class DataTablesHelper
    {
        #region 转换表到model
        /// <summary>
        /// 获取表格数据转换为model---TblConfigSegsorts
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblConfigSegsorts getTblConfigSegsorts(DataRow rows)
        {
            // Stays null only when rows is null. Once the object is built below, even a failed
            // conversion returns it with just the columns copied before the failure.
            TblConfigSegsorts result = null;
            try
            {
                if (rows != null)
                {
                    result = new TblConfigSegsorts();

                    // A DBNull value prints as an empty string, so a NULL column and an empty text
                    // column are both skipped here. The property keeps whatever default the model
                    // gives it.
                    if (rows["whiteContent"].ToString() != "")
                    {
                        result.whiteContent = rows["whiteContent"].ToString();
                    }
                    // int.Parse throws on text such as "12.0" or a value outside the Int32 range.
                    // That jumps to the catch and leaves every later column, userid through
                    // createtime, unset.
                    if (rows["id"].ToString() != "")
                    {
                        result.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        result.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["UpdateTime"].ToString() != "")
                    {
                        // If the column holds a DateTime, its ToString and DateTime.Parse both use
                        // the current culture, so the round trip matches. A text column must hold
                        // a format that culture accepts.
                        result.UpdateTime = DateTime.Parse(rows["UpdateTime"].ToString());
                    }
                    // The three forceInterface columns are checked independently, so an empty one
                    // leaves only its own property at the default.
                    if (rows["forceInterfaceYD"].ToString() != "")
                    {
                        result.forceInterfaceYD = int.Parse(rows["forceInterfaceYD"].ToString());
                    }
                    if (rows["forceInterfaceLT"].ToString() != "")
                    {
                        result.forceInterfaceLT = int.Parse(rows["forceInterfaceLT"].ToString());
                    }
                    if (rows["forceInterfaceDX"].ToString() != "")
                    {
                        result.forceInterfaceDX = int.Parse(rows["forceInterfaceDX"].ToString());
                    }

                    if (rows["createuserid"].ToString() != "")
                    {
                        result.createuserid = int.Parse(rows["createuserid"].ToString());
                    }
                    if (rows["createtime"].ToString() != "")
                    {
                        result.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Each failure is logged four times: the message, the source, the full text with
                // stack trace, then the exception object. The exception is swallowed, so callers
                // see no error.
                LogsHelper.Error("DataTablesHelper # getTblConfigSegsorts # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblConfigSegsorts # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblConfigSegsorts # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            // Null for a null row; otherwise the object with whatever columns were copied before
            // any failure.
            return result;
        }
        #endregion

        #region 获取表格数据转换为model---mmslog
        /// <summary>
        /// Maps one MMS send-log row to an mmslog. It follows the same null-row, empty-column and
        /// swallowed-exception rules as the converter above.
        /// </summary>
        public static mmslog getmmslogs(DataRow rows)
        {
            mmslog result = null;
            try
            {
                if (rows != null)
                {
                    result = new mmslog();

                    // These three strings are copied without the empty check, so a NULL column
                    // becomes an empty string rather than the property default. A missing column
                    // here throws before any other field is set.
                    result.MMsID        = rows["MMsID"].ToString();
                    result.TaskName     = rows["TaskName"].ToString();
                    result.Mobile       = rows["Mobile"].ToString();

                    if (rows["TaskID"].ToString() != "")
                    {
                        result.TaskID = int.Parse(rows["TaskID"].ToString());
                    }
                    if (rows["SendTime"].ToString() != "")
                    {
                        result.SendTime = DateTime.Parse(rows["SendTime"].ToString());
                    }
                    if (rows["Status"].ToString() != "")
                    {
                        result.Status = int.Parse(rows["Status"].ToString());
                    }
                    if (rows["DeliverTime"].ToString() != "")
                    {
                        result.DeliverTime = DateTime.Parse(rows["DeliverTime"].ToString());
                    }
                    if (rows["UserID"].ToString() != "")
                    {
                        result.UserID = int.Parse(rows["UserID"].ToString());
                    }
                    if (rows["InterfaceID"].ToString() != "")
                    {
                        result.InterfaceID = int.Parse(rows["InterfaceID"].ToString());
                    }
                    // Both error codes are copied as raw text with no empty check. NULL gives an
                    // empty string.
                    result.SubmitErrorCode = rows["SubmitErrorCode"].ToString();
                    result.ReportErrorCode = rows["ReportErrorCode"].ToString();
                    if (rows["dealflags"].ToString() != "")
                    {
                        result.dealflags = int.Parse(rows["dealflags"].ToString());
                    }
                    if (rows["isdeal"].ToString() != "")
                    {
                        result.isdeal = int.Parse(rows["isdeal"].ToString());
                    }
                    if (rows["ActualCount"].ToString() != "")
                    {
                        result.ActualCount = int.Parse(rows["ActualCount"].ToString());
                    }
                    if (rows["mobilearea"].ToString() != "")
                    {
                        result.mobilearea = rows["mobilearea"].ToString();
                    }
                    // The ID column is kept as a string in Id and is not parsed to an integer.
                    if (rows["ID"].ToString() != "")
                    {
                        result.Id = rows["ID"].ToString();
                    }
                    if (rows["WeekIndex"].ToString() != "")
                    {
                        result.WeekIndex = rows["WeekIndex"].ToString();
                    }


                }
            }
            catch (Exception ex)
            {
                // Same four-entry logging as above, tagged with this method's name so the failing
                // converter can be found in the log.
                LogsHelper.Error("DataTablesHelper # getmmslogs # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getmmslogs # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getmmslogs # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            return result;
        }
        /// <summary>
        /// Maps a parent MMS task row, which carries file paths, mobile lists, counters and flags.
        /// Columns are copied in the order written, so a bad value in an early column such as
        /// TaskID or CreateTime leaves every field after it unset.
        /// </summary>
        public static parentmmstask getParentmmstasks(DataRow rows)
        {
            parentmmstask result = null;
            try
            {
                if (rows != null)
                {
                    result = new parentmmstask();

                    if (rows["TaskID"].ToString() != "")
                    {
                        result.TaskID = int.Parse(rows["TaskID"].ToString());
                    }
                    result.TaskName = rows["TaskName"].ToString();
                    result.NoFilePath = rows["NoFilePath"].ToString();
                    result.MMFilePath = rows["MMFilePath"].ToString();

                    if (rows["CreateTime"].ToString() != "")
                    {
                        result.CreateTime = DateTime.Parse(rows["CreateTime"].ToString());
                    }
                    // The three mobile-list columns are copied as raw text, not split or
                    // validated. NULL gives an empty string.
                    result.CmMobiles = rows["CmMobiles"].ToString();
                    result.CuMobiles = rows["CuMobiles"].ToString();
                    result.CtMobiles = rows["CtMobiles"].ToString();
                    if (rows["Status"].ToString() != "")
                    {
                        result.Status = int.Parse(rows["Status"].ToString());
                    }
                    if (rows["TotalCount"].ToString() != "")
                    {
                        result.TotalCount = int.Parse(rows["TotalCount"].ToString());
                    }
                    if (rows["AtTime"].ToString() != "")
                    {
                        result.AtTime = DateTime.Parse(rows["AtTime"].ToString());
                    }
                    if (rows["Cmnum"].ToString() != "")
                    {
                        result.Cmnum = int.Parse(rows["Cmnum"].ToString());
                    }
                    if (rows["Cunum"].ToString() != "")
                    {
                        result.Cunum = int.Parse(rows["Cunum"].ToString());
                    }
                    if (rows["Ctnum"].ToString() != "")
                    {
                        result.Ctnum = int.Parse(rows["Ctnum"].ToString());
                    }
                    // ErrMobiles and DeductMobiles are plain text copies, while their counts
                    // Errnum and DeductNum are parsed separately. The code does not check that a
                    // list and its count agree.
                    result.ErrMobiles = rows["ErrMobiles"].ToString();
                    if (rows["Errnum"].ToString() != "")
                    {
                        result.Errnum = int.Parse(rows["Errnum"].ToString());
                    }
                    result.DeductMobiles = rows["DeductMobiles"].ToString();
                    if (rows["DeductNum"].ToString() != "")
                    {
                        result.DeductNum = int.Parse(rows["DeductNum"].ToString());
                    }
                    result.MMFileRelativePath = rows["MMFileRelativePath"].ToString();
                    result.NoFileRelativePath = rows["NoFileRelativePath"].ToString();
                    result.account   = rows["account"].ToString();
                    result.RealName  = rows["RealName"].ToString();
                    if (rows["MMSSize"].ToString() != "")
                    {
                        result.MMSSize = int.Parse(rows["MMSSize"].ToString());
                    }
                    if (rows["Success"].ToString() != "")
                    {
                        result.Success = int.Parse(rows["Success"].ToString());
                    }
                    if (rows["UserID"].ToString() != "")
                    {
                        result.UserID = int.Parse(rows["UserID"].ToString());
                    }
                    if (rows["ReturnSuccess"].ToString() != "")
                    {
                        result.ReturnSuccess = int.Parse(rows["ReturnSuccess"].ToString());
                    }
                    if (rows["ReturnFail"].ToString() != "")
                    {
                        result.ReturnFail = int.Parse(rows["ReturnFail"].ToString());
                    }
                    if (rows["NoReturn"].ToString() != "")
                    {
                        result.NoReturn = int.Parse(rows["NoReturn"].ToString());
                    }
                    if (rows["IsStats"].ToString() != "")
                    {
                        result.IsStats = int.Parse(rows["IsStats"].ToString());
                    }
                    result.Mobiles = rows["Mobiles"].ToString();
                    if (rows["Priority"].ToString() != "")
                    {
                        result.Priority = int.Parse(rows["Priority"].ToString());
                    }
                    // The column is looked up as remark but stored in Remark. Like every lookup
                    // here, a missing column throws and stops the copy at this point.
                    result.Remark = rows["remark"].ToString();
                    if (rows["IsMakeStatus"].ToString() != "")
                    {
                        result.IsMakeStatus = int.Parse(rows["IsMakeStatus"].ToString());
                    }
                    // The IsAudit column fills the lowercase isaudit property, and the ismms
                    // column fills Ismms. Column and property names differ in case in these two
                    // spots.
                    if (rows["IsAudit"].ToString() != "")
                    {
                        result.isaudit = int.Parse(rows["IsAudit"].ToString());
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        result.Ismms = int.Parse(rows["ismms"].ToString());
                    }

                    // StatusFilePath has no empty check, so a NULL column gives an empty string.
                    result.StatusFilePath = rows["StatusFilePath"].ToString();


                    // isread and issend are the last fields copied, so any earlier failure leaves
                    // both at their defaults.
                    if (rows["isread"].ToString() != "")
                    {
                        result.isread = int.Parse(rows["isread"].ToString());
                    }
                    if (rows["issend"].ToString() != "")
                    {
                        result.issend = int.Parse(rows["issend"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getParentmmstasks # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getParentmmstasks # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getParentmmstasks # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            // Either null or the task object, possibly only partly filled if the catch ran.
            return result;
        }

        #endregion

        #region 转换表到model
        /// <summary>
        /// 获取表格数据转换为model---TblSmsLogRepush
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblSmsLogRepush getTblSmsLogRepushs(DataRow rows)
        {
            // Maps an SMS repush request row to TblSmsLogRepush under the same rules. A null row
            // gives null, and a failure returns the partial object.
            TblSmsLogRepush result = null;
            try
            {
                if (rows != null)
                {
                    result = new TblSmsLogRepush();
                    if (rows["id"].ToString() != "")
                    {
                        result.id = int.Parse(rows["id"].ToString());
                    }

                    if (rows["InterfaceID"].ToString() != "")
                    {
                        result.InterfaceID = int.Parse(rows["InterfaceID"].ToString());
                    }
                    if (rows["UserID"].ToString() != "")
                    {
                        result.UserID = int.Parse(rows["UserID"].ToString());
                    }
                    if (rows["TaskID"].ToString() != "")
                    {
                        result.TaskID = int.Parse(rows["TaskID"].ToString());
                    }

                    // The two time-range columns stay as strings and are copied only when
                    // non-empty. CreateTime below is parsed to a DateTime, so it must hold a
                    // format the current culture accepts.
                    if (rows["AddTimeSt"].ToString() != "")
                    {
                        result.AddTimeSt = rows["AddTimeSt"].ToString();
                    }
                    if (rows["AddTimeEt"].ToString() != "")
                    {
                        result.AddTimeEt = rows["AddTimeEt"].ToString();
                    }
                    if (rows["CreateUserID"].ToString() != "")
                    {
                        result.CreateUserID = int.Parse(rows["CreateUserID"].ToString());
                    }
                    if (rows["CreateTime"].ToString() != "")
                    {
                        result.CreateTime = DateTime.Parse(rows["CreateTime"].ToString());
                    }
                    // Isdeals is the last field set, so it is left at its default whenever any
                    // earlier column fails to parse.
                    if (rows["Isdeals"].ToString() != "")
                    {
                        result.Isdeals = int.Parse(rows["Isdeals"].ToString());
                    }

                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed as in the other converters.
                LogsHelper.Error("DataTablesHelper # getTblSmsLogRepushs # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblSmsLogRepushs # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblSmsLogRepushs # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            return result;
        } 
        #endregion

        /// <summary>
        /// 获取表格数据转换为model---TblNewsTips
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblNewsTips getTblNewsTips(DataRow rows)
        {
            // Maps a news tip row to TblNewsTips, with the same null-row and swallowed-exception
            // behaviour.
            TblNewsTips result = null;
            try
            {
                if (rows != null)
                {
                    result = new TblNewsTips();
                    if (rows["newid"].ToString() != "")
                    {
                        result.newid = int.Parse(rows["newid"].ToString());
                    }
                    // title and content are strings but still go through the empty check. A NULL
                    // or empty column leaves the model default instead of an empty string, which
                    // differs from the unchecked string copies in getmmslogs.
                    if (rows["title"].ToString() != "")
                    {
                        result.title = rows["title"].ToString();
                    }
                    if (rows["content"].ToString() != "")
                    {
                        result.content = rows["content"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        result.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["optuserid"].ToString() != "")
                    {
                        result.optuserid = int.Parse(rows["optuserid"].ToString());
                    }

                    if (rows["createtime"].ToString() != "")
                    {
                        result.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                    // issees is parsed with int.Parse, so only whole-number text is accepted.
                    // Anything else sends control to the catch with the other fields already set.
                    if (rows["issees"].ToString() != "")
                    {
                        result.issees = int.Parse(rows["issees"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getTblNewsTips # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblNewsTips # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblNewsTips # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// 获取表格数据转换为model---TblDemo
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblDemo getTblDemos(DataRow rows)
        {
            // No columns are read at all. The result is null for a null row, or a fresh TblDemo
            // holding only its default values.
            TblDemo result = null;
            try
            {
                if (rows != null)
                {
                    // The try block here guards only the constructor call. The catch logs in the
                    // same four-entry format as the other converters.
                    result = new TblDemo();
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getTblDemos # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getTblDemos # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getTblDemos # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }

            return result;
        }
    }
}
