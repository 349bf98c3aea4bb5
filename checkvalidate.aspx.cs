using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Model;

public partial class checkvalidate : Common.Base
{
    public user u;

    /// <summary>
    /// Count-check requests for submitted phone numbers; a missing session value sends the visitor
    /// to the session page before anything else runs.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        //session验证
        object user_name = Session["userinfo"];
        if (user_name == null)
        {
            Server.Transfer("session.aspx");
            this.Response.End();
        }


        Common.DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];

        if(Request["checkmobile"] != null)
        {
            this.checkMobiles(Request["checkmobile"]);
        }

    }

    /// <summary>
    /// 验证手机号中号码数量,以逗号或回车分割
    /// </summary>
    /// <param name="mobile">提交号码</param>
    protected void checkMobiles(string mobile)
    {
        // Turns each line break into a comma and strips underscores, hyphens and spaces, so
        // "138-1\r\n139 2\n" becomes "1381,1392,".
        mobile = mobile.Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", "");

        var last_str = mobile.Length > 0 ? mobile.Substring(mobile.Length - 1) : "";
        // Removes one trailing comma, so "1381,1392," counts 2 numbers, not 3.
        if (last_str.Equals(","))
        {
            mobile = mobile.Substring(0, mobile.Length - 1);
        }

        // Empty input still counts 1, because splitting an empty string yields one element.
        var length = mobile.Split(",".ToCharArray()).Length;

        Response.Write("提交任务成功-共计" + length + "条");
        Response.End();
    }
}
