/*
 * Serves the page where a logged-in user manages contact groups and contacts. Page_Load runs one
 * operation named by the "action" request value: create, delete or merge groups, delete or move
 * contacts, or capture Excel-upload parameters. Only after that does it build the group tree and
 * the paged, filtered contact table into ViewState, so both lists show the changed data. Queries
 * are limited by the session user's userid, held in u. Operations report back through inline alert
 * scripts that usually navigate to this page again.
 */
using System;
using System.Data;
using Common;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using Model;

public partial class _cgroups : Base
{
	public string groupid = "";
	public string clientname = "";
	public string mobile = "";
	/// <summary>
	/// Both default to "0", so when the empty-valued "不归属组" option is chosen, Page_Load leaves them
	/// unchanged and the merge works with groupid 0.
	/// </summary>
	public string srcgroupid = "0";
	public string resgroupid = "0";
	/// <summary>
	/// Despite the name, this is parsed as the destination group when selected contacts are moved,
	/// and it defaults to 0.
	/// </summary>
	public string srcnumgroupid = "0";

	/// <summary>
	/// Rows per page of the contact list; the same value goes to GetPageList and to PageShow so
	/// that the page links match the rows returned.
	/// </summary>
	int pageSize = 80;
	int pageIndex = 1;
	IDictionary map = new Dictionary<string, string>();
	/// <summary>
	/// Assigned only in the first-request branch of Page_Load; every method that reads u.userid
	/// relies on that having happened.
	/// </summary>
	public Model.user u;
	/// <summary>
	/// 记录总数
	/// </summary>
	private int recordCount;
	private string _pageStr = "";
	public string _filepath;
	public string _uploadgroupid;
	public string _uploadtitle;
	/// <summary>
	/// Reset to "" on every first request and filled from the query string only for the uploaddata
	/// and uploadexcel actions.
	/// </summary>
	public string _uploadstep;

