/*
 * Lets a logged-in user who holds right 60 reset the SMS or MMS balance of every account of one
 * user type in a single update. When the request carries action=set, the balance is written to
 * tbl_user, a log entry is added, and a script alert reports the outcome. Each stopping point
 * writes a script and ends the response.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Model;
using BLL;
using Common;


public partial class _setBalance : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// The session user, read in Page_Load and used by charge for the log's user id.
    /// </summary>
    public user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        object obj = this.Session["userinfo"];
        if (obj == null)
        {
            // A missing session sends the request to session.aspx before any right check runs.
            this.Server.Transfer("session.aspx");
            this.Response.End();
        }

        // Without right 60 the page writes an alert, redirects the browser to Default.aspx and
        // ends the response.
        if (!this.checkright(60))
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language='javascript' defer>");
            builder.AppendFormat("alert('{0}');", "无访问权限");
            builder.AppendFormat("location.href='{0}'", "Default.aspx");
            builder.Append("</script>");
            this.Response.Write(builder.ToString());
            this.Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        string action = Request["action"];
        // Only the exact value "set" runs charge. Any other value, or none, just renders the page.
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            charge();
        }
    }

    //充值
    private void charge()
    {
        string userType = Request["usertype"];
        string smsType = Request["smsType"];
        string money = Request["balance"];
        int userTypeValue;
        decimal moneyValue;
        // The user type must parse as an integer and the balance as an invariant-culture number,
        // so "1,000.50" is read as 1000.50. smsType is not parsed.
        if (!int.TryParse(userType, NumberStyles.Integer, CultureInfo.InvariantCulture, out userTypeValue)
            || !decimal.TryParse(money, NumberStyles.Number, CultureInfo.InvariantCulture, out moneyValue))
        {
            Response.Write("<script type='text/javascript'>alert('设置失败！');</script>");
            Response.End();
            return;
        }
        // Re-serializing keeps only the parsed values for the SQL text. For example, "1,000.50"
        // becomes "1000.50".
        userType = userTypeValue.ToString(CultureInfo.InvariantCulture);
        money = moneyValue.ToString(CultureInfo.InvariantCulture);
        // User types 4 and 5 are refused, and Response.End stops the request here.
        if (userType == "4" || userType == "5")
        {
            Response.Write("<script type='text/javascript'>alert('设置失败！');</script>");
            Response.End();
        }
        TaskBLL bll = new TaskBLL();
        // "0" selects the SMS columns. Any other value, including null, selects the MMS columns.
        // Both branches set the total and the remaining balance to the amount and reset the used
        // count to 0.
        if (smsType == "0")
        {
            bll.UpdateSql("update tbl_user set point=" + money + ",isusedpoint=0,remainpoint=" + money + " where usertype=" + userType);
        }
        else
        {
            bll.UpdateSql("update tbl_user set mmspoint=" + money + ",mmsisusedpoint=0,mmsremainpoint=" + money + " where usertype=" + userType);
        }

        Log log = new Log();
        log.ip = Utils.GetIp();
        // The log records smsType and the amount, but not the user type.
        log.content = "设置账号类型" + smsType + "余额为" + money;
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
        Response.Write("<script type='text/javascript'>alert('设置成功。');parent.locationframehref('manager.aspx');</script>");
        Response.End();
        return;
    }

    /// <summary>
    /// 打印js
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Wraps the given script in a script tag, writes it and ends the response.
        StringBuilder builder = new StringBuilder();
        builder.Append("<script language='javascript' type='text/javascript'>");
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        Response.Write(builder.ToString());
        Response.End();

    }
}
