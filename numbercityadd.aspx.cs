/*
 * Handles a first-load request to add a city: once a session user is found and checkright(2113)
 * passes, a request whose action equals "add" reads Name and ParentId, saves them through
 * NumberCityBLL, logs the addition under the user's id, and answers with a script that alerts and
 * redirects to numbercity.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Linq;

using Model;
using BLL;
using Common;

public partial class numbercityadd : Base
{
    private user _user;
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs only on first load; postbacks do nothing here.
        if (!IsPostBack)
        {
            //判断用户是否登录
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // Server.Transfer ends this request, so nothing below runs without a session user.
                Server.Transfer("session.aspx");
                Response.End();

            }

            //判断权限信息
            if (!checkright(2113))
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "Default.aspx");
                sb1.Append("</script>");
                Response.Write(sb1.ToString());
                Response.End();
            }

            // Set after both checks so add() can read userid for the log entry.
            u = (user)userinfo;
            string action = Request["action"];

            // Equals is case-sensitive, so "Add" does not save.
            if (!String.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }
    public void add()
    {
        NumberCity model = new NumberCity();
        model.Name = Request["Name"];
        // int.Parse throws if ParentId is missing or non-numeric, before anything is saved.
        model.ParentId = int.Parse(Request["ParentId"]);
        NumberCityBLL bll = new NumberCityBLL();
        bll.Add(model);

        // Logged only after bll.Add returns without throwing.
        Log m = new Log();
        m.ip = Common.Utils.GetIp();
        m.content = "添加城市(" + model.Name + ")成功";
        m.userid = u.userid;
        LogBLL lbll = new LogBLL();
        lbll.Add(m);
        Response.Write("<script type='text/javascript'>alert('添加城市成功');location.href='numbercity.aspx';</script>");
        Response.End();
    }
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
