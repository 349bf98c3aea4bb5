/*
 * Adds a record from request fields for the logged-in user. Only the first, non-postback load does
 * anything: it requires a session user, runs DataSecurity.ProcessRequest, and blocks users whose
 * issub is not 1. When action=add is present, add() saves the record through the BLL, logs the
 * outcome and returns a script that alerts and redirects to the list page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Text;
using Common;
using Model;
using BLL;

public partial class ex_scsubjectinfosadd : Common.Base
{
    /// <summary>
    /// Session user, set in Page_Load before add() reads its userid.
    /// </summary>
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

    #region 页面载入
    /// <summary>
    /// 页面载入
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object obj_userinfo = this.Session["userinfo"];//用户信息
            if (obj_userinfo == null)
            {
                // With no session user, the request goes to the session page instead of going on.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (Model.user)obj_userinfo;
            // Only an issub of exactly 1 passes; any other value gets an alert, a redirect, and
            // Response.End, so add() never runs.
            if (u.issub != 1)
            {
                StringBuilder Builder = new StringBuilder();
                Builder.Append("<script language='javascript' defer>");
                Builder.AppendFormat("alert('{0}');", "无访问权限");
                Builder.AppendFormat("location.href='{0}'", "../Default.aspx");
                Builder.Append("</script>");
                Response.Write(Builder.ToString());
                Response.End();
            }
            string action = Request["action"];
            // Equals is case-sensitive, so "Add" or "ADD" does not trigger the insert.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                this.add();
            }
        }
    }
    #endregion

    #region 添加
    /// <summary>
    /// 添加
    /// </summary>
    private void add()
    {
        Model.TblExScsubjectinfos model = new Model.TblExScsubjectinfos();
        model.stsubjno = Request["stsubjno"];
        model.stsubject = Request["stsubject"];
        model.descs = Request["descs"];
        // The owner comes from the session rather than the request, so the client cannot choose
        // it.
        model.userid = u.userid;
        BLL.TblExScsubjectinfosBLL bll = new BLL.TblExScsubjectinfosBLL();
        // A result above zero counts as success; zero or less takes the failure branch.
        if (bll.Add(model) > 0)
        {
            // Both branches write a log entry with the client IP before replying.
            Model.Log modelLog = new Model.Log();
            modelLog.ip = Common.Utils.GetIp();
            string content = "添加课程信息管理成功--";
            modelLog.content = content;
            modelLog.userid = u.userid;
            new BLL.LogBLL().Add(modelLog);
            Response.Write("<script type='text/javascript'>alert('添加课程信息管理成功');location.href='scsubjectinfos.aspx';</script>");
            // Ends the response so nothing after the script is sent.
            Response.End();
        }
        else
        {
            Model.Log modelLog = new Model.Log();
            modelLog.ip = Common.Utils.GetIp();
            string content = "添加课程信息管理失败";
            modelLog.content = content;
            modelLog.userid = u.userid;
            new BLL.LogBLL().Add(modelLog);
            Response.Write("<script type='text/javascript'>alert('添加课程信息管理失败');location.href='scsubjectinfos.aspx';</script>");
            Response.End();
        }
    }
    #endregion
}
