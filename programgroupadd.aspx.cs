/*
 * Handles the add-package-group request: on first load it sends users without session info to
 * session.aspx, rejects those lacking permission 300101 with an alert script, then stores the
 * current user in u. When the request has action=add, add() builds a package group from request
 * fields, saves it through the business layer, writes a log entry and answers with a script that
 * alerts and redirects to programgroup.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Common;
using System.Text;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Mime;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.Caching;

public partial class _programgroupadd : Base
{
    private Model.user _user;

    private int _IsMms;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object objuserinfo = Session["userinfo"];
            if (objuserinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // Failure writes an alert script pointing to Default.aspx and ends the response, so
            // nothing below runs.
            if (!checkright(300101))
            {
                StringBuilder scripts = new StringBuilder();
                scripts.Append("<script language='javascript' defer>");
                scripts.AppendFormat("alert('{0}');", "无访问权限");
                scripts.AppendFormat("location.href='{0}'", "Default.aspx");
                scripts.Append("</script>");
                Response.Write(scripts.ToString());
                Response.End();
            }

            // Must be set before add(), which reads realname and userid from it for the log entry.
            u = (Model.user)objuserinfo;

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

    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }

    /// <summary>
    /// 添加套餐组信息
    /// </summary>
    public void add()
    {
        Model.TblPackagegroup model = new Model.TblPackagegroup();
        model.packageGroupName = Request["packageGroupName"];
        model.remark = Request["remark"];
        model.userTips = Common.DataSecurity.HtmlEncode(Request["userTips"]);
        // Always stored as 1; the IsMms property is not consulted.
        model.IsMms = 1;
        BLL.TblPackagegroupBLL bll = new BLL.TblPackagegroupBLL();
        int ret = bll.Add(model);

        // Add returns -1 when the name already exists; the page alerts and steps back in history
        // without logging.
        if (ret == -1)
        {
            Response.Write("<script type='text/javascript'>alert('该套餐组名称已经存在');history.go(-1);</script>");
            Response.End();
            return;
        }
        //记录日志
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = u.realname + "添加套餐组" + model.packageGroupName + "信息成功";
        log.userid = u.userid;
        BLL.LogBLL logBLL = new BLL.LogBLL();
        logBLL.Add(log);
        Response.Write("<script type='text/javascript'>alert('添加套餐组成功');location.href='programgroup.aspx';</script>");
        Response.End();
    }

    /// <summary>
    /// 调用JavaScript
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is the format string here, so any literal braces in it must be doubled.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
