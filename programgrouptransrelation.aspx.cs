/*
 * Moves every customer of one package group into another group and rebuilds their package
 * assignments. Page_Load checks the session and access right, then reads packageGroupId. With
 * action "edit" it runs edit, which reassigns the customers, clears and re-adds package rows for
 * the target group, writes a log row and returns an alert-and-redirect script. With action
 * "tranto" it loads the group name, a select list of the other groups and the current customer
 * accounts, so the page can show the move form. The values pass between methods through the page
 * properties.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using System.Collections.Generic;
using BLL;
using System.Text;

public partial class _programgrouptransRelation : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private user _user;
    private InterfaceGroup _interfaceGroup;
    private int _IsMms;
    private int _packageGroupId;
    private String _packageGroupIds;
    private String _packageGroupName;

protected void Page_Load(object sender, EventArgs e)
    {
        #region 用户验证
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            // With no user in the session, the request is handed to session.aspx before any group
            // data is read.
            Server.Transfer("session.aspx");
            Response.End();
        }
        // A user lacking this right gets a script that shows an alert and sends the top window to
        // Default.aspx, and the response stops.
        if (!checkright(300106))//判断权限
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", "无访问权限");
            str.AppendFormat("top.location.href='{0}'", "Default.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        // This must be set before edit runs, because edit reads the realname and userid of u for
        // the log row.
        u = (user)userinfo;
        #endregion

        String action = Request["action"];
        // This parse runs for every request, so a missing or non-numeric packageGroupId throws
        // before either action is reached.
        packageGroupId = Int32.Parse(Request["packageGroupId"]);
        if (!String.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            // edit ends the response, so an "edit" request never reaches the tranto branch.
            edit();
        }
        if (!String.IsNullOrEmpty(action) && action.Equals("tranto"))
        {
            inits(packageGroupId);
            // ViewState carries the ready-made select HTML and the account text to the page
            // markup.
            this.ViewState["otherinter"] = getothers(packageGroupId);
            this.ViewState["userlist"] = getusers(packageGroupId);
        }
    }

    public void inits(int packageGroupId)
    {
        TblPackagegroupBLL packageGroupBLL=new TblPackagegroupBLL();
        TblPackagegroup packageGroup = packageGroupBLL.GetModel(packageGroupId);
        packageGroupName = packageGroup.packageGroupName;
    }

    public string getothers(int packageGroupId)
    {
        TblPackagegroupBLL packageGroupBLL = new TblPackagegroupBLL();
        // The current group is left out of the list, so it cannot be picked as its own target.
        List<TblPackagegroup> packageGroups = packageGroupBLL.GetModelList(" packageGroupId<>" + packageGroupId);
        string str = "<select name='packageGroupIds'><option value=''>--请选择--</option>";
        if (packageGroups != null && packageGroups.Count > 0)
        {
            foreach (TblPackagegroup packageGroup in packageGroups)
            {
                str += "<option value='" + packageGroup.packageGroupId + "'>" + HttpUtility.HtmlEncode(packageGroup.packageGroupName) + "</option>";
            }
        }
        str+="</select>";
        return str;
    }

    /// <summary>
    /// Returns each account followed by CRLF, or an empty string when the group has no customers.
    /// edit treats a non-empty result as proof that the group has customers.
    /// </summary>
    public string getusers(int packageGroupId)
    {
        UserBLL userBLL=new UserBLL();
        List<user>users= userBLL.GetModelList(" packageGroupId="+packageGroupId);
        StringBuilder str = new StringBuilder();
        str.Append("");
        if (users != null && users.Count > 0)
        {
            foreach (user us in users)
            {
                str.Append(us.account).Append("\r\n");
            }
        }
        return str.ToString();
    }

    public void edit()
    {
        String result = "未设置客户通道组";
        // For example, a source group 5 with no customers keeps the default failure message, and
        // only the log row and the alert follow.
        if (!String.IsNullOrEmpty(Request["packageGroupId"]) && !String.IsNullOrEmpty(getusers(Int32.Parse(Request["packageGroupId"]))))
        {
            packageGroupId = Int32.Parse(Request["packageGroupId"]);
            if (!String.IsNullOrEmpty(Request["packageGroupIds"]))
            {
                // The value is parsed and turned back into text, so a non-numeric value throws
                // before any update runs.
                packageGroupIds = Int32.Parse(Request["packageGroupIds"]).ToString();
                // After this update the source group has no customers, and the target group holds
                // both its earlier customers and the moved ones.
                String sql = "update tbl_user set packageGroupId=" + packageGroupIds + " where packageGroupId=" + packageGroupId;
                DbHelperSQL.ExecuteSql(sql);
                // The delete and add steps select customers by the target group id, so they must
                // run after the update above.
                deluserpackageGroupId(packageGroupIds, IsMms);
                adduserpackageGroupId(packageGroupIds, IsMms);
                result = "客户通道组设置通道信息成功";
            }

        }
        //结束
        Model.Log log = new Model.Log();
        // A log row is written whether the move succeeded or not.
        log.ip = Utils.GetIp();
        log.content = u.realname + result;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' defer>");
        str.AppendFormat("alert('{0}');", result);
        // The return query string arrives with "rw10" standing for "=" and "lornenix" for "&", and
        // is restored before building the redirect; a missing cylaniastr throws here after the
        // log row is already written.
        str.Append("parent.locationframehref('programgroup.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');");
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }

    private void deluserpackageGroupId(String packageGroupIds, int IsMms)
    {
        UserBLL userBLL = new UserBLL();
        // Clears all package assignments of every customer now in the target group, including
        // customers that were already there before the move, so their rows are rebuilt too.
        userBLL.DeleteInterface("delete from tbl_userpackage where userid in (select userid from tbl_user where packageGroupId=" + packageGroupIds + ") ");
    }

    public void adduserpackageGroupId(String packageGroupIds, int IsMms)
    {
        UserBLL userBLL = new UserBLL();
        TblPackagegroupBLL packageGroupBLL = new TblPackagegroupBLL();
        // Only the relations of the target group are used, so customers receive that group's
        // packages, each with the relation's own ismms value.
        List<TblPackagerelation> packageRelation = packageGroupBLL.GetRelationModelList(Int32.Parse(packageGroupIds));
        List<user> users = userBLL.GetModelList(" packageGroupId=" + packageGroupIds);
        if (packageRelation != null && packageRelation.Count > 0 && users != null && users.Count > 0)
        {
            foreach (TblPackagerelation relation in packageRelation)
            {
                foreach (user us in users)
                {
                    // One row is added per customer per relation of the target group; with no
                    // relations or no customers, nothing is added and the customers are left
                    // without package rows.
                    userBLL.AddPackages("" + us.userid, "" + relation.packageId, "" + relation.ismms);
                }
            }
        }
    }

    public user u
    {
        set { _user = value; }
        get { return _user; }
    }
    public InterfaceGroup interfaceGroup
    {
        set { _interfaceGroup = value; }
        get { return _interfaceGroup; }
    }

    public int IsMms
    {
        set { _IsMms = value; }
        get { return _IsMms; }
    }
    public int packageGroupId
    {
        set { _packageGroupId = value; }
        get { return _packageGroupId; }
    }
    public String packageGroupIds
    {
        set { _packageGroupIds = value; }
        get { return _packageGroupIds; }
    }
    public String packageGroupName
    {
        set { _packageGroupName = value; }
        get { return _packageGroupName; }
    }
}
