using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Model;
using BLL;


public class _zuservoucher : Base, System.Web.SessionState.IRequiresSessionState
{
    public Model.user u;
    int pageSize = 30;
    int pageIndex = 1;
    int recordCount = 0;
    IDictionary map = new Dictionary<string, string>();
    string _pageStr = "";
    string _param = "";
    string _mobile = "";
    string _account = "";
    string _company = "";
    string _realname = "";
    string _suisuse = "";
    string _useForceInterface = "";
    string _suserid = "";
    string _sleavepoint = "";
    string _sleavemmspoint = "";
    string _businessaccount = "";
    string _smsinterfacegroup = "";
    string _mmsinterfacegroup = "";
    string _usergroupses = "";
    string _isaudit = "";

    string _minsmspoint = "";
    string _minmmspoint = "";
    public string param { set { _param = value; } get { return _param; } }
    public int PageIndex { get { return pageIndex; } set { this.pageIndex = value; } }
    public int RecordCount { get { return recordCount; } set { this.recordCount = value; } }
    public string pageStr { set { _pageStr = value; } get { return _pageStr; } }
    public IDictionary ParmMap { set { map = value; } get { return map; } }
    public string mobile { set { _mobile = value; } get { return _mobile; } }
    public string account { set { _account = value; } get { return _account; } }
    public string company { set { _company = value; } get { return _company; } }
    public string realname { set { _realname = value; } get { return _realname; } }
    public string suisuse { set { _suisuse = value; } get { return _suisuse; } }
    public string useForceInterface { set { _useForceInterface = value; } get { return _useForceInterface; } }
    public string suserid { set { _suserid = value; } get { return _suserid; } }
    public string sleavepoint { set { _sleavepoint = value; } get { return _sleavepoint; } }
    public string sleavemmspoint { set { _sleavemmspoint = value; } get { return _sleavemmspoint; } }
    public string businessaccount { set { _businessaccount = value; } get { return _businessaccount; } }
    public string smsinterfacegroup { set { _smsinterfacegroup = value; } get { return _smsinterfacegroup; } }
    public string mmsinterfacegroup { set { _mmsinterfacegroup = value; } get { return _mmsinterfacegroup; } }
    public string usergroupses { set { _usergroupses = value; } get { return _usergroupses; } }
    public string isaudit { set { _isaudit = value; } get { return _isaudit; } }

