/*
 * Handles an edit to the message text of one or more SMS tasks and settles the change in charged
 * points before redirecting the caller's parent frame. Page_Load checks the session, reads ids and
 * dealpage, and calls setinter when action is "set". For each id, setinter loads the task and its
 * owner and uses mobilecount to compare the part counts of the old and new text. It then either
 * just rewrites the text or also moves isusedpoint and writes a voucher row. Finally it refreshes
 * the session user and writes an alert script whose text depends on how many tasks succeeded.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using BLL;
using System.Security.Cryptography;
using Common;

public partial class updateTaskContent : Base
{
    /// <summary>
    /// Backing field for ids; empty until Page_Load copies the raw request value into it.
    /// </summary>
    private string _ids = "";
    /// <summary>
    /// Defaults to "0", but Page_Load overwrites it with the request value, which may be null; only
    /// "1" selects the parentdstask list on redirect.
    /// </summary>
    private string _dealpage = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user the request is transferred to session.aspx and ended before any
        // task is read.
        object userInfo = Session["userinfo"];
        if (userInfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        ids = Request["ids"];
        dealpage = Request["dealpage"];
        // The logged-in operator: logs and the voucher's optuserid use this user, while charges
        // fall on each task's owner.
        u = (user)Session["userinfo"];
        string action = Request["action"];
        if (!string.IsNullOrEmpty(action))
        {
            // Any other action value, or none, leaves the page to render normally without changing
            // data.
            if (action.Equals("set"))
            {
                setinter();
            }
        }
    }

    public string ids
    {
        get { return _ids; }
        set { _ids = value; }
    }

    public user u;

    public string dealpage
    {
        get { return _dealpage; }
        set { _dealpage = value; }
    }

    /// <summary>
    /// Doubles single quotes so the value can sit inside a quoted SQL literal; null passes through
    /// as null.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// Runs the edit for every comma-separated id in the request and counts successes in dealnum
    /// and failures in errorids, then answers with a script and ends the response.
    /// </summary>
    private void setinter()
    {
        TaskBLL bll = new TaskBLL();
        string taskstr = Request["ids"];
        string msgContent = Request["msgcontent"];

        InterfaceBLL inbll = new InterfaceBLL();
        string[] taskArr = taskstr.Split(",".ToCharArray());
        int taskCount = taskArr.Length;
        int dealnum = 0;
        string errorids = "";
        if (taskArr != null && taskArr.Length > 0)
        {
            foreach (string taskid in taskArr)
            {
                // int.Parse throws on an empty or non-numeric entry, so an empty ids value or a
                // trailing comma aborts the whole request.
                parenttask parenttask = bll.GetParentModel(int.Parse(taskid));
                user user = new UserBLL().GetModel(parenttask.userid);
                int scount = mobilecount(msgContent.Length, user.smslong, 1);
                // Only tasks whose issend is 0, 6, 7 or 8 may be edited; any other state is logged
                // and added to errorids.
                if (parenttask.issend == 0 || parenttask.issend == 6 || parenttask.issend == 7 || parenttask.issend == 8)
                {
                    #region 修改


                    string oldcontent = parenttask.msgContent;
                    int ocount = mobilecount(oldcontent.Length, user.smslong, 1);
                    // Equal part counts mean no cost change, so only the text is rewritten in both
                    // the sub-task and task tables.
                    if (scount == ocount)
                    {
                        bll.UpdateSql("update tbl_sms_sub_task set msgContent='" + SqlText(msgContent) + "' where parenttaskid=" + parenttask.taskID);
                        bll.UpdateSql("update tbl_sms_task set msgContent='" + SqlText(msgContent) + "' where taskid=" + parenttask.taskID);
                        dealnum++;
                    }
                    else
                    {
                        int partCountChange = scount - ocount;
                        // Example: msgCount 1000, old text 1 part, new text 2 parts gives
                        // partCountChange 1 and money 1000; shrinking from 2 parts to 1 gives
                        // money -1000.
                        int money = parenttask.msgCount * partCountChange;
                        // The balance check applies only when payinfo is 0; with any other payinfo
                        // the charge is applied whatever the balance.
                        if (user.payinfo == 0 && money > (user.point - user.isusedpoint))
                        {
                            Log log = new Log();
                            log.ip = Utils.GetIp();
                            log.content = "修改" + parenttask.taskID + "内容失败，客户余额不足！";
                            log.userid = u.userid;
                            new LogBLL().Add(log);
                            errorids = errorids + "," + parenttask.taskID;
                            continue;
                        }
                        else
                        {
                            // The voucher records the opposite sign of money: a charge of 1000 is
                            // written as -1000, and a refund as a positive amount.
                            int atlast = -money;
                            if (money > 0)
                            {
                                string sql = "update tbl_user set isusedpoint=isusedpoint + " + Math.Abs(money) + " where userid=" + parenttask.userid;
                                bll.UpdateSql(sql);
                            }
                            else
                            {
                                string sql = "update tbl_user set isusedpoint=isusedpoint - " + Math.Abs(money) + " where userid=" + parenttask.userid;
                                bll.UpdateSql(sql);
                            }

                            // remainpoint is derived from the user loaded before the isusedpoint
                            // update: with point 5000, isusedpoint 1000 and money 1000 it records
                            // 3000.
                            string sql_liushui = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint) values(" + atlast
                                                + "," + user.userid + ","
                                                + u.userid + ",'" + SqlText(user.company) + "','修改短信内容',0,"
                                                + (user.point - user.isusedpoint + atlast) + ")";
                            bll.UpdateSql(sql_liushui);

                            // num is recomputed as msgCount times the new part count so stored
                            // totals match the new text.
                            bll.UpdateSql("update tbl_sms_sub_task set msgContent='" + SqlText(msgContent) + "',num = msgCount*" + scount + " where parenttaskid=" + parenttask.taskID);
                            bll.UpdateSql("update tbl_sms_task set msgContent='" + SqlText(msgContent) + "',num = msgCount*" + scount + " where taskid=" + parenttask.taskID);
                            dealnum++;
                        }

                    }
                    // dealnum is the running total for the whole loop, so this tests whether any
                    // task so far has succeeded, not only the current one.
                    if (dealnum > 0)
                    {
                        Log log = new Log();
                        log.ip = Utils.GetIp();
                        log.content = "修改" + parenttask.taskID + "内容成功";
                        log.userid = u.userid;
                        new LogBLL().Add(log);
                    }
                    else
                    {
                        Log log = new Log();
                        log.ip = Utils.GetIp();
                        log.content = "修改" + parenttask.taskID + "内容失败";
                        log.userid = u.userid;
                        new LogBLL().Add(log);
                        errorids = errorids + "," + parenttask.taskID;
                    }
                    #endregion
                }
                else
                {
                    Log log = new Log();
                    log.ip = Utils.GetIp();
                    log.content = "修改" + parenttask.taskID + "内容失败,只能修改待发送任务";
                    log.userid = u.userid;
                    new LogBLL().Add(log);
                    errorids = errorids + "," + parenttask.taskID;
                }
                
            }
        }
        // Reloads the operator so the session holds current database values for the rest of the
        // visit.
        user u2 = new UserBLL().GetModel(u.userid);
        Session["userinfo"] = u2;

        // A count equal to the number of ids means every task succeeded; dealpage "1" returns to
        // parentdstask.aspx, and anything else goes to parentdftaskneedcheck.aspx.
        if (dealnum == taskCount)
        {
            if (!string.IsNullOrEmpty(dealpage))
            {
                if (dealpage.Equals("1"))
                {
                    // cylaniastr carries the list page's query string with substitute tokens,
                    // which are turned back into "=" and "&" and then escaped for the JavaScript
                    // string.
                    Response.Write("<script type='text/javascript'>alert('修改内容成功。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10","=").Replace("lornenix","&")) + "');</script>");
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert('修改内容成功。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
                }
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('修改内容成功。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
            }

            Response.End();
        }
        else if (dealnum < taskCount && dealnum > 0)
        {
            if (!string.IsNullOrEmpty(dealpage))
            {
                if (dealpage.Equals("1"))
                {
                    Response.Write("<script type='text/javascript'>alert('部分内容修改成功，失败" + errorids + "。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert('部分内容修改成功，失败" + errorids + "。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
                }
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('部分内容修改成功，失败" + errorids + "。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
            }

            Response.End();
        }
        else
        {
            if (!string.IsNullOrEmpty(dealpage))
            {
                if (dealpage.Equals("1"))
                {
                    Response.Write("<script type='text/javascript'>alert('内容修改失败。');parent.locationframehref('parentdstask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
                }
                else
                {
                    Response.Write("<script type='text/javascript'>alert('内容修改失败。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
                }
            }
            else
            {
                Response.Write("<script type='text/javascript'>alert('内容修改失败。');parent.locationframehref('parentdftaskneedcheck.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
            }

            Response.End();
        }
    }

    /// <summary>
    /// Returns the current text of the first listed task only; like setinter, it throws if ids is
    /// missing or its first entry is not numeric.
    /// </summary>
    public string getContent()
    {
        string taskstr = Request["ids"];
        string[] taskArr = taskstr.Split(",".ToCharArray());
        parenttask parenttask = new TaskBLL().GetParentModel(int.Parse(taskArr[0]));
        return parenttask.msgContent;
    }

    /// <summary>
    /// Counts message parts: text up to firstLength is one part, and longer text is split into
    /// parts of firstLength minus 3, multiplied by phonelength.
    /// </summary>
    public static int mobilecount(int contentLength, int firstLength, int phonelength)
    {
        // A firstLength of 3 or less would give a part length of zero or less, so it falls back to
        // 70.
        if (firstLength <= 3)
        {
            firstLength = 70;
        }
        // Empty content still counts as one part.
        if (contentLength <= 0)
        {
            contentLength = 1;
        }
        int count = phonelength;
        int partLength = firstLength - 3;
        if (contentLength <= firstLength)
        {
            count = phonelength;
        }
        else
        {
            // Example: 150 characters with firstLength 70 gives partLength 67, and 150/67 rounds
            // up to 3 parts; 71 characters gives 2 parts.
            count = Convert.ToInt32(Math.Ceiling((double)contentLength / (double)partLength)) * phonelength;
        }
        return count;
    }
}
