/*
 * Web Forms page that adds a record for the "last month remaining" report from request values,
 * writes a log entry and answers with an alert script that redirects to the list page. Page_Load
 * first checks that a session user exists and that its issub flag is 1, stores that user in u, and
 * calls add only when the action parameter is "add". add reads u, so it depends on Page_Load
 * having set it first.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Web.SessionState;
using System.Text;
using System.Data.SqlClient;
using BLL;
using Model;

public class ex_scsttechatusedsadd : Base, IRequiresSessionState
{
   

    /// <summary>
    /// Holds the session user cast in Page_Load; add takes userid from it.
    /// </summary>
    private user _user;
    public user u { get { return _user; } set { _user = value; } }


    private user _userinfo;
    public user userinfo { get { return _userinfo; } set { _userinfo = value; } }

    private string _companyAddr;
    public string companyAddr { get { return _companyAddr; } set { _companyAddr = value; } }

    public string IsSms { get; set; }
    public string IsMms { get; set; }
    public string IsVms { get; set; }

    /// <summary>
    /// 页面加载
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The add action is handled only on non-postback requests.
        if (!IsPostBack)
        {
            object objUser = Session["userinfo"];
            // Without a session user the request is transferred to the session page, and
            // Response.End stops the rest of the handler.
            if (objUser == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)objUser;
            // Only users whose issub is 1 may continue. Others get a "no access permission" alert,
            // are sent to Default.aspx, and Response.End stops processing before the action check.
            if (u.issub != 1)
            {
                StringBuilder sbBuilder = new StringBuilder();
                sbBuilder.Append("<script language='javascript' defer>");
                sbBuilder.AppendFormat("alert('{0}');", "无访问权限");
                sbBuilder.AppendFormat("location.href='{0}'", "../Default.aspx");
                sbBuilder.Append("</script>");
                Response.Write(sbBuilder.ToString());
                Response.End();
            }
            string action = Request["action"];
            // The match with "add" is an exact, case-sensitive comparison.
            if (!String.IsNullOrEmpty(action) && action.Equals("add"))
            {
                add();
            }
        }
    }

    private void add()
    {
        TblExScsttechatuseds item = new TblExScsttechatuseds();
        // Each value is copied as a raw string from Request. Request looks through the query
        // string, form, cookies and server variables, and a missing key gives null.
        item.sttype = Request["sttype"];
        item.stname = Request["stname"];
        item.styears = Request["styears"];
        item.stnos = Request["stnos"];
        item.stteacher = Request["stteacher"];
        item.stchats = Request["stchats"];
        item.stallmoneys = Request["stallmoneys"];
        item.stunits = Request["stunits"];
        item.stclass = Request["stclass"];
        item.stremains = Request["stremains"];
        item.stusedclass = Request["stusedclass"];
        item.stleftclass = Request["stleftclass"];
        item.stsendclass = Request["stsendclass"];
        item.stleftmoneys = Request["stleftmoneys"];
        item.stallusedclass = Request["stallusedclass"];
        item.stterates = Request["stterates"];
        item.sttemoneys = Request["sttemoneys"];
        item.stchatsrates = Request["stchatsrates"];
        item.stchatsmoneys = Request["stchatsmoneys"];
        item.descs = Request["descs"];

        item.userid = u.userid;
        TblExScsttechatusedsBLL bll = new TblExScsttechatusedsBLL();
        // Add returning a value greater than 0 counts as success, and 0 or less takes the failure
        // branch.
        if (bll.Add(item) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加上月余量报表成功--";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            // Both branches log the outcome with the client IP, alert the result and return to
            // scsttechatuseds.aspx.
            Response.Write("<script type='text/javascript'>alert('添加上月余量报表成功');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加上月余量报表失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('添加上月余量报表失败');location.href='scsttechatuseds.aspx';</script>");
            Response.End();
        }
    }
}
