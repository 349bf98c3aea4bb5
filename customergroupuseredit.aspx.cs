/*
 * Assigns SMS, MMS and VMS interface groups to every user of one customer group. Page_Load checks
 * the session user and access right, loads the group model from the numeric custgroupid, then
 * dispatches on the action parameter. With "init" it builds three HTML select lists of the groups
 * the user may pick and stores them in ViewState. With "edit" it clears each member's interface
 * rows, writes the chosen group ids into tbl_user, and re-adds the interfaces related to each
 * chosen group. The type codes "0", "1" and "2" stand for SMS, MMS and VMS throughout.
 */
using System;

using System.Collections.Generic;

using System.Text;
using System.Net.Sockets;

using Model;
using BLL;
using Common;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 

public partial class customergroupuseredit : Base
{
    /// <summary>
    /// Group model loaded in Page_Load from custgroupid on every request, whatever the action.
    /// </summary>
    private Custgroup _client;
    private string _custgroupid;
    private user _user;
    /// <summary>
    /// Raw request values of the chosen group per kind; "0" means the kind is cleared, and null or
    /// empty means the kind is left alone.
    /// </summary>
    private string _interfaceGroupIdsms;
    private string _interfaceGroupIdmms;
    private string _interfaceGroupIdvms;


    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the request is handed to session.aspx, so the cast of userinfo
        // below is only reached with a value present.
        Object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // When checkright(68) fails, a script alerts and redirects to Default.aspx, and
        // Response.End stops the rest of the page.
        if (!checkright(68)) { StringBuilder jscript = new StringBuilder(); jscript.Append("<script language='javascript' defer>"); jscript.AppendFormat("alert('{0}');", "无访问权限"); jscript.AppendFormat("location.href='{0}'", "Default.aspx"); jscript.Append("</script>"); Response.Write(jscript.ToString()); Response.End(); }
        _user = (user)userinfo;
        // These session keys must already be set, because ToString is called on them with no null
        // check.
        IsSms=Session["isSms"].ToString();
        IsMms=Session["isMms"].ToString();
        IsVms=Session["isVms"].ToString();

        string action = Request["action"];
        custgroupid = Request["custgroupid"];
       
        // Runs on every load, so the request must carry a numeric custgroupid; int.Parse throws on
        // a missing or non-numeric value.
        client = new CustgroupBLL().GetModel(int.Parse(custgroupid));
      
