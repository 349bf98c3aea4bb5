/*
 * Handles an ASP.NET page that, on its first request, sends visitors without a session user to
 * session.aspx and turns away users failing base right check 107 with an alert and a redirect to
 * Default.aspx. It then builds HTML table rows of per-interface task counts for a date range and
 * stores them in ViewState["countList"]. getList reads starttime and endtime from the request,
 * normalizes them into the starttime and endtime properties, and builds a status=2 filter for
 * VMSTaskBLL.GetInterfaceCountList.
 */
using System.Data;
using System.Web.Mail;
using System.Text;
using Model;
using BLL;
using System;

public partial class _vmsinterfacecount : Common.Base
{
    public user u;
    private String _starttime;
    private String _endtime;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Everything here runs only on the first request, so postbacks rely on the list already
        // held in ViewState.
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            // When the check fails, the script alert is written and the response ended, so getList
            // never runs for that user.
            if (!base.checkright(107))
            {
                StringBuilder sb = new StringBuilder();  //做一个提示并返回
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            // The cast comes after the null check on the same session key, so a missing session
            // has already been transferred away.
            u = (user)Session["userinfo"];
            String interfaceid = Request["interfaceid"];
            if (string.IsNullOrEmpty(interfaceid))
            {
                interfaceid = "";
            }
            ViewState["countList"] = getList();
        }
    }

    /// <summary>
    /// Holds the start day as yyyy-MM-dd once getList has run; before that it is null.
    /// </summary>
    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    private string getInterface(string interfaceid)
    {
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        string listData = "<option value=''>请选择</option>";
        // The option for the row whose interfaceid text equals the argument gets selected; the
        // argument must not be null because Equals is called on it.
        DataSet ds = bll.GetList("ismms=2 and interfaceid<>0");
        // An empty first table still returns just the 请选择 option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无接口</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(dr["interfaceid"].ToString()))
            {
                listData = listData + "<option value=\"" + dr["interfaceid"].ToString() + "\" selected='selected'>" + dr["interfaceName"].ToString() + "</option>";
            }
            else
            {
                listData = listData + "<option value=\"" + dr["interfaceid"].ToString() + "\">" + dr["interfaceName"].ToString() + "</option>";
            }
        }
        return listData;
    }

    /// <summary>
    /// 获取接口统计列表
    /// </summary>
    /// <returns></returns>
    public String getList()
    {
        String listData = "";
        String where = " status=2 ";
        starttime = Request["starttime"];
        DateTime startDate;
        // A parsable value is rewritten as yyyy-MM-dd, and an empty or unparsable value falls back
        // to today, so only that format enters the filter.
        if (!string.IsNullOrEmpty(starttime) && DateTime.TryParse(starttime, out startDate))
        {
            starttime = startDate.ToString("yyyy-MM-dd");
            where = where + " and createtime>='" + starttime + " 00:00:00'";
        }
        else
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
            where = where + " and createtime>='" + starttime + " 00:00:00'";
        }
        endtime = Request["endtime"];
        DateTime endDate;
        // The end bound of 23:59:59 makes the whole end day inclusive.
        if (!string.IsNullOrEmpty(endtime) && DateTime.TryParse(endtime, out endDate))
        {
            endtime = endDate.ToString("yyyy-MM-dd");
            where = where + " and createtime<='" + endtime + " 23:59:59'";
        }
        else
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
            where = where + " and createtime<='" + endtime + " 23:59:59'";
        }

        BLL.VMSTaskBLL bll = new BLL.VMSTaskBLL();
        var taskStatusList = bll.GetInterfaceCountList(where);
        if (taskStatusList != null && taskStatusList.Count > 0)
        {
            // Each row adds to the running sums for the total row; items with totals 3 and 5 and
            // successes 2 and 4 give a 总计 row of 8 and 6.
            int totaltotal = 0, successtotal = 0;
            foreach (counttask model in taskStatusList)
            {
                totaltotal += model.total;
                successtotal += model.success;
                listData += "<TR><td style='padding-left:5px;'>" + model.interfacename + "</td><td>" + model.total + "</td><td>" + model.success + "</td></TR>";
            }
            listData += "<TR><td style='padding-left:5px;'>总计</td><td>" + totaltotal + "</td><td>" + successtotal + "</td></TR>";
        }
        else
        {
            listData = listData + "<TR><td colspan='4' style='padding-left:5px;'>暂无数据</td></TR>";
        }
        return listData;
    }
}
