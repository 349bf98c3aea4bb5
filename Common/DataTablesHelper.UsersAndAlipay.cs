/*
 * Maps single DataRow objects into the Model entities user, TblPayalipayConfig and
 * TblPayalipayLog, one static method per result. It reads columns by name and copies them onto a
 * new instance. Every mapper takes the same path: a null row yields null; otherwise the instance
 * is created first and then filled column by column. Each column is turned into text with
 * ToString, usually skipped when that text is empty, and then either parsed with int.Parse,
 * decimal.Parse or DateTime.Parse or copied as a string. Any exception, whether from a missing
 * column or from text that does not parse, is logged through LogsHelper and swallowed, so callers
 * get back a partly filled instance rather than an error. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Data;
using System.Web;
using Model;
namespace Common
{
    public partial class DataTablesHelper
    {
        #region user,TblPayalipayConfig,TblPayalipayLog实体类

        /// <summary>
        /// 获取user实体类
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static user getuser(DataRow rows)
        {
            // Starts as null so that a null row comes back as null; callers must check for null
            // before using the result.
            user userModel = null;
            // The whole mapping sits inside one try, so the first column that throws stops every
            // later column from being read. The catch below then logs and falls through to the
            // return.
            try
            {
                if (rows != null)
                {
                    // The instance exists before any column is read, which is why an exception
                    // partway through returns a partly filled user instead of null. Example: if
                    // "point" holds "12.5", int.Parse throws at that column. userid and the eight
                    // text columns before it are already set, and every later property keeps
                    // whatever the user constructor gives it.
                    userModel = new user();
                    // A database NULL reaches this check as DBNull, whose ToString is the empty
                    // string. The test therefore treats NULL and empty text alike and leaves
                    // userid unset rather than trying to parse it.
                    if (rows["userid"].ToString() != "")
                    {
                        // int.Parse accepts only whole-number text with an optional sign. A value
                        // such as "1e3" throws FormatException, and one beyond Int32 range throws
                        // OverflowException; the catch swallows both.
                        userModel.userid = int.Parse(rows["userid"].ToString());
                    }
                    // These text columns are copied with no empty check, so a NULL column becomes
                    // the empty string here rather than null. Code reading account, password and
                    // the rest can count on a non-null string once the mapping got past this
                    // point.
                    userModel.account = rows["account"].ToString();
                    userModel.password = rows["password"].ToString();
                    userModel.realname = rows["realname"].ToString();
                    userModel.telephone = rows["telephone"].ToString();
                    userModel.mobile = rows["mobile"].ToString();
                    userModel.qq = rows["qq"].ToString();
                    userModel.email = rows["email"].ToString();
                    userModel.manager = rows["manager"].ToString();
                    // From here most numeric columns follow one rule: an empty value leaves the
                    // property untouched. A NULL "point" therefore does not force zero but keeps
                    // the model's initial value.
                    if (rows["point"].ToString() != "")
                    {
                        userModel.point = int.Parse(rows["point"].ToString());
                    }
                    if (rows["isusedpoint"].ToString() != "")
                    {
                        userModel.isusedpoint = int.Parse(rows["isusedpoint"].ToString());
                    }
                    if (rows["remainpoint"].ToString() != "")
                    {
                        userModel.remainpoint = int.Parse(rows["remainpoint"].ToString());
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        userModel.ismms = int.Parse(rows["ismms"].ToString());
                    }
                    // address sits between numeric columns but is copied unconditionally like the
                    // text columns above, so NULL gives "".
                    userModel.address = rows["address"].ToString();
                    // The mms columns are read independently of ismms, so a row's mms counters are
                    // mapped even when ismms is empty or zero.
                    if (rows["mmspoint"].ToString() != "")
                    {
                        userModel.mmspoint = int.Parse(rows["mmspoint"].ToString());
                    }
                    if (rows["mmsisusedpoint"].ToString() != "")
                    {
                        userModel.mmsisusedpoint = int.Parse(rows["mmsisusedpoint"].ToString());
                    }
                    if (rows["mmsremainpoint"].ToString() != "")
                    {
                        userModel.mmsremainpoint = int.Parse(rows["mmsremainpoint"].ToString());
                    }
                    // Each of these four id columns is parsed on its own; a NULL in one leaves
                    // only that property unset and does not block the others.
                    if (rows["businessuserid"].ToString() != "")
                    {
                        userModel.businessuserid = int.Parse(rows["businessuserid"].ToString());
                    }
                    if (rows["financialuserid"].ToString() != "")
                    {
                        userModel.financialuserid = int.Parse(rows["financialuserid"].ToString());
                    }
                    if (rows["serviceuserid"].ToString() != "")
                    {
                        userModel.serviceuserid = int.Parse(rows["serviceuserid"].ToString());
                    }
                    if (rows["manageruserid"].ToString() != "")
                    {
                        userModel.manageruserid = int.Parse(rows["manageruserid"].ToString());
                    }
                    if (rows["deductstart"].ToString() != "")
                    {
                        userModel.deductstart = int.Parse(rows["deductstart"].ToString());
                    }
                    // These flag columns are plain integers here; no range is enforced, so a value
                    // such as 7 is stored as is.
                    if (rows["isresend"].ToString() != "")
                    {
                        userModel.isresend = int.Parse(rows["isresend"].ToString());
                    }
                    if (rows["islongsms"].ToString() != "")
                    {
                        userModel.islongsms = int.Parse(rows["islongsms"].ToString());
                    }
                    if (rows["issub"].ToString() != "")
                    {
                        userModel.issub = int.Parse(rows["issub"].ToString());
                    }
                    if (rows["isdownload"].ToString() != "")
                    {
                        userModel.isdownload = int.Parse(rows["isdownload"].ToString());
                    }
                    // company is copied unconditionally, so NULL becomes "", unlike companyAddr
                    // further down, which is copied only when non-empty.
                    userModel.company = rows["company"].ToString();
                    if (rows["parentuserid"].ToString() != "")
                    {
                        userModel.parentuserid = int.Parse(rows["parentuserid"].ToString());
                    }
                    if (rows["payinfo"].ToString() != "")
                    {
                        userModel.payinfo = int.Parse(rows["payinfo"].ToString());
                    }
                    if (rows["charge"].ToString() != "")
                    {
                        userModel.charge = int.Parse(rows["charge"].ToString());
                    }
                    if (rows["price"].ToString() != "")
                    {
                        // decimal.Parse keeps fractional digits that int.Parse would reject, so a
                        // price of "0.045" maps to 0.045m. The text is produced by the column's
                        // ToString and parsed back under the same current culture.
                        userModel.price = decimal.Parse(rows["price"].ToString());
                    }
                    // iscall is kept as text, unlike the flags around it, so no parse can fail on
                    // it and NULL becomes "".
                    userModel.iscall = rows["iscall"].ToString();
                    if (rows["isstatus"].ToString() != "")
                    {
                        userModel.isstatus = int.Parse(rows["isstatus"].ToString());
                    }
                    // birthtime and birthcontent are copied as raw text, so birthtime keeps
                    // whatever format the column's ToString produced and is never checked as a
                    // date.
                    userModel.birthtime = rows["birthtime"].ToString();
                    userModel.birthcontent = rows["birthcontent"].ToString();
                    if (rows["isauto"].ToString() != "")
                    {
                        userModel.isauto = int.Parse(rows["isauto"].ToString());
                    }
                    // smslong and deduct are parsed as whole numbers only; a stored fraction
                    // throws and ends the mapping at that column.
                    if (rows["smslong"].ToString() != "")
                    {
                        userModel.smslong = int.Parse(rows["smslong"].ToString());
                    }
                    if (rows["deduct"].ToString() != "")
                    {
                        userModel.deduct = int.Parse(rows["deduct"].ToString());
                    }
                    if (rows["usertype"].ToString() != "")
                    {
                        userModel.usertype = int.Parse(rows["usertype"].ToString());
                    }
                    if (rows["isaudit"].ToString() != "")
                    {
                        userModel.isaudit = int.Parse(rows["isaudit"].ToString());
                    }
                    if (rows["isalarm"].ToString() != "")
                    {
                        userModel.isalarm = int.Parse(rows["isalarm"].ToString());
                    }
                    if (rows["isshowinterface"].ToString() != "")
                    {
                        userModel.isshowinterface = int.Parse(rows["isshowinterface"].ToString());
                    }
                    if (rows["isrestore"].ToString() != "")
                    {
                        userModel.isrestore = int.Parse(rows["isrestore"].ToString());
                    }
                    if (rows["subpackage"].ToString() != "")
                    {
                        userModel.subpackage = int.Parse(rows["subpackage"].ToString());
                    }
                    // auditnum is a count parsed like the flags; an empty value leaves the
                    // property at its initial value, not zero.
                    if (rows["auditnum"].ToString() != "")
                    {
                        userModel.auditnum = int.Parse(rows["auditnum"].ToString());
                    }
                    if (rows["isaccumulate"].ToString() != "")
                    {
                        userModel.isaccumulate = int.Parse(rows["isaccumulate"].ToString());
                    }
                    if (rows["accumulate"].ToString() != "")
                    {
                        userModel.accumulate = int.Parse(rows["accumulate"].ToString());
                    }
                    if (rows["isreissue"].ToString() != "")
                    {
                        userModel.isreissue = int.Parse(rows["isreissue"].ToString());
                    }
                    if (rows["previoustime"].ToString() != "")
                    {
                        // previoustime is parsed as a whole number, not a date, so only digits
                        // with an optional sign are accepted here.
                        userModel.previoustime = int.Parse(rows["previoustime"].ToString());
                    }
                    if (rows["conntectsign"].ToString() != "")
                    {
                        userModel.conntectsign = int.Parse(rows["conntectsign"].ToString());
                    }
                    // Every property from here to userSign is only set when its column has text,
                    // so the order of these blocks matters only for how far a failing row gets.
                    if (rows["isrepeat"].ToString() != "")
                    {
                        userModel.isrepeat = int.Parse(rows["isrepeat"].ToString());
                    }
                    if (rows["isdelete"].ToString() != "")
                    {
                        userModel.isdelete = int.Parse(rows["isdelete"].ToString());
                    }
                    if (rows["isuse"].ToString() != "")
                    {
                        userModel.isuse = int.Parse(rows["isuse"].ToString());
                    }
                    if (rows["interfaceGroupId"].ToString() != "")
                    {
                        // The interface group ids are mapped independently of each other and of
                        // the flags that may refer to them.
                        userModel.interfaceGroupId = int.Parse(rows["interfaceGroupId"].ToString());
                    }
                    if (rows["interfaceMMSGroupId"].ToString() != "")
                    {
                        userModel.interfaceMMSGroupId = int.Parse(rows["interfaceMMSGroupId"].ToString());
                    }
                    // sendForceSign is parsed here, while forceSign and userSign below are text
                    // copied unconditionally, so NULL in either becomes "".
                    if (rows["sendForceSign"].ToString() != "")
                    {
                        userModel.sendForceSign = int.Parse(rows["sendForceSign"].ToString());
                    }
                    userModel.forceSign = rows["forceSign"].ToString();
                    userModel.userSign = rows["userSign"].ToString();
                    if (rows["iscollectwhite"].ToString() != "")
                    {
                        // From iscollectwhite on, some columns get an explicit fallback when empty
                        // instead of being left alone. Here 0 is written, so after a successful
                        // mapping this property no longer depends on the model's initial value.
                        userModel.iscollectwhite = int.Parse(rows["iscollectwhite"].ToString());
                    }
                    else
                    {
                        userModel.iscollectwhite = 0;
                    }
                    if (rows["isusewhite"].ToString() != "")
                    {
                        userModel.isusewhite = int.Parse(rows["isusewhite"].ToString());
                    }
                    else
                    {
                        userModel.isusewhite = 0;
                    }
                    if (rows["useBackSeg"].ToString() != "")
                    {
                        userModel.UseBackSeg = int.Parse(rows["useBackSeg"].ToString());
                    }
                    else
                    {
                        // useBackSeg falls back to 1 rather than 0, so a NULL here means the
                        // opposite of a NULL in iscollectwhite or isusewhite. Example: NULL
                        // useBackSeg gives UseBackSeg = 1, while NULL isusewhite gives 0.
                        userModel.UseBackSeg = 1;
                    }
                    // custgroupid and isreguser return to the plain rule, with no fallback on
                    // empty.
                    if (rows["custgroupid"].ToString() != "")
                    {
                        userModel.custgroupid = int.Parse(rows["custgroupid"].ToString());
                    }
                    if (rows["isreguser"].ToString() != "")
                    {
                        userModel.isreguser = int.Parse(rows["isreguser"].ToString());
                    }
                    // extno is copied as text and only when non-empty, so NULL keeps the model's
                    // initial value instead of becoming "" as account does.
                    if (rows["extno"].ToString() != "")
                    {
                        userModel.extno = rows["extno"].ToString();
                    }
                    if (rows["smsrepoint"].ToString() != "")
                    {
                        userModel.smsrepoint = int.Parse(rows["smsrepoint"].ToString());
                    }
                    if (rows["mmsrepoint"].ToString() != "")
                    {
                        userModel.mmsrepoint = int.Parse(rows["mmsrepoint"].ToString());
                    }
                    // showupTime is kept as text, not parsed.
                    if (rows["showupTime"].ToString() != "")
                    {
                        userModel.showupTime = rows["showupTime"].ToString();
                    }
                    // valiipaddruse is copied as text, while valiipaddr below is parsed as an
                    // integer. Each follows the type of its own property, so swapping the two
                    // columns' handling would not compile or would throw.
                    if (rows["valiipaddruse"].ToString() != "")
                    {
                        userModel.valiipaddruse = rows["valiipaddruse"].ToString();
                    }
                    if (rows["valiipaddr"].ToString() != "")
                    {
                        userModel.valiipaddr = int.Parse(rows["valiipaddr"].ToString());
                    }
                    if (rows["priority"].ToString() != "")
                    {
                        // The column name and the property name differ in letter case. The lookup
                        // uses the column name and the assignment uses the property name, so
                        // renaming either side must be done here.
                        userModel.Priority = int.Parse(rows["priority"].ToString());
                    }
                    if (rows["useBlack"].ToString() != "")
                    {
                        userModel.UseBlack = int.Parse(rows["useBlack"].ToString());
                    }
                    if (rows["useForceInterface"].ToString() != "")
                    {
                        userModel.UseForceInterface = int.Parse(rows["useForceInterface"].ToString());
                    }
                    if (rows["companyAddr"].ToString() != "")
                    {
                        // companyAddr is set only when non-empty, so a NULL keeps the initial
                        // value rather than "".
                        userModel.companyAddr = rows["companyAddr"].ToString();
                    }
                    if (rows["isbtnfilter"].ToString() != "")
                    {
                        userModel.isbtnfilter = int.Parse(rows["isbtnfilter"].ToString());
                    }
                    if (rows["isbtnsecfilter"].ToString() != "")
                    {
                        userModel.isbtnsecfilter = int.Parse(rows["isbtnsecfilter"].ToString());
                    }
                    if (rows["isbtnsame"].ToString() != "")
                    {
                        userModel.isbtnsame = int.Parse(rows["isbtnsame"].ToString());
                    }
                    // Each of these query and filter flags is parsed alone; a NULL in one does not
                    // block the next.
                    if (rows["isqueryphone"].ToString() != "")
                    {
                        userModel.isqueryphone = int.Parse(rows["isqueryphone"].ToString());
                    }
                    if (rows["isqueryvoucher"].ToString() != "")
                    {
                        userModel.isqueryvoucher = int.Parse(rows["isqueryvoucher"].ToString());
                    }
                    if (rows["isresource"].ToString() != "")
                    {
                        userModel.isresource = int.Parse(rows["isresource"].ToString());
                    }
                    if (rows["mmsprice"].ToString() != "")
                    {
                        // mmsprice is parsed as a decimal like price, so fractional values are
                        // kept.
                        userModel.mmsprice = decimal.Parse(rows["mmsprice"].ToString());
                    }
                    if (rows["seeOperater"].ToString() != "")
                    {
                        userModel.SeeOperater = int.Parse(rows["seeOperater"].ToString());
                    }
                    if (rows["seeRealname"].ToString() != "")
                    {
                        userModel.SeeRealname = int.Parse(rows["seeRealname"].ToString());
                    }
                    if (rows["isordersms"].ToString() != "")
                    {
                        userModel.isordersms = int.Parse(rows["isordersms"].ToString());
                    }
                    if (rows["isfileresource"].ToString() != "")
                    {
                        userModel.isfileresource = int.Parse(rows["isfileresource"].ToString());
                    }
                    if (rows["isshouwaccount"].ToString() != "")
                    {
                        userModel.isshouwaccount = int.Parse(rows["isshouwaccount"].ToString());
                    }
                    if (rows["seeVoucherMark"].ToString() != "")
                    {
                        userModel.SeeVoucherMark = int.Parse(rows["seeVoucherMark"].ToString());
                    }
                    if (rows["useMobileArea"].ToString() != "")
                    {
                        userModel.UseMobileArea = int.Parse(rows["useMobileArea"].ToString());
                    }
                    if (rows["SeeSubmitRe"].ToString() != "")
                    {
                        userModel.SeeSubmitRe = int.Parse(rows["SeeSubmitRe"].ToString());
                    }
                    if (rows["SeeSendRe"].ToString() != "")
                    {
                        userModel.SeeSendRe = int.Parse(rows["SeeSendRe"].ToString());
                    }
                    if (rows["mustSign"].ToString() != "")
                    {
                        userModel.MustSign = int.Parse(rows["mustSign"].ToString());
                    }
                    // minNum and maxNum are parsed independently and no relation between them is
                    // checked here, so a row with minNum above maxNum maps exactly as stored.
                    if (rows["minNum"].ToString() != "")
                    {
                        userModel.MinNum = int.Parse(rows["minNum"].ToString());
                    }
                    if (rows["maxNum"].ToString() != "")
                    {
                        userModel.MaxNum = int.Parse(rows["maxNum"].ToString());
                    }
                    if (rows["showPU"].ToString() != "")
                    {
                        userModel.ShowPU = int.Parse(rows["showPU"].ToString());
                    }
                    if (rows["showBU"].ToString() != "")
                    {
                        userModel.ShowBU = int.Parse(rows["showBU"].ToString());
                    }
                    // remark and imgInfo are copied unconditionally into Remark and ImgInfo, so
                    // NULL becomes "".
                    userModel.Remark = rows["remark"].ToString();
                    userModel.ImgInfo = rows["imgInfo"].ToString();
                    if (rows["Vmsprice"].ToString() != "")
                    {
                        // Vmsprice is the third decimal column; the Vms counters and group id that
                        // follow are integers and are set only when present.
                        userModel.Vmsprice = decimal.Parse(rows["Vmsprice"].ToString());
                    }
                    if (rows["Vmsremainpoint"].ToString() != "")
                    {
                        userModel.Vmsremainpoint = int.Parse(rows["Vmsremainpoint"].ToString());
                    }
                    if (rows["Vmsisusedpoint"].ToString() != "")
                    {
                        userModel.Vmsisusedpoint = int.Parse(rows["Vmsisusedpoint"].ToString());
                    }
                    if (rows["Vmspoint"].ToString() != "")
                    {
                        userModel.Vmspoint = int.Parse(rows["Vmspoint"].ToString());
                    }
                    if (rows["InterfacevmsGroupId"].ToString() != "")
                    {
                        userModel.InterfacevmsGroupId = int.Parse(rows["InterfacevmsGroupId"].ToString());
                    }
                    if (rows["Vmsrepoint"].ToString() != "")
                    {
                        userModel.Vmsrepoint = int.Parse(rows["Vmsrepoint"].ToString());
                    }
                    if (rows["Returnvmspoint"].ToString() != "")
                    {
                        userModel.Returnvmspoint = int.Parse(rows["Returnvmspoint"].ToString());
                    }
                    if (rows["Isvms"].ToString() != "")
                    {
                        userModel.Isvms = int.Parse(rows["Isvms"].ToString());
                    }
                    // useForceInterface2 is mapped separately from useForceInterface, and neither
                    // value affects the other here.
                    if (rows["useForceInterface2"].ToString() != "")
                    {
                        userModel.UseForceInterface2 = int.Parse(rows["useForceInterface2"].ToString());
                    }
                    if (rows["getreportmotype"].ToString() != "")
                    {
                        userModel.getreportmotype = int.Parse(rows["getreportmotype"].ToString());
                    }
                    // reporturls and mourls are copied as text only when non-empty; no splitting
                    // or validation is done.
                    if (rows["reporturls"].ToString() != "")
                    {
                        userModel.reporturls = rows["reporturls"].ToString();
                    }
                    if (rows["mourls"].ToString() != "")
                    {
                        userModel.mourls = rows["mourls"].ToString();
                    }
                    if (rows["sendForceSignLocs"].ToString() != "")
                    {
                        // sendForceSignLocs and sendForceSignAuto are parsed as integers,
                        // separately from sendForceSign above.
                        userModel.sendForceSignLocs = int.Parse(rows["sendForceSignLocs"].ToString());
                    }
                    if (rows["sendForceSignAuto"].ToString() != "")
                    {
                        userModel.sendForceSignAuto = int.Parse(rows["sendForceSignAuto"].ToString());
                    }
                    if (rows["minsendnum"].ToString() != "")
                    {
                        // The minsend columns are five independent integers; none is derived from
                        // another.
                        userModel.minsendnum = int.Parse(rows["minsendnum"].ToString());
                    }
                    if (rows["minsenddedcut"].ToString() != "")
                    {
                        userModel.minsenddedcut = int.Parse(rows["minsenddedcut"].ToString());
                    }
                    if (rows["minsendsorts"].ToString() != "")
                    {
                        userModel.minsendsorts = int.Parse(rows["minsendsorts"].ToString());
                    }
                    if (rows["minsendused"].ToString() != "")
                    {
                        userModel.minsendused = int.Parse(rows["minsendused"].ToString());
                    }
                    if (rows["minsendwaits"].ToString() != "")
                    {
                        userModel.minsendwaits = int.Parse(rows["minsendwaits"].ToString());
                    }
                    // Createtime receives the column's text as produced by ToString, so a datetime
                    // column yields its culture-formatted string, not a DateTime.
                    if (rows["createtime"] != null && rows["createtime"].ToString() != "")
                    {
                        userModel.Createtime = rows["createtime"].ToString();
                    }
                    if (rows["showdedcutes"].ToString() != "")
                    {
                        userModel.showdedcutes = int.Parse(rows["showdedcutes"].ToString());
                    }
                    if (rows["dedcutescont"].ToString() != "")
                    {
                        userModel.dedcutescont = int.Parse(rows["dedcutescont"].ToString());
                    }
                    // mobilemaxsend is a plain integer; no limit is applied here.
                    if (rows["mobilemaxsend"].ToString() != "")
                    {
                        userModel.mobilemaxsend = int.Parse(rows["mobilemaxsend"].ToString());
                    }
                    if (rows["packageGroupId"].ToString() != "")
                    {
                        // packageGroupId and the three white group ids are mapped independently
                        // and left unset when empty.
                        userModel.packageGroupId = int.Parse(rows["packageGroupId"].ToString());
                    }
                    if (rows["interfaceSmsWhiteGroupId"].ToString() != "")
                    {
                        userModel.interfaceSmsWhiteGroupId = int.Parse(rows["interfaceSmsWhiteGroupId"].ToString());
                    }
                    if (rows["interfaceMmsWhiteGroupId"].ToString() != "")
                    {
                        userModel.interfaceMmsWhiteGroupId = int.Parse(rows["interfaceMmsWhiteGroupId"].ToString());
                    }
                    if (rows["interfaceVmsWhiteGroupId"].ToString() != "")
                    {
                        userModel.interfaceVmsWhiteGroupId = int.Parse(rows["interfaceVmsWhiteGroupId"].ToString());
                    }
                    if (rows["setfocussignsort"].ToString() != "")
                    {
                        userModel.setfocussignsort = int.Parse(rows["setfocussignsort"].ToString());
                    }
                    if (rows["activetime"].ToString() != "")
                    {
                        // activetime and rechargemessagetime below are kept as text, so their
                        // format follows the column's ToString.
                        userModel.activetime = rows["activetime"].ToString();
                    }
                    if (rows["rechargemessage"].ToString() != "")
                    {
                        // rechargemessage and rechargemessageused are parsed separately; no
                        // relation between them is checked.
                        userModel.rechargemessage = int.Parse(rows["rechargemessage"].ToString());
                    }
                    if (rows["rechargemessageused"].ToString() != "")
                    {
                        userModel.rechargemessageused = int.Parse(rows["rechargemessageused"].ToString());
                    }
                    if (rows["rechargemessagetime"].ToString() != "")
                    {
                        userModel.rechargemessagetime = rows["rechargemessagetime"].ToString();
                    }
                    if (rows["containstextused"].ToString() != "")
                    {
                        // containstextused follows the plain rule and gets no fallback, unlike the
                        // three columns after it.
                        userModel.containstextused = int.Parse(rows["containstextused"].ToString());
                    }
                    if (rows["rechargemessagecount"].ToString() != "")
                    {
                        userModel.rechargemessagecount = int.Parse(rows["rechargemessagecount"].ToString());
                    }
                    else
                    {
                        // rechargemessagecount falls back to 0 when the column is NULL or empty.
                        userModel.rechargemessagecount = 0;
                    }
                    if (rows["UsePersonSign"].ToString() != "")
                    {
                        userModel.UsePersonSign = int.Parse(rows["UsePersonSign"].ToString());
                    }
                    else
                    {
                        // UsePersonSign falls back to 0, like rechargemessagecount.
                        userModel.UsePersonSign = 0;
                    }
                    if (rows["userdefinetype"].ToString() != "")
                    {
                        userModel.userdefinetype = int.Parse(rows["userdefinetype"].ToString());
                    }
                    else
                    {
                        // userdefinetype falls back to 1. This is the last column read, so
                        // reaching it means every column above existed and parsed.
                        userModel.userdefinetype = 1;
                    }
                }
            }
            catch (Exception er)
            {
                // Four log calls record the message, the source, the full text with stack trace,
                // and the exception object. The method then returns what was built, so a failed
                // mapping shows up only in the log, not to the caller.
                LogsHelper.Error("DataTablesHelper # getuser # {0} ", er.Message);
                LogsHelper.Error("DataTablesHelper # getuser # {0} ", er.Source);
                LogsHelper.Error("DataTablesHelper # getuser # {0} ", er.ToString());
                LogsHelper.Error(er);
            }
            // Null for a null row, a full user on success, or a partly filled user if any column
            // threw.
            return userModel;
        }

        /// <summary>
        /// 获取tblpayalipayconfig实体类
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblPayalipayConfig getTblPayalipayConfigAlls(DataRow rows)
        {
            // Null is returned unchanged when the row is null.
            TblPayalipayConfig alipayConfigModel = null;
            try
            {
                if (rows != null)
                {
                    // Created before any column is read, so a failure returns the fields set so
                    // far.
                    alipayConfigModel = new TblPayalipayConfig();
                    // Unlike getuser, every column here, text included, is copied only when
                    // non-empty. A NULL text column therefore leaves its property at its initial
                    // value rather than "".
                    if (rows["id"].ToString() != "")
                    {
                        alipayConfigModel.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["payname"].ToString() != "")
                    {
                        alipayConfigModel.payname = rows["payname"].ToString();
                    }
                    if (rows["paydesc"].ToString() != "")
                    {
                        alipayConfigModel.paydesc = rows["paydesc"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        alipayConfigModel.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["createtime"].ToString() != "")
                    {
                        // When the column holds a DateTime, its default ToString keeps only whole
                        // seconds. A stored value with 250 milliseconds comes back with 0
                        // milliseconds, and text that DateTime.Parse rejects ends the mapping
                        // here.
                        alipayConfigModel.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                    if (rows["isused"].ToString() != "")
                    {
                        // isused is parsed as a whole number; no range is enforced.
                        alipayConfigModel.isused = int.Parse(rows["isused"].ToString());
                    }
                    // The remaining columns are text copied as is, with no trimming or validation.
                    // A value of a single space is not "" and is copied unchanged.
                    if (rows["partner"].ToString() != "")
                    {
                        alipayConfigModel.partner = rows["partner"].ToString();
                    }
                    if (rows["keys"].ToString() != "")
                    {
                        alipayConfigModel.keys = rows["keys"].ToString();
                    }
                    if (rows["inputcharset"].ToString() != "")
                    {
                        alipayConfigModel.inputcharset = rows["inputcharset"].ToString();
                    }
                    if (rows["signtype"].ToString() != "")
                    {
                        alipayConfigModel.signtype = rows["signtype"].ToString();
                    }
                    if (rows["paymenttype"].ToString() != "")
                    {
                        alipayConfigModel.paymenttype = rows["paymenttype"].ToString();
                    }
                    if (rows["notifyurl"].ToString() != "")
                    {
                        alipayConfigModel.notifyurl = rows["notifyurl"].ToString();
                    }
                    if (rows["returnurl"].ToString() != "")
                    {
                        alipayConfigModel.returnurl = rows["returnurl"].ToString();
                    }
                    if (rows["selleremail"].ToString() != "")
                    {
                        // selleremail is the last column; reaching it means every column above
                        // existed and parsed.
                        alipayConfigModel.selleremail = rows["selleremail"].ToString();
                    }
                }
            }
            catch (Exception er)
            {
                // Logs four views of the exception, then falls through so the caller gets the
                // partial instance.
                LogsHelper.Error("DataTablesHelper # getTblPayalipayConfigAlls # {0} ", er.Message);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayConfigAlls # {0} ", er.Source);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayConfigAlls # {0} ", er.ToString());
                LogsHelper.Error(er);
            }
            // Null for a null row, otherwise a full or partly filled config.
            return alipayConfigModel;
        }

        /// <summary>
        /// 获取TblPayalipayLogAlls实体类
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblPayalipayLog getTblPayalipayLogAlls(DataRow rows)
        {
            // Null is returned unchanged when the row is null.
            TblPayalipayLog logModel = null;
            try
            {
                if (rows != null)
                {
                    // Created before any column is read, so a failure returns the fields set so
                    // far.
                    logModel = new TblPayalipayLog();
                    // Every column here is copied only when non-empty, text included, so NULL
                    // leaves the property untouched.
                    if (rows["id"].ToString() != "")
                    {
                        logModel.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["partner"].ToString() != "")
                    {
                        logModel.partner = rows["partner"].ToString();
                    }
                    if (rows["keys"].ToString() != "")
                    {
                        logModel.keys = rows["keys"].ToString();
                    }
                    if (rows["inputcharset"].ToString() != "")
                    {
                        logModel.inputcharset = rows["inputcharset"].ToString();
                    }
                    if (rows["signtype"].ToString() != "")
                    {
                        logModel.signtype = rows["signtype"].ToString();
                    }
                    if (rows["paymenttype"].ToString() != "")
                    {
                        logModel.paymenttype = rows["paymenttype"].ToString();
                    }
                    if (rows["notifyurl"].ToString() != "")
                    {
                        logModel.notifyurl = rows["notifyurl"].ToString();
                    }
                    if (rows["returnurl"].ToString() != "")
                    {
                        logModel.returnurl = rows["returnurl"].ToString();
                    }
                    if (rows["selleremail"].ToString() != "")
                    {
                        logModel.selleremail = rows["selleremail"].ToString();
                    }
                    if (rows["outtradeno"].ToString() != "")
                    {
                        logModel.outtradeno = rows["outtradeno"].ToString();
                    }
                    if (rows["subject"].ToString() != "")
                    {
                        logModel.subject = rows["subject"].ToString();
                    }
                    if (rows["totalfee"].ToString() != "")
                    {
                        // totalfee is kept as a string, not parsed, so no numeric format can make
                        // this method fail here; any numeric comparison needs its own parse.
                        logModel.totalfee = rows["totalfee"].ToString();
                    }
                    if (rows["body"].ToString() != "")
                    {
                        logModel.body = rows["body"].ToString();
                    }
                    if (rows["showurl"].ToString() != "")
                    {
                        logModel.showurl = rows["showurl"].ToString();
                    }
                    if (rows["antiphishingkey"].ToString() != "")
                    {
                        logModel.antiphishingkey = rows["antiphishingkey"].ToString();
                    }
                    if (rows["exterinvokeip"].ToString() != "")
                    {
                        logModel.exterinvokeip = rows["exterinvokeip"].ToString();
                    }
                    if (rows["createtime"].ToString() != "")
                    {
                        // DateTime.Parse reads the column's text, so a DateTime column loses
                        // sub-second precision on the round trip, as in getTblPayalipayConfigAlls.
                        logModel.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                    if (rows["paystatus"].ToString() != "")
                    {
                        // paystatus is parsed as a whole number; no set of allowed values is
                        // checked.
                        logModel.paystatus = int.Parse(rows["paystatus"].ToString());
                    }
                    if (rows["updatetime"].ToString() != "")
                    {
                        // updatetime is parsed independently of createtime, so either may be set
                        // without the other.
                        logModel.updatetime = DateTime.Parse(rows["updatetime"].ToString());
                    }
                    if (rows["submitmsg"].ToString() != "")
                    {
                        logModel.submitmsg = rows["submitmsg"].ToString();
                    }
                    if (rows["reportmsg"].ToString() != "")
                    {
                        logModel.reportmsg = rows["reportmsg"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        // userid, pid and point are whole numbers; any fractional text throws and
                        // ends the mapping.
                        logModel.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["pid"].ToString() != "")
                    {
                        logModel.pid = int.Parse(rows["pid"].ToString());
                    }
                    if (rows["point"].ToString() != "")
                    {
                        logModel.point = int.Parse(rows["point"].ToString());
                    }
                    if (rows["package"].ToString() != "")
                    {
                        // package is kept as text while packagetype is parsed, so only packagetype
                        // can fail here.
                        logModel.package = rows["package"].ToString();
                    }
                    if (rows["packagetype"].ToString() != "")
                    {
                        logModel.packagetype = int.Parse(rows["packagetype"].ToString());
                    }
                    if (rows["money"].ToString() != "")
                    {
                        // money, like totalfee, stays as text.
                        logModel.money = rows["money"].ToString();
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        logModel.ismms = int.Parse(rows["ismms"].ToString());
                    }
                    if (rows["services"].ToString() != "")
                    {
                        logModel.services = rows["services"].ToString();
                    }
                    if (rows["alipayips"].ToString() != "")
                    {
                        logModel.alipayips = rows["alipayips"].ToString();
                    }
                    if (rows["tradeno"].ToString() != "")
                    {
                        logModel.tradeno = rows["tradeno"].ToString();
                    }
                    if (rows["tradestatus"].ToString() != "")
                    {
                        // tradestatus is copied as text and not mapped to any number or enum.
                        logModel.tradestatus = rows["tradestatus"].ToString();
                    }
                    if (rows["signs"].ToString() != "")
                    {
                        logModel.signs = rows["signs"].ToString();
                    }
                    if (rows["notifyid"].ToString() != "")
                    {
                        logModel.notifyid = rows["notifyid"].ToString();
                    }
                    if (rows["extparams"].ToString() != "")
                    {
                        // extparams is the last column; reaching it means every column above
                        // existed and parsed.
                        logModel.extparams = rows["extparams"].ToString();
                    }
                }
            }
            catch (Exception er)
            {
                // Logs four views of the exception, then falls through so the caller gets the
                // partial instance.
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls # {0} ", er.Message);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls # {0} ", er.Source);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls # {0} ", er.ToString());
                LogsHelper.Error(er);
            }
            // Null for a null row, otherwise a full or partly filled log.
            return logModel;
        }

        /// <summary>
        /// 获取TblPayalipayLogAlls实体类
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        public static TblPayalipayLog getTblPayalipayLogAlls2(DataRow rows)
        {
            // Reads the same columns in the same order as getTblPayalipayLogAlls, then five more,
            // so a change to the shared columns has to be made in both methods.
            TblPayalipayLog logModel = null;
            try
            {
                if (rows != null)
                {
                    // Created before any column is read, so a failure returns the fields set so
                    // far.
                    logModel = new TblPayalipayLog();
                    // Every column is copied only when non-empty, as in getTblPayalipayLogAlls.
                    if (rows["id"].ToString() != "")
                    {
                        logModel.id = int.Parse(rows["id"].ToString());
                    }
                    if (rows["partner"].ToString() != "")
                    {
                        logModel.partner = rows["partner"].ToString();
                    }
                    if (rows["keys"].ToString() != "")
                    {
                        logModel.keys = rows["keys"].ToString();
                    }
                    if (rows["inputcharset"].ToString() != "")
                    {
                        logModel.inputcharset = rows["inputcharset"].ToString();
                    }
                    if (rows["signtype"].ToString() != "")
                    {
                        logModel.signtype = rows["signtype"].ToString();
                    }
                    if (rows["paymenttype"].ToString() != "")
                    {
                        logModel.paymenttype = rows["paymenttype"].ToString();
                    }
                    if (rows["notifyurl"].ToString() != "")
                    {
                        logModel.notifyurl = rows["notifyurl"].ToString();
                    }
                    if (rows["returnurl"].ToString() != "")
                    {
                        logModel.returnurl = rows["returnurl"].ToString();
                    }
                    if (rows["selleremail"].ToString() != "")
                    {
                        logModel.selleremail = rows["selleremail"].ToString();
                    }
                    if (rows["outtradeno"].ToString() != "")
                    {
                        logModel.outtradeno = rows["outtradeno"].ToString();
                    }
                    if (rows["subject"].ToString() != "")
                    {
                        logModel.subject = rows["subject"].ToString();
                    }
                    if (rows["totalfee"].ToString() != "")
                    {
                        logModel.totalfee = rows["totalfee"].ToString();
                    }
                    if (rows["body"].ToString() != "")
                    {
                        logModel.body = rows["body"].ToString();
                    }
                    if (rows["showurl"].ToString() != "")
                    {
                        logModel.showurl = rows["showurl"].ToString();
                    }
                    if (rows["antiphishingkey"].ToString() != "")
                    {
                        logModel.antiphishingkey = rows["antiphishingkey"].ToString();
                    }
                    if (rows["exterinvokeip"].ToString() != "")
                    {
                        logModel.exterinvokeip = rows["exterinvokeip"].ToString();
                    }
                    if (rows["createtime"].ToString() != "")
                    {
                        // createtime and updatetime pass through DateTime.Parse and lose
                        // sub-second precision the same way as in the other log mapper.
                        logModel.createtime = DateTime.Parse(rows["createtime"].ToString());
                    }
                    if (rows["paystatus"].ToString() != "")
                    {
                        logModel.paystatus = int.Parse(rows["paystatus"].ToString());
                    }
                    if (rows["updatetime"].ToString() != "")
                    {
                        logModel.updatetime = DateTime.Parse(rows["updatetime"].ToString());
                    }
                    if (rows["submitmsg"].ToString() != "")
                    {
                        logModel.submitmsg = rows["submitmsg"].ToString();
                    }
                    if (rows["reportmsg"].ToString() != "")
                    {
                        logModel.reportmsg = rows["reportmsg"].ToString();
                    }
                    if (rows["userid"].ToString() != "")
                    {
                        logModel.userid = int.Parse(rows["userid"].ToString());
                    }
                    if (rows["pid"].ToString() != "")
                    {
                        logModel.pid = int.Parse(rows["pid"].ToString());
                    }
                    if (rows["point"].ToString() != "")
                    {
                        logModel.point = int.Parse(rows["point"].ToString());
                    }
                    if (rows["package"].ToString() != "")
                    {
                        logModel.package = rows["package"].ToString();
                    }
                    if (rows["packagetype"].ToString() != "")
                    {
                        logModel.packagetype = int.Parse(rows["packagetype"].ToString());
                    }
                    if (rows["money"].ToString() != "")
                    {
                        // money and totalfee stay as text here too.
                        logModel.money = rows["money"].ToString();
                    }
                    if (rows["ismms"].ToString() != "")
                    {
                        logModel.ismms = int.Parse(rows["ismms"].ToString());
                    }
                    if (rows["services"].ToString() != "")
                    {
                        logModel.services = rows["services"].ToString();
                    }
                    if (rows["alipayips"].ToString() != "")
                    {
                        logModel.alipayips = rows["alipayips"].ToString();
                    }
                    if (rows["tradeno"].ToString() != "")
                    {
                        logModel.tradeno = rows["tradeno"].ToString();
                    }
                    if (rows["tradestatus"].ToString() != "")
                    {
                        logModel.tradestatus = rows["tradestatus"].ToString();
                    }
                    if (rows["signs"].ToString() != "")
                    {
                        logModel.signs = rows["signs"].ToString();
                    }
                    if (rows["notifyid"].ToString() != "")
                    {
                        logModel.notifyid = rows["notifyid"].ToString();
                    }
                    if (rows["extparams"].ToString() != "")
                    {
                        logModel.extparams = rows["extparams"].ToString();
                    }
                    // These five columns must exist in the row's table. Given a row with only the
                    // log columns, the indexer throws ArgumentException at "account", the catch
                    // logs it, and the caller gets a log with every log field set but these five
                    // left at their initial values.
                    if (rows["account"].ToString() != "")
                    {
                        logModel.account = rows["account"].ToString();
                    }
                    if (rows["realname"].ToString() != "")
                    {
                        logModel.realname = rows["realname"].ToString();
                    }
                    if (rows["telephone"].ToString() != "")
                    {
                        logModel.telephone = rows["telephone"].ToString();
                    }
                    if (rows["mobile"].ToString() != "")
                    {
                        logModel.mobile = rows["mobile"].ToString();
                    }
                    if (rows["company"].ToString() != "")
                    {
                        // company is the last column; reaching it means all five extra columns
                        // were present.
                        logModel.company = rows["company"].ToString();
                    }
                }
            }
            catch (Exception er)
            {
                // Logs four views of the exception, then falls through so the caller gets the
                // partial instance.
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls2 # {0} ", er.Message);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls2 # {0} ", er.Source);
                LogsHelper.Error("DataTablesHelper # getTblPayalipayLogAlls2 # {0} ", er.ToString());
                LogsHelper.Error(er);
            }
            // Null for a null row, otherwise a full or partly filled log.
            return logModel;
        }
        #endregion
    }
}