        // Action holds one value, so at most one of edit and init runs per request.
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
        if (!string.IsNullOrEmpty(custgroupid) && !string.IsNullOrEmpty(action) && action.Equals("init"))
        {
            init();
        }

    }
    /// <summary>
    /// Filled from session on each load and read by the page as plain strings.
    /// </summary>
    public string IsSms
    {
        get;
        set;
    }
    public string IsMms
    {
        get;
        set;
    }
    public string IsVms
    {
        get;
        set;
    }
    /// <summary>
    /// Fills three option lists by querying interface groups with IsMms 0, 1 and 2. The lists are
    /// built here and consumed outside this method through ViewState.
    /// </summary>
    protected void init()
    {
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        string where = " IsMms=0 ";
        config info = getConfigInfo();
        // Users other than the admin constant are limited to groups listed for them in tbl_right,
        // but only when config exists and setuseagents is 1; otherwise every group of the kind is
        // offered.
        if (_user.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && info != null && info.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + _user.userid + ") ";
        }
        List<InterfaceGroup> smslist = bll.GetModelList(where);
        where = " IsMms=1 ";
        if (_user.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && info != null && info.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + _user.userid + ") ";
        }
        List<InterfaceGroup> mmslist = bll.GetModelList(where);
        where = " IsMms=2 ";
        if (_user.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && info != null && info.setuseagents == 1)
        {
            where += " and interfaceGroupID in (select interfacegroupid from tbl_right where userid=" + _user.userid + ") ";
        }
        List<InterfaceGroup> vmslist = bll.GetModelList(where);
        StringBuilder strsms = new StringBuilder();
        StringBuilder strmms = new StringBuilder();
        StringBuilder strvms = new StringBuilder();
        // Select names match the request keys read in edit, and the leading option 0 is the clear
        // choice, which edit stores but does not expand into interfaces.
        strsms.Append("<select name='interfaceGroupIdsms' width='130px'><option value='0'>--置空--</option>");
        strmms.Append("<select name='interfaceGroupIdmms' width='130px'><option value='0'>--置空--</option>");
        strvms.Append("<select name='interfaceGroupIdvms' width='130px'><option value='0'>--置空--</option>");
        if (smslist != null && smslist.Count > 0)
        {
            foreach (InterfaceGroup item in smslist)
            {
                strsms.Append("<option value='").Append(item.interfaceGroupID).Append("'>").Append(item.interfaceGroupName).Append("</option>");

            }
        }
        if (mmslist != null && mmslist.Count > 0)
        {
            foreach (InterfaceGroup item in mmslist)
            {
                strmms.Append("<option value='").Append(item.interfaceGroupID).Append("'>").Append(item.interfaceGroupName).Append("</option>");

            }
        }
        if (vmslist != null && vmslist.Count > 0)
        {
            foreach (InterfaceGroup item in vmslist)
            {
                strvms.Append("<option value='").Append(item.interfaceGroupID).Append("'>").Append(item.interfaceGroupName).Append("</option>");

            }
        }
        // The StringBuilder objects themselves are stored, not their text, under the keys smsstr,
        // mmsstr and vmsstr.
        ViewState["smsstr"]= strsms;
        ViewState["mmsstr"]= strmms;
        ViewState["vmsstr"]= strvms;
    }
    /// <summary>
    /// The order of steps matters: all interface rows of the members are deleted first, then each
    /// submitted kind rewrites its tbl_user column and re-adds its interfaces. A success alert
    /// follows, and then the frame is sent back to customergroup.aspx.
    /// </summary>
    public void edit()
    {
        try
        {
            custgroupid = Request["custgroupid"];
            if (!string.IsNullOrEmpty(custgroupid))
            {
                interfaceGroupIdsms = Request["interfaceGroupIdsms"];
                interfaceGroupIdmms = Request["interfaceGroupIdmms"];
                interfaceGroupIdvms = Request["interfaceGroupIdvms"];


                string sql = "";
                UserBLL ubll = new UserBLL();

                // Members are fetched once, and this same list drives both the delete pass and the
                // three add passes.
                List<user> list = ubll.GetModelList(" custgroupid=" + custgroupid);
                foreach (user item in list)
                {
                    // Deletes every interface row of the user, not only one kind, and passes "0"
                    // so child users keep theirs. A kind whose request value is empty therefore
                    // loses its rows while its tbl_user column is unchanged.
                    delInterface(item.userid, "0");
                }


                // An empty value skips this kind. "0" sets the column to 0 and adds no interfaces.
                if (!string.IsNullOrEmpty(interfaceGroupIdsms))
                {
                    // int.Parse turns the submitted value into a number before it is placed in the
                    // statement; non-numeric input throws and ends in the catch block.
                    sql = "update tbl_user set interfaceGroupId=" + int.Parse(interfaceGroupIdsms) + " where custgroupid=" + custgroupid;
                    DbHelperSQL.ExecuteSql(sql);
                    if (!interfaceGroupIdsms.Equals("0"))
                    {
                        InterfaceGroupBLL bll = new InterfaceGroupBLL();
                        List<InterfaceRelation> interlist = bll.GetRelationModelList(int.Parse(interfaceGroupIdsms));
                        string inter = "";
                        int cnt = 0;
                        if (interlist != null && interlist.Count > 0)
                        {
                            foreach (InterfaceRelation interitem in interlist)
                            {
                                if (cnt == 0)
                                    inter = interitem.interfaceID+"";
                                else
                                    inter += "," + interitem.interfaceID;
                                cnt++;
                            }
                        }
                        foreach (user item in list)
                        {
                            if (inter != null && !inter.Equals(""))
                            {
                                string[] interarr = inter.Split(',');
                                // Kind "0" marks the rows as SMS. isSetChild "0" limits the change
                                // to this member.
                                setInterface(interarr, item.userid, "0", "0");
                            }
                        }
                    }

                }

                if (!string.IsNullOrEmpty(interfaceGroupIdmms))
                {
                    // Same steps as the SMS branch, but writes interfaceMMSGroupId.
                    sql = "update tbl_user set interfaceMMSGroupId=" + int.Parse(interfaceGroupIdmms) + " where custgroupid=" + custgroupid;
                    DbHelperSQL.ExecuteSql(sql);

                    if (!interfaceGroupIdmms.Equals("0"))
                    {
                        InterfaceGroupBLL bll = new InterfaceGroupBLL();
                        List<InterfaceRelation> interlist = bll.GetRelationModelList(int.Parse(interfaceGroupIdmms));
                        string inter = "";
                        int cnt = 0;
                        if (interlist != null && interlist.Count > 0)
                        {
                            foreach (InterfaceRelation interitem in interlist)
                            {
                                if (cnt == 0)
                                    inter = interitem.interfaceID + "";
                                else
                                    inter += "," + interitem.interfaceID;
                                cnt++;
                            }
                        }
                        foreach (user item in list)
                        {
                            if (inter != null && !inter.Equals(""))
                            {
                                string[] interarr = inter.Split(',');
                                // Kind "1" marks the rows as MMS.
                                setInterface(interarr, item.userid, "0", "1");
                            }

                        }
                    }
                }

                if (!string.IsNullOrEmpty(interfaceGroupIdvms))
                {
                    // Same steps again, writing interfaceVMSGroupId.
                    sql = "update tbl_user set interfaceVMSGroupId=" + int.Parse(interfaceGroupIdvms) + " where custgroupid=" + custgroupid;
                    DbHelperSQL.ExecuteSql(sql);

                    if (!interfaceGroupIdvms.Equals("0"))
                    {
                        InterfaceGroupBLL bll = new InterfaceGroupBLL();
                        List<InterfaceRelation> interlist = bll.GetRelationModelList(int.Parse(interfaceGroupIdvms));
                        string inter = "";
                        int cnt = 0;
                        if (interlist != null && interlist.Count > 0)
                        {
                            foreach (InterfaceRelation interitem in interlist)
                            {
                                if (cnt == 0)
                                    inter = interitem.interfaceID + "";
                                else
                                    inter += "," + interitem.interfaceID;
                                cnt++;
                            }
                        }
                        foreach (user item in list)
                        {
                            if (inter != null && !inter.Equals(""))
                            {
                                string[] interarr = inter.Split(',');
                                // Kind "2" marks the rows as VMS.
                                setInterface(interarr, item.userid, "0", "2");
                            }

                        }
                    }
                }



            }
            // Sits outside the custgroupid check, so the log entry and the success alert also
            // appear when no group id was posted.
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑客户群组通道组()成功";
            log.userid = _user.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑客户群组通道成功');parent.locationframehref('customergroup.aspx');</script>");
            Response.End();
        }
        catch (Exception e1)
        {
            // Message, source and full text are logged separately. The exception is swallowed, so
            // the browser gets no alert.
            LogsHelper.Error("customergroupuseredit {0} # ", e1.Message);
            LogsHelper.Error("customergroupuseredit {0} # ", e1.Source);
            LogsHelper.Error("customergroupuseredit {0} # ", e1.ToString());
        }
    }

    /// <summary>
    /// Deletes all of the user's tbl_userinterface rows. With "1" it recurses depth-first through
    /// users whose parentuserid is this user; edit always passes "0".
    /// </summary>
    private void delInterface(int userid, string isSetChild)
    {
        UserBLL bll = new UserBLL();
        bll.DeleteInterface("delete from tbl_userinterface where userid=" + userid);
        if (isSetChild.Equals("1"))
        {
            List<user> list = bll.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user item in list)
                {
                    delInterface(item.userid, isSetChild);
                }
            }
        }
    }
    /// <summary>
    /// Adds one row per interface id with the given kind code. With isSetChild "1" it repeats the
    /// same list for every descendant found through parentuserid.
    /// </summary>
    private void setInterface(string[] interfaces, int userid, string isSetChild, string ismms)
    {
        UserBLL bll = new UserBLL();
        // A null or empty array adds nothing, but the child pass below still runs.
        if (interfaces != null && interfaces.Length > 0)
        {
            for (int i = 0; i < interfaces.Length; i++)
            {
                bll.AddInterface(userid + "", interfaces[i], ismms);
            }
        }


        if (isSetChild.Equals("1"))
        {
            List<user> list = bll.GetModelList(" parentuserid=" + userid);
            if (list != null && list.Count > 0)
            {
                foreach (user item in list)
                {
                    setInterface(interfaces, item.userid, isSetChild, ismms);
                }
            }


        }
    }


    /// <summary>
    /// Group model loaded in Page_Load.
    /// </summary>
    public Custgroup client
    {
        get { return _client; }
        set { _client = value; }
    }
    public string custgroupid
    {
        get { return _custgroupid; }
        set { _custgroupid = value; }
    }
    /// <summary>
    /// Exposes the session user cast in Page_Load.
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// Set in edit from the request; null until edit runs.
    /// </summary>
    public string interfaceGroupIdsms
    {
        get { return _interfaceGroupIdsms; }
        set { _interfaceGroupIdsms = value; }
    }
    public string interfaceGroupIdmms
    {
        get { return _interfaceGroupIdmms; }
        set { _interfaceGroupIdmms = value; }
    }
    public string interfaceGroupIdvms
    {
        get { return _interfaceGroupIdvms; }
        set { _interfaceGroupIdvms = value; }
    }
   

}
