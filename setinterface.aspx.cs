using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Data.SqlClient;
using System.Data.OleDb;

public partial class setinterface : Base, System.Web.SessionState.IRequiresSessionState
{

    private string _taskid = "";
    private string _parenttaskid = "";

    public string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    public string parenttaskid
    {
        get { return _parenttaskid; }
        set { _parenttaskid = value; }
    }

    public user u;

    protected void Page_Load(Object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();

        taskid = Request["taskid"];
        parenttaskid = Request["parenttaskid"];

        u = (user)Session["userinfo"];

        string action = Request["action"];//获取提交表单中action的值
        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setinter();
        }
    }

    /// <summary>
    /// 设置接口
    /// </summary>
    private void setinter()
    {
        string taskid = Request["taskid"];
        string parenttaskid = Request["parenttaskid"];
        TaskBLL bll = new TaskBLL();
        string interfaceid = Request["interfaceid"];
        int interfaceidValue;
        bool validInterface = int.TryParse(interfaceid, out interfaceidValue);
        string error = "";
        string noset = "" ;
        string yesset = "" ;
        string[] array = taskid.Split(",".ToCharArray());
        foreach (string item in array)
        {
            string _item = item.Trim();
            Model.task model = bll.GetModel(int.Parse(_item));
            if (model.status == 0 || model.status == 10)//等待分包或者余额不足状态才需要设置接口
            {
                if (validInterface && bll.UpdateSql("update tbl_sms_sub_task set interfaceid=" + interfaceidValue + " where taskid=" + int.Parse(_item)) > 0)
                {
                    //继续发送 全部没有分包时才需
                    int parentid;
                    if (int.TryParse(parenttaskid, out parentid) && !bll.isExistInterfaceIsNull(parentid.ToString()))
                    {
                        string _sql = "update tbl_sms_task set isread=1,issend=6,readerror='分包完成，待发送' where taskid=" + parentid;
                        bll.executeSql(_sql);
                    }
                    yesset += _item + ",";
                }
                else
                {
                    noset += _item + ",";
                }
            }
            else {
                noset += _item + ",";
            }

        }
        if (yesset!="")
        {
            error = error + "子任务"+yesset+"设置接口成功！";
        
        }
        if (noset != "")
        {
            error = error + "子任务" + noset + "设置接口失败！";

        }
        //创建操作日志
        Model.Log model_log = new Model.Log();
        model_log.ip = Utils.GetIp();
        model_log.content = error;
        model_log.userid =u.userid;
        new LogBLL().Add(model_log);
        
        Response.Write("<script type='text/javascript'>alert('" + HttpUtility.JavaScriptStringEncode(error) + "');parent.locationframehref('subdftask.aspx?parenttaskid=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(parenttaskid ?? "")) + "&maiyuanstr=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(Request["maiyuanstr"] ?? "")) + "');</script>");
        Response.End();//这行代码不能去除。如果去除 后边的javascript 无效
    }

    /// <summary>
    /// 获取接口
    /// </summary>
    public string getInterface()
    {
        InterfaceBLL bll_interface = new InterfaceBLL();
        string serchSql = " ismms=0 and interfaceid<>0 and errstatus=1 ";//出问题的通道
        config _config = this.getConfigInfo();

        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS&&_config!=null&&_config.setuseagents==1)
            serchSql += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        DataSet ds_interface = bll_interface.GetList(serchSql);
        string spinter = "<select name='interfaceid' id='interfaceid'>";
        if (ds_interface == null || ds_interface.Tables.Count == 0)
        {
            return "";
        }
        foreach (DataRow item in ds_interface.Tables[0].Rows)
        {
            spinter = spinter + "<option value=\"" + HttpUtility.HtmlAttributeEncode(item["interfaceid"].ToString()) + "\">" + HttpUtility.HtmlEncode(item["interfaceName"].ToString()) + "</option>";
        }
        return spinter + "</select>";
    }
}
