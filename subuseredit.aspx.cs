/*
 * Edits one sub-account's settings from a posted form and can push chosen settings down through
 * that account's descendants. Page_Load checks the session and an access right, loads the operator
 * from session into u and the target account from the userid request value into userinfo, then
 * calls edit when action=edit arrives by POST. edit copies form fields onto the stored record and
 * saves it. After a successful save it rebuilds the interface and package rows for the account,
 * and for its descendants when asked, then runs one built UPDATE at every level of descendants
 * through setUserid. The get* methods render the checkbox and select HTML whose field names edit
 * reads back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Data.SqlClient;
using System.Text;
using System.IO.Compression;
using Common;
using Model;
using BLL;
using System.Security.Cryptography;

public partial class _subuseredit : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// These copy the isSms, isMms and isVms session values as strings on each first load; the
    /// shown code only sets them.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    /// <summary>
    /// Backs u, the logged-in operator cast from Session["userinfo"]. edit replaces it with a fresh
    /// database copy after a successful save, and getInterface and getInterfaceGroup use its userid
    /// to decide whether to filter by tbl_right.
    /// </summary>
    private user _subuser = null;
    public user u
    {
        get
        {
            return _subuser;
        }
        set
        {
            _subuser = value;
        }
    }

    /// <summary>
    /// Backs userinfo, the account named by the userid request value, loaded in Page_Load; edit
    /// does not use it and re-reads the record itself.
    /// </summary>
    private user _subuserinfo = null;
    public user userinfo
    {
        get
        {
            return _subuserinfo;
        }
        set
        {
            _subuserinfo = value;
        }
    }

    /// <summary>
    /// All work happens inside the !IsPostBack branch, so a request that ASP.NET classifies as a
    /// postback does nothing here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // With no session user the request is transferred to session.aspx and ended, so the
            // cast of obj to user further down never sees null.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Access is decided by base.checkright with a fixed code. On refusal the page writes a
            // script that shows the no-access alert and sends the browser to login.aspx, then ends
            // the response.
            if (!base.checkright(423))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");//非法请求
                sb.AppendFormat("location.href='{0}'", "login.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            // Runs after both checks and before any request value is read below.
            DataSecurity.ProcessRequest();

            u = (user)obj;

            // All three session keys must be present; a missing key makes ToString throw a
            // NullReferenceException.
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();

            // A missing userid, or an id with no matching account, redirects to user.aspx. A
            // non-numeric id makes int.Parse throw a FormatException before any redirect.
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                UserBLL ubll = new UserBLL();
                userinfo = ubll.GetModel(int.Parse(Request["userid"]));
                if (userinfo == null)
                {
                    Response.Redirect("user.aspx");
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("user.aspx");
                Response.End();
            }


            string action = Request["action"];
            // All three conditions must hold, so a GET carrying action=edit only renders the page
            // and saves nothing.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit") && Request.HttpMethod == "POST")
            {
                edit();
            }
        }
    }

    /// <summary>
    /// Applies the posted form to the account named by userid, saves it, and on success cascades
    /// interfaces, packages and selected columns to descendants before answering with a script.
    /// Many fields follow one of three rules: a blank value keeps the stored one, falls back to a
    /// fixed default, or, for fields with no guard, is required.
    /// </summary>
    public void edit()
    {
        UserBLL ubll = new UserBLL();
        user ui = ubll.GetModel(int.Parse(Request["userid"]));
        // The record is re-read and passed to isSubUser from the base class. A missing account or
        // a failed check writes an alert, steps the browser back one page and ends the response.
        if (ui == null || !isSubUser(ui.userid))
        {
            Response.Write(@"<script type='text/javascript'>alert('无访问权限');history.go(-1);</script>");
            Response.End();
            return;
        }

        // A blank password or extno leaves the stored value in place, so the form may send these
        // empty.
        if (!string.IsNullOrEmpty(Request["password"]))
        {
            ui.password = Request["password"];
        }

        if (!string.IsNullOrEmpty(Request["extno"]))
        {
            ui.extno = Request["extno"];
        }

        int deduct = 0;
        // A non-numeric or missing deduct gives 0, not the stored value. A numeric one is clamped
        // to 0..100, for example 150 becomes 100 and -5 becomes 0.
        if (!string.IsNullOrEmpty(Request["deduct"]) && DataValidate.IsNumber(Request["deduct"]))
        {
            deduct = int.Parse(Request["deduct"]);
            if (deduct > 100)
            {
                deduct = 100;
            }
            else if (deduct < 0)
            {
                deduct = 0;
            }
        }
        ui.deduct = deduct;

        // A blank deductstart keeps the stored value through the self-assignment.
        if (!string.IsNullOrEmpty(Request["deductstart"]))
        {
            ui.deductstart = int.Parse(Request["deductstart"]);
        }
        else
        {
            ui.deductstart = ui.deductstart;
        }

        // isaudit has no blank check, so the form must always send it: int.Parse throws on a
        // missing or non-numeric value. auditnum falls back to 50 when blank.
        ui.isaudit = int.Parse(Request["isaudit"]);
        if (!string.IsNullOrEmpty(Request["auditnum"]))
        {
            ui.auditnum = int.Parse(Request["auditnum"]);
        }
        else
        {
            ui.auditnum = 50;
        }
        // isalarm is reset to 0 on every save, whatever the form holds.
        ui.isalarm = 0;
        // isaccumulate is required in the same way as isaudit; accumulate falls back to 50 and
        // previoustime to 5 when blank.
        ui.isaccumulate = int.Parse(Request["isaccumulate"]);
        if (!string.IsNullOrEmpty(Request["accumulate"]))
        {
            ui.accumulate = int.Parse(Request["accumulate"]);
        }
        else
        {
            ui.accumulate = 50;
        }
        if (!string.IsNullOrEmpty(Request["previoustime"]))
        {
            ui.previoustime = int.Parse(Request["previoustime"]);
        }
        else
        {
            ui.previoustime = 5;
        }

        string mlib = Request["custgroupid"];
        if (!string.IsNullOrEmpty(mlib))
        {
            // A blank custgroupid falls back to 1 and a blank subpackage to 4000.
            ui.custgroupid = int.Parse(mlib);
        }
        else
        {
            ui.custgroupid = 1;
        }

        if (!string.IsNullOrEmpty(Request["subpackage"]))
        {
            ui.subpackage = int.Parse(Request["subpackage"]);
        }
        else
        {
            ui.subpackage = 4000;
        }

        // smslong and sendForceSign keep their stored values when blank.
        if (!string.IsNullOrEmpty(Request["smslong"]))
        {
            ui.smslong = int.Parse(Request["smslong"]);
        }
        if (!string.IsNullOrEmpty(Request["sendForceSign"]))
        {
            ui.sendForceSign = int.Parse(Request["sendForceSign"]);
        }
        // forceSign and Remark are taken as posted, so an absent field stores null.
        ui.forceSign = Request["forceSign"];
        ui.Remark = Request["remark"];
        if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
        {
            ui.interfaceGroupId = int.Parse(Request["interfaceGroupId"]);
        }
        else
        {
            ui.interfaceGroupId = 0;
        }

        if (!string.IsNullOrEmpty(Request["interfaceMMSGroupId"]))
        {
            ui.interfaceMMSGroupId = int.Parse(Request["interfaceMMSGroupId"]);
        }
        else
        {
            ui.interfaceMMSGroupId = 0;
        }

        // valiipaddr falls back to 0 when blank, while valiipaddruse is stored exactly as posted.
        if (!string.IsNullOrEmpty(Request["valiipaddr"]))
        {
            ui.valiipaddr = int.Parse(Request["valiipaddr"]);
        }
        else
        {
            ui.valiipaddr = 0;
        }
        ui.valiipaddruse = Request["valiipaddruse"];

        // iscollectwhite has no blank check and must always be posted; isusewhite and priority
        // fall back to 0.
        ui.iscollectwhite = int.Parse(Request["iscollectwhite"]);


        if (!string.IsNullOrEmpty(Request["isusewhite"]))
        {
            ui.isusewhite = int.Parse(Request["isusewhite"]);
        }
        else
        {
            ui.isusewhite = 0;
        }
        string priority = Request["priority"];
        if (!string.IsNullOrEmpty(priority))
        {
            ui.Priority = int.Parse(priority);
        }
        else
        {
            ui.Priority = 0;
        }
        // These three have no blank check; a missing field makes int.Parse throw before anything
        // is saved.
        ui.UseBlack = int.Parse(Request["useBlack"]);
        ui.UseForceInterface = int.Parse(Request["useForceInterface"]);
        ui.UseForceInterface2 = int.Parse(Request["useForceInterface2"]);

        if (!string.IsNullOrEmpty(Request["getreportmotype"]))
        {
            ui.getreportmotype = int.Parse(Request["getreportmotype"]);
        }
        else
        {
            ui.getreportmotype = 0;
        }

        // The URL fields are trimmed, and a blank one is stored as an empty string rather than
        // null.
        if (!string.IsNullOrEmpty(Request["reporturls"]))
        {
            ui.reporturls = Request["reporturls"].Trim();
        }
        else
        {
            ui.reporturls = "";
        }
        if (!string.IsNullOrEmpty(Request["mourls"]))
        {
            ui.mourls = Request["mourls"].Trim();
        }
        else
        {
            ui.mourls = "";
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            ui.sendForceSignLocs = int.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            ui.sendForceSignLocs = 0;
        }

        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            ui.sendForceSignAuto = int.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            ui.sendForceSignAuto = 0;
        }

        // 拦截设置
        if (!string.IsNullOrEmpty(Request["minsendused"]))
        {
            // The five minsend* interception values each fall back to 0 when blank. They are later
            // copied to descendants as one group when isSetChildcuts is "1".
            ui.minsendused = int.Parse(Request["minsendused"]);
        }
        else
        {
            ui.minsendused = 0;
        }

        if (!string.IsNullOrEmpty(Request["minsendnum"]))
        {
            ui.minsendnum = int.Parse(Request["minsendnum"]);
        }
        else
        {
            ui.minsendnum = 0;
        }

        if (!string.IsNullOrEmpty(Request["minsendsorts"]))
        {
            ui.minsendsorts = int.Parse(Request["minsendsorts"]);
        }
        else
        {
            ui.minsendsorts = 0;
        }

        if (!string.IsNullOrEmpty(Request["minsendwaits"]))
        {
            ui.minsendwaits = int.Parse(Request["minsendwaits"]);
        }
        else
        {
            ui.minsendwaits = 0;
        }

        if (!string.IsNullOrEmpty(Request["minsenddedcut"]))
        {
            ui.minsenddedcut = int.Parse(Request["minsenddedcut"]);
        }
        else
        {
            ui.minsenddedcut = 0;
        }

        if (!string.IsNullOrEmpty(Request["showdedcutes"]))
        {
            ui.showdedcutes = int.Parse(Request["showdedcutes"]);
        }
        else
        {
            ui.showdedcutes = 0;
        }

        if (!string.IsNullOrEmpty(Request["dedcutescont"]))
        {
            ui.dedcutescont = int.Parse(Request["dedcutescont"]);
        }
        else
        {
            ui.dedcutescont = 0;
        }

        if (!string.IsNullOrEmpty(Request["mobilemaxsend"]))
        {
            ui.mobilemaxsend = int.Parse(Request["mobilemaxsend"]);
        }
        else
        {
            ui.mobilemaxsend = 0;
        }

        // A blank packageGroupId stores 0, which later means no package rows are added after the
        // existing ones are deleted.
        if (!string.IsNullOrEmpty(Request["packageGroupId"]))
        {
            ui.packageGroupId = int.Parse(Request["packageGroupId"]);
        }
        else
        {
            ui.packageGroupId = 0;
        }

        if (!string.IsNullOrEmpty(Request["interfaceSmsWhiteGroupId"]))
        {
            ui.interfaceSmsWhiteGroupId = int.Parse(Request["interfaceSmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceSmsWhiteGroupId = 0;
        }

        if (!string.IsNullOrEmpty(Request["interfaceMmsWhiteGroupId"]))
        {
            ui.interfaceMmsWhiteGroupId = int.Parse(Request["interfaceMmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceMmsWhiteGroupId = 0;
        }

        if (!string.IsNullOrEmpty(Request["interfaceVmsWhiteGroupId"]))
        {
            ui.interfaceVmsWhiteGroupId = int.Parse(Request["interfaceVmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceVmsWhiteGroupId = 0;
        }

        if (!string.IsNullOrEmpty(Request["setfocussignsort"]))
        {
            ui.setfocussignsort = int.Parse(Request["setfocussignsort"]);
        }
        else
        {
            ui.setfocussignsort = 0;
        }

        if (!string.IsNullOrEmpty(Request["rechargemessageused"]))
        {
            ui.rechargemessageused = int.Parse(Request["rechargemessageused"]);
        }
        else
        {
            ui.rechargemessageused = 0;
        }
        if (!string.IsNullOrEmpty(Request["rechargemessage"]))
        {
            ui.rechargemessage = int.Parse(Request["rechargemessage"]);
        }
        else
        {
            ui.rechargemessage = 0;
        }
        if (!string.IsNullOrEmpty(Request["containstextused"]))
        {
            ui.containstextused = int.Parse(Request["containstextused"]);
        }
        else
        {
            ui.containstextused = 0;
        }
        // userdefinetype is required; a missing value throws here, before the log entry and the
        // save.
        ui.userdefinetype = int.Parse(Request["userdefinetype"]);
        // Records the interception settings and the account id before the save is attempted.
        LogsHelper.Info("编辑用户 {0}, {1}, {2}, {3}, {4} ID：{5} ", ui.minsendwaits, ui.minsendused, ui.minsendsorts, ui.minsenddedcut, ui.minsendnum, ui.userid);

        // All cascading work runs only when Update reports at least one affected row. Otherwise
        // only a failure log entry is written.
        if (ubll.Update(ui) > 0)
        {
            // isSetChild defaults to "0"; only "1" makes the interface deletes and inserts reach
            // descendants.
            string isSetChild = Request["isSetChild"];
            if (string.IsNullOrEmpty(isSetChild))
            {
                isSetChild = "0";
            }
            // Deletes all of the account's interface rows of both kinds before either group is
            // applied. A group id of 0 therefore leaves no rows of that kind.
            delInterface(ui.userid, isSetChild);
            if (ui.interfaceGroupId != 0)
            {
                // 根据通道组设置通道
                InterfaceGroupBLL igbll = new InterfaceGroupBLL();
                // The group's interface ids are joined into a comma list and split back into
                // strings for setInterface. For example, ids 3, 7 and 9 become "3,7,9" and then
                // ["3","7","9"].
                List<InterfaceRelation> list = igbll.GetRelationModelList(ui.interfaceGroupId);
                string interfaces = "";
                int i = 0;
                if (list != null && list.Count > 0)
                {
                    foreach (InterfaceRelation item in list)
                    {
                        if (i == 0)
                        {
                            interfaces = item.interfaceID + "";
                        }
                        else
                        {
                            interfaces += "," + item.interfaceID;
                        }
                        i++;
                    }
                }

                if (interfaces != null && interfaces != "")
                {
                    // Inserts SMS interface rows, marked with ismms "0", through the overload that
                    // cascades only when isSetChild is "1".
                    setInterface(interfaces.Split(",".ToCharArray()), ui.userid, isSetChild, "0");
                }
            }
            if (ui.interfaceMMSGroupId != 0)
            {
                // 根据通道组设置通道
                InterfaceGroupBLL igbll = new InterfaceGroupBLL();
                List<InterfaceRelation> list = igbll.GetRelationModelList(ui.interfaceMMSGroupId);
                string interfaces = "";
                int i = 0;
                if (list != null && list.Count > 0)
                {
                    foreach (InterfaceRelation item in list)
                    {
                        if (i == 0)
                        {
                            interfaces = item.interfaceID + "";
                        }
                        else
                        {
                            interfaces += "," + item.interfaceID;
                        }
                        i++;
                    }
                    if (interfaces != null && interfaces != "")
                    {
                        // Inserts MMS interface rows marked with ismms "1"; this check sits inside
                        // the list check, unlike the SMS branch, with the same effect.
                        setInterface(interfaces.Split(",".ToCharArray()), ui.userid, isSetChild, "1");
                    }
                }
            }


            //套餐组跟随
            isSetChild = Request["ispackageGroupIdSetChild"];
            // isSetChild now holds the package flag from ispackageGroupIdSetChild. That value is
            // what later reaches setUserid.
            if (string.IsNullOrEmpty(isSetChild))
            {
                isSetChild = "0";
            }
            // Existing package rows are cleared first, for descendants too when the flag is "1",
            // so the new group replaces rather than adds to them.
            delPackages(ui.userid, isSetChild);
            if (ui.packageGroupId != 0)
            {
                TblPackagegroupBLL tpbll = new TblPackagegroupBLL();
                // Parses the request value again; it matches ui.packageGroupId because that is
                // non-zero only when the field was non-empty.
                List<TblPackagerelation> list = tpbll.GetRelationModelList(int.Parse(Request["packageGroupId"]));
                if (list != null && list.Count > 0)
                {
                    setPackages(list, ui.userid, isSetChild);
                }
            }



            string isset = "";
            // Builds a single UPDATE that always sets subpackage plus any columns whose follow
            // flag is set. It is applied to descendants only, because the edited account was
            // already saved by Update.
            StringBuilder str = new StringBuilder();
            // 跟随
            str.Append("update tbl_user set subpackage='").Append(ui.subpackage).Append("'");
            string interfaceChange = Request["isSetChildextno"];
            if (!string.IsNullOrEmpty(interfaceChange) && interfaceChange.Equals("1"))
            {
                // Single quotes in the text are doubled so it stays inside its SQL literal, for
                // example O'Neil becomes O''Neil. A null extno appends nothing, giving ''.
                str.Append(",extno='").Append(ui.extno == null ? null : ui.extno.Replace("'", "''")).Append("' ");
            }
            // Each optional column group from here on is appended only when its request flag
            // equals "1".
            isset = Request["isinterfaceSmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",interfaceSmsWhiteGroupId='").Append(ui.interfaceSmsWhiteGroupId).Append("' ");
            }
            isset = Request["isinterfaceMmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",interfaceMmsWhiteGroupId='").Append(ui.interfaceMmsWhiteGroupId).Append("' ");
            }
            isset = Request["isinterfaceVmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",interfaceVmsWhiteGroupId='").Append(ui.interfaceVmsWhiteGroupId).Append("' ");
            }
            isset = Request["usedallsrechargemessage"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",rechargemessageused='").Append(ui.rechargemessageused).Append("' ");
                str.Append(",rechargemessage='").Append(ui.rechargemessage).Append("' ");
            }
            isset = Request["usedallscontainstextused"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",containstextused='").Append(ui.containstextused).Append("' ");
            }

            // Sets userdefinetype on descendants when usedalls_userdefinetype is "1".
            isset = Request["usedalls_userdefinetype"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",userdefinetype='").Append(ui.userdefinetype).Append("' ");
            }

            isset = Request["isSetsendForceSignLocs"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",sendForceSignLocs='").Append(ui.sendForceSignLocs).Append("' ");
            }
            isset = Request["isSetshowdedcutes"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",showdedcutes='").Append(ui.showdedcutes).Append("' ");
            }

            isset = Request["isSetdedcutescont"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",dedcutescont='").Append(ui.dedcutescont).Append("' ");
            }

            //拦截跟随
            isset = Request["isSetChildcuts"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",minsendused='").Append(ui.minsendused).Append("' ");
                str.Append(",minsendnum='").Append(ui.minsendnum).Append("' ");
                str.Append(",minsendsorts='").Append(ui.minsendsorts).Append("' ");
                str.Append(",minsendwaits='").Append(ui.minsendwaits).Append("' ");
                str.Append(",minsenddedcut='").Append(ui.minsenddedcut).Append("' ");
            }

            isset = Request["isSetsendForceSignAuto"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",sendForceSignAuto='").Append(ui.sendForceSignAuto).Append("' ");
            }

            isset = Request["isSetmobilemaxsend"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",mobilemaxsend='").Append(ui.mobilemaxsend).Append("' ");
            }
            // This flag is the same one that controlled the package cascade above, so package rows
            // and the packageGroupId column follow together.
            isset = Request["ispackageGroupIdSetChild"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",packageGroupId='").Append(ui.packageGroupId).Append("' ");
            }

            isset = Request["usedallssetfocussignsort"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",setfocussignsort='").Append(ui.setfocussignsort).Append("' ");
            }
            // These four ids come from the loaded record, which edit never changes, so descendants
            // always receive the account's current values.
            str.Append(",businessuserid='").Append(ui.businessuserid).Append("'");
            str.Append(",financialuserid='").Append(ui.financialuserid).Append("'");
            str.Append(",serviceuserid='").Append(ui.serviceuserid).Append("'");
            str.Append(",manageruserid='").Append(ui.manageruserid).Append("'");

            isset = Request["isSetChildwhite"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",iscollectwhite='").Append(ui.iscollectwhite).Append("'");
                str.Append(",isusewhite='").Append(ui.isusewhite).Append("'");
            }

            isset = Request["isSetChildCustgroupid"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",custgroupid='").Append(ui.custgroupid).Append("' ");
            }
            // smslong, deduct, deductstart, valiipaddruse and valiipaddr are appended
            // unconditionally and always reach descendants.
            str.Append(",smslong='").Append(ui.smslong).Append("'");
            str.Append(",deduct='").Append(ui.deduct).Append("'");

            str.Append(",deductstart='").Append(ui.deductstart).Append("'");
            str.Append(",valiipaddruse='").Append(ui.valiipaddruse == null ? null : ui.valiipaddruse.Replace("'", "''")).Append("'");
            str.Append(",valiipaddr='").Append(ui.valiipaddr).Append("'");
            isset = Request["isSetChildisaudit"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",isaudit='").Append(ui.isaudit).Append("'");
                str.Append(",auditnum='").Append(ui.auditnum).Append("'");
                str.Append(",isaccumulate='").Append(ui.isaccumulate).Append("'");
                str.Append(",accumulate='").Append(ui.accumulate).Append("'");
                str.Append(",previoustime='").Append(ui.previoustime).Append("'");
            }
            // sendForceSign and forceSign are appended when their flag equals "0", unlike the
            // other groups, which need "1".
            isset = Request["isSetsendForceSign"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("0"))
            {
                str.Append(",sendForceSign='").Append(ui.sendForceSign).Append("'");
            }
            isset = Request["isSetforceSign"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("0"))
            {
                str.Append(",forceSign='").Append(ui.forceSign == null ? null : ui.forceSign.Replace("'", "''")).Append("'");
            }


            // Reads isSetChild from the request again, because the local variable now holds the
            // package flag.
            isset = Request["isSetChild"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",interfaceGroupId='").Append(ui.interfaceGroupId).Append("'");
                str.Append(",interfaceMMSGroupId='").Append(ui.interfaceMMSGroupId).Append("' ");
            }
            isset = Request["isSetChildPriority"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",priority='").Append(ui.Priority).Append("'");
            }
            isset = Request["isSetChildUseBlack"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",useBlack='").Append(ui.UseBlack).Append("'");
            }
            isset = Request["isSetChildUseForceInterface"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",useForceInterface='").Append(ui.UseForceInterface).Append("'");
            }
            isset = Request["isSetChildUseForceInterface2"];
            if (!string.IsNullOrEmpty(isset) && isset.Equals("1"))
            {
                str.Append(",useForceInterface2='").Append(ui.UseForceInterface2).Append("'");
            }



            // The statement ends with "where parentuserid=" and no id; setUserid appends one id
            // per level.
            str.Append(" where parentuserid=");
            // For example, with account 10, child 11 and grandchild 12, this runs the UPDATE for
            // parentuserid=10 (changing 11), then 11 (changing 12), then 12 (changing nothing).
            setUserid(ui, isSetChild, str.ToString());



            // Refreshes u from the database using the operator's id, so the log entry below uses
            // current data; the session object is not touched here.
            u = ubll.GetModel(u.userid);

            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();

            log.content = u.realname + "编辑客户信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            // Response.End stops the page after the script is written, so nothing more is
            // rendered.
            Response.Write(@"<script type='text/javascript'>alert('编辑客户成功');location.href='subuser.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();

            // The failure log uses the operator from session, because u is refreshed only on
            // success.
            log.content = u.realname + "编辑客户信息失败";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write(@"<script type='text/javascript'>alert('编辑客户失败');history.go(-1);</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Deletes the account's tbl_userpackage rows through UserBLL.DeleteInterface, which here
    /// receives a complete SQL statement. When isSetChild is "1" it recurses into each child found
    /// by parentuserid, so the whole subtree is cleared depth-first.
    /// </summary>
    private void delPackages(int userid, string isSetChild)
    {
        UserBLL ubll = new UserBLL();
        ubll.DeleteInterface("delete from tbl_userpackage where userid=" + userid);
        if (isSetChild == "1")
        {
            List<user> children = ubll.GetModelList(" parentuserid=" + userid);
            if (children != null && children.Count > 0)
            {
                foreach (user child in children)
                {
                    delPackages(child.userid, isSetChild);
                }
            }
        }
    }

    /// <summary>
    /// Adds one package row per relation, passing user id, package id and package type as strings.
    /// When isSetChild is "1" it repeats the same list for every descendant; with any other value
    /// only this account gets rows.
    /// </summary>
    private void setPackages(List<TblPackagerelation> list, int userid, string isSetChild)
    {
        UserBLL ubll = new UserBLL();
        if (list != null && list.Count > 0)
        {
            foreach (TblPackagerelation p in list)
            {
                ubll.AddPackages(userid + "", p.packageId + "", p.packagetype + "");
            }
        }

        if (isSetChild == "1")
        {
            List<user> children = ubll.GetModelList(" parentuserid=" + userid);
            if (children != null && children.Count > 0)
            {
                foreach (user child in children)
                {
                    setPackages(list, child.userid, isSetChild);
                }
            }
        }
    }

    /// <summary>
    /// Runs the prepared UPDATE with this account's id appended, then recurses into every child. It
    /// uses isSetChild only to pass it on, so every level of descendants is updated.
    /// </summary>
    private void setUserid(user ui, string isSetChild, string updateufsql)
    {
        UserBLL ubll = new UserBLL();
        // The statement passed here is an UPDATE even though the method name says delete;
        // DeleteInterface receives whole SQL text.
        ubll.DeleteInterface(updateufsql + ui.userid);
        List<user> children = ubll.GetModelList(" parentuserid=" + ui.userid);
        if (children != null && children.Count > 0)
        {
            foreach (user child in children)
            {

                setUserid(child, isSetChild, updateufsql);
            }
        }

    }

    /// <summary>
    /// Replaces one kind of interface rows (ismms) for an account: it deletes that kind, inserts
    /// each id, then always recurses into every child. Unlike the four-argument overload, it takes
    /// no flag and does its own delete.
    /// </summary>
    private void setInterface(string[] interfaces, int userid, int ismms)
    {
        UserBLL ubll = new UserBLL();
        ubll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + " and ismms=" + ismms);
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string i in interfaces)
            {
                ubll.AddInterface(userid + "", i, ismms + "");
            }
        }

        List<user> children = ubll.GetModelList(" parentuserid=" + userid);
        if (children != null && children.Count > 0)
        {
            foreach (user child in children)
            {
                setInterface(interfaces, child.userid, ismms);
            }
        }
    }

    /// <summary>
    /// Renders one checkbox per interface of the given type and MMS flag. A box is checked when the
    /// edited account already has a row with that interface id.
    /// </summary>
    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL ibll = new InterfaceBLL();
        string str = " ";

        // The type and MMS flag are integers, so the clause holds only digits besides the fixed
        // text.
        string where = " interfacetype=" + interfacetype + " and IsMms=" + IsMms;

        Model.config cm = getConfigInfo();
        // When the operator's id is not CommonsParamatersHelper.SMS_SYS_USER_ADMINS and config
        // setuseagents is 1, only interfaces granted to the operator in tbl_right are listed.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cm != null && cm.setuseagents == 1)
        {
            where += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }

        DataSet ds = ibll.GetList(where);
        // Returns a fixed no-interface message when the query gives no DataSet or no tables. An
        // empty table instead yields just the leading space.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }

        int requestUserid;
        // TryParse leaves 0 when userid is missing or non-numeric, so the lookup then uses userid
        // 0.
        int.TryParse(Request["userid"], out requestUserid);
        List<userinterface> list = new UserBLL().GetInterfaceList(" userid=" + requestUserid);

        int i = 1;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool isexist = false;
            foreach (userinterface ub in list)
            {
                // Matching compares interface ids only, so a row of either MMS kind checks the
                // box. The loop has no break and keeps scanning after a hit.
                if (ub.interfaceid + "" == dr["interfaceid"].ToString())
                {
                    isexist = true;
                }
            }

            if (isexist)
            {
                str = str + "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            else
            {
                str = str + "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            // With i starting at 1, a line break follows the 5th, 10th, 15th box and so on.
            if (i % 5 == 0)
            {
                str = str + "<br />";
            }
            i++;
        }
        return str;
    }

    /// <summary>
    /// Renders the select that edit reads as interfaceGroupId when IsMms is 0 and
    /// interfaceMMSGroupId otherwise. Its empty option posts '' and edit stores that as 0.
    /// </summary>
    public string getInterfaceGroup(int inerfaceGroupId, int IsMms)
    {
        InterfaceGroupBLL igbll = new InterfaceGroupBLL();
        string str = "";

        string where = " IsMms=" + IsMms;

        Model.config cm = getConfigInfo();
        // The same tbl_right restriction as in getInterface, here applied to interface groups.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && cm != null && cm.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }

        List<InterfaceGroup> list = igbll.GetModelList(where);
        // With no groups, the select holds only a placeholder with an empty value, so a save
        // stores group 0 and leaves no interfaces of that kind.
        if (list == null || list.Count == 0)
        {
            if (IsMms == 0)
            {
                str += "<select name='interfaceGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
            else
            {
                str += "<select name='interfaceMMSGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
        }
        else
        {
            if (IsMms == 0)
            {
                str += "<select name='interfaceGroupId'><option value=''>--请选择--</option>";
            }
            else
            {
                str += "<select name='interfaceMMSGroupId'><option value=''>--请选择--</option>";
            }
            foreach (InterfaceGroup i in list)
            {
                bool isexist = false;
                // Only the group whose id equals the given id is marked selected; with an id of 0
                // none are, so the placeholder shows.
                if (i.interfaceGroupID == inerfaceGroupId)
                {
                    isexist = true;
                }
                if (isexist)
                {
                    str += "<option selected='selected' value='" + i.interfaceGroupID + "'>" + i.interfaceGroupName + "</option>";
                }
                else
                {
                    str += "<option value='" + i.interfaceGroupID + "'>" + i.interfaceGroupName + "</option>";
                }
            }
            str += "</select>";
        }
        return str;
    }

    /// <summary>
    /// Renders the packageGroupId select from all package groups, with no tbl_right filter. The
    /// empty option posts '' and edit stores 0, which adds no packages.
    /// </summary>
    public string getPackageGroup(int packageGroupId)
    {
        TblPackagegroupBLL bll = new TblPackagegroupBLL();
        string str = "";

        List<TblPackagegroup> list = bll.GetModelList("");
        if (list == null || list.Count == 0)
        {
            str += "<select name='packageGroupId'><option value=''>--请先配置充值套餐组--</option></select>";
        }
        else
        {
            str += "<select name='packageGroupId'><option value=''>--请选择--</option>";
            bool isexist = false;
            foreach (TblPackagegroup i in list)
            {
            // isexist is reset for each group, so at most the entries equal to packageGroupId are
            // marked selected.
            isexist = false;
                if (i.packageGroupId == packageGroupId)
                {
                    isexist = true;
                }
                if (isexist)
                {
                    str += "<option selected='selected' value='" + i.packageGroupId + "'>" + i.packageGroupName + "</option>";
                }
                else
                {
                    str += "<option value='" + i.packageGroupId + "'>" + i.packageGroupName + "</option>";
                }
            }
            str += "</select>";
        }
        return str;
    }

    /// <summary>
    /// Deletes all interface rows of both MMS kinds for the account and, when isSetChild is "1",
    /// for every descendant, depth-first through parentuserid.
    /// </summary>
    private void delInterface(int userid, string isSetChild)
    {
        UserBLL ubll = new UserBLL();
        ubll.DeleteInterface("delete from tbl_userinterface where userid=" + userid);
        if (isSetChild == "1")
        {
            List<user> children = ubll.GetModelList(" parentuserid=" + userid);
            if (children != null && children.Count > 0)
            {
                foreach (user child in children)
                {
                    delInterface(child.userid, isSetChild);
                }
            }
        }
    }

    /// <summary>
    /// Inserts one interface row per id with the given ismms string and does no delete itself, so
    /// callers clear rows first with delInterface. It recurses into children only when isSetChild
    /// is "1".
    /// </summary>
    private void setInterface(string[] interfaces, int userid, string isSetChild, string ismms)
    {
        UserBLL ubll = new UserBLL();
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string i in interfaces)
            {
                ubll.AddInterface(userid + "", i, ismms);
            }
        }
        if (isSetChild == "1")
        {
            List<user> children = ubll.GetModelList(" parentuserid=" + userid);
            if (children != null && children.Count > 0)
            {
                foreach (user child in children)
                {
                    setInterface(interfaces, child.userid, isSetChild, ismms);

                }
            }
        }

    }

    /// <summary>
    /// Returns only option tags, with no select wrapper, ordered by custgroupid; the one matching
    /// cusgroupids is selected. With no groups it returns an empty string, and a blank custgroupid
    /// makes edit store 1.
    /// </summary>
    public string getCustomGroup(int cusgroupids)
    {
        StringBuilder str = new StringBuilder();
        CustgroupBLL cgbll = new CustgroupBLL();
        // The text " 1=1 order by ..." is handed in as a where clause, which lets it carry the
        // ordering.
        List<Custgroup> clist = cgbll.GetModelList(" 1=1 order by custgroupid asc");
        if (clist != null && clist.Count > 0)
        {
            foreach (Custgroup c in clist)
            {
                if (c.custgroupid == cusgroupids)
                {
                    str.Append("<option value=\"" + c.custgroupid + "\" selected=\"selected\">" + c.custgroupname + "</option>");
                }
                else
                {
                    str.Append("<option value=\"" + c.custgroupid + "\">" + c.custgroupname + "</option>");
                }
            }
        }
        return str.ToString();
    }

    /// <summary>
    /// Builds a select named by the caller from every interface group of the MMS kind, with no
    /// tbl_right filter, unlike getInterfaceGroup. The group equal to userinterface is selected.
    /// </summary>
    public string getInterfacesGroups(int IsMms, string selectids, int userinterface)
    {
        InterfaceGroupBLL igbll = new InterfaceGroupBLL();
        List<InterfaceGroup> list = igbll.GetModelList(" IsMms=" + IsMms);

        StringBuilder str = new StringBuilder();
        str.Append("<select name='" + selectids + "'>");
        // With no groups, the select still opens and closes around one placeholder option with an
        // empty value.
        if (list == null || list.Count == 0)
        {
            str.Append("<option value=''>--请先配置通道组--</option>");
        }
        else
        {
            str.Append("<option value=''>--请选择--</option>");
            foreach (InterfaceGroup i in list)
            {
                str.Append("<option ");
                if (i.interfaceGroupID == userinterface)
                {
                    str.Append(" selected='selected' ");
                }
                str.Append("value='" + i.interfaceGroupID + "'>" + i.interfaceGroupName + "</option>");
            }
        }
        str.Append("</select>");
        return str.ToString();
    }
}
