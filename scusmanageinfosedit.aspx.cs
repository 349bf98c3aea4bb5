/*
 * Serves an edit page for one staff record: it loads the record named by the "id" query value and
 * shows it only to a signed-in user whose issub is 1 and who owns the record. When "action" is
 * "edit", it writes the posted fields back and logs the outcome. The loaded record goes to the
 * models property for the page markup, and the current user goes to u. Each exit ends the
 * response: a session transfer, an alert-and-redirect script, a plain redirect, or the result
 * script from edit.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using BLL;
using Model;
using Common;

public partial class ex_scusmanageinfosedit : Common.Base
{
	/// <summary>
	/// Backing field for u; filled from the session in Page_Load before edit can run.
	/// </summary>
	private Model.user _user;
	/// <summary>
	/// Backing field for models; holds the record loaded by id for display.
	/// </summary>
	private Model.TblExScusmanageinfos _models;
	private string _companyAddr;

	protected void Page_Load(object sender, EventArgs e)
	{
		// The checks and the edit call below run only on a GET request, so the edit is sent
		// through the query string or form values on that request.
		if (!IsPostBack)
		{
			object userinfo = Session["userinfo"];
			if (userinfo == null)
			{
			    Server.Transfer("../session.aspx");
			    Response.End();
			}
			DataSecurity.ProcessRequest();
			
			u = (Model.user)userinfo;
			//权限验证
            if (u.issub != 1)
            {
                // Response.End stops the page here, so a user without issub 1 never reaches the
                // record lookup or the edit.
                StringBuilder strNoPermissions = new StringBuilder();
                strNoPermissions.Append("<script language='javascript' defer>");
                strNoPermissions.AppendFormat("alert('{0}');", "无访问权限");
                strNoPermissions.AppendFormat("location.href='{0}'", "../Default.aspx");
                strNoPermissions.Append("</script>");
                Response.Write(strNoPermissions.ToString());
                Response.End();
            }


			// int.Parse throws on a non-numeric id such as "abc" instead of reaching the ownership
			// check.
			if (!string.IsNullOrEmpty(Request["id"]))
			{
				models = new TblExScusmanageinfosBLL().GetModel(int.Parse(Request["id"]));
				// Rejects a missing record and any record whose userid differs from the signed-in
				// user's, which keeps users to their own rows.
				if (models == null || models.userid != u.userid)
				{
                    StringBuilder strNoscPermissions = new StringBuilder();
                    strNoscPermissions.Append("<script language='javascript' defer>");
                    strNoscPermissions.AppendFormat("alert('{0}');", "无访问权限");
                    strNoscPermissions.AppendFormat("location.href='{0}'", "../Default.aspx");
                    strNoscPermissions.Append("</script>");
                    Response.Write(strNoscPermissions.ToString());
                    Response.End();
				}
			}
			else
			{
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
			}

			string action = Request["action"];
			// Only reached after every check above passes, for example id=5 owned by this user
			// with action=edit.
			if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
			{
				edit();
			}  
		}
	}

	/// <summary>
	/// 员工信息编辑
	/// </summary>
	public void edit()
	{

        // This local variable hides the models property, and only the fields set below are filled.
        // The userid comes from the session, not the request.
        Model.TblExScusmanageinfos models = new Model.TblExScusmanageinfos();
        models.usnos = Request["usnos"];    //员工工号
        models.usname = Request["usname"];  //员工姓名
        models.descs = Request["descs"];    //描述
        models.userid = u.userid;
        models.id = int.Parse(Request["id"]);

        TblExScusmanageinfosBLL bll = new TblExScusmanageinfosBLL();

        // A result above zero counts as success, and zero rows updated takes the failure branch.
        int result = bll.Update(models);
        if (result > 0)
        {
            Session["userinfo"] = u;
            Model.Log logModel = new Model.Log();
            logModel.ip = Utils.GetIp();
            logModel.content = u.realname + "编辑员工信息管理" + models.id + ":" + models.usname + "信息成功";
            logModel.userid = u.userid;
            new LogBLL().Add(logModel);
            Response.Write("<script type='text/javascript'>alert('编辑员工信息管理成功');location.href='scusmanageinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            // Failures are logged as well, with the same id and name as a successful edit.
            Model.Log logModel = new Model.Log();
            logModel.ip = Utils.GetIp();
            logModel.content = u.realname + "编辑员工信息管理" + models.id + ":" + models.usname + "信息失败";
            logModel.userid = u.userid;
            new LogBLL().Add(logModel);
            Response.Write("<script type='text/javascript'>alert('编辑员工信息管理失败');location.href='scusmanageinfos.aspx';</script>");
            Response.End();
        }
	}


    public Model.user u
    {
    	get { return _user; }
    	set { _user = value; }
    }
    public Model.TblExScusmanageinfos models
    {
        get { return _models; }
        set { _models = value; }
    }

    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }

    public string IsSms { get; set; }

    public string IsMms { get; set; }

    public string IsVms { get; set; }

}
