/*
 * Edits one package record. On a first, non-postback request it requires a session user and
 * passing checkright(34), then either saves the posted fields when action is "edit" or loads the
 * package named by id into program for the page to render. A save updates the record through
 * PackageBLL, writes a log entry with the client IP and the user's id, then alerts and redirects
 * to program.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Text;

public partial class _programedit : Common.Base
{
    private Model.user _user;
    private Model.package _programinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            object user = Session["userinfo"];
            if (user == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // On failure the script alerts and sends the browser to Default.aspx, and Response.End
            // stops the page before anything is loaded or saved.
            if (!checkright(34))
            {
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "无访问权限");
                strScript.AppendFormat("location.href='{0}'", "Default.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();


            // Must be set before edit() runs, because edit logs u.userid.
            u = (Model.user)user;

            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
            else if (!string.IsNullOrEmpty(Request["id"]))
            {
                // int.Parse throws if id is not numeric.
                program = new PackageBLL().GetModel(int.Parse(Request["id"]));
            }
            else
            {
                // With neither action=edit nor an id there is nothing to show, so the user goes
                // back to the list.
                Response.Redirect("program.aspx");
                Response.End();
            }

        }
    }
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public Model.package program
    {
        get { return _programinfo; }
        set { _programinfo = value; }
    }
    public void edit()
    {
        Model.package programinfo = new Model.package();
        // A missing or non-numeric id, point, packagetype or money throws here, before Update, so
        // nothing is saved or logged.
        programinfo.id = int.Parse(Request["id"]);
        programinfo.packageinfo = Request["package"];
        programinfo.point = int.Parse(Request["point"]);
        programinfo.packagetype = int.Parse(Request["packagetype"]);
        programinfo.money = decimal.Parse(Request["money"]);
        programinfo.packagedesc = Request["packagedesc"];

        PackageBLL blls = new BLL.PackageBLL();
        blls.Update(programinfo);

        Model.Log ls = new Model.Log();
        ls.ip = Common.Utils.GetIp();
        ls.content = "编辑套餐成功";
        ls.userid = u.userid;
        new BLL.LogBLL().Add(ls);



        Response.Write("<script type='text/javascript'>alert('编辑套餐成功');location.href='program.aspx';</script>");
        Response.End();
    }
}
