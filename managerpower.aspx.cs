/*
 * Lets a user edit which menu entries another user, given by the userid request value, may access.
 * On the first request it checks the session and permission 604, then loads that target user. It
 * then runs an optional edit or sync action, and both of those end the response. Otherwise it
 * loads the session user's menus by level and the target's assignments, and getmenu renders them
 * as checkboxes. Assignments are rows of tbl_usermenu pairing a userid with a menuid.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BLL;
using Model;

public partial class _managerpower : Common.Base
{
    /// <summary>
    /// The session user, set in Page_Load; the level queries and the edit filter are built from its
    /// userid.
    /// </summary>
    private user _user;
    private List<usermenu> _usermenu;
    private List<menu> _thridMenuList;
    private List<menu> _firstMenuList;
    private List<menu> _secendMenuList;
    /// <summary>
    /// The user whose permissions are being edited or copied, loaded from the userid request value.
    /// </summary>
    private user _userinfo;
    private List<menu> _fourthMenuList;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything below runs only on the first GET, so a postback reloads none of the lists.
        if (!IsPostBack)
        {
            object session = Session["userinfo"];
            if (session == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // If checkright fails, an alert script sends the browser to Default.aspx and
            // Response.End stops the page before any data is read.
            if (!checkright(604))
            {
                StringBuilder script = new StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                Response.Write(script.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (user)session;
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                // A non-numeric userid makes int.Parse throw here, and an unknown id returns null
                // and redirects back to manager.aspx.
                userinfo = new UserBLL().GetModel(int.Parse(Request["userid"]));
                if (userinfo == null)
                {
                    Response.Redirect("manager.aspx");
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("manager.aspx");
                Response.End();
            }
            // Both actions write their own script and end the response, so the list loading that
            // follows only runs when no known action is given.
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
            else if (!string.IsNullOrEmpty(action) && action.Equals("snycPower"))
            {
                snycPower();
            }
            // The level lists are filtered by the session user u, while usermenuList is filtered
            // by the target userid from the request.
            usermenuList = getUserListMenu();
            secendMenuList = getSecendListMenu();
            firstMenuList = getFirstListMenu();
            thridMenuList = getThridListMenu();
            fourthMenuList = getFourthListMenu();
        }
    }

    public List<menu> getFirstListMenu()
    {
        UserBLL bll = new UserBLL();
        // Level-1 menus assigned to the session user; the three methods below differ only in
        // menulevel.
        return bll.GetMenuList(" menulevel=1 and menuid in(select menuid from tbl_usermenu where userid=" + u.userid + ")");
    }

    public List<menu> getSecendListMenu()
    {
        UserBLL bll = new UserBLL();
        return bll.GetMenuList(" menulevel=2 and menuid in(select menuid from tbl_usermenu where userid=" + u.userid + ")");
    }

    public List<menu> getThridListMenu()
    {
        UserBLL bll = new UserBLL();
        return bll.GetMenuList(" menulevel=3 and menuid in(select menuid from tbl_usermenu where userid=" + u.userid + ")");
    }

    public List<menu> getFourthListMenu()
    {
        UserBLL bll = new UserBLL();
        return bll.GetMenuList(" menulevel=4 and menuid in(select menuid from tbl_usermenu where userid=" + u.userid + ")");
    }

    public List<usermenu> getUserListMenu()
    {
        UserBLL bll = new UserBLL();
        int requestUserId;
        // TryParse leaves 0 when userid is missing or not a number, so the query becomes userid=0.
        int.TryParse(Request["userid"], out requestUserId);
        return bll.GetMenuUserList(" userid=" + requestUserId);
    }

    /// <summary>
    /// Builds one checkbox named interfaceid for every menu, checked when the request's userid
    /// already has that menuid, or returns a fixed message when no menus exist.
    /// </summary>
    public string getmenu(int userid)
    {
        UserBLL bll = new UserBLL();
        string html = " ";
        List<menu> menuList = bll.GetMenuList("");
        if (menuList == null || menuList.Count == 0)
        {
            return "暂无信息";
        }
        int requestUserId;
        int.TryParse(Request["userid"], out requestUserId);
        List<usermenu> userMenuList = bll.GetMenuUserList(" userid=" + requestUserId);
        if (userMenuList == null)
        {
            userMenuList = new List<usermenu>();
        }
        int index = 1;
        foreach (menu item in menuList)
        {
            bool isChecked = false;
            foreach (usermenu um in userMenuList)
            {
                // Ids are compared as strings, so equal numbers match whatever their numeric
                // types.
                if (um.menuid.ToString() == item.menuid.ToString())
                {
                    isChecked = true;
                }
            }
            if (isChecked)
            {
                html = html + "<div style='width:130px;float:left;'><input name='interfaceid' type='checkbox' checked='checked' value=\"" + item.menuid + "\">" + item.menuname + "</div>";
            }
            else
            {
                html = html + "<div style='width:130px;float:left;'><input name='interfaceid' type='checkbox' value=\"" + item.menuid + "\">" + item.menuname + "</div>";
            }
            // Index starts at 1, so a line break follows the 5th, 10th, 15th checkbox and so on.
            if (index % 5 == 0)
            {
                html += "<br />";
            }
            index++;
        }
        return html;
    }

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public List<usermenu> usermenuList
    {
        get { return _usermenu; }
        set { _usermenu = value; }
    }

    public List<menu> thridMenuList
    {
        get { return _thridMenuList; }
        set { _thridMenuList = value; }
    }

    public List<menu> firstMenuList
    {
        get { return _firstMenuList; }
        set { _firstMenuList = value; }
    }

    public List<menu> secendMenuList
    {
        get { return _secendMenuList; }
        set { _secendMenuList = value; }
    }

    public user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }

    public List<menu> fourthMenuList
    {
        get { return _fourthMenuList; }
        set { _fourthMenuList = value; }
    }

    /// <summary>
    /// Replaces the target's assignments with the comma-separated menuid values, keeping only ids
    /// that parse and that the session user holds. For example, "3,abc,7" from a user holding only
    /// menu 3 stores just 3. With no menuid at all, every assignment is removed.
    /// </summary>
    public void edit()
    {
        UserBLL bll = new UserBLL();
        if (!string.IsNullOrEmpty(Request["menuid"]))
        {
            string[] menuids = Request["menuid"].Split(",".ToCharArray());
            // Read before the delete, because when the session user edits themselves the delete
            // would otherwise empty this list and nothing would be re-added.
            List<usermenu> ownMenuList = bll.GetMenuUserList(" userid=" + u.userid);
            bll.DeleteInterface("delete from tbl_usermenu where userid=" + userinfo.userid);
            if (menuids != null && menuids.Length > 0)
            {
                foreach (string menuid in menuids)
                {
                    int id;
                    if (int.TryParse(menuid, out id) && hasMenu(ownMenuList, id))
                    {
                        bll.AddMenu(userinfo.userid.ToString(), id.ToString());
                    }
                }
            }
        }
        else
        {
            bll.DeleteInterface("delete from tbl_usermenu where userid=" + userinfo.userid);
        }
        Response.Write("<script type='text/javascript'>alert('编辑员工权限成功');location.href='manager.aspx';</script>");
        Response.End();
    }

    /// <summary>
    /// Returns false for a null list; otherwise it is true when any entry's menuid matches id as
    /// text.
    /// </summary>
    private bool hasMenu(List<usermenu> list, int id)
    {
        if (list == null)
        {
            return false;
        }
        foreach (usermenu um in list)
        {
            if (um.menuid.ToString() == id.ToString())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Copies the target's menu set to every other user of the same usertype, skipping userid 10.
    /// Existing rows for those users are deleted first, so the insert adds no duplicates. For
    /// example, 3 menus and 2 such users give 6 new rows.
    /// </summary>
    public void snycPower()
    {
        UserBLL bll = new UserBLL();
        bll.ExecuteSql("delete from tbl_usermenu where userid in (select userid from tbl_user where usertype=" + userinfo.usertype + " and userid<>10 and userid<>" + userinfo.userid + ")");
        // The join pairs each of the target's menuids with each matching user b, with the same
        // exclusions as the delete.
        bll.ExecuteSql("insert into tbl_usermenu(userid,menuid) select b.userid,a.menuid from tbl_usermenu a,tbl_user b where a.userid=" + userinfo.userid + " and  b.usertype=" + userinfo.usertype + " and b.userid<>" + userinfo.userid + " and b.userid<>10");
        Response.Write("<script type='text/javascript'>alert('同步权限成功');location.href='manager.aspx';</script>");
        Response.End();
    }
}
