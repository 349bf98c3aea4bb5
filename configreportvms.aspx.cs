/*
 * Loads and saves the settings row kept under the table name "tbl_config_report_vms" (summary:
 * VMS降级处理). On a first request Page_Load checks the session and access right 60114 and reads the
 * user and the isMms flag. With action=config it copies every non-empty request field onto the
 * stored model, saves it through TblConfigReportBLL, logs the outcome and ends the response with
 * an alert-and-redirect script. Otherwise it loads the stored model into toconfig for the page to
 * render. getInterface and getInterfacefortype build HTML option lists from interface rows, with
 * the row matching a given id marked selected.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

/// <summary>
/// VMS降级处理
/// </summary>
public partial class _configreportvms : Common.Base
{
	/// <summary>
	/// Set in Page_Load from the session; setmtmoconfig reads u.userid for its log entries, so u
	/// must be assigned before that method runs.
	/// </summary>
	public Model.user u;
    /// <summary>
    /// Backing field for RecordCount; it starts at 0.
    /// </summary>
    private int recordCount;

    /// <summary>
    /// All work sits inside the !IsPostBack block, so a postback skips the session check, the
    /// permission check, the save and the loading of toconfig.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //判断用户是否有效
            object objSession = Session["userinfo"];
            // A missing "userinfo" entry means the session has expired, and the request is sent to
            // session.aspx before any later line can cast or use the session.
            if (objSession == null)
            {
                //会话过期,返回登录界面
                Server.Transfer("session.aspx");
                // Server.Transfer normally ends the current request itself; Response.End only
                // matters if the transfer returns, and it stops the page before the session cast
                // below.
                Response.End();
            }
            
            //判断是否有访问权限
            if (!checkright(60114))
            {
                // The script alerts 无访问权限 and then sends the browser to Default.aspx; defer delays
                // it until the page is parsed.
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                // Ending the response here keeps a user without right 60114 from reaching the save
                // and load code below.
                Response.End();
            }

            // Runs only for requests that passed both the session check and the permission check.
            Common.DataSecurity.ProcessRequest();

            // The null check above ensures the entry exists; the cast assumes it holds a
            // Model.user.
            u = (Model.user)Session["userinfo"];
            // If the isMms session entry is missing, ToString throws a NullReferenceException and
            // the page fails here.
            Ismms = Session["isMms"].ToString();
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                // Normalizing to "" lets the Equals call below work when no action parameter was
                // sent.
                action = "";
            }
            if (action.Equals("config"))
            {
                // setmtmoconfig always ends the response with Response.End, so on action=config
                // the next line is not reached and toconfig is not loaded.
                setmtmoconfig();
            }
            // Fills toconfig with the stored row so the page markup can show the current values.
            toconfig = gemtmoconfig();
        }
    }

    /// <summary>
    /// Holds the isMms session value as text for the page to read.
    /// </summary>
    public string Ismms { get; set; }

    /// <summary>
    /// 跳转参数
    /// </summary>
    private Model.config _configInfo;
    /// <summary>
    /// Plain get/set wrapper over _configInfo with no checks.
    /// </summary>
    public Model.config configInfo
    {
        get { return _configInfo; }
        set { _configInfo = value; }
    }

    /// <summary>
    /// 处理参数设置
    /// </summary>
    public void setmtmoconfig()
    {
        // Loads the current stored row first, so any field left out of the request or sent empty
        // keeps its stored value. For example, a request that carries only StopIsUsed=1 changes
        // only StopIsUsed.
        BLL.TblConfigReportBLL bll = new BLL.TblConfigReportBLL();
        Model.TblConfigReport mo = bll.getConfigReportModel("tbl_config_report_vms");
        if (!string.IsNullOrEmpty(Request["id"]))
        {
            // int.Parse throws FormatException on non-numeric text and OverflowException outside
            // the Int32 range. Nothing here catches either exception, so a bad value aborts the
            // whole save.
            mo.id = int.Parse(Request["id"]);
        }
        // The Stop fields start here. The Finish, Koul and Others groups below repeat the same
        // field set: IsUsed, Flags, deal start and end times,
        // Delivered/UNDelivered/SUDelivered/NOStatus numbers, their Str texts, submit and report
        // counters, the black-list switches, and YD/LT/DX text variants.
        if (!string.IsNullOrEmpty(Request["StopIsUsed"]))
        {
            mo.StopIsUsed = int.Parse(Request["StopIsUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["StopFlags"]))
        {
            mo.StopFlags = int.Parse(Request["StopFlags"]);
        }
        if (!string.IsNullOrEmpty(Request["Stopdealsttime"]))
        {
            mo.Stopdealsttime = int.Parse(Request["Stopdealsttime"]);
        }
        if (!string.IsNullOrEmpty(Request["Stopdealettime"]))
        {
            mo.Stopdealettime = int.Parse(Request["Stopdealettime"]);
        }
        if (!string.IsNullOrEmpty(Request["StopDelivered"]))
        {
            mo.StopDelivered = int.Parse(Request["StopDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["StopUNDelivered"]))
        {
            mo.StopUNDelivered = int.Parse(Request["StopUNDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["StopSUDelivered"]))
        {
            mo.StopSUDelivered = int.Parse(Request["StopSUDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["StopNOStatus"]))
        {
            mo.StopNOStatus = int.Parse(Request["StopNOStatus"]);
        }
        // Text fields are copied as sent, with no trimming. Because an empty value is skipped,
        // this form cannot clear a stored text back to empty.
        if (!string.IsNullOrEmpty(Request["StopDeliveredStr"]))
        {
            mo.StopDeliveredStr = Request["StopDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["StopUNDeliveredStr"]))
        {
            mo.StopUNDeliveredStr = Request["StopUNDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["StopSUDeliveredStr"]))
        {
            mo.StopSUDeliveredStr = Request["StopSUDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["Stopsubmitfailed"]))
        {
            mo.Stopsubmitfailed = int.Parse(Request["Stopsubmitfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Stopreportfailed"]))
        {
            mo.Stopreportfailed = int.Parse(Request["Stopreportfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Stopreportsuccess"]))
        {
            mo.Stopreportsuccess = int.Parse(Request["Stopreportsuccess"]);
        }
        if (!string.IsNullOrEmpty(Request["StopIsBlackUsed"]))
        {
            mo.StopIsBlackUsed = int.Parse(Request["StopIsBlackUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["StopIsBlackSegUsed"]))
        {
            mo.StopIsBlackSegUsed = int.Parse(Request["StopIsBlackSegUsed"]);
        }
        // The YD, LT and DX variants of each Str field are set independently of the plain Str
        // field above.
        if (!string.IsNullOrEmpty(Request["StopDeliveredStrYD"]))
        {
            mo.StopDeliveredStrYD = Request["StopDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["StopDeliveredStrLT"]))
        {
            mo.StopDeliveredStrLT = Request["StopDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["StopDeliveredStrDX"]))
        {
            mo.StopDeliveredStrDX = Request["StopDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["StopUNDeliveredStrYD"]))
        {
            mo.StopUNDeliveredStrYD = Request["StopUNDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["StopUNDeliveredStrLT"]))
        {
            mo.StopUNDeliveredStrLT = Request["StopUNDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["StopUNDeliveredStrDX"]))
        {
            mo.StopUNDeliveredStrDX = Request["StopUNDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["StopSUDeliveredStrYD"]))
        {
            mo.StopSUDeliveredStrYD = Request["StopSUDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["StopSUDeliveredStrLT"]))
        {
            mo.StopSUDeliveredStrLT = Request["StopSUDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["StopSUDeliveredStrDX"]))
        {
            mo.StopSUDeliveredStrDX = Request["StopSUDeliveredStrDX"];
        }

         // Finish group, handled with the same skip-if-empty and int.Parse rules as the Stop
         // group.
         if (!string.IsNullOrEmpty(Request["FinishIsUsed"]))
        {
            mo.FinishIsUsed = int.Parse(Request["FinishIsUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishFlags"]))
        {
            mo.FinishFlags = int.Parse(Request["FinishFlags"]);
        }
        if (!string.IsNullOrEmpty(Request["Finishdealsttime"]))
        {
            mo.Finishdealsttime = int.Parse(Request["Finishdealsttime"]);
        }
        if (!string.IsNullOrEmpty(Request["Finishdealettime"]))
        {
            mo.Finishdealettime = int.Parse(Request["Finishdealettime"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishDelivered"]))
        {
            mo.FinishDelivered = int.Parse(Request["FinishDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishUNDelivered"]))
        {
            mo.FinishUNDelivered = int.Parse(Request["FinishUNDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishSUDelivered"]))
        {
            mo.FinishSUDelivered = int.Parse(Request["FinishSUDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishNOStatus"]))
        {
            mo.FinishNOStatus = int.Parse(Request["FinishNOStatus"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishDeliveredStr"]))
        {
            mo.FinishDeliveredStr = Request["FinishDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["FinishUNDeliveredStr"]))
        {
            mo.FinishUNDeliveredStr = Request["FinishUNDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["FinishSUDeliveredStr"]))
        {
            mo.FinishSUDeliveredStr = Request["FinishSUDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["Finishsubmitfailed"]))
        {
            mo.Finishsubmitfailed = int.Parse(Request["Finishsubmitfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Finishreportfailed"]))
        {
            mo.Finishreportfailed = int.Parse(Request["Finishreportfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Finishreportsuccess"]))
        {
            mo.Finishreportsuccess = int.Parse(Request["Finishreportsuccess"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishIsBlackUsed"]))
        {
            mo.FinishIsBlackUsed = int.Parse(Request["FinishIsBlackUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishIsBlackSegUsed"]))
        {
            mo.FinishIsBlackSegUsed = int.Parse(Request["FinishIsBlackSegUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["FinishDeliveredStrYD"]))
        {
            mo.FinishDeliveredStrYD = Request["FinishDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["FinishDeliveredStrLT"]))
        {
            mo.FinishDeliveredStrLT = Request["FinishDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["FinishDeliveredStrDX"]))
        {
            mo.FinishDeliveredStrDX = Request["FinishDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["FinishUNDeliveredStrYD"]))
        {
            mo.FinishUNDeliveredStrYD = Request["FinishUNDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["FinishUNDeliveredStrLT"]))
        {
            mo.FinishUNDeliveredStrLT = Request["FinishUNDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["FinishUNDeliveredStrDX"]))
        {
            mo.FinishUNDeliveredStrDX = Request["FinishUNDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["FinishSUDeliveredStrYD"]))
        {
            mo.FinishSUDeliveredStrYD = Request["FinishSUDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["FinishSUDeliveredStrLT"]))
        {
            mo.FinishSUDeliveredStrLT = Request["FinishSUDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["FinishSUDeliveredStrDX"]))
        {
            mo.FinishSUDeliveredStrDX = Request["FinishSUDeliveredStrDX"];
        }

        // Koul group, handled with the same rules as the Stop group.
        if (!string.IsNullOrEmpty(Request["KoulIsUsed"]))
        {
            mo.KoulIsUsed = int.Parse(Request["KoulIsUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulFlags"]))
        {
            mo.KoulFlags = int.Parse(Request["KoulFlags"]);
        }
        if (!string.IsNullOrEmpty(Request["Kouldealsttime"]))
        {
            mo.Kouldealsttime = int.Parse(Request["Kouldealsttime"]);
        }
        if (!string.IsNullOrEmpty(Request["Kouldealettime"]))
        {
            mo.Kouldealettime = int.Parse(Request["Kouldealettime"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulDelivered"]))
        {
            mo.KoulDelivered = int.Parse(Request["KoulDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulUNDelivered"]))
        {
            mo.KoulUNDelivered = int.Parse(Request["KoulUNDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulSUDelivered"]))
        {
            mo.KoulSUDelivered = int.Parse(Request["KoulSUDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulNOStatus"]))
        {
            mo.KoulNOStatus = int.Parse(Request["KoulNOStatus"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulDeliveredStr"]))
        {
            mo.KoulDeliveredStr = Request["KoulDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["KoulUNDeliveredStr"]))
        {
            mo.KoulUNDeliveredStr = Request["KoulUNDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["KoulSUDeliveredStr"]))
        {
            mo.KoulSUDeliveredStr = Request["KoulSUDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["Koulsubmitfailed"]))
        {
            mo.Koulsubmitfailed = int.Parse(Request["Koulsubmitfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Koulreportfailed"]))
        {
            mo.Koulreportfailed = int.Parse(Request["Koulreportfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Koulreportsuccess"]))
        {
            mo.Koulreportsuccess = int.Parse(Request["Koulreportsuccess"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulIsBlackUsed"]))
        {
            mo.KoulIsBlackUsed = int.Parse(Request["KoulIsBlackUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulIsBlackSegUsed"]))
        {
            mo.KoulIsBlackSegUsed = int.Parse(Request["KoulIsBlackSegUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["KoulDeliveredStrYD"]))
        {
            mo.KoulDeliveredStrYD = Request["KoulDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["KoulDeliveredStrLT"]))
        {
            mo.KoulDeliveredStrLT = Request["KoulDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["KoulDeliveredStrDX"]))
        {
            mo.KoulDeliveredStrDX = Request["KoulDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["KoulUNDeliveredStrYD"]))
        {
            mo.KoulUNDeliveredStrYD = Request["KoulUNDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["KoulUNDeliveredStrLT"]))
        {
            mo.KoulUNDeliveredStrLT = Request["KoulUNDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["KoulUNDeliveredStrDX"]))
        {
            mo.KoulUNDeliveredStrDX = Request["KoulUNDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["KoulSUDeliveredStrYD"]))
        {
            mo.KoulSUDeliveredStrYD = Request["KoulSUDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["KoulSUDeliveredStrLT"]))
        {
            mo.KoulSUDeliveredStrLT = Request["KoulSUDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["KoulSUDeliveredStrDX"]))
        {
            mo.KoulSUDeliveredStrDX = Request["KoulSUDeliveredStrDX"];
        }
		
		// Others group, handled with the same rules as the Stop group.
		if (!string.IsNullOrEmpty(Request["OthersIsUsed"]))
        {
            mo.OthersIsUsed = int.Parse(Request["OthersIsUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersFlags"]))
        {
            mo.OthersFlags = int.Parse(Request["OthersFlags"]);
        }
        if (!string.IsNullOrEmpty(Request["Othersdealsttime"]))
        {
            mo.Othersdealsttime = int.Parse(Request["Othersdealsttime"]);
        }
        if (!string.IsNullOrEmpty(Request["Othersdealettime"]))
        {
            mo.Othersdealettime = int.Parse(Request["Othersdealettime"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersDelivered"]))
        {
            mo.OthersDelivered = int.Parse(Request["OthersDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersUNDelivered"]))
        {
            mo.OthersUNDelivered = int.Parse(Request["OthersUNDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersSUDelivered"]))
        {
            mo.OthersSUDelivered = int.Parse(Request["OthersSUDelivered"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersNOStatus"]))
        {
            mo.OthersNOStatus = int.Parse(Request["OthersNOStatus"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersDeliveredStr"]))
        {
            mo.OthersDeliveredStr = Request["OthersDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["OthersUNDeliveredStr"]))
        {
            mo.OthersUNDeliveredStr = Request["OthersUNDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["OthersSUDeliveredStr"]))
        {
            mo.OthersSUDeliveredStr = Request["OthersSUDeliveredStr"];
        }
        if (!string.IsNullOrEmpty(Request["Otherssubmitfailed"]))
        {
            mo.Otherssubmitfailed = int.Parse(Request["Otherssubmitfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Othersreportfailed"]))
        {
            mo.Othersreportfailed = int.Parse(Request["Othersreportfailed"]);
        }
        if (!string.IsNullOrEmpty(Request["Othersreportsuccess"]))
        {
            mo.Othersreportsuccess = int.Parse(Request["Othersreportsuccess"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersIsBlackUsed"]))
        {
            mo.OthersIsBlackUsed = int.Parse(Request["OthersIsBlackUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersIsBlackSegUsed"]))
        {
            mo.OthersIsBlackSegUsed = int.Parse(Request["OthersIsBlackSegUsed"]);
        }
        if (!string.IsNullOrEmpty(Request["OthersDeliveredStrYD"]))
        {
            mo.OthersDeliveredStrYD = Request["OthersDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["OthersDeliveredStrLT"]))
        {
            mo.OthersDeliveredStrLT = Request["OthersDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["OthersDeliveredStrDX"]))
        {
            mo.OthersDeliveredStrDX = Request["OthersDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["OthersUNDeliveredStrYD"]))
        {
            mo.OthersUNDeliveredStrYD = Request["OthersUNDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["OthersUNDeliveredStrLT"]))
        {
            mo.OthersUNDeliveredStrLT = Request["OthersUNDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["OthersUNDeliveredStrDX"]))
        {
            mo.OthersUNDeliveredStrDX = Request["OthersUNDeliveredStrDX"];
        }
        if (!string.IsNullOrEmpty(Request["OthersSUDeliveredStrYD"]))
        {
            mo.OthersSUDeliveredStrYD = Request["OthersSUDeliveredStrYD"];
        }
        if (!string.IsNullOrEmpty(Request["OthersSUDeliveredStrLT"]))
        {
            mo.OthersSUDeliveredStrLT = Request["OthersSUDeliveredStrLT"];
        }
        if (!string.IsNullOrEmpty(Request["OthersSUDeliveredStrDX"]))
        {
            mo.OthersSUDeliveredStrDX = Request["OthersSUDeliveredStrDX"];
        }
        // The MinNums value of each of the four groups is set last. Each assignment targets a
        // different property, so their order does not change the result.
        if (!string.IsNullOrEmpty(Request["StopMinNums"]))
        {
            mo.StopMinNums = int.Parse(Request["StopMinNums"]);
        }

        if (!string.IsNullOrEmpty(Request["FinishMinNums"]))
        {
            mo.FinishMinNums = int.Parse(Request["FinishMinNums"]);
        }

        if (!string.IsNullOrEmpty(Request["KoulMinNums"]))
        {
            mo.KoulMinNums = int.Parse(Request["KoulMinNums"]);
        }

        if (!string.IsNullOrEmpty(Request["OthersMinNums"]))
        {
            mo.OthersMinNums = int.Parse(Request["OthersMinNums"]);
        }

        // The same table name is used as in the load above, so the row that was read is the one
        // written back.
        int chSuccess = bll.setConfigReport(mo, "tbl_config_report_vms");
        // Only a return value of exactly 1 counts as success; any other value, such as 0, takes
        // the failure branch.
        if (chSuccess == 1)
        {
            // The success log records the client IP, the saved model's userid and id, and the
            // logged-in user's userid.
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "处理参数设置(" + mo.userid + "," + mo.id + ")成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            // The alert is followed by a redirect to the bare page URL, without action=config, so
            // reloading the page afterwards does not save again. Response.End then stops all
            // further processing.
            Response.Write("<script type='text/javascript'>alert('设置成功');location.href='configreportvms.aspx';</script>");
            Response.End();
        }
        else
        {
            // The failure path writes the same kind of log entry and redirect, with 失败 in place of
            // 成功 in the message and 设置失败 in the alert.
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "处理参数设置(" + mo.userid + "," + mo.id + ")失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('设置失败');location.href='configreportvms.aspx';</script>");
            Response.End();
        }
    }


    /// <summary>
    /// 获取接口
    /// </summary>
    /// <param name="interfaceid"></param>
    /// <returns></returns>
    public string getInterface(string interfaceid)
    {
        // The filter keeps only rows with ismms=0, a non-zero interfaceid and errstatus=1.
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        DataSet ds = bll.GetList(" ismms=0 and interfaceid<>0 and errstatus=1 ");
        string option = "";
        // A null DataSet or one with no tables yields an empty string, so the page renders no
        // options.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            // A null id becomes "", so Equals can run without a null check. An empty id matches no
            // row unless a row's interfaceid text is also empty.
            interfaceid = "";
        }
        // Rows are emitted in the order the DataSet returns them. Matching compares the
        // interfaceid column's text exactly; for example, with interfaceid "5" and rows 3 and 5,
        // only the option for row 5 gets selected='selected'.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                option += "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                option += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        // The result is a run of option tags with no enclosing select element.
        return option;

    }

    /// <summary>
    /// 获取写来的下拉框
    /// </summary>
    /// <param name="interfaceid"></param>
    /// <param name="types"></param>
    /// <returns></returns>
    public string getInterfacefortype(string interfaceid, int types)
    {
        // Uses the same base filter as getInterface, then narrows it by types.
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        string where = " ismms=0 and interfaceid<>0 and errstatus=1 ";
        // types 1, 2, 3 and 4 each keep only that interfacetype. Types 21, 31 and 41 keep type 2,
        // 3 or 4 together with type 1 and interfaceid 1; for example, types=31 adds
        // (interfacetype=3 or interfacetype=1 or interfaceid=1). Any other value, such as 0, adds
        // nothing, so every row passing the base filter is listed.
        if (types == 1)
        {
            where += " and interfacetype=1 ";
        }
        else if (types == 2)
        {
            where += " and interfacetype=2 ";
        }
        else if (types == 21)
        {
            where += " and (interfacetype=2 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 3)
        {
            where += " and interfacetype=3 ";
        }
        else if (types == 31)
        {
            where += " and (interfacetype=3 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 4)
        {
            where += " and interfacetype=4 ";
        }
        else if (types == 41)
        {
            where += " and (interfacetype=4 or interfacetype=1 or interfaceid=1)  ";
        }
        DataSet ds = bll.GetList(where);
        string option = "";
        // As in getInterface, a null or table-less DataSet gives an empty string.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        // The selection rule is the same as in getInterface: an exact text match on interfaceid.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                option += "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                option += "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return option;

    }

    /// <summary>
    /// 跳转实体
    /// </summary>
    private Model.TblConfigReport _toconfig=null;
    /// <summary>
    /// Assigned only in the non-postback path of Page_Load when action is not config; in every
    /// other case it stays null, and markup reading it must allow for that.
    /// </summary>
    public Model.TblConfigReport toconfig
    {
        get { return _toconfig; }
        set { _toconfig = value; }
    }


    /// <summary>
    /// Returns a freshly loaded model for the same table name that setmtmoconfig saves to, so the
    /// page shows what a save has just written.
    /// </summary>
    public Model.TblConfigReport gemtmoconfig()
    {
        BLL.TblConfigReportBLL tmobll = new BLL.TblConfigReportBLL();
        return tmobll.getConfigReportModel("tbl_config_report_vms");
    }

    /// <summary>
    /// The page index starts at 1. The PageIndex setter stores any integer, including 0 or negative
    /// values, without a check.
    /// </summary>
    private int pageIndex = 1;
    /// <summary>
    /// 当前页
    /// </summary>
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

    /// <summary>
    /// Plain accessor over recordCount with no validation.
    /// </summary>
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
}
