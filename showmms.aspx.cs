/*
 * Guards the page behind a session check and a permission check, then opens the file stored for a
 * task named in the request.
 */
using Common;
using Microsoft.VisualBasic;
using Model;
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public partial class showmms : Base
{
	public user u;
	protected void Page_Load(object sender, EventArgs e)
	{
		object o = this.Session["userinfo"];
		if (o == null)
		{
			this.Server.Transfer("session.aspx");
			this.Response.End();
		}
		// The script shows an alert and sends the browser to Default.aspx; Response.End stops the
		// page so nothing below runs.
		if (!this.checkright(11))
		{
			StringBuilder Sb = new StringBuilder();
			Sb.Append("<script language='javascript' defer>");
			Sb.AppendFormat("alert('{0}');", "无访问权限");
			Sb.AppendFormat("location.href='{0}'", "Default.aspx");
			Sb.Append("</script>");
			this.Response.Write(Sb.ToString());
			this.Response.End();
		}
		Common.DataSecurity.ProcessRequest();
		u = (user)this.Session["userinfo"];
		// Without a taskid the page only loads; otherwise the task is fetched by its numeric id
		// and its file path is opened.
		if(!string.IsNullOrEmpty(Request["taskid"]))
		{
			BLL.ParentMMSTaskBLL bll = new BLL.ParentMMSTaskBLL();
			Model.parentmmstask task=bll.GetModel(int.Parse(Request["taskid"]));
			string strMMFilePath = task.MMFilePath;
			SeldeVan.MMs.MMLib.MMFile.Open(strMMFilePath);
		}
	}		
}
