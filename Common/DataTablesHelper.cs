/*
 * Turns one DataRow at a time into a populated Model object of type agents, blackword, black,
 * call, tempcall, _sms, smscommontype or Interface; two methods build an Interface from different
 * column sets. Every static method follows the same pattern. A null row gives null. Otherwise the
 * method creates the model and copies columns in a fixed order, parsing numeric and date text with
 * int.Parse, decimal.Parse or DateTime.Parse only when the text is non-empty. Any exception stops
 * the copying and is written to LogsHelper four times, and the partly filled object is still
 * returned. The methods share no state and need no call order.
 */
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
            // Starts as null so that a null row returns null, while a failure after construction
            // returns the partly filled object.
            Model.agents agent = null;
            try
            {
                // The only guard that yields a null result; an empty DataRow of the right table
                // still produces an object.
                if (rows != null)
                {
                    // Created before any column is read, so from here on the caller gets a
                    // non-null object even if a later column fails.
                    agent = new Model.agents();
                    // A database null arrives as DBNull.Value, which is not null but whose
                    // ToString() is the empty string, so the empty-string test is what skips null
                    // columns. A missing column makes the indexer throw, which jumps to the catch
                    // block.
                    if (rows["clientid"] != null && rows["clientid"].ToString() != "")
                    {
                        // int.Parse uses the current culture and throws on text such as "12a" or
                        // on values beyond the int range. The catch then takes over, and every
                        // field after this one keeps its default.
                        agent.clientid = int.Parse(rows["clientid"].ToString());
                    }
                    // No empty-string check is made for text columns, so a database null becomes
                    // "" rather than staying at the model default.
                    if (rows["clientname"] != null)
                    {
                        agent.clientname = rows["clientname"].ToString();
                    }
                    if (rows["mobile"] != null)
                    {
                        agent.mobile = rows["mobile"].ToString();
                    }
                    if (rows["userid"] != null && rows["userid"].ToString() != "")
                    {
                        agent.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["groupid"] != null && rows["groupid"].ToString() != "")
                    {
                        agent.groupid = int.Parse(rows["groupid"].ToString());
                    }
                    // The check is done here, before parsing, because DateTime.Parse("") would
                    // throw and abandon the rest of the row.
                    if (rows["createtime"] != null && rows["createtime"].ToString() != "")
                    {
                        // DateTime.Parse reads the text in the current culture. A value stored as
                        // "2020-01-02 10:00:00" parses on most cultures, but day-first or
                        // month-first text depends on the server settings.
                        agent.createtime =DateTime.Parse(rows["createtime"].ToString());
                    }
                    if (rows["qq"] != null)
                    {
                        agent.qq = rows["qq"].ToString();
                    }
                    if (rows["company"] != null)
                    {
                        agent.company =rows["company"].ToString();
                    }
                    // birthday is kept as raw text, while birthdaytime further down is parsed into
                    // a DateTime from its own column.
                    if (rows["birthday"] != null)
                    {
                        agent.birthday = rows["birthday"].ToString();
                    }
                    if (rows["address"] != null)
                    {
                        agent.address = rows["address"].ToString();
                    }
                    if (rows["email"] != null)
                    {
                        agent.email =rows["email"].ToString();
                    }
                    if (rows["post"] != null)
                    {
                        agent.post = rows["post"].ToString();
                    }
                    if (rows["compaymobile"] != null)
                    {
                        agent.compaymobile = rows["compaymobile"].ToString();
                    }
                    if (rows["remark"] != null)
                    {
                        agent.remark =rows["remark"].ToString();
                    }
                    if (rows["call"] != null)
                    {
                        agent.call =rows["call"].ToString();
                    }
                    // Parsed only when non-empty. A blank column leaves birthdaytime at the model
                    // default instead of failing the row.
                    if (rows["birthdaytime"] != null && rows["birthdaytime"].ToString() != "")
                    {
                        agent.birthdaytime = DateTime.Parse(rows["birthdaytime"].ToString());
                    }
                    if (rows["clientip"] != null)
                    {
                        agent.clientip=rows["clientip"].ToString();
                    }
                    if (rows["clientaccount"] != null)
                    {
                        agent.clientaccount = rows["clientaccount"].ToString();
                    }
                    if (rows["clientpwd"] != null)
                    {
                        // Copied as stored, with no transformation, so whatever the column holds
                        // is what the model carries.
                        agent.clientpwd = rows["clientpwd"].ToString();
                    }
                    // Last field copied. It is only set if every earlier column was present and
                    // parsed without throwing.
                    if (rows["isdelete"] != null && rows["isdelete"].ToString() != "")
                    {
                        agent.isdelete = int.Parse(rows["isdelete"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Message, Source, the full ToString() text and the exception object are logged
                // separately, so one failure produces four log calls.
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getagents # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns null only for a null row. After a caught exception this is the partly filled
            // object, and callers cannot tell it apart from a complete one.
            return agent;
        }
        /// <summary>
        /// 给黑名单关键字对象赋值
        /// </summary>
        public static Model.blackword getblackword(DataRow rows)
        {
            // Same contract as getagents: null for a null row, a partial object after a caught
            // exception.
            Model.blackword blackword = null;
            try
            {
                if (rows != null)
                {
                    blackword = new Model.blackword();
                    // Assigned first and without a check, so a database null gives "" and a
                    // missing column throws before any numeric field is set.
                    blackword.blackkeyword = rows["blackkeyword"].ToString();
                    // Unlike getagents, there is no null check on the cell; the
                    // DBNull-to-empty-string conversion alone decides whether to parse.
                    if (rows["id"].ToString() != "")
                    {
                        blackword.id = int.Parse(rows["id"].ToString());
                    }
                    // Only non-empty text is parsed. An unparsable date throws and leaves userid
                    // and isalls at their defaults.
                    if (rows["addtime"].ToString() != "")
                    {
                        blackword.addtime = DateTime.Parse(rows["addtime"].ToString());
                    }
                    if (rows["userid"].ToString()!= "")
                    {
                        blackword.userid =int.Parse(rows["userid"].ToString());
                    }
                    // isalls is parsed as an int with no range check, so any integer text the
                    // column holds is accepted as is.
                    if (rows["isalls"].ToString() != "")
                    {
                        blackword.isalls = int.Parse(rows["isalls"].ToString());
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
            // Null for a null row, otherwise the object as far as copying got.
            return blackword;
        }
        /// <summary>
        /// 给黑名单对象赋值
        /// </summary>
        public static Model.black getblack(DataRow rows)
        {
            // The smallest mapper here, reading only two columns; any other fields of black keep
            // their defaults.
            Model.black black = null;
            try
            {
                if (rows != null)
                {
                    black = new Model.black();
                    // mobile is copied as text before userid is read, so a bad userid still leaves
                    // mobile filled in the returned object.
                    black.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        black.userid = int.Parse(rows["userid"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the getblack tag, and the method carries on to return
                // whatever was set.
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getblack # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Null only when the row itself was null.
            return black;
        }

        /// <summary>
        /// 点对点上行对象赋值
        /// </summary>
        public static Model.call getcall(DataRow rows)
        {
            // Same null-or-partial contract as the other mappers.
            Model.call call = null;
            try
            {
                if (rows != null)
                {
                    
                    call = new Model.call();
                    // Id is copied as text, not parsed, so it may hold any string value; a
                    // database null becomes "".
                    call.Id = rows["Id"].ToString();
                    if (rows["WeekIndex"].ToString() != "")
                    {
                        // WeekIndex and InterfaceID are parsed as integers only when present. For
                        // example "3" becomes 3, and blank leaves the default.
                        call.WeekIndex = int.Parse(rows["WeekIndex"].ToString());
                    }
                    if (rows["InterfaceID"].ToString() != "")
                    {
                        call.InterfaceID = int.Parse(rows["InterfaceID"].ToString());
                    }
                    // The text fields mobile, content, AccessCode, MtContent and ExtNo are copied
                    // unchecked, so nulls become "" and a missing column ends the copy.
                    call.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        call.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["taskid"].ToString() != "")
                    {
                        call.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    call.content = rows["content"].ToString();
                    call.AccessCode = rows["AccessCode"].ToString();
                    call.MtContent = rows["MtContent"].ToString();
                    call.ExtNo = rows["ExtNo"].ToString();
                    // DeliverTime stays a string and is never parsed, so its format is whatever
                    // the column's ToString() produces.
                    call.DeliverTime = rows["DeliverTime"].ToString();
                    // dealStatus and dealflags are the last two fields. They are set only if every
                    // earlier column read and parsed successfully.
                    if (rows["dealStatus"].ToString() != "")
                    {
                        call.dealStatus = int.Parse(rows["dealStatus"].ToString());
                    }
                    if (rows["dealflags"].ToString() != "")
                    {
                        call.dealflags = int.Parse(rows["dealflags"].ToString());
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // The four log calls go to LogsHelper under the getcall tag.
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getcall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns the possibly partial call object, or null for a null row.
            return call;
        }

        /// <summary>
        /// 临时上行短讯对象赋值
        /// </summary>
        public static Model.tempcall gettempcall(DataRow rows)
        {
            // Same null-or-partial contract as the other mappers.
            Model.tempcall tempcall = null;
            try
            {
                if (rows != null)
                {
                    tempcall = new Model.tempcall();
                    // mid is copied as text; the separate numeric id column is parsed further
                    // down.
                    tempcall.mid = rows["mid"].ToString();
                    if (rows["interfaceid"].ToString() != "")
                    {
                        tempcall.interfaceid = int.Parse(rows["interfaceid"].ToString());
                    }
                    tempcall.mobile = rows["mobile"].ToString();
                    if (rows["userid"].ToString() != "")
                    {
                        tempcall.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["taskid"].ToString() != "")
                    {
                        tempcall.taskid = int.Parse(rows["taskid"].ToString());
                    }
                    tempcall.content = rows["content"].ToString();
                    if (rows["updatetime"].ToString() != "")
                    {
                        // updatetime is parsed before isread and status, so a bad date here leaves
                        // those flags and everything after them at their defaults.
                        tempcall.updatetime = DateTime.Parse(rows["updatetime"].ToString());
                    }
                    if (rows["isread"].ToString() != "")
                    {
                        tempcall.isread = int.Parse(rows["isread"].ToString());
                    }
                    if (rows["status"].ToString() != "")
                    {
                        tempcall.status = int.Parse(rows["status"].ToString());
                    }
                    // The row's id column is read late in the sequence. A failure in any earlier
                    // column leaves tempcall.id at its default even when the id itself is valid.
                    if (rows["id"].ToString() != "")
                    {
                        tempcall.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["addtime"].ToString() != "")
                    {
                        tempcall.addtime =DateTime.Parse(rows["addtime"].ToString());
                    }
                    // The lower-case column extno feeds the property Extno. It is the final step,
                    // so it is only reached when all earlier columns succeed.
                    tempcall.Extno = rows["extno"].ToString();
                }
            }
            catch (Exception ex)
            {
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # gettempcall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns the possibly partial tempcall object, or null for a null row.
            return tempcall;
        }

        /// <summary>
        /// 给短信对象赋值
        /// </summary>
        public static  Model._sms getsms(DataRow rows)
        {
            // Same null-or-partial contract as the other mappers.
            Model._sms sms = null;
            try
            {
                if (rows != null)
                {
                    sms = new Model._sms();
                    if (rows["smsid"].ToString() != "")
                    {
                        sms.smsid = int.Parse(rows["smsid"].ToString());
                    }
                    // Unlike the text columns in getcall, the _sms text fields are assigned only
                    // when non-empty, so a database null leaves the model default instead of "".
                    if (rows["smstype"].ToString() !="")
                    {
                       sms.smstype = rows["smstype"].ToString();
                    }
                    if (rows["subsmstype"].ToString() != "")
                    {
                       sms.subsmstype =rows["subsmstype"].ToString();
                    }
                    if (rows["sms"].ToString() != "")
                    {
                       sms.sms = rows["sms"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        // userid and isrecommend parse with int.Parse and throw on non-numeric
                        // text, which is then logged.
                        sms.userid =int.Parse(rows["userid"].ToString());
                    }
                    if (rows["isrecommend"].ToString() !="")
                    {
                       sms.isrecommend =int.Parse(rows["isrecommend"].ToString());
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
            // Returns the possibly partial _sms object, or null for a null row.
            return sms;
        }

        /// <summary>
        /// 给短信类型对象赋值
        /// </summary>
        public static Model.smscommontype getsmscommontype(DataRow rows)
        {
            // Same null-or-partial contract as the other mappers.
            Model.smscommontype smscommontype = null;
            try
            {
                if (rows != null)
                {
                    smscommontype = new Model.smscommontype();
                    // The four columns are guarded the same way: text is assigned only when
                    // non-empty, and smslevel is parsed as an int.
                    if (rows["id"].ToString() != "")
                    {
                       smscommontype.id =int.Parse(rows["id"].ToString());
                    }
                    if (rows["smstype"].ToString() !="")
                    {
                       smscommontype.smstype = rows["smstype"].ToString();
                    }
                    if (rows["smsptype"].ToString() !="")
                    {
                       smscommontype.smsptype = rows["smsptype"].ToString();
                    }
                    if (rows["smslevel"].ToString() != "")
                    {
                        smscommontype.smslevel =int.Parse(rows["smslevel"].ToString());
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
            // Returns the possibly partial smscommontype object, or null for a null row.
            return smscommontype;
        }

        /// <summary>
        /// 给路由表对象赋值
        /// </summary>
        public static Model.Interface getInterfaceall(DataRow rows)
        {
            // Reads the full set of route columns. getInterfacesort below fills only the
            // sorting-related subset into the same type.
            Model.Interface interfaceModel = null;
            try
            {
                if (rows != null)
                {
                    interfaceModel = new Model.Interface();
                    // interfaceID is parsed first, so even a partial result after a later failure
                    // usually carries its key.
                    if (rows["interfaceID"].ToString() != "")
                    {
                      interfaceModel.interfaceID =int.Parse(rows["interfaceID"].ToString());
                    }
                    // interfaceName, classname, dllpath and interval are copied as raw text with
                    // no empty check, so nulls become "".
                    interfaceModel.interfaceName = rows["interfaceName"].ToString();
                    interfaceModel.classname = rows["classname"].ToString();
                    interfaceModel.dllpath =rows["dllpath"].ToString();
                    interfaceModel.interval = rows["interval"].ToString();
                    if (rows["status"].ToString() != "")
                    {
                       interfaceModel.status =int.Parse(rows["status"].ToString());
                    }
                    if (rows["errstatus"].ToString() != "")
                    {
                       interfaceModel.errstatus =int.Parse(rows["errstatus"].ToString());
                    }
                    if (rows["point"].ToString() !="")
                    {
                       interfaceModel.point=int.Parse(rows["point"].ToString());
                    }
                    if (rows["isusedpoint"].ToString() !="")
                    {
                       interfaceModel.isusedpoint =int.Parse(rows["isusedpoint"].ToString());
                    }
                    if (rows["price"].ToString() !="")
                    {
                       // price is the only decimal here. decimal.Parse follows the current
                       // culture, so "0.05" relies on "." being the decimal separator.
                       interfaceModel.price=decimal.Parse(rows["price"].ToString());
                    }
                    if (rows["priority"].ToString() !="")
                    {
                       interfaceModel.priority =int.Parse(rows["priority"].ToString());
                    }
                    if (rows["maximum"].ToString() !="")
                    {
                       interfaceModel.maximum =int.Parse(rows["maximum"].ToString());
                    }
                    if (rows["interfacetype"].ToString() !="")
                    {
                       interfaceModel.interfacetype =int.Parse(rows["interfacetype"].ToString());
                    }
                    if (rows["remainpoint"].ToString() !="")
                    {
                       interfaceModel.remainpoint =int.Parse(rows["remainpoint"].ToString());
                    }
                    // payinfo, iscall, ismms, islong and template are plain integer parses that
                    // keep the model default when blank.
                    if (rows["payinfo"].ToString() != "")
                    {
                        interfaceModel.payinfo = int.Parse(rows["payinfo"].ToString());
                    }
                    if (rows["iscall"].ToString() != "")
                    {
                        interfaceModel.iscall = int.Parse(rows["iscall"].ToString());
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        interfaceModel.ismms = int.Parse(rows["ismms"].ToString());
                    }
                    if (rows["islong"].ToString() != "")
                    {
                       interfaceModel.islong =int.Parse(rows["islong"].ToString());
                    }
                    if (rows["template"].ToString() != "")
                    {
                        interfaceModel.template = int.Parse(rows["template"].ToString());
                    }
                    // The lower-case column losm fills the property Losm.
                    if (rows["losm"].ToString() != "")
                    {
                       interfaceModel.Losm =int.Parse(rows["losm"].ToString());
                    }
                    // AccessCode is assigned only when non-empty, unlike errCode and remark just
                    // below, which take "" for a null.
                    if (rows["AccessCode"].ToString() !="")
                    {
                       interfaceModel.AccessCode =rows["AccessCode"].ToString();
                    }
                   interfaceModel.errCode =rows["errCode"].ToString();
                    interfaceModel.remark = rows["remark"].ToString() ;
                    interfaceModel.fj1 = rows["fj1"].ToString();
                    interfaceModel.fj2 = rows["fj2"].ToString();
                    // Strips the literal prefix "1900-1-1 " that a time-only value carries when
                    // stored as a date. For example "1900-1-1 08:30:00" becomes "08:30:00". Text
                    // formatted any other way, such as "1900/1/1 08:30:00", is left unchanged.
                    interfaceModel.pmtime = rows["pmtime"].ToString().Replace("1900-1-1 ", "");
                    // The same prefix stripping is applied to amtime as to pmtime.
                    interfaceModel.amtime = rows["amtime"].ToString().Replace("1900-1-1 ", "");
                    if (rows["Threshold"].ToString() !="")
                    {
                       interfaceModel.Threshold =int.Parse(rows["Threshold"].ToString());
                    }
                    if (rows["ExtNoFlag"].ToString() !="")
                    {
                       interfaceModel.ExtNoFlag =int.Parse(rows["ExtNoFlag"].ToString());
                    }
                    if (rows["DailyThreshold"].ToString() != "")
                    {
                        interfaceModel.DailyThreshold = int.Parse(rows["DailyThreshold"].ToString());
                    }
                    // The four Approve* columns are copied as raw text in this order; a missing
                    // column among them ends the copy.
                    interfaceModel.ApproveUrl = rows["ApproveUrl"].ToString();
                    interfaceModel.ApproveRespone = rows["ApproveRespone"].ToString();
                    interfaceModel.ApproveResponeUrl = rows["ApproveResponeUrl"].ToString();
                    interfaceModel.ApproveResponeUrlRespone = rows["ApproveResponeUrlRespone"].ToString();
                    if (rows["Transparentflag"].ToString() !="")
                    {
                       interfaceModel.Transparentflag =int.Parse(rows["Transparentflag"].ToString());
                    }
                    // mobileareas keeps the model default when blank, while setfocussignnos and
                    // the fields after it are given explicit defaults in the else branches.
                    if (rows["mobileareas"].ToString() != "")
                    {
                        interfaceModel.mobileareas = rows["mobileareas"].ToString();
                    }
                    if (rows["isusemobileno"].ToString() != "")
                    {
                        interfaceModel.isusemobileno = int.Parse(rows["isusemobileno"].ToString());
                    }
                    if (rows["isauditinf"].ToString() != "")
                    {
                        interfaceModel.isauditinf = int.Parse(rows["isauditinf"].ToString());
                    }
                    if (rows["minsendnum"].ToString() != "")
                    {
                        // minsendnum, minsenddedcut and minsendsorts are parsed as plain integers
                        // with no range check.
                        interfaceModel.minsendnum = int.Parse(rows["minsendnum"].ToString());
                    }
                    if (rows["minsenddedcut"].ToString() != "")
                    {
                        interfaceModel.minsenddedcut = int.Parse(rows["minsenddedcut"].ToString());
                    }
                    if (rows["minsendsorts"].ToString() != "")
                    {
                        interfaceModel.minsendsorts = int.Parse(rows["minsendsorts"].ToString());
                    }
                    if (rows["sendForceSignMove"].ToString() != "")
                    {
                        interfaceModel.sendForceSignMove = int.Parse(rows["sendForceSignMove"].ToString());
                    }
                    if (rows["sendForceSignAuto"].ToString() != "")
                    {
                        interfaceModel.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());
                    }
                    if (rows["sendForceSignLocs"].ToString() != "")
                    {
                        interfaceModel.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());
                    }
                    // From here on each field gets an explicit value even when its column is
                    // blank, so later code sees "" rather than the model default.
                    if (rows["setfocussignnos"].ToString() != "")
                    {
                        interfaceModel.setfocussignnos = rows["setfocussignnos"].ToString();
                    }
                    else
                    {
                        interfaceModel.setfocussignnos = "";
                    }
                    // A blank value becomes 1. A stored value is parsed as is, and zero is
                    // corrected further down.
                    if (rows["setfocussignnolocs"].ToString() != "")
                    {
                        interfaceModel.setfocussignnolocs = int.Parse(rows["setfocussignnolocs"].ToString());
                    }
                    else
                    {
                        interfaceModel.setfocussignnolocs = 1;
                    }
                    // A blank isuseblackseq becomes 0 and a blank blackseqnos becomes "".
                    if (rows["isuseblackseq"].ToString() != "")
                    {
                        interfaceModel.isuseblackseq = int.Parse(rows["isuseblackseq"].ToString());
                    }
                    else
                    {
                        interfaceModel.isuseblackseq = 0;
                    }
                    if (rows["blackseqnos"].ToString() != "")
                    {
                        interfaceModel.blackseqnos = rows["blackseqnos"].ToString();
                    }
                    else
                    {
                        interfaceModel.blackseqnos = "";
                    }
                    // A blank manageuserid takes the fixed value 10; a stored value is parsed as
                    // is.
                    if (rows["manageuserid"].ToString() != "")
                    {
                        interfaceModel.manageuserid = int.Parse(rows["manageuserid"].ToString());
                    }
                    else
                    {
                        interfaceModel.manageuserid = 10;
                    }

                    // This runs after the parse, so a column holding "0" ends as 1, a blank ends
                    // as 1, and "3" stays 3. Once this step runs, setfocussignnolocs is at least
                    // non-zero.
                    if (interfaceModel.setfocussignnolocs == 0)
                    {
                        interfaceModel.setfocussignnolocs = 1;
                    }
                    // The last assignment; a blank column gives "".
                    if (rows["setfocussigninfos"].ToString() != "")
                    {
                        interfaceModel.setfocussigninfos = rows["setfocussigninfos"].ToString();
                    }
                    else
                    {
                        interfaceModel.setfocussigninfos = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing column, an unparsable number or a bad price, is
                // logged four times under the getInterfaceall tag.
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getInterfaceall # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns the possibly partial Interface object, or null for a null row.
            return interfaceModel;
        }
        /// <summary>
        /// 给路由表对象赋值
        /// </summary>
        public static Model.Interface getInterfacesort(DataRow rows)
        {
            // Builds an Interface from fewer columns than getInterfaceall. Fields it does not read
            // stay as the Model.Interface constructor leaves them, including manageuserid, which
            // gets no default of 10 here.
            Model.Interface interfaceModel = null;
            try
            {
                if (rows != null)
                {
                    interfaceModel = new Model.Interface();
                    // Reads only interfaceID, DailyThreshold, Priority and the sign and blacklist
                    // settings, so the row needs only those columns.
                    if (rows["interfaceID"].ToString() != "")
                    {
                        interfaceModel.interfaceID = int.Parse(rows["interfaceID"].ToString());
                    }
                    if (rows["DailyThreshold"].ToString() != "")
                    {
                        interfaceModel.DailyThreshold = int.Parse(rows["DailyThreshold"].ToString());
                    }
                    // The column is named "Priority" here and "priority" in getInterfaceall.
                    // DataRow lookup by name falls back to a case-insensitive match, so both
                    // spellings resolve against one column, as long as the table has no two
                    // columns differing only in case.
                    if (rows["Priority"].ToString() != "")
                    {
                        interfaceModel.priority = int.Parse(rows["Priority"].ToString());
                    }
                    if (rows["mobileareas"].ToString() != "")
                    {
                        interfaceModel.mobileareas = rows["mobileareas"].ToString();
                    }
                    if (rows["isusemobileno"].ToString() != "")
                    {
                        interfaceModel.isusemobileno = int.Parse(rows["isusemobileno"].ToString());
                    }
                    if (rows["isauditinf"].ToString() != "")
                    {
                        interfaceModel.isauditinf = int.Parse(rows["isauditinf"].ToString());
                    }
                    if (rows["minsendnum"].ToString() != "")
                    {
                        interfaceModel.minsendnum = int.Parse(rows["minsendnum"].ToString());
                    }
                    if (rows["minsenddedcut"].ToString() != "")
                    {
                        interfaceModel.minsenddedcut = int.Parse(rows["minsenddedcut"].ToString());
                    }
                    if (rows["minsendsorts"].ToString() != "")
                    {
                        interfaceModel.minsendsorts = int.Parse(rows["minsendsorts"].ToString());
                    }
                    if (rows["sendForceSignMove"].ToString() != "")
                    {
                        interfaceModel.sendForceSignMove = int.Parse(rows["sendForceSignMove"].ToString());
                    }
                    if (rows["sendForceSignAuto"].ToString() != "")
                    {
                        interfaceModel.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());
                    }
                    if (rows["sendForceSignLocs"].ToString() != "")
                    {
                        interfaceModel.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());
                    }
                    if (rows["setfocussignnos"].ToString() != "")
                    {
                        interfaceModel.setfocussignnos = rows["setfocussignnos"].ToString();
                    }
                    else
                    {
                        interfaceModel.setfocussignnos = "";
                    }
                    // A blank value defaults to 1 as in getInterfaceall, but no zero-to-one step
                    // follows, so a stored 0 stays 0 in this method.
                    if (rows["setfocussignnolocs"].ToString() != "")
                    {
                        interfaceModel.setfocussignnolocs = int.Parse(rows["setfocussignnolocs"].ToString());
                    }
                    else
                    {
                        interfaceModel.setfocussignnolocs = 1;
                    }
                    // The blank defaults for isuseblackseq (0) and blackseqnos ("") match
                    // getInterfaceall.
                    if (rows["isuseblackseq"].ToString() != "")
                    {
                        interfaceModel.isuseblackseq = int.Parse(rows["isuseblackseq"].ToString());
                    }
                    else
                    {
                        interfaceModel.isuseblackseq = 0;
                    }
                    if (rows["blackseqnos"].ToString() != "")
                    {
                        interfaceModel.blackseqnos = rows["blackseqnos"].ToString();
                    }
                    else
                    {
                        interfaceModel.blackseqnos = "";
                    }
                    // The final field; a blank column gives "".
                    if (rows["setfocussigninfos"].ToString() != "")
                    {
                        interfaceModel.setfocussigninfos = rows["setfocussigninfos"].ToString();
                    }
                    else
                    {
                        interfaceModel.setfocussigninfos = "";
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged under the getInterfacesort tag, and the partial object is
                // still returned.
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.Message);
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.Source);
                LogsHelper.Error("DataTablesHelper # getInterfacesort # {0} ", ex.ToString());
                LogsHelper.Error(ex);
            }
            // Returns null only for a null row; otherwise the subset-filled Interface object.
            return interfaceModel;
        }
    }





}
