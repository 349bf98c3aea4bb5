/*
 * Adds a member group for the logged-in user. Page_Load first requires a session user and passes
 * the check checkright(50101); failing either one ends the request early. Then, when the action
 * parameter is "add", add builds the record from form fields, saves it and, on success, logs the
 * event. Each outcome is answered with a script that alerts and has the parent window load
 * membergroup.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Text;
using Model;
using BLL;
using Common;

public class membergroupadd : Base, System.Web.SessionState.IRequiresSessionState
{
    //定义控件
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    private Model.user _user;
    protected new System.Web.Profile.DefaultProfile Profile => (System.Web.Profile.DefaultProfile)(this.Context.Profile);

    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)(this.Context.ApplicationInstance);

    protected void Page_Load(object sender, EventArgs e)
    {
        Object objUserInfo = Session["userinfo"];
        // Server.Transfer ends the current request, so no later line runs without a stored user.
        if (objUserInfo == null) { Server.Transfer("session.aspx"); Response.End(); }

        if (!checkright(50101))
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append("<script language='javascript' defer>");
            strBuilder.AppendFormat("alert('{0}');", "无访问权限");
            strBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
            strBuilder.Append("</script>");
            Response.Write(strBuilder.ToString());
            // Response.End stops the request here, so a caller failing the check never reaches the
            // cast or add.
            Response.End();
        }
        // add reads userid from this property, so it must be set before add is called.
        u = (user)objUserInfo;
        string rt = Request["action"];
        // A missing or different action value leaves the request to render normally, with nothing
        // saved.
        if (!string.IsNullOrEmpty(rt) && rt.Equals("add"))
        {
            add();
        }
    }

    /// <summary>
    /// 初始化公共用户属性
    /// </summary>
    public user u
    {
        get
        {
            return this._user;
        }
        set
        {
            this._user = value;
        }
    }

    /// <summary>
    /// 添加信息
    /// </summary>
    public void add()
    {

        TblMemberGroup model = new TblMemberGroup();
        model.groupname = Request["custgroupname"];
        model.groupgreet = Request["custgroupdesc"];
        model.userid = u.userid;

        TblMemberGroupBLL bll = new TblMemberGroupBLL();
        // A positive result is treated as the new group's id, and zero or less as failure; for
        // example, mid 12 with name "VIP" logs "添加会员群组(12---VIP)成功".
        int mid = bll.Add(model);
        
        if (mid > 0)
        {
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = "添加会员群组(" +mid+ "---" +model.groupname + ")成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加会员群组成功');parent.locationframehref('membergroup.aspx');</script>");
            Response.End();            
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('添加会员群组失败');parent.locationframehref('membergroup.aspx');</script>");
            Response.End();            
        }

    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as the format string, so literal braces in it must be doubled.
        strBuilder.AppendFormat(jsContent);
        strBuilder.Append("</script>");
        Response.Write(strBuilder.ToString());
        Response.End();
    }
}
