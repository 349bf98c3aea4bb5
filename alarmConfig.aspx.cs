/*
 * Runs the alarm-settings page. On a non-postback request it first checks the session user and
 * right 66. If the request carries action=config, it saves the posted SMTP sender settings and the
 * alarm mobile and email, logs the outcome and ends the response with a script redirect. Otherwise
 * it loads the stored SMTP and interface config into properties for the markup to read.
 * getInterface builds option tags for the interfaces the current user may pick.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
//告警信息配置
public partial class _alarmConfig : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set only in Page_Load's non-postback branch; getInterface and setSmtpConfig read u.userid,
    /// so they depend on Page_Load having run first in the same request.
    /// </summary>
    public Model.user u;

    private string _mobile = "";
    private string _email = "";
    private Model.config _configInfo;
    private Model.SmtpConfig _smtpConfig;

    protected void Page_Load(object sender, System.EventArgs e)
    {
       
        // All work happens only when ASP.NET does not treat the request as a postback, so settings
        // submitted with action=config are handled here too.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // A user without right 66 gets an alert script and a redirect to Default.aspx, and
            // Response.End stops the rest of the page.
            if (!checkright(66))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // Request["action"] is null when absent; normalising it to "" keeps the Equals call
            // below from throwing.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            if (action.Equals("config"))
            {
                // setSmtpConfig ends the response on both outcomes, so the two loads below run
                // only when action is not "config". The page reloads through the redirect script
                // to show the saved values.
                setSmtpConfig();
            }
            SmtpConfig = new BLL.SmtpConfigBLL().GetSmtpConfigModel();
            configInfo=getConfig();
        }
    }

    public Model.config configInfo { get { return _configInfo; } set { _configInfo = value; } }
    public Model.config getConfig() //供页面获取
    {
        return new BLL.InterfaceBLL().GetConfigModel();
    }
    public string  mobile { get { return _mobile; } set { _mobile = value; } }
    public string  email { get { return _email; } set { _email = value; } }
    public Model.SmtpConfig SmtpConfig { get { return _smtpConfig; } set { _smtpConfig = value; } }


    //上面是对应接收端动态获取的录入框信息
    public string getInterface(string interfaceid)
    {
            BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
            // Base filter. Users other than the admin constant are limited to interfaces granted
            // in tbl_right when the config has setuseagents == 1.
            string filter = " ismms=0 and interfaceid<>0 and errstatus=1 ";

            Model.config i_configInfo = getConfigInfo();
            if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && i_configInfo != null && i_configInfo.setuseagents == 1)
            {
                filter += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
            }

            DataSet ds = bll.GetList(filter);
            string keycontent = "";
            if (ds == null || ds.Tables.Count == 0)
            {
                return "";
            }
            // An empty id matches no row unless a row's interfaceid is itself empty, so no option
            // is preselected.
            if (string.IsNullOrEmpty(interfaceid))
            {
                interfaceid = "";
            }
            
            // Builds one option per row, with the value and text HTML-encoded. For example,
            // interfaceid "3" with rows 3 and 5 yields two options, and only the first is marked
            // selected.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string rowId = dr["interfaceid"].ToString();
                string rowName = dr["interfaceName"].ToString();
                if (interfaceid.Equals(rowId))
                {
                    keycontent += "<option value=\"" + HttpUtility.HtmlAttributeEncode(rowId) + "\" selected='selected'>" + HttpUtility.HtmlEncode(rowName) + "</option>";
                }
                else
                {
                    keycontent += "<option value=\"" + HttpUtility.HtmlAttributeEncode(rowId) + "\">" + HttpUtility.HtmlEncode(rowName) + "</option>";
                }
            }

            return keycontent;
    }
    public void setSmtpConfig()
    {
        //一样的先从本地数据库获得原始数据，然后替换掉本地数据库存在的，最后再上传到服务器
        BLL.SmtpConfigBLL bll = new BLL.SmtpConfigBLL();
        // Starts from the stored SMTP model and overwrites each field from the request. Every
        // field must be present, or ToString throws, and IsUse, SmtpPort, UseSSL and SendAsync
        // must also parse as integers.
        Model.SmtpConfig SmtpConfig = bll.GetSmtpConfigModel();
  
        SmtpConfig.IsUse=Int32.Parse( Request["IsUse"].ToString());
        SmtpConfig.FormEmail= Request["FormEmail"].ToString();
        SmtpConfig.FromName = Request["FromName"].ToString();
        SmtpConfig.SmtpName = Request["SmtpName"].ToString();
        SmtpConfig.SmtpPwd = Request["SmtpPwd"].ToString();
        SmtpConfig.SmtpHost=Request["SmtpHost"].ToString();
        SmtpConfig.SmtpPort = Int32.Parse(Request["SmtpPort"].ToString());
        SmtpConfig.UseSSL = Int32.Parse(Request["UseSSL"].ToString());
        SmtpConfig.SendAsync = Int32.Parse(Request["SendAsync"].ToString());

        int result = bll.setSmtpConfig(SmtpConfig);

        //上面是smtp给发件人信息
        //下面是给邮件、手机通知
           BLL.InterfaceBLL bll2 = new BLL.InterfaceBLL();
            // A fresh config carrying only alarmMobile and alarmEmail is passed to setalarmConfig.
            Model.config configInfo = new Model.config();
            configInfo.alarmMobile = Request["mobile"];
            configInfo.alarmEmail = Request["email"];
            int alarmResult = bll2.setalarmConfig(configInfo);
            // Success needs both saves to return 1. Only then are the two notice filters queued;
            // either way a log entry is written and the response ends with an alert and reload.
            if (result == 1 && alarmResult == 1)
            {
                BLL.NotifyBLL notify = new BLL.NotifyBLL();
                notify.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_SYSCONFIGSORT);
                notify.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_SYSCLIENTSITE);
                //显示消息
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "设置告警信息成功";
                log.userid = u.userid;
                BLL.LogBLL l = new BLL.LogBLL();
                l.Add(log);
                Response.Write("<script type='text/javascript'>alert('设置告警信息成功');location.href='alarmConfig.aspx';</script>");
                Response.End();
            }
            else
            {
                //显示消息
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = "设置告警信息失败";
                log.userid = u.userid;
                BLL.LogBLL l = new BLL.LogBLL();
                l.Add(log);
                Response.Write("<script type='text/javascript'>alert('设置告警信息失败');location.href='alarmConfig.aspx';</script>");
                Response.End();
            }
    }
    /// <summary>
    /// Performs the same alarm save as setSmtpConfig's second half, but ignores the result and
    /// writes no log.
    /// </summary>
    public void setConfig(string mobile, string email) //供页面修改
    {
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        Model.config configInfo = new Model.config();
        configInfo.alarmMobile = mobile;
        configInfo.alarmEmail = email;
        bll.setalarmConfig(configInfo);
    }

    public string getMobileConfig()//读取文本配置（手机）
    {
        // The relative path is appended directly, so PubConstant.Path must end with a separator
        // for the file to resolve under it.
        return DataHelper.getFileReadStr(Common.PubConstant.Path + @"clientsite\sendfile\Alarm.txt");
    }

    public string getEmailConfig()//读取文本配置（邮箱）
    {
        return DataHelper.getFileReadStr(Common.PubConstant.Path + @"clientsite\sendfile\EmailAlarm.txt");
    }
}
