/*
 * Serves a page that shows packages as checkboxes for one package group and saves the checked set.
 * Page_Load turns away requests with no session user or without right 300103, reads
 * packageGroupId, and calls edit when action is edit. getPackage renders the checkboxes for one
 * package type and pre-checks those already related to the group. edit replaces the group's
 * relation rows and rewrites or clears the package rows of the users the group lookup returns. It
 * then logs the change and answers with a script that alerts and moves the parent frame, ending
 * the response.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;
using Model;

public partial class _programgroupRelation : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private user _user;
    private Model.TblPackagegroup _interfaceGroup;
    /// <summary>
    /// Passed unchanged to the group's user lookup and stored with each user package row.
    /// </summary>
    private int _IsMms;
    private int _packageGroupId; //套餐组id    

    public user u
    {
        set { _user = value; }
        get { return _user; }
    }
    public Model.TblPackagegroup interfaceGroup
    {
        get { return _interfaceGroup; }
        set { _interfaceGroup = value; }
    }
    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }
    public int packageGroupId
    {
        get { return _packageGroupId; }
        set { _packageGroupId = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //判断登录超时
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without right 300103 the response is a script that alerts and sends the top window to
        // Default.aspx, and Response.End stops processing there.
        if (!checkright(300103))
        {
            StringBuilder sbJS = new StringBuilder();
            sbJS.Append("<script language='javascript' defer>");
            sbJS.AppendFormat("alert('{0}');", "无访问权限");
            sbJS.AppendFormat("top.location.href='{0}'", "Default.aspx");
            sbJS.Append("</script>");
            Response.Write(sbJS.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)obj;
        string str = Request["action"];
        // Parsed on every request, not only on edits, so a missing or non-numeric packageGroupId
        // throws before getPackage or edit can run.
        packageGroupId = int.Parse(Request["packageGroupId"]);
        if (!string.IsNullOrEmpty(str) && str.Equals("edit"))
        {
            edit();
        }
    }
    /// <summary>
    /// 获取套餐
    /// </summary>    
    /// <returns></returns>
    public string getPackage(int packagetype)
    {
        BLL.PackageBLL pBll = new BLL.PackageBLL();
        BLL.TblPackagegroupBLL blpBll = new BLL.TblPackagegroupBLL();
        // Starts as a single space, so a non-empty result begins with it before the first
        // checkbox.
        string IsRelationPackage = " ";//获取与指定的套餐是否相关联       
        //获取套餐类型
        System.Collections.Generic.List<Model.package> packageList = pBll.GetModelList(" packagetype=" + packagetype);
        if (packageList == null || packageList.Count == 0)
        {
            return "暂无套餐";
        }
        System.Collections.Generic.List<Model.TblPackagerelation> pList = blpBll.GetRelationModelList(packageGroupId);//查询与组有关联的套餐
        // Used as a set of package ids related to the group; the indexer assignment lets duplicate
        // relation rows collapse instead of throwing as Add would.
        Dictionary<int, int> InterfaceRelation = new Dictionary<int, int>();//定义 Dictionary对象

        if (pList != null && pList.Count > 0)
        {
            foreach (TblPackagerelation _interface in pList)
            {
                InterfaceRelation[_interface.packageId] = _interface.packageId;
            }
            pList = new System.Collections.Generic.List<Model.TblPackagerelation>();
        }

        int _count = 1;
        if (packageList != null && packageList.Count > 0)
        {
            foreach (package _in in packageList)
            {
                bool isInterfaceRelation = false;
                if (InterfaceRelation.ContainsKey(_in.id))
                {
                    isInterfaceRelation = true;
                }
                if (isInterfaceRelation)
                {
                    IsRelationPackage = IsRelationPackage + "<input name='packageID' type='checkbox' checked='checked' value=\"" + _in.id + "\">" + HttpUtility.HtmlEncode(_in.packageinfo) + "&nbsp;&nbsp;";
                }
                else
                {
                    IsRelationPackage = IsRelationPackage + "<input name='packageID' type='checkbox' value=\"" + _in.id + "\">" + HttpUtility.HtmlEncode(_in.packageinfo) + "&nbsp;&nbsp;";
                }
                // Inserts a line break after every fourth checkbox: with six packages, _count is 4
                // at the fourth, so <br /> follows it and the last two share the next line.
                if (_count % 4 == 0)
                {
                    IsRelationPackage += "<br />";
                }
                _count++;
            }
        }
        else
        {
            IsRelationPackage = "暂无套餐";
        }
        return IsRelationPackage;

    }

    public void edit()
    {
        if (!string.IsNullOrEmpty(Request["packageID"]))
        {
            // Checkboxes sharing the name packageID post their checked values as one comma-joined
            // string, so "3,7" becomes {"3","7"}.
            string[] packages = Request["packageID"].Split(",".ToCharArray());
            setpackagesRelation(packages, int.Parse(Request["packageGroupId"]), IsMms);

        }
        else//为空是删除
        {
            BLL.TblPackagegroupBLL blpBll = new BLL.TblPackagegroupBLL();
            // With nothing checked, the group loses all its relations and each related user's
            // package rows are removed rather than rewritten.
            blpBll.DeleteRelations(packageGroupId);//删除所有关联套餐
            System.Collections.Generic.List<user> userlist = blpBll.GetRelationUserList(packageGroupId, IsMms);
            if (userlist != null && userlist.Count > 0)//获取所有套餐到套餐组的用户ID
            {
                foreach (user _u in userlist)
                {
                    deluserpackage(_u.userid, IsMms);//删除用户与套餐关联
                }
            }
        }
        // Reached by both branches, after the relation changes have run.
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = u.realname + "套餐组设置套餐信息成功";
        log.userid = u.userid;
        BLL.LogBLL bllLog = new BLL.LogBLL();
        bllLog.Add(log);//记录操作日志

        // The return query string travels in "cylaniastr" with "rw10" standing for "=" and
        // "lornenix" for "&", so "pagerw102lornenixkeyrw10a" becomes "page=2&key=a" before it is
        // encoded for the script literal.
        WriteJs("alert('套餐组设置套餐信息成功');parent.locationframehref('programgroup.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');");


    }
    /// <summary>
    /// Deletes before adding, so the saved relations equal exactly the posted ids. Each id goes
    /// through int.Parse, so a non-numeric value throws partway through, after the delete has
    /// already run. Every user the lookup returns then gets the same id list as package rows.
    /// </summary>
    private void setpackagesRelation(string[] packages, int packageGroupId, int IsMms)
    {
        BLL.TblPackagegroupBLL blpBll = new BLL.TblPackagegroupBLL();
        blpBll.DeleteRelations(packageGroupId);//删除所有关联套餐
        foreach (string _interfaceid in packages)
        {
            TblPackagerelation _intr = new TblPackagerelation();
            _intr.packageId = int.Parse(_interfaceid);
            _intr.packageGroupId = packageGroupId;
            blpBll.AddRelation(_intr);//添加新的关联套餐
        }
        System.Collections.Generic.List<user> userlist = blpBll.GetRelationUserList(packageGroupId, IsMms);
        if (userlist != null && userlist.Count > 0)//获取所有套餐到套餐组的用户ID
        {
            foreach (user u in userlist)
            {
                setPackages(packages, u.userid, IsMms);//关联套餐到对应的用户
            }
        }
    }
    private void setPackages(string[] interfaces, int userid, int IsMms)
    {
        BLL.UserBLL userBll = new BLL.UserBLL();
        // Removes every tbl_userpackage row for the user, not only rows that came from this group,
        // and then adds one row per posted id.
        userBll.ExecuteSql("delete from tbl_userpackage where userid=" + userid);
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string interfceid in interfaces)
            {
                userBll.AddPackages(userid.ToString(), interfceid, IsMms.ToString());
            }
        }

    }


    private void deluserpackage(int userid, int IsMms)
    {
        BLL.UserBLL userBll = new BLL.UserBLL();
        // Clears all of the user's tbl_userpackage rows in one statement.
        userBll.DeleteInterface("delete from tbl_userpackage where userid=" + userid);

    }

    /// <summary>
    /// Wraps the script in a script tag and ends the response, so nothing after a call runs and the
    /// page markup is not rendered.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbJS = new StringBuilder();
        sbJS.Append("<script language='javascript' type='text/javascript'>");
        sbJS.AppendFormat(jsContent);
        sbJS.Append("</script>");
        Response.Write(sbJS.ToString());
        Response.End();
    }

}
