/*
 * Runs a self-registration page in one or two requests. A "reg" request checks the image code in
 * the session, checks that registration is open and that the account and mobile are free, then
 * keeps the form fields in session keys that start with reg_. If the stored registration settings
 * ask for phone confirmation, a six-digit code goes into Session["SmsCode"] and is queued as an
 * SMS task, and a later "regsecd" request must send it back; otherwise the account is created at
 * once. add builds the user from those session keys plus the settings' defaults, then links
 * interfaces, notices, a default group and client menus to the new id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;

using Common;
using Model;
using BLL;
public partial class _webreg : Common.Base, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Plain accessor over the _user field declared below the Page_Load region.
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    #region Page Load
    protected void Page_Load(object sender, EventArgs e)
    {

        // Nothing happens on postbacks. The "action" value picks the step ("re", "reg" or
        // "regsecd"), and any other value, or none, writes nothing.
        if (!IsPostBack)
        {
            // Called before any request value is read for the chosen action.
            DataSecurity.ProcessRequest();
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("re"))
            {
                // "re" drops a pending SMS code and reloads the page, so the form starts over from
                // the "reg" step.
                Session["SmsCode"] = null;
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">location='reg.aspx'</script>");
                Response.End();
                return;
            }
            if (!string.IsNullOrEmpty(action) && action.Equals("reg"))
            {
                object Code = Session["Code"];
                string code = Request["code"];
                // In ASP.NET, Response.End stops the request by throwing ThreadAbortException, so
                // Code.ToString below only runs when both values exist.
                if (Code == null || code == null)
                {
                    Session["Code"] = null;
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('导致验证码失效，请刷新验证码！');history.go(-1);</script>");
                    Response.End();
                }
                // The comparison ignores case, so a stored "aB3d" accepts "AB3D".
                string expectedCode = Code.ToString().ToLower();
                if (expectedCode != code.ToLower())
                {
                    Session["Code"] = null;
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('验证码错误！');history.go(-1);</script>");
                    Response.End();
                }
                // The code is also cleared on success, so each image code allows only one
                // registration attempt.
                Session["Code"] = null;
                RegBLL bll = new RegBLL();
                Model.reg regmodel = bll.GetModel();
                // An isopen value of 0 stops registration before any account or mobile check runs.
                if (regmodel.isopen == 0)
                {
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('暂未开放！请联系管理员');location='reg.aspx'</script>");
                    Response.End();
                }
                UserBLL ubll = new UserBLL();
                // isExists is checked first and isExistsMobile second, so a taken account is
                // reported even when the mobile is taken too.
                if (ubll.isExists(Request["account"]))
                {
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('帐号错误，请重新输入！');history.go(-1);</script>");
                    Response.End();
                }
                if (ubll.isExistsMobile(Request["mobile"]))
                {
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('该手机号码已经被使用！');history.go(-1);</script>");
                    Response.End();
                }
                // The fields are kept in the session because on the SMS path the account is only
                // created in a later "regsecd" request. add reads these exact keys.
                Session["reg_account"] = Request["account"];
                Session["reg_password"] = Request["password"];
                Session["reg_realname"] = Request["realname"];
                Session["reg_company"] = Request["company"];
                Session["reg_mobile"] = Request["mobile"];
                Session["reg_qq"] = Request["qq"];
                Session["reg_email"] = Request["email"];
                // A usephone value of 1 picks SMS confirmation; any other value calls add straight
                // away.
                if(regmodel.usephone==1)
                {
                    byte[] randomBytes = new byte[4];
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        rng.GetBytes(randomBytes);
                    }
                    // ToUInt32 gives 0..4294967295, and the remainder mod 899999 gives 0..899998,
                    // so the code is always 100000..999998, which is six digits. For example, raw
                    // 1000000 % 899999 = 100001, which gives 200001.
                    int smsCode = 100000 + (int)(BitConverter.ToUInt32(randomBytes, 0) % 899999);
                    Session["SmsCode"] = smsCode.ToString();
                    string content = regmodel.regmsg;
                    // Every "{code}" placeholder in the regmsg template is replaced with the
                    // generated code.
                    content = content.Replace("{code}", smsCode.ToString());
                    bool isawaitingpayment = addAlarmtask(Request["mobile"], "注册", content);
                    // On success the page reloads with no alert and SmsCode stays in the session
                    // for the "regsecd" step.
                    if (isawaitingpayment)
                    {
                        Response.Write("<script language=\"javascript\" type=\"text/javascript\">location='reg.aspx';</script>");
                        Response.End();
                    }
                    else
                    {
                        // If queuing fails, the code is dropped so it cannot be confirmed later.
                        Session["SmsCode"] = null;
                        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('系统异常，请稍后注册！');location='login.aspx';</script>");
                        Response.End();
                    }
                }
                else
                {
                    add();
                }
            }
            else if (!string.IsNullOrEmpty(action) && action.Equals("regsecd"))
            {
                // Second step: compares the submitted SmsCode with the one stored during "reg".
                object msCode = Session["SmsCode"];
                string code = Request["SmsCode"];
                if (msCode == null || code == null)
                {
                    Session["SmsCode"] = null;
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('短信验证码失效，请重新注册！');location='reg.aspx'</script>");
                    Response.End();
                }
                string expectedCode = msCode.ToString();
                // The comparison is exact and case-sensitive, with no trimming, unlike the
                // lowercased image-code check.
                if (expectedCode==code)
                {
                    add();
                }
                else
                {
                    // A wrong code is discarded, so each code gets one guess and the user must
                    // start again from "reg".
                    Session["SmsCode"] = null;
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('短信验证码错误，请重新注册！');location='reg.aspx'</script>");
                    Response.End();
                }
            }
        }
    }
    #endregion

    private user _user;

    /// <summary>
    /// 写入sms手机号缓存文件
    /// </summary>
    /// <param name="phones"></param>
    /// <returns></returns>
    private static string writePhone(string phones, int rondom)
    {
        // Files go under PubConstant.Path in clientsite\sendfile.
        string path = PubConstant.Path + "clientsite\\sendfile\\";
        string temppath = Common.Utils.GetSaveFilePath(rondom);
        Console.WriteLine(temppath + ":" + rondom);

        // FileMode.Create overwrites any existing file with the same name.
        FileStream myFile = new FileStream(path + temppath, FileMode.Create);
        StreamWriter wr = new StreamWriter(myFile);
        wr.Write(phones);

        wr.Close();
        myFile.Close();


        // Returns only the file name inside the sendfile folder. Callers join it to both a web URL
        // prefix and the disk path.
        return temppath;
    }
    private bool addAlarmtask(string mobile, string taskname, string content)
    {
        // Returns false for null, blank or fewer than five characters after trimming.
        if (mobile == null || mobile.Trim() == "" || mobile.Trim().Length < 5)
        {
            return false;
        }
        // Defaults to type 1 when no pattern matches. The pattern groups are tested in order
        // (types 3, 2, 4) and the first group that matches wins.
        int interfacetype = 1;
        if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt3) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt5)
           || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt1) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt4)
              || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobilelt7))
        {
            interfacetype = 3;
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd3) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd5)
           || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd8) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd9)
              || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyd7) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobileyds))
        {
            interfacetype = 2;
        }
        else if (System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm1) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm2)
           || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm3) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm4)
              || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxm7) || System.Text.RegularExpressions.Regex.IsMatch(mobile, CommonsHelper.mobiledxlt1))
        {
            interfacetype = 4;
        }
        int interfaceid = 0;

        InterfaceBLL bll = new InterfaceBLL();
        // The argument is a where fragment, and 0 means no interface was found.
        interfaceid = bll.getRegModeInterface(" interfacetype=" + interfacetype + " ");
        // Only a type-1 miss ends here; a miss for any other type falls through to the next
        // lookup.
        if (interfaceid == 0 && interfacetype == 1)
        {
            return false;
        }
        // interfaceid is reassigned from the type-1 lookup, and that value is what the child task
        // stores. If that lookup finds nothing, the method returns false.
        interfaceid = bll.getRegModeInterface(" interfacetype=1 ");
        if (interfaceid == 0)
        {
            return false;
        }
        // Trimmed before writing, so the send file holds the bare number.
        mobile = mobile.Trim();
        string path = writePhone(mobile, 100102);
        TaskBLL taskbll = new TaskBLL();
        parenttask parenttaskmodel = new parenttask();
        parenttaskmodel.taskName = taskname;
        // filepath (web URL) and fileurl (disk path) point to the same file written just above.
        parenttaskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + path;
        parenttaskmodel.userid = 10;
        parenttaskmodel.msgContent = content;
        parenttaskmodel.msgCount = 1;
        parenttaskmodel.num = 1;
        parenttaskmodel.startTime = System.DateTime.Now.ToString();
        parenttaskmodel.issend = 0;
        parenttaskmodel.isaudit = 2;
        parenttaskmodel.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + path;
        parenttaskmodel.isread = 2;
        parenttaskmodel.iscall = 0;
        // The returned parent id links the child task below and picks the row for the later
        // update.
        int parentid = taskbll.AddParent(parenttaskmodel);
        Model.task taskmodel = new Model.task();
        taskmodel.interfaceID = interfaceid;
        taskmodel.taskName = taskname;
        taskmodel.filepath = PubConstant.WwwneUrl + "sendfile/" + path;
        // exepath is computed here but not used further in this method.
        string exepath = System.IO.Directory.GetCurrentDirectory().Replace("exe", "");
        taskmodel.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + path;
        taskmodel.msgContent = content;
        taskmodel.msgCount = 1;
        taskmodel.userid = 10;
        taskmodel.priority = 2;
        taskmodel.parenttaskid = parentid;
        taskmodel.status = 0;
        taskbll.Add(taskmodel);
        // Runs after the child task is added, and sets the parent row's isread, issend and
        // readerror status values.
        string tempsql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
        taskbll.executeSql(tempsql);
        // true only once the file, both task rows and the status update are written. Page_Load
        // treats it as the SMS being queued.
        return true;



    }

    /// <summary>
    /// 增加用户数据
    /// </summary>
    public void add()
    {
        // Creates the account from the reg_ session keys saved in the "reg" step, then sets up
        // what the new user needs.
        user user = new user();

        // account and password are dereferenced with no null check, so add relies on the "reg"
        // step having stored them. The optional fields below are skipped when missing.
        object account = Session["reg_account"];
        user.account = account.ToString();
        object password = Session["reg_password"];
        user.password = password.ToString();
        object realname = Session["reg_realname"];
        if (realname != null)
        {
            user.realname = realname.ToString();
        }
        object company = Session["reg_company"];
        if (company != null)
        {
            user.company = company.ToString();
        }
        object mobile = Session["reg_mobile"];
        if (mobile != null)
        {
            user.mobile = mobile.ToString();
        }
        object qq = Session["reg_qq"];
        if (qq != null)
        {
            user.qq = qq.ToString();
        }
        object email = Session["reg_email"];
        if (email != null)
        {
            user.email = email.ToString();
        }
        RegBLL bll = new RegBLL();
        // The registration settings are reloaded here because add is also reached from the
        // "regsecd" request. Their defaults are copied onto every new user.
        Model.reg regmodel = bll.GetModel();
        user.iscall = regmodel.iscall.ToString();
        user.manager = "注册用户";
        user.address = "";
        user.price = (decimal)regmodel.price;
        user.issub = regmodel.issub;
        user.islongsms = regmodel.islongsms;
        user.isdownload = regmodel.isdownload;
        user.smslong = regmodel.smslong;
        user.parentuserid = regmodel.parentuserid;
        user.isstatus = regmodel.isstatus;
        user.charge = regmodel.charge;
        user.isrestore = regmodel.isrestore;
        user.payinfo = regmodel.payinfo;
        user.deduct = regmodel.deduct;
        user.usertype = regmodel.usertype;
        user.point = regmodel.point;
        user.isusedpoint = 0;
        // remainpoint starts equal to the granted point value, and isusedpoint starts at 0.
        user.remainpoint = regmodel.point;
        user.ismms = regmodel.ismms;
        user.businessuserid = regmodel.businessuserid;
        user.financialuserid = regmodel.financialuserid;
        user.serviceuserid = regmodel.serviceuserid;
        user.manageruserid = regmodel.manageruserid;
        user.deductstart = regmodel.deductstart;
        user.iscollectwhite = regmodel.iscollectwhite;
        user.isusewhite = regmodel.isusewhite;
        user.isresend = regmodel.isresend;
        user.isaudit = regmodel.isaudit;
        user.isalarm = regmodel.isalarm;
        user.isshowinterface = regmodel.isshowinterface;
        user.isaccumulate = regmodel.isaccumulate;
        user.accumulate = regmodel.accumulate;
        user.previoustime = regmodel.previoustime;
        user.isreissue = regmodel.isreissue;
        user.subpackage = regmodel.subpackage;
        user.auditnum = regmodel.auditnum;
        user.sendForceSign = regmodel.sendForceSign;
        user.forceSign = regmodel.forceSign;
        user.interfaceGroupId = regmodel.interfaceGroupId;
        user.interfaceMMSGroupId = regmodel.interfaceMMSGroupId;
        // Set to 1 so accounts created through this page can be told apart.
        user.isreguser = 1;
        user.isbtnfilter = regmodel.isbtnfilter;
        user.isbtnsecfilter = regmodel.isbtnsecfilter;
        user.isbtnsame = regmodel.isbtnsame;
        user.isqueryphone = regmodel.isqueryphone;
        user.isqueryvoucher = regmodel.isqueryvoucher;
        user.isfileresource = regmodel.isfileresource;
        user.isresource = regmodel.isresource;
        user.isordersms = regmodel.isordersms;
        user.isrepeat = regmodel.isrepeat;
        user.mobilemaxsend = regmodel.mobilemaxsend;
        UserBLL ubll = new UserBLL();
        // -1 is reported as the account already existing. Response.End then stops before any
        // interface, notice, group or menu rows are written.
        int userid = ubll.Add(user);
        if (userid == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该账号已经存在');location='reg.aspx';</script>");
            Response.End();
            return;
        }

        // A group id of 0 means no group. Each relation in the SMS and MMS groups becomes an
        // interface link through the same AddInterface call.
        if (user.interfaceGroupId != 0)
        {
            InterfaceGroupBLL igbll = new InterfaceGroupBLL();
            List<Model.InterfaceRelation> relationlist = igbll.GetRelationModelList(user.interfaceGroupId);
            if (relationlist != null && relationlist.Count > 0)
            {
                foreach (Model.InterfaceRelation r in relationlist)
                {
                    ubll.AddInterface(userid + "", r.interfaceID + "");
                }
            }
        }
        if (user.interfaceMMSGroupId != 0)
        {
            InterfaceGroupBLL igbll = new InterfaceGroupBLL();
            List<Model.InterfaceRelation> relationlist = igbll.GetRelationModelList(user.interfaceMMSGroupId);
            if (relationlist != null && relationlist.Count > 0)
            {
                foreach (Model.InterfaceRelation r in relationlist)
                {
                    ubll.AddInterface(userid + "", r.interfaceID + "");
                }
            }
        }

        // Notices are linked only after the user id exists.
        addnews(userid);

        #region 不归属组 和 menu

        // Inserts the user's default group row, named 不归属组.
        StringBuilder strSql1 = new StringBuilder();
        strSql1.Append("insert into tbl_group ");
        strSql1.Append("(groupname, userid, groupgreet, codees, parentscodees, levels) ");
        strSql1.Append("values ");
        strSql1.Append("('不归属组', ");
        strSql1.Append(userid).Append(", ");
        strSql1.Append("'', -2, 0, 1)");
        DbHelperSQL.ExecuteSql(strSql1.ToString());

        // INSERT ... SELECT grants every client menu id except 905 and 906 to the new user.
        strSql1 = new StringBuilder();
        strSql1.Append("insert into tbl_usermenu_client ");
        strSql1.Append("(menuid, userid) ");
        strSql1.Append("select menuid, ").Append(userid).Append(" ");
        strSql1.Append("from tbl_menu_client ");
        strSql1.Append("where menuid not in (905, 906) ");
        DbHelperSQL.ExecuteSql(strSql1.ToString());
        #endregion

        // Clears the SMS code so the same code cannot complete a second registration.
        Session["SmsCode"] = null;
        Response.Write("<script type='text/javascript'>alert('注册成功，请登录');location='login.aspx';</script>");
        Response.End();

    }
    /// <summary>
    /// 增加用户消息通知
    /// </summary>
    /// <param name="userid"></param>
    public void addnews(int userid)
    {
        // Links existing notices to a new user so they show up for that account.
        BLL.NewsBLL bll = new NewsBLL();
        // Matches notices posted by users whose usertype is 0, 1, 2, 3 or 6, or by the new user.
        string where = "  optuserid in(select userid from tbl_user where usertype in(0,1,2,3,6)) or optuserid=" + userid;
        List<Model.news> nlist = bll.GetModelList(where);

        if (nlist != null && nlist.Count > 0)
        {
            // One relation instance is reused: isact and userid stay fixed, while newid and
            // optuserid change on each pass before Add.
            Model.newsRelation relation = new Model.newsRelation();
            relation.isact = 1;
            relation.userid = userid;
            NewsRelationBLL nrbll = new NewsRelationBLL();
            foreach (Model.news n in nlist)
            {
                relation.newid = n.newid;
                relation.optuserid = n.optuserid;
                nrbll.Add(relation);
            }
        }

    }
    /// <summary>
    /// Keys each notice by its title, its content and a literal 0, joined with '=', and maps the
    /// key to optuserid. For example, title "A" with content "B" gives "A=B=0". If two notices
    /// share a key, the first one's optuserid is kept, and null or empty input returns an empty
    /// dictionary.
    /// </summary>
    public Dictionary<string, string> getnewDic(List<Model.news> news)
    {
        Dictionary<string, string> newsdic = new Dictionary<string, string>();

        if (news != null && news.Count > 0)
        {
            string newquery = "";
            foreach (Model.news item in news)
            {
                newquery = item.title + "=" + item.content + "=0";
                if (!newsdic.ContainsKey(newquery))
                {
                    newsdic[newquery] = item.optuserid.ToString();
                }

            }
        }
        return newsdic;
    }
    /// <summary>
    /// AppendFormat with no arguments treats jsContent as a format string, so literal braces must
    /// be doubled, and a single "{" or "}" throws FormatException. Response.End then ends the
    /// request.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(@"<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");

        Response.Write(sb.ToString());
        Response.End();
    }
}
