using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Model;
using BLL;
using Common;
using System.Text;

public partial class _user : Base
{    
    public Model.user u;
    private int pageSize = 30;
    private int pageIndex = 1;
    private System.Collections.IDictionary map = new Dictionary<string, string>();
    private string _endtime = "";
    private string _starttime = "";
    private string _mobile = "";
    private string _account = "";
    private string _company = "";
    private string _realname = "";
    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _param;
    public string param 
    {
        get { return _param; }
        set { _param = value; }
    }
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object tUser = Session["userinfo"];
            if (tUser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright((int)EN_Rights.客户管理))
            {
                StringBuilder tStringBuilder = new StringBuilder();
                tStringBuilder.Append("<script language='javascript' defer>");
                tStringBuilder.AppendFormat("alert('{0}');", "无访问权限");
                tStringBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
                tStringBuilder.Append("</script>");                
                Response.Write(tStringBuilder.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            IsSms = Session["isSms"].ToString();
            IsMms = Session["isMms"].ToString();
            IsVms = Session["isVms"].ToString();
            string action = Request["action"];
            if (string.IsNullOrEmpty(action)) action = "";
            if (action.Equals("del"))
            {
                deleteUser();
            }
            else if (action.Equals("use"))
            {
                use(1);
            }
            else if (action.Equals("nouse"))
            {
                use(0);
            }
            else if(action.Equals("setchildrights"))
            {
                setchildrights();
            }
            ViewState["userList"] = getList();
        }
    }
    public string mobile 
    {
        get { return _mobile; }
        set { _mobile = value; }
    }
    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    public string realname
    {
        get { return _realname; }
        set { _realname = value; }
    }
    private string _suisuse;
    public string suisuse 
    {
        get { return _suisuse; }
        set { _suisuse = value; }
    }
    private string _useForceInterface;
    public string useForceInterface
    {
        get { return _useForceInterface; }
        set { _useForceInterface = value; }
    }
    private string _suserid;
    public string suserid 
    {
        get { return _suserid; }
        set { _suserid = value; }
    }
    private string _sleavepoint;
    public string sleavepoint
    {
        get { return _sleavepoint; }
        set { _sleavepoint = value; }
    }
    private string _sleavemmspoint;
    public string sleavemmspoint
    {
        get { return _sleavemmspoint; }
        set { _sleavemmspoint = value; }
    }
    private string _businessaccount;
    public string businessaccount
    {
        get { return _businessaccount; }
        set { _businessaccount = value; }
    }
    private string _smsinterfacegroup;
    public string smsinterfacegroup 
    {
        get { return _smsinterfacegroup; }
        set { _smsinterfacegroup = value; }
    }
    private string _mmsinterfacegroup;
    public string mmsinterfacegroup
    {
        get { return _mmsinterfacegroup; }
        set { _mmsinterfacegroup = value; }
    }
    private string _vmsinterfacegroup;
    public string vmsinterfacegroup
    {
        get { return _vmsinterfacegroup; }
        set { _vmsinterfacegroup = value; }
    }
    private string _usergroupses;
    public string usergroupses
    {
        get { return _usergroupses; }
        set { _usergroupses = value; }
    }
    private string _isaudit;
    public string isaudit
    {
        get { return _isaudit; }
        set { _isaudit = value; }
    }
    private string _minsmspoint;
    public string minsmspoint
    {
        get { return _minsmspoint; }
        set { _minsmspoint = value; }
    }
    private string _minmmspoint;
    public string minmmspoint
    {
        get { return _minmmspoint; }
        set { _minmmspoint = value; }
    }
    private static string SqlText(string value)
    {
        return value == null ? value : value.Replace("'", "''");
    }
    private static bool IsSqlNumber(string value)
    {
        decimal number;
        return decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number);
    }
    public string getList()
    {
        string returnStr = "";
        string strWhere = " 1=1 and isdelete=0 and usertype=4 ";
        int recordCount;
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
            strWhere += " and userid in(select userid from tbl_user where financialuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        #region 查询条件
        if (!string.IsNullOrEmpty(Request["mobile"]))
        {
            mobile = Request["mobile"];
            strWhere += " and ( mobile like '%" + SqlText(Request["mobile"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["account"]))
        {
            account = Request["account"];
            strWhere += " and ( account like '%" + SqlText(Request["account"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["company"]))
        {
            company = Request["company"];
            strWhere += " and ( company like '%" + SqlText(Request["company"]) + "%' )";
        }
        if (!string.IsNullOrEmpty(Request["realname"]))
        {
            realname = Request["realname"];
            strWhere += " and ( realname like '%" + SqlText(Request["realname"]) + "%' )";
        }
        suserid = Request["suserid"];
        if (!string.IsNullOrEmpty(suserid))
        {
            strWhere += " and ( userid like '%" + SqlText(suserid) + "%' )";
        }
        suisuse = Request["suisuse"];
        if (!string.IsNullOrEmpty(suisuse) && IsSqlNumber(suisuse))
        {
            strWhere += " and ( isuse =" + suisuse + " )";
        }
        sleavepoint = Request["sleavepoint"];
        if (!string.IsNullOrEmpty(sleavepoint) && IsSqlNumber(sleavepoint))
        {
            strWhere += " and (point - isusedpoint)>=" + sleavepoint;
        }
        sleavemmspoint = Request["sleavemmspoint"];
        if (!string.IsNullOrEmpty(sleavemmspoint) && IsSqlNumber(sleavemmspoint))
        {
            strWhere += " and (mmspoint - mmsisusedpoint) >=" + sleavemmspoint;
        }
        minsmspoint = Request["minsmspoint"];
        if (!string.IsNullOrEmpty(minsmspoint) && IsSqlNumber(minsmspoint))
        {
            strWhere += " and (point - isusedpoint)<=" + minsmspoint;
        }
        minmmspoint = Request["minmmspoint"];
        if (!string.IsNullOrEmpty(minmmspoint) && IsSqlNumber(minmmspoint))
        {
            strWhere += " and (mmspoint - mmsisusedpoint) <=" + minmmspoint;
        }
        
        businessaccount = Request["businessaccount"];
        if (!string.IsNullOrEmpty(businessaccount))
        {
            strWhere += " and businessuserid in (select userid from tbl_user where realname = '" + SqlText(businessaccount) + "')";
        }
        smsinterfacegroup = Request["smsinterfacegroup"];
        if (!string.IsNullOrEmpty(smsinterfacegroup) && IsSqlNumber(smsinterfacegroup))
        {
            strWhere += " and interfaceGroupId=" + smsinterfacegroup;
        }
        mmsinterfacegroup = Request["mmsinterfacegroup"];
        if (!string.IsNullOrEmpty(mmsinterfacegroup) && IsSqlNumber(mmsinterfacegroup))
        {
            strWhere += " and interfaceMMSGroupId=" + mmsinterfacegroup;
        }
        isaudit = Request["isaudit"];
        if (!string.IsNullOrEmpty(isaudit) && IsSqlNumber(isaudit))
        {
            strWhere += " and isaudit=" + isaudit;
        }
        usergroupses = Request["usergroupses"];
        if (!string.IsNullOrEmpty(usergroupses) && IsSqlNumber(usergroupses))
        {
            strWhere += " and custgroupid=" + usergroupses;
        }
        useForceInterface = Request["useForceInterface"];
        if (!string.IsNullOrEmpty(useForceInterface) && IsSqlNumber(useForceInterface))
        {
            strWhere += " and useForceInterface=" + useForceInterface;
        }
        starttime = Request["starttime"];
        if (!string.IsNullOrEmpty(starttime))
        {
            strWhere += " and activetime<='" + SqlText(starttime) + " 23:59:59'";
        }
        endtime = Request["endtime"];
        if (!string.IsNullOrEmpty(endtime))
        {
            strWhere += " and activetime>='" + SqlText(endtime) + " 00:00:00'";
        }
        #endregion
        string fileds = "*";
        string orderby = "order by userid desc";
        UserBLL tUserBLL = new UserBLL();
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.user> tList = tUserBLL.GetPageList(pageSize, PageIndex,strWhere,fileds, out recordCount, orderby);
        RecordCount = recordCount;        
        int tPageIndex = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "account=" + account + "&mobile=" + mobile + "&realname=" + realname + "&company=" + company + "&suserid=" + suserid + "&sleavepoint=" + sleavepoint
                + "&sleavemmspoint=" + sleavemmspoint + "&suisuse=" + suisuse + "&businessaccount=" + businessaccount + "&smsinterfacegroup=" + smsinterfacegroup
                + "&mmsinterfacegroup=" + mmsinterfacegroup
                + "&usergroupses=" + usergroupses + "&useForceInterface=" + useForceInterface + "&minsmspoint=" + minsmspoint + "&minmmspoint=" + minmmspoint
                + "&isaudit=" + isaudit + "&page=" + tPageIndex;
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");
        
        if (tList != null && tList.Count > 0)
        {
            List<Model.user> uList = tUserBLL.GetModelList(" usertype=0 or usertype=1");
            Dictionary<int, string> uDic = getUserDic(uList);
            string uname = "";
            string clienturl = Common.PubConstant.Url;
            BLL.TblConfigInitsBLL uBLL=new BLL.TblConfigInitsBLL();
            Model.TblConfigInits uModel=uBLL.GetUModel();
            if(uModel!=null && !string.IsNullOrEmpty(uModel.clienturl))
            {
                clienturl=uModel.clienturl;
            }
            foreach (Model.user tModel in tList)
            {
                bool special = false;
                string tempCompany = tModel.company;
                if (tempCompany.Length > 8) tempCompany = tModel.company.Substring(0, 8);
                string tempUse = "<font color='red'>停用</font>";
                if (tModel.isuse == 1) tempUse = "<font color='green'>启用</font>";
                uname = "";
                if (uDic.ContainsKey(tModel.businessuserid)) uname = uDic[tModel.businessuserid];
                string createTime = tModel.Createtime;
                if (createTime != null && createTime != "")
                {
                    createTime = createTime.Split(" ".ToCharArray())[0];
                }
                if (checkright((int)EN_Rights.客户管理_查看))
                {
                    returnStr += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + tModel.userid + "' />" + tModel.userid + "</td><td><a title='查看' href='usershow.aspx?userid=" + tModel.userid + "'>" + tModel.account + "</a></td>";
                    special=true;
                }
                else if(checkright((int)EN_Rights.客户管理_查看极简模式))
                {
                    returnStr += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + tModel.userid + "' />" + tModel.userid + "</td><td><a title='查看' href='usershowFast.aspx?userid=" + tModel.userid + "'>" + tModel.account + "</a></td>";
                    special=true;
                }
                else
                {
                    returnStr += "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + tModel.userid + "' />" + tModel.userid + "</td><td>" + tModel.account + "</td>";
                }
                returnStr += "<td title='" + HttpUtility.HtmlEncode(tModel.company) + "'>" + HttpUtility.HtmlEncode(tempCompany) + "</td>";

                if (IsSms == "E") returnStr += "<td>" + tModel.point + "/" + (tModel.point - tModel.isusedpoint) + "/" + tModel.smsrepoint + "</td>";
                if (IsMms == "E") returnStr += "<td>" + tModel.mmspoint + "/" + (tModel.mmspoint - tModel.mmsisusedpoint) + "/" + tModel.mmsrepoint + "</td>";
                if (IsVms == "E") returnStr += "<td>" + tModel.Vmspoint + "/" + (tModel.Vmspoint - tModel.Vmsisusedpoint) + "/" + tModel.Vmsrepoint + "</td>";
                returnStr += "<td>" + tempUse + "</td><td>" + uname + "</td><td>" + createTime + "</td><td>";

                string activetime = tModel.activetime;
                if (activetime != null && activetime != "")
                {
                    activetime = activetime.Split(" ".ToCharArray())[0];
                }
                returnStr += activetime + "</td><td>";
                if (checkright((int)EN_Rights.客户管理_后台登录))
                {
                    special = true;
                    int len = clienturl.Length - 1;
                    if (clienturl.Substring(len) != "/")
                    {
                        clienturl += "/";
                    }
                    string url = clienturl + "chklogin.aspx?action=houtailogin&userid=" + StringHelper.convtoUTF8(tModel.userid) + "&account=" + StringHelper.convtoUTF8(tModel.account) + "&password=" + StringHelper.convtoUTF8(tModel.password);

                    returnStr += "<a href='" + url + "' target='_blank'>登陆</a>";
                }
                if (checkright((int)EN_Rights.客户管理_编辑))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='useredit.aspx?userid=" + tModel.userid + "&" + param + "'>编辑</a>";
                }
                else if (checkright((int)EN_Rights.客户管理_编辑极简模式))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='useredit.aspx?userid=" + tModel.userid + "&" + param + "'>编辑</a>";
                }
                if (checkright((int)EN_Rights.客户管理_短信充值) && IsSms == "E")
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='#' onclick=\"send('为" + tModel.account + "短信充值','" + tModel.payinfo + "','"
                        + u.payinfo + "','" + (u.point - u.isusedpoint) + "','" + (tModel.point - tModel.isusedpoint) + "','" + tModel.userid + "','" + u.userid + "','recharge.aspx');return false;\">短信充值</a>";
                }
                if (checkright((int)EN_Rights.客户管理_彩信充值) && IsMms == "E")
                {
                    if (tModel.ismms == 0 || tModel.ismms == 2)
                    {
                        if (special)
                        {
                            returnStr += " | ";
                        }
                        special = true;
                        returnStr += "<a href='#' onclick=\"send('为" + tModel.account + "彩信充值','" + tModel.payinfo + "','"
                            + u.payinfo + "','" + (u.mmspoint - u.mmsisusedpoint) + "','" + (tModel.mmspoint - tModel.mmsisusedpoint) + "','" + tModel.userid + "','" + u.userid + "','mmsrecharge.aspx');return false;\">彩信充值</a>";
                    }
                }
                if (checkright((int)EN_Rights.客户管理_语音充值) && IsVms == "E"&&tModel.Isvms==1)
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='#' onclick=\"send('为" + tModel.account + "语音充值','" + tModel.payinfo + "','"
                        + u.payinfo + "','" + (u.Vmspoint - u.Vmsisusedpoint) + "','" + (tModel.Vmspoint - tModel.Vmsisusedpoint) + "','" + tModel.userid + "','" + u.userid + "','vmsrecharge.aspx');return false;\">语音充值</a>";
                }
                if (checkright((int)EN_Rights.客户管理_下级))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='subuser.aspx?userid=" + tModel.userid + "'>下级</a>";
                }
                if (checkright((int)EN_Rights.客户管理_发送余额提醒))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='#' onclick=\"sendtips('为" + tModel.account + "发送余额提醒','" + tModel.mobile + "','" + tModel.userid + "','" + tModel.account + "');return false;\">余额提醒</a>";
                }
                if (checkright((int)EN_Rights.客户管理_转移下级))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='#' onclick=\"transtips('转移" + tModel.account + "下级','" + tModel.userid + "');return false;\">转移下级</a>";
                }
                if (checkright((int)EN_Rights.客户管理_编辑权限))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='userclientpower.aspx?usertype=4&userid=" + tModel.userid + "'>编辑权限</a>  ";
                }
                if (checkright((int)EN_Rights.客户管理_同步权限))
                {
                    if (special)
                    {
                        returnStr += " | ";
                    }
                    special = true;
                    returnStr += "<a href='javascript:void(0);' onclick='setchilduserrights(" + tModel.userid + ")'>同步权限</a>  ";
                }
                returnStr += "</td></TR>";
            }
        }
        else
        {
            returnStr += "<TR><td colspan='12' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, tPageIndex, PageIndex, "account=" + account + "&mobile=" + mobile + "&realname=" + realname + "&company=" + company + "&suserid=" + suserid + "&sleavepoint=" + sleavepoint
                + "&sleavemmspoint=" + sleavemmspoint + "&suisuse=" + suisuse + "&businessaccount=" + businessaccount + "&smsinterfacegroup=" + smsinterfacegroup
                + "&mmsinterfacegroup=" + mmsinterfacegroup
                + "&usergroupses=" + usergroupses + "&useForceInterface=" + useForceInterface + "&minsmspoint=" + minsmspoint + "&minmmspoint=" + minmmspoint
                + "&isaudit=" + isaudit + "&starttime=" + starttime + "&endtime=" + endtime, "", "", "个客户信息");
        return returnStr;
    }

    /// <summary>
    /// 根据一级代理编辑或添加权限
    /// </summary>
    public void setchildrights()
    {
        string userid = Request["cuserid"];
        if(!string.IsNullOrEmpty(userid) && IsSqlNumber(userid))
        {
            UserBLL ubll=new UserBLL();
            ubll.ExecuteSql("delete from tbl_usermenu_client where userid in (select userid from tbl_user where parentuserid=" + userid + " and usertype=5)");
            List<usermenuclient> ulist = ubll.GetMenuUserclientList(" userid=" + userid);
            if (ulist != null && ulist.Count > 0)
            {
                foreach (usermenuclient model in ulist)
                {
                    ubll.ExecuteSql("insert into tbl_usermenu_client(userid,menuid) select b.userid," + model.menuid + " from tbl_user b where b.parentuserid=" + userid + " and  b.usertype=5 " );
                }
            }
        }
    }

    public string getCustomgroup()
    {
        StringBuilder cgStr = new StringBuilder();
        cgStr.Append("<option value=\"\">全部</option>");
        CustgroupBLL cg = new CustgroupBLL();
        int selectedGroupId = 0;
        usergroupses = Request["usergroupses"];
        if (!string.IsNullOrEmpty(usergroupses))
        {
            selectedGroupId = int.Parse(usergroupses);
        }
        List<Custgroup> cList = cg.GetModelList("");
        if (cList != null && cList.Count > 0)
        {
            foreach (Custgroup ccg in cList)
            {
                if (ccg.custgroupid == selectedGroupId)
                {
                    cgStr.Append("<option value=\"").Append(ccg.custgroupid).Append("\" selected>").Append(ccg.custgroupname).Append("</option>");
                }
                else
                {
                    cgStr.Append("<option value=\"").Append(ccg.custgroupid).Append("\" >").Append(ccg.custgroupname).Append("</option>");
                }
            }
        }
        return cgStr.ToString();
    }
    public string getInterfacegroupList(int smstype)
    {
        StringBuilder igStr = new StringBuilder();
        igStr.Append("<option value=\"\">全部</option>");
        InterfaceGroupBLL iBLL = new InterfaceGroupBLL();
        string where = "IsMms=0";
        int selectedGroupId = 0;
        smsinterfacegroup = Request["smsinterfacegroup"];
        mmsinterfacegroup = Request["mmsinterfacegroup"];
        vmsinterfacegroup = Request["vmsinterfacegroup"];
        if (!string.IsNullOrEmpty(smsinterfacegroup))
        {
            selectedGroupId = int.Parse(smsinterfacegroup);
        }
        if (smstype == 1)
        {
            where = "IsMms=1";
            if (!string.IsNullOrEmpty(mmsinterfacegroup))
            {
                selectedGroupId = int.Parse(mmsinterfacegroup);
            }
        }
        else if(smstype==2)
        {
            where = "IsMms=2";
            if (!string.IsNullOrEmpty(vmsinterfacegroup))
            {
                selectedGroupId = int.Parse(vmsinterfacegroup);
            }
        }
        Model.config config = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1)
        {
            where +=" and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + u.userid +") ";
        }
        List<InterfaceGroup> iList = iBLL.GetModelList(where);
        if (iList != null && iList.Count > 0)
        {
            foreach (InterfaceGroup ig in iList)
            {
                if (ig.interfaceGroupID == selectedGroupId)
                {
                    igStr.Append("<option value=\"").Append(ig.interfaceGroupID).Append("\" selected>").Append(ig.interfaceGroupName).Append("</option>");
                }
                else
                {
                    igStr.Append("<option value=\"").Append(ig.interfaceGroupID).Append("\" >").Append(ig.interfaceGroupName).Append("</option>");
                }
            }
        }
        return igStr.ToString();
    }
    public Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user model in ulist)
            {
                dic[model.userid] = model.realname;
            }
        }
        return dic;
    }
    /// <summary>
    /// 启用停用客户
    /// </summary>
    public void use(int flag)
    {
        string ids = Request["ids"];
        if (!string.IsNullOrEmpty(ids))
        {
            string[] ss = ids.Split(",".ToCharArray());
            if (ss != null && ss.Length > 0)
            {
                foreach (string s in ss)
                {
                    if (Common.DataValidate.IsNumber(s))
                    {
                        string sqlstr = "update tbl_user set isuse=" + flag + "  where userid=" + s + " ";
                        DbHelperSQL.ExecuteSql(sqlstr);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 删除客户
    /// </summary>
    public void deleteUser()
    {
        string ids=Request["ids"];
        if (!string.IsNullOrEmpty(ids))
        {
            string[] ss = ids.Split(",".ToCharArray());
            if (ss != null && ss.Length > 0)
            {
                foreach (string s in ss)
                {
                    if (Common.DataValidate.IsNumber(s))
                    {
                        delete(int.Parse(s));
                    }
                }
            }
        }
        Session["userinfo"] = new UserBLL().GetModel(u.userid);
    }
    /// <summary>
    /// 递归删除客户
    /// </summary>
    private void delete(int userid)
    {
        UserBLL userBLL = new UserBLL();
        Model.user user1 = new SQLServerDAL.UserDao().GetModel(userid);
        int smsBalance = user1.point - user1.isusedpoint;
        int mmsBalance = user1.mmspoint - user1.mmsisusedpoint;
        int vmsBalance = user1.Vmspoint - user1.Vmsisusedpoint;
        int optuserid = u.userid;
        Model.user operatorUser = new SQLServerDAL.UserDao().GetModel(optuserid);
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = user1.realname + "作废客户:" + user1.account + ";作废退回短信余额:" + smsBalance + ";作废退回彩信余额:" + mmsBalance + ";作废退回语音余额:" + vmsBalance;
        log.userid = u.userid;
        new LogBLL().Add(log);
        if (smsBalance < 0) smsBalance = 0;
        if (mmsBalance < 0) mmsBalance = 0;
        if (vmsBalance < 0) vmsBalance = 0;

        string optcompany = SqlText(u.company);
        string sqlstr;
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
          + (smsBalance) + "," + optuserid + "," + optuserid + ",'" + optcompany + "','删除返还短信','0'," + (operatorUser.point - operatorUser.isusedpoint + Math.Abs(smsBalance)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
           + (mmsBalance) + "," + optuserid + "," + optuserid + ",'" + optcompany + "','删除返还彩信','1'," + (operatorUser.mmspoint - operatorUser.mmsisusedpoint + Math.Abs(mmsBalance)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
           + (vmsBalance) + "," + optuserid + "," + optuserid + ",'" + optcompany + "','删除返还语音','2'," + (operatorUser.Vmspoint - operatorUser.Vmsisusedpoint + Math.Abs(vmsBalance)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
           + "-" + (smsBalance) + "," + user1.userid + "," + optuserid + ",'" + optcompany + "','删除扣除短信','0',0," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
           + "-" + (mmsBalance) + "," + user1.userid + "," + optuserid + ",'" + optcompany + "','删除扣除彩信','1',0," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values("
           + "-" + (vmsBalance) + "," + user1.userid + "," + optuserid + ",'" + optcompany + "','删除扣除语音','2',0," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sqlstr);
        sqlstr = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(smsBalance) + ",mmsremainpoint=mmsremainpoint+" + Math.Abs(mmsBalance) + ",vmsremainpoint=vmsremainpoint+" + Math.Abs(vmsBalance) + ",isusedpoint=isusedpoint-" + Math.Abs(smsBalance) + ",mmsisusedpoint=mmsisusedpoint-" + Math.Abs(mmsBalance) + ",vmsisusedpoint=vmsisusedpoint-" + Math.Abs(vmsBalance) + "  where userid=" + optuserid + " ";
        DbHelperSQL.ExecuteSql(sqlstr);


        sqlstr = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(smsBalance) + ",mmsremainpoint=mmsremainpoint-" + Math.Abs(mmsBalance) + ",vmsremainpoint=vmsremainpoint-" + Math.Abs(vmsBalance) + ",isusedpoint=isusedpoint+" + Math.Abs(smsBalance) + ",mmsisusedpoint=mmsisusedpoint+" + Math.Abs(mmsBalance) + ",vmsisusedpoint=vmsisusedpoint+" + Math.Abs(vmsBalance) + "  where userid=" + user1.userid + " ";
        DbHelperSQL.ExecuteSql(sqlstr);

        userBLL.Delete(userid);
        List<Model.user> uList = userBLL.GetModelList(" parentuserid=" + userid);
        if (uList != null && uList.Count > 0)
        {
            foreach (Model.user pModel in uList)
            {
                delete(pModel.userid);
            }
        }
    }
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    private string _pageStr = "";
    public string pageStr 
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    public System.Collections.IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }
}
