/*
 * Code-behind for the interface-group edit page. On a non-postback request, Page_Load checks the
 * session user and access right 882, reads IsMms, and loads the group named by interfaceGroupId.
 * When action=edit, it then calls edit. edit builds a fresh model from the request fields, may
 * push the SMS length to the group's users, saves it, logs the outcome and writes a script that
 * alerts and navigates away.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;

public partial class _interfacegroupedit : Base
{
    private Model.user _user;
    private Model.InterfaceGroup _interfaceGroup;
    private int _IsMms;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 882, the script alerts and sends the browser to Default.aspx, and
            // Response.End stops further processing.
            if (!base.checkright(882))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            DataSecurity.ProcessRequest();
            u = (Model.user)userinfo;

            // A missing IsMms means 0, which is the SMS case. A non-numeric value makes int.Parse
            // throw.
            if (!string.IsNullOrEmpty(Request["IsMms"]))
            {
                IsMms = int.Parse(Request["IsMms"]);
            }
            else
            {
                IsMms = 0;
            }

            if (!string.IsNullOrEmpty(Request["interfaceGroupId"]))
            {
                interfaceGroup = new BLL.InterfaceGroupBLL().GetModel(int.Parse(Request["interfaceGroupId"]));
                // This reverses the HTML encoding that edit applies to UserTips, and turns stored
                // "<br>" markers back into CRLF line breaks.
                interfaceGroup.UserTips = DataSecurity.HtmlDecode(interfaceGroup.UserTips).Replace("<br>", "\r\n");
            }
            else
            {
                // Without a group id there is nothing to edit, so the user goes back to the list
                // page.
                Response.Redirect("interfacegroup.aspx");
                Response.End();
            }

            string action = Request["action"];
            if (!string.IsNullOrEmpty(action) && action.Equals("edit"))
            {
                // edit runs only after the group has loaded, and it ends the response itself.
                edit();
            }
        }

    }

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    public Model.InterfaceGroup interfaceGroup
    {
        get { return _interfaceGroup; }
        set { _interfaceGroup = value; }
    }

    public int IsMms {
        get { return _IsMms; }
        set { _IsMms = value; }
    }

    public void edit()
    {
        Model.InterfaceGroup _InterfaceGroup = new Model.InterfaceGroup();

        _InterfaceGroup.interfaceGroupID = int.Parse(Request["interfaceGroupID"]);
        _InterfaceGroup.interfaceGroupName = Request["interfaceGroupName"];
        _InterfaceGroup.remark = Request["remark"];
        _InterfaceGroup.UserTips = DataSecurity.HtmlEncode(Request["UserTips"]);
        // SmsLength depends on IsMms. IsMms=0 takes smsLength from the request, any other posted
        // value gives 0, and an absent IsMms falls back to 0 with length 70.
        if (!string.IsNullOrEmpty(Request["IsMms"]))
        {
            _InterfaceGroup.IsMms = int.Parse(Request["IsMms"]);

            if (_InterfaceGroup.IsMms == 0)
            {
                _InterfaceGroup.SmsLength = int.Parse(Request["smsLength"]);
            }
            else
            {
                _InterfaceGroup.SmsLength = 0;
            }
        }
        else
        {
            _InterfaceGroup.IsMms = 0;
            _InterfaceGroup.SmsLength = 70;
        }

        BLL.InterfaceGroupBLL bll = new BLL.InterfaceGroupBLL();
        // This runs only for SMS groups when goSetsmsLength is exactly "1", and it runs before
        // Update, whether or not Update succeeds.
        if (_InterfaceGroup.IsMms == 0 && !string.IsNullOrEmpty(Request["goSetsmsLength"]) && Request["goSetsmsLength"] == "1")
        {
            bll.updateUserSmsLength(_InterfaceGroup.interfaceGroupID, _InterfaceGroup.SmsLength);
        }
        if (bll.Update(_InterfaceGroup) > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑通道组信息成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            // cylaniastr carries the list page's query with "rw10" for "=" and "lornenix" for "&".
            // For example, "pagerw102lornenixkeyrw10a" becomes "page=2&key=a" after IsMms.
            Response.Write("<script type='text/javascript'>alert('编辑通道组成功');location.href='interfacegroup.aspx?IsMms=" + IsMms + "&" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "编辑通道组信息失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            // On failure, the browser steps back one history entry.
            Response.Write("<script type='text/javascript'>alert('编辑通道组失败');history.go(-1);</script>");
            Response.End();
        }

    }
}
