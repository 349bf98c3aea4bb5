/*
 * Handles a long-SMS submission page. Page_Load requires a logged-in user in session, copies the
 * task fields from the request into public fields, and calls doUpload only when an action value is
 * present. doUpload flattens the posted mobile list into one comma-separated string and passes it
 * to ClientSms.SmsLib.sendReq under the user's account, along with the stored message, start time,
 * task name and duplicate-check flag. Each outcome ends with a script alert that redirects to
 * send.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using Common;
public partial class csmssend : Common.Base
{
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string checkcontent = "0";
    public string action = "";
    public string sms = "";
    public string iscall = "0";
    public string tel = "";
    public int isbad;
    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {

        object obj = Session["userinfo"];
        if (obj == null)
        {
            // Without a session user, the request is handed to session.aspx and ended, so u is
            // only read after this check.
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)Session["userinfo"];

        //预约计划任务名称
        if (Request["taskName"] != null)
        {
            taskName = Request["taskName"];
        }
        //预约开始时间
        if (Request["startTime"] != null)
        {
            startTime = Request["startTime"];
        }
        //消息内容
        if (Request["msgcontent"] != null)
        {
            msgcontent = Request["msgcontent"];
        }
        //去除消息中的重复手机号
        if (Request["checkcontent"] != null)
        {
            checkcontent = Request["checkcontent"];
        }
        if (Request["sms"] != null)
        {
            sms = Request["sms"];
        }
        if (Request["action"] != null)
        {
            action = Request["action"];
        }
        //短信语音设置
        if (Request["iscall"] != null)
        {
            iscall = Request["iscall"];
        }

        if (Request["tel"] != null)
        {
            tel = Request["tel"].Trim();
        }

        // An empty action means a plain page view, and nothing is sent.
        if (!string.IsNullOrEmpty(action))
        {
            doUpload();
        }
    }


    protected void doUpload()
    {
        try
        {
            // Newlines become commas, a doubled comma collapses once, and underscores, hyphens and
            // spaces are removed; for example "138-0000 1111\r\n\r\n139_0000_2222" becomes
            // "13800001111,13900002222".
            ClientSms.SendResponse sr = ReadStringPhones(Request["mobile"].Replace("\r\n", ",").Replace("\n", ",").Replace(",,",",").Replace("_", "").Replace("-", "").Replace(" ", ""));
            if (sr != null && sr.returnstatus.Equals("Success"))
            {
                // Reloads the user from storage so the session copy matches the account after the
                // send.
                Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
                Model.Log model = new Model.Log();
                model.ip = Utils.GetIp();
                model.content = "提交长短信任务成功";
                model.userid = u.userid;
                new BLL.LogBLL().Add(model);
                WriteJs("alert('提交任务成功','');location.href='send.aspx';");
            }
            else
            {
                // Any status other than Success shows the service's own message.
                WriteJs("alert('" + sr.message + "','');location.href='send.aspx';");
            }

        }
        catch (Exception ex)
        {
            LogsHelper.Error("csmssend {0} # ", ex.Message);
            LogsHelper.Error("csmssend {0} # ", ex.Source);
            LogsHelper.Error("csmssend {0} # ", ex.ToString());
            WriteJs("alert('程序异常，上传失败。');location.href='send.aspx';");
        }

    }

    /// <summary>
    /// 输出JS并且停止执行。
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder str = new StringBuilder();
        str.Append("<script language='javascript' type='text/javascript'>");
        str.AppendFormat(jsContent);
        str.Append("</script>");
        Response.Write(str.ToString());
        // Ending the response stops the page here, so nothing after a WriteJs call runs.
        Response.End();
    }

    /// <summary>
    /// Sends with the form fields captured in Page_Load, and passes the last three arguments as
    /// empty strings.
    /// </summary>
    private ClientSms.SendResponse ReadStringPhones(string mobile)
    {
        return ClientSms.SmsLib.sendReq(u.userid, u.account, u.password, mobile, this.msgcontent, this.startTime, this.taskName,
                                        this.checkcontent, "", "", "");
    }
}
