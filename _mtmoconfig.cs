/*
 * Runs a settings page for processing parameters. On the first request it checks the session and a
 * permission, then either saves the posted settings or loads the current ones into toconfig. The
 * save path copies every request field onto a model from MtmoconfigBLL, writes it back, and logs
 * the outcome under the session user. It then ends the response with a script alert and a
 * redirect. getInterface and getInterfacefortype build HTML option lists from InterfaceBLL rows,
 * marking the row whose id matches the given one as selected.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using BLL;
using Common;
using Model;

public class _mtmoconfig : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Set in Page_Load from the session before setmtmoconfig runs; setmtmoconfig reads its userid
    /// for the log entry, so that order must stay.
    /// </summary>
    public user u;
    private int pageIndex = 1;
    private int recordCount;

    private config _configInfo;
    private mtmoconfig _toconfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All of this runs only on the first load; postbacks skip it entirely.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // Server.Transfer stops this page's execution, so the rights check below runs only
                // when a session user exists.
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(10108))
            {
                var sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                // Response.End ends the request here, so a user without the right never reaches
                // the action handling.
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            // ToString is called directly, so this throws if the isMms session entry is absent.
            Ismms = Session["isMms"].ToString();
            string action = Request["action"];
            // Normalising to "" lets Equals run without a null check; any action other than
            // "config" just loads the current settings.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("config"))
            {
                // setmtmoconfig ends the response on both outcomes, so the load below is reached
                // only when no save was requested.
                setmtmoconfig();
            }
            toconfig = gemtmoconfig();
        }
    }

    public string Ismms { get; set; }

    public config configInfo
    {
        get { return _configInfo; }
        set { _configInfo = value; }
    }

    public mtmoconfig toconfig
    {
        get { return _toconfig; }
        set { _toconfig = value; }
    }

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }


    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    public void setmtmoconfig()
    {
        MtmoconfigBLL bll1 = new MtmoconfigBLL();
        // The stored model is fetched first and its fields are overwritten, so any property not
        // assigned below keeps its stored value.
        Model.mtmoconfig m1 = bll1.getmtmoconfigModel();
        // A missing field makes ToString throw on null, and a non-numeric value makes int.Parse
        // throw, so the save stops before anything is written.
        m1.id = int.Parse(Request["id"].ToString());
        m1.IsUsed = int.Parse(Request["IsUsed"].ToString());
        m1.dealsttime = Request["dealsttime"].ToString();
        m1.dealettime = Request["dealettime"].ToString();
        m1.reportstarttime = Request["reportstarttime"].ToString();
        m1.reportendestime = Request["reportendestime"].ToString();

        m1.Delivered = int.Parse(Request["Delivered"].ToString());
        m1.UNDelivered = int.Parse(Request["UNDelivered"].ToString());
        m1.SUDelivered = int.Parse(Request["SUDelivered"].ToString());
        m1.NOStatus = int.Parse(Request["NOStatus"].ToString());

        m1.DeliveredStr = Request["DeliveredStr"].ToString();
        m1.UNDeliveredStr = Request["UNDeliveredStr"].ToString();
        m1.SUDeliveredStr = Request["SUDeliveredStr"].ToString();

        m1.reportsuccess = int.Parse(Request["reportsuccess"].ToString());
        m1.reportfailed = int.Parse(Request["reportfailed"].ToString());
        m1.submitfailed = int.Parse(Request["submitfailed"].ToString());

        m1.UserID = Request["UserID"].ToString();
        m1.InterfaceID = Request["InterfaceID"].ToString();
        m1.TaskID = Request["TaskID"].ToString();

        int ret = bll1.setmtmoconfig(m1);
        // Only a return of exactly 1 counts as success; 0, negative values or larger counts all
        // take the failure path.
        if (ret == 1)
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "处理参数设置(" + m1.UserID + "," + m1.InterfaceID + ")成功";
            log.userid = u.userid;
            new LogBLL().Add(log);
            // Both branches log the UserID and InterfaceID pair, then use script to alert and send
            // the browser back to mtmoconfig.aspx.
            Response.Write("<script type='text/javascript'>alert('设置成功');location.href='mtmoconfig.aspx';</script>");
            Response.End();
        }
        else
        {
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "处理参数设置(" + m1.UserID + "," + m1.InterfaceID + ")失败";
            log.userid = u.userid;
            new LogBLL().Add(log);
            Response.Write("<script type='text/javascript'>alert('设置失败');location.href='mtmoconfig.aspx';</script>");
            Response.End();
        }
    }

    public string getInterface(string interfaceid)
    {
        InterfaceBLL bll1 = new InterfaceBLL();
        DataSet ds = bll1.GetList(" ismms=0 and interfaceid<>0 and errstatus=1 ");

        string str = "";
        // An empty first table also yields "", because the loop adds nothing.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        foreach (DataRow drow1 in ds.Tables[0].Rows)
        {
            // The match is a string comparison. With interfaceid "5" and rows 3 and 5, only the
            // option for 5 gets selected='selected'. A null id becomes "" and matches no row
            // unless a row's id is empty.
            if (interfaceid.Equals(drow1["interfaceid"].ToString()))
            {
                str = str
                    + "<option value=\""
                    + drow1["interfaceid"].ToString()
                    + "\" selected='selected'>"
                    + drow1["interfaceName"].ToString() + "</option>";
            }
            else
            {
                str = str
                    + "<option value=\""
                    + drow1["interfaceid"].ToString()
                    + "\">"
                    + drow1["interfaceName"].ToString() + "</option>";
            }
        }

        return str;
    }

    public string getInterfacefortype(string interfaceid, int types)
    {
        InterfaceBLL bll1 = new InterfaceBLL();
        string sqlwhere = " ismms=0 and interfaceid<>0 and errstatus=1 ";
        // Each type code appends a clause that is ANDed onto the base filter; an unlisted code
        // such as 0 keeps only the base filter.
        if (types == 1) //运营商接口
        {
            sqlwhere = sqlwhere + " and interfacetype=1 ";
        }
        else if (types == 2) //SP短信发送接口
        {
            sqlwhere = sqlwhere + " and interfacetype=2 ";
        }
        else if (types == 21) //SP短信发送接口
        {
            // For 21, a row passes if it is type 2, type 1 or has interfaceid 1, and it must still
            // meet ismms=0, interfaceid<>0 and errstatus=1.
            sqlwhere = sqlwhere + " and (interfacetype=2 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 3)  //短信回复报告下发
        {
            sqlwhere = sqlwhere + " and interfacetype=3 ";
        }
        else if (types == 31)  //短信回复报告下发
        {
            sqlwhere = sqlwhere + " and (interfacetype=3 or interfacetype=1 or interfaceid=1) ";
        }
        else if (types == 4)  //短信MO下发
        {
            sqlwhere = sqlwhere + " and interfacetype=4 ";
        }
        else if (types == 41)  //短信MO下发
        {
            sqlwhere = sqlwhere + " and (interfacetype=4 or interfacetype=1 or interfaceid=1)  ";
        }


        DataSet ds = bll1.GetList(sqlwhere);

        string str = "";
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            interfaceid = "";
        }
        // This is the same option-building loop as in getInterface, run on the narrowed query.
        foreach (DataRow drow1 in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(drow1["interfaceid"].ToString()))
            {
                str = str
                    + "<option value=\""
                    + drow1["interfaceid"].ToString()
                    + "\" selected='selected'>"
                    + drow1["interfaceName"].ToString() + "</option>";
            }
            else
            {
                str = str
                    + "<option value=\""
                    + drow1["interfaceid"].ToString()
                    + "\">"
                    + drow1["interfaceName"].ToString() + "</option>";
            }
        }

        return str;
    }


    public mtmoconfig gemtmoconfig()
    {
        MtmoconfigBLL bll1 = new MtmoconfigBLL();
        // Delegates straight to MtmoconfigBLL; Page_Load stores the result in toconfig.
        return bll1.getmtmoconfigModel();
    }
}
