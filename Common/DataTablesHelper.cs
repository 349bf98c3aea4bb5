using System;
using System.Data;
using System.Security.Cryptography;
using System.Web;
namespace Common
{
    public partial class DataTablesHelper
    {
        /**********企业端--联系人列表************/
        /// <summary>
        /// 给联系人对象赋值
        /// </summary>
        public static Model.agents getagents(DataRow rows)
        {
            Model.agents C = null;
            try
            {
                if (rows != null)
                {
                    C = new Model.agents();
                    // The DataRow indexer returns DBNull rather than null for a NULL cell, so the
                    // != null test never skips anything. It is the ToString() != "" test that
                    // skips NULL, since DBNull.ToString() gives "".
                    if (rows["clientid"] != null && rows["clientid"].ToString() != "")
                    {
                        // int.Parse throws on text that is not a whole number or is outside the
                        // int range. The catch then returns the object with only the earlier
                        // fields set.
                        C.clientid = int.Parse(rows["clientid"].ToString());
                    }
                    if (rows["clientname"] != null)
                    {
                        C.clientname = rows["clientname"].ToString();
                    }
                    if (rows["mobile"] != null)
                    {
                        C.mobile = rows["mobile"].ToString();
                    }
                    if (rows["userid"] != null && rows["userid"].ToString() != "")
                    {
                        C.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["groupid"] != null && rows["groupid"].ToString() != "")
                    {
                        C.groupid = int.Parse(rows["groupid"].ToString());
                    }
                    if (rows["createtime"] != null && rows["createtime"].ToString() != "")
                    {
                        // DateTime.Parse uses the current culture, so the stored text must be in a
                        // format that culture accepts. Otherwise the remaining fields stay unset.
                        C.createtime =DateTime.Parse(rows["createtime"].ToString());
                    }
                    if (rows["qq"] != null)
                    {
                        C.qq = rows["qq"].ToString();
                    }
                    if (rows["company"] != null)
                    {
                        C.company =rows["company"].ToString();
                    }
                    if (rows["birthday"] != null)
                    {
                        C.birthday = rows["birthday"].ToString();
                    }
                    if (rows["address"] != null)
                    {
                        C.address = rows["address"].ToString();
                    }
                    if (rows["email"] != null)
                    {
                        C.email =rows["email"].ToString();
                    }
                    if (rows["post"] != null)
                    {
                        C.post = rows["post"].ToString();
                    }
                    if (rows["compaymobile"] != null)
                    {
                        C.compaymobile = rows["compaymobile"].ToString();
                    }
                    if (rows["remark"] != null)
                    {
                        C.remark =rows["remark"].ToString();
                    }
                    if (rows["call"] != null)
                    {
                        C.call =rows["call"].ToString();
                    }
                    if (rows["birthdaytime"] != null && rows["birthdaytime"].ToString() != "")
                    {
                        C.birthdaytime = DateTime.Parse(rows["birthdaytime"].ToString());
                    }
                    if (rows["clientip"] != null)
                    {
                        C.clientip=rows["clientip"].ToString();
                    }
                    if (rows["clientaccount"] != null)
                    {
                        C.clientaccount = rows["clientaccount"].ToString();
                    }
                    if (rows["clientpwd"] != null)
                    {
                        C.clientpwd = rows["clientpwd"].ToString();
                    }
                    if (rows["isdelete"] != null && rows["isdelete"].ToString() != "")
                    {
                        C.isdelete = int.Parse(rows["isdelete"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Can be null, empty-defaulted, or partly filled; callers must handle all three.
            return C;
        }
        /// <summary>
        /// 给黑名单关键字对象赋值
        /// </summary>
        public static Model.blackword getblackword(DataRow rows)
        {
            Model.blackword C = null;
            try
            {
                if (rows != null)
                {
                    C = new Model.blackword();
                    C.blackkeyword = rows["blackkeyword"].ToString();
                    if (rows["id"].ToString() != "")
                    {
                        C.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["addtime"].ToString() != "")
                    {
                        C.addtime = DateTime.Parse(rows["addtime"].ToString());
                    }
                    if (rows["userid"].ToString()!= "")
                    {
                        C.userid =int.Parse(rows["userid"].ToString());
                    }
                    if (rows["isalls"].ToString() != "")
                    {
                        C.isalls = int.Parse(rows["isalls"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getblackword # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getblackword # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getblackword # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return C;
        }
        /// <summary>
        /// 给黑名单对象赋值
        /// </summary>
        public static Model.black getblack(DataRow rows)
        {
            Model.black C = null;
            try
            {
                if (rows != null)
                {
                    C = new Model.black();
                    C.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        C.userid = int.Parse(rows["userid"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return C;
        }

        /// <summary>
        /// 点对点上行对象赋值
        /// </summary>
        public static Model.call getcall(DataRow rows)
        {
            Model.call C = null;
            try
            {
                if (rows != null)
                {
                    
                    C = new Model.call();
                    // Id is kept as text, so no parse can fail on it.
                    C.Id = rows["Id"].ToString();
                    if (rows["WeekIndex"].ToString() != "")
                    {
                        C.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                    }
                    if (rows["InterfaceID"].ToString() != "")
                    {
                        C.InterfaceID = int.Parse(rows["InterfaceID"].ToString());
                    }
                    C.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        C.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["taskid"].ToString() != "")
                    {
                        C.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    C.content = rows["content"].ToString();
                    C.AccessCode = rows["AccessCode"].ToString();
                    C.MtContent = rows["MtContent"].ToString();
                    C.ExtNo = rows["ExtNo"].ToString();
                    C.DeliverTime = rows["DeliverTime"].ToString();
                    if (rows["dealStatus"].ToString() != "")
                    {
                        C.dealStatus = int.Parse(rows["dealStatus"].ToString());
                    }
                    if (rows["dealflags"].ToString() != "")
                    {
                        C.dealflags = int.Parse(rows["dealflags"].ToString());
                    }
                   
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return C;
        }

        /// <summary>
        /// 临时上行短讯对象赋值
        /// </summary>
        public static Model.tempcall gettempcall(DataRow rows)
        {
            Model.tempcall k = null;
            try
            {
                if (rows != null)
                {
                    // mid is copied as text before any parse, so it survives a later failure.
                    k = new Model.tempcall();
                    k.mid = rows["mid"].ToString();
                    if (rows["interfaceid"].ToString() != "")
                    {
                        k.interfaceid = int.Parse(rows["interfaceid"].ToString());
                    }
                    k.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        k.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["taskid"].ToString() != "")
                    {
                        k.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    k.content = rows["content"].ToString();
                    if (rows["updatetime"].ToString() != "")
                    {
                        k.updatetime = DateTime.Parse(rows["updatetime"].ToString());
                    }
                    if (rows["isread"].ToString() != "")
                    {
                        k.isread = int.Parse(rows["isread"].ToString());
                    }
                    if (rows["status"].ToString() != "")
                    {
                        k.status = int.Parse(rows["status"].ToString());
                    }
                    if (rows["id"].ToString() != "")
                    {
                        k.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["addtime"].ToString() != "")
                    {
                        k.addtime =DateTime.Parse(rows["addtime"].ToString());
                    }
                    k.Extno = rows["extno"].ToString();
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return k;
        }

        /// <summary>
        /// 给短信对象赋值
        /// </summary>
        public static  Model._sms getsms(DataRow rows)
        {
            // Returns null only for a null row.
            Model._sms m = null;
            try
            {
                if (rows != null)
                {
                    m = new Model._sms();
                    if (rows["smsid"].ToString() != "")
                    {
                        m.smsid = int.Parse(rows["smsid"].ToString());
                    }
                    if (rows["smstype"].ToString() !="")
                    {
                       m.smstype = rows["smstype"].ToString();
                    }
                    if (rows["subsmstype"].ToString() != "")
                    {
                       m.subsmstype =rows["subsmstype"].ToString();
                    }
                    if (rows["sms"].ToString() != "")
                    {
                       m.sms = rows["sms"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        m.userid =int.Parse(rows["userid"].ToString());
                    }
                    if (rows["isrecommend"].ToString() !="")
                    {
                       m.isrecommend =int.Parse(rows["isrecommend"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getsms # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getsms # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getsms # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return m;
        }

        /// <summary>
        /// 给短信类型对象赋值
        /// </summary>
        public static Model.smscommontype getsmscommontype(DataRow rows)
        {
            Model.smscommontype r = null;
            try
            {
                if (rows != null)
                {
                    r = new Model.smscommontype();
                    if (rows["id"].ToString() != "")
                    {
                       r.id =int.Parse(rows["id"].ToString());
                    }
                    if (rows["smstype"].ToString() !="")
                    {
                       r.smstype = rows["smstype"].ToString();
                    }
                    if (rows["smsptype"].ToString() !="")
                    {
                       r.smsptype = rows["smsptype"].ToString();
                    }
                    if (rows["smslevel"].ToString() != "")
                    {
                        r.smslevel =int.Parse(rows["smslevel"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getsmscommontype # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getsmscommontype # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getsmscommontype # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return r;
        }

        /// <summary>
        /// 给路由表对象赋值
        /// </summary>
        public static Model.Interface getInterfaceall(DataRow rows)
        {
            Model.Interface i = null;
            try
            {
                if (rows != null)
                {
                    i = new Model.Interface();
                    if (rows["interfaceID"].ToString() != "")
                    {
                      i.interfaceID =int.Parse(rows["interfaceID"].ToString());
                    }
                    i.interfaceName = rows["interfaceName"].ToString();
                    i.classname = rows["classname"].ToString();
                    i.dllpath =rows["dllpath"].ToString();
                    i.interval = rows["interval"].ToString();
                    if (rows["status"].ToString() != "")
                    {
                       i.status =int.Parse(rows["status"].ToString());
                    }
                    if (rows["errstatus"].ToString() != "")
                    {
                       i.errstatus =int.Parse(rows["errstatus"].ToString());
                    }
                    if (rows["point"].ToString() !="")
                    {
                       i.point=int.Parse(rows["point"].ToString());
                    }
                    if (rows["isusedpoint"].ToString() !="")
                    {
                       i.isusedpoint =int.Parse(rows["isusedpoint"].ToString());
                    }
                    if (rows["price"].ToString() !="")
                    {
                       // decimal.Parse follows the current culture's decimal separator, so stored
                       // prices must use it.
                       i.price=decimal.Parse(rows["price"].ToString());
                    }
                    if (rows["priority"].ToString() !="")
                    {
                       i.priority =int.Parse(rows["priority"].ToString());
                    }
                    if (rows["maximum"].ToString() !="")
                    {
                       i.maximum =int.Parse(rows["maximum"].ToString());
                    }
                    if (rows["interfacetype"].ToString() !="")
                    {
                       i.interfacetype =int.Parse(rows["interfacetype"].ToString());
                    }
                    if (rows["remainpoint"].ToString() !="")
                    {
                       i.remainpoint =int.Parse(rows["remainpoint"].ToString());
                    }
                    if (rows["payinfo"].ToString() != "")
                    {
                        i.payinfo = int.Parse(rows["payinfo"].ToString());
                    }
                    if (rows["iscall"].ToString() != "")
                    {
                        i.iscall = int.Parse(rows["iscall"].ToString());
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        i.ismms = int.Parse(rows["ismms"].ToString());
                    }
                    if (rows["islong"].ToString() != "")
                    {
                       i.islong =int.Parse(rows["islong"].ToString());
                    }
                    if (rows["template"].ToString() != "")
                    {
                        i.template = int.Parse(rows["template"].ToString());
                    }
                    if (rows["losm"].ToString() != "")
                    {
                       i.Losm =int.Parse(rows["losm"].ToString());
                    }
                    // AccessCode is assigned only when not empty, so it stays null for NULL.
                    // errCode, remark, fj1 and fj2 below always get a string, "" for NULL.
                    if (rows["AccessCode"].ToString() !="")
                    {
                       i.AccessCode =rows["AccessCode"].ToString();
                    }
                   i.errCode =rows["errCode"].ToString();
                    i.remark = rows["remark"].ToString() ;
                    i.fj1 = rows["fj1"].ToString();
                    i.fj2 = rows["fj2"].ToString();
                    // Strips the literal text "1900-1-1 " so only the time of day is kept, e.g.
                    // "1900-1-1 8:30:00" becomes "8:30:00". This only matches when the value's
                    // ToString text starts with exactly that prefix under the current culture. Any
                    // other date or format is kept as it is.
                    i.pmtime = rows["pmtime"].ToString().Replace("1900-1-1 ", "");
                    // Same prefix stripping as pmtime; an empty or NULL column gives "".
                    i.amtime = rows["amtime"].ToString().Replace("1900-1-1 ", "");
                    if (rows["Threshold"].ToString() !="")
                    {
                       i.Threshold =int.Parse(rows["Threshold"].ToString());
                    }
                    if (rows["ExtNoFlag"].ToString() !="")
                    {
                       i.ExtNoFlag =int.Parse(rows["ExtNoFlag"].ToString());
                    }
                    if (rows["DailyThreshold"].ToString() != "")
                    {
                        i.DailyThreshold = int.Parse(rows["DailyThreshold"].ToString());
                    }
                    // The approval fields are copied as plain text, and NULL becomes "".
                    i.ApproveUrl = rows["ApproveUrl"].ToString();
                    i.ApproveRespone = rows["ApproveRespone"].ToString();
                    i.ApproveResponeUrl = rows["ApproveResponeUrl"].ToString();
                    i.ApproveResponeUrlRespone = rows["ApproveResponeUrlRespone"].ToString();
                    if (rows["Transparentflag"].ToString() !="")
                    {
                       i.Transparentflag =int.Parse(rows["Transparentflag"].ToString());
                    }
                    // mobileareas is left null when empty, unlike the setfocus and blackseq
                    // strings further down, which default to "".
                    if (rows["mobileareas"].ToString() != "")
                    {
                        i.mobileareas = rows["mobileareas"].ToString();
                    }
                    if (rows["isusemobileno"].ToString() != "")
                    {
                        i.isusemobileno = int.Parse(rows["isusemobileno"].ToString());
                    }
                    if (rows["isauditinf"].ToString() != "")
                    {
                        i.isauditinf = int.Parse(rows["isauditinf"].ToString());
                    }
                    if (rows["minsendnum"].ToString() != "")
                    {
                        i.minsendnum = int.Parse(rows["minsendnum"].ToString());
                    }
                    if (rows["minsenddedcut"].ToString() != "")
                    {
                        i.minsenddedcut = int.Parse(rows["minsenddedcut"].ToString());
                    }
                    if (rows["minsendsorts"].ToString() != "")
                    {
                        i.minsendsorts = int.Parse(rows["minsendsorts"].ToString());
                    }
                    if (rows["sendForceSignMove"].ToString() != "")
                    {
                        i.sendForceSignMove = int.Parse(rows["sendForceSignMove"].ToString());
                    }
                    if (rows["sendForceSignAuto"].ToString() != "")
                    {
                        i.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());
                    }
                    if (rows["sendForceSignLocs"].ToString() != "")
                    {
                        i.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());
                    }
                    // The string settings below default to "" rather than null when the column is
                    // empty, so callers can use them without a null check.
                    if (rows["setfocussignnos"].ToString() != "")
                    {
                        i.setfocussignnos = rows["setfocussignnos"].ToString();
                    }
                    else
                    {
                        i.setfocussignnos = "";
                    }
                    if (rows["setfocussignnolocs"].ToString() != "")
                    {
                        i.setfocussignnolocs = int.Parse(rows["setfocussignnolocs"].ToString());
                    }
                    else
                    {
                        // A missing value defaults to 1, not 0. The later check also lifts a
                        // stored 0 to 1.
                        i.setfocussignnolocs = 1;
                    }
                    if (rows["isuseblackseq"].ToString() != "")
                    {
                        i.isuseblackseq = int.Parse(rows["isuseblackseq"].ToString());
                    }
                    else
                    {
                        // Set explicitly so a NULL column gives 0.
                        i.isuseblackseq = 0;
                    }
                    if (rows["blackseqnos"].ToString() != "")
                    {
                        i.blackseqnos = rows["blackseqnos"].ToString();
                    }
                    else
                    {
                        i.blackseqnos = "";
                    }
                    if (rows["manageuserid"].ToString() != "")
                    {
                        i.manageuserid = int.Parse(rows["manageuserid"].ToString());
                    }
                    else
                    {
                        // When manageuserid is NULL or empty, 10 is used as the default rather
                        // than leaving the int at 0.
                        i.manageuserid = 10;
                    }

                    // Runs after the setfocussignnolocs parse, so a stored 0 is also turned into
                    // 1, not just an empty value. After this line the field is never 0 here.
                    // getInterfacesort has no such step and passes a stored 0 through.
                    if (i.setfocussignnolocs == 0)
                    {
                        i.setfocussignnolocs = 1;
                    }
                    if (rows["setfocussigninfos"].ToString() != "")
                    {
                        i.setfocussigninfos = rows["setfocussigninfos"].ToString();
                    }
                    else
                    {
                        i.setfocussigninfos = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return i;
        }
        /// <summary>
        /// 给路由表对象赋值
        /// </summary>
        public static Model.Interface getInterfacesort(DataRow rows)
        {
            Model.Interface i = null;
            try
            {
                if (rows != null)
                {
                    i = new Model.Interface();
                    if (rows["interfaceID"].ToString() != "")
                    {
                        i.interfaceID = int.Parse(rows["interfaceID"].ToString());
                    }
                    if (rows["DailyThreshold"].ToString() != "")
                    {
                        i.DailyThreshold = int.Parse(rows["DailyThreshold"].ToString());
                    }
                    // This column is read as "Priority" but stored in the priority property; the
                    // DataRow lookup ignores case when there is no exact match.
                    if (rows["Priority"].ToString() != "")
                    {
                        i.priority = int.Parse(rows["Priority"].ToString());
                    }
                    if (rows["mobileareas"].ToString() != "")
                    {
                        i.mobileareas = rows["mobileareas"].ToString();
                    }
                    if (rows["isusemobileno"].ToString() != "")
                    {
                        i.isusemobileno = int.Parse(rows["isusemobileno"].ToString());
                    }
                    if (rows["isauditinf"].ToString() != "")
                    {
                        i.isauditinf = int.Parse(rows["isauditinf"].ToString());
                    }
                    if (rows["minsendnum"].ToString() != "")
                    {
                        i.minsendnum = int.Parse(rows["minsendnum"].ToString());
                    }
                    if (rows["minsenddedcut"].ToString() != "")
                    {
                        i.minsenddedcut = int.Parse(rows["minsenddedcut"].ToString());
                    }
                    if (rows["minsendsorts"].ToString() != "")
                    {
                        i.minsendsorts = int.Parse(rows["minsendsorts"].ToString());
                    }
                    if (rows["sendForceSignMove"].ToString() != "")
                    {
                        i.sendForceSignMove = int.Parse(rows["sendForceSignMove"].ToString());
                    }
                    if (rows["sendForceSignAuto"].ToString() != "")
                    {
                        i.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());
                    }
                    if (rows["sendForceSignLocs"].ToString() != "")
                    {
                        i.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());
                    }
                    if (rows["setfocussignnos"].ToString() != "")
                    {
                        i.setfocussignnos = rows["setfocussignnos"].ToString();
                    }
                    else
                    {
                        i.setfocussignnos = "";
                    }
                    if (rows["setfocussignnolocs"].ToString() != "")
                    {
                        i.setfocussignnolocs = int.Parse(rows["setfocussignnolocs"].ToString());
                    }
                    else
                    {
                        // A missing value defaults to 1. Unlike getInterfaceall, a stored 0 is
                        // kept as 0 here.
                        i.setfocussignnolocs = 1;
                    }
                    if (rows["isuseblackseq"].ToString() != "")
                    {
                        i.isuseblackseq = int.Parse(rows["isuseblackseq"].ToString());
                    }
                    else
                    {
                        i.isuseblackseq = 0;
                    }
                    if (rows["blackseqnos"].ToString() != "")
                    {
                        i.blackseqnos = rows["blackseqnos"].ToString();
                    }
                    else
                    {
                        i.blackseqnos = "";
                    }
                    if (rows["setfocussigninfos"].ToString() != "")
                    {
                        i.setfocussigninfos = rows["setfocussigninfos"].ToString();
                    }
                    else
                    {
                        i.setfocussigninfos = "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            return i;
        }
    }





}
