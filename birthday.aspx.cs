/*
 * Code-behind for the birthday-greeting settings page: on a first (non-postback) load it checks
 * the session user and right 67, then runs Common.DataSecurity.ProcessRequest. When the request
 * carries action=config, setConfig reads the greeting fields from the request, fills in defaults
 * and saves them through UserBLL.UpdateBirth. It then logs the outcome and answers with an alert
 * script that reloads birthday.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text;
using BLL;
using Model;


public partial class _birthday : Common.Base
{
    /// <summary>
    /// Starts at 1 and is exposed through the status property; nothing in this file changes it.
    /// </summary>
    int _status = 1; //状态
    int pageIndex = 1;
    public user u;
    int recordCount;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object uobj = Session["userinfo"];
            if (uobj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // When checkright rejects right 67, a script alerts and redirects to Default.aspx, and
            // Response.End stops the rest of the load.
            if (!checkright(67))
            {
                StringBuilder stb = new StringBuilder();
                stb.Append("<script language='javascript' defer>");
                stb.AppendFormat("alert('{0}');", "无访问权限");
                stb.AppendFormat("location.href='{0}'", "Default.aspx");
                stb.Append("</script>");
                Response.Write(stb.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();

            // u is set only on a non-postback load, and setConfig reads u.userid, so setConfig
            // must run after this assignment.
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                // Turning a missing action into an empty string lets Equals run without a null
                // reference.
                action = "";
            }
            if (action.Equals("config"))
            {
                setConfig();
            }
        }
    }
    #region Property
    public int status
    {
        get
        {
            return _status;
        }
        set
        {
            _status = value;
        }
    }

    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }
    #endregion
    public void setConfig()
    {
        string isauto = Request["isauto"];
        string content = Request["birthcontent"];
        string time = Request["birthtime"];
        user Model = new user();

        if (!string.IsNullOrEmpty(isauto))
        {
            // int.Parse throws on non-numeric input, such as "yes"; only an empty or missing value
            // falls back to 0.
            Model.isauto = int.Parse(isauto);
        }
        else
        {
            Model.isauto = 0;
        }
        if (!string.IsNullOrEmpty(content))
        {
            Model.birthcontent = content;
        }
        else
        {
            // Default greeting carrying a {name} token, used when no content is posted.
            Model.birthcontent = "{name}:祝您生日快乐！";

        }
        if (!string.IsNullOrEmpty(time))
        {
            Model.birthtime = time;
        }
        else
        {
            Model.birthtime = "10:00";
        }
        Model.userid = u.userid;
        // A count above zero is taken as success.
        int count = new UserBLL().UpdateBirth(Model);
        if (count > 0)
        {
            // Copy the saved values onto the user object read from session so the page shows them
            // without reloading the user.
            u.birthcontent = Model.birthcontent;
            u.isauto = Model.isauto;
            u.birthtime = Model.birthtime;
            Log l = new Log();
            l.ip = Common.Utils.GetIp();
            l.content = "设置生日祝福成功";
            l.userid = u.userid;
            new LogBLL().Add(l);
            // Ending the response after the script stops any further page output.
            Response.Write("<script type='text/javascript'>alert('设置成功');location.href='birthday.aspx';</script>");
            Response.End();
        }
        else
        {
            Log l = new Log();
            l.ip = Common.Utils.GetIp();
            l.content = "设置生日祝福失败";
            l.userid = u.userid;
            new LogBLL().Add(l);
            Response.Write("<script type='text/javascript'>alert('设置失败');location.href='birthday.aspx';</script>");
            Response.End();
        }
    }
}
