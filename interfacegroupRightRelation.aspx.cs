/*
 * Lets a logged-in user with right 608 choose which interfaces the user named by the userid query
 * value may use, stored as rows of tbl_right. Page_Load checks the session and the right, reads
 * userid, and on action=edit calls edit, which replaces that user's rows with the posted
 * interfaceID checkboxes, writes a log entry and sends the parent frame back to the manager list.
 * getInterface renders those same checkboxes, pre-checking the target user's current rights, so
 * the form posts the field names edit reads. When the logged-in user is not the admin id and
 * config setuseagents is 1, listing and saving are both limited to interfaces the logged-in user
 * holds.
 */
using System;
using System.Data;
using System.Web;
using Model;
using BLL;
using System.Text;
using System.Collections.Generic;
using Common;
using System.Linq;

public partial  class _interfacegroupRightRelation : Common.Base
{
   
    private Model.user _user;
    private Model.InterfaceGroup _interfaceGroup;
    private int _IsMms;
    private int _userid;
    private int _interfaceGroupId;
   
    protected void Page_Load(object sender, EventArgs e)
    {
        // With no session user the request is moved to session.aspx, so nothing below runs against
        // a null user.
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Without right 608 the whole window is alerted and sent to Default.aspx, and Response.End
        // stops the load.
        if (!checkright(608))
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", "无访问权限");
            str.AppendFormat("top.location.href='{0}'", "Default.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }
        // Only emptiness is checked here; a non-numeric userid still makes int.Parse below throw.
        if (string.IsNullOrEmpty(Request["userid"]))
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("top.location.href='{0}'", "manager.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }

        DataSecurity.ProcessRequest();
        // The session user is kept in u because setInterface and getInterface compare its id with
        // the admin id.
        u = (Model.user)obj;
        string action = Request["action"];
        // IsMms is always 0 here, so listings and the return link use 0.
        IsMms = 0;
        userid = int.Parse(Request["userid"]);
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
    }

    public user u
    {
        set
        {
            this._user = value;
        }
        get
        {
            return this._user;
        }
    }

    public InterfaceGroup interfaceGroup
    {
        set
        {
            this._interfaceGroup = value;
        }
        get
        {
            return this._interfaceGroup;
        }
    }

    public int IsMms
    {
        set
        {
            this._IsMms = value;
        }
        get
        {
            return this._IsMms;
        }
    }

    public int userid
    {
        set
        {
            this._userid = value;
        }
        get
        {
            return this._userid;
        }
    }

    public int interfaceGroupId
    {
        set
        {
            this._interfaceGroupId = value;
        }
        get
        {
            return this._interfaceGroupId;
        }
    }
    public void edit()
    {
        // An empty selection deletes every right of the target user; otherwise setInterface
        // deletes and re-inserts. The log entry is credited to the logged-in user, and cylaniastr
        // must be posted or the Replace calls throw on null.
        if (!string.IsNullOrEmpty(Request["interfaceID"]))
        {
            // A post of "3,7,x" splits into three items; "x" fails TryParse in setInterface and is
            // skipped.
            string[] strIT = Request["interfaceID"].Split(",".ToCharArray());
            setInterface(strIT, userid, IsMms);
        }
        else
        {
            DbHelperSQL.ExecuteSql("delete from tbl_right where userid=" + userid + "");
        }


        Model.Log mm = new Model.Log();
        mm.ip = Utils.GetIp();
        mm.content = u.realname + "通道组设置通道信息成功";
        mm.userid = u.userid;
        new LogBLL().Add(mm);

        // The manager list's query string comes back in cylaniastr with "rw10" standing for "="
        // and "mykj" for "&". It is restored, then encoded so it can sit inside the JavaScript
        // string literal.
        WriteJs("alert('通道组设置通道信息成功');parent.locationframehref('manager.aspx?IsMms=" + IsMms + "&"+ HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("mykj","&")) + "');");
    }
    private void setInterface(string[] interfaces, int userid, int IsMms)
    {
        // held stays null for the admin or when setuseagents is off, meaning no limit; for others
        // an empty list from ?? lets nothing be inserted. Example: held has 3 and 5, posted 3,7,
        // so only 3 is saved.
        UserBLL userbll = new UserBLL();
        List<Userright> held = null;
        Model.config configmodelinfo = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configmodelinfo != null && configmodelinfo.setuseagents == 1)
        {
            held = new UserrightBLL().GetRelationModelList(u.userid) ?? new List<Userright>();
        }

        // Old rows are removed before any insert, so the user ends with exactly the accepted
        // subset, even when it is empty.
        userbll.DeleteInterface("delete from tbl_right where userid=" + userid + "");

        if (interfaces != null && interfaces.Length > 0)
        {
            for (int i = 0; i < interfaces.Length; i++)
            {
                int interfaceId;
                if (!int.TryParse(interfaces[i], out interfaceId))
                {
                    continue;
                }
                // Ids are compared as strings.
                if (held != null && !held.Any(r => r.interfaceid + "" == interfaceId + ""))
                {
                    continue;
                }
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into tbl_right (type, userid, interfaceid) ");
                strSql.Append("values ");
                // Every inserted row gets type 1.
                strSql.Append("(" + 1 + ", ");
                strSql.Append("" + userid + ", ");
                strSql.Append("" + interfaceId + ")");
                DbHelperSQL.ExecuteSql(strSql.ToString());
            }
        }
    }