	#region 分页相关
	public int PageIndex
	{
		get { return pageIndex; }
		set { pageIndex = value; }
	}
	public int RecordCount
	{
		get { return recordCount; }
		set { recordCount = value; }
	}
	public System.Collections.IDictionary ParmMap
	{
		get { return map; }
		set { map = value; }
	}
	/// <summary>
	/// 输出分页字符串
	/// </summary>
	public string pageStr
	{
		get { return _pageStr; }
		set { _pageStr = value; }
	}
	public string filepath
	{
		get { return _filepath; }
		set { _filepath = value; }
	}
	public string uploadgroupid
	{
		get { return _uploadgroupid; }
		set { _uploadgroupid = value; }
	}
	public string uploadtitle
	{
		get { return _uploadtitle; }
		set { _uploadtitle = value; }
	}
	public string uploadstep
	{
		get { return _uploadstep; }
		set { _uploadstep = value; }
	}
	#endregion
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!IsPostBack)
		{
			object obju = Session["userinfo"];
			// Without a session user the request is handed to session.aspx, so no query runs with
			// an unset u.
			if (obju == null)
			{
				Server.Transfer("session.aspx");
				Response.End();
			}
			u = (Model.user)obju;
			DataSecurity.ProcessRequest();

			if (!String.IsNullOrEmpty(Request["groupid"]))
			{
				// Passes -1 as the fallback, so groupid holds a number string that is compared
				// with group ids and put into redirect URLs.
				groupid = DataConverter.StrToInt(Request["groupid"], -1).ToString();//客户ID为数字
			}
			#region 通讯录组操作
			string action = Request["action"];
			// A missing action becomes "", so the Equals calls below cannot throw and simply match
			// nothing.
			if (String.IsNullOrEmpty(action)) { action = ""; }
			//添加建立群组
			if (action.Equals("addgroup"))
			{
				// addgroup ends the response on both success and failure, so nothing after it runs
				// for this action.
				addgroup();
			}
			//删除群组
			if (action.Equals("delgroup"))
			{
				// int.Parse throws on a missing or non-numeric groupid. Clearing groupid
				// afterwards stops the contact list below from filtering on the removed group.
				deletegroup(int.Parse(Request["groupid"]));
				groupid = "";
			}
			if (action.Equals("changegroupnum"))
			{
				if (!String.IsNullOrEmpty(Request["srcgroupid"]))
				{
					srcgroupid = Request["srcgroupid"];//客户ID为数字
				}
				if (!String.IsNullOrEmpty(Request["resgroupid"]))
				{
					resgroupid = Request["resgroupid"];//客户ID为数字
				}
				changegroupnum();
			}
			// Built after the group operations so the tree and the transfer selects reflect an
			// added, deleted or merged group.
			this.ViewState["getgroupList"] = getgroupList();
			#endregion

			#region 联系人组操作
			//删除联系人
			if (action.Equals("delsclients"))
			{
				// A comma-separated list of client ids; getIdList keeps only the numeric entries.
				string clientids = Request["myarray"];
				deleteClients(clientids);
			}
			//联系人转移到组
			if (action.Equals("chgclientstogroup"))
			{
				if (!String.IsNullOrEmpty(Request["srcnumgroupid"]))
				{
					srcnumgroupid = Request["srcnumgroupid"];//客户ID为数字
				}
				string clientids = Request["myarray"];
				chgclientstogroup(clientids);
			}
			// Built after the contact operations so the rows reflect them; this call also sets
			// PageIndex, RecordCount and pageStr.
			this.ViewState["getclientList"] = getclientList();
			#endregion

			#region 导入excel 操作
			filepath = "";
			uploadgroupid = "";
			uploadtitle = "";
			uploadstep = "";
			if (action.Equals("uploaddata"))
			{
				//返回数据
				if (!String.IsNullOrEmpty(Request.QueryString["filepath"]))
				{
					//储存路经
					filepath = Request.QueryString["filepath"];
				}
				if (!String.IsNullOrEmpty(Request.QueryString["uploadgroupid"]))
				{
					uploadgroupid = Request.QueryString["uploadgroupid"];//客户ID为数字
				}
				if (!String.IsNullOrEmpty(Request.QueryString["uploadtitle"]))
				{
					uploadtitle = Request.QueryString["uploadtitle"];
				}
				if (!String.IsNullOrEmpty(Request.QueryString["uploadstep"]))
				{
					uploadstep = Request.QueryString["uploadstep"];
				}
			}
			// This action carries only group and step, so filepath and uploadtitle stay "" here.
			if (action.Equals("uploadexcel"))
			{
				//返回数据
				if (!String.IsNullOrEmpty(Request.QueryString["uploadgroupid"]))
				{
					uploadgroupid = Request.QueryString["uploadgroupid"];//客户ID为数字
				}
				if (!String.IsNullOrEmpty(Request.QueryString["uploadstep"]))
				{
					uploadstep = Request.QueryString["uploadstep"];
				}
			}
			#endregion
		}
	}
	/// <summary>
	/// 获取内容
	/// </summary>
	/// <returns></returns>
	public string getAllGroupCheck()
	{
		string strWhere = " (userid=" + u.userid + " )";
		BLL.GroupBLL bll = new BLL.GroupBLL();
		// The first option has an empty value, meaning "no group".
		string msg = "<option value=''>不归属组</option>";
		DataSet ds = bll.GetList(strWhere);
		foreach (DataRow dr in ds.Tables[0].Rows)
		{
			// The option whose id equals the normalized groupid gets selected, so the "from"
			// select starts on the group being viewed.
			if (groupid.Equals(dr["groupid"].ToString()))
			{
				msg += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected' title='" + Server.HtmlEncode(dr["groupname"].ToString()) + "'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
			}
			else
			{
				msg += "<option value=\"" + dr["groupid"].ToString() + "\" title='" + Server.HtmlEncode(dr["groupname"].ToString()) + "'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
			}
		}
		return msg;
	}
	public string getAllGroupInit()
	{
		string strWhere = " (userid=" + u.userid + " )";
		BLL.GroupBLL bll = new BLL.GroupBLL();
		string msg = "<option value=''>不归属组</option>";
		DataSet ds = bll.GetList(strWhere);
		foreach (DataRow dr in ds.Tables[0].Rows)
		{
			// Same options as getAllGroupCheck but with no selection, so the "to" select starts on
			// the no-group option.
			msg += "<option value=\"" + dr["groupid"].ToString() + "\" title=\"" + Server.HtmlEncode(dr["groupname"].ToString()) + "\">" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
		}
		return msg;
	}
	#region 通讯录组操作
	/// <summary>
	/// 添加建立群组
	/// </summary>
	public void addgroup()
	{
		Model.Group model = new Model.Group();
		model.groupname = Request["groupname"];
		model.userid = u.userid;
		model.groupgreet = "";
		BLL.GroupBLL bll = new BLL.GroupBLL();

		int result = bll.Add(model);
		// Add signals failure with -1. Both branches log, write an alert and end the response;
		// failure steps the browser back, success reloads cgroups.aspx.
		if (result == -1)//添加群组失败
		{
			Model.Log logmodel = new Model.Log();
			logmodel.ip = Utils.GetIp();
			logmodel.content = "添加建立群组失败";
			logmodel.userid = u.userid;
			new BLL.LogBLL().Add(logmodel);
			Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
			Response.End();
		}
		else
		{
			Model.Log logmodel = new Model.Log();
			logmodel.ip = Utils.GetIp();
			logmodel.content = "添加建立群组成功";
			logmodel.userid = u.userid;
			new BLL.LogBLL().Add(logmodel);
			Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('添加建立群组成功！');location='cgroups.aspx'</script>");
			Response.End();
		}
	}
	/// <summary>
	/// 删除群组
	/// </summary>
	/// <param name="groupid"></param>
	public void deletegroup(int groupid)
	{
		// The log entry is added before any deletion, so it records the attempt even if a later
		// step throws.
		Model.Log logmodel = new Model.Log();
		logmodel.ip = Utils.GetIp();
		logmodel.content = "删除通讯组(" + groupid + ")";
		logmodel.userid = u.userid;
		new BLL.LogBLL().Add(logmodel);
		//删除通讯中的联系人
		DbHelperSQL.ExecuteSql("delete from tbl_client where groupid=" + groupid + " and userid=" + u.userid);
		BLL.GroupBLL bll = new BLL.GroupBLL();
		// The group is looked up by both groupid and userid, so bll.Delete runs only for a group
		// this user owns; this user's contacts carrying that id are already gone either way.
		DataSet ds = bll.GetList(" groupid=" + groupid + " and userid=" + u.userid);
		if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
		{
			bll.Delete(groupid);
		}
	}
	/// <summary>
	/// 通讯录组整组号码转移
	/// </summary>
	public void changegroupnum()
	{
		//保存日志
		Model.Log logmodel = new Model.Log();
		logmodel.ip = Utils.GetIp();
		// The raw request values are logged before the blank-to-zero defaults below are applied.
		logmodel.content = "通讯录组整组号码转移(从" + srcgroupid + "到" + resgroupid + ")";
		logmodel.userid = u.userid;
		new BLL.LogBLL().Add(logmodel);
		if (String.IsNullOrEmpty(srcgroupid))
		{
			srcgroupid = "0";
		}
		if (String.IsNullOrEmpty(resgroupid))
		{
			resgroupid = "0";
		}
		int src, res;
		// Both ids must parse or no update runs, though the alert is still written. Example:
		// srcgroupid "3" with resgroupid left at "0" moves every contact of group 3 owned by this
		// user to groupid 0.
		if (int.TryParse(srcgroupid, out src) && int.TryParse(resgroupid, out res))
		{
			string sql = "update tbl_client set groupid=" + res + " where groupid=" + src + " and userid=" + u.userid;
			DbHelperSQL.ExecuteSql(sql);
		}
		// The response is not ended, so Page_Load goes on to render the lists after this script.
		Response.Write("<script type='text/javascript'>alert('通讯录组整组号码转移成功！');location.href='cgroups.aspx?groupid=" + groupid + "';</script>");
	}

	/// <summary>
	/// 获取群组列表
	/// </summary>
	/// <returns></returns>
	public string getgroupList()
	{
		StringBuilder sb = new StringBuilder();
		string strWhere = " 1=1 ";
		string msg = "";
		strWhere += " and ( userid=" + u.userid + " )";
		int recordCount;
		string strTables = "*";
		string PrimaryKey = "order by codees asc";
		BLL.GroupBLL bll = new BLL.GroupBLL();
		// Sets the shared PageIndex to 1 for the group query; getclientList, called later, sets it
		// again from "page", so this call order matters.
		PageIndex = 1;
		// Fetches a single page of this user's groups, of the size held in that constant, ordered
		// by codees ascending.
		List<Model.Group> listc = bll.GetPageList(CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S, PageIndex, strWhere, strTables, out recordCount, PrimaryKey);
		#region
		sb.Append("<TABLE style='border:1px solid #cccccc;' border='0' >");
		sb.Append("<TBODY>");
		sb.Append("<TR>");
		sb.Append("<td colspan='2' style='line-height:17px;'>");
		sb.Append("<script type='text/javascript'>");
		sb.Append("d = new dTree('d');");
		if (listc != null && listc.Count > 0)
		{
			// Node 0 with parent -1 is the root, and every group below is added with parent 0,
			// giving a one-level tree.
			sb.Append("d.add(0,-1,0,' 通讯录组','cgroups.aspx','','send.aspx?action=group&groupid=all');");
			foreach (Model.Group ur in listc)
			{
				string groupname = ur.groupname;
				// Names longer than 6 characters are shortened for the label: a 10-character name
				// shows its first 6 characters plus "...". The full name is passed later as
				// another argument.
				if (ur.groupname.Length > 6)
				{
					groupname = ur.groupname.Substring(0, 6) + "...";
				}
				sb.Append("d.add(" + ur.groupid + ", ");
				sb.Append("0, ");
				sb.Append(ur.groupid + ", ");
				// Names are placed inside single-quoted JavaScript strings, hence
				// JavaScriptStringEncode rather than HTML encoding.
				sb.Append("'" + System.Web.HttpUtility.JavaScriptStringEncode(groupname) + "', ");
				sb.Append("'cgroups.aspx?groupid=" + ur.groupid + "', ");
				//保基本组
				if (ur.codees == -2)
				{
					sb.Append("'', ");
				}
				else
				{
					sb.Append("'cgroups.aspx?action=delgroup&groupid=" + ur.groupid + "', ");
				}
				sb.Append("'send.aspx?action=group&groupid=" + ur.groupid + "', ");
				sb.Append("'" + System.Web.HttpUtility.JavaScriptStringEncode(ur.groupname) + "', ");
				sb.Append("'', ");
				sb.Append("'', ");
				sb.Append("'');");
			}
			// The whole-group transfer controls are added only when the user has at least one
			// group.
			msg += "<tr><td colspan='2' align='center' style='border-bottom: none;'>通讯录组整组号码转移<br/>从<br/><select name='srcgroupid' id='srcgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>" + getAllGroupCheck() + "</select><br/><input name=\"btnchangegroup\" ID=\"btnchangegroup\" type=\"button\" class='button' style='margin:2px 0 2px 0;' onclick='changegroupnum();' value=\" 转到 \" /><br/><select name='resgroupid' id='resgroupid' style='width:140px;line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;'>" + getAllGroupInit() + "</select></td></tr>";
		}
		else
		{
			sb.Append("d.add(0,-1,0,' 通讯录组','cgroups.aspx','','send.aspx?action=group&groupid=all');");
		}
		sb.Append("document.write(d);");
		sb.Append("</script>");
		sb.Append("</td></tr>");
		//加组录入部份
		sb.Append("<TR id='form' style='border-bottom: none;'>");
		// Posts to this page with action=addgroup, and subCheck runs in the browser before the
		// submit.
		sb.Append("<form method=\"post\" onsubmit='return subCheck()' action=\"cgroups.aspx?action=addgroup\" name=\"groupForm\" id=\"groupForm\">");
		sb.Append("<td>");
		sb.Append("<input type='text' name='groupname' value='' id='groupname' maxlength='25' minLength='1' nullable='false' errMsg='建立群组' valueType='STRING'>");
		sb.Append("</td>");
		sb.Append("<td>");
		sb.Append("<input name=\"btnAdd\" ID=\"btnAdd\" class='button' type=\"submit\" value=\"添加\" />");
		sb.Append("</td>");
		sb.Append("</form>");
		sb.Append("</TR>");
		sb.Append(msg);
		//加组录入部份
		sb.Append("</TBODY>");
		sb.Append("</TABLE>");
		#endregion
		return sb.ToString();
	}
	#endregion

	#region 联系人组操作
	/// <summary>
	/// 只保留数字ID
	/// </summary>
	private static string getIdList(string ids)
	{
		// Example: " 5, x,7," gives "5,7"; null, empty or all-invalid input gives "", which
		// callers test before building SQL.
		List<string> list = new List<string>();
		if (!String.IsNullOrEmpty(ids))
		{
			foreach (string id in ids.Split(','))
			{
				int n;
				if (int.TryParse(id.Trim(), out n))
				{
					list.Add(n.ToString());
				}
			}
		}
		return String.Join(",", list);
	}
	/// <summary>
	/// 删除用户
	/// </summary>
	public void deleteClients(string clientids)
	{
		string ids = getIdList(clientids);
		// With no numeric id the delete is skipped, but the log entry and the success alert are
		// still written.
		if (ids != "")
		{
			DbHelperSQL.ExecuteSql("delete from tbl_client where clientid in (" + ids + ") and userid=" + u.userid);
		}
		Model.Log logmodel = new Model.Log();
		logmodel.ip = Utils.GetIp();
		logmodel.content = "删除联系人成功";
		logmodel.userid = u.userid;
		new BLL.LogBLL().Add(logmodel);
		// WriteJs does not end the response, so the page continues to render below the script.
		WriteJs("alert('删除联系人成功！');location.href='cgroups.aspx?groupid=" + groupid + "';");
	}
	/// <summary>
	/// 通讯录号码转移
	/// </summary>
	public void chgclientstogroup(string clientids)
	{
		int destgroupid;
		string ids = getIdList(clientids);
		// The move runs only when the destination parses as an int and at least one numeric client
		// id remains.
		if (int.TryParse(srcnumgroupid, out destgroupid) && ids != "")
		{
			DbHelperSQL.ExecuteSql("update tbl_client set groupid=" + destgroupid + " where clientid in (" + ids + ") and userid=" + u.userid);
		}
		Model.Log logmodel = new Model.Log();
		logmodel.ip = Utils.GetIp();
		logmodel.content = "通讯录号码转移成功";
		logmodel.userid = u.userid;
		new BLL.LogBLL().Add(logmodel);
		Response.Write("<script type='text/javascript'>alert('通讯录号码转移成功！');location.href='cgroups.aspx?groupid=" + groupid + "';</script>");
	}
	/// <summary>
	/// 删除用户
	/// </summary>
	public void deleteClient(int clientid)
	{
		BLL.ClientBLL bll = new BLL.ClientBLL();
		bll.Delete(clientid);
		Model.Log logmodel = new Model.Log();
		logmodel.ip = Utils.GetIp();
		logmodel.content = "删除联系人成功";
		logmodel.userid = u.userid;
		new BLL.LogBLL().Add(logmodel);
		// Unlike the other contact operations, this one redirects to customer.aspx.
		WriteJs("alert('删除联系人成功！');location.href='customer.aspx?groupid=" + groupid + "';");
	}
	/// <summary>
	/// 获取群组列表
	/// </summary>
	/// <returns></returns>
	private string getGroup(string groupid)
	{
		BLL.GroupBLL bll = new BLL.GroupBLL();
		string msg = "<option value=''>请选择</option>";
		DataSet ds = bll.GetList(" userid=" + u.userid);
		// A null DataSet or one with no table yields a single "暂无组" option instead of the list.
		if (ds == null || ds.Tables.Count == 0)
		{
			return "<option value=''>暂无组</option>";
		}
		foreach (DataRow dr in ds.Tables[0].Rows)
		{
			if (groupid == dr["groupid"].ToString())
			{
				msg += "<option value=\"" + dr["groupid"].ToString() + "\" selected='selected'>" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
			}
			else
			{
				msg += "<option value=\"" + dr["groupid"].ToString() + "\">" + Server.HtmlEncode(dr["groupname"].ToString()) + "</option>";
			}
		}
		return msg;
	}
	/// <summary>
	/// 获取用户列表
	/// </summary>
	/// <returns></returns>
	public string getclientList()
	{
		string msg = "";
		string strWhere = " 1=1 ";
		if (groupid != "")
		{
			int gid;
			// A groupid that does not parse filters on -1.
			if (!int.TryParse(groupid, out gid)) { gid = -1; }
			strWhere += " and ( groupid=" + gid + " )";
		}

		if (!String.IsNullOrEmpty(Request["clientname"]))
		{
			clientname = Request["clientname"];
			// Single quotes are doubled so that the typed text stays inside the LIKE string
			// literal; the raw value is kept in clientname for the paging links.
			strWhere += " and ( clientname like '%" + Request["clientname"].Replace("'", "''") + "%' )";
		}
		if (!String.IsNullOrEmpty(Request["mobile"]))
		{
			mobile = Request["mobile"];
			strWhere += " and ( mobile like '%" + Request["mobile"].Replace("'", "''") + "%' )";
		}
		// The user restriction is added last and applies whatever other filters are present.
		strWhere += " and ( userid=" + u.userid + " )";

		int recordCount;
		string strTables = "*";
		string PrimaryKey = "order by clientid desc";
		BLL.ClientBLL bll = new BLL.ClientBLL();
		// The page number comes from the "page" request value, with 1 as the fallback.
		this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
		List<Model.Client> listc = bll.GetPageList(pageSize, this.PageIndex, strWhere, strTables, out recordCount, PrimaryKey);
		if (listc != null && listc.Count > 0)
		{
			BLL.GroupBLL gbll = new BLL.GroupBLL();
			List<Model.Group> listg = gbll.GetModelList(" userid=" + u.userid + " ");
			// The set of this user's existing group ids, used to find contacts whose group no
			// longer exists.
			Dictionary<int, int> gdic = getgdic(listg);
			foreach (Model.Client ur in listc)
			{
				string groupname = "";
				string birthday = "";
				try
				{
					// Only 10-character values other than the listed placeholders are shown as
					// month-day. Example: "1985.03.07" becomes "1985-03-07", splits into 1985, 03
					// and 07, and displays "03-07". Any exception is logged and leaves birthday
					// blank.
					if (ur.birthday != null && !ur.birthday.ToString().Equals("1901-01-01")
						&& !ur.birthday.ToString().Equals("0001-1-1") && ur.birthday.Length == 10)
					{
						string[] a = ur.birthday.ToString().Replace(".", "-").Split(" ".ToCharArray());
						string[] b = a[0].Split("-".ToCharArray());
						if (b.Length >= 2)
						{
							birthday = b[1] + "-" + b[2];
						}
					}
				}catch(Exception e)
				{
					Common.LogsHelper.Error("cgroups {0} # ", e.Message);
					Common.LogsHelper.Error("cgroups {0} # ", e.Source);
					Common.LogsHelper.Error("cgroups {0} # ", e.ToString());
				}
				// A contact whose group id is not among the user's groups is set to groupid 0 in
				// the database and shown with a blank group name; if listg is null or empty, every
				// listed contact takes this path.
				if (gdic.ContainsKey(ur.groupid))
				{
					groupname = ur.groupname;
				}
				else
				{
					//如果不存在此分组了,则默认变成不分组
					try
					{
						DbHelperSQL.ExecuteSql("update tbl_client set groupid=0 where userid=" + u.userid + " and groupid=" + ur.groupid);
					}catch(Exception e)
					{
						Common.LogsHelper.Error("cgroups {0} # ", e.Message);
						Common.LogsHelper.Error("cgroups {0} # ", e.Source);
						Common.LogsHelper.Error("cgroups {0} # ", e.ToString());
					}
					groupname = "";
				}
				// The checkbox value joins id and number as "clientid|mobile", for example
				// "42|13800000000".
				msg += "<TR><td style='padding-left:5px;'><input type='checkbox' name='mobile' value='" + ur.clientid + "|" + Server.HtmlEncode(ur.mobile) + "' /></td><td>" + Server.HtmlEncode(ur.mobile) + "</td><td>" + Server.HtmlEncode(ur.clientname) + "</td><td>" + Server.HtmlEncode(groupname) + "</td><td>" + birthday + "</td><td>" + Server.HtmlEncode(ur.company) + "</td><td>";
				msg += " <a href='javascript:void(0);' onclick='javascript:editclient(" + ur.clientid + ");return false;'>编辑</a> | <a href='#' onclick='location.href =\"send.aspx?tel=" + Server.UrlEncode(ur.mobile) + "\"'>发短信</a>";
				msg += "</td></TR>";
			}
		}
		else
		{
			msg += "<TR><td colspan='9' style='padding-left:5px;'>暂无联系人</td></TR>";
		}
		msg += "</TBODY></TABLE>";

		//数据条数
		this.RecordCount = recordCount;
		//当前索引
		int PageIndex = DataConverter.StrToInt(StringHelper.NullToSting(Request["page"]), 1);
		// The query-string part carries groupid, mobile and clientname so that page links keep the
		// current filter.
		pageStr = MyPage.PageShow(
						pageSize,
						this.RecordCount,
						PageIndex,
						this.PageIndex,
						"groupid=" + groupid + "&mobile=" + mobile + "&clientname=" + clientname,
						"",
						"", "个联系人信息");
		return msg;
	}
	#endregion
	/// <summary>
	/// 获取群组hashtable
	/// </summary>
	/// <param name="glist"></param>
	/// <returns></returns>
	public static Dictionary<int, int> getgdic(List<Group> glist)
	{
		// Used as a set: key and value are both the group id, and duplicate ids overwrite each
		// other. A null or empty list gives an empty dictionary.
		Dictionary<int, int> gdic = new Dictionary<int, int>();
		if (glist != null && glist.Count > 0)
		{
			foreach (Model.Group gg in glist)
			{
				gdic[gg.groupid] = gg.groupid;
			}
		}
		return gdic;
	}
	/// <summary>
	/// 统一写输出脚本方法
	/// </summary>
	/// <param name="jsContent"></param>
	protected void WriteJs(string jsContent)
	{
		StringBuilder Builder = new StringBuilder();
		Builder.Append("<script language='javascript' defer>");
		// jsContent is used as a composite format string, so any literal { or } in it has to be
		// doubled, or AppendFormat throws.
		Builder.AppendFormat(jsContent);
		Builder.Append("</script>");
		Response.Write(Builder.ToString());
	}
}
