/*
 * Serves the contact-group page for the signed-in user and only does work on the first,
 * non-postback request. Without a user in session it hands off to the sign-in page. Otherwise it
 * runs the requested add or delete action and then builds the user's group list as HTML markup
 * kept in ViewState. A successful or failed add writes an alert script and ends the response, so
 * the list is only built after a delete or a plain view.
 */
using BLL;
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class _group : Common.Base, IRequiresSessionState
{
    /// <summary>
    /// Set in Page_Load from the session before add, deletegroup or getList run, and all three read
    /// userid from it.
    /// </summary>
    public Model.user u;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!base.IsPostBack)
        {
            object session = Session["userinfo"];
            if (session == null)
            {
                // Transfers before any action runs, so the remaining steps are not reached without
                // a session user.
                Server.Transfer("sessionin.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                // Defaulting to an empty string lets the case-sensitive Equals checks below run
                // without a null check.
                action = "";
            }
            if (action.Equals("del"))
            {
                deletegroup(int.Parse(Request["groupid"]));
            }
            else if (action.Equals("add"))
            {
                add();
            }
            string groupid = Request["groupid"];
            if(string.IsNullOrEmpty(groupid))
            {
                groupid = "";
            }
            // Built after the action so that a deleted group no longer appears in the list.
            ViewState["groupList"] = getList(groupid);
        }
    }

    #region 属性成员

    // 每页记录数……
    private int pageSize = Common.CommonsParamatersHelper.SMS_WEB_PAGES_PAGES10000S;

    private int pageIndex = 1;
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }

    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }

    private IDictionary map = new Dictionary<string, string>();
    public IDictionary ParmMap
    {
        get
        {
            return map;
        }
        set
        {
            map = value;
        }
    }
    #endregion
    public void add()
    {
        Model.Group model = new Model.Group();
        model.groupname = Request["groupname"];
        model.userid = u.userid;
        BLL.GroupBLL bll = new GroupBLL();
        int status = bll.Add(model);
        // Only -1 is treated as failure; any other status counts as success and is logged as such.
        if (status == -1)
        {
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加建立群组失败";
            log.userid = u.userid;
            BLL.LogBLL tbll = new BLL.LogBLL();
            tbll.Add(log);
            Response.Write("<script type='text/javascript'>alert('添加建立群组失败');history.go(-1);</script>");
            Response.End();
            return;
        }
        Model.Log modelLog = new Model.Log();
        modelLog.ip = Utils.GetIp();
        modelLog.content = "添加建立群组成功";
        modelLog.userid = u.userid;
        BLL.LogBLL bllLog = new BLL.LogBLL();
        bllLog.Add(modelLog);
        // Redirecting to group.aspx without the action parameter reloads the list and drops the
        // add request from the address.
        Response.Write("<script language=\"javascript\" type=\"text/javascript\">alert('添加建立群组成功！');location='group.aspx'</script>");
        Response.End();
    }
    public void deletegroup(int groupid)
    {
        int totalCount = 0;
        // Filtering on both userid and groupid means a row is found only if the current user owns
        // that group.
        string condition = " 1=1  and ( userid=" + u.userid + " ) and ( groupid=" + groupid + " )";
        List<Model.Group> owned = new BLL.GroupBLL().GetPageList(pageSize, 1, condition, "*", out totalCount, "order by groupid desc");
        // If the group is not found it returns silently, with no log entry and no delete.
        if (owned == null || owned.Count == 0)
        {
            return;
        }
        Model.Log log = new Model.Log();
        log.ip = Common.Utils.GetIp();
        log.content = "删除通讯组(" + groupid + ")";
        log.userid = u.userid;
        BLL.LogBLL tbll = new BLL.LogBLL();
        // The log entry is written before the delete call.
        tbll.Add(log);
        BLL.GroupBLL bll = new GroupBLL();
        bll.Delete(groupid);
    }
    public string getList(string groupid)
    {
        string th = "";
        string condition = " 1=1 ";
        int totalCount = 0;
        condition = condition + " and ( userid=" + u.userid + " )";
        string filedOrder = "*";
        string orderby = "order by groupid desc";
        BLL.GroupBLL bll = new BLL.GroupBLL();
        // The page number is read from the "page" parameter, with 1 passed to the converter as the
        // default.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        List<Model.Group> uList = bll.GetPageList(pageSize, PageIndex, condition, filedOrder, out totalCount, orderby);
        th = th + "<TABLE style='border:1px solid #cccccc;' border='0' ><TBODY>";
        th = th + "<TR><td colspan='2' style='line-height:17px;'>";

        th = th + "<script type='text/javascript'>";
        th = th + "d = new dTree('d');";
        // Root tree node with id 0 and parent -1; each group below is added under parent 0.
        th = th + "d.add(0,-1,' 通讯录组');";
        if (uList != null && uList.Count > 0)
        {
            foreach (Model.Group model in uList)
            {
                // The name is HTML-encoded and then JavaScript-string-encoded because it sits in a
                // single-quoted script literal whose output document.write puts into the page.
                // Each node links to the customer list, this page's delete action and the send
                // page, using the group id.
                th = th + "d.add(" + model.groupid + ",0,'" + HttpUtility.JavaScriptStringEncode(HttpUtility.HtmlEncode(model.groupname)) + "','customer.aspx?groupid=" + model.groupid + "','group.aspx?action=del&groupid=" + model.groupid + "','send.aspx?action=group&groupid=" + model.groupid + "','','rightFrame','groupFrame','mainFrame');";
            }
        }
        else
        {
            th = th + "d.add(11,9,'暂无通讯录组');";
        }
        th = th + "document.write(d);";
        th = th + "</script></td></tr>";
        // Posts the groupname field back to this page with action=add, where add() reads it.
        th = th + "<TR id='form' style='border-bottom: none;'><form method=\"post\" onsubmit='return subCheck()' action=\"group.aspx?action=add\" name=\"groupForm\" id=\"groupForm\"><td><input type='text' name='groupname' value='' id='groupname' maxlength='25' minLength='1' nullable='false' errMsg='建立群组' valueType='STRING'></td>";
        th = th + "<td><input name=\"btnAdd\" ID=\"btnAdd\" type=\"submit\" value=\"添加\" /></td></form></TR>";
        th = th + "</TBODY></TABLE>";

        return th;
    }
}
