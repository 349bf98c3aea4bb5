using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using BLL;
using Common;

/// <summary>
/// 待审核任务：分包中/待发送的母任务里未审核的(isaudit=0)；审核通过、设置为待鉴定、完成、终止、重新分包与定时任务页(parentdstask)同
/// </summary>
public partial class _parentdftaskneedcheck : parentdstask
{
    protected override void OnLoad(EventArgs e)
    {
        if (this.Session["userinfo"] == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        if (!this.checkright(21))
        {
            Response.Write("<script language='javascript' defer>alert('无访问权限');location.href='Default.aspx'</script>");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (Model.user)this.Session["userinfo"];
        string ac = Request["action"] ?? "";
        if (ac == "send") this.sendTask(Request["ids"]);
        else if (ac == "nosend") this.nosendTask(Request["ids"]);
        else if (ac == "finish") this.finishTask(Request["ids"]);
        else if (ac == "stop") this.stopTask(Request["ids"]);
        else if (ac == "sort") this.sortTask(Request["ids"]);
        else if (ac == "sortAll") this.sortAllTask();
        this.ViewState["taskList"] = this.getCheckList(ac == "sendalls");
    }

    /// <summary>
    /// 返回待审核母任务列表；sendall：列表中的任务全部审核通过
    /// </summary>
    public string getCheckList(bool sendall)
    {
        string where = " issend in(0,6,7,8) and isaudit=0 ";
        List<SqlParameter> ps = new List<SqlParameter> { new SqlParameter("@userid", u.userid) };
        if (u.usertype == UserType.business) where += " and userid in(select userid from tbl_user where businessuserid=@userid or userid=@userid)";
        else if (u.usertype == UserType.finance) where += " and userid in(select userid from tbl_user where financialuserid=@userid or userid=@userid)";
        else if (u.usertype == UserType.service) where += " and userid in(select userid from tbl_user where serviceuserid=@userid or userid=@userid)";
        else if (u.usertype == UserType.manager) where += " and userid in(select userid from tbl_user where manageruserid=@userid or userid=@userid)";
        account = Request["account"]; taskidcheck = Request["taskidcheck"]; scontent = Request["scontent"]; company = Request["company"];
        starttime = Request["starttime"]; endtime = Request["endtime"]; issend = Request["issend"]; minNum = Request["minNum"]; maxNum = Request["maxNum"];
        if (!string.IsNullOrEmpty(account)) { where += " and userid in (select userid from tbl_user where account like @account)"; ps.Add(new SqlParameter("@account", "%" + account + "%")); }
        if (!string.IsNullOrEmpty(company)) { where += " and userid in (select userid from tbl_user where company like @company)"; ps.Add(new SqlParameter("@company", "%" + company + "%")); }
        if (!string.IsNullOrEmpty(taskidcheck) && DataValidate.IsNumber(taskidcheck)) { where += " and taskid=@taskid"; ps.Add(new SqlParameter("@taskid", taskidcheck)); }
        if (!string.IsNullOrEmpty(scontent)) { where += " and msgcontent like @scontent"; ps.Add(new SqlParameter("@scontent", "%" + scontent.Trim() + "%")); }
        if (!string.IsNullOrEmpty(starttime)) { where += " and createTime>=@starttime"; ps.Add(new SqlParameter("@starttime", starttime)); }
        if (!string.IsNullOrEmpty(endtime)) { where += " and createTime<=@endtime"; ps.Add(new SqlParameter("@endtime", endtime)); }
        if (!string.IsNullOrEmpty(issend) && DataValidate.IsNumber(issend)) { where += " and issend=@issend"; ps.Add(new SqlParameter("@issend", issend)); }
        if (!string.IsNullOrEmpty(minNum) && DataValidate.IsNumber(minNum)) { where += " and msgCount<=@minNum"; ps.Add(new SqlParameter("@minNum", minNum)); }
        if (!string.IsNullOrEmpty(maxNum) && DataValidate.IsNumber(maxNum)) { where += " and msgCount>=@maxNum"; ps.Add(new SqlParameter("@maxNum", maxNum)); }

        TaskBLL taskBLL = new TaskBLL();
        if (sendall)
        {
            string ids = "";
            foreach (DataRow r in DbHelperSQL.Query("select taskid from v2_sms_task_u_view where" + where, ps.ToArray()).Tables[0].Rows) ids += "," + r[0];
            if (ids.Length > 0) this.sendTask(ids.Substring(1));
        }
        int count;
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.parenttask> taskList = taskBLL.ParentDataTableToList(DbHelperSQL.QueryPage(50, PageIndex, where, "*", "v2_sms_task_u_view", "order by taskid desc", out count, ps.ToArray()).Tables[0]);
        this.RecordCount = count;
        string query = "account=" + account + "&issend=" + issend + "&scontent=" + scontent + "&taskidcheck=" + taskidcheck + "&company=" + company
            + "&starttime=" + starttime + "&endtime=" + endtime + "&minNum=" + minNum + "&maxNum=" + maxNum;
        param = "cylaniastr=" + (query + "&page=" + PageIndex).Replace("=", "rw10").Replace("&", "lornenix");
        this.pageStr = MyPage.PageShow(50, RecordCount, PageIndex, PageIndex, query, "", "", "个任务信息") ?? "";

        StringBuilder strt = new StringBuilder();
        string[] sendstr = { "正在分包", "", "", "", "", "", "分包完成，待发送", "分包异常，待处理", "分包完成，包含未分配通道" };
        foreach (Model.parenttask info in taskList ?? new List<Model.parenttask>())
        {
            string sendtime = string.IsNullOrEmpty(info.startTime) || info.startTime.IndexOf("1900-1-1") != -1 ? "立即发送" : info.startTime;
            strt.Append("<tr><td><input type='checkbox' name='checkbox' value='" + info.taskID + "|" + info.issend + "' />" + info.taskID + "</td><td>"
                + info.account + "</td><td>" + info.Company + "</td><td>" + info.realname + "</td><td>" + info.msgCount + "/" + info.num + "</td><td>" + info.errnum);
            if (checkright(220)) strt.Append(" <a href='getMobiles.aspx?action=err&getType=task&taskid=" + info.taskID + "'>查看</a>");
            strt.Append("</td><td>" + info.BlackNum);
            if (checkright(220)) strt.Append(" <a href='getMobiles.aspx?action=black&getType=task&taskid=" + info.taskID + "'>查看</a>");
            strt.Append("</td>");
            if (checkright(6011001)) strt.Append("<td>" + info.BMDNum + "</td>");
            strt.Append("<td>" + (info.issend >= 0 && info.issend < sendstr.Length ? sendstr[info.issend] : "") + " " + info.readerror + "</td><td>" + info.createTime + "</td><td>" + sendtime + "</td>");
            if (checkright(216)) strt.Append("<td><a href='updateTaskContent.aspx?ids=" + info.taskID + "&dealpage=" + Request.Path.TrimStart('/') + "&" + param + "'>修改内容</a></td>");
            strt.Append("</tr><tr><td colspan='12'>" + HttpUtility.HtmlEncode(info.msgContent) + "(共" + info.msgContent.Length + "个字)</td></tr>");
        }
        if (strt.Length == 0) strt.Append("<tr><td colspan='12'>暂无任务</td></tr>");
        return strt.ToString();
    }
}
