/*
 * Writes a line of script text as the response: a tips_pop call naming the first kind of task
 * (SMS, MMS, voice) found awaiting audit, or closeTip() when none is. Page_Load turns off caching,
 * reads the user from session and only then calls checknewtask, which tries the three checks in
 * that order. Each check builds a WHERE fragment for unaudited tasks and, depending on user type,
 * limits it to users whose business, finance, service or manager user id matches this user's id.
 * All checks read the field u, so it must be set first.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;

public partial class _checknewtask : Common.Base
{
    /// <summary>
    /// Set in Page_Load from session; every check method reads its usertype and userid, so calling
    /// one while it is null throws.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        //禁止浏览器缓存
        Response.Expires = -1;
        // These headers make each request reach the server, so the reply shows current task state
        // rather than a cached earlier answer.
        Response.AddHeader("Pragma", "no-cache");
        Response.AddHeader("Cache-Control", "no-cache");
        // With no user in session, checknewtask is skipped and this code writes no script.
        u = (Model.user)Session["userinfo"];
        if (u != null)
        {
            //检测是否存在带审核的任务
            checknewtask();
        }
    }

    /// <summary>
    /// 检测是否存在带审核的任务
    /// </summary>
    public void checknewtask()
    {
        // The else-if chain stops at the first check that returns true, so later tables are not
        // queried and only one message is sent even if several kinds are waiting.
        String str = "";
        //任务表审核情况
        if (checknewtasksms()) { str = "tips_pop('有待审核短信任务！');"; }
        else if (checknewtaskmms()) { str = "tips_pop('有待审核彩信任务！');"; }
        else if (checknewtaskvms()) { str = "tips_pop('有待审核语音任务！');"; }

        if (string.IsNullOrEmpty(str))
        {
            Response.Write("closeTip();");
            // Ending the response here keeps anything else from being appended after the script
            // text.
            Response.End();
            return;
        }
        Response.Write(str);
        Response.End();
    }

    /// <summary>
    /// 获取短信任务表当前用户是否有待审核任务
    /// </summary>
    /// <returns>True：有待审核任务</returns>
    protected bool checknewtasksms()
    {
        StringBuilder strWhere = new StringBuilder();

        // SMS tasks count once their start time has passed; the MMS and voice checks use creation
        // time plus a status filter instead.
        strWhere.Append(" isaudit=0 and StarTtime<=GETDATE() ");
        // A user type outside these four gets no owner filter, so unaudited tasks of all users
        // count. Example: a business user with userid 5 only sees tasks of users whose
        // businessuserid is 5.
        if (u.usertype == Common.UserType.business)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where businessuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.finance)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where financialuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.service)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where manageruserid=" + u.userid + ") ");
        }

        // A true result is taken to mean pending SMS tasks exist.
        return new BLL.TaskBLL().GetNewModelListForCheck(strWhere.ToString());
    }

    /// <summary>
    /// 检查彩信任务表是否有待审核任务
    /// </summary>
    /// <returns>True：有待审核任务</returns>
    protected bool checknewtaskmms()
    {
        StringBuilder strWhere = new StringBuilder();

        strWhere.Append(" isaudit=0 and CreateTime<=GETDATE() and status in(0,6,7,8) ");
        if (u.usertype == Common.UserType.business)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where businessuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.finance)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where financialuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.service)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where manageruserid=" + u.userid + ") ");
        }
        // checkDataExists gets the key column, table and condition; true means pending MMS tasks.
        return new BLL.TblCommonsBLL().checkDataExists("TaskID", "tbl_mms_task", strWhere.ToString()); ;
    }

    /// <summary>
    /// 检查语音任务表是否有待审核任务
    /// </summary>
    /// <returns>True：有待审核任务</returns>
    protected bool checknewtaskvms()
    {
        StringBuilder strWhere = new StringBuilder();
        // Same condition as the MMS check, applied below to the voice task table.
        strWhere.Append(" isaudit=0 and CreateTime<=GETDATE() and status in(0,6,7,8) ");
        if (u.usertype == Common.UserType.business)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where businessuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.finance)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where financialuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.service)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ") ");
        }
        else if (u.usertype == Common.UserType.manager)
        {
            strWhere.Append(" and userid in(select userid from tbl_user where manageruserid=" + u.userid + ") ");
        }
        return new BLL.TblCommonsBLL().checkDataExists("TaskID", "tbl_vms_task", strWhere.ToString()); ;
    }
}
