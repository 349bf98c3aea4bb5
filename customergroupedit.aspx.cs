/*
 * Serves a page that edits one customer group. Page_Load sends requests without a "userinfo"
 * session to session.aspx, and answers with an alert and a redirect to Default.aspx when
 * checkright(68) is false. Otherwise the "action" parameter picks the path: "edit" saves the
 * posted fields and logs the change, and "init" loads the group for the page to show.
 */
using System;
using System.Text;
using Common;

public partial class customergroupedit : Base
{
    private Model.Custgroup _client;
    private string _custgroupid;
    private Model.user _user;
    /// <summary>
    /// 用户信息
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public string custgroupid
    {
        get { return _custgroupid; }
        set { _custgroupid = value; }
    }
    public Model.Custgroup client
    {
        get { return _client; }
        set { _client = value; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!checkright(68))
        {
            StringBuilder sbr = new StringBuilder();
            sbr.Append("<script language='javascript' defer>");
            sbr.AppendFormat("alert('{0}');", "无访问权限");
            sbr.AppendFormat("location.href='{0}'", "Default.aspx");
            sbr.Append("</script>");
            Response.Write(sbr.ToString());
            Response.End();
        }

        // Only reached with a non-null session object, since both earlier branches end the
        // response.
        u = (Model.user)obj;
        string action = Request["action"];
        // edit must run after u is set, because its log entry reads u.userid.
        if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
        {
            edit();
        }
        custgroupid = Request["custgroupid"];
        // init needs both a non-empty id and action "init"; otherwise client stays null.
        if (!string.IsNullOrEmpty(custgroupid) && !string.IsNullOrEmpty(action) && action.Equals("init"))
        {
            init();
        }

    }
    protected void init()
    {
        // int.Parse throws if the id is not numeric.
        client = new BLL.CustgroupBLL().GetModel(int.Parse(custgroupid));
    }
    /// <summary>
    /// 编辑
    /// </summary>
    public void edit()
    {
        // This local variable hides the client property, so saving never changes what the page
        // shows.
        Model.Custgroup client = new Model.Custgroup();
        client.custgroupname = Request["custgroupname"];
        client.custgroupdesc = Request["custgroupdesc"];
        client.custgroupid = int.Parse(Request["custgroupid"]);
        BLL.CustgroupBLL custgroupBLL = new BLL.CustgroupBLL();
        int count = custgroupBLL.Update(client);
        // A count above zero counts as success.
        if (count > 0)
        {
            //日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "编辑客户群组(" + client.custgroupname + ")成功";
            log.userid = u.userid;
            BLL.LogBLL logBLL = new BLL.LogBLL();
            logBLL.Add(log);

            Response.Write("<script type='text/javascript'>alert('编辑客户群组成功');parent.locationframehref('customergroup.aspx');</script>");
            // Ending the response here stops Page_Load before it reaches the init check.
            Response.End();
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('编辑客户群组失败');parent.locationframehref('customergroup.aspx');</script>");
            Response.End();
        }
    }
}
