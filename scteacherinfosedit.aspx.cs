/*
 * Lets a sub-user edit one teacher record. Page_Load does all its work only on a request that is
 * not a postback. It checks the "userinfo" session user and requires issub to equal 1. It then
 * loads the record named by the "id" request value and, when "action" is "edit", calls edit() to
 * save the posted fields through TblExScteacherinfosBLL. A missing session transfers to
 * session.aspx, and a missing id redirects to scschoolinfos.aspx. Each save attempt is logged, and
 * the browser is then sent to scteacherinfos.aspx.
 */
using System;
using System.Web.UI;
using System.Text;
using Model;
using Common;
using BLL;
public partial class ex_scteacherinfosedit : Base, System.Web.SessionState.IRequiresSessionState
{
    private user _user;
    private TblExScteacherinfos _models;
    private string _companyAddr;

    /// <summary>
    /// 页面装载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        if (!IsPostBack)
        {
            object objUserInfo = Session["userinfo"];
            if (objUserInfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (user)objUserInfo;
            // Only users whose issub equals 1 get past; any other value writes an
            // alert-and-redirect script and ends the response.
            if (u.issub != 1)
            {
                StringBuilder sbAlert = new StringBuilder();
                sbAlert.Append("<script language='javascript' defer>");
                sbAlert.AppendFormat("alert('{0}');", "无访问权限");
                sbAlert.AppendFormat("location.href='{0}'", "../Default.aspx");
                sbAlert.Append("</script>");
                Response.Write(sbAlert.ToString());
                Response.End();
            }


            if (!string.IsNullOrEmpty(Request["id"]))
            {

                // The record is loaded before any edit, so an id with no record never reaches
                // edit(); a null result is handled like a permission failure.
                models = new TblExScteacherinfosBLL().GetModel(int.Parse(Request["id"]));
                if (models == null)
                {
                    StringBuilder sbAlert = new StringBuilder();
                    sbAlert.Append("<script language='javascript' defer>");
                    sbAlert.AppendFormat("alert('{0}');", "无访问权限");
                    sbAlert.AppendFormat("location.href='{0}'", "../Default.aspx");
                    sbAlert.Append("</script>");
                    Response.Write(sbAlert.ToString());
                    Response.End();
                }

            }
            else
            {
                // Without an id there is nothing to edit, so the user is sent to the school list
                // instead.
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }
            // Only the exact, case-sensitive value "edit" triggers an update; any other value just
            // leaves the loaded record in models.
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                if (action.Equals("edit"))
                {
                    edit();
                }
            }


        }
    }


    #region 属性

    public user u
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

    public TblExScteacherinfos models
    {
        get
        {
            return _models;
        }
        set
        {
            _models = value;
        }
    }

    public string companyAddr
    {
        get
        {
            return _companyAddr;
        }
        set
        {
            _companyAddr = value;
        }
    }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    #endregion
    /// <summary>
    /// 修改
    /// </summary>
    public void edit()
    {
        // A new object is filled rather than the loaded models, so only tenos, tename, descs,
        // userid and id are set on what goes to Update.
        TblExScteacherinfos model = new TblExScteacherinfos();

        model.tenos = Request["tenos"];
        model.tename = Request["tename"];
        model.descs = Request["descs"];

        // The owner comes from the session user, not from the request.
        model.userid = u.userid;
        model.id = int.Parse(Request["id"]);
        TblExScteacherinfosBLL bll = new TblExScteacherinfosBLL();

        int iResult = bll.Update(model);

        // A result above zero counts as success; zero or a negative value takes the failure
        // branch.
        if (iResult > 0)
        {
            Session["userinfo"] = u;
            Log log = new Log();
            log.ip = Utils.GetIp();
            // Example: realname "A", id 7 and tename "B" give "A编辑教师信息管理7:B信息成功".
            log.content = u.realname + "编辑教师信息管理" + model.id + ":" + model.tename + "信息成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑教师信息管理成功');location.href='scteacherinfos.aspx';</script>");
            Response.End();

        }
        else
        {
            // The failure branch writes the same message shape ending in 信息失败 and redirects to the
            // same list page.
            Log log = new Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑教师信息管理" + model.id + ":" + model.tename + "信息失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('编辑教师信息管理失败');location.href='scteacherinfos.aspx';</script>");
            Response.End();

        }


    }
}
