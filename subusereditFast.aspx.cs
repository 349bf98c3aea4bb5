/*
 * Edits one sub-user, chosen by the userid request value, on behalf of the account held in the
 * session, and builds the HTML fragments the edit form shows. On a non-postback request, Page_Load
 * checks the session and right 4101, then loads the acting account into u and the target into
 * userinfo. When action=edit arrives by POST it calls edit. edit checks that the target lies
 * within the caller's scope, copies the form fields onto it and saves it. It then pushes a fixed
 * set of stored columns down to every descendant through setUserid before it logs the result and
 * redirects. getInterface, getInterfaceGroup and getCustomGroup return checkbox, select and option
 * markup, and the first two narrow their lists by the caller's tbl_right rows when the config asks
 * for it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using Common;
using Model;
using BLL;
public class _subusereditFast : Base
{
    /// <summary>
    /// Backing field for u: the signed-in account taken from the session.
    /// </summary>
    private user _subuser;
    /// <summary>
    /// Backing field for userinfo: the sub-user record being edited, loaded from the userid request
    /// value.
    /// </summary>
    private user _subuserinfo;

    /// <summary>
    /// Null until Page_Load has loaded the target; Page_Load redirects to user.aspx rather than
    /// carry on with a null value here.
    /// </summary>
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

    #region 属性

    /// <summary>
    /// The acting account; getInterface, getInterfaceGroup and edit read u.userid and u.usertype,
    /// so Page_Load must set it before any of them run.
    /// </summary>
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
    #endregion


    /// <summary>
    /// All work happens only on the non-postback path, in a fixed order: session check, right
    /// check, DataSecurity.ProcessRequest, loading the models, then the optional edit.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            Object obj = Session["userinfo"];
            // Without a session user there is no acting account for u, so the request is handed to
            // session.aspx.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Right 4101 is checked through the base class; on failure the page writes an alert
            // script that sends the browser to login.aspx and ends the response.
            if (!checkright(4101))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "login.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)obj;
            // A missing userid and an id with no matching record both send the browser to
            // user.aspx; a non-numeric userid makes int.Parse throw.
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                userinfo = new UserBLL().GetModel(int.Parse(Request["userid"]));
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
            // edit runs only when action is exactly "edit" and the method is POST; a GET carrying
            // the same action only renders the form.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit") && Request.HttpMethod == "POST")
            {
                edit();
            }
        }
    }
    /// <summary>
    /// Returns one checkbox per interface of the given type and MMS flag, checked when the sub-user
    /// in Request["userid"] already has it. For example, 12 interfaces put a line break after the
    /// 5th and the 10th. The result starts with a space, and it is just that space when the query
    /// returns a table with no rows.
    /// </summary>
    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL interfaceBLL = new InterfaceBLL();
        String str = " ";
        String where = " interfacetype=" + interfacetype + " and IsMms=" + IsMms + "";
        config configInfo = getConfigInfo();
        // A caller who is not the system administrator sees only the interfaces granted to it in
        // tbl_right, and only when the config exists and setuseagents is 1.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configInfo != null && configInfo.setuseagents == 1)
        {
            where += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }

        DataSet ds = interfaceBLL.GetList(where);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }
        int requestUserid;
        // TryParse leaves requestUserid at 0 on failure, so the assignment lookup then queries
        // userid=0 and nothing is checked.
        int.TryParse(Request["userid"], out requestUserid);
        List<userinterface> userInfs = new UserBLL().GetInterfaceList(" userid=" + requestUserid);
        int i = 1;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool checkFlag = false;
            // Interface ids are compared as strings, scanning the sub-user's whole assignment list
            // for each interface row.
            foreach (userinterface ufi in userInfs)
            {
                if ((ufi.interfaceid + "") == dr["interfaceid"].ToString())
                {
                    checkFlag = true;
                }
            }
            if (checkFlag)
            {
                str += "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            else
            {
                str += "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            if (i % 5 == 0)
            {
                str += "<br />";
            }
            i++;
        }

        return str;
    }

    public void edit()
    {
        UserBLL userBLL = new UserBLL();
        // The target is loaded from the database again here rather than reused from userinfo, so
        // the fields not set from the form keep their stored values.
        user user = userBLL.GetModel(int.Parse(Request["userid"]));
        // The account may edit the sub-users subuser.aspx lists to it: staff by the customer's
        // businessuserid, financialuserid, serviceuserid or manageruserid, a customer its own
        // sub-users, the administrator all.
        string owner = u.usertype == UserType.business ? "businessuserid" : u.usertype == UserType.finance ? "financialuserid" : u.usertype == UserType.service ? "serviceuserid" : u.usertype == UserType.manager ? "manageruserid" : "";
        // Types 4 and 5 may edit only their direct children. Staff types may edit the sub-users of
        // customers whose owner column equals the caller's id. Any other type gets no filter.
        // Example: a business user with id 7 gets " and parentuserid in(select userid from
        // tbl_user where businessuserid=7)".
        string scope = u.usertype == 4 || u.usertype == 5 ? " and parentuserid=" + u.userid : owner != "" ? " and parentuserid in(select userid from tbl_user where " + owner + "=" + u.userid + ")" : "";
        List<user> ownedList = userBLL.GetModelList(" userid=" + int.Parse(Request["userid"]) + scope);
        // An empty ownedList means the target lies outside the caller's scope; the page alerts,
        // goes back in history and ends the response before anything is written.
        if (user == null || ownedList == null || ownedList.Count == 0)
        {
            Response.Write("<script type='text/javascript'>alert('无访问权限');history.go(-1);</script>");
            Response.End();
            return;
        }
        // Trim throws if the account or password field is absent; a blank password keeps the
        // stored one.
        user.account = Request["account"].Trim();
        if (!string.IsNullOrEmpty(Request["password"].Trim()))
        {
            user.password = ((Request["password"].Trim()));
        }
        user.realname = Request["realname"];
        user.telephone = Request["telephone"];
        user.mobile = Request["mobile"];
        user.qq = Request["qq"];
        user.email = Request["email"];
        user.manager = Request["manager"];
        user.address = Request["address"];
        string iscall = Request["iscall"];
        // Missing form fields fall back to defaults that differ per field: iscall is "0", the
        // filter, query, order and "see" flags are 1, the resource, submit, send and resend flags
        // are 0, price is 6.0 and mmsprice is 15.
        if (string.IsNullOrEmpty(iscall)) iscall = "0";
        user.iscall = iscall;
        if (!string.IsNullOrEmpty(Request["islongsms"]))
        {
            user.islongsms = int.Parse(Request["islongsms"]);
        }
        else
        {
            user.islongsms = 0;
        }
        if (!string.IsNullOrEmpty(Request["issub"]))
        {
            user.issub = int.Parse(Request["issub"]);
        }
        else
        {
            user.issub = 0;
        }
        if (!string.IsNullOrEmpty(Request["ismms"]))
        {
            user.ismms = int.Parse(Request["ismms"]);
        }
        else
        {
            user.ismms = 0;
        }
        user.company = Request["company"];
        user.companyAddr = Request["companyAddr"];
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            user.price = decimal.Parse(Request["price"]);
        }
        else
        {
            user.price = 6.0m;
        }
        if (!string.IsNullOrEmpty(Request["isbtnfilter"]))
        {
            user.isbtnfilter = int.Parse(Request["isbtnfilter"]);
        }
        else
        {
            user.isbtnfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsecfilter"]))
        {
            user.isbtnsecfilter = int.Parse(Request["isbtnsecfilter"]);
        }
        else
        {
            user.isbtnsecfilter = 1;
        }
        if (!string.IsNullOrEmpty(Request["isbtnsame"]))
        {
            user.isbtnsame = int.Parse(Request["isbtnsame"]);
        }
        else
        {
            user.isbtnsame = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryphone"]))
        {
            user.isqueryphone = int.Parse(Request["isqueryphone"]);
        }
        else
        {
            user.isqueryphone = 1;
        }
        if (!string.IsNullOrEmpty(Request["isqueryvoucher"]))
        {
            user.isqueryvoucher = int.Parse(Request["isqueryvoucher"]);
        }
        else
        {
            user.isqueryvoucher = 1;
        }
        if (!string.IsNullOrEmpty(Request["isresource"]))
        {
            user.isresource = int.Parse(Request["isresource"]);
        }
        else
        {
            user.isresource = 0;
        }
        if (!string.IsNullOrEmpty(Request["isfileresource"]))
        {
            user.isfileresource = int.Parse(Request["isfileresource"]);
        }
        else
        {
            user.isfileresource = 0;
        }
        if (!string.IsNullOrEmpty(Request["mmsprice"]))
        {
            user.mmsprice = decimal.Parse(Request["mmsprice"]);
        }
        else
        {
            user.mmsprice = 15m;
        }
        if (!string.IsNullOrEmpty(Request["isordersms"]))
        {
            user.isordersms = int.Parse(Request["isordersms"]);
        }
        else
        {
            user.isordersms = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeOperater"]))
        {
            user.SeeOperater = int.Parse(Request["seeOperater"]);
        }
        else
        {
            user.SeeOperater = 1;
        }
        if (!string.IsNullOrEmpty(Request["seeRealname"]))
        {
            user.SeeRealname = int.Parse(Request["seeRealname"]);
        }
        else
        {
            user.SeeRealname = 1;
        }
        if (!string.IsNullOrEmpty(Request["SeeSubmitRe"]))
        {
            user.SeeSubmitRe = int.Parse(Request["SeeSubmitRe"]);
        }
        else
        {
            user.SeeSubmitRe = 0;
        }
        if (!string.IsNullOrEmpty(Request["SeeSendRe"]))
        {
            user.SeeSendRe = int.Parse(Request["SeeSendRe"]);
        }
        else
        {
            user.SeeSendRe = 0;
        }
        // conntectsign and isalarm are fixed at 3 and 0 whatever the form sends.
        user.conntectsign = 3;
        if (!string.IsNullOrEmpty(Request["isresend"]))
        {
            user.isresend = int.Parse(Request["isresend"]);
        }
        else
        {
            user.isresend = 0;
        }
        user.isalarm = 0;
        // Unlike the other flags, isreissue has no default, so a missing or non-numeric value
        // throws before Update is reached.
        user.isreissue = int.Parse(Request["isreissue"]);
        // A positive return from Update counts as success; any other value takes the failure
        // branch, which logs and goes back.
        if (userBLL.Update(user) > 0)
        {
            // setUserid takes this value but does not branch on it.
            string isSetChild = "1";
            // Builds an UPDATE that copies the target's stored subpackage, staff owners, SMS
            // length and deduct settings to its children. It ends with "where parentuserid=", and
            // setUserid appends each parent id to complete it.
            StringBuilder updateufsql = new StringBuilder();
            updateufsql.Append("update tbl_user set subpackage='").Append(user.subpackage)
                .Append("'");
            updateufsql.Append(",businessuserid='").Append(user.businessuserid)
                .Append("'");
            updateufsql.Append(",financialuserid='").Append(user.financialuserid)
                .Append("'");
            updateufsql.Append(",serviceuserid='").Append(user.serviceuserid)
                .Append("'");
            updateufsql.Append(",manageruserid='").Append(user.manageruserid)
                .Append("'");
            string isSetChildCustgroupid = Request["isSetChildCustgroupid"];
            // custgroupid is copied down only when isSetChildCustgroupid is exactly "1".
            if (!string.IsNullOrEmpty(isSetChildCustgroupid) && isSetChildCustgroupid.Equals("1"))
            {
                updateufsql.Append(",custgroupid='").Append(user.custgroupid)
                    .Append("' ");
            }
            updateufsql.Append(",smslong='").Append(user.smslong)
                .Append("'");
            updateufsql.Append(",deduct='").Append(user.deduct)
            .Append("'");
            updateufsql.Append(",deductstart='").Append(user.deductstart)
            .Append("'");
            string isSetforceSign = Request["isSetforceSign"];
            // An absent isSetforceSign becomes "0", and "0" is the case that copies sendForceSign
            // and forceSign, so only an explicit other value such as "1" leaves the descendants'
            // signatures alone.
            if (string.IsNullOrEmpty(isSetforceSign)) isSetforceSign = "0";
            if (!string.IsNullOrEmpty(isSetforceSign) && isSetforceSign.Equals("0"))
            {
                updateufsql.Append(",sendForceSign='").Append(user.sendForceSign)
                    .Append("'");
                updateufsql.Append(",forceSign='").Append(user.forceSign)
                .Append("'");
            }
            updateufsql.Append(" where parentuserid=");
            setUserid(user, isSetChild, updateufsql.ToString());
            // u is reloaded after the save so that the log entry uses the caller's current
            // realname.
            u = userBLL.GetModel(u.userid);
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑客户信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑客户成功');location.href='subuser.aspx';</script>");
            Response.End();
        }
        else
        {
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑客户信息失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑客户失败');history.go(-1);</script>");
            Response.End();
        }
    }

    //递归修改下级客户及子账户的自定义属性
    private void setUserid(Model.user ui, string isSetChild, string updateufsql)
    {
        // Depth-first: the statement is completed with ui's id, so it changes ui's direct
        // children, and then the method recurses into each child. Example: for A→B→C it updates B,
        // then C, then finds no children under C and stops.
        UserBLL userBLL = new UserBLL();
        userBLL.DeleteInterface(updateufsql + ui.userid);
        List<user> list = userBLL.GetModelList(" parentuserid=" + ui.userid);
        if (list != null && list.Count > 0)
        {
            foreach (user u in list)
            {
                setUserid(u, isSetChild, updateufsql);
            }
        }
    }

    //递归创建下级客户及子账户接口
    private void setInterface(string[] interfaces, int userid, int ismms)
    {
        // Replaces userid's interfaces of the given MMS kind with the passed list, then does the
        // same for each child in turn, so the whole subtree ends with the same set. A null or
        // empty list only clears them.
        UserBLL userBLL = new UserBLL();
        userBLL.DeleteInterface("delete from tbl_userinterface where userid=" + userid + " and ismms=" + ismms);
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string s in interfaces)
            {
                userBLL.AddInterface(userid + "", s, ismms + "");
            }
        }
        List<user> list = userBLL.GetModelList(" parentuserid=" + userid);
        if (list != null && list.Count > 0)
        {
            foreach (user u in list)
            {
                setInterface(interfaces, u.userid, ismms);
            }
        }
    }

    /// <summary>
    /// Returns a select named interfaceGroupId for SMS (IsMms 0) or interfaceMMSGroupId otherwise,
    /// with the group whose id equals inerfaceGroupId preselected. When no groups are found, a
    /// single empty option asks for groups to be configured first.
    /// </summary>
    public string getInterfaceGroup(int inerfaceGroupId, int IsMms)
    {
        InterfaceGroupBLL interfaceGroupBLL = new InterfaceGroupBLL();
        String str = "";
        String where = " IsMms=" + IsMms + "";
        config configInfo = getConfigInfo();
        // The same tbl_right narrowing as getInterface, applied to interface group ids.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configInfo != null && configInfo.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }
        List<InterfaceGroup> interfaceGroups = interfaceGroupBLL.GetModelList(where);
        if (interfaceGroups == null || interfaceGroups.Count == 0)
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
            foreach (InterfaceGroup igi in interfaceGroups)
            {

                bool checkFlag = false;
                if (igi.interfaceGroupID == inerfaceGroupId)
                {
                    checkFlag = true;
                }
                if (checkFlag)
                {
                    str += "<option selected='selected' value='" + igi.interfaceGroupID + "'>" + igi.interfaceGroupName + "</option>";
                }
                else
                {
                    str += "<option value='" + igi.interfaceGroupID + "'>" + igi.interfaceGroupName + "</option>";
                }


            }
            str += "</option>";
        }
        return str;
    }
    //递归删除下级客户及子账户接口
    private void delInterface(int userid, string isSetChild)
    {
        // Removes every interface row of userid, whatever its MMS kind, and repeats the removal
        // for descendants only when isSetChild is "1".
        UserBLL userBLL = new UserBLL();
        userBLL.DeleteInterface("delete from tbl_userinterface where userid=" + userid);
        if (isSetChild == "1")
        {
            List<user> list = userBLL.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user u in list)
                {
                    delInterface(u.userid, isSetChild);
                }
            }
        }
    }

    //递归创建子账户接口
    private void setInterface(string[] interfaces, int userid, string isSetChild, string ismms)
    {
        // This overload only adds interfaces, without clearing the existing rows first, and it
        // descends to the children only when isSetChild is "1".
        UserBLL userBLL = new UserBLL();
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string s in interfaces)
            {
                userBLL.AddInterface(userid + "", s, ismms);
            }
        }
        if (isSetChild == "1")
        {
            List<user> list = userBLL.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user u in list)
                {
                    setInterface(interfaces, u.userid, isSetChild, ismms);
                }
            }
        }
    }

    //客户组列表
    public string getCustomGroup(int cusgroupids)
    {
        // Returns only option tags, with no surrounding select, for all customer groups in
        // ascending id order; the one matching cusgroupids is selected, and the result is an empty
        // string when there are no groups.
        StringBuilder strSb = new StringBuilder();
        CustgroupBLL custgroupBLL = new CustgroupBLL();
        List<Custgroup> groups = custgroupBLL.GetModelList(" 1=1 order by custgroupid asc");
        if (groups != null && groups.Count > 0)
        {
            foreach (Custgroup c in groups)
            {
                if (c.custgroupid == cusgroupids)
                {
                    strSb.Append("<option value=\"").Append(c.custgroupid).Append("\" selected=\"selected\">")
                        .Append(c.custgroupname)
                        .Append("</option>");
                }
                else
                {
                    strSb.Append("<option value=\"").Append(c.custgroupid).Append("\">")
                        .Append(c.custgroupname)
                        .Append("</option>");
                }

            }
        }
        return strSb.ToString();
    }
}
