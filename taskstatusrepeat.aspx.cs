/*
 * Serves a page for one parent task, named by the taskid request value, where a user sets how that
 * task's messages are handled again by delivery status. On first load it checks the session and
 * right 239, filters request parameters, and reads the session user and MMS flag. When action is
 * config it builds a SmsTaskRepeat from the form, saves it, logs the outcome and redirects with a
 * script. Otherwise it loads the parent task's message text and an empty SmsTaskRepeat for the
 * markup to read. The markup can also call the option builders to list active non-MMS interfaces
 * as select options.
 */
using BLL;
using Common;
using Model;
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;

public partial class _taskstatusrepeat : Common.Base
{
    /// <summary>
    /// Set from the session in Page_Load; setmtmoconfig reads u.userid for its log entry, so u must
    /// be assigned before that call.
    /// </summary>
    public Model.user u;

    private int pageIndex = 1;
    private int recordCount;
    private Model.config _configInfo;
    private Model.mtmoconfig _toconfig;
    
    private Model.SmsTaskRepeat _smstaskrepeat;


    public string _taskid;
    public string _content;


    protected void Page_Load(object sender, EventArgs e)
    {
        // All setup runs only on the first request; on a postback none of u, taskid, content or
        // smstaskrepeat is assigned here.
        if (!IsPostBack)
        {
            //先判断是否已登录
            object userInfo = Session["userinfo"];
            if (userInfo == null)
            {
                // Server.Transfer hands the request to session.aspx, and Response.End stops this
                // page so no later step runs without a user.
                Server.Transfer("session.aspx");
                Response.End();
            }


            //判断用户权限
            if (!checkright(239)) //无权限则跳转
            {
                // Writes a script that alerts and sends the browser to Default.aspx, then
                // Response.End stops the page so nothing renders for a user without right 239.
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "无访问权限");
                strScript.AppendFormat("location.href='{0}'", "Default.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }

            //参数过滤
            DataSecurity.ProcessRequest();

            // Assigned before the action check below, because the config branch logs with
            // u.userid.
            u = (Model.user)Session["userinfo"];
            // Calling ToString throws if isMms is absent from the session, so the login flow must
            // have stored it.
            Ismms = Session["isMms"].ToString();


            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // The config branch saves and ends the response inside setmtmoconfig, so the taskid
            // check below only runs for a plain view of the page.
            if (action.Equals("config"))
            {
                setmtmoconfig();
            }         
            taskid = Request["taskid"];
            if (string.IsNullOrEmpty(taskid))
            {
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "访问错误");
                strScript.AppendFormat("location.href='{0}'", "parenttask.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }

            // int.Parse throws on a non-numeric taskid; the parent task's msgContent is exposed to
            // the markup through content.
            Model.parenttask parentTask = new BLL.TaskBLL().GetParentLogModel(int.Parse(taskid));

            content = parentTask.msgContent;
            // An empty model that gemtmoconfig later passes to GetModels as its lookup argument.
            smstaskrepeat = new Model.SmsTaskRepeat();

        }
    }

    public String Ismms
    {
        get;
        set;
    }

    public Model.config configInfo
    {
        get
        {
            return this._configInfo;
        }
        set
        {
            this._configInfo = value;
        }
    }
    
    public Model.mtmoconfig toconfig
    {
        get
        {
            return this._toconfig;
        }
        set
        {
            this._toconfig = value;
        }
    }

    public Model.SmsTaskRepeat smstaskrepeat
    {
        get
        {
            return this._smstaskrepeat;
        }
        set
        {
            this._smstaskrepeat = value;
        }
    }

    public int PageIndex
    {
        get
        {
            return this.pageIndex;
        }
        set
        {
            this.pageIndex = value;
        }
    }
    public int RecordCount
    {
        get
        {
            return this.recordCount;
        }
        set
        {
            this.recordCount = value;
        }
    }

    /// <summary>
    /// 参数配置设置
    /// </summary>
    public void setmtmoconfig()
    {
        BLL.SmsTaskRepeatBLL repeatBll = new BLL.SmsTaskRepeatBLL();
        Model.SmsTaskRepeat repeatSetting = new Model.SmsTaskRepeat();


        repeatSetting.reportendestime = "";
        // Each int.Parse throws if its form field is missing or not numeric, so the posting form
        // must send every one of these values.
        repeatSetting.Delivered = int.Parse(Request["Delivered"].ToString());
        repeatSetting.UNDelivered = int.Parse(Request["UNDelivered"].ToString());
        repeatSetting.SUDelivered = int.Parse(Request["SUDelivered"].ToString());
        repeatSetting.NOStatus = int.Parse(Request["NOStatus"].ToString());
        repeatSetting.DeliveredStr = Request["DeliveredStr"].ToString();
        repeatSetting.UNDeliveredStr = Request["UNDeliveredStr"].ToString();
        repeatSetting.SUDeliveredStr = Request["SUDeliveredStr"].ToString();
        repeatSetting.iscuts = int.Parse(Request["iscuts"].ToString());
        repeatSetting.UserID = Request["UserID"].ToString();
        repeatSetting.InterfaceID = Request["InterfaceID"].ToString();
        repeatSetting.TaskID = int.Parse(Request["taskid"].ToString());
        repeatSetting.timetypes = int.Parse(Request["timetypes"].ToString());
        // A blank or missing timelongs falls back to 20; any other value must parse as an integer.
        if (string.IsNullOrEmpty(Request["timelongs"]))
        {
            repeatSetting.timelongs = 20;
        }
        else
        {
            repeatSetting.timelongs = int.Parse(Request["timelongs"].ToString());
        }
        repeatSetting.ismms = 0;
        
        // A result above zero counts as success; both branches log the task id with the user and
        // IP, then redirect to parenttask.aspx carrying cylaniastr, escaped with
        // JavaScriptStringEncode so it fits inside the script's quoted string.
        int num = repeatBll.Add(repeatSetting);

        if (num > 0)
        {
            Model.Log lg = new Model.Log();
            lg.ip = Utils.GetIp();
            lg.content = "添加处理任务设置(" + repeatSetting.TaskID + ")成功";
            lg.userid = u.userid;
            new BLL.LogBLL().Add(lg);
            string script = "<script type='text/javascript'>alert('设置成功');location.href='parenttask.aspx?cylaniastr=" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"]) + "';</script>";
            Response.Write(script);
            Response.End();
       
        }
        else
        {
            Model.Log lg = new Model.Log();
            lg.ip = Utils.GetIp();
            lg.content = "添加处理任务设置(" + repeatSetting.TaskID + ")失败";
            lg.userid = u.userid;
            new BLL.LogBLL().Add(lg);
            string script = "<script type='text/javascript'>alert('设置失败');location.href='parenttask.aspx?cylaniastr=" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"]) + "';</script>";
            Response.Write(script);
            Response.End();
        }


    }

    public string getInterface(string interfaceid)
    {

        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        // Lists only non-MMS interfaces with a nonzero id and errstatus 1; a null result or one
        // with no tables gives an empty string, so the select shows no options.
        DataSet ds = bll.GetList(" ismms=0 and interfaceid<>0 and errstatus=1 "); string msg = "";

        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        // A null id becomes empty so the Equals call below cannot throw; it then only marks a row
        // whose id text is empty.
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        // Builds one option per row and marks the row whose id text equals the given id as
        // selected; for example, interfaceid "5" selects the row with id 5.
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                msg = msg + "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                msg = msg + "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return msg;
    }

    public string getInterfacefortype(string interfaceid, int types)
    {

        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();

        string where = " ismms=0 and interfaceid<>0 and errstatus=1 ";
        // Narrows by interface type: 1 through 4 keep that type alone, while 21, 31 and 41 also
        // keep type 1 and interface 1; for example, 31 keeps type 3, type 1 and id 1. Any other
        // value adds no filter and lists the same interfaces as getInterface.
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

        DataSet ds = bll.GetList(where); string msg = "";

        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                msg = msg + "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                msg = msg + "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return msg;
    }

    /// <summary>
    /// 获取配置处理
    /// </summary>
    public Model.SmsTaskRepeat gemtmoconfig()
    {
        BLL.SmsTaskRepeatBLL repeatBll = new BLL.SmsTaskRepeatBLL();
       
       // Returns whatever GetModels finds for the model assigned in Page_Load.
       return  repeatBll.GetModels(smstaskrepeat);

        
    }


    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    public string content
    {
        get { return _content; }
        set { _content = value; }
    }
}
