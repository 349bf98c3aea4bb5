/*
 * Renders the detail page for one user picked by the userid query value, plus HTML fragments for
 * the page's form controls. On the first request Page_Load takes the signed-in user from session
 * into u and loads the viewed user into userinfo. It stops with an alert if isOwnUser rejects that
 * user, then either builds the image list or, for action=delimg, deletes the user's image files
 * and reloads the page. The get* helpers return option lists, checkbox rows and select elements
 * that mark entries already tied to a user. getInterface and getPackage read Request["userid"]
 * again instead of using userinfo, and getInterface also needs u to be set.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections.Generic;
using Model;
using BLL;
using Common;
public partial class _usershow :Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set only in Page_Load on a first (non-postback) request.
    /// </summary>
    private Model.user _user;
    private Model.user _userinfo;
    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    /// <summary>
    /// Returns option tags for every custgroup ordered by id, with the one whose id equals
    /// cusgroupid selected; returns an empty string when there are no groups.
    /// </summary>
    public string getCustomGroup(int cusgroupid)
    {
        StringBuilder sb = new StringBuilder();
        BLL.CustgroupBLL gbll = new CustgroupBLL();
        List<Custgroup> customgrouplist = gbll.GetModelList(" 1=1 order by custgroupid asc");
        if (customgrouplist != null && customgrouplist.Count > 0) {
            foreach (Model.Custgroup group in customgrouplist) {
                if (group.custgroupid == cusgroupid) {
                    sb.Append("<option value=\"").Append(group.custgroupid).Append("\" selected=\"selected\">").Append(group.custgroupname).Append("</option>");
                } else {
                    sb.Append("<option value=\"").Append(group.custgroupid).Append("\">").Append(group.custgroupname).Append("</option>");
                }
            }
        }
        return sb.ToString();
    }

    public string getInterface(int interfacetype, int IsMms)
    {
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        string ret = " ";
        // Base filter on channel type and MMS flag; the values are joined into the SQL text as
        // integers.
        string _sql = " interfacetype=" + interfacetype + " and IsMms=" + IsMms;
        // 判断当前用户 根据权限
        Model.config config = base.getConfigInfo();
        // Only users other than the admin constant are narrowed, and only when the config flag
        // setuseagents is 1: they see just the interfaces granted to them in tbl_right.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1) {
            _sql += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = bll.GetList(_sql);
        if (ds == null || ds.Tables.Count == 0) {
            return "暂无接口";
        }
        BLL.UserBLL ubll = new UserBLL();
        int curUserId;
        // A missing or non-numeric userid leaves curUserId at 0, so the lookup finds no
        // assignments and every box is left unchecked.
        int.TryParse(Request["userid"], out curUserId);
        List<Model.userinterface> list = ubll.GetInterfaceList(" userid=" + curUserId);
        if (list == null) {
            list = new List<userinterface>();
        }
        int index = 1;
        foreach (DataRow dr in ds.Tables[0].Rows) {
            bool isCheck = false;
            // An interface is ticked when any of the viewed user's assignments has the same id,
            // compared as strings.
            foreach (Model.userinterface ui in list) {
                if (ui.interfaceid.ToString() == dr["interfaceid"].ToString()) {
                    isCheck = true;
                }
            }
            if (isCheck) {
                ret += "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            } else {
                ret += "<input name='interfaceid' type='checkbox' value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
            }
            // Puts a line break after every fifth checkbox; with 7 interfaces the break follows
            // the 5th, and the last two sit on a second row.
            if (index % 5 == 0) {
                ret += "<br />";
            }
            index++;
        }
        // The result starts with a single space even when rows were added.
        return ret;
    }

    // 获取套餐
    public string getPackage(int packagetype)
    {
        BLL.PackageBLL bll = new BLL.PackageBLL();
        BLL.TblPackagegroupBLL blltpg = new BLL.TblPackagegroupBLL();
        string ret = " ";
        // Returns the "none" message when no package of this type exists.
        List<Model.package> list = bll.GetModelList(" packagetype=" + packagetype);
        if (list == null || list.Count == 0) {
            return "暂无套餐";
        }
        // 获得已经配置的套餐
        BLL.UserBLL ubll = new UserBLL();
        int curUserId;
        int.TryParse(Request["userid"], out curUserId);
        List<Model.TblUserpackage> alreadyPackagelist = ubll.GetPackagesList(" userid=" + curUserId);
        // Acts as a set of package ids already assigned to the viewed user; duplicate rows just
        // overwrite the same key.
        Dictionary<int, int> alreadyPackagedict = new Dictionary<int, int>();
        if (alreadyPackagelist != null && alreadyPackagelist.Count > 0) {
            foreach (Model.TblUserpackage pak in alreadyPackagelist) {
                alreadyPackagedict[pak.packageid] = pak.packageid;
            }
        }

        int index = 1;
        if (list != null && list.Count > 0) {
            foreach (Model.package pak in list) {
                bool isCheck = false;
                // 判断已经被选中的套餐
                if (alreadyPackagedict.ContainsKey(pak.id)) {
                    isCheck = true;
                }
                if (isCheck) {
                    ret += "<input name='packageID' type='checkbox' checked='checked' value=\"" + pak.id + "\">" + pak.packageinfo + "&nbsp;&nbsp;";
                } else {
                    ret += "<input name='packageID' type='checkbox' value=\"" + pak.id + "\">" + pak.packageinfo + "&nbsp;&nbsp;";
                }
                // Same five-per-row wrapping as getInterface.
                if (index % 5 == 0) {
                    ret += "<br />";
                }
                index++;
            }
        } else {
            return "暂无套餐";
        }
        return ret;
    }

    //获取通道组名称
    public string GetInterfaceGroupName(int interfaceGroupId)
    {
        BLL.UserBLL bll = new BLL.UserBLL();
        return bll.GetInterfaceGroupName(interfaceGroupId);
    }
    //获取套餐的名称
    public string GetPackagesGroupName(int packageGroupId)
    {
        BLL.TblPackagegroupBLL bll = new BLL.TblPackagegroupBLL();
        // An unknown id gives an empty string instead of a null name.
        TblPackagegroup pg = bll.GetModel(packageGroupId);
        if (pg == null) {
            return "";
        }
        return pg.packageGroupName;
    }

    public string getUser(int usertype, int userid)
    {
        // Users of the given type plus those with usertype 0 are offered.
        string _sql = " (usertype=" + usertype + " or usertype=0) ";
        BLL.UserBLL bll = new BLL.UserBLL();
        string ret = "";
        DataSet ds = bll.GetList(_sql);
        if (ds == null || ds.Tables.Count == 0) {
            return "<option value=''>暂无业务员</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows) {
            string tmp_userid = dr["userid"].ToString();
            // The option whose userid matches the argument is preselected; real names are
            // HTML-encoded.
            if (userid.ToString() == tmp_userid) {
                ret += "<option value=\"" + dr["userid"].ToString() + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            } else {
                ret += "<option value=\"" + dr["userid"].ToString() + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
        }
        return ret;
    }

    // 获取通道组
    public string getInterfacesGroups(int IsMms, string selectids, int userinterface)
    {
        BLL.InterfaceGroupBLL bll = new InterfaceGroupBLL();
        // An empty list yields a select holding only a placeholder that asks for groups to be
        // configured first.
        List<Model.InterfaceGroup> list = bll.GetModelList(" IsMms=" + IsMms);
        StringBuilder sbr = new StringBuilder();
        // selectids becomes the select's name attribute, so it decides the form field name on
        // post.
        sbr.Append("<select name='").Append(selectids).Append("'>");
        if (list == null || list.Count == 0) {
            sbr.Append("<option value=''>--请先配置通道组--</option>");
        } else {
            // The leading empty-value option lets the form post no group.
            sbr.Append("<option value=''>--请选择--</option>");
            foreach (Model.InterfaceGroup group in list) {
                sbr.Append("<option ");
                // Preselects the group matching userinterface; if no id matches, the empty
                // placeholder stays first.
                if (group.interfaceGroupID == userinterface) {
                    sbr.Append(" selected='selected' ");
                }
                sbr.Append("value='").Append(group.interfaceGroupID).Append("'>").Append(group.interfaceGroupName).Append("</option>");
            }
        }
        sbr.Append("</select>");
        return sbr.ToString();
    }

    /// <summary>
    /// 当前用户对象
    /// </summary>
    public new Model.user u {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// 当前查看的用户对象
    /// </summary>
    public Model.user userinfo {
        get { return _userinfo; }
        set { _userinfo = value; }
    }
    /// <summary>
    /// HTML
    /// </summary>
    public string ImgUnfoHtml { get; set; }


    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens only on the first request; postbacks leave u and userinfo unset.
        if (!IsPostBack) {
            object obj = Session["userinfo"];
            if (obj == null) {
                // With no session user the request goes to session.aspx before anything else runs.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();//进行安全校验

            // Set before any helper runs, because getInterface reads u.userid.
            u = (Model.user)obj;
            this.IsSms = this.Session["isSms"].ToString();
            this.IsMms = this.Session["isMms"].ToString();
            this.IsVms = this.Session["isVms"].ToString();

            BLL.UserBLL bll = new UserBLL();
            if (!string.IsNullOrEmpty(Request["userid"])) {
                // int.Parse throws if userid is present but not numeric; an unknown id sends the
                // browser back to user.aspx.
                userinfo = bll.GetModel(int.Parse(Request["userid"]));
                if (userinfo == null) {
                    Response.Redirect("user.aspx");
                    Response.End();
                }
                // Viewing is refused when isOwnUser returns false for this user id.
                if (!isOwnUser(userinfo.userid)) {
                    Response.Write(@"<script type='text/javascript'>alert('无访问权限');history.go(-1);</script>");
                    Response.End();
                    return;
                }
                string action = Request["action"];
                if (string.IsNullOrEmpty(action)) {
                    // 显示图片
                    this.ImgUnfoHtml = " ";
                    if (!string.IsNullOrEmpty(userinfo.ImgInfo)) {
                        // ImgInfo holds image paths separated by semicolons; empty pieces, as
                        // after a trailing semicolon, are skipped.
                        string[] imgurls = userinfo.ImgInfo.Split(";".ToCharArray());
                        foreach (string img in imgurls) {
                            if (!string.IsNullOrEmpty(img)) {
                                ImgUnfoHtml += "<p><a href=\"" + img + "\" target=\"_blank\"><img src='" + img + "' alt='点击查看原图' /></a></p>";
                            }
                        }
                    }

                } else if (action == "delimg") { // 清除图片
                    // Stored paths start with upfiles/, so that prefix is removed and the rest
                    // joined to this mapped folder; "upfiles/a.jpg" becomes the a.jpg file in it.
                    string path = Server.MapPath("upfiles/");
                    userinfo = bll.GetModel(int.Parse(Request["userid"]));
                    if (!string.IsNullOrEmpty(userinfo.ImgInfo)) {
                        string[] imgurls = userinfo.ImgInfo.Split(";".ToCharArray());
                        foreach (string img in imgurls) {
                            if (!string.IsNullOrEmpty(img)) {
                                // Missing files are skipped, so a path with no file on disk does
                                // not stop the loop.
                                if (System.IO.File.Exists(path + (img.Replace("upfiles/", "")))) {
                                    System.IO.File.Delete(path + (img.Replace("upfiles/", "")));
                                }
                            }

                        }
                    }
                    // 清空数据库中的图片地址
                    bll.UpdateImgInfo("", Request["userid"]);

                    // 刷新当前页面
                    Response.Redirect("usershow.aspx?userid=" + Request["userid"]);
                    // The redirect reloads the page without the action, so a browser refresh does
                    // not repeat the delete.
                    Response.End();
                }
            } else {
                Response.Redirect("user.aspx");
                Response.End();
            }
        }
    }
}
