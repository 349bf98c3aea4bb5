/*
 * Runs a user sign-up page. On a first (non-postback) request whose action is "add", the page
 * writes a script alert that redirects to login.aspx and ends the response. The add method builds
 * a user from request fields plus fixed starting values, may debit points from parent user 1, then
 * saves through UserBLL and answers with a script alert that either goes back or redirects to
 * login.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Text;
using BLL;

public partial class RegisterPage : System.Web.UI.Page
{
    private Model.user _user;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this, so only plain requests can trigger registration.
        if (!this.IsPostBack)
        {
            string action = Request["action"];

            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                // Response.End stops page processing once this script has been written.
                Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('暂未开放！');location='login.aspx'</script>");
                Response.End();
                //验证
                object Code = Session["Code"];
                string reqCode = Request["code"];
                if (Code == null || reqCode == null)
                {
                    Session["Code"] = "";
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('导致验证码失效，请刷新验证码！');location='login.aspx'</script>");
                    Response.End();
                }
                string ps = Code.ToString();
                if (ps != reqCode)
                {
                    Session["Code"] = "";
                    Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('验证码错误！');location='reg.aspx'</script>");
                    Response.End();
                }
                add();
            }
        }
    }
    public Model.user AccountUser
    {
        get { return _user; }
        set { _user = value; }
    }
    /// <summary>
    /// Every field comes straight from Request, which reads the query string, form or cookies, so
    /// missing fields arrive as null.
    /// </summary>
    public void add()
    {
        Model.user u = new Model.user();

        u.account = Request["account"];
        u.password = Request["password"];
        u.realname = Request["realname"];
        u.telephone = Request["telephone"];
        u.mobile = Request["mobile"];
        u.qq = Request["qq"];
        u.email = Request["email"];
        u.iscall = Request["iscall"];
        u.charge = 0;
        u.issub = 0;
        // A new account starts with 10 points and 10 remaining points.
        u.point = 10;
        u.remainpoint = 10;
        u.islongsms = 0;
        u.company = Request["company"];
        u.parentuserid = 1;
        // int.Parse and decimal.Parse throw FormatException on non-numeric text, so a malformed
        // payinfo or price fails the request.
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            u.payinfo = int.Parse(Request["payinfo"]);
        }
        if (!string.IsNullOrEmpty(Request["price"]))
        {
            u.price = decimal.Parse(Request["price"]);
        }
        UserBLL userBll = new UserBLL();

        // parentuserid was just set to 1, so this depends only on payinfo. When payinfo is 0,
        // UpdatePoint receives -10, the negated starting points.
        if (u.parentuserid != 0 && u.payinfo == 0)
        {

            userBll.UpdatePoint(u.parentuserid, -u.point, 0);
        }
        int iResult = userBll.Add(u);

        // Add returns -1 for an account that already exists. The script then steps back one
        // history entry so the form can be corrected.
        if (iResult == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该用户已经存在!');history.go(-1);</script>");
            Response.End();
            return;

        }
        Response.Write("<script type='text/javascript'>alert('添加用户成功,请登录!');location.href='login.aspx';</script>");
        Response.End();


    }
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.Append(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
