/*
 * Applies one priority number to each selected user, writes a log entry naming the acting user,
 * and replies with a script that shows an alert and reloads the user list in the parent frame.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model; 
using System.Security.AccessControl;
using Common;
using BLL;
using System.Data.SqlClient;

public partial class setpriority : Base, System.Web.SessionState.IRequiresSessionState
{
    public string priority = "";
    /// <summary>
    /// 设置所选客户的发送优先级
    /// </summary>
    private void setinter()
    {
        priority = Request["priority"];
        int p;
        // For example, priority "5" with ids "3,17" passes, while ids "3,,17", an empty id list or
        // a non-integer priority show an alert, and Response.End stops the request before any
        // update.
        if (!int.TryParse(priority, out p) || !System.Text.RegularExpressions.Regex.IsMatch(userid ?? "", @"^\d+(,\d+)*$"))
        {
            Response.Write("<script type='text/javascript'>alert('请选择客户并填写优先级！');history.back();</script>");
            Response.End();
        }
        foreach (string id in userid.Split(','))
        {
            DbHelperSQL.ExecuteSql("update tbl_user set priority=@priority where userid=@userid", new SqlParameter("@priority", p), new SqlParameter("@userid", int.Parse(id)));
        }
        Model.Log l = new Model.Log();
        l.ip = Utils.GetIp();
        l.content = "设置客户(" + userid + ")优先级为" + p;
        l.userid = u.userid;
        new LogBLL().Add(l);
        Response.Write("<script type='text/javascript'>alert('设置优先级成功。');parent.locationframehref('user.aspx');</script>");
        Response.End();
    }
}
