/*
 * Builds the customer choice list as HTML table rows on the first request and keeps it in
 * ViewState under "userList". Page_Load sends visitors without a session user to session.aspx,
 * then loads that user into u. Only after that does it call getList, which reads u's type and id.
 * getList narrows the customer query by the user's role, fetches one page through UserBLL, and
 * renders one checkbox row per customer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Common;
using BLL;
using Model;
/// <summary>
///客户选择列表
/// </summary>
public partial class _selectuser : Base
{
    /// <summary>
    /// With 1000 rows per page, one page normally holds the whole list.
    /// </summary>
    private int pageSize = 1000;//每页行数
    private int pageIndex = 1;//页码
    //搜索条件
    public user u;
    private int recordCount;//总记录数
    private IDictionary map = new Dictionary<string, string>();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip this block and rely on the rows already kept in ViewState.
        if (!IsPostBack)
        {
            //判断是否登陆
            if (Session["userinfo"] == null)
            {
                // Without a logged-in user, the request is handed to session.aspx before u is
                // read.
                Server.Transfer("session.aspx"); Response.End();
            }
            DataSecurity.ProcessRequest();
            // u must be assigned before getList runs, because getList reads u.usertype and
            // u.userid.
            u = (user)Session["userinfo"];
            ViewState["userList"] = getList();
        }
    }


    public int PageIndex
    {
        get
        {
            return pageIndex;
        }
        set
        {
            pageIndex = value;
        }
    }
    /// <summary>
    /// 总记录数
    /// </summary>
    public int RecordCount
    {
        get
        {
            return recordCount;
        }
        set
        {
            recordCount = value;
        }
    }

    /// <summary>
    /// 页码连接数据
    /// </summary>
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
            return map;
        }
        set
        {
            map = value;
        }
    }

    private string _pageStr = "";//页码
    /// <summary>
    /// 获取列表
    /// </summary>
    /// <returns></returns>
    public string getList()
    {
        string _userlist = "";
        // Base filter is non-deleted users whose parentuserid is nonzero; role rules below are
        // appended with " and ".
        string strWhere = " 1=1 and isdelete=0 and parentuserid<>0 ";
        //业务员
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else
        if (u.usertype == UserType.finance)
        {
            //不限                       
        }
        else
        if (u.usertype == UserType.service)
        {
            strWhere += " and userid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else
        if (u.usertype == UserType.manager)
        {
            strWhere += " and userid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }
        int totalCount = 0;
        string strFields = "*";
        string oder = "order by userid desc";
        UserBLL bll = new UserBLL();
        // Page number comes from the "page" query value, with 1 as the fallback.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List< user> ulist = bll.GetPageList(pageSize, this.PageIndex, strWhere, strFields, out totalCount, oder);
        if (ulist != null && ulist.Count > 0)
        {     
            foreach (user ui in ulist)
            {
                // Name and company are HTML-encoded, and the id is attribute-encoded, so each
                // customer is one checkbox row.
                _userlist += "<TR><td style='padding-left:5px;'><input type='checkbox' id='userid' name='userid' value='" + HttpUtility.HtmlAttributeEncode(Convert.ToString(ui.userid)) + "' />" + HttpUtility.HtmlEncode(ui.realname)+"</td><td>" + HttpUtility.HtmlEncode(ui.company) + "</td></TR>";
            }
        }
        else
        {
            // A null or empty result gives one two-column row saying there are no customers.
            _userlist += "<TR><td colspan='2' style='padding-left:5px;'>暂无客户</td></TR>";
        }
        return _userlist;
    }
}
