/*
 * On the first load, the page checks the session and a permission right, then builds HTML table
 * rows for one page of field-mapping records plus a pager string. getList reads the requested page
 * number, fetches 30 records ordered by id descending through FieldMappingBLL, and stores the row
 * markup in ViewState. RecordCount and PageStr hold the paging data.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Model;
using BLL;
using Common;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public partial class numberfield : Common.Base
{
    /// <summary>
    /// Set only on the first, non-postback load from Session["userinfo"], so it stays null on
    /// postbacks.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Passed both to the data query and to the pager, so the two agree on how many rows a page
    /// holds.
    /// </summary>
    protected int _pageSize = 30;
    protected int _pageIndex = 1;
    protected string _pageStr = "";
    protected IDictionary _parmmap = new Dictionary<string, string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Checks and list building run only on the initial request; postbacks reuse what ViewState
        // already holds.
        if (!IsPostBack)
        {
            object obj = Session["userinfo"];
            if (obj == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // Without right 2113, the response is a script that alerts and redirects to
            // Default.aspx, then output ends.
            if (!checkright(2113))
            {
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append("<script language='javascript' defer>");
                strBuilder.AppendFormat("alert('{0}');", "无访问权限");
                strBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
                strBuilder.Append("</script>");
                Response.Write(strBuilder.ToString());
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
           u = (Model.user)Session["userinfo"];
            // Kept in ViewState so the row markup survives postbacks without requerying.
            ViewState["list"] = getList();
        }
    }
    #region 属性区
    public int PageIndex
    {
        set { _pageIndex = value; }
        get { return _pageIndex; }
    }
    int _recordCount = 0;
    public int RecordCount
    {
        set { _recordCount = value; }
        get { return _recordCount; }
    }
    public string PageStr
    {
        set { _pageStr = value; }
        get { return _pageStr; }
    }
    public IDictionary ParmMap
    {
        set { _parmmap = value; }
        get { return _parmmap; }
    }

 
    #endregion

    public string getList()
    {
        int iCount;
        string str = "";
        // An always-true condition, so no records are filtered out.
        string prefix = " 1=1";
        string proj = "*";
        string tail = "order by id desc";
        FieldMappingBLL bll = new FieldMappingBLL();
        // A missing or non-numeric "page" value falls back to 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.FieldMapping> RoListPage = bll.GetPageList(_pageSize, PageIndex, prefix, proj, out iCount, tail);
        if (RoListPage != null && RoListPage.Count > 0)
        {
            foreach (Model.FieldMapping setting in RoListPage)
            {
                str += "<tr>";
                str += "<td style='padding-left:5px;'>" + setting.IsEnable + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(setting.Name) + "</td>";
                str += "<td>" + HttpUtility.HtmlEncode(setting.CNName) + "</td>";
                str += "<td>" + "<a href='numberfieldedit.aspx?id=" + setting.Id + "'>修改</a>  " + "" + "</td>";
                str += "</tr>" + "\n";
            }
        }
        else
        {
            str += "<tr><td colspan='9' style='padding-left:5px;'>暂无城市</td></TR>";
        }
        // iCount is the total record count reported by GetPageList, which the pager needs.
        RecordCount = iCount;
        int curpage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);

        PageStr = MyPage.PageShow(_pageSize, RecordCount, curpage, PageIndex, "", "", "", "个城市");
        return str;
    }





}
