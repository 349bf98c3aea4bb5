/*
 * Handles editing of one school-campus record. On a non-postback request it checks for a logged-in
 * session user, requires that user's issub to be 1, and loads the record named by the id
 * parameter. When action is edit it calls edit, which builds a record from the request fields,
 * updates it, logs the outcome and answers with a script alert. Page_Load must set u before edit
 * runs, because edit reads it.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using Common;

public class ex_scschoolinfosedit : Common.Base
{
    /// <summary>
    /// Session user, set in Page_Load and read by edit for the user id and the log text.
    /// </summary>
    private Model.user _user;
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
	/// <summary>
	/// Record loaded for the given id; edit does not read it and builds its own record from request
	/// values.
	/// </summary>
	private Model.TblExScschoolinfos _models;
	public Model.TblExScschoolinfos models
	{
		get { return _models; }
		set { _models = value; }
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
        // All checks and the edit path run only on a non-postback request.
        if (!this.IsPostBack)
        {
            //验证userinfo，验证是否登录
            Object obj = Session["userinfo"];
            if (obj == null)
            {
                // Server.Transfer hands the request to the session page and does not return here.
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            
            //判断是否有修改权限
            if (u.issub != 1)
            {
                StringBuilder _strjs = new StringBuilder();
                _strjs.Append("<script language='javascript' defer>");
                _strjs.AppendFormat("alert('{0}');", "无访问权限");
                _strjs.AppendFormat("location.href='{0}'", "../Default.aspx");
                _strjs.Append("</script>");
                Response.Write(_strjs.ToString());
                Response.End();
            }

            // A non-numeric id makes int.Parse throw, and an id with no matching record gets the
            // same alert as above.
            if (!string.IsNullOrEmpty(Request["id"]))
            {
                models = new BLL.TblExScschoolinfosBLL().GetModel(int.Parse(Request["id"]));
                if (models == null)
                {
                    StringBuilder _strjs2 = new StringBuilder();
                    _strjs2.Append("<script language='javascript' defer>");
                    _strjs2.AppendFormat("alert('{0}');", "无访问权限");
                    _strjs2.AppendFormat("location.href='{0}'", "../Default.aspx");
                    _strjs2.Append("</script>");
                    Response.Write(_strjs2.ToString());
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }
            string action = Request["action"];
            // The comparison is case-sensitive, so only the exact value edit triggers an update.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
        }
    }

    public void edit()
    {
        // Only scnos, scname, userid and id are set before the record is passed to Update.
        Model.TblExScschoolinfos tblExScSchoolinfos = new Model.TblExScschoolinfos();
        tblExScSchoolinfos.scnos = Request["scnos"];
        tblExScSchoolinfos.scname = Request["scname"];
        
        tblExScSchoolinfos.userid = u.userid;
        tblExScSchoolinfos.id= int.Parse(Request["id"]);

        BLL.TblExScschoolinfosBLL bll = new BLL.TblExScschoolinfosBLL();

        BLL.LogBLL bllLog = new BLL.LogBLL();
        int _id = bll.Update(tblExScSchoolinfos);
        Log logt = new Log();
        // Update returning more than zero counts as success; zero or less takes the failure
        // branch.
        if (_id > 0)
        {
            Session["userinfo"] = u;//为了导航栏中显示最新的用户信息
            //保存操作记录
            logt.ip = Common.Utils.GetIp();
            logt.content = u.realname + "编辑校区" + tblExScSchoolinfos.scnos + "信息成功";
            logt.userid = u.userid;
            bllLog.Add(logt);

            Response.Write("<script type='text/javascript'>alert('编辑校区成功');location.href='scschoolinfos.aspx';</script>");
            Response.End();
        }
        else
        {
            //保存操作记录
            logt.ip = Common.Utils.GetIp();
            logt.content = u.realname + "编辑校区" + tblExScSchoolinfos.scnos + "信息失败";
            logt.userid = u.userid;
            bllLog.Add(logt);

            // On failure the browser goes back one page instead of to the list.
            Response.Write("<script type='text/javascript'>alert('编辑校区失败');history.go(-1);</script>");
            Response.End();

        }

    }

    
}