    private void delInterface(int userid, int IsMms)
    {
        // Removes every tbl_right row of the given user; IsMms is not used.
        DbHelperSQL.ExecuteSql("delete from tbl_right where userid=" + userid + "");
    }

    // 获得接口
    public string getInterface(int interfacetype, int IsMms)
    {
        // Lists interfaces of the given type and IsMms as checkboxes, checked where the target
        // userid already has a tbl_right row.
        InterfaceBLL _interfacebll = new InterfaceBLL();

        // The result starts with a space when interfaces exist.
        string GroupsStr = " ";
        string strWhere = " InterfaceID<>0 and interfacetype=" + interfacetype + " and IsMms=" + IsMms + "";
        Model.config configmodelinfo = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configmodelinfo != null && configmodelinfo.setuseagents == 1)
        {
            strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }

        DataSet ds = _interfacebll.GetList(strWhere);

        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }

        // 分配的权限
        UserrightBLL userright = new UserrightBLL();
        // This is the target userid property, not the logged-in user, so the boxes show the edited
        // user's current rights.
        List<Userright> userrights = userright.GetRelationModelList(userid);
        if (userrights == null)
        {
            userrights = new List<Userright>();
        }
        int i = 1;
        if (ds != null && ds.Tables.Count > 0)
        {
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                bool granted = false;
                // The inner loop does not stop at a match; duplicate rights still give one checked
                // box.
                foreach (Userright ur in userrights)
                {
                    if (ur.interfaceid + "" == dr["interfaceID"].ToString())
                    {
                        granted = true;
                    }
                }
                if (granted)
                {
                    GroupsStr += "<input name='interfaceID' type='checkbox' checked='checked' value=\"" + dr["interfaceID"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";
                }
                else
                {
                    GroupsStr += "<input name='interfaceID' type='checkbox' value=\"" + dr["interfaceID"].ToString() + "\">" + dr["interfaceName"].ToString() + "&nbsp;&nbsp;";

                }
                // A line break follows every fourth box: after i=4, 8 and so on, giving rows of
                // four.
                if (i % 4 == 0)
                {
                    GroupsStr += "<br />";
                }
                i++;
            }
        }
        else
        {
            GroupsStr = "暂无接口";
        }
        return GroupsStr;

    }

    protected void WriteJs(string jsContent)
    {
        // Response.End stops the page, so WriteJs must be the last step of any caller.
        Response.Write("<script type='text/javascript'>" + jsContent + "</script>");
        Response.End();
    }
}
