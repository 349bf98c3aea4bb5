/*
 * Serves the number-depository admin page: on the first, non-postback request it requires a
 * logged-in session user and permission code 2113, then acts on the `action` query value, then
 * renders one page of filtered numbers as HTML table rows. An `action` of "area" writes a JSON
 * list of child regions and ends the response. Every other request, including "del" and the two
 * truncate actions, still falls through to `GetListHtml`. `GetListHtml` turns query values into a
 * SQL where-clause and a matching pager query string, fetches the page, and fills `PageStr` and
 * `RecordCount` for the markup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using Model;
using BLL;
using SQLServerDAL;
using Newtonsoft.Json;

/// <summary>
/// 描述：号码仓库信息管理
/// </summary>
public partial class numberdepository : Base
{
    #region 属性
    /// <summary>
    /// Set from the session in Page_Load before any action runs; delete reads its realname and
    /// userid to write the log entry.
    /// </summary>
    public Model.user u;
    

    /// <summary>
    /// One page size serves both the data query and the pager, so the page count and the rows shown
    /// stay consistent.
    /// </summary>
    private int _pageSize = 30;//默认页面大小
    private int _pageIndex = 1;//默认为第一页
    /// <summary>
    /// Filled by GetListHtml through MyPage.PageShow; it is empty until GetListHtml has run.
    /// </summary>
    private string _pageStr = "";//用于存储分页的HTML代码
    private int _recordCount = 0;//数据总数
    private IDictionary _parmmap = new Dictionary<string, string>();//参数列表

    /// <summary>
    /// 页码
    /// </summary>
    public int PageIndex
    {
        get { return _pageIndex; }
        set
        {
            this._pageIndex = value;
        }
    }
    //数据总数
    public int RecordCount
    {
        get { return _recordCount; }
        set { this._recordCount = value; }
    }

    //分页代码
    public string PageStr
    {
        get { return _pageStr; }
        set { this._pageStr = value; }
    }

    /// <summary>
    /// 列表参数(传递采用GET方式传递)
    /// </summary>
    public IDictionary ParmMap
    {
        get { return _parmmap; }
        set
        {
            this._parmmap = value;
        }
    }
    #endregion
    #region 页面加载
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Everything below runs only on the initial request; postbacks skip the permission
            // check, the actions and the list rebuild.
            object user = Session["userinfo"];

            if (user == null)
            {
                Server.Transfer("session.aspx");//无访问权限我使用的是转移
                Response.End();
            }
            // Without permission code 2113, an alert script is written that sends the browser to
            // Default.aspx, and the response ends before any action runs.
            if (!checkright(2113))
            {
                StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            this.u = (Model.user)Session["userinfo"];
            
            string action = Request["action"];

            // A missing action is turned into an empty string so the Equals checks below can run
            // without a null check and simply match nothing.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // After a delete the code does not return, so the same response goes on to render the
            // refreshed list.
            if (action.Equals("del"))
            {
                //删除
                delete(int.Parse(Request["id"]));
            }

            if (action.Equals("area"))
            {
                // int.Parse throws if the city value is missing or not numeric, unlike the
                // SafeInt32 conversions used for the list filters.
                int cityId = int.Parse(Request["city"]);
                GetCities(cityId);
            }
            if (action.Equals("truncateData"))
            {
                NumberDepositoryBLL bll = new NumberDepositoryBLL();
                // After either truncate, execution falls through to GetListHtml, which then
                // renders the empty-table branch.
                bll.UpdateSql("truncate table ml_numberdepository");
            }
            if (action.Equals("truncateArea"))
            {
                NumberDepositoryBLL bll = new NumberDepositoryBLL();
                bll.UpdateSql("truncate table ml_numbercity");
            }
           
   
            // The rendered rows are kept in ViewState under "list"; this line is reached only if
            // no earlier branch ended the response.
            ViewState["list"] = GetListHtml();
        }
    }
    #endregion

    #region 获取下一级省市区域列表
    private void GetCities(int city)
    {
        NumberCityBLL bll=new NumberCityBLL();
        // Fetches the regions whose ParentId equals the given id; for example, city=5 returns the
        // direct children of region 5 as a JSON array.
        List<NumberCity> list = bll.GetModelList("ParentId="+city);
        Response.Write(JsonConvert.SerializeObject(list));
        // Ending here stops Page_Load before the list HTML is built, so the response body holds
        // only the JSON.
        Response.End();
    }
    #endregion

    /// <summary>
    /// 删除一条数据
    /// </summary>
    public void delete(int id)
    {
        // The record is loaded before it is deleted so that its Mobile value is still available
        // for the log text.
        NumberDepository number=new NumberDepositoryDao().GetModel(id);
        NumberDepositoryBLL bll = new NumberDepositoryBLL();
        bll.Delete(id);

        //begin 记录一次操作日志
        Model.Log modellog = new Model.Log();
        modellog.ip = Common.Utils.GetIp();
        modellog.content = u.realname + "删除号码库内" + number.Mobile+ "成功";
        modellog.userid = u.userid;
        BLL.LogBLL bllog = new BLL.LogBLL();
        bllog.Add(modellog);
        //end 记录一次操作日志
    }
    // 显示号码列表
    public string GetListHtml()
    {
        int recordCount = 0;
        string strTemp = "";
        // Starting from "1=1" lets every filter be appended as " And ...", whether or not an
        // earlier filter was added.
        string strWhere = " 1=1";

        string pageUrlParam = "";

        string keyword = Request["keyword"];
        string columnName = Request["columnName"];
        int city = Common.DataConverter.SafeInt32(Request["city"]);
        int area = Common.DataConverter.SafeInt32(Request["area"]);
        int park = Common.DataConverter.SafeInt32(Request["park"]);
        int age1 = Common.DataConverter.SafeInt32(Request["age1"]);
        int age2 = Common.DataConverter.SafeInt32(Request["age2"]);
        int amount1 = Common.DataConverter.SafeInt32(Request["amount1"]);
        int amount2 = Common.DataConverter.SafeInt32(Request["amount2"]);
        int isp = Common.DataConverter.SafeInt32(Request["isp"]);
        int sex = Common.DataConverter.SafeInt32(Request["sex"]);

        
        // Each filter with a value of 0 or less is left out. Each one that applies also goes into
        // pageUrlParam so pager links keep the same filter.
        if (city > 0)
        {
            strWhere = strWhere + " And city=" + city + "";
            pageUrlParam = pageUrlParam + "&city=" + city + "";
        }
        if (area > 0)
        {
            strWhere = strWhere + " And area=" + area + "";
            pageUrlParam = pageUrlParam + "&area=" + area + "";
        }
        if (park > 0)
        {
            strWhere = strWhere + " And park=" + park + "";
            pageUrlParam = pageUrlParam + "&park=" + park + "";
        }
        // The age range applies only when age2 is positive, with age1 as the lower bound; age1
        // alone is ignored. For example, age1=20&age2=30 adds "And (age>=20 and age<=30)" and
        // "&age1=20&age2=30".
        if (age2 > 0)
        {
            strWhere = strWhere + " And (age>=" + age1 + " and age<=" + age2 + ")";
            pageUrlParam = pageUrlParam + "&age1=" + age1 + "&age2=" + age2;
        }
        if (sex > 0)
        {
            strWhere = strWhere + " And sex=" + sex + "";
            pageUrlParam = pageUrlParam + "&sex=" + sex + "";
        }
        // The amount range follows the same rule as age: amount2 must be positive, and amount1 is
        // used as the lower bound.
        if (amount2 > 0)
        {
            strWhere = strWhere + " And (amount>=" + amount1 + " and amount<=" + amount2 + ")";
            pageUrlParam = pageUrlParam + "&amount1=" + amount1 + "&amount2=" + amount2;
        }
        if (isp > 0)
        {
            strWhere = strWhere + " And isp=" + isp + "";
            pageUrlParam = pageUrlParam + "&isp=" + isp + "";
        }

        // The column name must look like a plain identifier, such as Mobile or Ext_1, before it is
        // put into the SQL text.
        if (!String.IsNullOrEmpty(keyword) && !string.IsNullOrEmpty(columnName) && Regex.IsMatch(columnName, "^[A-Za-z_][A-Za-z0-9_]*$"))
        {
            // Single quotes in the keyword are doubled: O'Neil becomes like '%O''Neil%'. The raw
            // values are URL-encoded for the pager links.
            strWhere = strWhere + " And " + columnName + " like '%" + keyword.Replace("'", "''") + "%'";
            pageUrlParam = pageUrlParam + "&columnName=" + Server.UrlEncode(columnName);
            pageUrlParam = pageUrlParam + "&keyword=" + Server.UrlEncode(keyword);
        }


        string field = @"*";

        string orderby = @"order by id desc";
        NumberDepositoryBLL bll = new NumberDepositoryBLL();
        NumberCityBLL cityBll = new NumberCityBLL();
        // A missing or non-numeric page value falls back to page 1.
        this.PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);

        // recordCount comes back as the total number of matching rows across all pages, not just
        // this page, and it drives the pager.
        List<NumberDepository> deList = bll.GetPageList(_pageSize, this.PageIndex, strWhere, field, out recordCount, orderby);
        int colspan = 0;
        if ((deList != null) && (deList.Count > 0))
        {
            #region 当前页数据初始化列表
            foreach (var datarow in deList)
            {
                #region 定义临时变量
                string opname = "";
                // Isp values 1–3 map to the operator names; any other value leaves the cell blank.
                // Sex values 0–2 are handled the same way.
                switch (datarow.Isp)
                {
                    case 1:
                        opname = "移动";
                        break;
                    case 2:
                        opname = "联通";
                        break;
                    case 3:
                        opname = "电信";
                        break;
                    
                }
                string sexname = "";
                switch (datarow.Sex)
                {
                    case 0:
                        sexname = "未知";
                        break;
                    case 1:
                        sexname = "男性";
                        break;
                    case 2:
                        sexname = "女性";
                        break;

                }
                // City, area and park each need a separate lookup in the region table for every
                // row; a missing region shows as an empty cell.
                var cityModel = cityBll.GetModel(datarow.City);
                var areaModel = cityBll.GetModel(datarow.Area);
                var parkModel = cityBll.GetModel(datarow.Park);
                string cityname = cityModel != null ? cityModel.Name : "";
                string areaname = areaModel != null ? areaModel.Name : "";
                string parkname = parkModel != null ? parkModel.Name : "";
                #endregion
                // Free-text fields are HTML-encoded. Numbers and the fixed operator and sex labels
                // are written as they are.
                strTemp = strTemp + @"<tr><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(datarow.Mobile) + @"</td><td>" + HttpUtility.HtmlEncode(cityname) + "</td><td>" + HttpUtility.HtmlEncode(areaname) + "</td><td>" + HttpUtility.HtmlEncode(parkname) + "</td>" +
                    "<td>" + datarow.Amount + "</td><td>" + opname + "</td><td>" + HttpUtility.HtmlEncode(datarow.Address) + "</td><td>" + sexname + "</td><td>" + datarow.Age + "</td><td>" + HttpUtility.HtmlEncode(datarow.Prefix) + "</td>";

                FieldMappingBLL fieldBll=new FieldMappingBLL();
                // The enabled field mappings are read again for each data row. Each mapping named
                // Ext1 through Ext10 adds that Ext column, in the table's row order; other names
                // add no cell.
                DataTable table = fieldBll.GetList("isenable=1").Tables[0];
                foreach (DataRow dr in table.Rows)
                {
                    if (dr["Name"].ToString() == "Ext1")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext1) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext2")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext2) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext3")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext3) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext4")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext4) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext5")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext5) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext6")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext6) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext7")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext7) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext8")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext8) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext9")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext9) + "</td>";
                    }
                    if (dr["Name"].ToString() == "Ext10")
                    {
                        strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(datarow.Ext10) + "</td>";
                    }
                    colspan++;
                }

                //input按钮加上栏目ID
                strTemp = strTemp + "<td>";
                
                // The row id is passed to the page script function del; returning false keeps the
                // browser from following href='#'.
                strTemp = strTemp + "<a onclick='del(" + datarow.Id + ");return false;' href='#'>删除</a>  ";
                

                strTemp = strTemp + "</td></tr>";
            }
            #endregion
        }
        else
        {
            // With no rows on this page, a single placeholder row is written instead.
            strTemp = strTemp + "<tr><td colspan='"+10+colspan+"' style='padding-left:5px;'>暂无号码</td></TR>";
        }

        this.RecordCount = recordCount;
        // Page is read a second time with the same default of 1, and the pager receives it
        // together with pageUrlParam, so its links carry the active filters.
        int currentPage = Common.DataConverter.StrToInt(Common.StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"]), 1);
        this.PageStr = Common.MyPage.PageShow(_pageSize, this.RecordCount, currentPage, this.PageIndex, pageUrlParam, "", "", "个号码");

        return strTemp;
    }
    
}
