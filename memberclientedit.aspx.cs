/*
 * Serves a page for editing one member client, acting only on the first request rather than on
 * postbacks. Page_Load turns away requests with no session user or failing checkright, then stores
 * the session user in u. With action "init" it loads the client by clientid and keeps its groupid,
 * which getGroup uses to mark the matching option selected. With action "add" it builds a client
 * from request fields, saves it through Update, logs success and answers with an alert script that
 * redirects. getGroup and add both read u, so they depend on Page_Load having set it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Data.SqlClient;
using Model;
using BLL;
using Common;

public partial class memberclientedit : Common.Base
{
    /// <summary>
    /// Stays empty unless action is "init"; while empty, getGroup marks no option selected.
    /// </summary>
    public string groupid = "";
    TblMemberClient _mclient;
    public TblMemberClient mclient
    {
        get { return _mclient; }
        set { _mclient = value; }
    }
    user _user;
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object uobj = Session["userinfo"];
            if (uobj == null)
            {
                // Server.Transfer ends processing of this request, so the code below runs only
                // when there is a session user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(50102))
            {
                StringBuilder script = new StringBuilder();
                script.Append("<script language='javascript' defer>");
                script.AppendFormat("alert('{0}');", "无访问权限");
                script.AppendFormat("location.href='{0}'", "Default.aspx");
                script.Append("</script>");
                Response.Write(script.ToString());
                Response.End();
            }
            // u must be set here before add or getGroup read its userid.
            u = (Model.user)uobj;

            string action = Request["action"];


            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
                return;
            }
            if (!string.IsNullOrEmpty(action) && action.Equals("init"))
            {
                // int.Parse throws if clientid is missing or not numeric.
                mclient = new BLL.TblMemberClientBLL().GetModel(int.Parse(Request["clientid"]));
                groupid = mclient.groupid.ToString();
            }
        }
    }

    /// <summary>
    /// Every field comes from the request, and the record is passed to Update; a return value above
    /// zero counts as success, and both outcomes end the response.
    /// </summary>
    public void add()
    {
        TblMemberClient mem = new TblMemberClient();
        mem.userid = u.userid;
        mem.clientid = int.Parse(Request["clientid"]);
        mem.groupid = int.Parse(Request["groupid"]);
        mem.clientname = Request["clientname"];
        if (!string.IsNullOrEmpty(Request["birthday"]))
        {
            // Dots become dashes before storing and parsing, e.g. "1990.5.3" becomes "1990-5-3";
            // DateTime.Parse throws on text it cannot read.
            mem.birthday = Request["birthday"].Replace(".","-");
            mem.birthdaytime = DateTime.Parse(Request["birthday"].Replace(".","-"));
        }
        else
        {
            // An empty birthday stores 1901-01-01 in both the string and DateTime fields.
            mem.birthday = "1901-01-01";
            mem.birthdaytime = DateTime.Parse("1901-01-01");
        }
        mem.mobile = Request["mobile"];
        mem.qq = Request["qq"];
        mem.email = Request["email"];
        mem.address = Request["address"];
        mem.userloadsname = Request["userloadsname"];
        BLL.TblMemberClientBLL clientbll = new BLL.TblMemberClientBLL();

        int c = clientbll.Update(mem);
        if (c > 0)
        {
            //写日志
            Model.Log log = new Log();
            // A log entry is written only when Update reports at least one row.
            log.ip = Common.Utils.GetIp();
            log.content = u.realname + "编辑客户" + mem.clientname + "信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑客户成功');location.href='memberclient.aspx';</script>");
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('编辑客户失败');history.go(-1);</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Returns option tags for the current user's groups, e.g. with groupid "3" only group 3's
    /// option carries selected.
    /// </summary>
    public string getGroup()
    {
        string where = "";
        where =  " (userid=" + u.userid + " )";
        BLL.TblMemberGroupBLL memberGroupBLL = new BLL.TblMemberGroupBLL();
        List<TblMemberGroup> mlist = memberGroupBLL.getLists(where);
        string optionstr = "";
        foreach (Model.TblMemberGroup m in mlist)
        {
            if (groupid.Equals(m.groupid.ToString()))
            {
                optionstr += "<option value=\"" + m.groupid + "\" selected='selected'>" + m.groupname + "</option>";

            }
            else
            {
                optionstr += "<option value=\"" + m.groupid + "\">" + m.groupname + "</option>";

            }
            
        }
        return optionstr;
    }
    protected void WriteJs(string jsContent)
    {
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any literal braces in it must be doubled or
        // AppendFormat throws.
        str.AppendFormat(jsContent, new object[0]);
        str.Append("</script>");
        Response.Write(str.ToString());
        Response.End();
    }
}
