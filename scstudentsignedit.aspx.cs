/*
 * Edit page for one signing-detail record. On a non-postback request, Page_Load checks the session
 * user and the issub flag, then loads the record named by the id query value into models. When
 * action is "edit", edit() builds a replacement record from request values, saves it through the
 * business layer, logs the outcome and answers with an alert script that redirects to
 * scstudentsign.aspx. The u property must be set before edit() runs, because edit reads the
 * editor's userid and realname from it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Model;
using Common;
using BLL;
using System.Web.SessionState;
public partial class ex_scstudentsignedit : Common.Base
{
    /// <summary>
    /// Backing fields for the u, models and companyAddr properties declared further down.
    /// </summary>
    private Model.user _user;
    private Model.TblExScstudentsign _models;
    private string _companyAddr;

    #region 页面加载
    protected void Page_Load(object sender, EventArgs e)
    {
        // All checks and the edit itself run only on non-postback requests, so an edit arrives as
        // a plain request carrying action=edit rather than as a form postback.
        if (!IsPostBack)
        {
            object objUName = Session["userinfo"];
            // With no user in session the request goes to the session page, and the cast below is
            // not reached.
            if (objUName == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();

            u = (Model.user)objUName;//编辑人
            // Only users whose issub equals 1 pass; any other value gets an alert and a redirect
            // to Default.aspx, and Response.End stops the page before edit can run.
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
            // A present but non-numeric id makes int.Parse throw here.
            if (Request["id"]!=null&&!string.IsNullOrEmpty(Request["id"]))
            {
                  models = new BLL.TblExScstudentsignBLL().GetModel(int.Parse(Request["id"]));
                  // An id that matches no record gets the same denial message as a user without
                  // access.
                  if (models == null)
                  {
                      StringBuilder sbScript = new StringBuilder();
                      sbScript.Append("<script language='javascript' defer>");
                      sbScript.AppendFormat("alert('{0}');", "无访问权限");
                      sbScript.AppendFormat("location.href='{0}'", "../Default.aspx");
                      sbScript.Append("</script>");
                      Response.Write(sbScript.ToString());
                      Response.End();
                  }
            }
            else
            {
                // With no id at all there is nothing to edit, so the user is sent to
                // scschoolinfos.aspx.
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }

            String action = Request["action"];
            if (!String.IsNullOrEmpty(action))
            {
                // The match is exact and case-sensitive, so "Edit" does not trigger a save and the
                // page just renders with models loaded.
                if (action.Equals("edit"))
                {
                    this.edit();
                }
            }
        }
    }
    #endregion

    public void edit()
    {
        // Fields are copied as raw request strings; id is parsed again from the value already
        // checked in Page_Load, and userid records who made the edit.
        TblExScstudentsign model = new TblExScstudentsign()
        {
             sttype=Request["sttype"],
             stname=Request["stname"],
             styears=Request["styears"],
             stnos=Request["stnos"],
             stteacher=Request["stteacher"],
             stchats=Request["stchats"],
             stallmoneys=Request["stallmoneys"],
             stunits=Request["stunits"],
             stclass=Request["stclass"],
             stremains=Request["stremains"],
             stschools=Request["stschools"],
             stsigntime=Request["stsigntime"],
             descs=Request["descs"],
             userid= u.userid,
             id=int.Parse(Request["id"])
        };

        BLL.TblExScstudentsignBLL bus=new TblExScstudentsignBLL();
        int result = bus.Update(model);
        // Update's return value decides the outcome: 1 takes the success branch and 0 takes the
        // failure branch; both are logged.
        if (result>0)
        {
            this.Session["userinfo"] = u;

            Model.Log bowse = new Model.Log()
            {
                ip = Utils.GetIp(),
                content = u.realname + "编辑签单明细报表"+model.id+":"+model.stname+"信息成功",
                userid = u.userid
            };
            new BLL.LogBLL().Add(bowse);
            // The script alerts and then navigates to scstudentsign.aspx, and Response.End keeps
            // any page markup from following it.
            Response.Write("<script type='text/javascript'>alert('编辑签单明细报表成功');location.href='scstudentsign.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log bowse = new Model.Log()
            {
                ip = Utils.GetIp(),
                content = u.realname + "编辑签单明细报表" + model.id + ":" + model.stname + "信息失败",
                userid = u.userid
            };
            new BLL.LogBLL().Add(bowse);
            Response.Write("<script type='text/javascript'>alert('编辑签单明细报表失败');location.href='scstudentsign.aspx';</script>");
            Response.End();
        }
    }


    #region 操作员
    /// <summary>
    /// 操作员
    /// </summary>
    public Model.user u
    {
        // Assigned from the session in Page_Load; edit depends on it being set first.
        get { return _user; }
        set { _user = value; }
    }
    #endregion

   
    #region 签单明细
    /// <summary>
    /// 签单明细
    /// </summary>
    public TblExScstudentsign models
    {
        // Filled by GetModel in Page_Load; a null result never gets this far, because the response
        // ends first.
        get { return _models; }
        set { _models = value; }
    }

    #endregion

    
    #region 版权信息说明
    /// <summary>
    /// 版权信息说明
    /// </summary>
    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }

    #endregion

    #region 短信模板
    public string IsSms { get; set; }
    #endregion

    #region 彩信模板
    public string IsMms { get; set; }
    #endregion

    #region 语音模板
    public string IsVms { get; set; }

    #endregion
}
