/*
 * Lets a logged-in user edit one staff account. Page_Load checks the session and right 603, stores
 * the logged-in user in u and loads the user named by the userid parameter into userinfo. It calls
 * edit only for a POST with action=edit. edit builds a new user record from the form fields,
 * carries balance, charge and price values over from the stored record, saves it through UserBLL
 * and writes a log entry whether the save succeeds or not.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BLL;
using Model;

public class _manageredit : Base
{
    /// <summary>
    /// _user backs u, the logged-in user taken from the session; _userinfo backs userinfo, the user
    /// being edited.
    /// </summary>
    Model.user _user;
    Model.user _userinfo;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Without a session the request goes to session.aspx before obj is cast to a user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(603))
            {
                // Without right 603 the page sends a script that alerts and navigates to
                // Default.aspx, then ends the response so nothing below runs.
                System.Text.StringBuilder str = new System.Text.StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)obj;
            if (!string.IsNullOrEmpty(Request["userid"]))
            {
                userinfo = new UserBLL().GetModel(int.Parse(Request["userid"]));
                // Only the staff that the employee list (manager.aspx) shows this user can be edited.
                if (userinfo == null || userinfo.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || userinfo.usertype == 4 || userinfo.usertype == 5
                    || (u.parentuserid != 0 && u.usertype != 0 && userinfo.userid != u.userid && userinfo.parentuserid != u.userid)
                    || (u.parentuserid != 0 && u.usertype == 0 && userinfo.parentuserid == 0))
                {
                    Response.Redirect("manager.aspx");
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("manager.aspx");
                Response.End();
            }
            string act = Request["action"];
            // Saving needs both action=edit and a POST, so a GET with action=edit saves nothing.
            if (!string.IsNullOrEmpty(act) && act.Equals("edit") && Request.HttpMethod == "POST") //编辑操作
            {
                edit();
            }
        }

    }

    public Model.user u
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;
        }
    }
    public Model.user userinfo
    {
        get
        {
            return _userinfo;
        }
        set
        {
            _userinfo = value;
        }
    }

    /// <summary>
    /// Page_Load must set u and userinfo first, because fields the form does not send are copied
    /// from userinfo and the new parent id comes from u.
    /// </summary>
    public void edit()
    {
        // This local shadows the _user field, so u is not changed.
        Model.user _user = new Model.user();
        _user.userid = int.Parse(Request["userid"]);
        _user.account = Request["account"];
        _user.password = Request["password"];
        _user.realname = Request["realname"];
        _user.telephone = Request["telephone"];
        _user.mobile = Request["mobile"];
        _user.qq = Request["qq"];
        _user.email = Request["email"];
        _user.manager = "";
        _user.isstatus = 1;
        _user.iscall = "1";
        _user.islongsms = 1;
        _user.issub = 1;
        // Point, balance, charge and price values come from the stored record rather than the
        // request, so this page leaves them unchanged.
        _user.point = userinfo.point;
        _user.isusedpoint = userinfo.isusedpoint;
        _user.remainpoint = userinfo.remainpoint;
        _user.Vmspoint = userinfo.Vmspoint;
        _user.Vmsisusedpoint = userinfo.Vmsisusedpoint;
        _user.Vmsremainpoint = userinfo.Vmsremainpoint;
        _user.Vmsrepoint = userinfo.Vmsrepoint;
        _user.isdownload = 1;
        if (!string.IsNullOrEmpty(Request["payinfo"]))
        {
            _user.payinfo = int.Parse(Request["payinfo"]);
        }
        else
        {
            _user.payinfo = 0;
        }
        // The company is set from the realname field.
        _user.company = Request["realname"];
        _user.charge = userinfo.charge;
        _user.parentuserid = u.userid;
        int deduct = 0;
        // A missing or non-numeric deduct stays 0, and a number is clamped to the range 0 to 100,
        // so 150 becomes 100.
        if (!string.IsNullOrEmpty(Request["deduct"]) && DataValidate.IsNumber(Request["deduct"]))
        {
            deduct = int.Parse(Request["deduct"]);
            if (deduct > 100)
            {
                deduct = 100;
            }
            else if (deduct < 0)
            {
                deduct = 0;
            }
        }
        _user.deduct = deduct;
        if (!string.IsNullOrEmpty(Request["deductstart"]))
        {
            _user.deductstart = int.Parse(Request["deductstart"]);
        }
        else
        {
            // When the form leaves deductstart empty, it defaults to 50.
            _user.deductstart = 50;
        }
        _user.usertype = int.Parse(Request["usertype"]);
        _user.smslong = 70;
        _user.price = userinfo.price;
        UserBLL userbll = new UserBLL();
        // The save counts as successful when Update returns a value above zero. Either branch logs
        // the outcome under the editor's id before it answers with an alert script.
        if (userbll.Update(_user) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑员工信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('编辑员工成功');location.href='manager.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑员工信息失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            // On failure the browser goes back one page instead of going to manager.aspx.
            Response.Write("<script type='text/javascript'>alert('编辑员工失败');history.go(-1);</script>");
            Response.End();
        }
    }
}
