/*
 * Handles a password change for the user stored in session when the page is requested with
 * action=add outside a postback. Page_Load fills u and the attempt counter validates from session
 * before calling add. add then checks the inputs, updates the password through UserBLL and logs
 * the outcome through LogBLL, answering each case with an alert script.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using System.Web.Profile;
using BLL;
using Model;
using Common;
public partial class passedit : Base
{
    private Model.user _user;
    private string _validates;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            
            object obj = Session["userinfos"];
            if (obj == null)
            {
                // Response.End stops the request here, so the cast below never sees a null session
                // object.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)obj;
            // The session value counts old-password attempts and is read back on each request.
            validates = Session["passedit_validates"] as string;   //用于提示修改密码危险
            if (string.IsNullOrEmpty(validates))
            {
                // With no stored count, the first attempt counts as 1.
                validates = "1";
            }
                
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    public string validates
    {
        get { return _validates; }
        set { _validates = value; }
    }
    public void add()
    {
        // Five wrong old passwords raise the count from 1 to 6, so the sixth attempt takes the
        // branch below, logs a failure and is sent to login.aspx before any input is read.
        int anum = int.Parse(validates);
        if (anum > 5)
        {
           Model.Log logservice = new Model.Log();
           logservice.ip= Utils.GetIp();
           logservice.content = u.realname + "修改密码失败";
           logservice.userid = u.userid;
           new LogBLL().Add(logservice);
           Response.Write("<script type='text/javascript'>alert('修改密码失败，你已经尝试过多次修改，请联系管理员找回密码');location.href='login.aspx'</script>");
           // Response.End ends the request, so each failed check that calls it stops add and no
           // later check runs.
           Response.End();
        }
        Model.user model = new Model.user();
        
        string oldpassword = Request["oldpassword"];
        string password = Request["password"];
        string password1 = Request["password1"];
        
        
        if (string.IsNullOrEmpty(Request["oldpassword"]))
        {
            Response.Write("<script type='text/javascript'>alert('旧密码不能为空');history.go(-1);</script>");
            Response.End();
        }
        else if (oldpassword != u.password)
        {
            // Only a wrong old password raises the count; empty, short or mismatched new passwords
            // leave it unchanged.
            Session["passedit_validates"] = (anum + 1).ToString();
            Response.Write("<script type='text/javascript'>alert('旧密码输入不正确');history.go(-1);</script>");
            Response.End();
        }
        if (string.IsNullOrEmpty(Request["password"]))
        {
            Response.Write("<script type='text/javascript'>alert('新密码不能为空');history.go(-1);</script>");
            Response.End();
        }
        else if (password.Length < 8)
        {
            Response.Write("<script type='text/javascript'>alert('新密码长度不能少于8个字符');history.go(-1);</script>");
            Response.End();
        }
        if (password != password1)
        {
            Response.Write("<script type='text/javascript'>alert('确认密码不能为空');history.go(-1);</script>");
            Response.End();
        }
        UserBLL service = new UserBLL();
        // Only userid and password are set, so UpdatePass gets no other fields from this model.
        model.userid = u.userid;
        model.password = password;


        // A positive return from UpdatePass counts as success; zero or less leads to the logged
        // failure branch.
        if (service.UpdatePass(model) > 0)
        {
            Model.Log logservice = new Model.Log();
            logservice.ip = Utils.GetIp();
            logservice.content = u.realname +"修改密码成功";
            logservice.userid = u.userid;
            new LogBLL().Add(logservice);
            // Clears Session["userinfo"] before the user is sent to login.aspx.
            Session["userinfo"] = null;
            Response.Write("<script type='text/javascript'>alert('修改密码成功');location.href='login.aspx'</script>");
            Response.End();
        }
        else
        {

            Model.Log logservice = new Model.Log();
            logservice.ip = Utils.GetIp();
            logservice.content = u.realname + "修改密码失败";
            logservice.userid = u.userid;
            new LogBLL().Add(logservice);

            Response.Write("<script type='text/javascript'>alert('修改密码失败');history.go(-1);</script>");
            Response.End();

        }
    }

    protected void WriteJs(string jsContent)
    {
        // Puts jsContent inside a script tag, writes it and ends the response, like the inline
        // alerts in add.
        StringBuilder strJs = new StringBuilder();
        strJs.Append("<script language='javascript' type='text/javascript'>");
        strJs.AppendFormat(jsContent);
        strJs.Append("</script>");
        Response.Write(strJs.ToString());
        Response.End();
    }
}
