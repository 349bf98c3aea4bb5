/*
 * Serves the page where an operator edits one customer account, together with the HTML fragments
 * its markup uses to pre-fill the form. On a first request, Page_Load checks the session user and
 * the customer-management right, loads the account named by the userid query value, and calls
 * edit() when the request is a POST with action=edit. edit() overlays posted fields on a freshly
 * loaded copy of the account and saves it through UserBLL.Update. It then rebuilds the account's
 * interface and package links, optionally for every descendant account, and runs one generated
 * UPDATE statement down the parent/child tree through the recursive helpers. The get* helpers read
 * u, so they rely on Page_Load having set it from the session first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Text;
using System.Data.SqlClient;
using System.Collections.Generic;

public partial class _useredit : Base, IRequiresSessionState
{
    /// <summary>
    /// Backing field for u, the operator taken from Session["userinfo"]; edit() also reloads it
    /// after saving so the log entry carries the current real name.
    /// </summary>
    private user _user;
    /// <summary>
    /// Backing field for userinfo, the account being edited, loaded in Page_Load from the userid
    /// query value so the markup can show its stored values.
    /// </summary>
    private user _userinfo;
    /// <summary>
    /// Starts as the loaded account's customer group id; edit() overwrites it with the posted
    /// custgroupid string, which may be null or empty.
    /// </summary>
    private string _custgroupid;
    private string _extno;
    private string _companyAddr;
    /// <summary>
    /// Read by edit(), getInterface, getInterfaceGroup and getUser for userid, usertype and
    /// payinfo, so it must be assigned before any of them runs.
    /// </summary>
    public user u
    {
        set { _user = value; }
        get { return _user; }

    }
    public user userinfo
    {
        set { _userinfo = value; }
        get { return _userinfo; }

    }
    public string custgroupid
    {
        set { _custgroupid = value; }
        get { return _custgroupid; }
    }
    public string extno
    {
        set { _extno = value; }
        get { return _extno; }
    }
    public string companyAddr
    {
        set { _companyAddr = value; }
        get { return _companyAddr; }
    }
    /// <summary>
    /// IsSms, IsMms and IsVms are copied as strings from the matching session keys in Page_Load;
    /// ToString on a missing key throws NullReferenceException there.
    /// </summary>
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    /// <summary>
    /// The whole body sits under !IsPostBack, so the edit form's POST reaches edit() only when
    /// ASP.NET does not treat the request as a postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            // A request with no session user is handed to session.aspx, and Server.Transfer ends
            // processing of this page.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            //检查菜单权限
            if (!checkright((int)EN_Rights.客户管理))
            {
                // For an operator without the right, an inline script shows an alert and sends the
                // browser to Default.aspx; Response.End stops the page before any data is loaded.
                StringBuilder stringBuilder = new StringBuilder();

                stringBuilder.Append("<script language='javascript' defer>");
                stringBuilder.AppendFormat("alert('{0}');", "无访问权限");
                stringBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
                stringBuilder.Append("</script>");
                Response.Write(stringBuilder.ToString());
                Response.End();
            }
            // Called after both access checks and before any request value is read.
            DataSecurity.ProcessRequest();
            // The cast assumes the session object is a user model; a different type throws
            // InvalidCastException.
            u = (user)obj;
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            // Int32.Parse throws FormatException when userid is present but not numeric, so only
            // an empty or absent userid takes the redirect branch.
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                userinfo = new BLL.UserBLL().GetModel(Int32.Parse(Request["userid"]));
                custgroupid = userinfo.custgroupid.ToString();
            }
            else
            {
                // Without a target account there is nothing to edit, so the browser goes back to
                // the account list.
                Response.Redirect("user.aspx");
                Response.End();
            }
            string action = Request["action"];
            // The match on "edit" is exact and case-sensitive, and the method must be POST, so a
            // GET with action=edit only renders the form.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit") && Request.HttpMethod == "POST")
            {
                edit();
            }
        }
    }

    //编辑客户
    public void edit()
    {
        // The pattern repeats for most fields: an empty value takes a fixed default, otherwise
        // Int32.Parse or decimal.Parse, which throws FormatException on text that is not a number.
        // Some fields have no empty check and must always be posted: account, password, forceSign,
        // businessuserid, financialuserid, serviceuserid, manageruserid, iscollectwhite,
        // useBackSeg, isshowinterface, isreissue, useBlack, useForceInterface, useForceInterface2,
        // userdefinetype and cylaniastr.
        BLL.UserBLL userbll = new BLL.UserBLL();

        // The account is reloaded from storage instead of reusing userinfo. Fields the code only
        // sets when posted (password, payinfo, sendForceSign, UseMobileArea, InterfacevmsGroupId)
        // therefore keep their stored values when left empty.
        user ui = userbll.GetModel(Int32.Parse(Request["userid"]));
        ui.account = Request["account"].Trim();
        // Trim runs before the empty test, so a password made only of spaces counts as blank and
        // the stored password stays unchanged.
        if (!string.IsNullOrEmpty(Request["password"].Trim()))
        {
            ui.password = Request["password"].Trim();
        }
        // An empty extno clears the stored extension; any other value replaces it as posted,
        // without trimming.
        if (!string.IsNullOrEmpty(Request["extno"]))
        {
            ui.extno = Request["extno"];
        }
        else
        {
            ui.extno = "";
        }
        // The duplicate check only writes an alert script into the response; the method keeps
        // going and the extension is still saved.
        if (!string.IsNullOrEmpty(Request["extno"]) && userbll.isExistExtno(ui.extno, ui.userid))
        {
            Response.Write("<script type='text/javascript'>alert('该自定义扩展号已经被其它客户使用，请注意更换');</script>");
        }
        ui.realname = Request["realname"];
        ui.telephone = Request["telephone"];
        ui.mobile = Request["mobile"];
        ui.qq = Request["qq"];
        ui.email = Request["email"];
        if (!string.IsNullOrEmpty(Request["valiipaddr"]))
        {
            // valiipaddr is stored as an integer, with 0 when the field is empty.
            ui.valiipaddr = Int32.Parse(Request["valiipaddr"]);
        }
        else
        {
            ui.valiipaddr = 0;
        }
        if (!string.IsNullOrEmpty(Request["valiipaddruse"]))
        {
            ui.valiipaddruse = Request["valiipaddruse"];
        }
        else
        {
            ui.valiipaddruse = "";
        }
        // iscall is assigned three times; after the checks below it ends as the posted value, or
        // "0" when that is empty.
        ui.iscall = Request["iscall"];
        ui.manager = Request["manager"];
        ui.address = Request["address"];
        ui.Remark = Request["remark"];

        string iscall = Request["iscall"];
        if (string.IsNullOrEmpty(iscall))
        {
            iscall = "0";
        }
        ui.iscall = iscall;

        string isstatus = Request["isstatus"];
        if (string.IsNullOrEmpty(isstatus))
        {
            isstatus = "0";
        }
        // isstatus later decides how child accounts are updated: 0 forces their isstatus, charge
        // and isrestore to 0, and 1 lifts children in status 2 back to 1 inside setUserid.
        ui.isstatus = int.Parse(isstatus);

        //默认是否允许客户开通外呼  1表示允许
        if (string.IsNullOrEmpty(Request["iscall"]))
        {
           
            ui.iscall = "0";
        }
        //是否需要拆分长短信
        if (!string.IsNullOrEmpty(Request["islongsms"]))
        {
            ui.islongsms=Int32.Parse(Request["islongsms"]);
        }
        else
        {
            // Each flag below follows the same rule: the posted integer when present, otherwise 0.
            ui.islongsms = 0;
        }
        //默认是否列出提款帐号  1表示仅显示自己客户提款帐号 2表示显示给自己和客户
        if (!string.IsNullOrEmpty(Request["isshouwaccount"]))
        {
            ui.isshouwaccount = Int32.Parse(Request["isshouwaccount"]);
        }
        else
        {
            ui.isshouwaccount = 0;
        }
        //默认是否允许下载接收记录
        if (!string.IsNullOrEmpty(Request["issub"]))
        {
            ui.issub = Int32.Parse(Request["issub"]);
        }
        else
        {
            ui.issub = 0;
        }
        //默认是否允许下载原始记录
        if (!string.IsNullOrEmpty(Request["isdownload"]))
        {
            ui.isdownload = Int32.Parse(Request["isdownload"]);
        }
        else
        {
            ui.isdownload = 0;
        }
        //默认是否允许发彩信
        if (!string.IsNullOrEmpty(Request["ismms"]))
        {
            ui.ismms = Int32.Parse(Request["ismms"]);
        }
        else
        {
            ui.ismms = 0;
        }
        //单位名称
        ui.company = Request["company"];
        ui.companyAddr = Request["companyAddr"];
        //运费
        if (!string.IsNullOrEmpty(Request["charge"]))
        {
            ui.charge = Int32.Parse(Request["charge"]);
        }
        else
        {
            ui.charge = 0;
        }
         
        // deduct stays 0 unless the posted value passes DataValidate.IsNumber; an empty or
        // rejected value also gives 0.
        int deduct = 0;
        //扣量
        if (!string.IsNullOrEmpty(Request["deduct"]) && DataValidate.IsNumber(Request["deduct"]))
        {
            deduct = Int32.Parse(Request["deduct"]);
            // The value is clamped into 0..100, so a posted 150 is saved as 100 and 40 stays 40.
            if (deduct > 100)
            {
                deduct = 100;
            }
            else if (deduct < 0)
            {
                deduct = 0;
            }
        }
        // This value and deductstart reach child accounts only when isSetChildDeduct is "1".
        ui.deduct = deduct;
        //计费参数
        ui.usertype = 4;
        // An operator editing their own account keeps the payinfo from the session copy, so the
        // posted payinfo cannot change it; for anyone else an empty payinfo leaves the stored
        // value as it is.
        if (ui.userid == u.userid)
        {
            ui.payinfo = u.payinfo;
        }
        else if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            ui.payinfo = Int32.Parse(Request["payinfo"]);
        }
        if (!string.IsNullOrEmpty(Request["smslong"]))
        {
            ui.smslong = Int32.Parse(Request["smslong"]);
        }
        else
        {
            // smslong defaults to 70 and is always copied to child accounts by the generated
            // statement.
            ui.smslong = 70;
        }
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            // decimal.Parse uses the server's current culture, so the decimal separator it accepts
            // depends on that setting; an empty price gives 6.
            ui.price = decimal.Parse(Request["price"]);
        }
        else
        {
            ui.price = 6;
        }
        if (!string.IsNullOrEmpty(Request["isbtnfilter"]))
        {
            ui.isbtnfilter = Int32.Parse(Request["isbtnfilter"]);
        }
        else
        {
            // isbtnfilter, isbtnsecfilter, isbtnsame, isqueryphone and isqueryvoucher default to 1
            // when empty, and all five are always written to child accounts.
            ui.isbtnfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsecfilter"]))
        {
            ui.isbtnsecfilter = Int32.Parse(Request["isbtnsecfilter"]);
        }
        else
        {
            ui.isbtnsecfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsame"]))
        {
            ui.isbtnsame = Int32.Parse(Request["isbtnsame"]);
        }
        else
        {
            ui.isbtnsame = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryphone"]))
        {
            ui.isqueryphone = Int32.Parse(Request["isqueryphone"]);
        }
        else
        {
            ui.isqueryphone = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryvoucher"]))
        {
            ui.isqueryvoucher = Int32.Parse(Request["isqueryvoucher"]);
        }
        else
        {
            ui.isqueryvoucher = 1;
        }
        if (!string.IsNullOrEmpty(Request["isresource"]))
        {
            ui.isresource = Int32.Parse(Request["isresource"]);
        }
        else
        {
            // isresource and isfileresource default to 0 instead of 1.
            ui.isresource = 0;
        }
        if (!string.IsNullOrEmpty(Request["isfileresource"]))
        {
            ui.isfileresource = Int32.Parse(Request["isfileresource"]);
        }
        else
        {
            ui.isfileresource = 0;
        }
        if (!string.IsNullOrEmpty(Request["mmsprice"]))
        {
            ui.mmsprice = decimal.Parse(Request["mmsprice"]);
        }
        else
        {
            // mmsprice defaults to 15 when empty and is always copied to child accounts.
            ui.mmsprice = 15;
        }
        if (!string.IsNullOrEmpty(Request["isordersms"]))
        {
            ui.isordersms = Int32.Parse(Request["isordersms"]);
        }
        else
        {
            ui.isordersms = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeOperater"]))
        {
            ui.SeeOperater = Int32.Parse(Request["seeOperater"]);
        }
        else
        {
            // SeeOperater and SeeRealname default to 1; SeeVoucherMark, SeeSubmitRe and SeeSendRe
            // below default to 0.
            ui.SeeOperater = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeRealname"]))
        {
            ui.SeeRealname = Int32.Parse(Request["seeRealname"]);
        }
        else
        {
            ui.SeeRealname = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeVoucherMark"]))
        {
            ui.SeeVoucherMark = Int32.Parse(Request["seeVoucherMark"]);
        }
        else
        {
            ui.SeeVoucherMark = 0;
        }
        if (!string.IsNullOrEmpty(Request["SeeSubmitRe"]))
        {
            ui.SeeSubmitRe = Int32.Parse(Request["SeeSubmitRe"]);
        }
        else
        {
            ui.SeeSubmitRe = 0;
        }
        if (!string.IsNullOrEmpty(Request["SeeSendRe"]))
        {
            ui.SeeSendRe = Int32.Parse(Request["SeeSendRe"]);
        }
        else
        {
            ui.SeeSendRe = 0;
        }
        //模板最少可开字数
        if (!string.IsNullOrEmpty(Request["minNum"]))
        {
            // MinNum and MaxNum are saved independently, and nothing here checks that the minimum
            // is at most the maximum.
            ui.MinNum = Int32.Parse(Request["minNum"]);
        }
        else
        {
            ui.MinNum = 0;
        }
        //模板最多可开字数
        if (!string.IsNullOrEmpty(Request["maxNum"]))
        {
            ui.MaxNum = Int32.Parse(Request["maxNum"]);
        }
        else
        {
            ui.MaxNum = 0;
        }
        //是否给主帐号看到签名
        if (!string.IsNullOrEmpty(Request["showPU"]))
        {
            ui.ShowPU = Int32.Parse(Request["showPU"]);
        }
        else
        {
            // ShowPU and ShowBU default to 1 and are always copied to child accounts.
            ui.ShowPU = 1;
        }
        //是否给业务员看到签名
        if (!string.IsNullOrEmpty(Request["showBU"]))
        {
            ui.ShowBU = Int32.Parse(Request["showBU"]);
        }
        else
        {
            ui.ShowBU = 1;
        }
        
        //业务员帐号
        ui.businessuserid = Int32.Parse(Request["businessuserid"]);
        //财务员帐号
        ui.financialuserid = Int32.Parse(Request["financialuserid"]);
        //客服员帐号
        ui.serviceuserid = Int32.Parse(Request["serviceuserid"]);
        //经理帐号
        ui.manageruserid = Int32.Parse(Request["manageruserid"]);
        //计费开始扣量数
        if (!string.IsNullOrEmpty(Request["deductstart"]))
        {
            // deductstart defaults to 50 when empty.
            ui.deductstart = Int32.Parse(Request["deductstart"]);
        }
        else
        {
            ui.deductstart = 50;
        }
        // conntectsign is always set to 3, whatever the form sends.
        ui.conntectsign = 3;
        //发送是否重号
        if (!string.IsNullOrEmpty(Request["isrepeat"]))
        {
            ui.isrepeat = Int32.Parse(Request["isrepeat"]);
        }
        else
        {
            ui.isrepeat = 0;
        }
        //是否允许上传黑名单
        ui.iscollectwhite = Int32.Parse(Request["iscollectwhite"]);
        //是否启用黑名单过滤
        if (!string.IsNullOrEmpty(Request["isusewhite"]))
        {
            ui.isusewhite = Int32.Parse(Request["isusewhite"]);
        }
        else
        {
            ui.isusewhite = 0;
        }
        // UseBackSeg has no empty check, so a missing useBackSeg makes Int32.Parse throw
        // ArgumentNullException.
        ui.UseBackSeg = Int32.Parse(Request["useBackSeg"]);
        //允许重发
        if (!string.IsNullOrEmpty(Request["isresend"]))
        {
            ui.isresend = Int32.Parse(Request["isresend"]);
        }
        else
        {
            ui.isresend = 0;
        }
        //是否允许审核
        if (!string.IsNullOrEmpty(Request["isaudit"]))
        {
            ui.isaudit = Int32.Parse(Request["isaudit"]);
        }
        else
        {
            ui.isaudit = 1;
        }
        // isalarm is always reset to 0 on every edit.
        ui.isalarm = 0;
        //是否允许显示原始内容
        ui.isshowinterface = Int32.Parse(Request["isshowinterface"]);
        //反馈余额是否需要恢复短信提示
        if (!string.IsNullOrEmpty(Request["isrestore"]))
        {
            ui.isrestore = Int32.Parse(Request["isrestore"]);
        }
        else
        {
            ui.isrestore = 0;
        }
        //累计发送多少条才提醒
        if (!string.IsNullOrEmpty(Request["isaccumulate"]))
        {
            ui.isaccumulate = Int32.Parse(Request["isaccumulate"]);
        }
        else
        {
            // isaccumulate defaults to 1; it reaches child accounts together with isaudit,
            // auditnum, accumulate and previoustime only when isSetChildisaudit is "1".
            ui.isaccumulate = 1;
        }
        //消息接收是否断线补发
        ui.isreissue = Int32.Parse(Request["isreissue"]);

        if (!string.IsNullOrEmpty(Request["subpackage"]))
        {
            ui.subpackage = Int32.Parse(Request["subpackage"]);
        }
        else
        {
            // subpackage defaults to 4000 and opens the generated child statement, so it is always
            // copied down.
            ui.subpackage = 4000;
        }
        //客户审核数量必须大于等于0
        if (!string.IsNullOrEmpty(Request["auditnum"]))
        {
            // A negative audit count falls back to 50: "-3" gives 50, "0" stays 0, "20" stays 20.
            if (Int32.Parse(Request["auditnum"]) >= 0)
                ui.auditnum = Int32.Parse(Request["auditnum"]);
            else
                ui.auditnum = 50;
        }
        else
        {
            ui.auditnum = 50;
        }
        //行业发送累计
        if (!string.IsNullOrEmpty(Request["accumulate"]))
        {
            ui.accumulate = Int32.Parse(Request["accumulate"]);
        }
        else
        {
            ui.accumulate =50;
        }
        //获取凌晨最后一次操作时间
        if (!string.IsNullOrEmpty(Request["previoustime"]))
        {
            ui.previoustime = Int32.Parse(Request["previoustime"]);
        }
        else
        {
            // previoustime defaults to 5 when empty.
            ui.previoustime = 5;
        }

        //添加发送强制签名
        if (!string.IsNullOrEmpty(Request["sendForceSign"]))
        {
           // sendForceSign is only assigned when posted; otherwise the stored value stays.
           ui.sendForceSign= Int32.Parse(Request["sendForceSign"]);
        }
        //发送强制签名
        ui.forceSign = Request["forceSign"].Trim();
        //添加发送是否覆盖签名
        if (!string.IsNullOrEmpty(Request["mustSign"]))
        {
            ui.MustSign = Int32.Parse(Request["mustSign"]);
        }
        else
        {
            ui.MustSign =0;
        }
        //通道组
        if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
        {
            ui.interfaceGroupId = Int32.Parse(Request["interfaceGroupId"]);
        }
        else
        {
            ui.interfaceGroupId = 0;
        }
        if (!string.IsNullOrEmpty(Request["interfaceMMSGroupId"]))
        {
            ui.interfaceMMSGroupId = Int32.Parse(Request["interfaceMMSGroupId"]);
        }
        else
        {
            ui.interfaceMMSGroupId = 0;
        }
        //获取子帐号是否开启自动复制模式
        string showupTime;
        string isSetChild = Request["isSetChild"];
        if (string.IsNullOrEmpty(isSetChild))
        {
            isSetChild = "0";
        }
        // The posted group also replaces the page's custgroupid field; an empty value saves group
        // 1.
        custgroupid = Request["custgroupid"];
        if (!string.IsNullOrEmpty(custgroupid))
        {
            ui.custgroupid = Int32.Parse(custgroupid);
        }
        else
        {
            ui.custgroupid = 1;
        }

        //获取设置每条短信保存时间段
        showupTime = Request["showupTime"];
        if (string.IsNullOrEmpty(showupTime))
        {
            // showupTime is kept as a string and defaults to "1".
            showupTime = "1";
        }
        ui.showupTime = showupTime;
        // 接口优先级
        string prioritys = Request["priority"];
        if (!string.IsNullOrEmpty(prioritys))
        {
            ui.Priority = int.Parse(prioritys);
        }
        else
        {
            ui.Priority = 0;
        }
        // 黑名单验证
        ui.UseBlack = int.Parse(Request["useBlack"]);
        // 强制通道
        ui.UseForceInterface = int.Parse(Request["useForceInterface"]);
        //是否开启区域群发
        if (!string.IsNullOrEmpty(Request["useMobileArea"]))
        {
            // UseMobileArea is only assigned when posted; otherwise the stored value stays.
            ui.UseMobileArea = int.Parse(Request["useMobileArea"]);
        }
        //是否开通营销短信
        if (!string.IsNullOrEmpty(Request["isvms"]))
        {
            ui.Isvms = Int32.Parse(Request["isvms"]);
        }
        else
        {
            ui.Isvms = 0;
        }
        //语音短信办价格
        if (!string.IsNullOrEmpty(Request["vmsprice"]))
        {
            // Vmsprice is parsed as an integer, so a posted decimal such as "0.5" throws
            // FormatException, unlike price and mmsprice.
            ui.Vmsprice = Int32.Parse(Request["vmsprice"]);
        }
        else
        {
            ui.Vmsprice =0;
        }
        //语言通道组
        if (!string.IsNullOrEmpty(Request["interfaceVMSGroupId"]))
        {
            // The voice group id keeps its stored value when the field is empty, so this group
            // cannot be cleared to 0 from the form.
            ui.InterfacevmsGroupId = Int32.Parse(Request["interfaceVMSGroupId"]);
        }
        // 强制通道
        ui.UseForceInterface2 = int.Parse(Request["useForceInterface2"]);

        //回调报告基于接口通 ，回调推送方式强制为(http+get)[主回调地址,备回调地址]
        if (!string.IsNullOrEmpty(Request["getreportmotype"]))
        {
            ui.getreportmotype = Int32.Parse(Request["getreportmotype"]);
        }
        else
        {
            ui.getreportmotype = 0;
        }
        //状态报告主备URL
        if (!string.IsNullOrEmpty(Request["reporturls"]))
        {
            // Both URL fields are trimmed and become "" when empty.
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
        /*本地验证*/
        //添加发送强制签名是否验证为运营商签名
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            // sendForceSignLocs and sendForceSignAuto default to 0 and each reach child accounts
            // only through its own isSet flag.
            ui.sendForceSignLocs = Int32.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            ui.sendForceSignLocs = 0;
        }
        //添加发送强制签名是否最终验证为长签名
        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            ui.sendForceSignAuto = Int32.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            ui.sendForceSignAuto = 0;
        }
        //添加短信最少可发数量
        if (!string.IsNullOrEmpty(Request["minsendused"]))
        {
            ui.minsendused = Int32.Parse(Request["minsendused"]);
        }
        else
        {
            ui.minsendused = 0;
        }
        //添加短信历史发送最少可发数量
        if (!string.IsNullOrEmpty(Request["minsendnum"]))
        {
            ui.minsendnum = Int32.Parse(Request["minsendnum"]);
        }
        else
        {
            ui.minsendnum = 0;
        }
        //添加短信提交次数最少可发数量
        if (!string.IsNullOrEmpty(Request["minsendsorts"]))
        {
            ui.minsendsorts = Int32.Parse(Request["minsendsorts"]);
        }
        else
        {
            ui.minsendsorts = 0;
        }
        //添加短信等待回执数量最少可发数量
        if (!string.IsNullOrEmpty(Request["minsendwaits"]))
        {
            ui.minsendwaits = Int32.Parse(Request["minsendwaits"]);
        }
        else
        {
            ui.minsendwaits = 0;
        }
        //添加短信实扣短信最少可发数量
        if (!string.IsNullOrEmpty(Request["minsenddedcut"]))
        {
            ui.minsenddedcut = Int32.Parse(Request["minsenddedcut"]);
        }
        else
        {
            ui.minsenddedcut = 0;
        }
        // Logs the five minimum-send thresholds with the account id before saving; the arguments
        // run in a different order from the fields above.
        LogsHelper.Info("编辑用户 {0}, {1}, {2}, {3}, {4} ID：{5} ", ui.minsendwaits, ui.minsendused, ui.minsendsorts, ui.minsenddedcut, ui.minsendnum, ui.userid);

        //是否允许扣量
        if (!string.IsNullOrEmpty(Request["showdedcutes"]))
        {
            ui.showdedcutes = Int32.Parse(Request["showdedcutes"]);
        }
        else
        {
            ui.showdedcutes = 0;
        }
        //扣量比例
        if (!string.IsNullOrEmpty(Request["dedcutescont"]))
        {
            // dedcutescont is a separate field from deduct and is not clamped.
            ui.dedcutescont = Int32.Parse(Request["dedcutescont"]);
        }
        else
        {
            ui.dedcutescont = 0;
        }

        if (!string.IsNullOrEmpty(Request["mobilemaxsend"]))
        {
            // mobilemaxsend defaults to 0 and reaches child accounts only when isSetmobilemaxsend
            // is "1".
            ui.mobilemaxsend = Int32.Parse(Request["mobilemaxsend"]);
        }
        else
        {
            ui.mobilemaxsend = 0;
        }

        //套餐组
        if (!string.IsNullOrEmpty(Request["packageGroupId"]))
        {
            ui.packageGroupId = Int32.Parse(Request["packageGroupId"]);
        }
        else
        {
            ui.packageGroupId = 0;
        }
        //通道白名单
        if (!string.IsNullOrEmpty(Request["interfaceSmsWhiteGroupId"]))
        {
            // The three white-list group ids default to 0 and each reach child accounts only when
            // its own flag is "1".
            ui.interfaceSmsWhiteGroupId = Int32.Parse(Request["interfaceSmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceSmsWhiteGroupId = 0;
        }
        if (!string.IsNullOrEmpty(Request["interfaceMmsWhiteGroupId"]))
        {
            ui.interfaceMmsWhiteGroupId = Int32.Parse(Request["interfaceMmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceMmsWhiteGroupId = 0;
        }
        if (!string.IsNullOrEmpty(Request["interfaceVmsWhiteGroupId"]))
        {
            ui.interfaceVmsWhiteGroupId = Int32.Parse(Request["interfaceVmsWhiteGroupId"]);
        }
        else
        {
            ui.interfaceVmsWhiteGroupId = 0;
        }
        if (!string.IsNullOrEmpty(Request["setfocussignsort"]))
        {
            ui.setfocussignsort = Int32.Parse(Request["setfocussignsort"]);
        }
        else
        {
            ui.setfocussignsort = 0;
        }
        //充值信息
        if (!string.IsNullOrEmpty(Request["rechargemessageused"]))
        {
            ui.rechargemessageused = Int32.Parse(Request["rechargemessageused"]);
        }
        else
        {
            ui.rechargemessageused = 0;
        }
        if (!string.IsNullOrEmpty(Request["rechargemessage"]))
        {
            ui.rechargemessage = Int32.Parse(Request["rechargemessage"]);
        }
        else
        {
            ui.rechargemessage = 0;
        }

        //含关键字提示语
        if (!string.IsNullOrEmpty(Request["containstextused"]))
        {
            ui.containstextused = Int32.Parse(Request["containstextused"]);
        }
        else
        {
            ui.containstextused = 0;
        }

        //用户类型
        ui.userdefinetype = Int32.Parse(Request["userdefinetype"]);

        // The save result picks the branch: above 0 is success, -1 is treated as an account name
        // already taken, and anything else as failure.
        int count = userbll.Update(ui);

        if (count > 0)
        {
            //获取通道组详细
            //清除健通道组下子通道

            ui = userbll.GetModel(ui.userid);

            // ui has just been reloaded, so the group ids used below are the stored values,
            // including InterfacevmsGroupId kept from before.
            string isSetChildInterface = "";
            // Existing text links are removed first, so a group id of 0 leaves the account with
            // none. isSetChild comes from the isSetChild flag ("0" when empty); at "1" the removal
            // and the re-adding below also run for every descendant account.
            delInterface(ui.userid, isSetChild);  //删除文本通道
            if (ui.interfaceGroupId != 0)
            {
                BLL.InterfaceGroupBLL ibll = new BLL.InterfaceGroupBLL();
                // The group's interface ids are joined with commas and split again: ids 3, 7 and 9
                // give "3,7,9" and then the array {"3","7","9"}, which setInterface links with
                // ismms 0.
                List<Model.InterfaceRelation> ilist = ibll.GetRelationModelList(ui.interfaceGroupId);
                string interfaces = "";
                int index = 0;
                if (ilist != null && ilist.Count > 0)
                {
                    foreach (Model.InterfaceRelation ir in ilist)
                    {
                        if (index == 0)
                        {
                            interfaces = ir.interfaceID + "";
                        }
                        else
                        {
                            interfaces = interfaces + "," + ir.interfaceID;
                        }
                        index++;
                    }
                }
                if (interfaces != null && interfaces != "")
                {
                    setInterface(interfaces.Split(",".ToCharArray()), ui.userid, isSetChild, 0);
                }
            }
            // Same rebuild for the MMS group, linked with ismms 1. The text links were deleted
            // just before, and the code shown runs no separate delete for these.
            if (ui.interfaceMMSGroupId != 0)
            {
                BLL.InterfaceGroupBLL ibll = new BLL.InterfaceGroupBLL();
                List<Model.InterfaceRelation> ilist = ibll.GetRelationModelList(ui.interfaceMMSGroupId);
                string interfaces = "";
                int index = 0;
                if (ilist != null && ilist.Count > 0)
                {
                    foreach (Model.InterfaceRelation ir in ilist)
                    {
                        if (index == 0)
                        {
                            interfaces = ir.interfaceID + "";
                        }
                        else
                        {
                            interfaces = interfaces + "," + ir.interfaceID;
                        }
                        index++;
                    }
                    if (interfaces != null && interfaces != "")
                    {
                        setInterface(interfaces.Split(",".ToCharArray()), ui.userid, isSetChild, 1);
                    }
                }
            }
            //编辑语言通道组
            if (ui.InterfacevmsGroupId != 0)
            {
                BLL.InterfaceGroupBLL ibll = new BLL.InterfaceGroupBLL();
                List<Model.InterfaceRelation> ilist = ibll.GetRelationModelList(ui.InterfacevmsGroupId);
                string interfaces = "";
                int index = 0;
                if (ilist != null && ilist.Count > 0)
                {
                    foreach (Model.InterfaceRelation ir in ilist)
                    {
                        if (index == 0)
                        {
                            interfaces = ir.interfaceID + "";
                        }
                        else
                        {
                            interfaces = interfaces + "," + ir.interfaceID;
                        }
                        index++;
                    }
                    if (interfaces != null && interfaces != "")
                    {
                        setInterface(interfaces.Split(",".ToCharArray()), ui.userid, isSetChild, 2);
                    }
                }
            }

            // 编辑充值套餐

            isSetChild = Request["ispackageGroupIdSetChild"];
            // Package links use their own flag, ispackageGroupIdSetChild, which also decides below
            // whether packageGroupId is copied to child accounts.
            if (string.IsNullOrEmpty(isSetChild))
            {
                isSetChild = "0";
            }
            delPackages(ui.userid, isSetChild);
            if (ui.packageGroupId != 0)
            {
                BLL.TblPackagegroupBLL ibll = new BLL.TblPackagegroupBLL();
                // The relation list is loaded by parsing the posted packageGroupId again rather
                // than using ui.packageGroupId; the two hold the same number here.
                List<Model.TblPackagerelation> ilist = ibll.GetRelationModelList(Int32.Parse(Request["packageGroupId"]));
                if (ilist != null && ilist.Count > 0)
                {
                    setPackages(ilist, ui.userid, isSetChild);
                }
            }
           

            //批量设置子帐号是否出示扩展码
            isSetChild = "";
            // One UPDATE text is built for the child accounts. subpackage is always written first,
            // so every later column can begin with a comma. Optional columns are added only when
            // their flag matches, and the text ends with "where parentuserid=" so setUserid can
            // append a parent id.
            StringBuilder UpdateUfSql = new StringBuilder();
            UpdateUfSql.Append("update tbl_user set subpackage='").Append(ui.subpackage).Append("'");
            isSetChild = Request["isSetChildextno"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                // Single quotes are doubled because the extension is written into the statement as
                // a string literal.
                UpdateUfSql.Append(",extno='").Append(ui.extno.Replace("'", "''")).Append("'");
            }

            ///////接口白名单////////////////////
            isSetChild = Request["isinterfaceSmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",interfaceSmsWhiteGroupId='").Append(ui.interfaceSmsWhiteGroupId).Append("' ");
            }
            isSetChild = Request["isinterfaceMmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",interfaceMmsWhiteGroupId='").Append(ui.interfaceMmsWhiteGroupId).Append("' ");
            }
            isSetChild = Request["isinterfaceVmsWhiteGroupId"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",interfaceVmsWhiteGroupId='").Append(ui.interfaceVmsWhiteGroupId).Append("' ");
            }


            isSetChild = Request["usedallsrechargemessage"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",rechargemessageused='").Append(ui.rechargemessageused).Append("' ");
                UpdateUfSql.Append(",rechargemessage='").Append(ui.rechargemessage).Append("' ");
            }
            //是否开启批量 含关键字 审核
            isSetChild = Request["usedallscontainstextused"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",containstextused='").Append(ui.containstextused).Append("' ");
            }
            //批量设置用户类型
            isSetChild = Request["usedalls_userdefinetype"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",userdefinetype='").Append(ui.userdefinetype).Append("' ");
            }
            isSetChild = Request["isSetsendForceSignLocs"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",sendForceSignLocs='").Append(ui.sendForceSignLocs).Append("' ");
            }
            //是否开启自定义发送数
            isSetChild = Request["isSetChildcuts"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",minsendused='").Append(ui.minsendused).Append("' ");
                UpdateUfSql.Append(",minsendnum='").Append(ui.minsendnum).Append("' ");
                UpdateUfSql.Append(",minsendsorts='").Append(ui.minsendsorts).Append("' ");
                UpdateUfSql.Append(",minsendwaits='").Append(ui.minsendwaits).Append("' ");
                UpdateUfSql.Append(",minsenddedcut='").Append(ui.minsenddedcut).Append("' ");
            }
            isSetChild = Request["isSetsendForceSignAuto"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",sendForceSignAuto='").Append(ui.sendForceSignAuto).Append("' ");
            }
            isSetChild = Request["isSetmobilemaxsend"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",mobilemaxsend='").Append(ui.mobilemaxsend).Append("' ");
            }
            //是否开启批量扣量
            isSetChild = Request["isSetshowdedcutes"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",showdedcutes='").Append(ui.showdedcutes).Append("' ");
            }
            //批量设置扣量比例
            isSetChild = Request["isSetdedcutescont"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",dedcutescont='").Append(ui.dedcutescont).Append("' ");
            }
            //  套餐
            isSetChild = Request["ispackageGroupIdSetChild"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",packageGroupId='").Append(ui.packageGroupId).Append("' ");
            }
            isSetChild = Request["usedallssetfocussignsort"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",setfocussignsort='").Append(ui.setfocussignsort).Append("' ");
            }
            // The four staff assignments and isshouwaccount are always copied to child accounts,
            // with no flag.
            UpdateUfSql.Append(",businessuserid='").Append(ui.businessuserid).Append("'");
            UpdateUfSql.Append(",financialuserid='").Append(ui.financialuserid).Append("'");
            UpdateUfSql.Append(",serviceuserid='").Append(ui.serviceuserid).Append("'");
            UpdateUfSql.Append(",manageruserid='").Append(ui.manageruserid).Append("'");
            isSetChild = Request["isSetChildDeduct"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                // deduct and deductstart travel together, as already clamped and defaulted above.
                UpdateUfSql.Append(",deduct='").Append(ui.deduct).Append("'");
                UpdateUfSql.Append(",deductstart='").Append(ui.deductstart).Append("'");
            }

            UpdateUfSql.Append(",isshouwaccount='").Append(ui.isshouwaccount).Append("'");

            //批量设置显示时间
            isSetChild = Request["isSetShowupTime"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                // showupTime has its quotes doubled because it is a string field.
                UpdateUfSql.Append(",showupTime='").Append(ui.showupTime.Replace("'", "''")).Append("'");
            }
            //批量设置允许上传黑名单
            isSetChild = Request["isSetChildwhite"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",iscollectwhite='").Append(ui.iscollectwhite).Append("'");
                UpdateUfSql.Append(",isusewhite='").Append(ui.isusewhite).Append("'");
            }


            //批量设置是否允许下载接收记录
            if (ui.issub == 0)
            {
                // issub is copied down only when it is 0, so turning it off spreads to children
                // while turning it on does not; isdownload below works the same way.
                UpdateUfSql.Append(",issub='").Append(ui.issub).Append("'");
            }
            //批量设置是否允许下载原始记录
            if (ui.isdownload == 0)
            {
                UpdateUfSql.Append(",isdownload='").Append(ui.isdownload).Append("'");
            }
            // Child accounts always get payinfo 0, whatever the edited account has.
            UpdateUfSql.Append(",payinfo='0'");

            if (ui.isstatus == 0)
            {
                // Setting the account to status 0 forces children's isstatus, charge and isrestore
                // to 0; otherwise they are copied only when isSetChildCharge is "1".
                UpdateUfSql.Append(",isstatus='0', charge='0', isrestore='0'");
            }
            else
            {
                isSetChild = Request["isSetChildCharge"];
                if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
                {
                    UpdateUfSql.Append(",isstatus='").Append(ui.isstatus).Append("'");
                    UpdateUfSql.Append(",charge='").Append(ui.charge).Append("'");
                    UpdateUfSql.Append(",isrestore='").Append(ui.isrestore).Append("'");
                }
            }
            //批量设置允许重发
            isSetChild = Request["isSetChildresend"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",isresend='").Append(ui.isresend).Append("'");
            }
            //批量设置是否拆分长短信
            isSetChild = Request["isSetChildislongsms"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",islongsms='").Append(ui.islongsms).Append("'");
            }
            //批量设置允许外呼
            isSetChild = Request["isSetChildiscall"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                // iscall is a string field, so its quotes are doubled before it goes into the
                // literal.
                UpdateUfSql.Append(",iscall='").Append(ui.iscall.Replace("'", "''")).Append("'");
            }
            //批量设置是否允许显示原始内容
            isSetChild = Request["isSetChildshowinterface"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",isshowinterface='").Append(ui.isshowinterface).Append("'");
            }


            //批量设置短信签名长度区别
            UpdateUfSql.Append(",smslong='").Append(ui.smslong).Append("'");
            //批量设置短信发送缓发强制签名
            isSetChild = Request["isSetsendForceSign"];
            // sendForceSign and forceSign below are copied when their flags equal "0", while the
            // other flags in this statement are tested against "1".
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("0"))
            {
                UpdateUfSql.Append(",sendForceSign='").Append(ui.sendForceSign).Append("'");
            }
            //批量设置短信发送强制签名
            isSetChild = Request["isSetforceSign"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("0"))
            {
                UpdateUfSql.Append(",forceSign='").Append(ui.forceSign.Replace("'", "''")).Append("'");
            }
            
            // useBackSeg is always written to child accounts.
            UpdateUfSql.Append(",useBackSeg='").Append(ui.UseBackSeg).Append("'");

            //批量设置客户审核数量客户审核数量是否恢复为上次次日时间
            isSetChild = Request["isSetChildisaudit"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",isaudit='").Append(ui.isaudit).Append("'");
                UpdateUfSql.Append(",auditnum='").Append(ui.auditnum).Append("'");
                UpdateUfSql.Append(",isaccumulate='").Append(ui.isaccumulate).Append("'");
                UpdateUfSql.Append(",accumulate='").Append(ui.accumulate).Append("'");
                UpdateUfSql.Append(",previoustime='").Append(ui.previoustime).Append("'");
            }

            //批量设置允许发彩信
            UpdateUfSql.Append(",ismms='").Append(ui.ismms).Append("'");
            UpdateUfSql.Append(",mustSign='").Append(ui.MustSign).Append("'");

            UpdateUfSql.Append(",minNum='").Append(ui.MinNum).Append("'");
            UpdateUfSql.Append(",maxNum='").Append(ui.MaxNum).Append("'");
            //是否签名指定终端设备看到签名
            UpdateUfSql.Append(",showPU='").Append(ui.ShowPU).Append("'");
            //是否签名指定终端设备看到签名
            UpdateUfSql.Append(",showBU='").Append(ui.ShowBU).Append("'");
            //编辑客户组
            isSetChild = Request["isSetChildCustgroupid"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",custgroupid='").Append(ui.custgroupid).Append("' ");
            }


            //编辑通道组
            isSetChild = Request["isSetChild"];
            // The isSetChild flag that drove the interface rebuild is read again here, to copy
            // both group ids to child accounts.
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",interfaceGroupId='").Append(ui.interfaceGroupId).Append("' ");
                UpdateUfSql.Append(",interfaceMMSGroupId='").Append(ui.interfaceMMSGroupId).Append("' ");
            }


            //设置子帐号优先级
            isSetChild = Request["isSetChildPriority"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",priority='").Append(ui.Priority).Append("'");
            }

            //设置子帐号黑名单验证
            isSetChild = Request["isSetChildUseBlack"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",useBlack='").Append(ui.UseBlack).Append("'");
            }

            //设置子帐号强制通道策略
            isSetChild = Request["isSetChildUseForceInterface"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",useForceInterface='").Append(ui.UseForceInterface).Append("'");
            }

            //设置子帐号区域群发
            isSetChild = Request["isSetChildUseMobileArea"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",useMobileArea='").Append(ui.UseMobileArea).Append("'");
            }
            //编辑自己接口开通情况
            UpdateUfSql.Append(",isbtnfilter='").Append(ui.isbtnfilter).Append("'");
            UpdateUfSql.Append(",isbtnsecfilter='").Append(ui.isbtnsecfilter).Append("'");
            UpdateUfSql.Append(",isbtnsame='").Append(ui.isbtnsame).Append("'");
            UpdateUfSql.Append(",isqueryphone='").Append(ui.isqueryphone).Append("'");
            UpdateUfSql.Append(",isqueryvoucher='").Append(ui.isqueryvoucher).Append("'");
            UpdateUfSql.Append(",isresource='").Append(ui.isresource).Append("'");
            UpdateUfSql.Append(",isfileresource='").Append(ui.isfileresource).Append("'");
            UpdateUfSql.Append(",isordersms='").Append(ui.isordersms).Append("'");
            UpdateUfSql.Append(",mmsprice='").Append(ui.mmsprice).Append("'");

            UpdateUfSql.Append(",seeOperater='").Append(ui.SeeOperater).Append("'");
            UpdateUfSql.Append(",seeRealname='").Append(ui.SeeRealname).Append("'");
            UpdateUfSql.Append(",seeVoucherMark='").Append(ui.SeeVoucherMark).Append("'");
            UpdateUfSql.Append(",SeeSubmitRe='").Append(ui.SeeSubmitRe).Append("'");
            UpdateUfSql.Append(",SeeSendRe='").Append(ui.SeeSendRe).Append("'");
            UpdateUfSql.Append(",Isvms='").Append(ui.Isvms).Append("'");

            // After this read, isSetChild holds the isSetChildUseForceInterface2 value; setUserid
            // only forwards that argument and does not branch on it.
            isSetChild = Request["isSetChildUseForceInterface2"];
            if (!string.IsNullOrEmpty(isSetChild) && isSetChild.Equals("1"))
            {
                UpdateUfSql.Append(",useForceInterface2='").Append(ui.UseForceInterface2).Append("'");
            }
            UpdateUfSql.Append(" where parentuserid=");
            // Runs the statement for the children of the edited account and then repeats it down
            // every level.
            setUserid(ui, isSetChild, UpdateUfSql.ToString());
            // u is reloaded so the log text uses the operator's current real name.
            u = userbll.GetModel(u.userid);
            Log log = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "编辑客户信息成功-" + ui.account,
                userid = u.userid
            };
            new BLL.LogBLL().Add(log);

            // The return query string arrives with placeholder tokens in place of "=" and "&";
            // they are restored, then JavaScript-encoded so the value fits inside the quoted
            // location string. An absent cylaniastr makes Replace throw NullReferenceException.
            string cylaniastr = Request["cylaniastr"];
            Response.Write("<script type='text/javascript'>alert('编辑客户成功');location.href='user.aspx?" + HttpUtility.JavaScriptStringEncode(cylaniastr.Replace("rw10", "=").Replace("lornenix", "&")) + "';</script>");
            // Response.End ends the request here, so nothing else is written after the redirect
            // script.
            Response.End();
            
        }
        else if (count == -1)
        {
            // history.go(-1) sends the browser back to the filled-in form.
            Response.Write("<script type='text/javascript'>alert('该账号已经存在！');history.go(-1);</script>");
            Response.End();
            
        }
        else
        {
            Log log = new Log
            {
                ip = Utils.GetIp(),
                content = u.realname + "编辑客户信息失败",
                userid = u.userid
            };
            // Only the failure branch logs an entry here; the -1 branch above writes no log.
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑客户失败');history.go(-1);</script>");
            Response.End();
        }
    }

    public string getCustomGroup(int cusgroupids)
    {
        // Builds <option> tags for every customer group in ascending id order and marks the one
        // whose id equals cusgroupids as selected; group names are written as stored. An empty or
        // null list gives "".
        StringBuilder str = new StringBuilder();

        BLL.CustgroupBLL bll = new BLL.CustgroupBLL();
        List<Custgroup> list = bll.GetModelList(" 1=1 order by custgroupid asc");
        if (list != null && list.Count > 0)
        {
            foreach (Custgroup custgroup in list)
            {
                if (custgroup.custgroupid == cusgroupids)
                {
                    str.Append("<option value=\"").Append(custgroup.custgroupid).Append("\" selected=\"selected\">").Append(custgroup.custgroupname).Append("</option>");
                }
                else
                {
                    str.Append("<option value=\"").Append(custgroup.custgroupid).Append("\">").Append(custgroup.custgroupname).Append("</option>");
                }
            }
        }
        return str.ToString();
    }
    //获取文本通道有几个接口
    public string getInterface(int interfacetype, int IsMms)
    {
        // Builds a checkbox per interface of the given type and IsMms value. When u is not the
        // system admin id and the config has setuseagents set to 1, only interfaces granted to u
        // in tbl_right are listed. Boxes are pre-checked for interfaces already linked to the
        // account in the userid query value.
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        // The result starts with one space, so a type with no rows returns " " rather than an
        // empty string.
        string s = " ";
        string strWhere = " interfacetype=" + interfacetype + " and IsMms=" + IsMms;
        Model.config config = getConfigInfo();
        if ((u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS) && (config != null) && (config.setuseagents == 1))
        {
            strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }
        int requestUserid;
        // TryParse leaves requestUserid at 0 for a missing or non-numeric userid, so then no box
        // is pre-checked unless links exist for id 0.
        int.TryParse(Request["userid"], out requestUserid);
        List<Model.userinterface> list = new BLL.UserBLL().GetInterfaceList(" userid=" + requestUserid);
        if (list == null)
        {
            list = new List<userinterface>();
        }

        int i = 1;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool isGranted = false;
            foreach (Model.userinterface granted in list)
            {
                // Ids are compared as strings, so the inner loop scans every linked interface for
                // each row.
                if (granted.interfaceid + "" == dr["interfaceid"].ToString())
                {
                    isGranted = true;
                }
            }
            if (isGranted)
            {
                s += "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">"
            + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            else
            {
                s += "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">"
            + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            // A line break follows every fifth box: with 12 interfaces, breaks come after the 5th
            // and 10th.
            if (i % 5 == 0)
            {
                s += "<br />";
            }
            i++;
        }
        return s;

    }

    //获取通道组有几个接口
    public string getInterfaceGroup(int inerfaceGroupId, int IsMms)
    {
        // Returns a select for an interface group whose name follows IsMms: 0 gives
        // interfaceGroupId, 1 interfaceMMSGroupId, 2 interfaceVMSGroupId, matching the posted
        // fields edit() reads. Groups are limited by tbl_right under the same admin and config
        // rule as getInterface.
        BLL.InterfaceGroupBLL bll = new BLL.InterfaceGroupBLL();
        string s = "";
        string strWhere = " IsMms=" + IsMms;
        Model.config config = getConfigInfo();
        if ((u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS) && (config != null) && (config.setuseagents == 1))
        {
            strWhere += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }
        List<Model.InterfaceGroup> list = bll.GetModelList(strWhere);
        if (list == null || list.Count == 0)
        {
            // With no groups, the select holds only a prompt option with an empty value, so
            // posting it saves group id 0.
            if (IsMms == 0)
            {
                s += "<select name='interfaceGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
            else if (IsMms == 1)
            {
                s += "<select name='interfaceMMSGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
            else if (IsMms == 2)
            {
                s += "<select name='interfaceVMSGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
        }
        else
        {
            if (IsMms == 0)
            {
                s += "<select name='interfaceGroupId'><option value=''>--请选择--</option>";
            }
            else if (IsMms == 1)
            {
                s += "<select name='interfaceMMSGroupId'><option value=''>--请选择--</option>";
            }
            else if (IsMms == 2)
            {
                s += "<select name='interfaceVMSGroupId'><option value=''>--请选择--</option>";
            }

            // The group whose id equals inerfaceGroupId is marked selected; passing 0 leaves the
            // empty "--请选择--" option as the default.
            foreach (Model.InterfaceGroup group in list)
            {
                bool isSelected = false;
                if (group.interfaceGroupID == inerfaceGroupId)
                {
                    isSelected = true;
                }
                if (isSelected)
                {
                    s += "<option selected='selected' value='" + group.interfaceGroupID + "'>" + group.interfaceGroupName + "</option>";
                }
                else
                {
                    s += "<option value='" + group.interfaceGroupID + "'>" + group.interfaceGroupName + "</option>";
                }
            }
            s += "</select>";
        }
        return s;
    }
    //获取充值套餐组
    public string getPackageGroup(int packageGroupId)
    {
        // Lists every package group, since the filter is empty, and marks the one matching
        // packageGroupId; the select name matches the posted packageGroupId field.
        BLL.TblPackagegroupBLL bll = new BLL.TblPackagegroupBLL();
        string s = "";
        List<Model.TblPackagegroup> list = bll.GetModelList("");
        if (list == null || list.Count == 0)
        {
            s += "<select name='packageGroupId'><option value=''>--请先配置充值套餐组--</option></select>";
        }
        else
        {
            s += "<select name='packageGroupId'><option value=''>--请选择--</option>";
            foreach (Model.TblPackagegroup packageGroup in list)
            {
                bool isSelected = false;
                if (packageGroup.packageGroupId == packageGroupId)
                {
                    isSelected = true;
                }
                if (isSelected)
                {
                    s += "<option selected='selected' value='" + packageGroup.packageGroupId + "'>" + packageGroup.packageGroupName + "</option>";
                }
                else
                {
                    s += "<option value='" + packageGroup.packageGroupId + "'>" + packageGroup.packageGroupName + "</option>";
                }
            }
            s += "</select>";
        }
        return s;
    }
    /// <summary>
    /// 删除信息
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="isSetChild"></param>
    private void delInterface(int userid, string isSetChild)
    {
        // Removes all interface links of the account; with isSetChild "1" it walks each direct
        // child and repeats, covering the whole subtree depth-first. Any other value affects only
        // this account.
        UserBLL ub = new UserBLL();
        ub.DeleteInterface("delete from tbl_userinterface where userid=" + userid);
        if (isSetChild == "1")
        {
            List<user> list = ub.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user users in list)
                {
                    delInterface(users.userid, isSetChild);
                } //end for
            }
        }
    }

    /// <summary>
    /// 删除信息
    /// </summary>
    /// <param name="userid"></param>
    /// <param name="isSetChild"></param>
    private void delPackages(int userid, string isSetChild)
    {
        // Same walk as delInterface but over tbl_userpackage, removing package links.
        UserBLL ub = new UserBLL();
        ub.DeleteInterface("delete from tbl_userpackage where userid=" + userid);
        if (isSetChild == "1")
        {
            List<user> list = ub.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user users in list)
                {
                    delPackages(users.userid, isSetChild);
                } //end for
            }
        }
    }
    private void setUserid(user ui, string isSetChild, string updateufsql)
    {
        // updateufsql ends with "where parentuserid=", so appending ui.userid updates the direct
        // children of ui; each child is then visited with the same text. Example: editing A with
        // children B and C, where B has child D, updates B and C, then D via B, then nothing below
        // C or D.
        UserBLL ub = new UserBLL();
        ub.DeleteInterface(updateufsql + ui.userid);
        // The children are read after the statement has run, so users already carry the copied
        // values.
        List<user> list = ub.GetModelList(" parentuserid=" + ui.userid);
        if (list != null && list.Count > 0)
        {
            foreach (user users in list)
            {
                // When the parent has status 1, children in status 2 are set to 1. In deeper
                // calls, ui is the child read above, so each level is compared with its own stored
                // status.
                if (ui.isstatus == 1 && users.isstatus == 2)
                {
                    ub.DeleteInterface("update tbl_user set isstatus=1 where userid=" + users.userid);
                }
                setUserid(users, isSetChild, updateufsql);
            } //end for
        }
    }
    private void setInterface(string[] interfaces, int userid, string isSetChild, int ismms)
    {
        // Links every interface id to the account with the ismms kind passed as a string; with
        // isSetChild "1" the same ids go to every descendant, recursively.
        UserBLL ub = new UserBLL();
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string s in interfaces)
            {
                ub.AddInterface(userid + "", s, ismms + "");
            }
        }
        if (isSetChild == "1")
        {
            List<user> list = ub.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user users in list)
                {
                    setInterface(interfaces, users.userid, isSetChild,ismms);
                } //end for
            }
        }
    }

    private void setPackages(List<Model.TblPackagerelation> list, int userid, string isSetChild)
    {
        // Adds each package relation, with its package id and type, to the account; with
        // isSetChild "1" the same list goes to every descendant, recursively.
        UserBLL ub = new UserBLL();
        if (list != null && list.Count > 0)
        {
            foreach (Model.TblPackagerelation s in list)
            {
                ub.AddPackages(userid + "", s.packageId + "", s.packagetype + "");
            }
        }
        if (isSetChild == "1")
        {
            List<user> ul = ub.GetModelList(" parentuserid=" + userid);
            if (ul != null && ul.Count > 0)
            {
                foreach (user users in ul)
                {
                    setPackages(list, users.userid, isSetChild);
                } //end for
            }
        }
    }
    public string getUser(int usertype, int userid)
    {
        // Builds staff options for one usertype and always adds accounts of usertype 0. If the
        // operator has that same usertype, the extra userid filter reduces the list to the
        // operator's own row.
        string strWhere = " (usertype=" + usertype + " or usertype=0)";
        if (u.usertype == usertype)
        {
            strWhere += " and userid=" + u.userid;
        }
        // Sorting by usertype descending puts accounts of the requested type before usertype 0,
        // and orders by real name within each type.
        strWhere += " order by usertype desc, realname asc";
        BLL.UserBLL bll = new BLL.UserBLL();
        string s = "";
        DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无业务员</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            string rowUserid = dr["userid"].ToString();
            // The option whose id matches userid is marked selected; real names are HTML-encoded,
            // and ids are written as read.
            if ((userid + "") == rowUserid)
            {
                s += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
            else
            {
                s += "<option value=\"" + dr["userid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
        }
        return s;

    }



    public string getInterfacesGroups(int IsMms, string selectids, int userinterface)
    {
        // Builds a group select named by selectids and marks the group equal to userinterface as
        // selected. Unlike getInterfaceGroup, it lists every group of the IsMms kind with no
        // tbl_right filter, and its wrapper tags come out the same whether or not groups exist.
        BLL.InterfaceGroupBLL gbll = new BLL.InterfaceGroupBLL();
        List<Model.InterfaceGroup> lista = gbll.GetModelList(" IsMms=" + IsMms);
        StringBuilder group = new StringBuilder();
        group.Append("<select name='").Append(selectids).Append("'>");
        if (lista == null || lista.Count == 0)
        {
            group.Append("<option value=''>--请先配置通道组--</option>");
        }
        else
        {
            group.Append("<option value=''>--请选择--</option>");
            foreach (Model.InterfaceGroup gmodel in lista)
            {
                group.Append("<option ");
                if (gmodel.interfaceGroupID == userinterface)
                {
                    group.Append(" selected='selected' ");
                }
                group.Append("value='").Append(gmodel.interfaceGroupID).Append("'>").Append(gmodel.interfaceGroupName).Append("</option>");
            }
        }
        group.Append("</select>");
        return group.ToString();
    }
}
