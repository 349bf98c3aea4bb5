/*
 * Serves an edit page for one report record. On a first, non-postback request Page_Load checks for
 * a session user, runs a shared request check, requires the user's issub flag to equal 1, and
 * loads the record named by the id parameter. Only after these checks, and only if action is
 * "edit", does edit copy the request fields into a new model, save it through the business layer,
 * write a log entry and reply with an alert-and-redirect script. Each refusal or result ends the
 * response, so later steps do not run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Data.SqlClient;
using Common;
using BLL;
using Model;

public partial class ex_scsttechatusedsedit : Base
{
    private Model.user _user;
    private Model.TblExScsttechatuseds _models;
    private string _companyAddr;


    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Without a session user the request is handed to the session page and ended, so u is
            // not set from a null value.
            Object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();

            u = (Model.user)userinfo;

            #region 权限判断

            // Any issub value other than 1, including 0, gets an alert script and a redirect home
            // before any record is read.
            if (u.issub != 1)
            {
                StringBuilder stb = new StringBuilder();
                stb.Append("<script language='javascript' defer>");
                stb.AppendFormat("alert('{0}');", "无访问权限");
                stb.AppendFormat("location.href='{0}'", "../Default.aspx");
                stb.Append("</script>");
                Response.Write(stb.ToString());
                Response.End();
            }

            #endregion 权限判断

            if (!string.IsNullOrEmpty(Request["id"]))
            {
                // int.Parse throws on a non-numeric id such as "abc"; an id with no matching
                // record gets the same refusal as a user without permission.
                models = new BLL.TblExScsttechatusedsBLL().GetModel(int.Parse(Request["id"]));
                if (models == null)
                {
                    StringBuilder stb = new StringBuilder();
                    stb.Append("<script language='javascript' defer>");
                    stb.AppendFormat("alert('{0}');", "无访问权限");
                    stb.AppendFormat("location.href='{0}'", "../Default.aspx");
                    stb.Append("</script>");
                    Response.Write(stb.ToString());
                    Response.End();
                }
            }
            else
            {
                Response.Redirect("scschoolinfos.aspx");
                Response.End();
            }

            #region 功能分区

            string action = Request["action"];
            // This check sits inside the !IsPostBack branch, so edit is started by a request
            // carrying action=edit, not by a page postback.
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                edit();
            }
            #endregion 功能分区
        }
    }

    public void edit()
    {
        // A new object, not the one loaded in Page_Load, so each column takes its value straight
        // from the request and any field the request omits is set to null.
        Model.TblExScsttechatuseds models = new Model.TblExScsttechatuseds();
        models.sttype = Request["sttype"];
        models.stname = Request["stname"];
        models.styears = Request["styears"];
        models.stnos = Request["stnos"];
        models.stteacher = Request["stteacher"];
        models.stchats = Request["stchats"];
        models.stallmoneys = Request["stallmoneys"];
        models.stunits = Request["stunits"];
        models.stclass = Request["stclass"];
        models.stremains = Request["stremains"];
        models.stusedclass = Request["stusedclass"];
        models.stleftclass = Request["stleftclass"];
        models.stsendclass = Request["stsendclass"];
        models.stleftmoneys = Request["stleftmoneys"];
        models.stallusedclass = Request["stallusedclass"];
        models.stterates = Request["stterates"];
        models.sttemoneys = Request["sttemoneys"];
        models.stchatsrates = Request["stchatsrates"];
        models.stchatsmoneys = Request["stchatsmoneys"];
        models.descs = Request["descs"];

        // u is assigned in Page_Load, so edit depends on running after that assignment.
        models.userid = u.userid;   //经办人信息
        models.id = int.Parse(Request["id"]);

        TblExScsttechatusedsBLL bll = new TblExScsttechatusedsBLL();
        // Any positive return counts as success; zero or a negative value takes the failure path.
        int reID = bll.Update(models);
        if (reID > 0)
        {
            Session["userinfo"] = u;

            #region 操作记录
            Model.Log modelaa = new Model.Log();
            modelaa.ip = Common.Utils.GetIp();
            // For example, id 7 with stname "A" gives realname, then the fixed text, then "7:A",
            // then the success suffix.
            modelaa.content = u.realname + "编辑上月余量报表" + models.id + ":" + models.stname + "信息成功";
            modelaa.userid = u.userid;
            new BLL.LogBLL().Add(modelaa);
            #endregion 操作记录

            Response.Write("<script type='text/javascript'>alert('编辑上月余量报表成功');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
        else
        {
            #region 操作记录
            Model.Log modelbb = new Model.Log();
            modelbb.ip = Common.Utils.GetIp();
            modelbb.content = u.realname + "编辑上月余量报表" + models.id + ":" + models.stname + "信息失败";
            modelbb.userid = u.userid;
            new BLL.LogBLL().Add(modelbb);
            #endregion 操作记录

            Response.Write("<script type='text/javascript'>alert('编辑上月余量报表失败');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Holds the session user cast in Page_Load; edit and both log entries read it.
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.TblExScsttechatuseds models
    {
        get { return _models; }
        set { _models = value; }
    }

    public string companyAddr
    {
        get { return _companyAddr; }
        set { _companyAddr = value; }
    }

    /// <summary>
    /// 短信
    /// </summary>
    public string IsSms { get; set; }

    public string IsMms { get; set; }

    /// <summary>
    /// 语音
    /// </summary>
    public string IsVms { get; set; }
}
