/*
 * Adds a member client for the logged-in user. On a first load, Page_Load checks the session user
 * and right 50102, then stores the user in u. If action is "add", it calls add(). add() checks
 * that the posted group belongs to that user, builds the client from request fields, saves it,
 * writes a log entry and answers with an alert script. getGroup builds the group option list from
 * u, so u must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Common;
using BLL;
using System.Text;
using System.Web.SessionState;


public partial class memberclientadd : Base, IRequiresSessionState
{
    private Model.user _user;
    public string groupid = "";

    protected void Page_Load(object sender, EventArgs e)
    {
       
        if (!IsPostBack)
        {
            //判断用户是否正常
            object obj = Session["userinfo"];
            // With no user in session, the request is sent to session.aspx and ended before u is
            // read.
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();

            }

            StringBuilder sb;
            //判断当前用户是否有访问权限
            if (!checkright(50102))
            {
                // Without the right, an alert-and-redirect script to Default.aspx is written and
                // Response.End stops the page, so add() never runs.
                sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            // add() and getGroup() both read u.userid, so this assignment must come before either
            // runs.
            u = (Model.user)obj;

            string action = Request["action"];
            // Only the exact, case-sensitive value "add" triggers the insert, and only outside a
            // postback.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
      
    }

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    //添加客户
    public void add()
    {
        Model.TblMemberClient client = new Model.TblMemberClient();
        client.userid = u.userid;
        // int.Parse throws if groupid is missing or not numeric.
        client.groupid = int.Parse(Request["groupid"]);

        BLL.TblMemberGroupBLL groupbll = new TblMemberGroupBLL();
        List<Model.TblMemberGroup> ownGroups = groupbll.getLists(" (userid=" + u.userid + " )");
        // The id must be one of the user's own groups. For example, groupid 7 fails when the user
        // owns groups 3 and 5, and the browser goes back.
        if (ownGroups == null || !ownGroups.Any(g => g.groupid.ToString().Equals(client.groupid.ToString())))
        {
            Response.Write("<script type='text/javascript'>alert('添加客户失败');history.go(-1);</script>");
            Response.End();
            return;
        }

        client.clientname = Request["clientname"];
        if (!string.IsNullOrEmpty(Request["birthday"]))
        {
            // Dots become dashes, so "1990.05.12" is stored and parsed as "1990-05-12". A value
            // that still can't be parsed throws.
            client.birthday = Request["birthday"].Replace(".", "-");
            client.birthdaytime = DateTime.Parse(Request["birthday"].Replace(".", "-"));
        }
        else
        {
            // An empty birthday is stored as the fixed default 1901-01-01.
            client.birthday = "1901-01-01";
            client.birthdaytime = DateTime.Parse("1901-01-01");
        }
        client.mobile = Request["mobile"];
        client.qq = Request["qq"];
        client.email = Request["email"];
        client.address = Request["address"];
        client.userloadsname = Request["userloadsname"];

        BLL.TblMemberClientBLL bll = new TblMemberClientBLL();
        int LQR = bll.Add(client);


        // Any positive result from Add counts as success. The log is written before the redirect
        // to memberclient.aspx.
        if (LQR > 0)
        {

            //写日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "添加客户" + client.clientname + "信息成功";

            log.userid =u.userid;

            BLL.LogBLL logbll = new LogBLL();
            logbll.Add(log);

            Response.Write("<script type='text/javascript'>alert('添加客户成功');location.href='memberclient.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('添加客户失败');history.go(-1);</script>");
            Response.End();
        }
    }

    public string getGroup()
    {
        string sqlWhere=""; 

        sqlWhere+=" (userid="+u.userid+" )";
      
        BLL.TblMemberGroupBLL bll = new TblMemberGroupBLL();
        List<Model.TblMemberGroup> lists = bll.getLists(sqlWhere);

        string str = "";

        foreach (Model.TblMemberGroup group in lists)
        {
            // The option whose id text equals groupid is marked selected. With groupid left as "",
            // none is.
            if (groupid.Equals(group.groupid.ToString()))
            {
                str += "<option value=\"" + group.groupid + "\" selected='selected'>" + group.groupname + "</option>";
            }
            else
            {
                str += "<option value=\"" + group.groupid + "\">" + group.groupname + "</option>";
            }
        }
        return str;
    }

    #region 辅助方法

    /// <summary>
    /// 输出JS脚本
    /// </summary>
    /// <param name="jsContent">脚本内容</param>
    protected void WriteJs(string jsContent)
    {
        // Wraps the given script in a script tag, writes it and ends the response.
        StringBuilder builder = new StringBuilder();
        builder.Append("<script language='javascript' type='text/javascript'>");
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        this.Response.Write(builder.ToString());
        this.Response.End();
    }
    #endregion
}
