/*
 * Builds the HTML fragments for a user-detail page: `<option>` lists of customer groups and of
 * users, and a grid of interface checkboxes. Each method queries a BLL object, walks the returned
 * rows and HTML-encodes the names. An entry is marked selected or checked when its id matches the
 * value passed in or read from the request. `getInterface` reads the current user `u`, so it
 * depends on `Page_Load` having set it first.
 */
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using Common;
using Model;
using BLL;

public partial class _usershowFast : Common.Base
{
    /// <summary>
    /// 得到客户组选项
    /// </summary>
    public string getCustomGroup(int cusgroupid)
    {
        // Returns an empty string when the group list is null or empty; otherwise it returns one
        // option per group, in ascending custgroupid order.
        StringBuilder sb = new StringBuilder();
        CustgroupBLL cgBLL = new CustgroupBLL();
        List<Model.Custgroup> cgList = cgBLL.GetModelList(" 1=1 order by custgroupid asc");
        if (cgList != null && cgList.Count > 0)
        {
            foreach (Model.Custgroup model in cgList)
            {
                // With cusgroupid 3, only the group whose id is 3 gets selected="selected"; if no
                // id matches, no option is marked.
                if (model.custgroupid == cusgroupid)
                {
                    sb.Append("<option value=\"").Append(model.custgroupid).Append("\" selected=\"selected\">").Append(HttpUtility.HtmlEncode(model.custgroupname)).Append("</option>");
                }
                else
                {
                    sb.Append("<option value=\"").Append(model.custgroupid).Append("\">").Append(HttpUtility.HtmlEncode(model.custgroupname)).Append("</option>");
                }
            }
        }
        return sb.ToString();
    }
    /// <summary>
    /// 得到接口复选框
    /// </summary>
    public string getInterface(int interfacetype, int IsMms)
    {
        InterfaceBLL iBLL = new InterfaceBLL();
        // Starts as a single space, so a table with no rows yields " " rather than the "暂无接口"
        // text.
        string str = " ";
        string strWhere = " interfacetype=" + interfacetype + " and IsMms=" + IsMms;
        //查询单个业务员接口使用类型
        Model.config configinfo = getConfigInfo();
        // Limits the list to interfaces granted in tbl_right unless the current user is the admin
        // constant; the limit applies only when setuseagents is 1.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configinfo != null && configinfo.setuseagents == 1)
        {
            strWhere += " and InterfaceID in (select interfaceid from tbl_right where userid=" + u.userid + ") ";
        }
        DataSet ds = iBLL.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "暂无接口";
        }
        int requestUserId;
        // A missing or non-numeric userid leaves requestUserId at 0, and the lookup then runs for
        // userid 0.
        int.TryParse(Request["userid"], out requestUserId);
        List<userinterface> usInterfaceList = new UserBLL().GetInterfaceList(" userid=" + requestUserId);
        if (usInterfaceList == null)
        {
            usInterfaceList = new List<userinterface>();
        }

        int ist = 1;
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            bool isNotExists = false;
            // Ids are compared as strings; the flag becomes true when the requested user already
            // has this interface, which makes its checkbox checked.
            foreach (Model.userinterface model in usInterfaceList)
            {
                if (model.interfaceid + "" == dr["interfaceid"].ToString())
                {
                    isNotExists = true;
                }
            }

            if (isNotExists)
            {
                str = str + "<input name='interfaceid' type='checkbox' checked='checked' value=\"" + HttpUtility.HtmlAttributeEncode(dr["interfaceid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["interfaceName"].ToString()) + "&nbsp;&nbsp;";
            }
            else
            {
                str = str + "<input name='interfaceid' type='checkbox' value=\"" + HttpUtility.HtmlAttributeEncode(dr["interfaceid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["interfaceName"].ToString()) + "&nbsp;&nbsp;";
            }

            // ist starts at 1, so a line break follows the 5th, 10th, 15th checkbox and so on.
            if (ist % 5 == 0)
            {
                str += "<br />";
            }
            ist++;

        }

        return str;
    }

    /// <summary>
    /// 得到接口关系组名
    /// </summary>
    /// <param name="interfaceGroupId"></param>
    public string GetInterfaceGroupName(int interfaceGroupId)
    {
        BLL.UserBLL bll = new BLL.UserBLL();
        return bll.GetInterfaceGroupName(interfaceGroupId);
    }

    /// <summary>
    /// 业务员类型集合
    /// </summary>
    public string getUser(int usertype, int userid)
    {
        // Users of type 0 are listed along with those of the requested type.
        string strWhere = " (usertype=" + usertype + " or usertype=0) ";
        string str = "";
        UserBLL bll = new UserBLL();
        DataSet ds = bll.GetList(strWhere);
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无业务员</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            string us = dr["userid"].ToString();
            // Compares the id as text, so userid 42 matches a row whose userid reads "42".
            if (userid + "" == us)
            {
                str = str + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\" selected='selected'>" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }
            else
            {
                str = str + "<option value=\"" + HttpUtility.HtmlAttributeEncode(dr["userid"].ToString()) + "\">" + HttpUtility.HtmlEncode(dr["realname"].ToString()) + "</option>";
            }

        }
        return str;

    }
}
