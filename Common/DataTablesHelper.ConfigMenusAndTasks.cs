/*
 * Maps single ADO.NET DataRow records onto model objects for system configuration, menus,
 * user-to-menu links, report-status settings, resend records and parent tasks. Each method returns
 * null for a null row. Otherwise it creates the model and copies each column whose string form is
 * non-empty, so both DBNull and empty text are skipped. Numeric columns go through int.Parse, time
 * columns through DateTime.Parse, and many fields get fixed defaults when their column is empty.
 * Any exception, such as a missing column or an unparseable value, is caught and logged through
 * LogsHelper.Error, and the partly filled object is returned. The methods share no state and can
 * be called in any order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Common
{
    /// <summary>
    /// 数据表转对象类
    /// </summary>
    public partial class DataTablesHelper
    {
        /// <summary>
        /// Builds a Model.config from one configuration row by reading its columns in a fixed
        /// order. If any read throws (say maxWhiteNum holds "abc"), the fields before it are
        /// already set and every later field keeps the model's own initial value. The caller still
        /// receives that object. Only a null row yields null, so a failed read cannot be told apart
        /// from a good one by the return value alone.
        /// </summary>
        public static Model.config getconfigall(DataRow rows)
        {
            // Stays null only when rows is null; every other path returns the object created
            // below.
            Model.config config = null;
            try
            {
                if (rows != null)
                {
                    config = new Model.config();
                    // DataRow values are objects, and DBNull.ToString() gives an empty string, so
                    // this one test skips both SQL NULL and empty text before int.Parse, which
                    // would throw on "". For example, status "2" gives 2, while NULL leaves status
                    // at its initial value.
                    if (rows["status"].ToString() != "")
                    {
                        config.status = int.Parse(rows["status"].ToString());
                    }
                    if (rows["amtime"].ToString() != "")
                    {
                        // DateTime.Parse reads the text with the current culture, so the stored
                        // form must match the server's date format. A value it cannot read throws
                        // here, and none of the later columns are mapped.
                        config.amtime = DateTime.Parse(rows["amtime"].ToString());
                    }
                    if (rows["pmtime"].ToString() != "")
                    {
                        config.pmtime = DateTime.Parse(rows["pmtime"].ToString());
                    }
                    // auditType and dfAuditType accept any integer text, including negatives. No
                    // range check is made on these or on the flags that follow.
                    if (rows["auditType"].ToString() != "")
                    {
                        config.auditType = int.Parse(rows["auditType"].ToString());
                    }

                    if (rows["dfAuditType"].ToString() != "")
                    {
                        config.dfAuditType = int.Parse(rows["dfAuditType"].ToString());
                    }

                    // These flags have no else branch, so an empty column leaves Model.config's
                    // initial value rather than a chosen default.
                    if (rows["iscollectwhite"].ToString() != "")
                    {
                        config.iscollectwhite = int.Parse(rows["iscollectwhite"].ToString());
                    }

                    if (rows["isusewhite"].ToString() != "")
                    {
                        config.isusewhite = int.Parse(rows["isusewhite"].ToString());
                    }

                    if (rows["isAlarmSmsSendOnce"].ToString() != "")
                    {
                        config.isAlarmSmsSendOnce = int.Parse(rows["isAlarmSmsSendOnce"].ToString());
                    }

                    if (rows["ismms"].ToString() != "")
                    {
                        config.ismms = int.Parse(rows["ismms"].ToString());
                    }

                    // smslongs is the first field with a fallback: an empty or NULL column gives
                    // 300. A stored "0" parses to 0 and is kept, because only the empty string
                    // triggers the fallback.
                    if (rows["smslongs"].ToString() != "")
                    {
                        config.smslongs = int.Parse(rows["smslongs"].ToString());
                    }
                    else
                    {
                        config.smslongs = 300;
                    }

                    // The next four fields fall back to 50, 0, 3 and 10 in turn when their column
                    // is empty; otherwise the parsed value is used as is.
                    if (rows["maxWhiteNum"].ToString() != "")
                        config.MaxWhiteNum = int.Parse(rows["maxWhiteNum"].ToString());
                    else
                        config.MaxWhiteNum = 50;

                    if (rows["isCollectTimesWhite"].ToString() != "")
                        config.IsCollectTimesWhite = int.Parse(rows["isCollectTimesWhite"].ToString());
                    else
                        config.IsCollectTimesWhite = 0;

                    if (rows["timesWhiteStartNum"].ToString() != "")
                        config.TimesWhiteStartNum = int.Parse(rows["timesWhiteStartNum"].ToString());
                    else
                        config.TimesWhiteStartNum = 3;

                    if (rows["forceLong"].ToString() != "")
                        config.ForceLong = int.Parse(rows["forceLong"].ToString());
                    else
                        config.ForceLong = 10;

                    // The three per-interface fields and useForceInterface have no fallback and
                    // keep the model's initial values when empty.
                    if (rows["forceInterfaceYD"].ToString() != "")
                        config.ForceInterfaceYD = int.Parse(rows["forceInterfaceYD"].ToString());

                    if (rows["forceInterfaceLT"].ToString() != "")
                        config.ForceInterfaceLT = int.Parse(rows["forceInterfaceLT"].ToString());

                    if (rows["forceInterfaceDX"].ToString() != "")
                        config.ForceInterfaceDX = int.Parse(rows["forceInterfaceDX"].ToString());

                    if (rows["useForceInterface"].ToString() != "")
                        config.UseForceInterface = int.Parse(rows["useForceInterface"].ToString());
                    // Read without an empty check: a NULL column becomes an empty string, not
                    // null, and any text is accepted unchanged.
                    config.PriorityKeyword = rows["priorityKeyword"].ToString();

                    if (rows["alarmDX"].ToString() != "")
                        config.AlarmDX = int.Parse(rows["alarmDX"].ToString());

                    if (rows["alarmYD"].ToString() != "")
                        config.AlarmYD = int.Parse(rows["alarmYD"].ToString());

                    if (rows["alarmLT"].ToString() != "")
                        config.AlarmLT = int.Parse(rows["alarmLT"].ToString());

                    if (rows["useAlarmRing"].ToString() != "")
                        config.UseAlarmRing = int.Parse(rows["useAlarmRing"].ToString());
                    if (rows["useSplit"].ToString() != "")
                        config.UseSplit = int.Parse(rows["useSplit"].ToString());
                    // AlarmSign is copied the same unconditional way, so the column must exist in
                    // the row or the read throws here.
                    config.AlarmSign = rows["alarmSign"].ToString();

                    // MmsSizes falls back to 100 when its column is empty.
                    if (rows["mmsSizes"].ToString() != "")
                        config.MmsSizes = int.Parse(rows["mmsSizes"].ToString());
                    else
                        config.MmsSizes = 100;

                    // The alarm contact columns are copied as raw text, with no trimming,
                    // splitting or format check here.
                    config.alarmMobile = rows["alarmMobile"].ToString();
                    config.alarmEmail = rows["alarmEmail"].ToString();

                    if (rows["useMobileArea"].ToString() != "")
                        config.UseMobileArea = int.Parse(rows["useMobileArea"].ToString());

                    if (rows["mustSign"].ToString() != "")
                        config.MustSign = int.Parse(rows["mustSign"].ToString());

                    if (rows["useMinMax"].ToString() != "")
                        config.UseMinMax = int.Parse(rows["useMinMax"].ToString());

                    // minNum and maxNum are parsed independently and kept as stored, with no
                    // ordering check between them.
                    if (rows["minNum"].ToString() != "")
                        config.MinNum = int.Parse(rows["minNum"].ToString());

                    if (rows["maxNum"].ToString() != "")
                        config.MaxNum = int.Parse(rows["maxNum"].ToString());

                    // The keyword columns become empty strings for NULL, the same as
                    // PriorityKeyword above.
                    config.WhiteKeyword = rows["whiteKeyword"].ToString();
                    config.BlackKeyword = rows["blackKeyword"].ToString();

                    if (rows["showPU"].ToString() != "")
                        config.ShowPU = int.Parse(rows["showPU"].ToString());

                    if (rows["showBU"].ToString() != "")
                        config.ShowBU = int.Parse(rows["showBU"].ToString());

                    if (rows["useForceInterface2"].ToString() != "")
                        config.UseForceInterface2 = int.Parse(rows["useForceInterface2"].ToString());

                    // ForceLong2 falls back to 200, while ForceLong in the first block falls back
                    // to 10; the two blocks are mapped separately.
                    if (rows["forceLong2"].ToString() != "")
                        config.ForceLong2 = int.Parse(rows["forceLong2"].ToString());
                    else
                        config.ForceLong2 = 200;

                    if (rows["forceInterfaceYD2"].ToString() != "")
                        config.ForceInterfaceYD2 = int.Parse(rows["forceInterfaceYD2"].ToString());

                    if (rows["forceInterfaceLT2"].ToString() != "")
                        config.ForceInterfaceLT2 = int.Parse(rows["forceInterfaceLT2"].ToString());

                    if (rows["forceInterfaceDX2"].ToString() != "")
                        config.ForceInterfaceDX2 = int.Parse(rows["forceInterfaceDX2"].ToString());


                    // The sign, deletion, tips and send-limit fields up to MustSendNums keep the
                    // model's initial values when empty.
                    if (rows["sendForceSignLocs"].ToString() != "")
                        config.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());

                    if (rows["sendForceSignAuto"].ToString() != "")
                        config.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());

                    if (rows["deletedright"].ToString() != "")
                        config.deletedright = int.Parse(rows["deletedright"].ToString());

                    if (rows["useAlarmTips"].ToString() != "")
                        config.useAlarmTips = int.Parse(rows["useAlarmTips"].ToString());

                    if (rows["mobilemaxsend"].ToString() != "")
                        config.mobilemaxsend = int.Parse(rows["mobilemaxsend"].ToString());

                    if (rows["MustSendNums"].ToString() != "")
                        config.MustSendNums = int.Parse(rows["MustSendNums"].ToString());

                    // paysconfig falls back to 2. The flags after it fall back to 0, except
                    // deletedrightnums, which falls back to 10.
                    if (rows["paysconfig"].ToString() != "")
                        config.paysconfig = int.Parse(rows["paysconfig"].ToString());
                    else
                        config.paysconfig = 2;

                    if (rows["setstopreportflags"].ToString() != "")
                        config.setstopreportflags = int.Parse(rows["setstopreportflags"].ToString());
                    else
                        config.setstopreportflags = 0;

                    if (rows["setfocussignno"].ToString() != "")
                        config.setfocussignno = int.Parse(rows["setfocussignno"].ToString());
                    else
                        config.setfocussignno = 0;

                    if (rows["deletedrightnums"].ToString() != "")
                        config.deletedrightnums = int.Parse(rows["deletedrightnums"].ToString());
                    else
                        config.deletedrightnums = 10;

                    if (rows["setwhiteused"].ToString() != "")
                        config.setwhiteused = int.Parse(rows["setwhiteused"].ToString());
                    else
                        config.setwhiteused = 0;

                    if (rows["setfocussignsort"].ToString() != "")
                        config.setfocussignsort = int.Parse(rows["setfocussignsort"].ToString());
                    else
                        config.setfocussignsort = 0;

                    if (rows["setuseagents"].ToString() != "")
                        config.setuseagents = int.Parse(rows["setuseagents"].ToString());
                    else
                        config.setuseagents = 0;

                    if (rows["rechargemessageused"].ToString() != "")
                        config.rechargemessageused = int.Parse(rows["rechargemessageused"].ToString());
                    else
                        config.rechargemessageused = 0;

                    if (rows["rechargemessagetime"].ToString() != "")
                        config.rechargemessagetime = int.Parse(rows["rechargemessagetime"].ToString());
                    else
                        config.rechargemessagetime = 0;

                    // Both a NULL and an empty column leave rechargemessagetext as "", never null.
                    // containstextusedtext below follows the same rule.
                    if (rows["rechargemessagetext"].ToString() != "")
                        config.rechargemessagetext = rows["rechargemessagetext"].ToString();
                    else
                        config.rechargemessagetext = "";

                    if (rows["containstextused"].ToString() != "")
                        config.containstextused = int.Parse(rows["containstextused"].ToString());
                    else
                        config.containstextused = 0;

                    if (rows["containstextsends"].ToString() != "")
                        config.containstextsends = int.Parse(rows["containstextsends"].ToString());
                    else
                        config.containstextsends = 0;

                    if (rows["containstextusedtext"].ToString() != "")
                        config.containstextusedtext = rows["containstextusedtext"].ToString();
                    else
                        config.containstextusedtext = "";

                    // The last five fields have no fallback. rechargemessagedates and
                    // sortfirstuser stay text and are not parsed.
                    if (rows["rechargemessageigroup"].ToString() != "")
                        config.rechargemessageigroup = int.Parse(rows["rechargemessageigroup"].ToString());

                    if (rows["rechargemessagedates"].ToString() != "")
                        config.rechargemessagedates = rows["rechargemessagedates"].ToString();

                    if (rows["autosorts"].ToString() != "")
                        config.autosorts = int.Parse(rows["autosorts"].ToString());

                    if (rows["sortfirstuser"].ToString() != "")
                        config.sortfirstuser = rows["sortfirstuser"].ToString();

                    // stoptaskTypes is the last column read, so it is set only if every earlier
                    // column read and parsed without error.
                    if (rows["stoptaskTypes"].ToString() != "")
                        config.stoptaskTypes = int.Parse(rows["stoptaskTypes"].ToString());
                }
            }
            catch (Exception e)
            {
                // The message, source, full text and exception object are each logged separately.
                // Nothing is rethrown, so the caller gets config as it stood when the failure
                // happened.
                LogsHelper.Error("DataTablesHelper # getconfigall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getconfigall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getconfigall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return config;
        }

        /// <summary>
        /// Maps one menu row into Model.menu, following the same null-row and catch-and-log rules
        /// as the other mappers in this class.
        /// </summary>
        public static Model.menu getmenuall(DataRow rows)
        {
            Model.menu menu = null;
            try
            {
                if (rows != null)
                {
                    menu = new Model.menu();
                    // id is the one column parsed without an empty check. A NULL or empty id
                    // throws at once, is logged, and the caller gets a Model.menu with none of the
                    // columns set.
                    menu.id = int.Parse(rows["id"].ToString());
                    if (rows["menuname"].ToString() != "")
                    {
                        menu.menuname = rows["menuname"].ToString();
                    }
                    // parentmenuid and menulevel are kept as stored. Nothing here checks that the
                    // parent exists or that the levels agree.
                    if (rows["parentmenuid"].ToString() != "")
                    {
                        menu.parentmenuid = int.Parse(rows["parentmenuid"].ToString());
                    }
                    if (rows["menuid"].ToString() != "")
                    {
                        menu.menuid = int.Parse(rows["menuid"].ToString());
                    }
                    if (rows["menulevel"].ToString() != "")
                    {
                        menu.menulevel = int.Parse(rows["menulevel"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getmenuall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getmenuall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getmenuall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return menu;
        }

        /// <summary>
        /// Reads only the menuid column, so it works on result sets that select just that column.
        /// All other Model.menu fields keep their initial values, and an empty menuid leaves the
        /// model unchanged.
        /// </summary>
        public static Model.menu getmenuids(DataRow rows)
        {
            Model.menu menu = null;
            try
            {
                if (rows != null)
                {
                    menu = new Model.menu();

                    if (rows["menuid"].ToString() != "")
                    {
                        menu.menuid = int.Parse(rows["menuid"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getmenuids # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getmenuids # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getmenuids # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return menu;
        }

        /// <summary>
        /// Maps one user-to-menu link row, one Model.usermenu per userid and menuid pair. An empty
        /// side is left at the model's initial value instead of raising an error.
        /// </summary>
        public static Model.usermenu getusermenuall(DataRow rows)
        {
            Model.usermenu usermenu = null;
            try
            {
                if (rows != null)
                {
                    usermenu = new Model.usermenu();
                    if (rows["userid"].ToString() != "")
                    {
                        usermenu.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["menuid"].ToString() != "")
                    {
                        usermenu.menuid = int.Parse(rows["menuid"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getusermenuall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getusermenuall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getusermenuall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return usermenu;
        }

        /* -------------------菜单权限表----------------*/
        public static Model.menuclient getmenuclientall(DataRow rows)
        {
            // Same shape as getmenuall but fills Model.menuclient. id is again parsed without an
            // empty check, so an empty id ends the mapping before any other column is read.
            Model.menuclient menuclient = null;
            try
            {
                if (rows != null)
                {
                    menuclient = new Model.menuclient();
                    menuclient.id = int.Parse(rows["id"].ToString());
                    if (rows["menuname"].ToString() != "")
                    {
                        menuclient.menuname = rows["menuname"].ToString();
                    }
                    if (rows["parentmenuid"].ToString() != "")
                    {
                        menuclient.parentmenuid = int.Parse(rows["parentmenuid"].ToString());
                    }
                    if (rows["menuid"].ToString() != "")
                    {
                        menuclient.menuid = int.Parse(rows["menuid"].ToString());
                    }
                    if (rows["menulevel"].ToString() != "")
                    {
                        menuclient.menulevel = int.Parse(rows["menulevel"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getmenuclientall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getmenuclientall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getmenuclientall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return menuclient;
        }


        /* -------------------权限关联表----------------*/
        public static Model.usermenuclient getusermenuclientall(DataRow rows)
        {
            // Counterpart of getusermenuall for Model.usermenuclient, reading the same userid and
            // menuid columns with the same empty checks.
            Model.usermenuclient usermenuclient = null;
            try
            {
                if (rows != null)
                {
                    usermenuclient = new Model.usermenuclient();
                    if (rows["userid"].ToString() != "")
                    {
                        usermenuclient.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["menuid"].ToString() != "")
                    {
                        usermenuclient.menuid = int.Parse(rows["menuid"].ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getusermenuclientall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getusermenuclientall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getusermenuclientall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return usermenuclient;
        }

        /// <summary>
        /// Maps a report-status configuration row into Model.mtmoconfig. Every field except id has
        /// a fallback, so a row full of empty columns still yields values. Counters and flags
        /// become 0, dealsttime and dealettime become "60" and "4320", and the random range becomes
        /// 3000 to 6000. TaskNum becomes 2000, submitfailed 85, and the status strings get fixed
        /// text.
        /// </summary>
        public static Model.mtmoconfig getmtmoconfigall(DataRow rows)
        {
            Model.mtmoconfig mtmoconfig = null;
            try
            {
                if (rows != null)
                {
                    mtmoconfig = new Model.mtmoconfig();
                    // Unlike the menu mappers, id here has an empty check, so an empty id leaves
                    // it unset without stopping the later columns.
                    if (rows["id"].ToString() != "")
                    {
                        mtmoconfig.id = int.Parse(rows["id"].ToString());
                    }

                    if (rows["reportfailed"].ToString() != "")
                        mtmoconfig.reportfailed = int.Parse(rows["reportfailed"].ToString());
                    else
                        mtmoconfig.reportfailed = 0;

                    if (rows["reportsuccess"].ToString() != "")
                        mtmoconfig.reportsuccess = int.Parse(rows["reportsuccess"].ToString());
                    else
                        mtmoconfig.reportsuccess = 0;

                    // reportstarttime and reportendestime stay text and are neither checked nor
                    // parsed as times here.
                    if (rows["reportstarttime"].ToString() != "")
                        mtmoconfig.reportstarttime = rows["reportstarttime"].ToString();
                    else
                        mtmoconfig.reportstarttime = "";

                    if (rows["reportendestime"].ToString() != "")
                        mtmoconfig.reportendestime = rows["reportendestime"].ToString();
                    else
                        mtmoconfig.reportendestime = "";

                    if (rows["MobileRepeatSleepTime"].ToString() != "")
                        mtmoconfig.MobileRepeatSleepTime = int.Parse(rows["MobileRepeatSleepTime"].ToString());
                    else
                        mtmoconfig.MobileRepeatSleepTime = 0;

                    if (rows["IsUsed"].ToString() != "")
                        mtmoconfig.IsUsed = int.Parse(rows["IsUsed"].ToString());
                    else
                        mtmoconfig.IsUsed = 0;

                    // dealsttime and dealettime are strings, so their defaults are the strings
                    // "60" and "4320". A caller doing arithmetic with them must parse them itself.
                    if (rows["dealsttime"].ToString() != "")
                        mtmoconfig.dealsttime = rows["dealsttime"].ToString();
                    else
                        mtmoconfig.dealsttime = "60";

                    if (rows["dealettime"].ToString() != "")
                        mtmoconfig.dealettime = rows["dealettime"].ToString();
                    else
                        mtmoconfig.dealettime = "4320";

                    if (rows["Delivered"].ToString() != "")
                        mtmoconfig.Delivered = int.Parse(rows["Delivered"].ToString());
                    else
                        mtmoconfig.Delivered = 0;

                    if (rows["UNDelivered"].ToString() != "")
                        mtmoconfig.UNDelivered = int.Parse(rows["UNDelivered"].ToString());
                    else
                        mtmoconfig.UNDelivered = 0;

                    if (rows["SUDelivered"].ToString() != "")
                        mtmoconfig.SUDelivered = int.Parse(rows["SUDelivered"].ToString());
                    else
                        mtmoconfig.SUDelivered = 0;

                    if (rows["NOStatus"].ToString() != "")
                        mtmoconfig.NOStatus = int.Parse(rows["NOStatus"].ToString());
                    else
                        mtmoconfig.NOStatus = 0;

                    // RandomStart and RandomBig fall back to 3000 and 6000. When both come from
                    // the row, nothing here checks that the start is below the other value.
                    if (rows["RandomStart"].ToString() != "")
                        mtmoconfig.RandomStart = int.Parse(rows["RandomStart"].ToString());
                    else
                        mtmoconfig.RandomStart = 3000;

                    if (rows["RandomBig"].ToString() != "")
                        mtmoconfig.RandomBig = int.Parse(rows["RandomBig"].ToString());
                    else
                        mtmoconfig.RandomBig = 6000;

                    if (rows["TaskNum"].ToString() != "")
                        mtmoconfig.TaskNum = int.Parse(rows["TaskNum"].ToString());
                    else
                        mtmoconfig.TaskNum = 2000;

                    // UserID, TaskID and InterfaceID are kept as text in this model, whereas
                    // getSmsTaskRepeatall parses TaskID as an int.
                    if (rows["UserID"].ToString() != "")
                        mtmoconfig.UserID = rows["UserID"].ToString();
                    else
                        mtmoconfig.UserID = "";

                    if (rows["TaskID"].ToString() != "")
                        mtmoconfig.TaskID = rows["TaskID"].ToString();
                    else
                        mtmoconfig.TaskID = "";

                    if (rows["InterfaceID"].ToString() != "")
                        mtmoconfig.InterfaceID = rows["InterfaceID"].ToString();
                    else
                        mtmoconfig.InterfaceID = "";

                    // The three status strings fall back to "DELIVRD", "UNDELIV" and "REJECT", so
                    // after a complete read they are never empty.
                    if (rows["DeliveredStr"].ToString() != "")
                        mtmoconfig.DeliveredStr = rows["DeliveredStr"].ToString();
                    else
                        mtmoconfig.DeliveredStr = "DELIVRD";

                    if (rows["UNDeliveredStr"].ToString() != "")
                        mtmoconfig.UNDeliveredStr = rows["UNDeliveredStr"].ToString();
                    else
                        mtmoconfig.UNDeliveredStr = "UNDELIV";

                    if (rows["SUDeliveredStr"].ToString() != "")
                        mtmoconfig.SUDeliveredStr = rows["SUDeliveredStr"].ToString();
                    else
                        mtmoconfig.SUDeliveredStr = "REJECT";

                    // submitfailed falls back to 85 and is the last column read; any earlier
                    // failure leaves it at the model's initial value.
                    if (rows["submitfailed"].ToString() != "")
                        mtmoconfig.submitfailed = int.Parse(rows["submitfailed"].ToString());
                    else
                        mtmoconfig.submitfailed = 85;
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getmtmoconfigall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getmtmoconfigall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getmtmoconfigall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return mtmoconfig;
        }

        /* -----------短信重发状态记录表记录---------------*/
        public static Model.SmsTaskRepeat getSmsTaskRepeatall(DataRow rows)
        {
            // Maps one resend record into Model.SmsTaskRepeat. It reads many of the same columns
            // as getmtmoconfigall but sets no defaults, so every empty column keeps the model's
            // initial value. For example, an empty DeliveredStr does not become "DELIVRD" here.
            Model.SmsTaskRepeat smsTaskRepeat = null;
            try
            {
                if (rows != null)
                {
                    smsTaskRepeat = new Model.SmsTaskRepeat();
                    if (rows["id"].ToString() != "")
                    {
                        smsTaskRepeat.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["reportendestime"].ToString() != "")
                        smsTaskRepeat.reportendestime = rows["reportendestime"].ToString();

                    if (rows["Delivered"].ToString() != "")
                        smsTaskRepeat.Delivered = int.Parse(rows["Delivered"].ToString());

                    if (rows["UNDelivered"].ToString() != "")
                        smsTaskRepeat.UNDelivered = int.Parse(rows["UNDelivered"].ToString());

                    if (rows["SUDelivered"].ToString() != "")
                        smsTaskRepeat.SUDelivered = int.Parse(rows["SUDelivered"].ToString());

                    if (rows["NOStatus"].ToString() != "")
                        smsTaskRepeat.NOStatus = int.Parse(rows["NOStatus"].ToString());

                    if (rows["UserID"].ToString() != "")
                        smsTaskRepeat.UserID = rows["UserID"].ToString();

                    // TaskID must be a single integer here. A value like "12,13" makes int.Parse
                    // throw, leaving iscuts and every later field unset. TaskIDArr below is kept
                    // as text.
                    if (rows["TaskID"].ToString() != "")
                        smsTaskRepeat.TaskID = int.Parse(rows["TaskID"].ToString());

                    if (rows["iscuts"].ToString() != "")
                        smsTaskRepeat.iscuts = int.Parse(rows["iscuts"].ToString());

                    if (rows["isdeals"].ToString() != "")
                        smsTaskRepeat.isdeals = int.Parse(rows["isdeals"].ToString());

                    if (rows["InterfaceID"].ToString() != "")
                        smsTaskRepeat.InterfaceID = rows["InterfaceID"].ToString();

                    if (rows["DeliveredStr"].ToString() != "")
                        smsTaskRepeat.DeliveredStr = rows["DeliveredStr"].ToString();

                    if (rows["UNDeliveredStr"].ToString() != "")
                        smsTaskRepeat.UNDeliveredStr = rows["UNDeliveredStr"].ToString();

                    if (rows["SUDeliveredStr"].ToString() != "")
                        smsTaskRepeat.SUDeliveredStr = rows["SUDeliveredStr"].ToString();

                    if (rows["TaskIDArr"].ToString() != "")
                        smsTaskRepeat.TaskIDArr = rows["TaskIDArr"].ToString();

                    // timetypes and timelongs are parsed as plain integers with no range check.
                    if (rows["timetypes"].ToString() != "")
                        smsTaskRepeat.timetypes = int.Parse(rows["timetypes"].ToString());

                    if (rows["timelongs"].ToString() != "")
                        smsTaskRepeat.timelongs = int.Parse(rows["timelongs"].ToString());

                    if (rows["ismms"].ToString() != "")
                        smsTaskRepeat.ismms = int.Parse(rows["ismms"].ToString());
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getSmsTaskRepeatall # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getSmsTaskRepeatall # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getSmsTaskRepeatall # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return smsTaskRepeat;
        }
        /* ---------------------------大任务表------------------------------*/
        public static Model.parenttask getparenttaskall1(DataRow rows)
        {
            // Maps a full parent-task row into Model.parenttask, including per-interface counts
            // and mobile lists. Several text columns are copied without an empty check, so NULL
            // becomes "". Numeric columns and the startTime, statusfilepath and fileurl text are
            // set only when non-empty.
            Model.parenttask parenttask = null;

            try
            {
                if (rows != null)
                {
                    parenttask = new Model.parenttask();

                    if (rows["taskID"].ToString() != "")
                    {
                        parenttask.taskID = int.Parse(rows["taskID"].ToString());
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        parenttask.userid = int.Parse(rows["userid"].ToString());
                    }

                    // Read unconditionally, so the row must contain these columns. A query that
                    // omits taskName throws here and returns a parenttask holding only taskID and
                    // userid.
                    parenttask.taskName = rows["taskName"].ToString();
                    parenttask.msgContent = rows["msgContent"].ToString();
                    parenttask.remark = rows["remark"].ToString();

                    // startTime stays text, while createTime further down is parsed with
                    // DateTime.Parse.
                    if (rows["startTime"].ToString() != "")
                    {
                        parenttask.startTime = rows["startTime"].ToString();
                    }
                    if (rows["statusfilepath"].ToString() != "")
                    {
                        parenttask.statusfilepath = rows["statusfilepath"].ToString();
                    }

                    if (rows["success"].ToString() != "")
                    {
                        parenttask.success = int.Parse(rows["success"].ToString());
                    }
                    if (rows["fileurl"].ToString() != "")
                    {
                        parenttask.fileurl = rows["fileurl"].ToString();
                    }
                    if (rows["issend"].ToString() != "")
                    {
                        parenttask.issend = int.Parse(rows["issend"].ToString());
                    }

                    if (rows["isread"].ToString() != "")
                    {
                        parenttask.isread = int.Parse(rows["isread"].ToString());
                    }
                    if (rows["iscall"].ToString() != "")
                    {
                        parenttask.iscall = int.Parse(rows["iscall"].ToString());
                    }
                    if (rows["readnum"].ToString() != "")
                    {
                        parenttask.readnum = int.Parse(rows["readnum"].ToString());
                    }

                    if (rows["isP2p"].ToString() != "")
                        parenttask.isP2p = int.Parse(rows["isP2p"].ToString());

                    // The three mobile lists are copied as stored. Their counts, such as ydnum,
                    // come from their own columns and are not derived from these strings.
                    parenttask.ydmobile = rows["ydmobile"].ToString();
                    parenttask.dxmobile = rows["dxmobile"].ToString();
                    parenttask.ltmobile = rows["ltmobile"].ToString();

                    if (rows["msgCount"].ToString() != "")
                        parenttask.msgCount = int.Parse(rows["msgCount"].ToString());

                    if (rows["num"].ToString() != "")
                        parenttask.num = int.Parse(rows["num"].ToString());

                    if (rows["ltnum"].ToString() != "")
                        parenttask.ltnum = int.Parse(rows["ltnum"].ToString());

                    if (rows["ydnum"].ToString() != "")
                        parenttask.ydnum = int.Parse(rows["ydnum"].ToString());

                    if (rows["dxnum"].ToString() != "")
                        parenttask.dxnum = int.Parse(rows["dxnum"].ToString());

                    if (rows["errnum"].ToString() != "")
                        parenttask.errnum = int.Parse(rows["errnum"].ToString());

                    parenttask.errormobile = rows["errormobile"].ToString();

                    if (rows["klnum"].ToString() != "")
                        parenttask.klnum = int.Parse(rows["klnum"].ToString());


                    // Reads the column by the name "blackNum" into BlackNum. When no exact match
                    // exists, DataRow name lookup falls back to a case-insensitive match.
                    if (rows["blackNum"].ToString() != "")
                        parenttask.BlackNum = int.Parse(rows["blackNum"].ToString());

                    parenttask.klmobile = rows["klmobile"].ToString();
                    parenttask.mobiles = rows["mobiles"].ToString();
                    parenttask.readerror = rows["readerror"].ToString();

                    if (rows["WeekIndex"].ToString() != "")
                        parenttask.WeekIndex = int.Parse(rows["WeekIndex"].ToString());

                    parenttask.BlackMobile = rows["blackMobile"].ToString();
                    parenttask.Extno = rows["extno"].ToString();

                    // createTime is the only DateTime in this mapper. Its text must parse under
                    // the current culture, or BMDMobile and BMDNum are never read.
                    if (rows["createTime"].ToString() != "")
                    {
                        parenttask.createTime = DateTime.Parse(rows["createTime"].ToString());
                    }

                    // BMDMobile and BMDNum come last, so they are the first fields lost when any
                    // earlier column fails.
                    parenttask.BMDMobile = rows["BMDMobile"].ToString();
                    if (rows["BMDNum"].ToString() != "")
                        parenttask.BMDNum = int.Parse(rows["BMDNum"].ToString());

                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getparenttaskall1 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskall1 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskall1 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            return parenttask;
        }

        /* ---------------------------大任务表-------------------------------但是少select很多字段--------*/
        public static Model.parenttask getparenttaskall3(DataRow rows)
        {
            // Light mapper for rows that carry only msgCount, userid and mobiles; every other
            // Model.parenttask field keeps its initial value. getparenttaskall1 on such a row
            // would throw at its first missing column, so each mapper must be paired with a query
            // that selects its columns.
            Model.parenttask parenttask = null;

            try
            {
                if (rows != null)
                {
                    parenttask = new Model.parenttask();
                    if (rows["msgCount"].ToString() != "")
                    {
                        parenttask.msgCount = int.Parse(rows["msgCount"].ToString());
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        parenttask.userid = int.Parse(rows["userid"].ToString());
                    }

                    // mobiles is set only when non-empty, so a NULL column keeps the model's
                    // initial value. In getparenttaskall1 the same column becomes "".
                    if (rows["mobiles"].ToString() != "")
                    {
                        parenttask.mobiles = rows["mobiles"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                LogsHelper.Error("DataTablesHelper # getparenttaskall3 # {0} ", e.Message);
                LogsHelper.Error("DataTablesHelper # getparenttaskall3 # {0} ", e.Source);
                LogsHelper.Error("DataTablesHelper # getparenttaskall3 # {0} ", e.ToString());
                LogsHelper.Error(e);
            }
            // Null only when rows is null; otherwise this is the object as filled before any
            // failure.
            return parenttask;
        }


    }
}
