/*
 * Saves a new student record from request fields on a page's first load, not on postbacks. The
 * signed-in user is read from session and stored in u, and add relies on that value, so it must
 * run after Page_Load assigns it. Only sub accounts get past the access check. Success and failure
 * are both logged with the client IP, and the browser gets an alert script that redirects to the
 * list page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Caching;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
public partial class ex_scstudentinfosadd : Common.Base
{
    private Model.user _user;
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    private Model.user _userinfo;

    public Model.user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }
    private string _companyAddr;

    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything runs only on the first load, so a postback never saves.
        if (!IsPostBack)
        {
            object user = Session["userinfo"];
            if (user == null)
            {
                // Requests without a session user are sent to the session page.
                Server.Transfer("../session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)user;

            #region 权限判断

            // Only issub equal to 1 passes. Any other value, for example 0, gets an alert and a
            // redirect to the home page, and Response.End stops the load.
            if (u.issub != 1)
            {
                StringBuilder sbScript = new StringBuilder();
                sbScript.Append("<script language='javascript' defer>");
                sbScript.AppendFormat("alert('{0}');", "无访问权限");
                sbScript.AppendFormat("location.href='{0}'", "../Default.aspx");
                sbScript.Append("</script>");
                Response.Write(sbScript.ToString());
                Response.End();
            }
            #endregion
            
            string action = Request["action"];
            // The match is case-sensitive, so "Add" does not save.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }

        }
    }

    /// <summary>
    /// 添加
    /// </summary>
    private void add()
    {
        Model.TblExScstudentinfos model = new Model.TblExScstudentinfos();


        model.stnos = Request["stnos"];
        model.stname = Request["stname"];
        model.styears = Request["styears"];
        model.stremains = Request["stremains"];
        model.descs = Request["descs"];
        // The record belongs to the session user.
        model.userid = u.userid;
        BLL.TblExScstudentinfosBLL bll = new BLL.TblExScstudentinfosBLL();
        // A result above zero counts as success. Zero or a negative result takes the failure
        // branch.
        if (bll.Add(model) > 0)
        {

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加学生信息管理成功--";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加学生信息管理成功');location.href='scstudentinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加学生信息管理失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加学生信息管理失败');location.href='scstudentinfos.aspx';</script>");
            Response.End();
        }
    }
}
