/*
 * Code-behind for an SMS submission request: it checks the session user and allowed client IP,
 * then copies the posted form fields into page fields. It normalizes the posted mobile list and
 * adds any user or forced signature to the message text. It then hands everything to
 * ClientSms.SmsLib.sendReq and writes a plain-text result. Page_Load must fill the fields before
 * doUpload runs, because ReadStringPhones reads them and changes msgcontent in place.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;


using BLL;
using Common;
using Model;

using ClientSms;

public partial class submitsms : Common.Base
{
    /// <summary>
    /// Session user, set in Page_Load; the signature rules in ReadStringPhones read its flags.
    /// </summary>
    public Model.user u;
    public int isbad;

    /// <summary>
    /// The request fields start as empty strings, so sendReq gets "" for any parameter that was not
    /// posted.
    /// </summary>
    public string action = "";
    public string taskName = "";
    public string startTime = "";
    public string msgcontent = "";
    public string mobilenumber = "";
    public string countnumber = "";
    public string telephonenumber = "";
    public string checkcontent = "0";
    public string sms = "";
    public string iscall = "0";
    public string useUserSign = "";
    public string usign = "";

    protected void Page_Load(object sender, EventArgs e)
    {
        //是在Session范围内保存的
        object obj = Session["userinfo"];
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        DataSecurity.ProcessRequest();

        // The cast only runs after the null check above, which sends sessionless requests to
        // session.aspx.
        u = (Model.user)Session["userinfo"];


        // The IP lock applies only when valiipaddr is 1 and an address is stored; the client
        // address must then match it exactly.
        if (u.valiipaddr == 1 && !string.IsNullOrEmpty(u.valiipaddruse) && !Request.UserHostAddress.Equals(u.valiipaddruse))
        {
            Response.Write("发送地址被平台强制限定，接入地址错误，请联系平台管理员");
            Response.End();
        }

        if (Request["taskName"] != null)
        {
            taskName = Request["taskName"];
        }

        if (Request["startTime"] != null)
        {
            startTime = Request["startTime"];
        }

        if (Request["msgcontent"] != null)
        {
            msgcontent = Request["msgcontent"];
        }
        if (Request["iscall"] != null)
        {
            iscall = Request["iscall"];
        }
        if (Request["mobilenumber"] != null)
        {
            mobilenumber = Request["mobilenumber"];
        }
        if (Request["countnumber"] != null)
        {
            countnumber = Request["countnumber"];
        }
        if (Request["telephonenumber"] != null)
        {
            telephonenumber = Request["telephonenumber"];
        }
        if (Request["checkcontent"] != null)
        {
            checkcontent = Request["checkcontent"];
        }
        if (Request["useUserSign"] != null)
        {
            useUserSign = Request["useUserSign"];
        }
        // Unlike the fields above, usign is taken without a null check; concatenating a null
        // string in C# leaves msgcontent unchanged.
        usign = Request["usign"];


        doUpload();

    }

    protected void doUpload()
    {
        // Newlines become commas, doubled commas collapse once, and underscores, hyphens and
        // spaces are removed, so "138-0000 0000\r\n139" becomes "13800000000,139".
        ClientSms.SendResponse sr = ReadStringPhones(Request["mobile"].Replace("\r\n", ",").Replace("\n", ",").Replace(",,", ",").Replace("_", "").Replace("-", "").Replace(" ", ""));
        // Three outcomes reach the client as plain text: the remaining balance, the service's
        // failure message, or a generic error text.
        if (sr != null && sr.returnstatus.Equals("Success"))
        {
            // The user is reloaded and put back in the session so the balance written below
            // reflects the points used by this send.
            Model.user sUser = new UserBLL().GetModel(u.userid);
            Session["userinfo"] = sUser;

            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "提交短信任务成功";
            log.userid = u.userid;
            new LogBLL().Add(log);

            Response.Write(sUser.point - sUser.isusedpoint);


            Response.End();
            return;
        }
        else if (sr != null && sr.returnstatus.Equals("Faild"))
        {
            Response.Write(sr.message);
            Response.End();
            return;
        }
        else
        {
            Response.Write("程序出现异常");
            Response.End();
        }
    }

    /// <summary>
    /// 获取合法的后缀名
    /// </summary>
    /// <param name="fileName">EXCEL文件的名称</param>
    private string GetExtension(string fileName, string id)
    {
        try
        {
            int iPos = fileName.LastIndexOf(".");
            // A name with no dot gives an index of -1, so Substring throws and the catch block
            // answers instead.
            string extendFileName = fileName.Substring(iPos, fileName.Length - iPos);
            extendFileName = extendFileName.ToLower();
            // The extension passes when it appears inside ".txt"; after lowercasing, ".TXT"
            // becomes ".txt" and is accepted.
            if (".txt".IndexOf(extendFileName) == -1)
            {
                WriteJs("alert('只允许上传txt类型的文件！');");
                return string.Empty;
            }
            return extendFileName;
        }
        catch (Exception ex)
        {
            LogsHelper.Error("submitsms {0} # ", ex.Message);
            LogsHelper.Error("submitsms {0} # ", ex.Source);
            LogsHelper.Error("submitsms {0} # ", ex.ToString());
            WriteJs("alert('上传文件必须为txt');");
            return string.Empty;
        }
    }


    /// <summary>
    /// 弹出提示框
    /// </summary>
    /// <param name="jsContent">提示的内容</param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed as the format string, so any braces in it are read as format
        // placeholders.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ending the response here stops the page, so a caller never runs anything after WriteJs.
        Response.End();
    }

    private ClientSms.SendResponse ReadStringPhones(string mobile)
    {

        //签名位置
        Model.config configInfo = getConfigInfo();
        // The value decides where signatures go: 2 puts them in front of the text, and any other
        // value appends them.
        int forceSignLocs = 0;
        string userSign = "";
        if (configInfo != null)
        {
            if (configInfo.MustSign == 2)
            {
                if (configInfo.sendForceSignLocs == 1)
                {
                    forceSignLocs = 1;
                }
                else if (configInfo.sendForceSignLocs == 2)
                {
                    forceSignLocs = 2;
                }
                else if (configInfo.sendForceSignLocs == 3)
                {
                    forceSignLocs = 3;
                }
                else
                {
                    forceSignLocs = 4;
                }
            }
            else if (configInfo.MustSign == 1)
            {
                forceSignLocs = 3;
            }
        }
        else
        {
            // Without a config the user's own setting decides, the same as when MustSign is 1.
            forceSignLocs = 3;
        }


        // A value of 3 defers to the user's setting. For example, if the config is missing and
        // u.sendForceSignLocs is 2, the value goes 3 then 2, so signatures are prefixed.
        if (forceSignLocs == 3)
        {
            if (u.sendForceSignLocs == 2)
            {
                forceSignLocs = 2;
            }
            else if (u.sendForceSignLocs == 1)
            {
                forceSignLocs = 1;
            }
            else
            {
                forceSignLocs = 0;
            }
        }

        // The user signature is placed before the forced signature. With prefixing the result is
        // force + usign + content; with appending it is content + usign + force.
        if (this.useUserSign == "1")
        {
            if (forceSignLocs == 2)
            {
                this.msgcontent = this.usign + this.msgcontent;
            }
            else
            {
                this.msgcontent += this.usign;
            }

        }

        if (u.sendForceSign == 1)
        {
            string forceID = Request["forceID"];
            // forceID picks one line of u.forceSign by zero-based index; an empty value or "999"
            // uses the whole stored text.
            if (!string.IsNullOrEmpty(forceID) && !forceID.Equals("999"))
            {
                string[] ss = u.forceSign.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    userSign = ss[int.Parse(forceID)];
                }
                catch (Exception ex)
                {
                    LogsHelper.Error("submitsms # " + ex.Message);
                    LogsHelper.Error("submitsms # " + ex.Source);
                    LogsHelper.Error("submitsms # " + ex.ToString());
                    LogsHelper.Error(ex);
                    // When forceID is not a number or is out of range, the first signature line is
                    // used.
                    userSign = ss[0];
                }
            }
            else
            {
                userSign = u.forceSign;
            }

            if (forceSignLocs == 2)
            {
                this.msgcontent = userSign + this.msgcontent;
            }
            else
            {
                this.msgcontent += userSign;
            }
        }

        // msgcontent now holds the text with its signatures. The normalized number list goes in as
        // mobile, and the other form fields go in unchanged.
        ClientSms.SendResponse sr = ClientSms.SmsLib.sendReq(u.userid, u.account, u.password, mobile, this.msgcontent, this.startTime, this.taskName,
                                                                     this.checkcontent, this.mobilenumber, this.countnumber, this.telephonenumber);

        return sr;
    }
}