    public string minsmspoint { set { _minsmspoint = value; } get { return _minsmspoint; } }
    public string minmmspoint { set { _minmmspoint = value; } get { return _minmmspoint; } }
    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(102))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();

            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            ViewState["userList"] = getList();
        }

    }
    public string getList()
    {
        StringBuilder sReturn = new StringBuilder();
        string wherestr = " 1=1 and isdelete=0 and usertype in (4, 5) ";

        if (u.usertype == UserType.business)
        {
            wherestr += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            wherestr += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            wherestr += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            wherestr += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        suserid = Request["suserid"];
        if (!string.IsNullOrEmpty(suserid))
        {
            wherestr += " and ( userid like '%" + SqlSafe(suserid) + "%' )";

        }


        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            wherestr += " and ( account like '%" + SqlSafe(account) + "%' )";

        }

        realname = Request["realname"];
        if (!string.IsNullOrEmpty(realname))
        {
            wherestr += " and ( realname like '%" + SqlSafe(realname) + "%' )";
        }

        mobile = Request["mobile"];
        if (!string.IsNullOrEmpty(mobile))
        {
            wherestr += " and ( mobile like '%" + SqlSafe(mobile) + "%' )";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            wherestr += " and ( company like '%" + SqlSafe(company) + "%' )";
        }

        string column = "*";
        string order = "order by usertype, userid desc";
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        BLL.UserBLL blluser = new BLL.UserBLL();
        List<user> ulist = blluser.GetPageList(pageSize, PageIndex, wherestr, column, out recordCount, order);
        RecordCount = recordCount;
        int currentPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        string parmstr = "account=" + account + "&mobile=" + mobile + "&realname=" + realname + "&company=" + company + "&suserid=" + suserid + "&page=" + currentPage;
        parmstr = "cylaniastr=" + parmstr.Replace("=", "rw10").Replace("&", "lornenix");
        param = parmstr;
        if (ulist != null && ulist.Count > 0)
        {
            List<ZuserVoucher> zlist = new BLL.ZuserVoucherBLL().GetModelList("");
            Dictionary<int, string> zdic = getZusersDic(zlist);
            string interfacename = "";
            string usertype = "";
            string _userinfo = "";
            string _isusestr = "";
            foreach (user item in ulist)
            {
                _userinfo = item.company;
                if (_userinfo.Length > 8)
                {
                    _userinfo = item.company.Substring(0, 8);
                }
                _isusestr = "<font color='red'>停用</font>";
                if (item.isuse == 1)
                {
                    _isusestr = "<font color='green'>启用</font>";
                }
                interfacename = "0/0";
                if (zdic.ContainsKey(item.userid))
                {
                    interfacename = zdic[item.userid];
                }

                usertype = "间接客户";
                if (item.usertype == 4) { usertype = "直接客户"; }
                sReturn.Append("<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + item.userid + "' />" + item.userid + "</td><td><a title='查看' href='usershow.aspx?userid=" + item.userid + "'>" + item.account + "</a></td><td title='" + HttpUtility.HtmlEncode(item.company) + "'>" + HttpUtility.HtmlEncode(_userinfo) + "</td><td>" + usertype + "</td><td>" + interfacename + "</td><td>" + _isusestr + "</td><td>" + item.mobile + "</td><td>");

                sReturn.Append("<a href='#' onclick=\"send('为" + item.account + "号码下载量充值','" + item.userid + "','zuserrecharge.aspx');return false;\">号码充值</a>");

                sReturn.Append("</td></TR>");
            }
        }
        else
        {

            sReturn.Append("<TR><td colspan='12' style='padding-left:5px;'>暂无客户</td></TR>");

        }

        pageStr = MyPage.PageShow(pageSize, RecordCount, currentPage, PageIndex,
        "account=" + account + "&mobile=" + mobile + "&realname=" + realname
        + "&company=" + company + "&suserid=" + suserid
        + "&sleavepoint=" + sleavepoint + "&sleavemmspoint=" + sleavemmspoint
        + "&suisuse=" + suisuse + "&businessaccount=" + businessaccount + "&smsinterfacegroup=" + smsinterfacegroup
        + "&mmsinterfacegroup" + mmsinterfacegroup + "&usergroupses=" + usergroupses + "&useForceInterface=" + useForceInterface + "&minsmspoint=" + minsmspoint + "&minmmspoint=" + minmmspoint + "&isaudit=" + isaudit, "", "", "个客户信息");


        return sReturn.ToString();
    }

    /// <summary>
    /// 获取客户组
    /// </summary>
    /// <returns></returns>
    public string getCustomgroup()
    {
        StringBuilder sReturn = new StringBuilder();
        sReturn.Append("<option value=\"\">全部</option>");

        CustgroupBLL bll = new CustgroupBLL();
        int custgroupid = 0;
        usergroupses = Request["usergroupses"];
        if (!string.IsNullOrEmpty(usergroupses))
        {
            custgroupid = Int32.Parse(usergroupses);
        }
        List<Custgroup> clist = bll.GetModelList("");
        if (clist != null && clist.Count > 0)
        {
            foreach (Custgroup cc in clist)
            {
                if (cc.custgroupid == custgroupid)
                {
                    sReturn.Append("<option value=\"").Append(cc.custgroupid).Append("\" selected>").Append(cc.custgroupname).Append("</option>");
                }
                else
                {
                    sReturn.Append("<option value=\"").Append(cc.custgroupid).Append("\" >").Append(cc.custgroupname).Append("</option>");
                }
            }
        }
        return sReturn.ToString();
    }

    /// <summary>
    /// 获取可用的短信/彩信通道组
    /// </summary>
    /// <returns></returns>
    public string getInterfacegroupList(int smstype)
    {
        StringBuilder sReturn = new StringBuilder();
        sReturn.Append("<option value=\"\">全部</option>");
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        string wherestr = "IsMms=0";
        int interfacegroupid = 0;
        smsinterfacegroup = Request["smsinterfacegroup"];
        mmsinterfacegroup = Request["mmsinterfacegroup"];
        if (!string.IsNullOrEmpty(smsinterfacegroup))
        {
            interfacegroupid = Int32.Parse(smsinterfacegroup);
        }
        if (smstype == 1)
        {
            wherestr = "IsMms=1";
            if (!string.IsNullOrEmpty(mmsinterfacegroup))
            {
                interfacegroupid = Int32.Parse(mmsinterfacegroup);
            }
        }
        Model.config c = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && c != null && c.setuseagents == 1)
        {
            wherestr += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }

        List<InterfaceGroup> clist = bll.GetModelList(wherestr);
        if (clist != null && clist.Count > 0)
        {
            foreach (InterfaceGroup cc in clist)
            {
                if (cc.interfaceGroupID == interfacegroupid)
                {
                    sReturn.Append("<option value=\"").Append(cc.interfaceGroupID).Append("\" selected>").Append(cc.interfaceGroupName).Append("</option>");
                }
                else
                {
                    sReturn.Append("<option value=\"").Append(cc.interfaceGroupID).Append("\" >").Append(cc.interfaceGroupName).Append("</option>");
                }
            }
        }
        return sReturn.ToString();
    }

    public Dictionary<int, string> getZusersDic(List<ZuserVoucher> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (ulist != null && ulist.Count > 0)
        {
            foreach (var u in ulist)
            {
                dic[u.userid] = u.zmobile_point + "/" + (u.zmobile_point - u.zmobile_usedpoint);
            }
        }
        return dic;
    }

    public void use(int flag)
    {
        string ids = Request["ids"];
        if (!string.IsNullOrEmpty(ids))
        {
            string[] idArr = ids.Split(",".ToCharArray());
            if (idArr != null && idArr.Length > 0)
            {
                foreach (string sId in idArr)
                {
                    if (DataValidate.IsNumber(sId))
                    {
                        string sql = "update tbl_user set isuse=" + flag + "  where userid=" + sId + " ";
                        DbHelperSQL.ExecuteSql(sql);
                    }
                }
            }
        }
    }


    public void deleteUser()
    {
        string ids = Request["ids"];
        if (!string.IsNullOrEmpty(ids))
        {
            string[] idArr = ids.Split(",".ToCharArray());
            if (idArr != null && idArr.Length > 0)
            {
                foreach (string sId in idArr)
                {
                    if (DataValidate.IsNumber(sId))
                    {
                        delete(Int32.Parse(sId));
                    }
                }
            }
        }
        Session["userinfo"] = new UserBLL().GetModel(u.userid);
    }

    private void delete(int userid)
    {
        BLL.UserBLL blluser = new BLL.UserBLL();
        //插入用户删除前退点表记录
        user oldu = new SQLServerDAL.UserDao().GetModel(userid);

        int vourherpoint = oldu.point - oldu.isusedpoint;
        int mmsvourherpoint = oldu.mmspoint - oldu.mmsisusedpoint;
        int optuserid = u.userid;
        user actopt = new SQLServerDAL.UserDao().GetModel(optuserid);
        string optcompany = SqlSafe(u.company);


        string sqltemp = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(" + vourherpoint + "," + optuserid + "," + optuserid + ",'" + optcompany + "','删除返还短信','0'," + (actopt.point - actopt.isusedpoint + Math.Abs(vourherpoint)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqltemp);
        sqltemp = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(" + mmsvourherpoint + "," + optuserid + "," + optuserid + ",'" + optcompany + "','删除返还彩信','1'," + (actopt.mmspoint - actopt.mmsisusedpoint + Math.Abs(mmsvourherpoint)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqltemp);

        //插入退点表记录

        sqltemp = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + vourherpoint + "," + oldu.userid + "," + optuserid + ",'" + optcompany + "','删除扣除短信','0',0," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqltemp);
        sqltemp = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + mmsvourherpoint + "," + oldu.userid + "," + optuserid + ",'" + optcompany + "','删除扣除彩信','1',0," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqltemp);

        sqltemp = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(vourherpoint) + ",mmsremainpoint=mmsremainpoint+" + Math.Abs(mmsvourherpoint) + ",isusedpoint=isusedpoint-" + Math.Abs(vourherpoint) + ",mmsisusedpoint=mmsisusedpoint-" + Math.Abs(mmsvourherpoint) + "  where userid=" + optuserid + " ";
        DbHelperSQL.ExecuteSql(sqltemp);

        sqltemp = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(vourherpoint) + ",mmsremainpoint=mmsremainpoint-" + Math.Abs(mmsvourherpoint) + ",isusedpoint=isusedpoint+" + Math.Abs(vourherpoint) + ",mmsisusedpoint=mmsisusedpoint+" + Math.Abs(mmsvourherpoint) + "  where userid=" + oldu.userid + " ";
        DbHelperSQL.ExecuteSql(sqltemp);



        blluser.Delete(userid);
        List<user> ulist = blluser.GetModelList(" parentuserid=" + userid);
        if (ulist != null && ulist.Count > 0)
        {
            foreach (user uu in ulist)
            {
                delete(uu.userid);
            }
        }
    }

    private static string SqlSafe(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
