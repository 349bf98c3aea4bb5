/*
 * Shows a package group for editing and, when the request carries action=edit, saves the submitted
 * fields back. On a first request, Page_Load checks the session and permission 300102, stores the
 * user in u, and loads the group named by packageGroupId. Only after that does it call edit, which
 * relies on u for its log entry. Posted values then go to TblPackagegroupBLL.Update.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Model;

public partial class _programgroupedit : Common.Base
{
    /// <summary>
    /// Session user set in Page_Load; edit reads its realname and userid, so it must be assigned
    /// before edit runs.
    /// </summary>
    private user _user;
    /// <summary>
    /// Group loaded from packageGroupId, with userTips turned back into editable text.
    /// </summary>
    private TblPackagegroup _interfaceGroup;
    private int _IsMms;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All the work runs only when the page is not posted back, so saving is driven by the
        // action parameter.
        if (!IsPostBack)
        {
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            if (!checkright(300102))
            {
                System.Text.StringBuilder sbuf = new System.Text.StringBuilder();
                sbuf.Append("<script language='javascript' defer>");
                sbuf.AppendFormat("alert('{0}');", "无访问权限");
                sbuf.AppendFormat("location.href='{0}'", "Default.aspx");
                sbuf.Append("</script>");
                Response.Write(sbuf.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // A missing id returns to the list page; a non-numeric id makes int.Parse throw.
            if (!string.IsNullOrEmpty(Request["packageGroupId"]))
            {
                TblPackagegroupBLL bll = new TblPackagegroupBLL();
                interfaceGroup = bll.GetModel(int.Parse(Request["packageGroupId"]));
                // Reverses the HtmlEncode applied in edit and swaps each "<br>" for CRLF, so
                // "a<br>b" becomes "a\r\nb".
                interfaceGroup.userTips = Common.DataSecurity.HtmlDecode(interfaceGroup.userTips).Replace("<br>", "\r\n");
            }
            else
            {
                Response.Redirect("programgroup.aspx");
                Response.End();
            }
            string action = Request["action"];
            if (!string.IsNullOrEmpty(action))
            {
                if (action.Equals("edit"))
                {
                    this.edit();
                }
            }
        }
    }

    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public TblPackagegroup interfaceGroup
    {
        get { return _interfaceGroup; }
        set { _interfaceGroup = value; }
    }

    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }

    public void edit()
    {
        TblPackagegroup model = new TblPackagegroup();
        model.packageGroupId = int.Parse(Request["packageGroupId"]);
        model.packageGroupName = Request["packageGroupName"];
        model.remark = Request["remark"];
        model.userTips = Common.DataSecurity.HtmlEncode(Request["userTips"]);

        model.IsMms = 1;

        TblPackagegroupBLL bll = new TblPackagegroupBLL();
        // Any positive update count counts as success; both outcomes write a log entry with the IP
        // and user.
        if (bll.Update(model) > 0)
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = u.realname + "编辑套餐组信息成功";
            l.userid = u.userid;
            (new LogBLL()).Add(l);

            // cylaniastr carries the list page's query with tokens in place of "=" and "&". For
            // example, "page rw10 2 lornenix k rw10 x" becomes "page=2&k=x", which is then
            // JS-encoded for the script literal.
            Response.Write("<script type='text/javascript'>alert('编辑套餐组成功');location.href='programgroup.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "';</script>");
            Response.End();
        }
        else
        {
            Model.Log l = new Model.Log();
            l.ip = Common.Utils.GetIp();
            l.content = u.realname + "编辑套餐组信息失败";
            l.userid = u.userid;
            (new LogBLL()).Add(l);

            // On failure, history.go(-1) returns the browser to the filled form.
            Response.Write("<script type='text/javascript'>alert('编辑套餐组失败');history.go(-1);</script>");
            Response.End();
        }
    }
}
