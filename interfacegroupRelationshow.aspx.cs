/*
 * Code-behind for a page that shows an interface group's member interfaces and, from its helpers,
 * rewrites interface assignments for users. Page_Load first checks the session and then permission
 * 884, and only then stores the session user and parses IsMms and interfaceGroupId from the query.
 * The markup is expected to call getInterface, which builds HTML from the interface list and the
 * group's relation rows. The relation helpers cascade changes down the parentuserid tree by
 * recursion.
 */
using System;
using System.Text;
using System.Web.UI;
using Common;
using System.Collections.Generic;
using BLL;
using Model;

public partial class interfacegroupRelationshow : Base
{
    private Model.user  _user;
    private Model.InterfaceGroup _interfaceGroup;
    private int _IsMms;
    private int _interfaceGroupId;

    /// <summary>
    /// Set from the session in Page_Load; getInterface reads u.userid, so it must run after
    /// Page_Load has assigned it.
    /// </summary>
    public user u
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;
        }
    }

    public InterfaceGroup interfaceGroup
    {
        get
        {
            return _interfaceGroup;
        }
        set
        {
            _interfaceGroup = value;
        }
    }

    public int IsMms
    {
        get
        {
            return _IsMms;
        }
        set
        {
            _IsMms = value;
        }
    }

    public int interfaceGroupId
    {
        get
        {
            return _interfaceGroupId;
        }
        set
        {
            _interfaceGroupId = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The session check comes before the permission check. Server.Transfer ends the current
        // response, so nothing below runs without a logged-in user.
        object userinfo = this.Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(884))
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "无访问权限");
            builder.AppendFormat("top.location.href='{0}'", "Default.aspx");
            builder.Append("</script>");
            Response.Write(builder.ToString());
            // Response.End stops the page here, so a user without permission 884 never reaches the
            // parsing or edit steps.
            Response.End();
        }

        DataSecurity.ProcessRequest();
        u = (user)userinfo;

        string action = this.Request["action"];
        // int.Parse throws if IsMms or interfaceGroupId is missing or not numeric, so both query
        // values are required even when no action is given.
        IsMms =int.Parse(this.Request["IsMms"]);
        interfaceGroupId = int.Parse(this.Request["interfaceGroupId"]);
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
    }

    public void  edit()
    {
        // IsMms is passed back so the group list reopens on the same SMS/MMS setting.
        WriteJs("parent.locationframehref('interfacegroup.aspx?IsMms="+IsMms+"');");
    }

    /// <summary>
    /// The group's relations are fully replaced: existing rows are deleted and then one row is
    /// added per id. After that, every user linked to the group gets the same interface set, pushed
    /// to their descendants.
    /// </summary>
    private void setInterfaceRelation(string[] interfaces, int interfaceGroupId,int IsMms)
    {
        InterfaceGroupBLL bll=new InterfaceGroupBLL();
        bll.DeleteRelations(interfaceGroupId);
        foreach (string interfaceid in interfaces)
        {
            Model.InterfaceRelation model = new Model.InterfaceRelation();
            model.interfaceID = int.Parse(interfaceid);
            model.interfaceGroupID = interfaceGroupId;
            bll.AddRelation(model);
        }

        List<user> userList = bll.GetRelationUserList(interfaceGroupId, IsMms);
        if (userList != null && userList.Count > 0)
        {
            foreach (user model in userList)
            {
                setInterface(interfaces, model.userid, IsMms);
            }
        }
    }

    /// <summary>
    /// Replaces one user's interfaces for the given ismms value and then recurses into each child
    /// user. For example, a user 5 with child 7, which itself has child 9, ends up with the same
    /// interface list on 5, 7 and 9. A null or empty list leaves those users with none.
    /// </summary>
    private void setInterface(string[] interfaces, int userid, int ismms)
    {
        UserBLL bll = new UserBLL();
        bll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + " and ismms=" + ismms + "");

        if (interfaces != null && interfaces.Length > 0)
        {

            foreach (string interfaceid in interfaces)
            {
                bll.AddInterface(userid + "", interfaceid, ismms + "");
            }
        }
        List<user> userList = bll.GetModelList(" parentuserid=" + userid + "");
        if (userList != null && userList.Count > 0)
        {
            foreach (Model.user model in userList)
            {
                setInterface(interfaces, model.userid, ismms);
            }
        }
    }

    /// <summary>
    /// Unlike setInterface, this deletes the user's rows for every ismms value and adds nothing
    /// back, again recursing through all descendants.
    /// </summary>
    private void delInterface(int userid)
    {
        UserBLL bll = new UserBLL();
        bll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + "");
        List<user> userList = bll.GetModelList(" parentuserid=" + userid + "");
        foreach (Model.user model in userList)
        {
            delInterface(model.userid);
        }
    }

    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL bll = new InterfaceBLL();
        string strHtml = " ";
        string strWhere = " InterfaceID<>0 and interfacetype=" + interfacetype + " and IsMms=" + IsMms + "";
        Model.config config = getConfigInfo();
        // Users other than the system admin are limited to interfaces granted in tbl_right, but
        // only when setuseagents is 1. A null config applies no limit.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null)
            if (config.setuseagents == 1)
            {
                strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
            }
        System.Data.DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }

        // This re-reads interfaceGroupId from the query rather than the parsed property. A group
        // with no relation rows is treated as an empty list, so no names are printed.
        List<Model.InterfaceRelation> modelList = new InterfaceGroupBLL().GetRelationModelList(int.Parse(this.Request["interfaceGroupId"]));
        if (modelList == null)
            modelList = new List<Model.InterfaceRelation>();


        int i = 1;
        
        if (ds != null && ds.Tables.Count > 0)
            foreach (System.Data.DataRow drow in ds.Tables[0].Rows)
            {
                bool isCheck = false;
                foreach (Model.InterfaceRelation model in modelList)
                {
                    // The ids are compared as strings, so the row's interfaceID must match the
                    // model id's plain integer form.
                    if (model.interfaceID + "" == drow["interfaceID"].ToString())
                    {
                        isCheck = true;
                    }
                }


                string errstatus = drow["errstatus"].ToString();
                // An empty status is treated as "0", so it shows the red icon with the generic
                // error text.
                if (string.IsNullOrEmpty(errstatus)) { errstatus = "0"; }

                // A status not listed below, such as "6", leaves errinfo empty, and a checked
                // interface is shown by name only.
                string errinfo = "";
                if (errstatus.Equals("2"))
                {
                    errinfo = "<img src='images/yellow.gif' border='0'alt='余额告警'title='余额告警' height='16' width='16' />";
                }
                else if (errstatus.Equals("1"))
                {
                    errinfo = "<img src='images/green.gif' border='0' alt='正常'title='正常' height='16' width='16' />";
                }
                else if (errstatus.Equals("3"))
                {
                    errinfo = "<img src='images/black.gif' border='0' alt='人工停用'title='人工停用' height='16' width='16' />";
                }
                else if (errstatus.Equals("0"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误";
                }
                else if (errstatus.Equals("4"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />SOCKET错误";
                }
                else if (errstatus.Equals("5"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />账号密码错误";
                }
                else if (errstatus.Equals("9"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />暂停";
                }
                else if (errstatus.Equals("10"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误参数";
                }
                else if (errstatus.Equals("11"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误号码";
                }
                else if (errstatus.Equals("12"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />号码格式错误";
                }
                else if (errstatus.Equals("13"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误内容";
                }
                else if (errstatus.Equals("14"))
                {
                    errinfo = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误地址";
                }
                if (isCheck)
                {
                    strHtml += ""+drow["interfaceName"].ToString() + "&nbsp;&nbsp;"+errinfo+"&nbsp;&nbsp;";
                }
                // The counter advances for every row, including unchecked ones, so breaks follow
                // row positions rather than printed names. With 8 rows where only rows 2 and 5 are
                // checked, breaks still come after rows 4 and 8.
                if (i % 4 == 0)
                {
                    strHtml += "<br />";
                }
                i++;
            }
        else
        {
            strHtml = "暂无接口";
        }
        return strHtml;
    }

    /// <summary>
    /// Response.End follows the script, so the caller's remaining page processing is skipped after
    /// a call.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder js = new StringBuilder();
        js.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any braces in it are read as format
        // placeholders.
        js.AppendFormat(jsContent);
        js.Append("</script>");
        Response.Write(js.ToString());
        Response.End();
    }
}
