/*
 * Lets a logged-in user with the right permission view and edit the stored payment configuration
 * record. Page_Load checks the session and the permission, parses id and loads the record through
 * the business-logic layer. When action is "edit", edit() reloads the record and overwrites three
 * fields from the request. It then fixes the rest, saves, logs the outcome and replies with a
 * script that returns the parent frame to payconfig.aspx.
 */
using System;
using System.Linq;
using System.Text;
using Common;
using Model;

public partial class _payconfigRelation : Common.Base
{

    private Model.user _user;
    private Model.TblPayalipayConfig _tblPayalipayConfig;
    private Model.config _configs;
    private int _id;

    protected void Page_Load(object sender, EventArgs e)
    {


        // Without a "userinfo" session entry the request is transferred to session.aspx before any
        // configuration data is read.
        object objUserInfo = Session["userinfo"];
        if (objUserInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // On a failed check a script alerts and sends the top window to Default.aspx, and
        // Response.End stops the page.
        if (checkright(10109) == false) // 没有访问权限
        {
            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("<script language='javascript' defer>");
            sbuilder.AppendFormat("alert('{0}');", "无访问权限");
            sbuilder.AppendFormat("top.location.href='{0}'", "Default.aspx");
            sbuilder.Append("</script>");
            Response.Write(sbuilder.ToString());
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (Model.user)objUserInfo;
        string action = Request["action"];
        // int.Parse throws when id is missing or not a number, so every request must carry one.
        id = int.Parse(Request["id"]);
        BLL.TblPayalipayConfigBLL tbp = new BLL.TblPayalipayConfigBLL();
        // GetModel takes no key, so the same record is loaded whatever id holds.
        tblPayalipayConfig = tbp.GetModel();
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
    }

    public Model.user u
    {
        set { _user = value; }
        get { return _user; }
    }
    public Model.TblPayalipayConfig tblPayalipayConfig
    {
        set { _tblPayalipayConfig = value; }
        get { return _tblPayalipayConfig; }
    }
    public Model.config configs
    {
        set { _configs = value; }
        get { return _configs; }
    }
    public int id
    {
        set { _id = value; }
        get { return _id; }
    }
    public void edit()
    {
        // This local id hides the property and is used only in the log text.
        int id = int.Parse(Request["id"]);
        BLL.TblPayalipayConfigBLL tbp = new BLL.TblPayalipayConfigBLL();
        tblPayalipayConfig = tbp.GetModel();
        tblPayalipayConfig.selleremail = Request["selleremail"];
        tblPayalipayConfig.partner = Request["partner"];
        tblPayalipayConfig.keys = Request["keys"];
        tblPayalipayConfig.paymenttype = "1";
        tblPayalipayConfig.payname = "";
        tblPayalipayConfig.paydesc = "";
        // A positive result counts as success, and both branches log with the user's name and id,
        // then end the response through WriteJs.
        int result = tbp.Update(tblPayalipayConfig);
        if (result > 0)
        {
            Model.Log ll = new Model.Log();
            ll.ip = Common.Utils.GetIp();
            ll.content = u.realname + "操作支付配置" + id + "信息成功";
            ll.userid = u.userid;
            new BLL.LogBLL().Add(ll);
            WriteJs("alert('操作支付配置信息成功');parent.locationframehref('payconfig.aspx');");
        }
        else
        {
            Model.Log ll = new Model.Log();
            ll.ip = Common.Utils.GetIp();
            ll.content = u.realname + "操作支付配置" + id + "信息失败";
            ll.userid = u.userid;
            new BLL.LogBLL().Add(ll);
            WriteJs("alert('操作支付配置信息失败');parent.locationframehref('payconfig.aspx');");
        }
    }
    /// <summary>
    /// Because WriteJs ends the response, no code placed after a call to it runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sbuilder = new StringBuilder();
        sbuilder.Append("<script language='javascript' type='text/javascript'>");
        sbuilder.AppendFormat(jsContent);
        sbuilder.Append("</script>");
        Response.Write(sbuilder.ToString());
        Response.End();
    }
}
