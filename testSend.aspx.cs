/*
 * Handles a test send of one SMS message for a logged-in user. On load it requires a session user,
 * reads the interface and credential fields from the request, and calls sendsms when action is
 * "send". send then checks the balance and writes a consumption voucher row. It saves a parent
 * task through addparenttask and a child task bound to the chosen interface through addtask. Each
 * task gets its own file of the phone list from writePhone, and the outcome reaches the browser as
 * a script alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;
using Model;
using BLL;

public partial class testSend : Common.Base, System.Web.SessionState.IRequiresSessionState  {
    private string _interfacetype = "";
    private string _interfaceid = "";
    private string _username = "";
    private string _password = "";
    private string _interfacename = "";

    
    protected global::System.Web.UI.HtmlControls.HtmlForm clientForm;
    
    public Model.user u;



    protected new System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected void Page_Load(object sender, EventArgs e) {
        // Without a session user the request is transferred to session.aspx and ended, so the cast
        // further down only runs when a user is present.
        object o = Session["userinfo"];
        if (o == null) {
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        username = Request["username"];
        password = Request["password"];

        u = (Model.user)(Session["userinfo"]);
        interfacename = Request["interfacename"];
        interfacetype = Request["interfacetype"];
        interfaceid = Request["interfaceid"];
        string cmd = Request["action"];
        // Only the exact, case-sensitive value "send" triggers sending; any other request just
        // fills the page properties.
        if (!string.IsNullOrEmpty(cmd) && cmd.Equals("send")) {
            sendsms();
        }
    }
    public string interfaceid {
        get { return _interfaceid; }
        set { _interfaceid = value; }
    }
    public string interfacetype {
        get { return _interfacetype; }
        set { _interfacetype = value; }
    }
    public string interfacename {
        get { return _interfacename; }
        set { _interfacename = value; }
    }
    public string username {
        get { return _username; }
        set { _username = value; }
    }
    public string password {
        get { return _password; }
        set { _password = value; }
    }

    private void sendsms() {
        string content = Request["msgcontent"];
        // Each line break in the posted list becomes a comma, so "a\r\nb" turns into "a,b" before
        // it is handed to send.
        string mobile = Request["mobile"].Replace("\r\n", ",");
        send("", mobile, "", content, u, interfaceid);
    }


    /// <summary>
    /// Wraps the given script fragment in script tags and writes it straight into the response.
    /// </summary>
    protected void WriteJs(string jsContent) {
        StringBuilder sb = new StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
    }

    /**
     * 发送短信之前先新增任务
     */
    protected void send(string sendTime, string phones, string taskname, string content, user u, string interfaceid) {

        try {
            // Only one trailing comma is removed, so "a,b," becomes "a,b". An empty phones string
            // makes Substring throw, which lands in the catch block and shows the error alert.
            string lastphones = phones.Substring(phones.Length - 1);
            if (lastphones.Equals(",")) {
                phones = phones.Substring(0, phones.Length - 1);
            }
            // Empty entries are kept by Split, so "a,,b" counts as three numbers against the
            // balance.
            string[] phoneArray = phones.Split(",".ToCharArray());
            int phonelength = phoneArray.Length;
            // The check applies only when payinfo is 0. Example: point 100, isusedpoint 98 and 3
            // numbers gives 3 > 2, so the alert is shown and nothing is written.
            if (u.payinfo == 0 && phonelength > u.point - u.isusedpoint) {
                //如果手机号码大于当前账户的点数alert('','');
                WriteJs("alert('对不起，您当前要发送的量大于您当前余额','');");
                return;
            }
            int number = 1;
            // number is 1 here, so the voucher deducts exactly one point per phone and the child
            // msgCount equals the phone count.
            int parenttaskid = addparenttask(phones, taskname, content, u, phoneArray.Length, 1, "0", 0, sendTime, number);
            if (addtask(sendTime, phones, taskname, content, u, phoneArray.Length, 0, parenttaskid, "0", "0", 1, 1, interfaceid)) {
                WriteJs("alert('发送测试成功','');");
            } else {
                WriteJs("alert('发送测试失败','');");
            }
        } catch (Exception e) {
            // Every failure is logged three times under the "LargeBlackController" prefix before
            // the generic alert is shown.
            LogsHelper.Error("LargeBlackController # " + e.Message);
            LogsHelper.Error("LargeBlackController # " + e.Source);
            LogsHelper.Error("LargeBlackController # " + e.ToString());
            WriteJs("alert('程序异常，请重试或联系客服','');");
        }


    }


    private int addparenttask(string phones, string taskname, string content, user u, int phonelength, int romdom, string isbad, int iscall, string startime, int number) {
        // The voucher amount is negative, e.g. -3 for 3 phones. remainpoint is the balance after
        // this send, e.g. 100 - 90 - 3 = 7. Single quotes in the company name are doubled to keep
        // the string literal intact.
        string sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values(-" + number * phonelength + "," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','消费',0," + (u.point - u.isusedpoint - phonelength) + "," + u.userid + ")";
        new TaskBLL().UpdateSql(sql);
        string fileNameNo = writePhone(phones, romdom);
        string url = Request.Url.AbsoluteUri;
        string url2 = Request.Url.AbsolutePath;
        url = url.Replace(url2, "");
        Model.parenttask ptask = new Model.parenttask();
        ptask.taskName = taskname;
        ptask.filepath = PubConstant.Url + "sendfile/" + fileNameNo;
        ptask.userid = u.userid;
        ptask.msgContent = content;
        ptask.msgCount = phonelength;
        ptask.num = phonelength;
        //如果是黑名单的话，直接设置为审核
        if (isbad == "1") {
            isbad = "2";
        }
        if (string.IsNullOrEmpty(startime)) {
            // An empty start time defaults to the server's current time in its culture's text
            // format.
            startime = DateTime.Now.ToString();
        }
        ptask.startTime = startime;
        ptask.issend = int.Parse(isbad);
        ptask.fileurl = PubConstant.Path + "clientsite\\sendfile\\" + fileNameNo;
        ptask.isread = 2;
        // iscall comes from the user record, with an empty value meaning 0.
        if (string.IsNullOrEmpty(u.iscall)) {
            ptask.iscall = 0;
        } else {
            ptask.iscall = int.Parse(u.iscall);
        }
        ptask.isaudit = 2;

        ptask.mobiles = phones;
        return new TaskBLL().AddParent(ptask);
    }

    // 添加子任务到指定通道
    private bool addtask(string sendTime, string phones, string taskname, string content, user u, int phonelength, int romdom, int parenttaskid, string isbad, string iscall, int number, int priority, string interfaceid) {
        // The file seed is romdom plus parenttaskid; with romdom 0 the child file is seeded by the
        // parent id.
        string fileNameNo = writePhone(phones, romdom + parenttaskid);
        Model.task t = new Model.task();
        t.startTime = string.IsNullOrEmpty(sendTime) ? DateTime.Now.ToString() : sendTime;
        t.mobiles = phones;
        // A non-numeric interfaceid throws here, after the voucher and parent task are already
        // saved.
        t.interfaceID = int.Parse(interfaceid);
        t.taskName = taskname;
        t.filepath = PubConstant.Url + "sendfile/" + fileNameNo;
        t.absolutepath = PubConstant.Path + "clientsite\\sendfile\\" + fileNameNo;
        t.msgContent = content;
        t.msgCount = phonelength * number;
        t.num = phonelength;
        t.userid = u.userid;
        t.priority = priority;
        t.parenttaskid = parenttaskid;
        t.iscall = int.Parse(iscall);
        t.status = 0;
        // Success means TaskBLL.Add returned a positive value.
        return new TaskBLL().Add(t) > 0;
    }

    /**
     *写文件
     */
    private string writePhone(string phones, int rondom) {
        string savepath = PubConstant.Path + "clientsite\\sendfile\\";
        string fileNameNo = Utils.GetSaveFilePath(rondom);

        // FileMode.Create overwrites any existing file of the same generated name.
        System.IO.FileStream fsw = new System.IO.FileStream(savepath + fileNameNo, System.IO.FileMode.Create);
        System.IO.StreamWriter sr = new System.IO.StreamWriter(fsw);
        sr.Write(phones);
        sr.Close();
        fsw.Close();

        return fileNameNo;
    }

    /// <summary>
    /// Maps payinfo 0 to the prepaid label and any other value to the postpaid label.
    /// </summary>
    private static string getPayInfo(int payinfo) {
        string str = "";
        if (payinfo == 0) {
            str = "预付费";
        } else {
            str = "后付费";
        }
        return str;
    }
}
