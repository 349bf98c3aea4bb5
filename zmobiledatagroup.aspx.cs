/*
 * Shows the data groups in pages of 30 rows, optionally filtered by name, and deletes groups by
 * id. Page_Load runs only on the first request: it sends users without a session to session.aspx,
 * rejects users without right 102, runs the delete when action=del, then saves the HTML rows from
 * getList in ViewState. getList also sets RecordCount, pageStr and param for the markup to read.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Web;

using System.Text;
using Model;
using BLL;
using Common;
using System.Data.SqlClient;
public class _zmobiledatagroup : Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rows per page, passed to both GetPageList and PageShow.
    /// </summary>
    int pageSize = 30;
    int pageIndex = 1;

    public user u;

    private int recordCount = 0;

    private IDictionary map = new Dictionary<string, string>();
    private string _pageStr = "";
    private string _param;
    private string _zmobiledataGroupName = "";
    #region 数据字段

    public string param
    {
        get { return _param; }
        set { _param = value; }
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

    public String pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public IDictionary ParmMap
    {
        get { return map; }
        set { map = value; }
    }



    public string zmobiledataGroupName
    {
        get { return _zmobiledataGroupName; }
        set { _zmobiledataGroupName = value; }
    }
    #endregion
	protected new System.Web.Profile.DefaultProfile Profile
	{
		get
		{
			return (System.Web.Profile.DefaultProfile)Context.Profile;
		}
	}

	protected new ASP.global_asax ApplicationInstance
	{
		get
		{
			return (ASP.global_asax)Context.ApplicationInstance;
		}
	}
	protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object root = this.Session["userinfo"];
            if (root == null)
            {
                this.Server.Transfer("session.aspx");
                this.Response.End();
            }
            // Without right 102 the page writes an alert that redirects to Default.aspx, and
            // Response.End stops the rest of the load.
            if (!checkright(102))
            {
                StringBuilder sbe = new StringBuilder();
                sbe.Append("<script language='javascript' defer>");
                sbe.AppendFormat("alert('{0}');", "无访问权限");
                sbe.AppendFormat("location.href='{0}'", "Default.aspx");
                sbe.Append("</script>");
                this.Response.Write(sbe.ToString());
                this.Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)(Session["userinfo"]);
            string action = this.Request["action"];
            // A missing action becomes "" so the Equals call below cannot throw on null.
            if (string.IsNullOrEmpty(action)) { action = ""; }
            // The delete runs before getList, so the rows listed already leave out the deleted
            // groups.
            if (action.Equals("del")) { deleteInterfaceGroup();}
            this.ViewState["zmobiledataGroupList"] = getList();
        }
    }
    //批量删除
    public void deleteInterfaceGroup()
    {
        string interfaceGroupId = Request["interfaceGroupId"];
        if (!string.IsNullOrEmpty(interfaceGroupId))
        {
            // The ids arrive comma-separated and each one is deleted in turn. For "3,x,7",
            // Delete(3) and Delete(7) run and "x" is skipped because it fails IsNumber. A
            // duplicate such as "5,5" calls Delete(5) twice.
            string[] ids = interfaceGroupId.Split(",".ToCharArray());
            if (ids != null && ids.Length > 0)
            {
                foreach (string itro in ids)
                {
                    if (DataValidate.IsNumber(itro)) { delete(int.Parse(itro)); }
                }
            }
        }
    }
    private void delete(int interfaceGroupId)
    {
        ZmobiledataGroupBLL tempGroup = new ZmobiledataGroupBLL();
        tempGroup.Delete(interfaceGroupId);
    }


    public string getList()
    {
        string tempList = "";
        string strWhere = " 1=1 ";
        if (!string.IsNullOrEmpty(Request["zmobiledataGroupName"]))
        {
            zmobiledataGroupName = Request["zmobiledataGroupName"];
            // Single quotes are doubled before the name goes into the LIKE clause. The field holds
            // the raw request value so it can be shown again.
            strWhere += " and ( zgname like '%" + Request["zmobiledataGroupName"].Replace("'", "''") + "%' )";
        }

        int rowcount = 0;
        string fields = "*";
        string order = "order by id desc";
        ZmobiledataGroupBLL tempBll = new ZmobiledataGroupBLL();
        // The page number defaults to 1 when "page" is missing or cannot be converted.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.zmobiledatagroup> tempList2 = tempBll.GetPageList(pageSize, PageIndex, strWhere, fields, ref rowcount, order);
        RecordCount = rowcount;
        int currpage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "zmobiledataGroupName=" + zmobiledataGroupName + "&page=" + currpage;
        // Hides the separators of the query string. For name "a" and page 2,
        // "zmobiledataGroupName=a&page=2" becomes
        // "cylaniastr=zmobiledataGroupNamerw10alornenixpagerw102".
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");
        if (tempList2 != null && tempList2.Count > 0)
        {
            foreach (Model.zmobiledatagroup g in tempList2)
            {
                tempList = tempList + "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + g.id + "' />" + g.id + "</td><td>" + HttpUtility.HtmlEncode(g.zgname) + "</td>";
                tempList = tempList + "</TR>";
            }
        }
        else
        {
            // When no rows come back, one placeholder row spanning six columns is written.
            tempList = tempList + "<TR><td colspan='6' style='padding-left:5px;'>暂无数据分组</td></TR>";
        }
        // The pager gets the name filter URL-encoded, so the other page links keep the current
        // search.
        pageStr = MyPage.PageShow(pageSize,RecordCount, currpage, PageIndex, "zmobiledataGroupName=" + HttpUtility.UrlEncode(zmobiledataGroupName), "", "", "个数据分组");
        return tempList;
    }
}
