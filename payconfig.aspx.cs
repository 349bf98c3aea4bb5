/*
 * Shows and updates a single payment gateway configuration record for a logged-in user. On the
 * first request, Page_Load checks the session and the request. It then requires right 10109 and a
 * site config whose paysconfig equals 1. Each failed check writes an alert script that redirects
 * to Default.aspx and ends the response. Page_Load then loads the record, creating a default one
 * if none exists. When the request carries action=payconfig, updatesalipayconfig saves the new
 * isused value, writes a log entry and redirects back here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Model;
using BLL;
using Common;
using System.Data.SqlClient;
using System.Text;



public partial class payconfig : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Session user, set in Page_Load before updatesalipayconfig runs; that method reads it to fill
    /// log entries.
    /// </summary>
    public Model.user u;
    private Model.TblPayalipayConfig _tblPayalipayConfig;
    private Model.config _configs;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Work is done only on a non-postback request; updates arrive as an "action" request
        // parameter instead of a postback event.
        if (!IsPostBack)
        {
            //判断是否登录，未登录则跳到登陆页
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("sessionin.aspx");
                Response.End();
            }
            //验证url是否正确
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            if (!checkright(10109))
            {
                //权限不足
                StringBuilder message = new StringBuilder();
                message.Append("<script language='javascript' defer>");
                message.AppendFormat("alert('{0}');", "无访问权限");
                message.AppendFormat("location.href='{0}'", "Default.aspx");
                message.Append("</script>");
                Response.Write(message.ToString());
                Response.End();
            }

            // Kept in the configs property; the page is usable only when paysconfig is exactly 1.
            configs = (new InterfaceBLL()).GetConfigModel();
            if (configs.paysconfig != 1)
            {
                //权限不足
                StringBuilder message = new StringBuilder();
                message.Append("<script language='javascript' defer>");
                message.AppendFormat("alert('{0}');", "无访问权限");
                message.AppendFormat("location.href='{0}'", "Default.aspx");
                message.Append("</script>");
                Response.Write(message.ToString());
                Response.End();
            }

            TblPayalipayConfigBLL tblPayalipayConfig_bll = new TblPayalipayConfigBLL();
            // GetModel takes no key, so there is one shared record; when none exists a default row
            // owned by the current user is inserted, and a positive return from Add is taken as
            // the new id.
            tblPayalipayConfig = tblPayalipayConfig_bll.GetModel();
            if (tblPayalipayConfig == null)
            {
                tblPayalipayConfig = new Model.TblPayalipayConfig();
                tblPayalipayConfig.userid = u.userid;
                tblPayalipayConfig.paymenttype = "1";
                tblPayalipayConfig.createtime = DateTime.Now;
                int returnval = tblPayalipayConfig_bll.Add(tblPayalipayConfig);
                if (returnval > 0)
                {
                    tblPayalipayConfig.id = returnval;
                }
            }

            // An id below 1 here means there was no stored record and the insert did not return an
            // id, so access is refused.
            if (tblPayalipayConfig == null || tblPayalipayConfig.id < 1)
            {
                //权限不足
                StringBuilder message = new StringBuilder();
                message.Append("<script language='javascript' defer>");
                message.AppendFormat("alert('{0}');", "无访问权限");
                message.AppendFormat("location.href='{0}'", "Default.aspx");
                message.Append("</script>");
                Response.Write(message.ToString());
                Response.End();
            }

            // Request["action"] looks in the query string, form, cookies and server variables, so
            // any of them can trigger the update.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                return;
            }

            //支付宝网关配置
            if (action == "payconfig")
            {
                updatesalipayconfig();
            }
        }
    }


    /// <summary>
    /// 添加支付宝网关配置信息
    /// </summary>
    private void updatesalipayconfig()
    {
        // int.Parse throws on a missing or non-numeric value; id only appears in the log text,
        // while the row updated is whatever GetModel returns.
        int id = int.Parse(Request["id"]);
        int isused = int.Parse(Request["isused"]);

        TblPayalipayConfigBLL bll = new TblPayalipayConfigBLL();
        tblPayalipayConfig = bll.GetModel();

        // Only isused comes from the request; paymenttype is reset to "1" and createtime is
        // replaced with the current time on every save.
        tblPayalipayConfig.isused = isused;
        tblPayalipayConfig.paymenttype = "1";
        tblPayalipayConfig.createtime = DateTime.Now;

        // A positive count from Update counts as success; either way a log entry is written and
        // the browser is redirected to payconfig.aspx, so reloading does not resubmit the action.
        int n = bll.Update(tblPayalipayConfig);
        if (n > 0)
        {
            //写入日志
            Model.Log loginfo = new Model.Log();
            loginfo.ip = Utils.GetIp();
            loginfo.content = u.realname + "操作支付配置" + id + "信息成功";
            loginfo.userid = u.userid;
            (new LogBLL()).Add(loginfo);

            Response.Write("<script type='text/javascript'>alert('" + "操作支付配置信息成功" + "');location.href='payconfig.aspx';</script>");
            Response.End();
        }
        else
        {
            //写入日志
            Model.Log loginfo = new Model.Log();
            loginfo.ip = Utils.GetIp();
            loginfo.content = u.realname + "操作支付配置" + id + "信息失败";
            loginfo.userid = u.userid;
            (new LogBLL()).Add(loginfo);

            Response.Write("<script type='text/javascript'>alert('" + "操作支付配置信息失败" + "');location.href='payconfig.aspx';</script>");
            Response.End();
        }
    }


    /// <summary>
    /// Exposes the loaded record to the page markup; assigned in Page_Load and again in
    /// updatesalipayconfig.
    /// </summary>
    public Model.TblPayalipayConfig tblPayalipayConfig
    {
        get
        {
            return this._tblPayalipayConfig;
        }
        set
        {
            this._tblPayalipayConfig = value;
        }
    }

    public Model.config configs
    {
        get
        {
            return this._configs;
        }
        set
        {
            this._configs = value;
        }
    }

};
