/*
 * Creates a new interface group from request fields and redirects to the group list. Page_Load
 * runs only on the first request: it checks for a session user and right 881, stores IsMms, sets
 * u, and calls add() when action is "add". add() saves the group through the BLL, adds a tbl_right
 * row for the current user and the new id, writes a log entry, and answers with a script. u must
 * be set before add(), which reads its userid and realname.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Common;

using BLL;
using Model;

public partial class _interfacegroupadd : Common.Base
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // With no session user the request moves to session.aspx, so obj is never cast as
                // null below.
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(881))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            // IsMms is kept on the page so add() can pass it back in the redirect URL; without the
            // parameter it stays 0.
            if (!string.IsNullOrEmpty(Request["IsMms"]))
                IsMms = int.Parse(Request["IsMms"]);
            u = (user)obj;
            string action = Request["action"];

            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }
    private user _user;
    public user u
    {
        set { _user = value; }
        get { return _user; }
    }
    private int _IsMms;
    public int IsMms
    {
        set { _IsMms = value; }
        get { return _IsMms; }
    }

    public void add()
    {
        Model.InterfaceGroup interfaceGroup = new Model.InterfaceGroup();
        interfaceGroup.interfaceGroupName = Request["interfaceGroupName"];
        interfaceGroup.remark = Request["remark"];
        interfaceGroup.UserTips = DataSecurity.HtmlEncode(Request["UserTips"]);
        // A missing IsMms counts as 0. SmsLength is parsed from smsLength only when IsMms is 0;
        // any other value, such as 1, stores 0 and ignores smsLength.
        if (!string.IsNullOrEmpty(Request["IsMms"]))
        {
            interfaceGroup.IsMms = int.Parse(Request["IsMms"]);
            if (interfaceGroup.IsMms == 0)
            {
                interfaceGroup.SmsLength = int.Parse(Request["smsLength"]);
            }
            else
            {
                interfaceGroup.SmsLength = 0;
            }
        }
        else
        {
            interfaceGroup.IsMms = 0;
            interfaceGroup.SmsLength = int.Parse(Request["smsLength"]);
        }

        InterfaceGroupBLL interfacegroupBLL = new InterfaceGroupBLL();
        int id = interfacegroupBLL.Add(interfaceGroup);
        // A result of -1 means the name already exists. The page goes back, and no rights row or
        // log entry is written.
        if (id == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该通道组名称已经存在');history.go(-1);</script>");
            Response.End();
            return;
        }

        // Links the new group to the current user with type 2. For example, userid 5 and id 12
        // give values (2, 5, 12).
        StringBuilder strSql = new StringBuilder();
        strSql.Append("insert into tbl_right (type, userid, interfacegroupid) ");
        strSql.Append("values ");
        strSql.Append("(" + 2 + ", ");
        strSql.Append("" + u.userid + ", ");
        strSql.Append("" + id + ")");
        DbHelperSQL.ExecuteSql(strSql.ToString());

        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = u.realname + "添加通道组" + interfaceGroup.interfaceGroupName + "信息成功";
        log.userid = u.userid;
        LogBLL lBLL = new LogBLL();
        lBLL.Add(log);

        Response.Write(@"<script type='text/javascript'>alert('添加通道组成功');location.href='interfacegroup.aspx?IsMms=" + IsMms + @"';</script>");
        Response.End();
    }
    
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder strScript = new System.Text.StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any literal braces in it must be doubled.
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();
    }
}
