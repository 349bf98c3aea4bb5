using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text.RegularExpressions;

using Model;
using BLL;
using Common;

public class setparentzzinterface : Common.Base
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

    private  string _taskid = "";

    public  string taskid
    {
        get { return _taskid; }
        set { _taskid = value; }
    }

    public Model.user u;
    protected void Page_Load(object sender, EventArgs e)
    {
        object us = Session["userinfo"];

        if (us == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();
        u =  (Model.user)this.Session["userinfo"];
        taskid = Request["taskid"];
        string action = Request["action"];

        if (!string.IsNullOrEmpty(action) && action.Equals("set"))
        {
            setinter();
        }
    }
    private void setinter()
    {
        string taskid = Request["taskid"];
        string interfaceid = Request["interfaceid"];

        TaskBLL taskbll = new BLL.TaskBLL();

        int interfaceNo;
        bool valid = int.TryParse(interfaceid, out interfaceNo)
            && !string.IsNullOrEmpty(taskid)
            && Regex.IsMatch(taskid, @"^\s*\d+(\s*,\s*\d+)*\s*$");
        
        if (valid && taskbll.UpdateSql( "update tbl_sms_sub_task set interfaceid=" + interfaceNo + " where status=0 and islocked=0 and parenttaskid in(" + taskid  + ")") > 0)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "为任务(" + taskid + ")设置接口成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('设置接口成功。');parent.locationframehref('parentzztask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "为任务(" + taskid + ")设置接口失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('设置接口失败。');parent.locationframehref('parentzztask.aspx?" + HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&")) + "');</script>");
            Response.End();
        }
    }
    public string getInterface()
    {
        BLL.InterfaceBLL ibll = new BLL.InterfaceBLL();
        string where = " ismms=0 and interfaceid<>0  and errstatus=1"; //去掉彩信
          
        Model.config config1 = getConfigInfo();
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config1!=null && config1.setuseagents==1)
        { 
             where = where + " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") "; ;
        }


        DataSet ds = ibll.GetList(where);
        string op = "<select name='interfaceid' id='interfaceid'>";

        if (ds == null || ds.Tables.Count == 0)
            return "";
 
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            op = op + "<option value=\"" + row["interfaceid"].ToString() + "\">" + row["interfaceName"].ToString() + "</option>";
        }

        return op + "</select>";

    }    

}
