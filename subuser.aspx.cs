using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Model;
using BLL;
using Common;

/// <summary>
/// 下级客户（子账号）列表：code-behind of ASP.subuser_aspx, written from the members that class reads.
/// </summary>
public partial class _subuser : Base
{
    public Model.user u;
    public Model.user userinfo;//上级客户
    private int pageSize = 30;
    public string suserid, account, realname, userid, paccount, company, businessaccount, sleavepoint, sleavemmspoint,
        minsmspoint, minmmspoint, suisuse, isaudit, starttime, endtime, mobile, useForceInterface,
        smsinterfacegroup, mmsinterfacegroup, usergroupses;
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    public string pageStr = "";
    public string param = "";
    private List<SqlParameter> parameters = new List<SqlParameter>();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright((int)EN_Rights.客户管理_下级))
            {
                Response.Write("<script language='javascript' defer>alert('无访问权限');location.href='Default.aspx'</script>");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            userid = Request["userid"];
            if (DataValidate.IsNumber(userid)) userinfo = new UserBLL().GetModel(int.Parse(userid));
            string action = Request["action"] ?? "";
            if (action == "del" && checkright(429)) use(-1);
            else if (action == "use" && checkright(427)) use(1);
            else if (action == "nouse" && checkright(428)) use(0);
            else if (action == "setchildrights") setchildrights();
            ViewState["userList"] = getList();
        }
    }
    /// <summary>
    /// 启用(1)、停用(0)、删除(-1)下级客户
    /// </summary>
    public void use(int flag)
    {
        UserBLL ubll = new UserBLL();
        foreach (string s in (Request["ids"] ?? "").Split(','))
        {
            if (!DataValidate.IsNumber(s)) continue;
            if (flag < 0) ubll.Delete(int.Parse(s));
            else DbHelperSQL.ExecuteSql("update tbl_user set isuse=@isuse where usertype=5 and userid=@userid", new SqlParameter("@isuse", flag), new SqlParameter("@userid", int.Parse(s)));
        }
    }
    public void setchildrights()
    {
        string cuserid = Request["cuserid"];
        if (!DataValidate.IsNumber(cuserid)) return;
        DbHelperSQL.ExecuteSql("delete from tbl_usermenu_client where userid in (select userid from tbl_user where parentuserid=@userid and usertype=5);"
            + "insert into tbl_usermenu_client(userid,menuid) select b.userid,m.menuid from tbl_user b, tbl_usermenu_client m where b.parentuserid=@userid and b.usertype=5 and m.userid=@userid",
            new SqlParameter("@userid", int.Parse(cuserid)));
    }
    /// <summary>
    /// 查询条件 name 的值(为空或 number 时不是数字则为空串)，作为参数 @name 传给列表的查询
    /// </summary>
    private string Get(string name, bool number)
    {
        string v = Request[name];
        if (string.IsNullOrEmpty(v) || (number && !DataValidate.IsNumber(v))) return "";
        parameters.Add(new SqlParameter("@" + name, number ? (object)decimal.Parse(v) : v));
        return v;
    }
    public string getList()
    {
        StringBuilder sb = new StringBuilder();
        string strWhere = " isdelete=0 and usertype=5 ";
        parameters.Add(new SqlParameter("@myuserid", u.userid));
        if (userinfo != null)
        {
            strWhere += " and parentuserid=@parentuserid";
            parameters.Add(new SqlParameter("@parentuserid", userinfo.userid));
        }
        if (u.usertype == UserType.business) strWhere += " and parentuserid in(select userid from tbl_user where businessuserid=@myuserid)";
        else if (u.usertype == UserType.finance) strWhere += " and parentuserid in(select userid from tbl_user where financialuserid=@myuserid)";
        else if (u.usertype == UserType.service) strWhere += " and parentuserid in(select userid from tbl_user where serviceuserid=@myuserid)";
        else if (u.usertype == UserType.manager) strWhere += " and parentuserid in(select userid from tbl_user where manageruserid=@myuserid)";
        else if (u.usertype == 4 || u.usertype == 5) strWhere += " and parentuserid=@myuserid";
        if ((mobile = Get("mobile", false)) != "") strWhere += " and mobile like '%'+@mobile+'%'";
        if ((account = Get("account", false)) != "") strWhere += " and account like '%'+@account+'%'";
        if ((company = Get("company", false)) != "") strWhere += " and company like '%'+@company+'%'";
        if ((realname = Get("realname", false)) != "") strWhere += " and realname like '%'+@realname+'%'";
        if ((suserid = Get("suserid", true)) != "") strWhere += " and userid=@suserid";
        if ((paccount = Get("paccount", false)) != "") strWhere += " and parentuserid in (select userid from tbl_user where account like '%'+@paccount+'%')";
        if ((suisuse = Get("suisuse", true)) != "") strWhere += " and isuse=@suisuse";
        if ((sleavepoint = Get("sleavepoint", true)) != "") strWhere += " and (point - isusedpoint)>=@sleavepoint";
        if ((sleavemmspoint = Get("sleavemmspoint", true)) != "") strWhere += " and (mmspoint - mmsisusedpoint)>=@sleavemmspoint";
        if ((minsmspoint = Get("minsmspoint", true)) != "") strWhere += " and (point - isusedpoint)<=@minsmspoint";
        if ((minmmspoint = Get("minmmspoint", true)) != "") strWhere += " and (mmspoint - mmsisusedpoint)<=@minmmspoint";
        if ((businessaccount = Get("businessaccount", false)) != "") strWhere += " and businessuserid in (select userid from tbl_user where realname=@businessaccount)";
        if ((smsinterfacegroup = Get("smsinterfacegroup", true)) != "") strWhere += " and interfaceGroupId=@smsinterfacegroup";
        if ((mmsinterfacegroup = Get("mmsinterfacegroup", true)) != "") strWhere += " and interfaceMMSGroupId=@mmsinterfacegroup";
        if ((isaudit = Get("isaudit", true)) != "") strWhere += " and isaudit=@isaudit";
        if ((usergroupses = Get("usergroupses", true)) != "") strWhere += " and custgroupid=@usergroupses";
        if ((useForceInterface = Get("useForceInterface", true)) != "") strWhere += " and useForceInterface=@useForceInterface";
        if ((starttime = Get("starttime", false)) != "") strWhere += " and activetime<=@starttime+' 23:59:59'";
        if ((endtime = Get("endtime", false)) != "") strWhere += " and activetime>=@endtime+' 00:00:00'";
        int pageIndex = DataConverter.StrToInt(Request["page"], 1);
        int recordCount;
        UserBLL ubll = new UserBLL();
        List<Model.user> list = ubll.DataTableToList(DbHelperSQL.QueryPage(pageSize, pageIndex, strWhere, "*", "tbl_user", "order by userid desc", out recordCount, parameters.ToArray()).Tables[0]);
        string query = "userid=" + userid + "&account=" + account + "&mobile=" + mobile + "&realname=" + realname + "&company=" + company + "&suserid=" + suserid
            + "&paccount=" + paccount + "&sleavepoint=" + sleavepoint + "&sleavemmspoint=" + sleavemmspoint + "&minsmspoint=" + minsmspoint + "&minmmspoint=" + minmmspoint
            + "&suisuse=" + suisuse + "&businessaccount=" + businessaccount + "&smsinterfacegroup=" + smsinterfacegroup + "&mmsinterfacegroup=" + mmsinterfacegroup
            + "&usergroupses=" + usergroupses + "&useForceInterface=" + useForceInterface + "&isaudit=" + isaudit + "&starttime=" + starttime + "&endtime=" + endtime;
        param = "cylaniastr=" + (query + "&page=" + pageIndex).Replace("=", "rw10").Replace("&", "lornenix");
        if (list != null && list.Count > 0)
        {
            Dictionary<int, string> pDic = new Dictionary<int, string>();
            foreach (DataRow r in DbHelperSQL.Query("select userid,account from tbl_user where userid in (select parentuserid from tbl_user where " + strWhere + ")", parameters.ToArray()).Tables[0].Rows)
                pDic[Convert.ToInt32(r["userid"])] = r["account"].ToString();
            Dictionary<int, string> bDic = ubll.GetModelDicIdRealname(" usertype=0 or usertype=1");
            foreach (Model.user m in list)
            {
                sb.Append("<tr><td><input type='checkbox' name='checkbox' value='" + m.userid + "' />" + m.userid + "</td><td>");
                sb.Append(checkright(424) ? "<a href='subusershow.aspx?userid=" + m.userid + "'>" + m.account + "</a>" : m.account);
                sb.Append("</td><td>" + (pDic.ContainsKey(m.parentuserid) ? pDic[m.parentuserid] : "") + "</td><td>" + System.Web.HttpUtility.HtmlEncode(m.company) + "</td><td>" + System.Web.HttpUtility.HtmlEncode(m.realname) + "</td>");
                if (IsSms == "E") sb.Append("<td>" + m.point + "/" + (m.point - m.isusedpoint) + "/" + m.smsrepoint + "</td>");
                if (IsMms == "E") sb.Append("<td>" + m.mmspoint + "/" + (m.mmspoint - m.mmsisusedpoint) + "/" + m.mmsrepoint + "</td>");
                if (IsVms == "E") sb.Append("<td>" + m.Vmspoint + "/" + (m.Vmspoint - m.Vmsisusedpoint) + "/" + m.Vmsrepoint + "</td>");
                sb.Append("<td>" + (m.isuse == 1 ? "<font color='green'>启用</font>" : "<font color='red'>停用</font>") + "</td><td>" + (bDic.ContainsKey(m.businessuserid) ? bDic[m.businessuserid] : "")
                    + "</td><td>" + (m.Createtime ?? "").Split(' ')[0] + "</td><td>" + (m.activetime ?? "").Split(' ')[0] + "</td><td>");
                List<string> ops = new List<string>();
                if (checkright(423)) ops.Add("<a href='subuseredit.aspx?userid=" + m.userid + "&" + param + "'>编辑</a>");
                else if (checkright(4101)) ops.Add("<a href='subusereditFast.aspx?userid=" + m.userid + "&" + param + "'>编辑</a>");
                else if (u.issub == 1) ops.Add("<a href='usershowse.aspx?userid=" + m.userid + "'>编辑</a>");
                if (checkright((int)EN_Rights.客户管理_下级)) ops.Add("<a href='subuser.aspx?userid=" + m.userid + "'>下级</a>");
                if (checkright((int)EN_Rights.客户管理_转移下级))
                {
                    ops.Add("<a href='#' onclick=\"transtips('转移" + m.account + "下级','" + m.userid + "');return false;\">转移下级</a>");
                    ops.Add("<a href='#' onclick=\"transparenttips('切换" + m.account + "上级','" + m.userid + "');return false;\">切换上级</a>");
                }
                if (userinfo != null)
                {
                    string rc = "<a href='#' onclick=\"send('{0}','" + m.payinfo + "','" + userinfo.payinfo + "','{1}','{2}','" + m.userid + "','" + userinfo.userid + "','{3}');return false;\">{0}</a>";
                    if (checkright(421) && IsSms == "E") ops.Add(string.Format(rc, "短信充值", userinfo.point - userinfo.isusedpoint, m.point - m.isusedpoint, "subrecharge.aspx"));
                    if (checkright(422) && IsMms == "E") ops.Add(string.Format(rc, "彩信充值", userinfo.mmspoint - userinfo.mmsisusedpoint, m.mmspoint - m.mmsisusedpoint, "submmsrecharge.aspx"));
                    if (checkright(422) && IsVms == "E") ops.Add(string.Format(rc, "语音充值", userinfo.Vmspoint - userinfo.Vmsisusedpoint, m.Vmspoint - m.Vmsisusedpoint, "vmssubrecharge.aspx"));
                }
                if (checkright((int)EN_Rights.客户管理_编辑权限)) ops.Add("<a href='userclientpower.aspx?usertype=5&userid=" + m.userid + "'>编辑权限</a>");
                if (checkright((int)EN_Rights.客户管理_同步权限)) ops.Add("<a href='javascript:void(0);' onclick='setchilduserrights(" + m.userid + ")'>同步权限</a>");
                sb.Append(string.Join(" | ", ops.ToArray()) + "</td></tr>");
            }
        }
        else
        {
            sb.Append("<tr><td colspan='13'>暂无客户</td></tr>");
        }
        pageStr = MyPage.PageShow(pageSize, recordCount, pageIndex, pageIndex, query, "", "", "个客户信息");
        return sb.ToString();
    }
    public string getCustomgroup()
    {
        StringBuilder sb = new StringBuilder("<option value=\"\">全部</option>");
        foreach (Custgroup c in new CustgroupBLL().GetModelList(""))
        {
            sb.Append("<option value=\"" + c.custgroupid + "\"" + (c.custgroupid.ToString() == usergroupses ? " selected" : "") + ">" + c.custgroupname + "</option>");
        }
        return sb.ToString();
    }
    public string getInterfacegroupList(int smstype)
    {
        StringBuilder sb = new StringBuilder("<option value=\"\">全部</option>");
        string sv = smstype == 1 ? mmsinterfacegroup : smsinterfacegroup;
        foreach (InterfaceGroup ig in new InterfaceGroupBLL().GetModelList(smstype == 1 ? "IsMms=1" : "IsMms=0"))
        {
            sb.Append("<option value=\"" + ig.interfaceGroupID + "\"" + (ig.interfaceGroupID.ToString() == sv ? " selected" : "") + ">" + ig.interfaceGroupName + "</option>");
        }
        return sb.ToString();
    }
}
