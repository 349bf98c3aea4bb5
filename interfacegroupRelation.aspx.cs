/*
 * A page for assigning interfaces to one interface group, with an IsMms flag, and for copying that
 * choice to the users tied to the group. Page_Load requires a session user and access right 884,
 * then parses IsMms and interfaceGroupId from the request. Only action=edit writes data. Edit
 * either replaces the group's relation rows and rebuilds each related user's interface rows from
 * the submitted ids, or clears both when no id is sent. It then logs the change and replies with a
 * script that returns to the group list. getInterface renders the checkbox list of interfaces,
 * with the group's current relations pre-checked.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Model;
using BLL;
using Common;
using System.Collections.Generic;

public partial class _interfacegroupRelation : Common.Base
{
    /// <summary>
    /// Per-request state that Page_Load fills in and the public properties expose; nothing carries
    /// over between requests.
    /// </summary>
    private Model.user _user = null;
    private Model.InterfaceGroup _interfaceGroup = null;
    private int _IsMms = 0;
    private int _interfaceGroupId = 0;

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.InterfaceGroup interfaceGroup
    {
        get { return _interfaceGroup; }
        set { _interfaceGroup = value; }
    }
    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }
    public int interfaceGroupId
    {
        get { return _interfaceGroupId; }
        set { _interfaceGroupId = value; }
    }


    /// <summary>
    /// The session and right checks run before anything reads Session["userinfo"] or the query
    /// string.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // A user without right 884 gets an alert script that sends the top window to Default.aspx,
        // and Response.End stops the page before any data work.
        if (!checkright(884))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "无访问权限");
            sb.AppendFormat("top.location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];
        string action = Request["action"];
        // Int32.Parse throws when IsMms or interfaceGroupId is missing or not numeric, so every
        // request to the page must carry both, even one that only renders.
        IsMms = Int32.Parse(Request["IsMms"]);
        interfaceGroupId = Int32.Parse(Request["interfaceGroupId"]);
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            this.edit();
        }
    }

    public void edit()//修改
    {
        // Checked boxes that share the name interfaceID arrive as one comma-separated value; for
        // example "3,7,12" splits into three ids.
        if (!string.IsNullOrEmpty(Request["interfaceID"]))
        {
            string[] interfaces = Request["interfaceID"].Split(",".ToCharArray());
            this.setInterfaceRelation(interfaces, Int32.Parse(Request["interfaceGroupId"]), IsMms);
        }
        else
        {
            // With no box checked, the group loses all its relations, and each user returned for
            // the group and IsMms loses its interface rows for that IsMms.
            InterfaceGroupBLL ibll = new InterfaceGroupBLL();
            ibll.DeleteRelations(interfaceGroupId);
            List<user> userlist = ibll.GetRelationUserList(interfaceGroupId, IsMms);
            if (userlist != null && userlist.Count > 0)
            {
                foreach (user item in userlist)
                {
                    this.delInterface(item.userid, IsMms);
                }
            }
        }

        // The log entry is written after either branch, using the client IP and the session user.
        Model.Log i = new Model.Log();
        i.ip = Common.Utils.GetIp();
        i.content = u.realname + "通道组设置通道信息成功";
        i.userid = u.userid;
        new BLL.LogBLL().Add(i);
        // The return query string arrives encoded, with "rw10" standing for "=" and "lornenix" for
        // "&"; it is decoded here so the list page reopens with its filter. Request["cylaniastr"]
        // must be present or Replace throws after the changes are already saved.
        WriteJs("alert('通道组设置通道信息成功');parent.locationframehref('interfacegroup.aspx?IsMms=" + IsMms + "&" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');");
    }
    /// <summary>
    /// 删掉之前的通道关系，增加新的通道关系
    /// </summary>
    /// <param name="interfaces"></param>
    /// <param name="interfaceGroupId"></param>
    /// <param name="IsMms"></param>
    private void setInterfaceRelation(string[] interfaces, int interfaceGroupId, int IsMms)
    {
        // Old relations are deleted before any are added, so the group ends up with exactly the
        // submitted ids. int.Parse throws on a non-numeric id after the delete has already run.
        InterfaceGroupBLL ibll = new InterfaceGroupBLL();
        ibll.DeleteRelations(interfaceGroupId);
        InterfaceRelation ir;
        foreach (string interfaceID in interfaces)
        {
            ir = new InterfaceRelation();
            ir.interfaceID = int.Parse(interfaceID);
            ir.interfaceGroupID = interfaceGroupId;
            ibll.AddRelation(ir);//添加通道关系
        }
        // Users are fetched after the new relations are saved, and each user's rows are rebuilt
        // from the same submitted list.
        List<user> userlist = ibll.GetRelationUserList(interfaceGroupId, IsMms);
        if (userlist != null && userlist.Count > 0)
        {
            foreach (user item in userlist)
            {
                this.setInterface(interfaces, item.userid, IsMms);
            }
        }
    }
    /// <summary>
    /// 设置单位或经纪人的通道权限
    /// </summary>
    /// <param name="interfaces"></param>
    /// <param name="userid"></param>
    /// <param name="IsMms"></param>
    private void setInterface(string[] interfaces, int userid, int IsMms)
    {
        UserBLL ubll = new UserBLL();
        // Only rows for this user and this IsMms value are removed, so rows for the other IsMms
        // value stay as they are.
        ubll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + " and IsMms=" + IsMms);
        if (interfaces != null && interfaces.Length > 0)
        {
            foreach (string interfaceID in interfaces)
            {
                ubll.AddInterface(userid + "", interfaceID, IsMms + "");
            }
        }
    }

    /// <summary>
    /// Used by edit when no id is submitted: it removes the user's rows for one IsMms value and
    /// adds none.
    /// </summary>
    private void delInterface(int userid, int IsMms)
    {
        UserBLL ubll = new UserBLL();
        ubll.DeleteInterface("delete from tbl_userinterface where userid=" + userid + " and IsMms=" + IsMms);
    }



    /// <summary>
    /// Returns HTML checkboxes for interfaces of the given type and IsMms, skipping InterfaceID 0,
    /// or a no-interface message when GetList returns no tables.
    /// </summary>
    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL ibll = new InterfaceBLL();
        string innerhtml = " ";
        string sql = " InterfaceID<>0 and interfacetype=" + interfacetype + " and IsMms=" + IsMms;
        config myconfig = getConfigInfo();
        // Users other than the admin constant see only interfaces listed for them in tbl_right,
        // but only when the config exists and setuseagents is 1.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && myconfig != null && myconfig.setuseagents == 1)
        {
            sql += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = ibll.GetList(sql);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }
        else
        {
            // The group id is read again from the request. A null relation list becomes empty, so
            // every box renders unchecked.
            List<InterfaceRelation> ir = new InterfaceGroupBLL().GetRelationModelList(Int32.Parse(Request["interfaceGroupId"]));
            if (ir == null)
            {
                ir = new List<InterfaceRelation>();
            }
            bool success;
            int count = 1;
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow r in ds.Tables[0].Rows)
                {
                    success = false;//默认选中false
                    // Ids are compared as strings by scanning all relations for each row, so the
                    // cost grows as rows times relations.
                    foreach (InterfaceRelation irm in ir)
                    {
                        if ((irm.interfaceID + "") == r["interfaceID"].ToString())
                        {
                            success = true;
                        }
                    }
                    if (success)//已选中
                    {
                        innerhtml = innerhtml + "<input name='interfaceID' type='checkbox' checked='checked' value=\"" + r["interfaceID"].ToString() + "\">" + r["interfaceName"].ToString() + "&nbsp;&nbsp;";
                    }
                    else//没有选中
                    {
                        innerhtml = innerhtml + "<input name='interfaceID' type='checkbox' value=\"" + r["interfaceID"].ToString() + "\">" + r["interfaceName"].ToString() + "&nbsp;&nbsp;";
                    }
                    // count starts at 1, so a line break follows the 4th, 8th and every later
                    // multiple of 4, giving four checkboxes per line.
                    if (count % 4 == 0)
                    {
                        innerhtml = innerhtml + "<br />";
                    }
                    count++;
                }
            }
            else
            {
                innerhtml = "暂无接口";
            }
        }
        return innerhtml;
    }

    /// <summary>
    /// Wraps the script in a script tag, writes it and ends the response, so nothing after a call
    /// to it runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder scriptBuilder = new StringBuilder();
        scriptBuilder.Append("<script language='javascript' type='text/javascript'>");
        scriptBuilder.AppendFormat(jsContent);
        scriptBuilder.Append("</script>");
        Response.Write(scriptBuilder.ToString());
        Response.End();
    }
    
}
