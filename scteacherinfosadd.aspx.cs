/*
 * Serves a form page that adds a teacher-info record. On the first request it takes the user from
 * session, runs DataSecurity.ProcessRequest and turns away any user whose issub is not 1. When
 * action is "add", Add builds the record from request fields, saves it through the BLL, logs the
 * outcome and redirects to scteacherinfos.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using BLL;
using Model;

public class ex_scteacherinfosadd : Base, System.Web.SessionState.IRequiresSessionState
{
    private user _user;
    private user _userinfo;
    private string _companyAddr;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work runs only on a non-postback request, so the add path is driven by the action
        // value, not by a postback.
        if (!IsPostBack)
        {
            object objUser = Session["userinfo"];
            // A missing session user is transferred to the session page before u is set.
            if (objUser == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)objUser;

            // Only issub equal to 1 may proceed; any other value gets an alert script and a
            // redirect, and Response.End stops the page.
            if (u.issub != 1)
            {
                StringBuilder s = new StringBuilder();
                s.Append("<script language='javascript' defer>");
                s.AppendFormat("alert('{0}');", "无访问权限");
                s.AppendFormat("location.href='{0}'", "../Default.aspx");
                s.Append("</script>");
                Response.Write(s.ToString());
                Response.End();
            }

            string action = Request["action"];
            // Equals is case-sensitive, so "Add" does not save.
            if (!string.IsNullOrEmpty(action) && action.Equals("add"))
            {
                Add();
            }
        }
    }

    /// <summary>
    /// Needs u set by Page_Load, because its userid stamps both the record and the log entry.
    /// </summary>
    private void Add()
    {
        TblExScteacherinfos model = new TblExScteacherinfos();

		model.tenos=Request["tenos"];
		model.tename=Request["tename"];
		model.descs=Request["descs"];
        model.userid=u.userid;
		BLL.TblExScteacherinfosBLL bll=new BLL.TblExScteacherinfosBLL();

        // Any result above zero counts as success; both branches log and then end the response
        // with a redirect script.
        if (bll.Add(model) > 0)
        {
            Model.Log mlog = new Model.Log();
            mlog.ip = Common.Utils.GetIp();
            mlog.content = "添加教师信息管理成功--";
            mlog.userid = u.userid;
            new LogBLL().Add(mlog);

            Response.Write("<script type='text/javascript'>alert('添加教师信息管理成功');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log mlog = new Model.Log();
            mlog.ip = Common.Utils.GetIp();
            mlog.content = "添加教师信息管理失败";
            mlog.userid = u.userid;
            new LogBLL().Add(mlog);

            Response.Write("<script type='text/javascript'>alert('添加教师信息管理失败');location.href='scteacherinfos.aspx';</script>");
            Response.End();
        }
    }

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public user userinfo
    {
        get { return _userinfo; }
        set { _userinfo = value; }
    }

    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }

    public string IsSms { get; set; }

    public string IsMms { get; set; }

    public string IsVms { get; set; }
}
