/*
 * Serves a page that edits which client menu entries one user is granted, stored as rows of
 * tbl_usermenu_client. On the first GET, Page_Load checks the session and the editing right, then
 * loads the target user from the userid query value. An action of edit or snycPower writes to the
 * table and ends the response. With no action, the user's current rows and the menus of levels 1
 * to 4 are loaded into properties for rendering. getmenu separately builds a flat checkbox list
 * from the same data.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;
using System.Text;
using System.Collections.Generic;

public partial class _userclientpower : Common.Base
{
    /// <summary>
    /// Backing fields for the public properties below, filled only by Page_Load on a non-postback
    /// request.
    /// </summary>
    private user _user;
    private List<usermenuclient> _usermenu;
    private List<menuclient> _thridMenuList;
    private List<menuclient> _firstMenuList;
    private List<menuclient> _secendMenuList;


    private user _userinfo;
    private List<menuclient> _fourthMenuList;

    /// <summary>
    /// Page_Load always overwrites this with the usertype query value, which may be null; edit()
    /// compares it with "5" to pick the return page.
    /// </summary>
    public string usertype = "4";

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request; a postback loads nothing.
        if (!IsPostBack)
        {
            object objUserInfo = Session["userinfo"];
            if (objUserInfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // The right is checked before the session user is copied into u, so a denied user gets
            // an alert and a redirect to Default.aspx.
            if (!checkright((int)EN_Rights.客户管理_编辑权限))
            {
                StringBuilder sbScript = new StringBuilder();

                sbScript.Append("<script language='javascript' defer>");
                sbScript.AppendFormat("alert('{0}');", "无访问权限");
                sbScript.AppendFormat("location.href='{0}'", "Default.aspx");
                sbScript.Append("</script>");

                Response.Write(sbScript.ToString());
                Response.End();
            }

            DataSecurity.ProcessRequest();

            u = (user)objUserInfo;

            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                // A non-numeric userid makes int.Parse throw; a missing one or an unknown user
                // sends the browser back to user.aspx.
                userinfo = new BLL.UserBLL().GetModel(int.Parse(Request["userid"]));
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
           
            usertype = Request["usertype"];
            string _action = Request["action"];

            // Both actions end the response, so the menu lists below are loaded only when no
            // action is given.
            if (!string.IsNullOrEmpty(_action) && _action.Equals("edit"))
            {
                edit();
            }
            else if (!string.IsNullOrEmpty(_action) && _action.Equals("snycPower"))
            {
                snycPower();
            }

            usermenuList = getUserListMenu();//用户原来的菜单

            firstMenuList = getFirstListMenu();//菜单的一级

            secendMenuList = getSecendListMenu();//菜单的二级

            thridMenuList = getThridListMenu();//菜单的三级
            fourthMenuList = getFourthListMenu();
            
        }
    }

    /// <summary>
    /// 得到某个用户的功能列表
    /// </summary>
    /// <returns></returns>
    public string getmenu(int userid)
    {
        UserBLL userdal = new UserBLL();

        string str = " ";

        List<menuclient> menulist = userdal.GetMenuclientList(""); //功能菜单列表
        if (menulist == null || menulist.Count == 0)
        {
            return "暂无信息";
        }
        //得到当前用户的功能菜单列表
        int requestUserId;
        // The user id comes from the query string rather than from the argument; if it fails to
        // parse, requestUserId is 0.
        int.TryParse(Request["userid"], out requestUserId);
        List<usermenuclient> usermenulist = userdal.GetMenuUserclientList(" userid=" + requestUserId);
        if (usermenulist == null)
        {
            usermenulist = new List<usermenuclient>();
        }

        int k = 1;
        bool isGranted;

        foreach (menuclient mm in menulist)
        {
            isGranted = false;
            foreach (usermenuclient m in usermenulist)
            {
                // Ids are compared as strings, so the two menuid types need not match; the loop
                // keeps scanning after a match.
                if (m.menuid + "" == mm.menuid.ToString())
                {
                    isGranted = true;
                }
            }
            if (isGranted)
            {
                str = str + "<div style='width:130px;float:left;'><input name='interfaceid' type='checkbox' checked='checked' value=\"" + mm.menuid +
                "\">" + mm.menuname + "</div>";
            }
            else
            {
                str = str + "<div style='width:130px;float:left;'><input name='interfaceid' type='checkbox' value=\"" + mm.menuid +
                   "\">" + mm.menuname + "</div>";
            }

            // k counts the items output so far, so a line break follows the 5th, 10th and later
            // multiples; 12 menus give breaks after the 5th and the 10th.
            if (k % 5 == 0)
            {
                str += "<br />";
            }

            k++;

        }
        return str;

    }

    /// <summary>
    /// 编辑
    /// </summary>
    public void edit()
    {
        UserBLL userbll = new UserBLL();

        // menuid is a comma-separated list of the checked boxes. All of the user's rows are
        // deleted first and then each element is inserted, duplicates included. An empty or
        // missing value just clears every right.
        if (!string.IsNullOrEmpty(Request["menuid"]))
        {
            string[] matrix = Request["menuid"].Split(",".ToCharArray());
            userbll.DeleteInterface("delete from tbl_usermenu_client where userid=" + userinfo.userid);
            //重新插入
            if (matrix != null && matrix.Length > 0)
            {
                foreach (string a in matrix)
                {
                    userbll.AddMenuclient(userinfo.userid + "",a);
                }
            }
        }
        else
        {
            userbll.DeleteInterface("delete from tbl_usermenu_client where userid=" + userinfo.userid);
        }

        string url = "user.aspx";
        // Only usertype "5" returns to subuser.aspx; every other value, null included, returns to
        // user.aspx.
        if (!string.IsNullOrEmpty(usertype) && usertype == "5")
        {
            url = "subuser.aspx";
        }
        Response.Write("<script type='text/javascript'>alert('编辑用户权限成功');location.href='" + url + "';</script>");
        Response.End();
    }

    /// <summary>
    /// 同步
    /// </summary>
    public void snycPower()
    {
        UserBLL userbll = new UserBLL();

        // Clears the rights of every other user of the same usertype, leaving out this user and
        // user id 10; the insert below then copies this user's rows to those same users. It runs
        // against tbl_usermenu_client, the table that edit() writes
        // and the tree reads.
        userbll.ExecuteSql("delete from tbl_usermenu_client where userid in (select userid from tbl_user where usertype="
            + userinfo.usertype + " and userid<>10 and userid<>" + userinfo.userid + ")");

        //同类型的其他用户 插入该用户的权限
        userbll.ExecuteSql("insert into tbl_usermenu_client(userid,menuid) select b.userid,a.menuid from tbl_usermenu_client a,tbl_user b where a.userid="
            + userinfo.userid + " and  b.usertype=" + userinfo.usertype + " and b.userid<>" + userinfo.userid + " and b.userid<>10"
            );

        // Unlike edit(), this always returns to user.aspx, whatever the usertype.
        Response.Write("<script type='text/javascript'>alert('同步权限成功');location.href='user.aspx';</script>");
        Response.End();
    }

    /// <summary>
    ///得到一级的菜单
    /// </summary>
    /// <returns></returns>
    public List<menuclient> getFirstListMenu()
    {
        UserBLL userdal = new UserBLL();

        // The argument is a filter on menulevel; getmenu passes an empty filter to get every menu.
        List<menuclient> menulist = userdal.GetMenuclientList(" menulevel=1 ");

        return menulist;
    }

    /// <summary>
    ///得到2级的菜单
    /// </summary>
    /// <returns></returns>
    public List<menuclient> getSecendListMenu()
    {
        UserBLL userdal = new UserBLL();

        List<menuclient> menulist = userdal.GetMenuclientList(" menulevel=2 ");

        return menulist;
    }

    /// <summary>
    ///得到三级的菜单
    /// </summary>
    /// <returns></returns>
    public List<menuclient> getThridListMenu()
    {
        UserBLL userdal = new UserBLL();

        List<menuclient> menulist = userdal.GetMenuclientList(" menulevel=3 ");

        return menulist;
    }

    /// <summary>
    ///得到4级的菜单
    /// </summary>
    /// <returns></returns>
    public List<menuclient> getFourthListMenu()
    {
        UserBLL userdal = new UserBLL();

        List<menuclient> menulist = userdal.GetMenuclientList(" menulevel=4 ");

        return menulist;
    }


    /// <summary>
    ///得到该用户的菜单
    /// </summary>
    /// <returns></returns>
    public List<usermenuclient> getUserListMenu()
    {
        UserBLL userdal = new UserBLL();

        int requestUserId;
        int.TryParse(Request["userid"], out requestUserId);
        // An unparsable userid gives 0, so the query asks for the rows of user id 0.
        List<usermenuclient> menulist = userdal.GetMenuUserclientList(" userid=" + requestUserId);

        return menulist;
    }


    /// <summary>
    /// The session user, set after the rights check; nothing in this class reads it afterwards.
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public List<usermenuclient> usermenuList
    {
        get { return _usermenu; }
        set { _usermenu = value; }
    }
    public List<menuclient> thridMenuList
    {
        get { return _thridMenuList; }
        set { _thridMenuList = value; }
    }
    public List<menuclient> firstMenuList
    {
        get { return _firstMenuList; }
        set { _firstMenuList = value; }
    }
    public List<menuclient> secendMenuList
    {
        get { return _secendMenuList; }
        set { _secendMenuList = value; }
    }
    /// <summary>
    /// The user being edited, loaded from the userid query value. edit() and snycPower() use its
    /// userid and usertype.
    /// </summary>
    public user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }
    public List<menuclient> fourthMenuList
    {
        get { return _fourthMenuList; }
        set { _fourthMenuList = value; }
    }
}
