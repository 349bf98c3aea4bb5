/*
 * Serves SMS and MMS recharge statistics as CSV downloads for the signed-in user, choosing one of
 * nine exports from the action query parameter. Each down* method copies the filter parameters
 * into the page's properties and builds raw SQL WHERE text. That text covers the accounts tied to
 * the user's role, plus accounts whose tbl_voucher rows name the user as operator, and goes to a
 * TaskBLL query. The matching Create*Excel method streams a header line, one line per countvoucher
 * and a totals line as GB2312 text, then ends the response. The combined exports build one
 * condition over SMS creation times and one over MMS, and the day and month exports also switch
 * layout on statisshowType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Model;
using System.Data.SqlClient;
using BLL;
using Common;
public partial class excel_uservoucherexcel : Common.Base
{
	#region
	/// <summary>
	/// Signed-in user, taken from Session in Page_Load. Every export reads its usertype to choose
	/// the role filter, and its userid for both the role subquery and the operator branch. It is
	/// only assigned on a non-postback request, which is also the only path that calls an export.
	/// </summary>
	public Model.user u;
	private int pageIndex = 1;
	private string _table = "";
	private string _month = "";
	private string _account;
	private string _company = "";
	private string _mobile = "";
	private string _endtime = "";
	private string _starttime = "";
	private string _userid = "";
	private string _pageStr = "";
	private int recordCount;
	#endregion 
	/// <summary>
	/// 页面初始化
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void Page_Load(object sender, EventArgs e)
	{
		// Exports run only on the initial request. On a postback Page_Load does nothing here, and
		// u stays unassigned.
		if (!IsPostBack)
		{
			object user = Session["userinfo"];
			if (user == null)
			{
				// Server.Transfer hands the request to the session page and ends this page's
				// execution, so no export runs without a user object in Session.
				Server.Transfer("../session.aspx"); Response.End();
			}
			Common.DataSecurity.ProcessRequest();
			// Reached only with a non-null session value. A stored object of another type would
			// throw InvalidCastException here before any header is written.
			u = (Model.user)Session["userinfo"];
			string action = "";
			// A missing or empty action leaves action as the empty string. That matches none of
			// the branches below, so the request falls through to the combined summary at the end.
			if (!string.IsNullOrEmpty(Request["action"]))
			{
				action = Request["action"];
			}
			//彩信、短信汇总下载
			if (action == "downall")
			{
				// Each export finishes by ending the response itself, so one request produces
				// exactly one file; the return keeps a second export from following.
				downalls();
				return;
			}
			//彩信、短信按照日期下载
			if (action == "downallday")
			{
				downallday();
				return;
			}
			//彩信、短信按照月份下载
			if (action == "downallmonth")
			{
				downallmonth();
				return;
			}
			//短信汇总下载
			if (action == "downsms")
			{
				downsms();
				return;
			}
			//短信按照天下载
			if (action == "downsmsday")
			{
				downsmsday();
				return;
			}
			//短信按照月下载
			if (action == "downsmsmonth")
			{
				downsmsmonth();
				return;
			}
			//彩信汇总下载
			if (action == "downmms")
			{
				downmms();
				return;
			}
			//彩信汇总汇总下载按天
			if (action == "downmmsday")
			{
				downmmsday();
				return;
			}
			//彩信按月下载
			if (action == "downmmsmonth")
			{
				downmmsmonth();
				return;
			}
			// Fallback for an absent or unrecognised action: the combined SMS and MMS summary with
			// the same filters as the downall action.
			downalls();
		}

	}
	#region 彩信、短信充值情况汇总下载
	/// <summary>
	/// 彩信、短信充值情况列表汇总下载
	/// </summary>
	public void downalls()
	{
		// Eight headers: four identity columns, the SMS and MMS summary cells, then billing method
		// and failed-send refund. CreateExcel leaves the last two empty on every data row and on
		// the totals line.
		string[] title = { "客户账号", "归属客服", "归属财务", "归属业务", "短信充值情况", "彩信充值情况", "计费方式", "发送失败返还数量" };
		// strWhere filters the SMS side on smscreatetime and strWheres filters the MMS side on
		// mmscreatetime. Both receive the same filters in the same order, so the two queries
		// select the same set of accounts.
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		System.Text.StringBuilder strWheres = new System.Text.StringBuilder();
		// The leading 1=1 lets every later clause start with and, whichever filters end up being
		// applied.
		strWhere.Append(" 1=1 ");
		strWheres.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			// Role 1 sees accounts whose businessuserid is the user's id, role 2 those with that
			// serviceuserid, and role 6 those with that manageruserid. Role 3 and any other
			// usertype add no role restriction. Example: a role 2 user with userid 5 appends and
			// userid in (select userid from tbl_user where serviceuserid=5).
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
			strWheres.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
			strWheres.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
			strWheres.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// Start and end come from the request with single quotes doubled by SqlText and are
		// inserted as quoted literals. The database compares them with the creation-time columns,
		// so callers send date-time text such as yyyy-MM-dd HH:mm:ss.
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			// An empty start defaults to midnight today, and an empty end (below) defaults to the
			// current moment. With no dates sent, the summary covers today up to the time of the
			// request.
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
		}
		strWhere.Append(" and (smscreatetime>='" + starttime + "') ");
		strWheres.Append(" and (mmscreatetime>='" + starttime + "') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		strWhere.Append(" and (smscreatetime<='" + endtime + "') ");
		strWheres.Append(" and (mmscreatetime<='" + endtime + "') ");
		//公司名
		company = SqlText(Request["company"]);
		// Text filters use charindex(value, column)>0, a substring test. An account filter of ab
		// matches ab01 and also xab, so these filters narrow rows rather than pick one exact
		// account.
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		// accountType goes through SqlInt, so only a parsed integer is inserted, unquoted, into
		// the usertype subquery. Non-numeric or missing input becomes null and this filter is
		// skipped on both sides.
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		//计费方式
		billingtype = Request["serviceuserid"];
		// The or-branch adds accounts that appear in tbl_voucher with optuserid equal to the
		// current user, repeating the time range and filters. SQL gives and precedence over or, so
		// the condition reads (role scope and filters) or (operator scope and filters). The role
		// restriction does not limit this second group.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") ");
		strWhere.Append(" and smscreatetime>='" + starttime + "'");
		strWhere.Append(" and smscreatetime<='" + endtime + "' ");
		strWheres.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") ");
		strWheres.Append(" and mmscreatetime>='" + starttime + "' ");
		strWheres.Append(" and mmscreatetime<='" + endtime + "' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// Closes the group opened by the or-branch on each builder, after the repeated filters
		// have been appended inside it.
		strWhere.Append(")");
		strWheres.Append(")");
		// TaskBLL receives both condition strings and returns countvoucher objects. CreateExcel
		// reads their account fields and their sms and mms counts, amounts and averages.
		BLL.TaskBLL bll = new BLL.TaskBLL();
		List<countvoucher> statusList = bll.GetAllVoucherCountList(strWhere.ToString(), strWheres.ToString());
		// The file name is voucher_all_excel plus a timestamp in yyyyMMddhhmmssffff form, where hh
		// is the 12-hour clock and ffff gives ten-thousandths of a second.
		CreateExcel(statusList, title, "voucher_all_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");

	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateExcel(List<Model.countvoucher> statusList, string[] title, string FileName)
	{
		// Writes straight into the page response, so this must be the last step of the request.
		// The resp.End call at the bottom stops page processing once the file is out.
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		// excelStr builds the header line. excelStrs holds one data line at a time and is cleared
		// after each write, so the response gets each line as soon as it is formed.
		string excelStr = "";
		string excelStrs = "";
		// Joins the titles with commas and ends the last one with a newline: titles A, B and C
		// yield A,B,C followed by a line feed. The column count of the file therefore follows the
		// title array passed in.
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		// A null or empty list produces a file holding only the header line, with no data rows and
		// no totals line.
		if (statusList != null && statusList.Count > 0)
		{
			// Running float totals of counts and amounts across all rows, used only for the totals
			// line after the loop.
			float smswhole = 0;
			float smsfee = 0;
			float mmswhole = 0;
			float mmsfee = 0;
			string mmstruly = "";
			string smstruly = "";
			foreach (Model.countvoucher n in statusList)
			{
				smswhole += n.smsallvoucher;
				smsfee += n.smsallmoney;
				mmswhole += n.mmsallvoucher;
				mmsfee += n.mmsallmoney;
				// Per-channel cell: 无 (none) when the count is zero, otherwise count, amount and
				// the row's own average joined by slashes. Example: 100 items, 5 yuan, 0.05 each
				// gives 共充值100条/共5元/每条0.05元. Slashes keep the cell free of commas so it stays one
				// CSV column.
				if (n.mmsallvoucher == 0)
				{
					mmstruly = "无";
				}
				else
				{
					mmstruly = "共充值" + n.mmsallvoucher + "条/共" + n.mmsallmoney + "元/每条" + n.mmsaverage + "元";
				}
				if (n.smsallvoucher == 0)
				{
					smstruly = "无";
				}
				else
				{
					smstruly = "共充值" + n.smsallvoucher + "条/共" + n.smsallmoney + "元/每条" + n.smsaverage + "元";
				}
				// Row layout: account, then the service, financial and business accounts, the SMS
				// cell, the MMS cell and two empty cells, eight cells matching the eight titles.
				excelStrs = excelStrs + n.account + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + smstruly + "," + mmstruly + ",,\n";
				resp.Write(excelStrs);
				excelStrs = "";
			}
			// The totals average is recomputed as total amount over total count, not as a mean of
			// row averages. Rows of 100 items for 5 yuan and 300 items for 9 yuan give 400 items,
			// 14 yuan, 0.035 each. The > 0 test prevents dividing by a zero count and prints 无
			// instead.
			if (mmswhole > 0)
			{
				mmstruly = "共充值" + mmswhole + "条/共" + mmsfee + "元/每条" + mmsfee / mmswhole + "元";
			}
			else
			{
				mmstruly = "无";
			}
			if (smswhole > 0)
			{
				smstruly = "共充值" + smswhole + "条/共" + smsfee + "元/每条" + smsfee / smswhole + "元";
			}
			else
			{
				smstruly = "无";
			}
			// 总计 in the first cell plus three empty cells places the SMS and MMS totals under
			// their headers, with two trailing empty cells to fill the eight columns.
			excelStrs = excelStrs + "总计,,,," + smstruly + "," + mmstruly + ",,\n";
			resp.Write(excelStrs);
		}
		// Response.End sends what was written and stops the request, throwing ThreadAbortException
		// internally, so nothing after the export call in Page_Load runs.
		resp.End();
	}
	#endregion
	#region 彩信、短信充值情况按天下载
	/// <summary>
	/// 彩信、短信充值情况列表按天下载
	/// </summary>
	public void downallday()
	{
		// Same two-builder structure as downalls, but the start and end parameters are treated as
		// whole days instead of exact moments.
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		System.Text.StringBuilder strWheres = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		strWheres.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
			strWheres.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
			strWheres.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
			strWheres.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// Here start and end are expected as dates only, and the code appends 00:00:00 to the
		// start and 23:59:59 to the end. With neither sent, both default to today, so the range
		// runs from today's 00:00:00 to 23:59:59.
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		strWhere.Append(" and (smscreatetime>='" + starttime + " 00:00:00') ");
		strWheres.Append(" and (mmscreatetime>='" + starttime + " 00:00:00') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		strWhere.Append(" and (smscreatetime<='" + endtime + " 23:59:59') ");
		strWheres.Append(" and (mmscreatetime<='" + endtime + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		//计费方式
		billingtype = Request["serviceuserid"];
		// The operator branch repeats the whole-day bounds and filters. Only tbl_voucher.optuserid
		// links these accounts to the user; no smsoptuserid or mmsoptuserid column is tested in
		// this export.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") ");
		strWhere.Append(" and smscreatetime>='" + starttime + " 00:00:00'");
		strWhere.Append(" and smscreatetime<='" + endtime + " 23:59:59' ");
		strWheres.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") ");
		strWheres.Append(" and mmscreatetime>='" + starttime + " 00:00:00' ");
		strWheres.Append(" and mmscreatetime<='" + endtime + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		strWheres.Append(")");
		// statisshowType is reset first, so an absent parameter means empty, which selects the
		// whole-network layout. Any non-empty value, whatever its text, selects the grouped
		// per-account layout.
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			// Whole-network layout: four headers, with rows labelled by statistime. The empty
			// statisshowType is forwarded so the writer picks the matching four-cell rows.
			string[] title = { "统计日期", "短信充值情况", "彩信充值情况", "发送失败返还数量" };
			BLL.TaskBLL bll = new BLL.TaskBLL();
			List<countvoucher> statusList = bll.GetAllDayWholeVoucherStatisList(strWhere.ToString(), strWheres.ToString());
			CreateAllDayExcel(statusList, title, "voucher_allday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			// Grouped layout adds the account and its three owning accounts around the date, eight
			// headers in all. The same statisshowType is forwarded so CreateAllDayExcel writes
			// eight-cell rows.
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "短信充值情况", "彩信充值情况", "发送失败返还数量" };
			BLL.TaskBLL bll = new BLL.TaskBLL();
			List<countvoucher> statusList = bll.GetAllDayUnitVoucherStatisList(strWhere.ToString(), strWheres.ToString());
			CreateAllDayExcel(statusList, title, "voucher_allday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateAllDayExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		// Same response setup and header line as CreateExcel. statisshowType must agree with the
		// title array the caller chose, or the row cells will not sit under the right headers.
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		if (statusList != null && statusList.Count > 0)
		{
			float smswhole = 0;
			float smsfee = 0;
			float mmswhole = 0;
			float mmsfee = 0;
			string mmstruly = "";
			string smstruly = "";

			// Empty statisshowType writes four cells per row: statistime, SMS cell, MMS cell and
			// one empty refund cell, matching the four whole-network titles.
			if (string.IsNullOrEmpty(statisshowType))
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole += n.smsallvoucher;
					smsfee += n.smsallmoney;
					mmswhole += n.mmsallvoucher;
					mmsfee += n.mmsallmoney;
					if (n.mmsallvoucher == 0)
					{
						mmstruly = "无";
					}
					else
					{
						mmstruly = "共充值" + n.mmsallvoucher + "条/共" + n.mmsallmoney + "元/每条" + n.mmsaverage + "元";
					}
					if (n.smsallvoucher == 0)
					{
						smstruly = "无";
					}
					else
					{
						smstruly = "共充值" + n.smsallvoucher + "条/共" + n.smsallmoney + "元/每条" + n.smsaverage + "元";
					}
					excelStrs = excelStrs + n.statistime + "," + smstruly + "," + mmstruly + ",\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// In this branch the totals average is printed as the raw float quotient: 14 yuan
				// over 400 items prints 0.035, while 10 over 3 prints a longer float string.
				if (mmswhole > 0)
				{
					mmstruly = "共充值" + mmswhole + "条/共" + mmsfee + "元/每条" + mmsfee / mmswhole + "元";
				}
				else
				{
					mmstruly = "无";
				}
				if (smswhole > 0)
				{
					smstruly = "共充值" + smswhole + "条/共" + smsfee + "元/每条" + smsfee / smswhole + "元";
				}
				else
				{
					smstruly = "无";
				}
				excelStrs = excelStrs + "总计" + "," + smstruly + "," + mmstruly + ",\n";
				resp.Write(excelStrs);
			}
			else
			{
				// Grouped rows: account, statistime, the service, financial and business accounts,
				// SMS cell, MMS cell and an empty refund cell, eight cells in all.
				foreach (Model.countvoucher n in statusList)
				{
					smswhole += n.smsallvoucher;
					smsfee += n.smsallmoney;
					mmswhole += n.mmsallvoucher;
					mmsfee += n.mmsallmoney;
					if (n.mmsallvoucher == 0)
					{
						mmstruly = "无";
					}
					else
					{
						mmstruly = "共充值" + n.mmsallvoucher + "条/共" + n.mmsallmoney + "元/每条" + n.mmsaverage + "元";
					}
					if (n.smsallvoucher == 0)
					{
						smstruly = "无";
					}
					else
					{
						smstruly = "共充值" + n.smsallvoucher + "条/共" + n.smsallmoney + "元/每条" + n.smsaverage + "元";
					}
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + smstruly + "," + mmstruly + ",\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				if (mmswhole > 0)
				{
					// In the grouped branch the totals averages use ToString(0.000): 10 yuan over
					// 3 items gives 3.333 and 14 over 400 gives 0.035. As before, a zero total
					// count prints 无 instead of dividing.
					mmstruly = "共充值" + mmswhole + "条/共" + mmsfee + "元/每条" + (mmsfee / mmswhole).ToString("0.000") + "元";
				}
				else
				{
					mmstruly = "无";
				}
				if (smswhole > 0)
				{
					smstruly = "共充值" + smswhole + "条/共" + smsfee + "元/每条" + (smsfee / smswhole).ToString("0.000") + "元";
				}
				else
				{
					smstruly = "无";
				}
				// 总计 plus four empty cells pushes the totals under the SMS and MMS columns of the
				// grouped layout, with a final empty refund cell.
				excelStrs = excelStrs + "总计,,,,," + smstruly + "," + mmstruly + ",\n";
				resp.Write(excelStrs);
			}


		}
		// Ends the response in both layouts, including when the list was empty and only the header
		// line went out.
		resp.End();
	}
	#endregion
	#region 彩信、短信充值情况按月下载
	/// <summary>
	/// 彩信、短信充值情况列表按月下载
	/// </summary>
	public void downallmonth()
	{
		// Year and month parameters are read with int.Parse, so a non-numeric value throws
		// FormatException before any header is written. An absent value defaults to the current
		// year or month.
		startyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["startyear"]))
		{
			startyear = int.Parse(Request["startyear"]);
		}
		// DateTime.Now.ToString with MM yields a two-digit month such as 04, which int.Parse turns
		// into 4.
		startmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["startmonth"]))
		{
			startmonth = int.Parse(Request["startmonth"]);
		}
		endyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["endyear"]))
		{
			endyear = int.Parse(Request["endyear"]);
		}
		endmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["endmonth"]))
		{
			endmonth = int.Parse(Request["endmonth"]);
		}
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		System.Text.StringBuilder strWheres = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		strWheres.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
			strWheres.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
			strWheres.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
			strWheres.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// Bounds are concatenated from integers without padding, so start year Y and month 4 give
		// Y-4-01 00:00:00. The end bound takes its last day from DateTime.DaysInMonth: month 2
		// gives 28 or 29 depending on the year, month 4 gives 30. A month outside 1 to 12 makes
		// DaysInMonth throw ArgumentOutOfRangeException.
		strWhere.Append(" and (smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00') ");
		strWheres.Append(" and (mmscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00') ");
		strWhere.Append(" and (smscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59') ");
		strWheres.Append(" and (mmscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// Besides the tbl_voucher optuserid test, this operator branch requires smsoptuserid on
		// the SMS side, and mmsoptuserid on the MMS side, to equal the user's id.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and smsoptuserid=" + u.userid + " ");
		strWhere.Append(" and smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00' ");
		strWhere.Append(" and smscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59' ");
		strWheres.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and mmsoptuserid=" + u.userid + "");
		strWheres.Append(" and mmscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00' ");
		strWheres.Append(" and mmscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
			strWheres.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
			strWheres.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
			strWheres.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
			strWheres.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
			strWheres.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
			strWheres.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		strWheres.Append(")");
		//计费方式
		billingtype = Request["serviceuserid"];
		// Layout switch as in downallday: empty or absent means whole-network, any other value
		// means grouped.
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			string[] title = { "统计日期", "短信充值情况", "彩信充值情况", "发送失败返还数量" };
			BLL.TaskBLL bll = new BLL.TaskBLL();
			// CreateAllMonthExcel writes each row's statistime as TaskBLL returns it, so the month
			// label format comes from the query layer, not from this page.
			List<countvoucher> statusList = bll.GetAllMonthWholeVoucherStatisList(strWhere.ToString(), strWheres.ToString());
			CreateAllMonthExcel(statusList, title, "voucher_allmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "短信充值情况", "彩信充值情况", "发送失败返还数量" };
			BLL.TaskBLL bll = new BLL.TaskBLL();
			List<countvoucher> statusList = bll.GetAllMonthUnitVoucherStatisList(strWhere.ToString(), strWheres.ToString());
			CreateAllMonthExcel(statusList, title, "voucher_allmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateAllMonthExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		// Line for line the same writer as CreateAllDayExcel; only the caller's queries, titles
		// and file name differ. A change to the row layout has to be made in both to keep day and
		// month files alike.
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		if (statusList != null && statusList.Count > 0)
		{
			float smswhole = 0;
			float smsfee = 0;
			float mmswhole = 0;
			float mmsfee = 0;
			string mmstruly = "";
			string smstruly = "";

			// Whole-network branch: each row is statistime, SMS cell, MMS cell and an empty refund
			// cell.
			if (string.IsNullOrEmpty(statisshowType))
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole += n.smsallvoucher;
					smsfee += n.smsallmoney;
					mmswhole += n.mmsallvoucher;
					mmsfee += n.mmsallmoney;
					if (n.mmsallvoucher == 0)
					{
						mmstruly = "无";
					}
					else
					{
						mmstruly = "共充值" + n.mmsallvoucher + "条/共" + n.mmsallmoney + "元/每条" + n.mmsaverage + "元";
					}
					if (n.smsallvoucher == 0)
					{
						smstruly = "无";
					}
					else
					{
						smstruly = "共充值" + n.smsallvoucher + "条/共" + n.smsallmoney + "元/每条" + n.smsaverage + "元";
					}
					excelStrs = excelStrs + n.statistime + "," + smstruly + "," + mmstruly + ",\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				if (mmswhole > 0)
				{
					// Totals average printed unformatted in this branch; a zero total count prints
					// 无 rather than dividing.
					mmstruly = "共充值" + mmswhole + "条/共" + mmsfee + "元/每条" + mmsfee / mmswhole + "元";
				}
				else
				{
					mmstruly = "无";
				}
				if (smswhole > 0)
				{
					smstruly = "共充值" + smswhole + "条/共" + smsfee + "元/每条" + smsfee / smswhole + "元";
				}
				else
				{
					smstruly = "无";
				}
				// 总计 then the SMS and MMS totals and an empty cell, four cells like the data rows
				// above it.
				excelStrs = excelStrs + "总计," + smstruly + "," + mmstruly + ",\n";
				resp.Write(excelStrs);
			}
			else
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole += n.smsallvoucher;
					smsfee += n.smsallmoney;
					mmswhole += n.mmsallvoucher;
					mmsfee += n.mmsallmoney;
					if (n.mmsallvoucher == 0)
					{
						mmstruly = "无";
					}
					else
					{
						mmstruly = "共充值" + n.mmsallvoucher + "条/共" + n.mmsallmoney + "元/每条" + n.mmsaverage + "元";
					}
					if (n.smsallvoucher == 0)
					{
						smstruly = "无";
					}
					else
					{
						smstruly = "共充值" + n.smsallvoucher + "条/共" + n.smsallmoney + "元/每条" + n.smsaverage + "元";
					}
					// Grouped rows carry account, statistime and the three owning accounts ahead
					// of the SMS and MMS cells, matching the eight grouped titles.
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + smstruly + "," + mmstruly + ",\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				if (mmswhole > 0)
				{
					// Grouped totals averages are rounded to three decimals with ToString(0.000),
					// e.g. 7 yuan over 200 items prints 0.035.
					mmstruly = "共充值" + mmswhole + "条/共" + mmsfee + "元/每条" + (mmsfee / mmswhole).ToString("0.000") + "元";
				}
				else
				{
					mmstruly = "无";
				}
				if (smswhole > 0)
				{
					smstruly = "共充值" + smswhole + "条/共" + smsfee + "元/每条" + (smsfee / smswhole).ToString("0.000") + "元";
				}
				else
				{
					smstruly = "无";
				}
				// Five leading cells align the totals under the SMS and MMS columns of the grouped
				// layout.
				excelStrs = excelStrs + "总计,,,,," + smstruly + "," + mmstruly + ",\n";
				resp.Write(excelStrs);
			}


		}
		resp.End();
	}
	#endregion
	#region 短信充值情况汇总下载
	/// <summary>
	/// 短信充值情况列表汇总下载
	/// </summary>
	public void downsms()
	{
		// Nine headers for the SMS-only summary: four identity columns, count, unit price, amount,
		// billing method and refund.
		string[] title = { "客户账号", "归属客服", "归属财务", "归属业务", "充值条数", "单价", "金额", "计费方式", "发送失败返还数量" };
		// Only one condition is built, because this export reads SMS creation times and SMS fields
		// alone.
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// Start and end are handled as in downalls: exact date-time text, defaulting to midnight
		// today and the current moment.
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
		}
		strWhere.Append(" and (smscreatetime>='" + starttime + "') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		strWhere.Append(" and (smscreatetime<='" + endtime + "') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		//计费方式
		billingtype = Request["serviceuserid"];
		// The operator branch requires both an optuserid match in tbl_voucher and smsoptuserid
		// equal to the user's id, plus the same time range and filters.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and smsoptuserid=" + u.userid + " ");
		strWhere.Append(" and smscreatetime>='" + starttime + "'");
		strWhere.Append(" and smscreatetime<='" + endtime + "' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		BLL.TaskBLL bll = new BLL.TaskBLL();
		// GetSmsVoucherCountList takes the single SMS condition; CreateSmsExcel then reads only
		// the sms fields of each result.
		List<countvoucher> statusList = bll.GetSmsVoucherCountList(strWhere.ToString());
		CreateSmsExcel(statusList, title, "voucher_sms_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");

	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateSmsExcel(List<Model.countvoucher> statusList, string[] title, string FileName)
	{
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		if (statusList != null && statusList.Count > 0)
		{
			float smswhole = 0;//充值总条数
			float smsfee = 0;//充值总金额
			foreach (Model.countvoucher n in statusList)
			{
				smswhole = smswhole + n.smsallvoucher;
				smsfee = smsfee + n.smsallmoney;
				// Unlike the combined summary, the numbers go into separate cells: account, the
				// three owning accounts, count, average and amount, then empty trailing cells.
				excelStrs = excelStrs + n.account + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.smsallvoucher + "," + n.smsaverage + "," + n.smsallmoney + ",,,\n";
				resp.Write(excelStrs);
				excelStrs = "";
			}
			// Totals: summed count and amount, with unit price as amount over count, unformatted.
			// Example: rows totalling 200 items and 6 yuan print 200, 0.03 and 6 under the count,
			// price and amount headers.
			excelStrs = excelStrs + "总计,,,," + smswhole + "," + smsfee / smswhole + "," + smsfee + ",,,\n";
			resp.Write(excelStrs);
		}
		resp.End();
	}
	#endregion
	#region 短信充值按天下载
	/// <summary>
	/// 短信充值按天下载
	/// </summary>
	public void downsmsday()
	{
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		// As in downallday, start and end are dates to which 00:00:00 and 23:59:59 are appended;
		// both default to today.
		strWhere.Append(" and (smscreatetime>='" + starttime + " 00:00:00') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		strWhere.Append(" and (smscreatetime<='" + endtime + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// The operator branch needs a tbl_voucher optuserid match and smsoptuserid equal to the
		// user, within the same whole-day bounds and filters.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and smsoptuserid=" + u.userid + " ");
		strWhere.Append(" and smscreatetime>='" + starttime + " 00:00:00'");
		strWhere.Append(" and smscreatetime<='" + endtime + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		//计费方式
		billingtype = Request["serviceuserid"];
		// Empty or absent statisshowType selects the whole-network layout; any other value selects
		// grouped rows.
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		// One TaskBLL instance serves whichever layout is chosen below.
		BLL.TaskBLL bll = new BLL.TaskBLL();
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			// The headers carry the units (条 for items, 元 for yuan) because the cells hold bare
			// numbers.
			string[] title = { "统计日期", "充值数量(条)", "单价(元)", "金额(元)", "发送失败返还数量(条)" };
			List<countvoucher> statusList = bll.GetSmsDayWholeVoucherStatisList(strWhere.ToString());
			CreateSmsDayExcel(statusList, title, "voucher_smsday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "充值条数(条)", "单价(元)", "金额(元)", "发送失败返还数量" };
			List<countvoucher> statusList = bll.GetSmsDayUnitVoucherStatisList(strWhere.ToString());
			CreateSmsDayExcel(statusList, title, "voucher_smsday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateSmsDayExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		// Totals are declared before the layout switch and only accumulate inside the chosen
		// branch.
		float smswhole = 0;//充值总条数
		float smsfee = 0;//充值总金额
		if (string.IsNullOrEmpty(statisshowType))
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.smsallvoucher;
					smsfee = smsfee + n.smsallmoney;
					// Whole-network row: statistime, count, average and amount, followed by empty
					// trailing cells.
					excelStrs = excelStrs + n.statistime + "," + n.smsallvoucher + "," + n.smsaverage + "," + n.smsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// The total unit price is formatted to three decimals, so 7 yuan over 200 items
				// prints 0.035.
				excelStrs = excelStrs + "总计" + "," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		else
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.smsallvoucher;
					smsfee = smsfee + n.smsallmoney;
					// Grouped row: account, statistime, the service, financial and business
					// accounts, then count, average and amount, followed by empty cells.
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.smsallvoucher + "," + n.smsaverage + "," + n.smsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// 总计 plus four empty cells puts the totals under the count, price and amount
				// columns of the grouped layout.
				excelStrs = excelStrs + "总计,,,,," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		// The response ends whether or not any rows were found; an empty result still downloads a
		// header-only file.
		resp.End();
	}
	#endregion
	#region 短信充值情况按月下载
	/// <summary>
	/// 短信充值情况列表按月下载
	/// </summary>
	public void downsmsmonth()
	{
		// Year and month defaults and int.Parse behaviour are the same as in downallmonth; bad
		// numeric input throws before output begins.
		startyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["startyear"]))
		{
			startyear = int.Parse(Request["startyear"]);
		}
		startmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["startmonth"]))
		{
			startmonth = int.Parse(Request["startmonth"]);
		}
		endyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["endyear"]))
		{
			endyear = int.Parse(Request["endyear"]);
		}
		endmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["endmonth"]))
		{
			endmonth = int.Parse(Request["endmonth"]);
		}
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// Start is the first of startmonth, and end is DaysInMonth of endmonth at 23:59:59, both
		// concatenated without zero padding.
		strWhere.Append(" and (smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00') ");
		strWhere.Append(" and (smscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// The operator branch adds the smsoptuserid test alongside the tbl_voucher optuserid
		// subquery, with the same month bounds.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and smsoptuserid=" + u.userid + " ");
		strWhere.Append(" and smscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00' ");
		strWhere.Append(" and smscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		//计费方式
		billingtype = Request["serviceuserid"];
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		BLL.TaskBLL bll = new BLL.TaskBLL();
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			string[] title = { "统计日期", "充值数量(条)", "单价(元)", "金额(元)", "发送失败返还数量(条)" };
			// Month-level whole-network rows come from GetSmsMonthWholeVoucherStatisList and are
			// written by CreateSmsMonthExcel with the five titles above.
			List<countvoucher> statusList = bll.GetSmsMonthWholeVoucherStatisList(strWhere.ToString());
			CreateSmsMonthExcel(statusList, title, "voucher_smsmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "充值条数(条)", "单价(元)", "金额(元)", "发送失败返还数量" };
			List<countvoucher> statusList = bll.GetSmsMonthUnitVoucherStatisList(strWhere.ToString());
			CreateSmsMonthExcel(statusList, title, "voucher_smsmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateSmsMonthExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		// Same writer as CreateSmsDayExcel; only the caller and file name differ, so layout
		// changes must be made in both.
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		float smswhole = 0;//充值总条数
		float smsfee = 0;//充值总金额
		if (string.IsNullOrEmpty(statisshowType))
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.smsallvoucher;
					smsfee = smsfee + n.smsallmoney;
					excelStrs = excelStrs + n.statistime + "," + n.smsallvoucher + "," + n.smsaverage + "," + n.smsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// Whole-network total price formatted to three decimals, e.g. 10 yuan over 3 items
				// prints 3.333.
				excelStrs = excelStrs + "总计" + "," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		else
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.smsallvoucher;
					smsfee = smsfee + n.smsallmoney;
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.smsallvoucher + "," + n.smsaverage + "," + n.smsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// Grouped totals line: 总计 and four empty cells, then count, price and amount.
				excelStrs = excelStrs + "总计,,,,," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		resp.End();
	}
	#endregion
	#region 彩信充值情况汇总下载
	/// <summary>
	/// 彩信充值情况列表汇总下载
	/// </summary>
	public void downmms()
	{
		// Nine headers, identical to the SMS summary, but every value written comes from the mms
		// fields.
		string[] title = { "客户账号", "归属客服", "归属财务", "归属业务", "充值条数", "单价", "金额", "计费方式", "发送失败返还数量" };
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			// The MMS summary's role filters also include the user's own account. The subquery
			// matches userid equal to the user, or businessuserid (role 1), serviceuserid (role 2)
			// or manageruserid (role 6) equal to it.
			strWhere.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where userid=" + u.userid + " or  manageruserid=" + u.userid + ")");
		}
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
		}
		// This export filters on mmscreatetime, with the same defaults as the other summaries:
		// midnight today to now.
		strWhere.Append(" and (mmscreatetime>='" + starttime + "') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		strWhere.Append(" and (mmscreatetime<='" + endtime + "') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		//计费方式
		billingtype = Request["serviceuserid"];
		// The operator branch requires the tbl_voucher optuserid match and mmsoptuserid equal to
		// the user's id.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and mmsoptuserid=" + u.userid + "");
		strWhere.Append(" and mmscreatetime>='" + starttime + "' ");
		strWhere.Append(" and mmscreatetime<='" + endtime + "' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		BLL.TaskBLL bll = new BLL.TaskBLL();
		// GetMmsVoucherCountList takes the single MMS condition, and CreateMmsExcel reads only the
		// mms fields.
		List<countvoucher> statusList = bll.GetMmsVoucherCountList(strWhere.ToString());
		CreateMmsExcel(statusList, title, "voucher_mms_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");

	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateMmsExcel(List<Model.countvoucher> statusList, string[] title, string FileName)
	{
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		if (statusList != null && statusList.Count > 0)
		{
			// The totals keep the sms-prefixed names but accumulate mmsallvoucher and mmsallmoney.
			float smswhole = 0;//充值总条数
			float smsfee = 0;//充值总金额
			foreach (Model.countvoucher n in statusList)
			{
				smswhole = smswhole + n.mmsallvoucher;
				smsfee = smsfee + n.mmsallmoney;
				// Row: account, the three owning accounts, MMS count, average and amount, then
				// empty trailing cells.
				excelStrs = excelStrs + n.account + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.mmsallvoucher + "," + n.mmsaverage + "," + n.mmsallmoney + ",,,\n";
				resp.Write(excelStrs);
				excelStrs = "";
			}
			// The total unit price is total MMS amount over total MMS count, unformatted: 50 items
			// for 10 yuan prints 0.2.
			excelStrs = excelStrs + "总计,,,," + smswhole + "," + smsfee / smswhole + "," + smsfee + ",,,\n";
			resp.Write(excelStrs);
		}
		resp.End();
	}
	#endregion
	#region 彩信充值情况按天下载
	/// <summary>
	/// 彩信充值情况列表按天下载
	/// </summary>
	public void downmmsday()
	{
		// MMS counterpart of downsmsday: a single condition on mmscreatetime, over whole days.
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		starttime = SqlText(Request["starttime"]);
		endtime = SqlText(Request["endtime"]);
		if (string.IsNullOrEmpty(starttime))
		{
			starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		// Dates only; 00:00:00 and 23:59:59 are appended, and both default to today.
		strWhere.Append(" and (mmscreatetime>='" + starttime + " 00:00:00') ");
		if (string.IsNullOrEmpty(endtime))
		{
			endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
		}
		strWhere.Append(" and (mmscreatetime<='" + endtime + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// The operator branch pairs the tbl_voucher optuserid subquery with mmsoptuserid equal to
		// the user's id.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and mmsoptuserid=" + u.userid + "");
		strWhere.Append(" and mmscreatetime>='" + starttime + " 00:00:00' ");
		strWhere.Append(" and mmscreatetime<='" + endtime + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		//计费方式
		billingtype = Request["serviceuserid"];
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		BLL.TaskBLL bll = new BLL.TaskBLL();
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			string[] title = { "统计日期", "充值数量(条)", "单价(元)", "金额(元)", "发送失败返还数量(条)" };
			// Whole-network MMS rows per statistime, written with the five whole-network titles.
			List<countvoucher> statusList = bll.GetMmsDayWholeVoucherStatisList(strWhere.ToString());
			CreateMmsDayExcel(statusList, title, "voucher_mmsday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "充值条数(条)", "单价(元)", "金额(元)", "发送失败返还数量" };
			List<countvoucher> statusList = bll.GetMmsDayUnitVoucherStatisList(strWhere.ToString());
			CreateMmsDayExcel(statusList, title, "voucher_mmsday_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateMmsDayExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		// These totals carry sms names but sum the mms fields in both layouts below.
		float smswhole = 0;//充值总条数
		float smsfee = 0;//充值总金额
		if (string.IsNullOrEmpty(statisshowType))
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.mmsallvoucher;
					smsfee = smsfee + n.mmsallmoney;
					// Whole-network row: statistime, MMS count, average and amount, then empty
					// cells.
					excelStrs = excelStrs + n.statistime + "," + n.mmsallvoucher + "," + n.mmsaverage + "," + n.mmsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// Total price is amount over count rounded to three decimals, e.g. 3 yuan over 40
				// items prints 0.075.
				excelStrs = excelStrs + "总计" + "," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		else
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.mmsallvoucher;
					smsfee = smsfee + n.mmsallmoney;
					// Grouped row: account, statistime, three owning accounts, then MMS count,
					// average and amount.
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.mmsallvoucher + "," + n.mmsaverage + "," + n.mmsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// 总计 and four empty cells align the totals with the count, price and amount
				// columns.
				excelStrs = excelStrs + "总计,,,,," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		resp.End();
	}
	#endregion
	#region 彩信充值情况按月下载
	/// <summary>
	/// 彩信充值情况列表按月下载
	/// </summary>
	public void downmmsmonth()
	{
		// Year and month read as in downallmonth; a non-numeric parameter throws FormatException
		// before output.
		startyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["startyear"]))
		{
			startyear = int.Parse(Request["startyear"]);
		}
		startmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["startmonth"]))
		{
			startmonth = int.Parse(Request["startmonth"]);
		}
		endyear = int.Parse(DateTime.Now.ToString("yyyy"));
		if (!string.IsNullOrEmpty(Request["endyear"]))
		{
			endyear = int.Parse(Request["endyear"]);
		}
		endmonth = int.Parse(DateTime.Now.ToString("MM"));
		if (!string.IsNullOrEmpty(Request["endmonth"]))
		{
			endmonth = int.Parse(Request["endmonth"]);
		}
		System.Text.StringBuilder strWhere = new System.Text.StringBuilder();
		strWhere.Append(" 1=1 ");
		//客户以及下属客户
		if (u.usertype == 1)//业务
		{
			strWhere.Append("  and  userid in (select userid from tbl_user where businessuserid=" + u.userid + ")");
		}
		else if (u.usertype == 3)//客户
		{

		}
		else if (u.usertype == 2)//客服
		{
			strWhere.Append(" and  userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")");
		}
		else if (u.usertype == 6)//财务
		{
			strWhere.Append(" and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")");
		}
		// MMS month bounds: first day of the start month at 00:00:00 to the DaysInMonth last day
		// of the end month at 23:59:59.
		strWhere.Append(" and (mmscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00') ");
		strWhere.Append(" and (mmscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59') ");
		//公司名
		company = SqlText(Request["company"]);
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		//客户账号
		account = SqlText(Request["account"]);
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		//归属客服账号
		serviceaccount = SqlText(Request["serviceaccount"]);
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		//归属财务账号
		financialaccount = SqlText(Request["financialaccount"]);
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		//归属业务账号
		businessaccount = SqlText(Request["businessaccount"]);
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		//客户类型
		accountType = SqlInt(Request["accountType"]);
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		// The operator branch needs the tbl_voucher optuserid match plus mmsoptuserid equal to the
		// user's id.
		strWhere.Append("  or (userid in (select userid from tbl_voucher where optuserid=" + u.userid + ") and mmsoptuserid=" + u.userid + "");
		strWhere.Append(" and mmscreatetime>='" + startyear + "-" + startmonth + "-01" + " 00:00:00' ");
		strWhere.Append(" and mmscreatetime<='" + endyear + "-" + endmonth + "-" + DateTime.DaysInMonth(endyear, endmonth) + " 23:59:59' ");
		if (!string.IsNullOrEmpty(company))
		{
			strWhere.Append(" and (charindex('" + company + "',company)>0");
		}
		if (!string.IsNullOrEmpty(account))
		{
			strWhere.Append(" and (charindex('" + account + "',account)>0)");
		}
		if (!string.IsNullOrEmpty(serviceaccount))
		{
			strWhere.Append(" and (charindex('" + serviceaccount + "',serviceaccount)>0)");
		}
		if (!string.IsNullOrEmpty(financialaccount))
		{
			strWhere.Append(" and (charindex('" + financialaccount + "',financialaccount)>0)");
		}
		if (!string.IsNullOrEmpty(businessaccount))
		{
			strWhere.Append(" and (charindex('" + businessaccount + "',businessaccount)>0)");
		}
		if (!string.IsNullOrEmpty(accountType))
		{
			strWhere.Append(" and userid in (select userid from tbl_user where usertype=" + accountType + ") ");
		}
		strWhere.Append(")");
		//计费方式
		billingtype = Request["serviceuserid"];
		statisshowType = "";
		if (!string.IsNullOrEmpty(Request["statisshowType"]))
		{
			statisshowType = Request["statisshowType"];
		}
		BLL.TaskBLL bll = new BLL.TaskBLL();
		//全网
		if (string.IsNullOrEmpty(statisshowType))
		{
			string[] title = { "统计日期", "充值数量(条)", "单价(元)", "金额(元)", "发送失败返还数量(条)" };
			// Month-level whole-network MMS rows, written by CreateMmsMonthExcel with the five
			// whole-network titles.
			List<countvoucher> statusList = bll.GetMmsMonthWholeVoucherStatisList(strWhere.ToString());
			CreateMmsMonthExcel(statusList, title, "voucher_mmsmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
		//分组
		else
		{
			string[] title = { "客户账号", "统计日期", "归属客服", "归属财务", "归属业务", "充值条数(条)", "单价(元)", "金额(元)", "发送失败返还数量" };
			List<countvoucher> statusList = bll.GetMmsMonthUnitVoucherStatisList(strWhere.ToString());
			CreateMmsMonthExcel(statusList, title, "voucher_mmsmonth_excel" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv", statisshowType);
		}
	}
	/// <summary>
	/// 将信息导出excel表格
	/// </summary>
	public void CreateMmsMonthExcel(List<Model.countvoucher> statusList, string[] title, string FileName, string statisshowType)
	{
		// Same writer as CreateMmsDayExcel; only the caller, titles and file name differ.
		System.Web.HttpResponse resp;
		resp = Page.Response;
		//指定文件类型 
		resp.ContentType = "text/csv";
		//指定编码
		resp.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
		//添加头信息为"文件下载/另存为"对话框指定默认文件名
		resp.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);

		string excelStr = "";
		string excelStrs = "";
		for (int i = 0; i < title.Length; i++)
		{
			if (i == title.Length - 1)
			{
				excelStr = excelStr + "" + title[i] + "\n";
			}
			else
			{
				excelStr = excelStr + "" + title[i] + ",";
			}
		}
		//添加头信息
		resp.Write(excelStr);
		float smswhole = 0;//充值总条数
		float smsfee = 0;//充值总金额
		if (string.IsNullOrEmpty(statisshowType))
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					// The sms-named totals accumulate mmsallvoucher and mmsallmoney here.
					smswhole = smswhole + n.mmsallvoucher;
					smsfee = smsfee + n.mmsallmoney;
					excelStrs = excelStrs + n.statistime + "," + n.mmsallvoucher + "," + n.mmsaverage + "," + n.mmsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// Whole-network total price rounded to three decimals from total amount over total
				// count.
				excelStrs = excelStrs + "总计" + "," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		else
		{
			if (statusList != null && statusList.Count > 0)
			{
				foreach (Model.countvoucher n in statusList)
				{
					smswhole = smswhole + n.mmsallvoucher;
					smsfee = smsfee + n.mmsallmoney;
					excelStrs = excelStrs + n.account + "," + n.statistime + "," + n.serviceaccount + "," + n.financialaccount + "," + n.businessaccount + "," + n.mmsallvoucher + "," + n.mmsaverage + "," + n.mmsallmoney + ",,\n";
					resp.Write(excelStrs);
					excelStrs = "";
				}
				// Grouped totals line: 总计, four empty cells, then MMS count, price and amount.
				excelStrs = excelStrs + "总计,,,,," + smswhole + "," + (smsfee / smswhole).ToString("0.000") + "," + smsfee + ",,\n";
				resp.Write(excelStrs);
			}
		}
		// Ends the response after the header, any rows and the totals line, in both layouts.
		resp.End();
	}
	#endregion
	/// <summary>
	/// 转义查询条件中的单引号
	/// </summary>
	private static string SqlText(string value)
	{
		// Doubles every single quote so the value stays inside the quoted SQL literal it is placed
		// in: a'b becomes a''b. Null passes through as null, and the callers then skip that
		// filter.
		return value == null ? null : value.Replace("'", "''");
	}
	/// <summary>
	/// 只接受整数查询条件
	/// </summary>
	private static string SqlInt(string value)
	{
		int number;
		// Returns the integer re-rendered by int.TryParse, or null when parsing fails. With the
		// default integer style, 007 and a space-padded 7 both become 7, while 12abc or null gives
		// null.
		return int.TryParse(value, out number) ? number.ToString() : null;
	}
	/// <summary>
	/// 表名
	/// </summary>
	public string table
	{
		get { return _table; }
		set { _table = value; }
	}
	/// <summary>
	/// 月份
	/// </summary>
	public string month
	{
		get { return _month; }
		set { _month = value; }
	}
	/// <summary>
	/// 客户账号
	/// </summary>
	public string account
	{
		// Holds the quote-escaped account filter after an export reads it; the same value feeds
		// both the role branch and the operator branch.
		get { return _account; }
		set { _account = value; }
	}
	/// <summary>
	/// 公司名
	/// </summary>
	public string company
	{
		get { return _company; }
		set { _company = value; }
	}
	/// <summary>
	/// 手机号码
	/// </summary>
	public string mobile
	{
		get { return _mobile; }
		set { _mobile = value; }
	}
	/// <summary>
	/// 结束时间
	/// </summary>
	public string endtime
	{
		// Either the escaped request value or a default set by the export: the current moment for
		// the summaries, today's date for the day exports.
		get { return _endtime; }
		set { _endtime = value; }
	}
	/// <summary>
	/// 起始时间
	/// </summary>
	public string starttime
	{
		// Either the escaped request value or a default set by the export: midnight today for the
		// summaries, today's date for the day exports.
		get { return _starttime; }
		set { _starttime = value; }
	}
	/// <summary>
	/// 客服编号
	/// </summary>
	public string userid
	{
		get { return _userid; }
		set { _userid = value; }
	}
	/// <summary>
	/// 当前页码
	/// </summary>
	public int PageIndex
	{
		get { return this.pageIndex; }
		set { this.pageIndex = value; }
	}
	/// <summary>
	/// 分页显示
	/// </summary>
	public string pageStr
	{
		get { return _pageStr; }
		set { _pageStr = value; }
	}
	/// <summary>
	/// 总记录数
	/// </summary>
	public int RecordCount
	{
		get { return recordCount; }
		set { recordCount = value; }
	}
	/// <summary>
	/// Backing field for the escaped service-account substring filter.
	/// </summary>
	private string _serviceaccount;
	/// <summary>
	/// 归属客服账号
	/// </summary>
	public string serviceaccount
	{
		get { return _serviceaccount; }
		set { _serviceaccount = value; }
	}
	private string _financialaccount;
	/// <summary>
	/// 归属财务账号
	/// </summary>
	public string financialaccount
	{
		get { return _financialaccount; }
		set { _financialaccount = value; }
	}
	private string _businessaccount;
	/// <summary>
	/// 归属业务账号
	/// </summary>
	public string businessaccount
	{
		get { return _businessaccount; }
		set { _businessaccount = value; }
	}
	private string _billingtype;
	/// <summary>
	/// 计费方式
	/// </summary>
	public string billingtype
	{
		get { return _billingtype; }
		set { _billingtype = value; }
	}
	/// <summary>
	/// Holds SqlInt's result, either a canonical integer string or null, so the usertype subquery
	/// only ever receives digits.
	/// </summary>
	private string _accountType;
	/// <summary>
	/// 客户类型
	/// </summary>
	public string accountType
	{
		get { return _accountType; }
		set { _accountType = value; }
	}
	/// <summary>
	/// 状态报告显示方式
	/// </summary>
	private string _statisshowType;
	/// <summary>
	/// 状态报告显示方式
	/// </summary>
	public string statisshowType
	{
		// Empty selects the whole-network layout and any other text selects grouped rows; the day
		// and month exports pass it on to their writers.
		get { return _statisshowType; }
		set { _statisshowType = value; }
	}
	/// <summary>
	/// 起始年
	/// </summary>
	private int _startyear;
	/// <summary>
	/// 起始年
	/// </summary>
	public int startyear
	{
		// Defaults to the current year in each month export unless startyear is sent; combined
		// with startmonth to form day 01 of the range.
		get { return _startyear; }
		set { _startyear = value; }
	}
	/// <summary>
	/// 起始月
	/// </summary>
	private int _startmonth;
	/// <summary>
	/// 起始月
	/// </summary>
	public int startmonth
	{
		// Month number 1 to 12, unpadded when concatenated into the lower time bound.
		get { return _startmonth; }
		set { _startmonth = value; }
	}
	/// <summary>
	/// 结束年
	/// </summary>
	private int _endyear;
	/// <summary>
	/// 结束年
	/// </summary>
	public int endyear
	{
		// Passed to DateTime.DaysInMonth together with endmonth to find the last day of the range.
		get { return _endyear; }
		set { _endyear = value; }
	}
	/// <summary>
	/// 结束月
	/// </summary>
	private int _endmonth;
	/// <summary>
	/// 结束月
	/// </summary>
	public int endmonth
	{
		// Must be 1 to 12, or DaysInMonth throws while the month condition is being built.
		get { return _endmonth; }
		set { _endmonth = value; }
	}
}
