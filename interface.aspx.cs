/*
 * Shows an admin page that lists messaging channels from tbl_interface and lets a user enable,
 * disable, delete or bulk-toggle them. Page_Load runs only on the first request: it checks the
 * session and right 61, then runs the one action named by the "action" query value, and then
 * builds the paged channel table into ViewState. The enable paths share one rule: status becomes
 * 1, and errstatus becomes 2 when a channel with payinfo 0 has fewer than 500 remaining points,
 * otherwise 1. The disable paths set status 2 and errstatus 3. Every change writes a log row with
 * the client IP and u.userid, so u must be set before any action runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;
using System.Collections.Generic;

using BLL;
using Common;
using Model;

public partial class _interface :Common.Base
{
    /// <summary>
    /// Rows per page, passed both to GetPageList and to MyPage.PageShow so the query and the pager
    /// agree.
    /// </summary>
    private int pageSize = CommonsParamatersHelper.SMS_WEB_PAGES_PAGES200S;//每页显示的记录数

    /// <summary>
    /// Receives the config status from getConfig on every first load, for the markup to read.
    /// </summary>
    private int _status = 1;

    /// <summary>
    /// Set from Session["userinfo"] in Page_Load before any action runs; the logging, the right
    /// filter in getList and the test button all read it.
    /// </summary>
    public user u;

    private int pageIndex = 1;//当前页码

    private string _pageStr = "";//分页内容

    private int recordCount;//记录总条数

    /// <summary>
    /// Holds the raw manageuserid query value; getUserselectList parses it to mark the selected
    /// option, and getList appends it to the pager link.
    /// </summary>
    private string _manageuserid;

    private string _interfaceids;

    private string _interfacename;

    private string _statuse;

    private string _interfacetype;

    private string _ismms;

    #region 静态介入前台
    /// <summary>
    /// Public wrappers so the .aspx markup can read the filter values, paging state and config
    /// status.
    /// </summary>
    public string manageuserid { get { return _manageuserid; } set { _manageuserid = value; } }
    public int status { get { return _status; } set { _status = value; } }
    public int PageIndex { get { return pageIndex; } set { pageIndex = value; } }
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    public int RecordCount { get { return recordCount; } set { recordCount = value; } }//向前台传记录总数
    public string isMMS { get { return _ismms; } set { _ismms = value; } }
    public string interfaceIDs { get { return _interfaceids; } set { _interfaceids = value; } }
    public string interfaceType { get { return _interfacetype; } set { _interfacetype = value; } }
    public string interfaceName { get { return _interfacename; } set { _interfacename = value; } }
    public string Statuse { get { return _statuse; } set { _statuse = value; } }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all of this, so actions arrive only as GET links such as
        // interface.aspx?action=use&interfaceid=5.
        if (!IsPostBack)
        {
            
            // With no logged-in user, control moves to session.aspx and this page stops
            // processing.
            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx");

                Response.End();
            }

            //判断权限
            if (checkright(61) == false)
            {
                // Without right 61, a script is written that alerts and sends the browser to
                // Default.aspx, and Response.End stops the rest of the page.
                StringBuilder sb1 = new StringBuilder();
                sb1.Append("<script language='javascript' defer>");
                sb1.AppendFormat("alert('{0}');", "无访问权限");
                sb1.AppendFormat("location.href='{0}'", "Default.aspx");
                sb1.Append("</script>");
                Response.Write(sb1.ToString());
                Response.End();
                return;
            }

            // Runs before any request value is read by the actions below.
            Common.DataSecurity.ProcessRequest();

            u = (user)Session["userinfo"];

            string action = Request["action"];
            // A missing action becomes "" so the Equals calls below cannot throw on null.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }
            if (action.Equals("nouse"))
            {
                this.nouseInterface();
            }
            else if (action.Equals("use"))
            {
                this.useInterface();
            }
            else if (action.Equals("config"))
            {
                this.setConfig(Request["configstatus"]);
            }
            else if (action.Equals("del"))
            {
                // int.Parse throws when interfaceid is missing or not numeric.
                this.delInterface(int.Parse(Request["interfaceid"]));
            }
            else if (action.Equals("stused"))
            {
                this.setInterfaceFlags();
            }

            // The action runs before the list is built, so the table already shows the new status
            // of a channel that was just enabled or disabled.
            status = this.getConfig();

            manageuserid = Request["manageuserid"];

            // The markup reads the table rows from ViewState under "interfaceList".
            this.ViewState["interfaceList"] = this.getList();

        }
    }

    public void setInterfaceFlags()
    {
        // A comma list of ids; "3,,7" splits to "3" and "7" because empty entries are dropped.
        string interfaceIDes = Request["interfaceIDes"];

        // "1" enables each listed id and "2" disables it; any other value changes nothing.
        string stused = Request["stused"];

        if (string.IsNullOrEmpty(interfaceIDes) == false) //是数组 启用全部
        {
            string[] ids = interfaceIDes.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string id in ids)
            {
                if (string.IsNullOrEmpty(id) == false)
                {
                    if (stused == "1") //启用全部
                    {
                        // Each id is handled and logged on its own, so a non-numeric id makes
                        // int.Parse throw after the earlier ids are already updated.
                        this.setUseInterface(int.Parse(id));
                    }
                    else if (stused == "2") //停用全部
                    {
                        this.setNoUseInterface(int.Parse(id));
                    }
                }
            }
        }

    }

    /// <summary>
    /// Same rule as useInterface with the id passed in: payinfo 0 with 499 points gives errstatus
    /// 2, with 500 points gives errstatus 1, and payinfo 1 always gives 1. Any other payinfo value
    /// updates nothing, but the log row is still written.
    /// </summary>
    public void setUseInterface(int interfaceid)
    {
        Model.Interface _m = new BLL.InterfaceBLL().GetModel(interfaceid);

        if (_m.payinfo == 0 && _m.remainpoint < 500)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=2,status=1 where interfaceid=" + interfaceid);
        }
        else if (_m.payinfo == 0 && _m.remainpoint >= 500)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=1,status=1 where interfaceid=" + interfaceid);
        }
        else if (_m.payinfo == 1)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=1,status=1 where interfaceid=" + interfaceid);
        }

        Model.Log lm3 = new Model.Log();
        lm3.ip = Utils.GetIp();
        lm3.content = "批量启用通道(" + interfaceid + ")";
        lm3.userid = u.userid;
        new BLL.LogBLL().Add(lm3);

    }

    /// <summary>
    /// Status 2 with errstatus 3, which getList shows with the black 人工停用 icon and an enable link.
    /// </summary>
    public void setNoUseInterface(int interfaceid)
    {
        new BLL.InterfaceBLL().Update("update tbl_interface set status=2,errstatus=3 where interfaceid=" + interfaceid);

        Model.Log lm3 = new Model.Log();
        lm3.ip = Utils.GetIp();
        lm3.content = "批量停用通道(" + interfaceid + ")";
        lm3.userid = u.userid;
        new BLL.LogBLL().Add(lm3);
    }

    /// <summary>
    /// Removes the channel row, then its config, its group relations and its keyword rows in both
    /// keyword tables, so nothing stays linked to the deleted id.
    /// </summary>
    public void delInterface(int interfaceid)
    {
        new BLL.InterfaceBLL().Delete(interfaceid);
        new BLL.InterfaceConfigBLL().Delete(interfaceid);
        new BLL.InterfaceGroupBLL().DeleteRelation(interfaceid);
        new BLL.KeyWordBLL().DeleteForInterface(interfaceid);
        new BLL.KeyWordForSortBLL().DeleteForInterface(interfaceid);
        NotifyBLL notifyBll = new NotifyBLL();
        // Two notices are queued after the keyword rows are gone.
        notifyBll.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDNOALLS);
        notifyBll.Add(CommonsParamatersHelper.SMS_NOTICE_FILTER_WORDSNOUSEFORSORT);
        Model.Log lm = new Model.Log();
        lm.ip = Utils.GetIp();
        lm.content = "删除通道(" + interfaceid + ")";
        lm.userid = u.userid;
        new BLL.LogBLL().Add(lm);
    }

    /// <summary>
    /// Parses interfaceid for the lookup, but the raw request string goes into the update statement
    /// and the log text.
    /// </summary>
    public void useInterface()
    {
        Model.Interface _m = new BLL.InterfaceBLL().GetModel(int.Parse(Request["interfaceid"]));
        if (_m.payinfo == 0 && _m.remainpoint < 500)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=2,status=1 where interfaceid=" + Request["interfaceid"]);
        }
        else if (_m.payinfo == 0 && _m.remainpoint >= 500)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=1,status=1 where interfaceid=" + Request["interfaceid"]);
        }
        else if (_m.payinfo == 1)
        {
            new BLL.InterfaceBLL().Update("update tbl_interface set errstatus=1,status=1 where interfaceid=" + Request["interfaceid"]);
        }
        Model.Log lm3 = new Model.Log();
        lm3.ip = Utils.GetIp();
        lm3.content = "启用通道(" + Request["interfaceid"] + ")";
        lm3.userid = u.userid;
        new BLL.LogBLL().Add(lm3);

    }

    /// <summary>
    /// The model is loaded, but the update uses only the request value: status 2 and errstatus 3,
    /// the same as setNoUseInterface.
    /// </summary>
    public void nouseInterface()
    {
        Model.Interface _m = new BLL.InterfaceBLL().GetModel(int.Parse(Request["interfaceid"]));

        new BLL.InterfaceBLL().Update("update tbl_interface set status=2,errstatus=3 where interfaceid=" + Request["interfaceid"]);

        Model.Log lm = new Model.Log();
        lm.ip = Utils.GetIp();
        lm.content = "停用通道(" + Request["interfaceid"] + ")";
        lm.userid = u.userid;
        new BLL.LogBLL().Add(lm);


    }

    public void setConfig(string status)
    {
    }

    /// <summary>
    /// Reads status from the single config model that InterfaceBLL returns.
    /// </summary>
    public int getConfig()
    {
        return new BLL.InterfaceBLL().GetConfigModel().status;
    }

    /// <summary>
    /// Builds the WHERE clause from request filters, fetches one page, and returns the table rows
    /// as an HTML string; it also sets RecordCount, pageStr and the filter properties.
    /// </summary>
    public string getList()
    {
        string showhtml = "";

        // Channels with ids 0 and 1 never appear in this list.
        string where = " 1=1 and InterfaceID<>0 and InterfaceID<>1 ";

        int recordCount = 0;

        Model.config config = this.getConfigInfo();
        // A user other than the system admin sees only channels granted in tbl_right, and only
        // when config.setuseagents is 1; a null config skips this limit.
        if(u.userid!=CommonsParamatersHelper.SMS_SYS_USER_ADMINS && config!=null)
        {
            if(config.setuseagents==1)
            {
                where +=" and InterfaceID in (select interfaceid from tbl_right where userid="+u.userid+") ";
            }
        }


        interfaceIDs = Request["interfaceIDs"];
        // Each numeric filter is added only when DataValidate.IsNumber accepts it; a rejected
        // value is ignored here but is still echoed in the pager link.
        if (string.IsNullOrEmpty(interfaceIDs) == false&&DataValidate.IsNumber(interfaceIDs))
        {
            where += " and interfaceID=" + interfaceIDs + " ";
        }
        interfaceName = Request["interfaceName"];
        // Substring match on the name, with single quotes doubled to fit inside the quoted
        // literal.
        if (string.IsNullOrEmpty(interfaceName) == false)
        {
            where += " and interfaceName like '%" + interfaceName.Replace("'", "''") + "%' ";
        }
        interfaceType = Request["interfaceType"];
        if (string.IsNullOrEmpty(interfaceType) == false && DataValidate.IsNumber(interfaceType))
        {
            where += " and interfaceType=" + interfaceType + " ";
        }
        isMMS = Request["isMMS"];
        if (string.IsNullOrEmpty(isMMS) == false && DataValidate.IsNumber(isMMS))
        {
            where += " and isMMS=" + isMMS + " ";
        }
        Statuse = Request["Statuse"];
        if (string.IsNullOrEmpty(Statuse) == false && DataValidate.IsNumber(Statuse))
        {
            where += " and Status=" + Statuse + " ";
        }

        // Filters on the request value directly; the manageuserid property is assigned in
        // Page_Load.
        if (string.IsNullOrEmpty(Request["manageuserid"])==false && DataValidate.IsNumber(Request["manageuserid"]))
        {
            where += " and manageuserid=" + Request["manageuserid"] + " ";
        }


        showhtml = "";


        int PageSize = this.pageSize;

        string selectsql = "*";
        // MMS type first, then higher priority, then name, then newest id.
        string order = "order by ismms asc, priority desc, interfaceName asc, InterfaceID desc";

        BLL.InterfaceBLL interfaceBll = new BLL.InterfaceBLL();

        // A missing or non-numeric page value falls back to page 1.
        this.PageIndex = DataConverter.StrToInt(Request["page"], 1);

        int indexpage = DataConverter.StrToInt((StringHelper.NullToSting(System.Web.HttpContext.Current.Request["page"])), 1);

        // recordCount receives the total number of matching rows, not just the rows on this page,
        // and feeds the pager.
        List<Model.Interface> list = interfaceBll.GetPageList(pageSize,this.PageIndex,where,selectsql, out recordCount,order);

        if (list != null && list.Count > 0)
        {
            // The id-to-name map is loaded once per page rather than once per row.
            Dictionary<int, string> dic = this.getUserList();
            foreach (Model.Interface m in list)
            {
                #region 拼接页面
                string errstatus = "";
                // Maps each known errstatus to an icon and label; an unlisted value such as 6
                // leaves the cell empty.
                if (m.errstatus == 2)
                {
                    errstatus = "<img src='images/yellow.gif' border='0'alt='余额告警'title='余额告警' height='8' width='8' />";
                }
                else if (m.errstatus == 1)
                {
                    errstatus = "<img src='images/green.gif' border='0' alt='正常'title='正常' height='8' width='8' />";
                }
                else if (m.errstatus == 3)
                {
                    errstatus = "<img src='images/black.gif' border='0' alt='人工停用'title='人工停用' height='8' width='8' />";
                }
                else if (m.errstatus == 0)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />错误";
                }
                else if (m.errstatus == 4)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='超流量'title='超流量' height='8' width='8' />今日发送超流量";
                }
                else if (m.errstatus == 5)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />账号密码错误";
                }else if(m.errstatus==9)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />暂停";
                }else if(m.errstatus==10)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />错误参数";
                }else if(m.errstatus==11)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />错误号码";
                }else if(m.errstatus==12)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />号码格式错误";
                }
                else if (m.errstatus == 13)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />错误内容";
                }
                else if (m.errstatus == 14)
                {
                    errstatus = "<img src='images/red.gif' border='0'alt='链路故障'title='链路故障' height='8' width='8' />错误地址";
                }
                string iscall = "";
                if (m.iscall == 0)
                {
                    iscall = "不支持";
                }
                else if (m.iscall == 1)
                {
                    iscall = "支持";
                }

                string islong = "";
                if (m.islong == 0)
                {
                    islong = "不支持";
                }
                else if (m.islong == 1)
                {
                    islong = "支持";
                }

                string interfacetype = "";
                if (m.interfacetype == 1)
                {
                    interfacetype = "全网";
                }
                else if (m.interfacetype == 2)
                {
                    interfacetype = "移动";
                }
                else if (m.interfacetype == 3)
                {
                    interfacetype = "联通";
                }
                else if (m.interfacetype == 4)
                {
                    interfacetype = "电信CDMA";
                }
                else if (m.interfacetype == 5)
                {
                    interfacetype = "电信灵通";
                }
                string inttype = "";
                if (m.ismms == 0)
                {
                    inttype = "<font color='blue'>短信</font>";
                }
                else if (m.ismms == 1)
                {
                    inttype = "<font color='red'>彩信</font>";
                }
                else if (m.ismms == 2)
                {
                    inttype = "<font color='orange'>语音</font>";
                }

                string dailyThreshold = "";
                // A threshold of 0 is shown as 未启用 instead of a number.
                if (m.DailyThreshold == 0)
                {
                    dailyThreshold = "未启用";
                }
                else
                {
                    dailyThreshold = m.DailyThreshold+"";
                }
                
                // The checkbox value repeats the id on both sides of "|", for example "5|5".
                showhtml += "<TR><td style='padding-left:5px;'><input type='checkbox' name='interfaceID' value='" + m.interfaceID + "|" + m.interfaceID + "' />" + m.interfaceID + "</td><td align='left' style='text-align:left;margin-left:8px;padding-left:8px;'>" + m.interfaceName + "</td>";
                // Optional columns depend on rights: 6111 adds remaining points and 6101 adds the
                // manager name, so the column count can change from user to user.
                if(checkright(6111)==true)
                {
                    showhtml += "<td>" + (m.remainpoint) + "</td>";
                }
                if(checkright(6101)==true)
                {
                    string manageusername;
                    // A manager id that is not in the map shows an empty cell.
                    if (!dic.TryGetValue(m.manageuserid, out manageusername))
                    {
                        manageusername = "";
                    }
                    showhtml += "<td>" + manageusername + "</td>";
                }
                showhtml +="<td>" + (m.maximum) + "</td><td>" + m.Threshold + "</td><td>" + inttype + "</td><td>" + interfacetype + "</td><td>" + dailyThreshold + "</td><td>" + (errstatus) + "</td><td>" + m.errCode + "</td><td>" + (m.priority) + "</td><td>" + iscall + "</td><td>" + islong + "</td>";

                showhtml += "<td>";

                // With right 612, an active channel (status 1) gets a 停用 link to action=nouse, and
                // every other status gets a 启用 link to action=use.
                if (checkright(612))
                {
                    if (m.status == 1)
                    {
                        showhtml += "<a href='interface.aspx?action=nouse&interfaceid=" + m.interfaceID + "'>停用</a> | ";
                    }
                    else
                    {
                        showhtml += "<a href='interface.aspx?action=use&interfaceid=" + m.interfaceID + "'>启用</a> | ";
                    }
                }
                if (checkright(613))
                {
                    showhtml += "<a href='interfaceedit.aspx?interfaceid=" + m.interfaceID + "'>编辑</a> |";
                }
                if (checkright(614))
                {
                    // The deleteinterface script is expected to request action=del with this id.
                    showhtml += "<a href='#' onclick='deleteinterface(" + m.interfaceID + ")'>删除</a> | ";
                }


                if (checkright(615))
                {
                    showhtml += "<input type=\"button\" name=\"s2\"  class=\"button\" value=\"优先级\" onclick=\"setpriority('设置优先级','" + m.interfaceID + "')\" />&nbsp;";
                }

                if (checkright(616))
                {
                    // Passes the channel name, id, current account, status and type to the page's
                    // send script.
                    showhtml += "<input type=\"button\" name=\"s2\"  class=\"button\" value=\"测试通道\" onclick=\"send('" + m.interfaceName + "测试','" + m.interfaceID + "','" + m.interfaceName + "','" + u.account + "','','" + m.status + "','" + m.interfacetype + "')\" />";
                }

                showhtml += "</td>";

                showhtml += "</TR>";
                #endregion
            }
        }
        else
        {
            // A fixed colspan of 13 spans the row when there are no results.
            showhtml += "<TR><td colspan='13' style='padding-left:5px;'>暂未添加通道</td></TR>";
        }

        RecordCount = recordCount;
        // The filters go into the pager so each page link keeps the current search; a null result
        // becomes "".
        pageStr = MyPage.PageShow(PageSize, RecordCount, indexpage, this.PageIndex, "interfaceIDs=" + interfaceIDs + "&interfaceName=" + interfaceName +
            "&interfaceType=" + interfaceType + "&isMMS=" + isMMS + "&Statuse=" + Statuse + "&manageuserid=" + manageuserid, "", "", "个通道") ?? "";

        return showhtml;
    }


    /// <summary>
    /// Maps userid to realname for non-deleted users of types 0, 1, 2, 3 and 6; a repeated userid
    /// keeps the last name.
    /// </summary>
    public Dictionary<int,string> getUserList()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();

        BLL.UserBLL userBll = new BLL.UserBLL();

        string where = " 1=1 and isdelete=0 and usertype in(1,2,3,0,6) ";

        List<user> list = userBll.GetModelList(where); 

        if (null != list && list.Count > 0)
        {
            foreach (user m in list)
            {
                dic[m.userid] = m.realname;
            }
        }

        return dic;
    }

    public string getUserselectList()
    {
        BLL.UserBLL userBll = new BLL.UserBLL();

        // The first option has an empty value so the filter can be left unset.
        string showselecthtml = "<option value=''>请选择</option>";

        string where = " 1=1 and isdelete=0 and usertype in(1,2,3,0,6) ";

        List<user> list = userBll.GetModelList(where);

        if (null != list && list.Count > 0)
        {
            foreach (user m in list)
            {
                // manageuserid is parsed again for every user, so a non-numeric value throws on
                // the first user compared.
                if (string.IsNullOrEmpty(manageuserid) == false && int.Parse(manageuserid)==m.userid)
                {
                    showselecthtml += "<option selected='selected' value=\"" + m.userid + "\">" + m.realname + "</option>";
                }
                else
                {
                    showselecthtml += "<option value=\"" + m.userid + "\">" + m.realname + "</option>";
                }

            }
        }

        return showselecthtml;
    }
}
