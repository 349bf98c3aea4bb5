/*
 * Deletes one or more staff users after handing their references over to a single replacement
 * user, and builds the dropdown of candidate replacements. Page_Load redirects to session.aspx
 * when no user is in the session, and otherwise keeps the requested userid and the signed-in user.
 * Only a request with action=set that passes checkright(602) runs setinter. setinter checks the
 * ids, rewrites the reference columns, deletes the users and their menu rows, logs the outcome and
 * ends the response with an alert script. getUser lists the candidates and excludes the userid
 * kept by Page_Load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BLL;
using Model;
using Common;

/// <summary>
/// IRequiresSessionState gives the page read-write Session access, which Page_Load needs to read
/// userinfo.
/// </summary>
public class delmanager : Base, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm clientForm;
    private string _userid = "";
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }

    /// <summary>
    /// The signed-in user from the session; setinter records its userid in both the success log and
    /// the failure log.
    /// </summary>
    public user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object objUser = Session["userinfo"];
        if (objUser == null)
        {
            this.Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        // getUser also reads this value to leave the users being deleted out of the replacement
        // list.
        userid = Request["userid"];
        u = (user)Session["userinfo"];
        string action = Request["action"];
        if (!string.IsNullOrEmpty(action) && action.Equals("set") && checkright(602))
        {
            setinter();
        }
    }

    private void setinter()
    {
        //需要修改的勘查员编号
        string userid = Request["userid"];
        //确认修改勘查员编码
        string sureuserid = Request["gsuserid"];
        //需要修改的人员角色
        string usertype = Request["usertype"];

        // userid may be a list such as "12,15", but gsuserid must be one id, so "7" passes and
        // "7,8" fails.
        bool valid = IsIdList(userid, true) && IsIdList(sureuserid, false);

        TaskBLL bll = new TaskBLL();
        // parentuserid is always reassigned; a usertype other than 1, 2, 3 or 6 reassigns no
        // further column.
        if (valid)
        {
            //修改登记人
            bll.UpdateSql("update tbl_user set parentuserid=" + sureuserid + " where parentuserid in(" + userid + ")");
            //修改员工管理人
            if (usertype == "1")
            {
                bll.UpdateSql("update tbl_user set businessuserid=" + sureuserid + " where businessuserid in(" + userid + ")");
            }
            //修改服务顾问安排客服人员
            else if (usertype == "2")
            {
                bll.UpdateSql("update tbl_user set serviceuserid=" + sureuserid + " where serviceuserid in(" + userid + ")");
            }
            //修改财务负责人
            else if (usertype == "3")
            {
                bll.UpdateSql("update tbl_user set financialuserid=" + sureuserid + " where financialuserid in(" + userid + ")");
            }
            //修改管理负责人
            else if (usertype == "6")
            {
                bll.UpdateSql("update tbl_user set manageruserid=" + sureuserid + " where manageruserid in(" + userid + ")");
            }
        }


        // When valid is false, the delete is skipped and the failure branch runs. Menu rows are
        // removed only when at least one user row was deleted.
        if (valid && bll.UpdateSql("delete from tbl_user where userid in(" + userid + ")") > 0)
        {
            //删除用户权限；
            bll.UpdateSql("delete from tbl_usermenu where userid in(" + userid + ")");
            //记录日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "删除员工" + userid + "成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('删除员工成功。');parent.locationframehref('manager.aspx');</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "删除员工" + userid + "失败";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('删除员工失败。');parent.locationframehref('manager.aspx');</script>");
            Response.End();
        }
    }

    public string getUser(string usertype)
    {
        // usertype goes straight into the condition, so it must be a single integer.
        if (!IsIdList(usertype, false))
        {
            return "<option value=''>暂无员工</option>";
        }
        // Rows with usertype 0 are always offered. Quotes in userid are doubled.
        string condition = " (usertype=" + usertype + " or usertype=0) and userid<>'" + (userid ?? "").Replace("'", "''") + "' and isdelete=0 order by userid desc";
        UserBLL bll = new UserBLL();
        string options = "";
        DataSet ds = bll.GetList(condition);
        // A table with no rows gets past this check and yields an empty string, not the
        // placeholder.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无员工</option>";
        }

        foreach (DataRow row in ds.Tables[0].Rows)
        {
            options += "<option value=\"" + HttpUtility.HtmlAttributeEncode(row["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(row["realname"].ToString()) + "</option>";
        }

        return options;
    }

    /// <summary>
    /// Returns false on null or empty input and on any comma part that is not a long after
    /// trimming. " 3, 4" passes, "3,,4" fails, and allowMany false rejects any comma.
    /// </summary>
    private static bool IsIdList(string value, bool allowMany)
    {
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        foreach (string part in value.Split(','))
        {
            long id;
            if (!long.TryParse(part.Trim(), out id))
            {
                return false;
            }
        }
        return allowMany || value.IndexOf(',') < 0;
    }
}
