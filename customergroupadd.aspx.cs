/*
 * Handles the request to add a customer group. Page_Load requires a session user and the access
 * right checked by checkright, then calls add when action equals add. add saves a group built from
 * the posted fields, logs success, and answers with a script that shows an alert and sends the
 * parent frame back to customergroup.aspx.
 */
using System;
using System.Text;
using System.Web.SessionState;

public class customergroupadd : Common.Base, IRequiresSessionState {
    
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;
    
    private Model.user _user;
    
    public Model.user u {
        get {
            return _user;
        }
        set {
            _user = value;
        }
    }
    
    protected void Page_Load(object sender, EventArgs e) {
        // The session value is the logged-in user; without it the request goes to session.aspx.
        object userInfo = this.Session["userinfo"];
        if (userInfo == null) {
            this.Server.Transfer("session.aspx");
            // Ends the response so nothing below runs for a request with no user.
            this.Response.End();
        }
        StringBuilder script;
        // A false result writes an alert and a redirect script and ends the response before any
        // data is touched.
        if (!this.checkright(68)) {
            script = new StringBuilder();
            script.Append("<script language='javascript' defer>");
            script.AppendFormat("alert('{0}');", "无访问权限");
            script.AppendFormat("location.href='{0}'", "Default.aspx");
            script.Append("</script>");
            this.Response.Write(script.ToString());
            this.Response.End();
        }
        // add reads userid from u, so add must run only after this assignment.
        u = (Model.user)userInfo;
        string action = this.Request["action"];
        // The comparison is case-sensitive, so values such as "Add" skip the save.
        if (!string.IsNullOrEmpty(action) && action.Equals("add")) {
            @add();
        }
    }
    
    public void @add() {
        Model.Custgroup group = new Model.Custgroup();
        group.custgroupname = this.Request["custgroupname"];
        group.custgroupdesc = this.Request["custgroupdesc"];
        // A missing form field leaves the name or description null, and that null is passed to Add
        // as it is.
        group.userid = new int?(u.userid);
        BLL.CustgroupBLL groupBll = new BLL.CustgroupBLL();
        int result = groupBll.Add(group);
        // Any positive return counts as success, and zero or a negative value gives the failure
        // alert; both paths send the parent frame to customergroup.aspx.
        if (result > 0) {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加客户群组(" + group.custgroupname + ")成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            this.Response.Write("<script type='text/javascript'>alert('添加客户群组成功');parent.locationframehref('customergroup.aspx');</script>");
            this.Response.End();
            return;
        }
        this.Response.Write("<script type='text/javascript'>alert('添加客户群组失败');parent.locationframehref('customergroup.aspx');</script>");
        this.Response.End();
    }
    
    protected void WriteJs(string jsContent) {
        StringBuilder script = new StringBuilder();
        script.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string with no arguments, so literal braces must be
        // doubled or AppendFormat throws FormatException.
        script.AppendFormat(jsContent, new object[0]);
        script.Append("</script>");
        this.Response.Write(script.ToString());
        this.Response.End();
    }
}
