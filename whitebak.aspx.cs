/*
 * Shows and updates one stored whitelist of mobile numbers. Page_Load first requires a session
 * user and the Supersms permission. An "add" request passes the posted comma-separated numbers to
 * addBlack. addBlack keeps the distinct entries that pass IsMobile, saves them with WhiteBLL and
 * writes a log entry. The first load caches the current list in ViewState.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using Common;
using System.Text;

public partial class _whitebak :Base
{
    public Model.user u;
    

    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing session user is sent to session.aspx before the later cast to Model.user.
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Users without Supersms get an alert and go to Default.aspx, and Response.End stops the
        // page.
        if (!checkright((int)EnumPromissions.Supersms))
        {
            StringBuilder js = new StringBuilder();
            js.Append("<script language='javascript' defer>");
            js.AppendFormat("alert('{0}');", "无访问权限");
            js.AppendFormat("location.href='{0}'", "Default.aspx");
            js.Append("</script>");

            Response.Write(js.ToString());
            Response.End();
        }
        DataSecurity.ProcessRequest();
        // u must be set before addBlack, which reads u.userid for the log.
        u = (Model.user)Session["userinfo"];
        string action = Request["action"];
        if (action == null)
        {
            action = "";
        }
        // After saving, the request redirects to white.aspx, so this request does not reload the
        // list.
        if (action.Equals("add"))
        {
            addBlack(Request["mobile"],u.userid);
            Response.Redirect("white.aspx");
            Response.End();
        }

        
        if (!IsPostBack)
        {
            // The list is loaded only on the first request, so postbacks reuse the ViewState copy.
            ViewState["blackList"] = getList();
        }
    }

    protected void WriteJs(string jsContent)
    {
        StringBuilder js = new StringBuilder();
        js.Append("<script language='javascript' type='text/javascript'>");
        js.AppendFormat(jsContent);
        js.Append("</script>");
        Response.Write(js.ToString());
        Response.End();
    }
    private string _mobile="";

    public string mobile{
        get { return _mobile; }
        set { _mobile = value; }
    }
    public void addBlack(string mobile,int userid)
    {
        if (DataSecurity.ProcessSqlStr(mobile) != "")
        {
            Response.Write("<script type='text/javascript'>alert('手机号包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }
        // Example: with a and b valid, "a , b,a" becomes ",a,b" and then "a,b".
        string[] arr = mobile.Split(",".ToCharArray());
        string m="";
        string list="";
        for (int i = 0; i < arr.Length; i++)
        {
            m=arr[i].Trim();
            if (DataValidate.IsMobile(m)  && list.IndexOf(m)==-1)
            {
                list = list + "," + m;
            }
        }
        // If no entry is valid, the list stays empty and that empty value is saved.
        if (list.Length > 0)
            list = list.Substring(1);
        Model.white model = new Model.white();
        model.mobile = list;
        new BLL.WhiteBLL().Update(model);
        Model.Log log = new Model.Log();
        log.ip = Utils.GetIp();
        log.content = "更新白名单";
        log.userid = u.userid;
        new BLL.LogBLL().Add(log);
    }

    public string getList()
    {
        BLL.WhiteBLL bll =new BLL.WhiteBLL();
        // The list is read from the record with key 0, and an empty string is returned when there
        // is none.
        Model.white model = bll.GetModel(0);
        if(model!=null)
            return model.mobile;
        return "";
    }
}
