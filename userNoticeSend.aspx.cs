/*
 * Sends one SMS batch for the logged-in user and builds the channel dropdown for the page.
 * Page_Load loads the session user into u and copies the request fields into properties, then
 * sends only when action equals "send". A send stores a charge voucher, then a parent task, then
 * one child task bound to the chosen channel. The parent and child tasks each point to their own
 * file holding the numbers. Each outcome is reported through WriteJs, which ends the response, so
 * no code after a WriteJs call runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.IO;
using Common;
using Model;
using BLL;
public partial class userNoticeSend : Common.Base
{
    private string _interfacetype = "";
    private string _interfaceid = "";
    private string _username = "";
    private string _password = "";
    private string _mobile = "";
    private string _interfacename = "";

    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a session user, Server.Transfer ends this request, so everything below,
        // including getinterfacesel's use of u, runs only for a logged-in user.
        object obj_u = Session["userinfo"];
        if (obj_u == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        
        // The properties filled here are public so the page markup can echo them back into the
        // form.
        username = Request["username"];
        password = Request["password"];
        u = (Model.user)Session["userinfo"];
        interfacename = Request["interfacename"];
        interfacetype = Request["interfacetype"];
        interfaceid = Request["interfaceid"];
        mobile = Request["mobile"];
        string action = Request["action"];
        if (!String.IsNullOrEmpty(action) && action.Equals("send")) {
          
            sendsms();
        }

    }
    /// <summary>
    /// 获取所有通道列表下拉列表
    /// </summary>
    /// <returns></returns>
    public string getinterfacesel()
    {
        System.Text.StringBuilder strHtml = new System.Text.StringBuilder();
        strHtml.Append("<option value=\"\">--请选择--</option>");
        // Only channels with interfacetype 1 and ErrStatus 1 are listed.
        string strWhere = " interfacetype=1 and ErrStatus=1 ";
        Model.config config = this.getConfigInfo();
        // Admins, or any user when agent rights are off or config is missing, see every listed
        // channel. Other users are limited to the channels granted to them in tbl_right.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config != null && config.setuseagents == 1)
        { strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") "; }
        List<Model.Interface> interfacelist = new BLL.InterfaceBLL().GetModelList(strWhere);
        // -10 is the fallback passed to the converter, so an option is marked selected only when a
        // channel id equals the parsed request value.
        int selectedinterface = -10;
        if (!String.IsNullOrEmpty(Request["interfaceid"]))
        {
            selectedinterface = Common.DataConverter.StrToInt(Request["interfaceid"], -10);
        }
        if (interfacelist != null && interfacelist.Count > 0)
        {
            foreach (Model.Interface i in interfacelist)
            {
                if (i.interfaceID == selectedinterface)
                {
                    strHtml.Append("<option value=\"" + i.interfaceID + "\" selected>" + i.interfaceName + "</option>");
                }
                else
                {
                    strHtml.Append("<option value=\"" + i.interfaceID + "\" >" + i.interfaceName + "</option>");
                }
            }
        }
        return strHtml.ToString();
    }

    public string interfaceid
    {
        get { return _interfaceid;}
        set { this._interfaceid = value; }
    }
    public string interfacetype
    {
        get { return _interfacetype; }
        set { this._interfacetype = value; }
    }
    public string interfacename
    {
        get { return _interfacename; }
        set { this._interfacename = value; }
    }
    public string username
    {
        get { return _username; }
        set { this._username = value; }
    }
    public string password
    {
        get { return _password; }
        set { this._password = value; }
    }
    public string mobile
    {
        get { return _mobile; }
        set { this._mobile = value; }
    }
   

    private void sendsms() {
        string msgcontent = Request["msgcontent"];
        string mobilestr = Request["mobile"];
        // Newline-separated numbers from the textarea become the comma list that send splits.
        mobilestr = mobilestr.Replace("\r\n", ",");
        send("", mobilestr, "", msgcontent, u, this.interfaceid);
    }
    protected void WriteJs(string jsContent) {
        StringBuilder sjs = new StringBuilder();
        sjs.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any brace in it must be doubled.
        sjs.AppendFormat(jsContent);
        sjs.Append("</script>");
        Response.Write(sjs.ToString());
        Response.End();
    }
    protected void send(String sendTime, String phones, String taskname, String content, Model.user u, string interfaceid)
    {
        try
        {
            // A single trailing comma is dropped so Split does not yield an empty last entry. An
            // empty phones string makes Substring throw, and the catch below handles it.
            string phonelast = phones.Substring(phones.Length - 1);
            if (phonelast.Equals(","))
            {
                phones = phones.Substring(0, phones.Length - 1);
            }
            String[] arr = phones.Split(",".ToCharArray()); //以逗号分割
            int phonelength = arr.Length;
           
            // Only prepaid users (payinfo 0) are checked. With point 100, isusedpoint 98 and 3
            // numbers, 3 > 2 triggers the alert, and WriteJs ends the response before anything is
            // stored.
            if (u.payinfo == 0 && (phonelength > u.point - u.isusedpoint))
            {
                WriteJs("alert('对不起，您当前要发送的量大于您当前余额','');");
            }
             
            int issend = 1;
            // The parent task is created first because its id is needed to link the child task and
            // to name the child's file.
            int newparentid = addparenttask(phones, taskname, content, u, arr.Length, 1, "0", 0, sendTime, issend);
            bool bFlag2 = addtask(sendTime, phones, taskname, content, u, arr.Length, 0, newparentid, "0", "0", 1, 1, interfaceid);    //添加任务到任务表中
            if (bFlag2)
            {
                WriteJs("alert('发送成功','');");
            }
            else
            {
                WriteJs("alert('发送失败','');");
            }
        }
        catch (System.Threading.ThreadAbortException)
        {
            throw;
        }
        catch (Exception e)
        {
            string filepath = Common.PubConstant.Path + "clientsite\\sendfile\\log.txt";
            // FileMode.Create truncates the file, so the log keeps only the latest exception.
            FileStream fs = new FileStream(filepath, FileMode.Create);
            StreamWriter sw = new StreamWriter(fs);
            sw.Write(e.ToString());
            sw.Close();
            fs.Close();
            WriteJs("alert('程序异常，请重试或联系客服','');");
        }
    }
    private int addparenttask(String phones, String taskname, String content, Model.user u, int phonelength, int romdom, String isbad, int iscall, String startime, int number)
    {
        // Single quotes are doubled because company is placed inside a SQL string literal.
        string company = (u.company ?? "").Replace("'", "''");
        // The voucher is negative: number times count. remainpoint is the balance after charging
        // one point per number. For example, with 3 numbers, number 1, point 100 and isusedpoint
        // 40, this stores voucher -3 and remainpoint 57.
        string sql1 = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number * (phonelength) + "," + u.userid + "," + u.userid + ",'" + company + "','消费',0," + (u.point - u.isusedpoint - (phonelength)) + "," + u.userid + ")";
        new BLL.TaskBLL().UpdateSql(sql1);
        // romdom is passed to GetSaveFilePath, and the returned name is stored both as a URL and
        // as a disk path.
        string filename = writePhone(phones, romdom);
        string weburl = Request.Url.AbsoluteUri;
        string appPath = Request.Url.AbsolutePath;
        weburl = weburl.Replace(appPath, "");

       

        Model.parenttask p = new Model.parenttask();
        p.taskName = taskname;
        p.filepath = Common.PubConstant.Url + "sendfile/" + filename;
        p.userid = u.userid;
        p.msgContent = content;
        p.msgCount = phonelength;
        p.num = phonelength;
        if (isbad == "1")
        {
            isbad = "2";
        }
        if (String.IsNullOrEmpty(startime))
        {
            startime = DateTime.Now.ToString();
        }
        p.startTime = startime;
        p.issend = 0;
        p.fileurl = Common.PubConstant.Path + "clientsite\\sendfile\\" + filename;
        p.isread = 0;
        // A missing iscall means 0. A non-numeric value makes int.Parse throw into send's catch.
        if (String.IsNullOrEmpty(u.iscall))
        {
            p.iscall = 0;
        }
        else
        {
            p.iscall = int.Parse(u.iscall);
        }
        p.isaudit = 2;

        // AddParent's return value is used as the parent id for the child task.
        return new TaskBLL().AddParent(p);
    }
    // 添加子任务到指定通道
    private bool addtask(string sendTime, string phones, string taskname, string content, Model.user u, int phonelength, int romdom, int parenttaskid, string isbad, string iscall, int number, int priority, string interfaceid)
    {
        // send passes romdom 0, so the parent task id alone seeds this file name.
        string fileNameNo = writePhone(phones, romdom + parenttaskid);
        Model.task t = new Model.task();
        t.startTime = String.IsNullOrEmpty(sendTime) ? DateTime.Now.ToString() : sendTime;
        t.mobiles = phones;
        // An empty or non-numeric interfaceid throws FormatException here, and send's catch
        // handles it.
        t.interfaceID = int.Parse(interfaceid);
        t.taskName = taskname;
        t.filepath = Common.PubConstant.Url + "sendfile/" + fileNameNo;
        t.absolutepath = Common.PubConstant.Path + "clientsite\\sendfile\\" + fileNameNo;
        t.msgContent = content;
        // msgCount scales the count by number. send passes 1, so it equals the count of numbers.
        t.msgCount = phonelength * number;
        t.num = phonelength;
        t.userid = u.userid;
        t.priority = priority;
        t.parenttaskid = parenttaskid;
        t.iscall = int.Parse(iscall);
        t.status = 0;
        // Add returning a positive value counts as success.
        return new TaskBLL().Add(t) > 0;
    }
    private string writePhone(String phones, int rondom)
    {
        string path = Common.PubConstant.Path + "clientsite\\sendfile\\";
        string fileUrl = Common.Utils.GetSaveFilePath(rondom);
        FileStream fs = new FileStream(path + fileUrl, FileMode.Create);
        StreamWriter sw = new StreamWriter(fs);
        sw.Write(phones);
        sw.Close();
        fs.Close();
        return fileUrl;
    }
    private static string getPayInfo(int payinfo)
    {
        string result = "";
        // 0 maps to the prepaid label. Any other value maps to postpaid, which matches send
        // skipping the balance check for non-zero payinfo.
        if (payinfo == 0)
        {
            result = "预付费";
        }
        else
        {
            result = "后付费";
        }
        return result;
    }
}
