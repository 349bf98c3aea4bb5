/*
 * Serves the package-group list page: on the first (non-postback) request it requires a logged-in
 * session user and a permission check, optionally deletes the groups named in the request, and
 * then builds the table's HTML rows. The delete path checks every requested id for use before any
 * row is removed. getList reads the name filter and page number from the request, fetches a page
 * of groups and renders each one with a hidden detail row of its package relations. The rows go
 * into ViewState, while pageStr and param hold the pager HTML and the query text used by row
 * links.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Model;
using BLL;
using Common;

public partial class _programgroup : Common.Base
{
    /// <summary>
    /// Filled from Session["userinfo"] in Page_Load after the session and permission checks pass.
    /// </summary>
    public user u;
    /// <summary>
    /// Passed both to GetPageList and to the pager, so the fetched page size and the pager's page
    /// count come from this same value.
    /// </summary>
    private int pageSize = 20000;
    private int pageIndex = 1;

    private int recordCount = 0;

    /// <summary>
    /// Built in getList and appended to the relation and replace-group links of every row.
    /// </summary>
    private string _param;

    public string param
    {
        get { return _param; }
        set { _param = value; }
    }

    private IDictionary map = new Dictionary<string, string>();
    public int PageIndex
    {
        get { return this.pageIndex; }
        set { this.pageIndex = value; }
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
    /// 分页
    /// </summary>
    private string _pageStr = "";
    public string pageStr
    {
        get
        {
            return _pageStr;
        }
        set
        {
            _pageStr = value;
        }
    }
    public IDictionary ParmMap
    {
        get
        {
            return this.map;
        }
        set
        {
            this.map = value;
        }
    }
    private string _packageGroupName = "";
    public string packageGroupName
    {
        get
        {
            return _packageGroupName;
        }
        set
        {
            _packageGroupName = value;
        }
    }


    private string _remark = "";
    public string remark
    {
        get
        {
            return _remark;
        }
        set
        {
            _remark = value;
        }
    }

    /// <summary>
    /// Defaults to 0. It is passed to isRelationUsed during deletion and added to the pager query
    /// as IsMms.
    /// </summary>
    private int _IsMms = 0;

    public int IsMms
    {
        get { return _IsMms; }
        set { _IsMms = value; }
    }


    /// <summary>
    /// All work happens only when the request is not a postback. The order is session check,
    /// permission check, DataSecurity.ProcessRequest, then the optional delete, then the list
    /// build.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object uid = Session["userinfo"];
            if (uid == null)
            {
                // Server.Transfer hands the request to session.aspx, so nothing below runs for a
                // request without a session user.
                Server.Transfer("session.aspx"); Response.End();
            }
            // On failure, the response is a script that alerts and redirects to Default.aspx, and
            // Response.End stops the page before any data work.
            if (!checkright(3001))
            {
                var str = new StringBuilder();
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];

            string cmd = Request["action"];
            if (string.IsNullOrEmpty(cmd)) { cmd = ""; }
            // Only action=del triggers deletion. A missing action is turned into "" so that Equals
            // can be called on it.
            if (cmd.Equals("del"))
            {
                string ids = Request["packageGroupId"];
                string[] idsArray = ids.Split(",".ToCharArray());
                TblPackagegroupBLL bll = new TblPackagegroupBLL();
                if (idsArray != null && idsArray.Length > 0)
                {
                    // Every id is checked for use before deleteTblPackagegroup runs. The first id
                    // still in use writes an alert with history.back() and ends the response, so
                    // none of the groups is deleted. For "3,abc,5", "abc" fails IsNumber and is
                    // skipped.
                    foreach (string id in idsArray)
                    {
                        if (DataValidate.IsNumber(id))
                        {
                            if (bll.isRelationUsed(int.Parse(id), this.IsMms))
                            {
                                var str = new StringBuilder();
                                str.Append("<script language='javascript' defer>");
                                str.AppendFormat("alert('{0}');", "套餐组(套餐组ID:" + id + ")正在被使用，无法删除！");
                                str.Append("history.back();");
                                str.Append("</script>");
                                Response.Write(str.ToString());
                                Response.End();
                            }
                        }
                    }
                }
                // Reached only when no numeric id was reported as in use. It reads and splits
                // packageGroupId again on its own.
                deleteTblPackagegroup();
            }

            // The rendered row HTML is kept under the key PackagegroupList. On postbacks, getList
            // is not called again.
            ViewState["PackagegroupList"] = getList();
        }
    }

    /// <summary>
    /// An empty or missing packageGroupId does nothing. Non-numeric parts of the comma-separated
    /// list are skipped, and each remaining id goes through delete.
    /// </summary>
    public void deleteTblPackagegroup()
    {
        String package = Request["packageGroupId"];
        if (!string.IsNullOrEmpty(package))
        {
            /**
             *得到批量删除的情况
             **/
            string[] pacArray = package.Split(",".ToCharArray());
            if (pacArray != null && pacArray.Length > 0)
            {
                foreach (string i in pacArray)
                {
                    if (DataValidate.IsNumber(i))
                    {
                        delete(int.Parse(i));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Removes the group record first, then its package relations, then its user assignments, each
    /// through a separate BLL call.
    /// </summary>
    private void delete(int packageGroupId)
    {
        TblPackagegroupBLL bll = new TblPackagegroupBLL();
        bll.Delete(packageGroupId);
        bll.DeleteRelations(packageGroupId);
        bll.DeleteUser(packageGroupId);
    }

    public String getList()
    {
        // Starts with " 1=1 " so that each optional filter can be appended with a leading "and".
        string controls = " 1=1 ";
        
        
        if (!string.IsNullOrEmpty(Request["packageGroupName"]))
        {
            this.packageGroupName = Request["packageGroupName"];
            // Single quotes are doubled before the name goes into the LIKE pattern: O'Neil becomes
            // O''Neil. The raw value is also kept in packageGroupName for the pager and param.
            controls += " and ( packageGroupName like '%" + Request["packageGroupName"].Replace("'", "''") + "%'" + " )";
        }

        int totalcount = 0;
        String values = "*";
        string orders = "order by packageGroupId desc";
        TblPackagegroupBLL bll = new TblPackagegroupBLL();
        // StrToInt is given 1 as its fallback for the page number. The total row count comes back
        // through totalcount into RecordCount.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        var list = bll.GetPageList(pageSize, PageIndex, controls, values, out totalcount, orders);
        RecordCount = totalcount;
        // The same page value is parsed again, after a null-to-string conversion. This copy is the
        // one used in param and passed to the pager.
        int page = DataConverter.StrToInt(Common.StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "packageGroupName=" + HttpUtility.UrlEncode(packageGroupName) + "&page=" + page;
        // For the name abc on page 2, the first line gives "packageGroupName=abc&page=2", and this
        // line turns it into "cylaniastr=packageGroupNamerw10abclornenixpagerw102".
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");
        var str = new StringBuilder();
        if (list != null && list.Count > 0)
        {
            // Declared once per call and overwritten for every relation row.
            string coefficientType;
            foreach (var item in list)
            {               
                str.Append("<TR>");
                str.Append("<td style='padding-left:5px;'>");
                str.Append("<input type='checkbox' name='checkbox' value='").Append(item.packageGroupId).Append("' />").Append(item.packageGroupId);
                str.Append("</td>");
                str.Append("<td>");
                str.Append(HttpUtility.HtmlEncode(item.packageGroupName));
                str.Append("</td>");

                str.Append("<td>");
                str.Append(HttpUtility.HtmlEncode(item.remark));
                str.Append("</td>");
                str.Append("<td>");
                str.Append(HttpUtility.HtmlEncode(DataSecurity.HtmlDecode(item.userTips)));
                str.Append("</td>");
                str.Append("<td>");

                str.Append("<a href='programgroupedit.aspx?packageGroupId=").Append(item.packageGroupId).Append("'>编辑</a>");


                // param is HTML-attribute-encoded before it goes inside the onclick attribute. The
                // target URL then carries the list's filter and page along with the group id.
                str.Append(" | <a href='#' onclick='optRelationUrl(\"配置套餐\",\"programgroupRelation.aspx?packageGroupId=").Append(item.packageGroupId).Append("&").Append(HttpUtility.HtmlAttributeEncode(param)).Append("\");return false;'>配置套餐</a>");
                str.Append(" | <a href='#' onclick='showInterface(\"tr").Append(item.packageGroupId).Append("\");return false;'>查看套餐</a>");
                str.Append(" | <a href='#' onclick='opttranstoRelationUrl(\"替换用户套餐组\",\"programgrouptransRelation.aspx?action=tranto&packageGroupId=").Append(item.packageGroupId).Append("&").Append(HttpUtility.HtmlAttributeEncode(param)).Append("\");return false;'>替换用户套餐组</a>");

                str.Append("</td>");
                str.Append("</TR>");

                //将套餐组的信息显示在tr中
                str.Append("<TR id='tr").Append(item.packageGroupId).Append("' style='display:none;'>");
                // Spans six columns, as does the empty-list row below.
                str.Append("<td colspan='6' align='center'>");
                str.Append("<table align='center' style='width:80%'>");
                List<TblPackagerelation> relations = bll.GetRelationModelList(item.packageGroupId);
                if (relations != null && relations.Count > 0)
                {
                    str.Append("<thead>");
                    str.Append("<tr><th style='height:15px;'>套餐名称</th><th>类型</th><th>条数</th><th>金额</th><th>套餐说明</th></tr></thead><tbody>");
                    foreach (var relation in relations)
                    {
                        // The default text covers packagetype 0 and any value other than 1 or 2.
                        // Only 1 and 2 change it.
                        coefficientType = "短信";
                        if (relation.packagetype == 0)
                        {
                            coefficientType = "短信";
                        }
                        else if (relation.packagetype == 1)
                        {
                            coefficientType = "彩信";

                        }
                        else if (relation.packagetype == 2)
                        {
                            coefficientType = "语音";

                        }


                        str.Append("<TR>");
                        str.Append("<td style='height:15px;'>");
                        str.Append(HttpUtility.HtmlEncode(relation.packageinfo));
                        str.Append("</td>");
                        str.Append("<td>");
                        str.Append(coefficientType);
                        str.Append("</td>");
                        str.Append("<td>");
                        str.Append(relation.point);
                        str.Append("</td>");
                        str.Append("<td>");
                        str.Append(relation.money);
                        str.Append("</td>");
                        str.Append("<td>");
                        str.Append(HttpUtility.HtmlEncode(relation.packagedesc));
                        str.Append("</td>");
                        str.Append("</TR>");
                    }
                    str.Append("</tbody>");
                }
                else
                {
                    str.Append("<TR><td height='15'>暂无套餐</td></TR>");
                }
                str.Append("</table>");
                str.Append("</td></TR>");
            }
        }
        else
        {
            str.Append("<TR><td colspan='6' style='padding-left:5px;'>暂无套餐组</td></TR>");
        }
        // The pager receives the plain name filter and IsMms rather than the encoded param. Its
        // page links therefore carry packageGroupName and IsMms.
        pageStr = Common.MyPage.PageShow(pageSize, RecordCount, page, PageIndex, "packageGroupName=" + HttpUtility.UrlEncode(packageGroupName) + "&IsMms=" + IsMms, "", "", "个套餐组信息");
        return str.ToString();
    }

}
