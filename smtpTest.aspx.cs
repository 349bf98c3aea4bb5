/*
 * Tests SMTP settings sent with the request. Page_Load turns away requests without a session user,
 * reads the sender, login, host, port and flag fields into a SmtpConfig held on the page, and
 * calls sendEmail when action is "send". sendEmail mails a fixed test message to the
 * comma-separated addresses in "email" and reports the result as a JavaScript alert through
 * WriteJs, which ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using System.Net;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Text;
public class smtpTest : Base, IRequiresSessionState
{
    protected HtmlForm clientForm;
    public Model.user u;
    #region 参数属性
    private Model.SmtpConfig _smtpConfig;
    public Model.SmtpConfig SmtpConfig
    {
        set
        {
            _smtpConfig = value;
        }
        get
        {
            return _smtpConfig;
        }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a "userinfo" session entry the request is transferred to session.aspx, so
        // nothing below runs.
        object o = Session["userinfo"];
        if (o == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        DataSecurity.ProcessRequest();

        Model.SmtpConfig sc = new Model.SmtpConfig();
        // Each field is read with ToString, so a missing one throws, and the numeric fields must
        // parse as integers; these reads sit outside the try in sendEmail.
        sc.FormEmail = Request["FormEmail"].ToString();
        sc.FromName = Request["FromName"].ToString();
        sc.SmtpName = Request["SmtpName"].ToString();
        sc.SmtpPwd = Request["SmtpPwd"].ToString();
        sc.SmtpHost = Request["SmtpHost"].ToString();
        sc.SmtpPort = int.Parse(Request["SmtpPort"].ToString());
        // UseSSL and SendAsync act as flags that only the value 1 switches on.
        sc.UseSSL = int.Parse(Request["UseSSL"].ToString());
        sc.SendAsync = int.Parse(Request["SendAsync"].ToString());
        this.SmtpConfig = sc;

        string action = Request["action"];


        if (!string.IsNullOrEmpty(action) && action.Equals("send"))
        {
            sendEmail();
        }
    }
    /// <summary>
    /// 发送邮件
    /// </summary>
    private void sendEmail()
    {

        try
        {
            string email = Request["email"];
            MailMessage msg = new MailMessage();
            string[] arr = email.Split(",".ToCharArray());
            int count = 0;
            foreach (string arrEmail in arr)
            {
                if (DataValidate.IsEmail(arrEmail))
                {
                    msg.To.Add(arrEmail);
                    count++;
                }
            }
            if (count == 0)
            {
                WriteJs("alert('没有email地址！','');");
                return;
            }
            msg.From = new MailAddress(this.SmtpConfig.FormEmail, this.SmtpConfig.FromName, Encoding.UTF8);
            msg.Subject = "测试邮件";
            msg.SubjectEncoding = Encoding.UTF8;
            msg.Body = "测试邮件";
            msg.BodyEncoding = Encoding.UTF8;
            msg.IsBodyHtml = false;
            msg.Priority = MailPriority.High;
            SmtpClient client = new SmtpClient();
            client.Credentials = new NetworkCredential(this.SmtpConfig.SmtpName, this.SmtpConfig.SmtpPwd);
            client.Port = this.SmtpConfig.SmtpPort;
            if (this.SmtpConfig.UseSSL == 1)
            {
                client.EnableSsl = true;
            }
            client.Host = this.SmtpConfig.SmtpHost;
            // With SendAsync the message is passed as its own user state, and the success alert is
            // written once the send has started, not when it completes.
            if (this.SmtpConfig.SendAsync == 1)
            {
                Object userState = msg;
                client.SendAsync(msg, userState);
            }
            else
            {
                client.Send(msg);
            }
            WriteJs("alert('邮件发送完成，请查看邮箱是否收到邮件！','');");
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception ex)
        {
            WriteJs("alert('邮件发送出错，请刷新页面查看下面的错误信息，更改参数再次测试！','');");
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_smtp_config set errorMsg=@errorMsg ");
            SqlParameter[] arrParam = new SqlParameter[] { new SqlParameter("@errorMsg", SqlDbType.VarChar, 512) };
            // The stored text is a timestamp plus the exception message, in a parameter sized to
            // 512 characters.
            arrParam[0].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " -->发送邮件出错,错误原因：" + ex.Message;
            DbHelperSQL.ExecuteSql(strSql.ToString(), arrParam);
        }
    }
    /// <summary>
    /// Wraps the script in a script tag, writes it and ends the response, so code after a call does
    /// not run.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        Response.End();
    }
}
