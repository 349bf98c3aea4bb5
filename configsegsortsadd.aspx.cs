/*
 * Serves a page for adding a number-segment forced-routing entry for a customer account, and
 * supplies HTML helpers that build the select options the page can use. Page_Load checks the
 * session and right 601801 on the first request. It then stores the user and account and calls
 * add() only when the action is "add". add() checks the input, resolves the account to a user id,
 * saves a TblConfigSegsorts record, then sends a notification and writes a log entry on success.
 * Every outcome is a script alert followed by Response.End.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Common;

public partial class _configsegsortsadd : Base, System.Web.SessionState.IRequiresSessionState
{
    private Model.user _user;
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    private Model.TblConfigSegsorts _whiteinfo;
    public string account{get;set;}
    public Model.TblConfigSegsorts _white
    {
        get { return _whiteinfo; }
        set { _whiteinfo = value; }
    }

    /// <summary>
    /// Runs only on the first request, not on postbacks; the session and permission checks must
    /// come before the cast of objuser, or a missing session would leave u null.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object objuser = Session["userinfo"];
            if (objuser == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }

            if (!checkright(601801))
            {
                // Without the right, the page writes an alert plus a redirect to Default.aspx and
                // ends, so nothing below runs.
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language='javascript' defer>");
                strScript.AppendFormat("alert('{0}');", "无访问权限");
                strScript.AppendFormat("location.href='{0}'", "Default.aspx");
                strScript.Append("</script>");
                Response.Write(strScript.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();

            u = (Model.user)objuser;
            string type = Request["action"];
            account = Request["account"];
            // The comparison is exact and case-sensitive, so any other action value just renders
            // the form.
            if (!string.IsNullOrEmpty(type) && type.Equals("add"))
            {
                add();
            }
        }
    }

    /// <summary>
    /// Checks run in order (injection check on mobile, empty account, unknown account). Each
    /// failure alerts, steps the browser back with history.go(-1) and ends the response, so no
    /// record is built.
    /// </summary>
    public void add()
    {
        string mobile = Request["mobile"];
        if (!DataSecurity.checkSqlStr(mobile))
        {
            Response.Write("<script type='text/javascript'>alert('号段强制分流包含非法注入字符');history.go(-1);</script>");
            Response.End();
        }

        if (string.IsNullOrEmpty(account))
        {
            Response.Write("<script type='text/javascript'>alert('添加号段强制分流失败，请输入需要添加的客户账号');history.go(-1);</script>");
            Response.End();
        }

        BLL.UserBLL bllUser = new BLL.UserBLL();
        if (!bllUser.AccountExists(account))
        {
            Response.Write("<script type='text/javascript'>alert('添加号段强制分流失败，该客户账号不存在，请确认');history.go(-1);</script>");
            Response.End();
        }

        BLL.TblConfigSegsortsBLL bll = new BLL.TblConfigSegsortsBLL();
        int userid =bllUser.GetUserId(account);
        Model.TblConfigSegsorts segsorts = new Model.TblConfigSegsorts();
        // Stores the mobile text only after StringHelper has converted it from the textarea.
        segsorts.whiteContent = StringHelper.getTextAreaDotSegMobileStr(mobile);
        // int.Parse throws if forceInterfaceYD is missing or not numeric, before anything is
        // saved.
        segsorts.forceInterfaceYD = int.Parse(Request["forceInterfaceYD"]);
        segsorts.userid = userid;
        segsorts.createuserid = u.userid;
        // A user id of 0 from GetUserId is treated the same as an account that does not exist.
        if (userid == 0)
        {
            Response.Write("<script type='text/javascript'>alert('添加号段强制分流失败，该客户账号不存在，请确认');history.go(-1);</script>");
            Response.End();
        }

        // A result above zero counts as a saved row; only then is the
        // SMS_NOTICE_FILTER_CONTENTSORT notice queued.
        if (bll.Add(segsorts) > 0)
        {
            //通知链路
            BLL.NotifyBLL notifyBLL = new BLL.NotifyBLL();
            notifyBLL.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_CONTENTSORT);

            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加号段强制分流客户成功";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加号段强制分流客户成功');location.href='configsegsorts.aspx';</script>");
            Response.End();
        }
        else
        {
            // Failures are logged under the operator's user id as well, then redirect to the list
            // page just like a success.
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = "添加号段强制分流客户失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);

            Response.Write("<script type='text/javascript'>alert('添加号段强制分流客户失败');location.href='configsegsorts.aspx';</script>");
            Response.End();
        }
    }

    /// <summary>
    /// Builds a select of users who have no row in tbl_config_segsorts yet. If that list is empty,
    /// it alerts, redirects to configsegsorts.aspx and ends, so no markup is returned.
    /// </summary>
    public string useradds()
    {
        StringBuilder strSql = new StringBuilder();
        BLL.UserBLL bll = new BLL.UserBLL();
        List<Model.user> list = bll.GetModelList(" userid not in(select userid from tbl_config_segsorts)");
        strSql.Append("<select name=\"suisuse\" id=\"suisuse\" style=\"line-height:30px;height:24px;padding-top:3px;padding-bottom:3px;\">");
        if (list != null && list.Count > 0)
        {
            foreach (Model.user c in list)
            {
                strSql.Append("<option value=\"").Append(c.userid).Append("\">").Append(c.account).Append("</option>");
            }
        }
        else
        {
            Response.Write("<script type='text/javascript'>alert('所有用户已经存在了号段强制分流');location.href='configsegsorts.aspx';</script>");
            Response.End();
        }
        strSql.Append("</select>");
        return strSql.ToString();
    }

    /// <summary>
    /// Lists interfaces matching ismms=0 and errstatus=1 as option tags and marks the one whose id
    /// equals interfaceid as selected. For example, "5" selects the row with interfaceid 5.
    /// </summary>
    public string getInterface(string interfaceid, int interfacetype)
    {
        BLL.InterfaceBLL bll = new BLL.InterfaceBLL();
        string where = " ismms=0 and errstatus=1 ";
        DataSet ds = bll.GetList(where);
        string str = "";
        // A null dataset or one with no tables yields an empty string, so no options are rendered.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "";
        }
        if (string.IsNullOrEmpty(interfaceid))
        {
            // A null id becomes "" so the Equals call below cannot throw, and no option is then
            // preselected unless a row's id is empty.
            interfaceid = "";
        }
        foreach (DataRow item in ds.Tables[0].Rows)
        {
            if (interfaceid.Equals(item["interfaceid"].ToString()))
            {
                str += "<option value=\"" + item["interfaceid"].ToString() + "\" selected='selected'>" + item["interfaceName"].ToString() + "</option>";
            }
            else
            {
                str += "<option value=\"" + item["interfaceid"].ToString() + "\">" + item["interfaceName"].ToString() + "</option>";
            }
        }
        return str;
    }
}
