/*
 * Sends plain-text, UTF-8, high-priority alert mail through one of two overloads. The first reads
 * comma-separated recipients from a file under PubConstant.Path and uses a fixed sender and
 * server. The second takes recipients from config.alarmEmail and sender and server settings from
 * the record loaded by SmtpConfigBLL, and sends only when that record is enabled. Both catch every
 * exception, so callers never see a send failure.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace Common
{
    public class SmtpMail
    {
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="title">主题</param>
        /// <param name="content">内容</param>
        public static void SendMail(string title, string content)
        {
            try
            {
                // If the file yields no text, the method returns at once and nothing is sent.
                string sendEmailstr = DataHelper.getFileReadStr(PubConstant.Path + @"clientsite\sendfile\EmailAlarm.txt");                
                if (string.IsNullOrEmpty(sendEmailstr))
                {
                    return;
                }

                MailMessage msg = new MailMessage();//发送类
                string[] arrysendEmailstr = sendEmailstr.Split(",".ToCharArray()); ;
                foreach (string toEmail in arrysendEmailstr)
                {
                    if (DataValidate.IsEmail(toEmail))
                    {
                        msg.To.Add(toEmail); //收件人
                    }
                }
                msg.From = new MailAddress("alerts@mail.example", "平台提交", Encoding.UTF8);//发送人
                msg.Subject = title; //设置主题
                msg.SubjectEncoding = Encoding.UTF8;
                msg.Body = content; //邮件主体
                msg.BodyEncoding = Encoding.UTF8; //正文编码
                msg.IsBodyHtml = false; //是否HTML
                msg.Priority = MailPriority.High; //设置邮件优先级

                SmtpClient smtpClient = new SmtpClient();
                smtpClient.Credentials = new NetworkCredential("alerts@mail.example", "SMTP_PASSWORD_PLACEHOLDER");//邮箱的用户名和密码
                // EnableSsl is never set here, so the connection stays plain on port 25.
                smtpClient.Port = 25;//端口号
                smtpClient.Host = "smtp.exmail.qq.com";
                smtpClient.Send(msg);
            }
            catch (Exception e)
            {
                // Failures only reach the console, not LogsHelper as in the other overload.
                Console.WriteLine(e.Message + "发送邮件出错");
            }
        }

        /// <summary>
        /// 发送提醒邮件：收件人为配置的提醒邮箱 config.alarmEmail(逗号分隔)，
        /// 发件服务器为邮件接口设置(tbl_smtp_config，isUse 不为1时不发)
        /// </summary>
        /// <param name="config">服务器配置信息</param>
        /// <param name="title">主题</param>
        /// <param name="content">内容</param>
        public static void SendMail(Model.config config, string title, string content)
        {
            try
            {
                // The SMTP record is loaded before config is checked, so the lookup runs even when
                // config is null.
                Model.SmtpConfig smtp = new BLL.SmtpConfigBLL().GetSmtpConfigModel();
                // Sending needs a config, a non-empty alarmEmail and an SMTP record whose IsUse is
                // exactly 1; otherwise it returns silently.
                if (config == null || string.IsNullOrEmpty(config.alarmEmail) || smtp == null || smtp.IsUse != 1)
                {
                    return;
                }
                MailMessage msg = new MailMessage();
                foreach (string toEmail in config.alarmEmail.Split(",".ToCharArray()))
                {
                    if (DataValidate.IsEmail(toEmail.Trim()))
                    {
                        msg.To.Add(toEmail.Trim());
                    }
                }
                // Returns before Send when no address passed validation, because SmtpClient
                // refuses a message with no recipients.
                if (msg.To.Count == 0)
                {
                    return;
                }
                msg.From = new MailAddress(smtp.FormEmail, smtp.FromName, Encoding.UTF8);
                msg.Subject = title;
                msg.SubjectEncoding = Encoding.UTF8;
                msg.Body = content;
                msg.BodyEncoding = Encoding.UTF8;
                msg.IsBodyHtml = false;
                msg.Priority = MailPriority.High;

                SmtpClient client = new SmtpClient(smtp.SmtpHost, smtp.SmtpPort);
                // SSL is on only when UseSSL equals 1; any other value sends in plain text.
                client.EnableSsl = smtp.UseSSL == 1;
                client.Credentials = new NetworkCredential(smtp.SmtpName, smtp.SmtpPwd);
                client.Send(msg);
            }
            catch (Exception e)
            {
                // Only the message is logged, not the stack trace.
                LogsHelper.Error("SmtpMail # SendMail # {0}", e.Message);
            }
        }
    }
}
