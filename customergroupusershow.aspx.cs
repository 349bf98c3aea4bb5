/*
 * On first load, the page requires a session user and passing checkright(68), then needs
 * action=init and a custgroupid. It builds HTML table rows for the group's users of type 4 or 5,
 * stores the markup in ViewState under "groupuser", and loads the group record into client.
 * getUserDic maps every user's id to its account so each row can show its parent's account. Any
 * other request sends the parent frame to customergroup.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Text;

public partial class customergroupusershow : Base
{
    /// <summary>
    /// Filled by init after the rows are built, so it is only set on an init request.
    /// </summary>
    private Model.Custgroup _client;

    public string custgroupid
    {
        get { return _custgroupid; }
        set { _custgroupid = value; }
    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public Model.Custgroup client
    {
        get { return _client; }
        set { _client = value; }
    }

    private string _custgroupid;

    private Model.user _user;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this; the rows persist through ViewState.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // The later cast of userinfo to Model.user depends on this path ending the request
                // when no user is in session.
                Server.Transfer("session.aspx");
                Response.End();
            }
            // On failure, the page writes a script that alerts and navigates to Default.aspx, and
            // Response.End stops the rest from running.
            if (!checkright(68))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append("<script language='javascript' defer>");
                stringBuilder.AppendFormat("alert('{0}');", "无访问权限");
                stringBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
                stringBuilder.Append("</script>");
                Response.Write(stringBuilder.ToString());
                Response.End();
            }
            u = (Model.user)userinfo;
            string actionText = Request["action"];
            custgroupid = Request["custgroupid"];
            // The Equals check is case-sensitive, so "Init" falls through to the redirect.
            if (!string.IsNullOrEmpty(custgroupid) && !string.IsNullOrEmpty(actionText)
                    && actionText.Equals("init"))
            {
                ViewState.Add("groupuser", init());
            }
            else
            {
                Response.Write("<script type='text/javascript'>parent.location.href='customergroup.aspx';</script>");
                Response.End();
            }
        }
    }


    public string init()
    {
        StringBuilder strBul = new StringBuilder();

        BLL.UserBLL bul = new BLL.UserBLL();
        // int.Parse throws on a non-numeric custgroupid.
        List<Model.user> modelList = bul.GetModelList(" usertype in(4,5) and custgroupid=" + int.Parse(custgroupid));
        // The empty condition loads all users, so parents outside the group can still be resolved.
        List<Model.user> user = bul.GetModelList("");
        Dictionary<int, string> userDic = getUserDic(user);

        if ((modelList != null) && (modelList.Count > 0))
        {
            foreach (Model.user s in modelList)
            {
                strBul.Append("<tr>");
                strBul.Append("<td>").Append(s.userid).Append("</td>");
                strBul.Append("<td>").Append(s.account).Append("</td>");
                // A parent id not found among users yields an empty cell.
                if (userDic.ContainsKey(s.parentuserid))
                {
                    strBul.Append("<td>").Append(userDic[s.parentuserid]).Append("</td>");
                }
                else
                {
                    strBul.Append("<td>").Append("").Append("</td>");
                }
                // The query admits only types 4 and 5, so type 5 gets the second label.
                if (s.usertype == 4)
                {
                    strBul.Append("<td>").Append("直接客户").Append("</td>");
                }
                else
                {
                    strBul.Append("<td>").Append("间接客户").Append("</td>");
                }
                // The total comes first, then the remainder: point 100 with isusedpoint 30 renders
                // "100/70".
                strBul.Append("<td>").Append(s.point).Append("/").Append(s.point - s.isusedpoint).Append("</td>");
                strBul.Append("<td>").Append(s.mmspoint).Append("/").Append(s.mmspoint - s.mmsisusedpoint).Append("</td>");
                strBul.Append("</tr>");
            }
        }

        // The group record loads even when the group has no matching users.
        client = new BLL.CustgroupBLL().GetModel(int.Parse(custgroupid));
        return strBul.ToString();
    }


    public Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if ((ulist != null) && (ulist.Count > 0))
        {
            foreach (Model.user u in ulist)
            {
                // Indexer assignment lets a duplicate userid overwrite instead of throwing, so the
                // last one wins.
                dic[u.userid] = u.account;
            }
        }
        return dic;
    }

}
