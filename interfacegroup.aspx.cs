/*
 * Renders the paged list of channel groups for one message kind (SMS or MMS, from IsMms) and
 * handles batch deletion of groups. Page_Load gates the request on the session user and a
 * permission check, deletes the requested groups when the action is "del", and then calls getList.
 * getList builds the WHERE clause, fetches one page through InterfaceGroupBLL and returns
 * table-row HTML that is kept in ViewState. As a side effect, getList also sets pageStr and param,
 * which the markup reads afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;
using Common;
using BLL;
using System.Text;

public partial class _interfacegroup : Base
{
    //会话用户对象
    public user u;
    //每页显示记录 
    private int pageSize = 30;
    //当前页
    private int pageIndex = 1;
    //记录总数
    private int recordCount;
    //查询条件参数
    private System.Collections.IDictionary map = new Dictionary<string, string>();
    //分页HTML代码
    private string _pageStr = "";

    /// <summary>
    /// Holds the name filter echoed back from the request so that paging links and the encoded
    /// param keep the search term.
    /// </summary>
    private string _interfaceGroupName = ""; //通道组名
    private string _remark = "";  //备注
    private string _param;
    private int _IsMms;
    //构造函数
    public _interfacegroup()
    {
    }

    /// <summary>
    /// All the work happens only on the first GET; a postback neither re-checks the session nor
    /// rebuilds the list.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {

            //判断是否登陆，未登陆！跳转到session.aspx
            //获取用户信息
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");
                Response.End();
            }
            // If the user lacks the right, a script alert plus a redirect to Default.aspx is
            // written, and Response.End stops the page before any data is read.
            if (!checkright(88))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }
            //数据安全过滤
            DataSecurity.ProcessRequest();
            // u must be assigned before getList runs, because the WHERE clause reads u.userid.
            u = (user)Session["userinfo"];

            string action = Request["action"];

            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            // IsMms selects between SMS rows (0) and MMS rows, and it is carried into every
            // generated link so the edit and relation pages stay on the same kind.
            IsMms = int.Parse(Request["IsMms"].ToString());
            if (action.Equals("del"))
            {
                #region del
                //删除通道组
                string interfaceGroupId = Request["interfaceGroupId"];
                string[] idss = interfaceGroupId.Split(",".ToCharArray());
                InterfaceGroupBLL bll = new InterfaceGroupBLL();

                if (idss != null && idss.Length > 0)
                {
                    foreach (string s in idss)
                    {
                        if (DataValidate.IsNumber(s))
                        {
                            // Every id is checked before anything is deleted. When one group is
                            // still in use, Response.End aborts the whole request, so none of the
                            // listed groups are removed, not even those that passed the check.
                            if (bll.isRelationUsed(int.Parse(s), IsMms))
                            {
                                StringBuilder builder = new StringBuilder();
                                builder.Append("<script language='javascript' defer>");
                                builder.AppendFormat("alert('{0}');", "通道组(通道组ID:" + s + ")正在被使用，无法删除！");
                                builder.Append("history.back();");
                                builder.Append("</script>");
                                Response.Write(builder.ToString());
                                Response.End();
                            }
                        }
                    }
                }


                // Reached only when no listed id was in use; it re-reads interfaceGroupId from the
                // request rather than reusing idss.
                deleteInterfaceGroup();
                #endregion
            }
            // The list is rebuilt after a delete, so the rendered rows already exclude the removed
            // groups.
            ViewState["interfaceGroupList"] = getList();
        }
    }
    /// <summary>
    /// 删除通道组
    /// </summary>
    public void deleteInterfaceGroup()
    {
        // Non-numeric entries in the comma-separated id list are skipped silently, and an empty
        // value deletes nothing.
        string interfaceGroupId = Request["interfaceGroupId"];
        if (!string.IsNullOrEmpty(interfaceGroupId))
        {
            string[] idss = interfaceGroupId.Split(",".ToCharArray());
            if (idss != null && idss.Length > 0)
            {
                foreach (string s in idss)
                {
                    if (DataValidate.IsNumber(s))
                    {
                        delete(int.Parse(s));
                    }
                }
            }
        }
    }
    /// <summary>
    /// 删除通道组
    /// </summary>
    private void delete(int interfaceGroupId)
    {
        // The group row is deleted first and its channel relations afterwards, so a failure
        // between the two calls leaves orphaned relations rather than a group with missing links.
        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        bll.Delete(interfaceGroupId);
        //级联删除通道关联
        bll.DeleteRelations(interfaceGroupId);
    }
    /// <summary>
    /// 通道组列表
    /// </summary>
    /// <returns>列表数据html</returns>
    public string getList()
    {
        string strTemp = "";
        string strWhere;

        // The base filter always restricts to the current message kind, and the other conditions
        // are appended with "and".
        strWhere = " 1=1 and IsMms=" + IsMms;
        config configInfo = getConfigInfo();
        // Non-admin users are limited to groups granted to them in tbl_right, but only when the
        // config flag setuseagents is 1. When configInfo is null or the flag differs, they see
        // every group.
        if (u.userid != CommonsParamatersHelper.SMS_SYS_USER_ADMINS && configInfo != null && configInfo.setuseagents == 1)
        {
            strWhere += " and interfaceGroupId in (select interfacegroupid from tbl_right where userid=" + u.userid + ") ";
        }

        if (!string.IsNullOrEmpty(Request["interfaceGroupName"]))
        {
            interfaceGroupName = Request["interfaceGroupName"];
            // Single quotes in the search term are doubled so the term stays inside the LIKE
            // string literal; the value is matched as a substring.
            strWhere = strWhere + " and ( interfaceGroupName like '%" + Request["interfaceGroupName"].Replace("'", "''") + "%' )";
        }
        string FieldKey = "*";
        string Sort = "order by interfaceGroupId desc";

        InterfaceGroupBLL bll = new InterfaceGroupBLL();
        // A missing or non-numeric page value falls back to page 1.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        // recordCount is filled through the out parameter with the total across all pages, not the
        // size of this page.
        List<InterfaceGroup> list = bll.GetPageList(pageSize, PageIndex, strWhere, FieldKey, out recordCount, Sort);
        RecordCount = recordCount;

        //增加当前页 2010-11-21
        int currPage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        param = "interfaceGroupName=" + HttpUtility.UrlEncode(interfaceGroupName) + "&page=" + currPage;
        // Turns the query string into a single value by substituting every "=" and "&". For
        // example, "interfaceGroupName=ab&page=2" becomes
        // "cylaniastr=interfaceGroupNamerw10ablornenixpagerw102".
        param = "cylaniastr=" + param.Replace("=", "rw10").Replace("&", "lornenix");
        if (list != null && list.Count > 0)
        {
            foreach (InterfaceGroup model in list)
            {
                //输出列表循环体
                strTemp = strTemp + "<TR><td style='padding-left:5px;'><input type='checkbox' name='checkbox' value='" + model.interfaceGroupID + "' />" + model.interfaceGroupID + "</td><td>" + HttpUtility.HtmlEncode(model.interfaceGroupName) + "</td>";

                if (IsMms == 0)
                {
                    strTemp = strTemp + "<td>" + model.SmsLength + "</td>";
                }
                strTemp = strTemp + "<td>" + HttpUtility.HtmlEncode(model.remark) + "</td><td>" + HttpUtility.HtmlEncode(DataSecurity.HtmlDecode(model.UserTips)) + "</td>";
                // param is JavaScript-string-encoded and then attribute-encoded because it sits
                // inside a JS string inside an onclick attribute; the group id and IsMms are
                // integers and go in unencoded.
                strTemp = strTemp + "<td><a href='interfacegroupedit.aspx?IsMms=" + IsMms + "&interfaceGroupId=" + model.interfaceGroupID + "'>编辑</a> | <a href='#' onclick='optRelationUrl(\"配置通道\",\"interfacegroupRelation.aspx?IsMms=" + IsMms + "&interfaceGroupId=" + model.interfaceGroupID + "&" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(param)) + "\");return false;'>配置通道</a> | <a href='#' onclick='showInterface(\"tr" + model.interfaceGroupID + "\");return false;'>查看通道</a> | <a href='#' onclick='opttranstoRelationUrl(\"替换用户通道组\",\"interfacegrouptransRelation.aspx?action=tranto&IsMms=" + IsMms + "&interfaceGroupId=" + model.interfaceGroupID + "&" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(param)) + "\");return false;'>替换用户通道组</a></td>";
                
                strTemp += "</TR>";

                // Each group produces a second, hidden row whose id "tr" plus the group id is what
                // showInterface toggles to reveal its channels; colspan 6 spans the widest layout.
                strTemp += "<TR id='tr" + model.interfaceGroupID + "' style='display:none;'><td colspan='6' align='center'>";
                strTemp += "<table align='center' style='width:80%'>";
                // One relation query runs per group on the page, so a full page of 30 groups
                // issues 30 extra lookups.
                List<InterfaceRelation> lists = bll.GetRelationModelList(model.interfaceGroupID);
                if (lists != null && lists.Count > 0)
                {

                    strTemp += "<thead><tr><th style='height:15px;'>通道名称</th><th>类型</th><th>状态</th></tr></thead><tbody>";
                    foreach (InterfaceRelation r in lists)
                    {
                        strTemp += "<TR><td style='height:15px;'>" + HttpUtility.HtmlEncode(r.interfaceName) + "</td>";
                        string errStatus = "";
                        // Status 1 shows green and 2 yellow. Status 3 shows black, and 0, 4, 5 and
                        // 9 through 14 show red with a text suffix. Any other value leaves the
                        // status cell empty.
                        if (r.Errstatus == 2)
                        {
                            errStatus = "<img src='images/yellow.gif' border='0'alt='余额告警'title='余额告警' height='16' width='16' />";
                        }
                        else if (r.Errstatus == 1)
                        {
                            errStatus = "<img src='images/green.gif' border='0' alt='正常'title='正常' height='16' width='16' />";
                        }
                        else if (r.Errstatus == 3)
                        {
                            errStatus = "<img src='images/black.gif' border='0' alt='人工停用'title='人工停用' height='16' width='16' />";
                        }
                        else if (r.Errstatus == 0)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误";
                        }
                        else if (r.Errstatus == 4)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />SOCKET错误";
                        }
                        else if (r.Errstatus == 5)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />账号密码错误";
                        }
                        else if (r.Errstatus == 9)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />暂停";
                        }
                        else if (r.Errstatus == 10)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误参数";
                        }
                        else if (r.Errstatus == 11)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误号码";
                        }
                        else if (r.Errstatus == 12)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />号码格式错误";
                        }
                        else if (r.Errstatus == 13)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误内容";
                        }
                        else if (r.Errstatus == 14)
                        {
                            errStatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='16' width='16' />错误地址";
                        }
                        string interfacetype = "";
                        // Types 1 to 5 map to a carrier label, and any other value leaves the type
                        // cell blank.
                        if (r.interfacetype == 1)
                        {
                            interfacetype = "全网";
                        }
                        else if (r.interfacetype == 2)
                        {
                            interfacetype = "移动";
                        }
                        else if (r.interfacetype == 3)
                        {
                            interfacetype = "联通";
                        }
                        else if (r.interfacetype == 4)
                        {
                            interfacetype = "电信CDMA";
                        }
                        else if (r.interfacetype == 5)
                        {
                            interfacetype = "电信灵通";
                        }
                        strTemp += "<td>" + interfacetype + "</td><td>" + errStatus + "</td>";
                        strTemp += "</TR>";


                    }
                    strTemp += "</tbody>";
                }
                else
                {
                    // A group with no channels still gets its hidden row, holding a single
                    // placeholder line.
                    strTemp += "<TR><td height='15'>暂无通道</td></TR>";
                }


                strTemp += "</table>";
                strTemp += "</td></TR>";
            }
        }
        else
        {
            // The placeholder spans 6 columns, matching the detail rows.
            strTemp = strTemp + "<TR><td colspan='6' style='padding-left:5px;'>暂无通道组</td></TR>";
        }

        // The paging links carry the name filter and IsMms but not the encoded param. pageStr is
        // only valid once getList has run.
        pageStr = MyPage.PageShow(pageSize, RecordCount, currPage, PageIndex, "interfaceGroupName=" + HttpUtility.UrlEncode(interfaceGroupName) + "&IsMms=" + IsMms, "", "", "个通道组信息");

        return strTemp;

    }



    //定义Param属性
    public string param
    {
        get
        {
            return _param;
        }
        set
        {
            _param = value;
        }
    }

    //定义PageIndex属性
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
    //定义RecordCount属性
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
    //定义pageStr属性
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
    //定义Map属性
    public System.Collections.IDictionary ParmMap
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
    //定义interfaceGroupName属性
    public string interfaceGroupName
    {
        get
        {
            return _interfaceGroupName;
        }
        set
        {

            _interfaceGroupName = value;
        }
    }

    //定义remark属性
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

    //定义IsMms属性
    public int IsMms
    {
        get
        {
            return _IsMms;
        }
        set
        {
            _IsMms = value;
        }
    }
}
