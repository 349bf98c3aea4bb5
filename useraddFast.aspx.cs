/*
 * Creates a sub-customer account from submitted form values and renders HTML fragments (option
 * lists, checkbox lists, selects) for the input form. Page_Load runs only on a first request. It
 * requires a session user and right 410, stores the session user in u, and calls add() when action
 * is "add". add() fills a Model.user with parsed values or defaults and inserts it through
 * UserBLL. It then links interfaces from the chosen groups, sets extno to the user id if blank,
 * writes a log entry and attaches news through addnews. Members that read u depend on Page_Load
 * having assigned it first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;

/// <summary>
/// IRequiresSessionState lets the page read and write Session, which Page_Load needs for
/// "userinfo".
/// </summary>
public class _useraddFast : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Backs u; it stays null until Page_Load casts the session object into it.
    /// </summary>
    private Model.user _user;
    /// <summary>
    /// Backing fields for the string properties at the end; add() writes the isrestore, isstatus
    /// and custgroupid values here while reading the form.
    /// </summary>
    private string _isrestore;
    private string _isstatus;
    private string _iscollectwhite;
    private string _custgroupid;
    private string _extno;
    private string _companyAddr;
    /// <summary>
    /// All work happens only when the framework does not treat the request as a postback, so the
    /// add action arrives on such a request with action=add.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                // Server.Transfer hands the request to session.aspx and ends this one, so the cast
                // below never runs with a null session value.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 410 the user gets an alert script that redirects to Default.aspx, and
            // Response.End stops the page before u is set or add() runs.
            if (!checkright(410))
            {
                //写客户端脚本程序
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            // u is the creating user; add() copies its userid, deduct and deductstart into the new
            // account, and the HTML helpers filter on its usertype and userid.
            u = (Model.user)userInfo;
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                // The match is exact and case-sensitive; any other action value just renders the
                // form.
                if (action.Equals("add"))
                {
                    add();
                }
            }
        }
    }
    /// <summary>
    /// Reads every field through Request, which looks in query string, form, cookies and server
    /// variables. It builds the model, inserts it, and finishes each path with Response.End, so
    /// nothing after a written script runs.
    /// </summary>
    public void add()
    {
        BLL.UserBLL bll = new BLL.UserBLL();
        Model.user m = new Model.user();
        // account and password must be present, because Trim is called on the raw value directly.
        m.account = Request["account"].Trim();
        if (!string.IsNullOrEmpty(Request["extno"]))
        {
            m.extno = Request["extno"];
        }
        else
        {
            m.extno = "";
        }
        // The duplicate check runs only when an extno was supplied; a blank extno skips it and is
        // filled with the new user id after insert.
        if (!string.IsNullOrEmpty(Request["extno"]))
        {
            if (bll.isExistExtno(m.extno))
            {
                // The script sends the browser back to the form, and Response.End stops before any
                // insert.
                Response.Write("<script type='text/javascript'>alert('该自定义扩展号已经被其它客户使用，请更换');history.back();</script>");
                Response.End();
            }
        }
        m.password = Request["password"].Trim();
        m.realname = Request["realname"];
        m.telephone = Request["telephone"];
        m.mobile = Request["mobile"];
        m.qq = Request["qq"];
        m.email = Request["email"];
        // Pattern used for most optional numbers below: an absent or empty field takes a default,
        // and a non-empty one goes through int.Parse, so text such as "abc" throws
        // FormatException.
        if (!string.IsNullOrEmpty(Request["valiipaddr"]))
        {
            m.valiipaddr = int.Parse(Request["valiipaddr"]);
        }
        else
        {
            m.valiipaddr = 0;
        }
        if (!string.IsNullOrEmpty(Request["valiipaddruse"]))
        {
            m.valiipaddruse = Request["valiipaddruse"];
        }
        else
        {
            m.valiipaddruse = "";
        }
        m.iscall = Request["iscall"];
        m.manager = Request["manager"];
        m.address = Request["address"];
        // This replaces the raw iscall assigned above, so an absent iscall is stored as the string
        // "0" rather than null.
        string temp = Request["iscall"];
        if (string.IsNullOrEmpty(temp))
        {
            temp = "0";
        }
        m.iscall = temp;
        if (!string.IsNullOrEmpty(Request["issub"]))
        {
            m.issub = int.Parse(Request["issub"]);
        }
        else
        {
            m.issub = 0;
        }
        if (!string.IsNullOrEmpty(Request["isshouwaccount"]))
        {
            m.isshouwaccount = int.Parse(Request["isshouwaccount"]);
        }
        else
        {
            m.isshouwaccount = 0;
        }
        if (!string.IsNullOrEmpty(Request["islongsms"]))
        {
            m.islongsms = int.Parse(Request["islongsms"]);
        }
        else
        {
            m.islongsms = 0;
        }
        if (!string.IsNullOrEmpty(Request["isdownload"]))
        {
            m.isdownload = int.Parse(Request["isdownload"]);
        }
        else
        {
            m.isdownload = 0;
        }
        // conntectsign is fixed at 3 whatever the form sends.
        m.conntectsign = 3;
        if (!string.IsNullOrEmpty(Request["isrepeat"]))
        {
            m.isrepeat = int.Parse(Request["isrepeat"]);
        }
        else
        {
            m.isrepeat = 0;
        }
        // A missing smslong defaults to 70.
        if (!string.IsNullOrEmpty(Request["smslong"]))
        {
            m.smslong = int.Parse(Request["smslong"]);
        }
        else
        {
            m.smslong = 70;
        }
        m.company = Request["company"];
        m.companyAddr = Request["companyAddr"];
        // parentuserid ties the new account to its creator; delInterface walks this same link to
        // reach descendants.
        m.parentuserid = u.userid;
        // These flags default to 1 when absent, unlike most flags here, which default to 0.
        if (!string.IsNullOrEmpty(Request["isbtnfilter"]))
        {
            m.isbtnfilter = int.Parse(Request["isbtnfilter"]);
        }
        else
        {
            m.isbtnfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsecfilter"]))
        {
            m.isbtnsecfilter = int.Parse(Request["isbtnsecfilter"]);
        }
        else
        {
            m.isbtnsecfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsame"]))
        {
            m.isbtnsame = int.Parse(Request["isbtnsame"]);
        }
        else
        {
            m.isbtnsame = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryphone"]))
        {
            m.isqueryphone = int.Parse(Request["isqueryphone"]);
        }
        else
        {
            m.isqueryphone = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryvoucher"]))
        {
            m.isqueryvoucher = int.Parse(Request["isqueryvoucher"]);
        }
        else
        {
            m.isqueryvoucher = 1;
        }
        if (!string.IsNullOrEmpty(Request["isresource"]))
        {
            m.isresource = int.Parse(Request["isresource"]);
        }
        else
        {
            m.isresource = 0;
        }
        if (!string.IsNullOrEmpty(Request["isfileresource"]))
        {
            m.isfileresource = int.Parse(Request["isfileresource"]);
        }
        else
        {
            m.isfileresource = 0;
        }
        // decimal.Parse("15") is simply 15m; price below defaults the same way to 6m.
        if (!string.IsNullOrEmpty(Request["mmsprice"]))
        {
            m.mmsprice = decimal.Parse(Request["mmsprice"]);
        }
        else//增加默认值
        {
            m.mmsprice = decimal.Parse("15");
        }
        if (!string.IsNullOrEmpty(Request["isordersms"]))
        {
            m.isordersms = int.Parse(Request["isordersms"]);
        }
        else
        {
            m.isordersms = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeOperater"]))
        {
            m.SeeOperater = int.Parse(Request["seeOperater"]);
        }
        else
        {
            m.SeeOperater = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeRealname"]))
        {
            m.SeeRealname = int.Parse(Request["seeRealname"]);
        }
        else
        {
            m.SeeRealname = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeVoucherMark"]))
        {
            m.SeeVoucherMark = int.Parse(Request["seeVoucherMark"]);
        }
        else
        {
            m.SeeVoucherMark = 0;
        }

        if (!string.IsNullOrEmpty(Request["SeeSubmitRe"]))
        {
            m.SeeSubmitRe = int.Parse(Request["SeeSubmitRe"]);
        }
        else
        {
            m.SeeSubmitRe = 0;
        }

        if (!string.IsNullOrEmpty(Request["SeeSendRe"]))
        {
            m.SeeSendRe = int.Parse(Request["SeeSendRe"]);
        }
        else
        {
            m.SeeSendRe = 0;
        }
        // These values are fixed for every account created here and ignore the form.
        m.MinNum = 0;
        m.MaxNum = 0;
        m.ShowPU = 1;
        m.ShowBU = 1;
        // The raw value is kept in the isstatus property, defaulted to "0", then parsed, so a
        // non-numeric value throws.
        isstatus = Request["isstatus"];
        if (string.IsNullOrEmpty(isstatus))
        {
            isstatus = "0";
        }
        m.isstatus = int.Parse(isstatus);
        if (!string.IsNullOrEmpty(Request["charge"]))
        {
            m.charge = int.Parse(Request["charge"]);
        }
        else
        {
            m.charge = 0;
        }
        if (!string.IsNullOrEmpty(Request["isrestore"]))
        {
            m.isrestore = int.Parse(Request["isrestore"]);
        }
        else
        {
            m.isrestore = 0;
        }
        // The property mirrors the parsed flag as text; for example, an empty field gives 0 and
        // then "0".
        isrestore = m.isrestore.ToString();
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            m.payinfo = int.Parse(Request["payinfo"]);
        }
        else
        {
            m.payinfo = 0;
        }
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            m.price = decimal.Parse(Request["price"]);
        }
        else
        {
            m.price = decimal.Parse("6");
        }
        // The new account inherits the creator's deduct settings rather than taking them from the
        // form.
        m.deduct = u.deduct;
        m.deductstart = u.deductstart;
        m.usertype = 4;
        m.point = 0; //智能代下发加入积分
        m.isusedpoint = 0;
        m.remainpoint = 0;
        if (!string.IsNullOrEmpty(Request["ismms"]))
        {
            m.ismms = int.Parse(Request["ismms"]);
        }
        else
        {
            m.ismms = 0;
        }
        // The business, service and manager links all point at the creator, while financialuserid
        // is fixed at 10.
        m.businessuserid = u.userid;
        m.financialuserid = 10;
        m.serviceuserid = u.userid;
        m.manageruserid = u.userid;
        // iscollectwhite, useBackSeg, isresend, isaudit, isshowinterface, isreissue, useBlack,
        // useForceInterface and useForceInterface2 have no empty check. The form must send them,
        // since int.Parse(null) throws ArgumentNullException.
        m.iscollectwhite = int.Parse(Request["iscollectwhite"]);
        if (!string.IsNullOrEmpty(Request["isusewhite"]))
        {
            m.isusewhite = int.Parse(Request["isusewhite"]);
        }
        else
        {
            m.isusewhite = 0;
        }

        //新加
        m.UseBackSeg = int.Parse(Request["useBackSeg"]); //添加代下发用户是否启用返号段
        m.isresend = int.Parse(Request["isresend"]);
        m.isaudit = int.Parse(Request["isaudit"]);
        m.isalarm = 0;
        m.isshowinterface = int.Parse(Request["isshowinterface"]);
        if (!string.IsNullOrEmpty(Request["isaccumulate"]))
        {
            m.isaccumulate = int.Parse(Request["isaccumulate"]);
        }
        else
        {
            m.isaccumulate = 1;
        }
        if (!string.IsNullOrEmpty(Request["accumulate"]))
        {
            m.accumulate = int.Parse(Request["accumulate"]);
        }
        else
        {
            m.accumulate = 50;
        }
        if (!string.IsNullOrEmpty(Request["previoustime"]))
        {
            m.previoustime = int.Parse(Request["previoustime"]);
        }
        else
        {
            m.previoustime = 5;
        }
        m.isreissue = int.Parse(Request["isreissue"]);
        // Zero, negative or absent subpackage becomes 4000; for example, "0" gives 4000 and "500"
        // stays 500.
        if (!string.IsNullOrEmpty(Request["subpackage"]))
        {
            if (int.Parse(Request["subpackage"]) > 0)
            {
                m.subpackage = int.Parse(Request["subpackage"]);
            }
            else
            {
                m.subpackage = 4000;
            }
        }
        else
        {
            m.subpackage = 4000;
        }
        // Only negative or absent auditnum becomes 50; because the test is >= 0, "0" is kept as 0.
        if (!string.IsNullOrEmpty(Request["auditnum"]))
        {
            if (int.Parse(Request["auditnum"]) >= 0)
            {
                m.auditnum = int.Parse(Request["auditnum"]);
            }
            else
            {
                m.auditnum = 50;
            }
        }
        else
        {
            m.auditnum = 50;
        }
        // When absent, sendForceSign is left at the model's own default, and so are
        // interfaceGroupId, interfaceMMSGroupId and UseMobileArea further down.
        if (!string.IsNullOrEmpty(Request["sendForceSign"]))
        {
            m.sendForceSign = int.Parse(Request["sendForceSign"]);
        }
        m.forceSign = Request["forceSign"];
        if (!string.IsNullOrEmpty(Request["mustSign"]))
        {
            m.MustSign = int.Parse(Request["mustSign"]);
        }
        else
        {
            m.MustSign = 0;
        }
        if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
        {
            m.interfaceGroupId = int.Parse(Request["interfaceGroupId"]);
        }
        if (!string.IsNullOrEmpty(Request["interfaceMMSGroupId"]))
        {
            m.interfaceMMSGroupId = int.Parse(Request["interfaceMMSGroupId"]);
        }
        // The raw value also goes into the custgroupid property; the model falls back to group 1.
        custgroupid = Request["custgroupid"];
        if (!string.IsNullOrEmpty(custgroupid))
        {
            m.custgroupid = int.Parse(custgroupid);
        }
        else
        {
            m.custgroupid = 1;
        }
        m.isreguser = 0;
        string upTime = Request["showupTime"];
        // showupTime is stored as text, with "0" when absent.
        if (string.IsNullOrEmpty(upTime)) upTime = "0";
        m.showupTime = upTime;
        m.smsrepoint = 0;
        m.mmsrepoint = 0;
        string priority = Request["priority"];
        if (!string.IsNullOrEmpty(priority))
        {
            m.Priority = int.Parse(priority);
        }
        else
        {
            m.Priority = 0;
        }
        m.UseBlack = int.Parse(Request["useBlack"]);
        m.UseForceInterface = int.Parse(Request["useForceInterface"]);
        if (!string.IsNullOrEmpty(Request["useMobileArea"]))
        {
            m.UseMobileArea = int.Parse(Request["useMobileArea"]);
        }
        m.UseForceInterface2 = int.Parse(Request["useForceInterface2"]);
        if (!string.IsNullOrEmpty(Request["getreportmotype"]))
        {
            m.getreportmotype = int.Parse(Request["getreportmotype"]);
        }
        else
        {
            m.getreportmotype = 0;
        }
        if (!string.IsNullOrEmpty(Request["reporturls"]))
        {
            m.reporturls = Request["reporturls"].Trim();
        }
        else
        {
            m.reporturls = "";
        }
        if (!string.IsNullOrEmpty(Request["mourls"]))
        {
            m.mourls = Request["mourls"].Trim();
        }
        else
        {
            m.mourls = "";
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignLocs"]))
        {
            m.sendForceSignLocs = int.Parse(Request["sendForceSignLocs"]);
        }
        else
        {
            m.sendForceSignLocs = 0;
        }
        if (!string.IsNullOrEmpty(Request["sendForceSignAuto"]))
        {
            m.sendForceSignAuto = int.Parse(Request["sendForceSignAuto"]);
        }
        else
        {
            m.sendForceSignAuto = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsendused"]))
        {
            m.minsendused = int.Parse(Request["minsendused"]);
        }
        else
        {
            m.minsendused = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsendnum"]))
        {
            m.minsendnum = int.Parse(Request["minsendnum"]);
        }
        else
        {
            m.minsendnum = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsendsorts"]))
        {
            m.minsendsorts = int.Parse(Request["minsendsorts"]);
        }
        else
        {
            m.minsendsorts = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsendwaits"]))
        {
            m.minsendwaits = int.Parse(Request["minsendwaits"]);
        }
        else
        {
            m.minsendwaits = 0;
        }
        if (!string.IsNullOrEmpty(Request["minsenddedcut"]))
        {
            m.minsenddedcut = int.Parse(Request["minsenddedcut"]);
        }
        else
        {
            m.minsenddedcut = 0;
        }
        if (!string.IsNullOrEmpty(Request["showdedcutes"]))
        {
            m.showdedcutes = int.Parse(Request["showdedcutes"]);
        }
        else
        {
            m.showdedcutes = 0;
        }
        if (!string.IsNullOrEmpty(Request["dedcutescont"]))
        {
            m.dedcutescont = int.Parse(Request["dedcutescont"]);
        }
        else
        {
            m.dedcutescont = 0;
        }
        if (!string.IsNullOrEmpty(Request["mobilemaxsend"]))
        {
            m.mobilemaxsend = int.Parse(Request["mobilemaxsend"]);
        }
        else
        {
            m.mobilemaxsend = 0;
        }
        // A result of -1 means the account already exists; any other value is used below as the
        // new user's id.
        int result = bll.Add(m);
        if (result == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该账号已经存在');history.go(-1);</script>");
            Response.End();
            return;
        }
        // The SMS group's interfaces are linked with type "0" and the MMS group's with "1",
        // matching the IsMms values getInterfaceGroup uses to name the two selects.
        if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
        {
            BLL.InterfaceGroupBLL groupBll = new BLL.InterfaceGroupBLL();
            // int.Parse is repeated on the same field already parsed into the model; an empty
            // placeholder option never reaches here because of the check above.
            List<Model.InterfaceRelation> relations = groupBll.GetRelationModelList(int.Parse(Request["interfaceGroupId"]));
            if (relations != null && relations.Count > 0)
            {
                foreach (Model.InterfaceRelation relation in relations)
                {
                    bll.AddInterface(result.ToString(), relation.interfaceID.ToString(), "0");
                }
            }
        }
        if (!string.IsNullOrEmpty(Request["interfaceMMSGroupId"]))
        {
            BLL.InterfaceGroupBLL groupBll = new BLL.InterfaceGroupBLL();
            List<Model.InterfaceRelation> relations = groupBll.GetRelationModelList(int.Parse(Request["interfaceMMSGroupId"]));
            if (relations != null && relations.Count > 0)
            {
                foreach (Model.InterfaceRelation relation in relations)
                {
                    bll.AddInterface(result.ToString(), relation.interfaceID.ToString(), "1");
                }
            }
        }
        // The new user is reloaded so the extno check sees the value as stored.
        Model.user newUser = bll.GetModel(result);
        if (string.IsNullOrEmpty(newUser.extno))
        {
            // A blank extno is set to the user id; for example, new user 1234 gets extno '1234',
            // so later uniqueness checks compare against it.
            DbHelperSQL.ExecuteSql("update tbl_user set extno='" + newUser.userid + "' where userid=" + newUser.userid + "");
        }
        // The log records the creator's id and IP plus a message naming the creator and the new
        // account.
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = u.realname + "添加客户" + newUser.account + "信息成功";
        log.userid = u.userid;
        BLL.LogBLL logbll = new BLL.LogBLL();
        logbll.Add(log);
        // addnews needs the id from the insert, so it must run after bll.Add succeeds.
        addnews(newUser.userid);
        // On success the alert redirects to user.aspx, and Response.End stops the page.
        Response.Write("<script type='text/javascript'>alert('添加客户成功');location.href='user.aspx';</script>");
        Response.End();
    }
    /// <summary>
    /// 站内信
    /// </summary>
    /// <param name="userid"></param>
    public void addnews(int userid)
    {
        // Loads news whose sender has usertype 0, 1, 2, 3 or 6, then adds one active relation per
        // item for the new user. When the list is null or empty, nothing is added.
        BLL.NewsBLL newsbll = new BLL.NewsBLL();
        List<Model.news> ls = newsbll.GetModelList(" optuserid in(select userid from tbl_user where usertype in(0,1,2,3,6))");
        if (ls != null && ls.Count > 0)
        {
            // One relation object is reused; only newid and optuserid change each time through the
            // loop.
            Model.newsRelation relation = new Model.newsRelation();
            relation.isact = 1;
            relation.userid = userid;
            BLL.NewsRelationBLL relationbll = new BLL.NewsRelationBLL();
            foreach (Model.news news in ls)
            {
                relation.newid = news.newid;
                relation.optuserid = news.optuserid;
                relationbll.Add(relation);
            }
        }

    }
    /// <summary>
    /// 站内信
    /// </summary>
    ///  <param name="news"></param>
    public Dictionary<string, string> getnewDic(List<Model.news> news)
    {
        // Keys are title, content and "0" joined by "=", and the value is the optuserid of the
        // first news with that key. For example, two items with the same title and content from
        // users 5 and 7 yield one entry with "5".
        Dictionary<string, string> dic = new Dictionary<string, string>();
        if (news != null && news.Count > 0)
        {
            string newsKey = "";
            foreach (Model.news n in news)
            {
                newsKey = n.title + "=" + n.content + "=0";
                if (!dic.ContainsKey(newsKey))
                {
                    dic[newsKey] = n.optuserid.ToString();
                }
            }
        }
        // A null or empty list yields an empty dictionary.
        return dic;
    }
    /// <summary>
    /// 删除接口
    /// </summary>
    private void delInterface(int userid)
    {
        // Deletes the user's tbl_userinterface rows, then recurses depth-first into each user
        // whose parentuserid is this user, so the whole subtree loses its interfaces.
        BLL.UserBLL userbll = new BLL.UserBLL();
        userbll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + "");
        List<Model.user> list = userbll.GetModelList(" parentuserid=" + userid + "");
        if (list != null && list.Count > 0)
        {
            foreach (Model.user m in list)
            {
                delInterface(m.userid);
            }
        }
    }
    #region 获取所属业务员
    /// <summary>
    /// 获取所属业务员
    /// </summary>
    public string getUser(int usertype)
    {
        // Lists users of the given type plus type 0, newest first; when the current user has that
        // type, only they are listed.
        string where = " (usertype=" + usertype + " or usertype=0)";
        // For example, type 2, a current usertype of 2 and userid 9 give "(usertype=2 or
        // usertype=0) and userid=9 order by userid desc"; the parentheses keep the or inside the
        // filter.
        if (u.usertype == usertype)
        {
            where += " and userid=" + u.userid + "";
        }
        where += " order by userid desc";
        BLL.UserBLL bll = new BLL.UserBLL();
        DataSet ds = bll.GetList(where);
        string s = "";
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow user in ds.Tables[0].Rows)
            {
                // realname is HTML-encoded before going into the option text; the id is written as
                // stored.
                s += "<option value=\"" + user["userid"] + "\">" + Server.HtmlEncode(user["realname"].ToString()) + "</option>";
            }
        }
        else
        {
            // The placeholder appears only when no table comes back; an empty table yields an
            // empty string.
            s = "<option value=''>暂无业务员</option>";
        }
        return s;

    }
    #endregion
    /// <summary>
    /// 弹出消息框
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // jsContent is used as a composite format string with no arguments, so any literal brace
        // in it must be doubled or AppendFormat throws FormatException. Response.End stops the
        // page after writing.
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }

    /// <summary>
    /// 客户组
    /// </summary>
    /// <returns></returns>
    public string getCustomGroup()
    {
        StringBuilder sb = new StringBuilder();
        BLL.CustgroupBLL bll = new BLL.CustgroupBLL();
        // All customer groups in ascending id order; an empty list gives an empty string, so the
        // select has no options.
        List<Model.Custgroup> list = bll.GetModelList(" 1=1 order by custgroupid asc");
        if (list != null && list.Count > 0)
        {
            foreach (Model.Custgroup group in list)
            {
                sb.Append("<option value=\"" + group.custgroupid + "\">" + group.custgroupname + "</option>");
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// 获取通道
    /// </summary>
    /// <returns></returns>
    public string getInterface(int interfacetype, int IsMms)
    {
        // Renders one checkbox per interface of the given type and SMS/MMS kind, with a line break
        // after every fifth one.
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        string s = "";
        string where = " interfacetype=" + interfacetype + " and IsMms=" + IsMms + "";
        Model.config conf = getConfigInfo();
        // When the config has setuseagents set to 1, users other than the system admin see only
        // interfaces granted to them in tbl_right; with no config, the list is unrestricted.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conf != null && conf.setuseagents == 1)
        {
            where += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = bll.GetList(where);
        if (ds != null && ds.Tables.Count > 0)
        {
            int i = 1;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                s += "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"] + "\">" + dr["interfaceName"] + "&nbsp;&nbsp;&nbsp;";
                // i starts at 1, so breaks follow the 5th, 10th and later boxes; with 7 interfaces
                // there is one break after the 5th.
                if (i % 5 == 0)
                {
                    s += "<br />";
                }
                i++;
            }
        }
        else
        {
            // This text appears only when no table comes back; an empty table yields an empty
            // string.
            s = "暂无接口";
        }
        return s;
    }

    /// <summary>
    /// 获取通道组
    /// </summary>
    /// <param name="IsMms"></param>
    /// <returns></returns>
    public string getInterfaceGroup(int IsMms)
    {
        // The select is named interfaceGroupId for IsMms 0 and interfaceMMSGroupId otherwise, the
        // two names add() reads.
        BLL.InterfaceGroupBLL bll = new BLL.InterfaceGroupBLL();
        string s = "";
        string where = "" + " IsMms=" + IsMms + "";
        Model.config conf = getConfigInfo();
        // Same agent restriction as getInterface, applied to group ids in tbl_right.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && conf != null && conf.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }
        List<Model.InterfaceGroup> list = bll.GetModelList(where);
        // With no groups, the select holds only an option with an empty value, which add() treats
        // as no group chosen.
        if (list == null || list.Count == 0)
        {
            if (IsMms == 0)//智能短信
            {
                s += "<select name='interfaceGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
            else//彩通
            {
                s += "<select name='interfaceMMSGroupId'><option value=''>--请先配置通道组--</option></select>";
            }
        }
        else
        {
            if (IsMms == 0)
            {
                // The leading empty option lets the user submit without a group, again leaving the
                // group unlinked in add().
                s += "<select name='interfaceGroupId'><option value=''>--请选择--</option>";
            }
            else
            {
                s += "<select name='interfaceMMSGroupId'><option value=''>--请选择--</option>";
            }
            foreach (Model.InterfaceGroup g in list)
            {
                s += "<option value='" + g.interfaceGroupID + "'>" + g.interfaceGroupName + "</option>";
            }
            s += "</select>";
        }
        return s;
    }
    #region 属性
    /// <summary>
    /// 用户实体类
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// Holds the restore flag as text after add() parses it; it stays null if add() has not run.
    /// </summary>
    public string isrestore
    {
        get { return _isrestore; }
        set { _isrestore = value; }
    }
    /// <summary>
    /// Holds the raw isstatus field, or "0" when it was absent, as set in add().
    /// </summary>
    public string isstatus
    {
        get { return _isstatus; }
        set { _isstatus = value; }
    }
    public string iscollectwhite
    {
        get { return _iscollectwhite; }
        set { _iscollectwhite = value; }
    }
    /// <summary>
    /// Holds the raw custgroupid field as submitted, which may be null or empty; the model's own
    /// default of 1 is not copied here.
    /// </summary>
    public string custgroupid
    {
        get { return _custgroupid; }
        set { _custgroupid = value; }
    }
    /// <summary>
    /// 自定义扩展号
    /// </summary>
    public string extno
    {
        get { return _extno; }
        set { _extno = value; }
    }
    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }
    #endregion
}
