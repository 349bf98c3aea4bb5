/*
 * Adds a file resource record from a posted form. On the first request it requires a session user
 * and right 2112. Then, when the action parameter is "add", it checks the name and phone fields
 * and saves them through the business layer. It logs the outcome with the caller's IP and user id
 * and replies with an alert script that returns to the list page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using Common;

public partial class _fileresourceadd : Common.Base
{
	user _user;
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			object obj = Session["userinfo"];
			if (obj == null)
			{
				Server.Transfer("session.aspx");
				Response.End();
			}

			// A denied caller gets an alert script and is sent to Default.aspx before any user
			// data is read.
			if (!checkright(2112))
			{
				StringBuilder sb1 = new StringBuilder();
				sb1.Append("<script language='javascript' defer>");
				sb1.AppendFormat("alert('{0}');", "无访问权限");
				sb1.AppendFormat("location.href='{0}'", "Default.aspx");
				sb1.Append("</script>");
				Response.Write(sb1.ToString());
				Response.End();
			}

			// u is set only on the first request, and add(), which reads u.userid, is only called
			// from here.
			u = (Model.user)obj;
			var action = Request["action"];
			if (!string.IsNullOrEmpty(action) && action.Equals("add"))
			{
				add();
			}
		}
	}

	public user u
	{
		get { return _user; }
		set { _user = value; }
	}
	/// <summary>
	/// 添加方法
	/// </summary>
	public void add()
	{
		var model = new Model.FileResource();
		// An empty name or phone list stops the request with an alert before anything is saved.
		if (Request["filename"] == "")
		{
			Response.Write("<script type='text/javascript'>alert('数据名称不能为空');location.href='fileresource.aspx';</script>");
			Response.End();
		}
		if (Request["phones"] == "")
		{
			Response.Write("<script type='text/javascript'>alert('号码不能为空');location.href='fileresource.aspx';</script>");
			Response.End();
		}
		// Single quotes are removed and each line break becomes a comma, so "138\r\n139" is stored
		// as "138,139".
		model.phones = Request["phones"].Replace("'","").Replace("\r\n", ",");
		model.filename = Request["filename"];

		var bll = new FileResourceBLL();
		// A positive return counts as success, and a log entry is written on both branches.
		if (bll.Add(model) > 0)
		{
			var log = new Model.Log();
			log.ip = Utils.GetIp();
			log.content = "添加数据成功";
			log.userid = u.userid;
			new LogBLL().Add(log);
			
			Response.Write("<script type='text/javascript'>alert('添加数据成功');location.href='fileresource.aspx';</script>");
			Response.End();
		}
		else
		{
			var log = new Model.Log();
			log.ip = Utils.GetIp();
			log.content = "添加数据失败";
			log.userid = u.userid;
			new LogBLL().Add(log);
			Response.Write("<script type='text/javascript'>alert('添加数据失败');location.href='fileresource.aspx';</script>");
			Response.End();
		}
	}
	protected void WriteJs(string jsContent)
	{
		var sb1 = new StringBuilder();
		sb1.Append("<script language='javascript' type='text/javascript'>");
		// The text goes through AppendFormat, so any braces in it are read as format markers.
		sb1.AppendFormat(jsContent);
		sb1.Append("</script>");
		Response.Write(sb1.ToString());
		Response.End();
	}

}
