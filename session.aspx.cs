/*
 * Ends the session on load and writes a script that alerts the user and sends the parent window to
 * the login page.
 */
using System;

public partial class _session : Common.Base
{
    //点击超时进来，直接清除session
    protected void Page_Load(object sender, EventArgs e)
    {
        Session.Remove("userinfo");
        Session.Remove("userinfos");
        // Removing the keys first clears them for the rest of this request, since Abandon only
        // takes effect after the request ends.
        Session.Abandon();
        string loginpage = Common.PubConstant.Url + "login.aspx";
        Response.Write("<script type='text/javascript'>alert('您很久未操作系统，登陆失效，请重新登陆!');parent.location.href='" + loginpage + "';</script>");
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder jsBuider = new System.Text.StringBuilder();
        jsBuider.Append("<script language='javascript' type='text/javascript'>");
        // AppendFormat reads jsContent as a format string, so literal braces in the script must be
        // doubled.
        jsBuider.AppendFormat(jsContent);
        jsBuider.Append("</script>");
        Response.Write(jsBuider.ToString());
        Response.End();
    }
}
