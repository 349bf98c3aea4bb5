/*
 * Lists groups of phone numbers that repeat within a count range and date range, and adds numbers
 * to a user's white list. On a first, non-postback request, Page_Load checks the session and
 * permission, stores the session user in u, then acts on the "action" parameter. "repeatsub" makes
 * getList build HTML table rows, which are kept in ViewState["countList"]. "addwhite" runs
 * addwhites, which writes a plain text reply and ends the response. Any filter property still
 * empty afterwards gets a default value.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Model;
using System.Collections.Generic;
using BLL;
using System.Text;
using System.Security.Cryptography;
using Common;

public partial class _repeatmobilesLarge : Base
{
    /// <summary>
    /// Session user set by Page_Load before either action runs; getList and addwhites both read it,
    /// so they need Page_Load to have set it first.
    /// </summary>
    public Model.user u;
    public Model.user findu;
    /// <summary>
    /// Filter values: getList sets these from the request, and Page_Load fills any that are still
    /// empty with defaults.
    /// </summary>
    private string _starttime;

    public string starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }
    private string _textdesc;

    public string textdesc
    {
        get { return _textdesc; }
        set { _textdesc = value; }
    }
    private string _account;

    public string account
    {
        get { return _account; }
        set { _account = value; }
    }
    private string _company;

    public string company
    {
        get { return _company; }
        set { _company = value; }
    }
    private string _endtime;

    public string endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    /// <summary>
    /// Lower and upper bounds on a group's repeat Count, kept as strings; the defaults are "2" and
    /// "100".
    /// </summary>
    private string _repeatst;

    public string repeatst
    {
        get { return _repeatst; }
        set { _repeatst = value; }
    }
    private string _repeatet;

    public string repeatet
    {
        get { return _repeatet; }
        set { _repeatet = value; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no user in the session, the request goes to session.aspx and Response.End stops
            // the rest of this handler.
            if (Session["userinfo"] == null)
            {
                this.Server.Transfer("session.aspx");
                Response.End();
            }

            // Without right 10107, the reply is a script that shows an alert and sends the browser
            // to Default.aspx, then the response ends.
            if (!checkright(10107))
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<script language='javascript' defer>");
                builder.AppendFormat("alert('{0}');", "无访问权限");
                builder.AppendFormat("location.href='{0}'", "Default.aspx");
                builder.Append("</script>");
                Response.Write(builder.ToString());
                Response.End();
            }

            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];

            string action = Request["action"];
            // A missing action becomes an empty string, so neither branch below matches and only
            // the defaults are applied.
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }

            if ("repeatsub".Equals(action))
            {
                ViewState["countList"] = getList();
            }
            else if ("addwhite".Equals(action))
            {
                addwhites();
            }
            
            // After getList these are already filled; on a plain first view they become today's
            // date in yyyy-MM-dd format and the range 2 to 100.
            if (string.IsNullOrEmpty(starttime))
            {
                starttime = DateTime.Now.ToString("yyyy-MM-dd");
            }
            if (string.IsNullOrEmpty(endtime))
            {
                endtime = DateTime.Now.ToString("yyyy-MM-dd");
            }
            if (string.IsNullOrEmpty(repeatst))
            {
                repeatst = "2";
            }
            if (string.IsNullOrEmpty(repeatet))
            {
                repeatet = "100";
            }

        }
    }


    /// <summary>
    /// Builds the filter in order (user scope, day range, account and company, content text, count
    /// range), fetches the groups and renders one table row per group.
    /// </summary>
    public string getList()
    {
        string retstr = "";
        string strWhere = " 1=1 ";
        BLL.UserBLL ulml = new BLL.UserBLL();

        // 用户类型为分销商
        if (u.usertype == UserType.business)
        {
            strWhere += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        // 用户类型为集团客户
        else if (u.usertype == UserType.finance)
        {

        }
        // 用户类型为代理商
        else if (u.usertype == UserType.service)
        {
            strWhere += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        // 用户类型为客户经理
        else if (u.usertype == UserType.manager)
        {
            strWhere += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime parsedtime;
        // A missing or unparsable date falls back to today; the two conditions below widen each
        // bound to the start and end of its day.
        if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out parsedtime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out parsedtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd");
        }
        strWhere += " and StatTime>='" + starttime + " 00:00:00'";
        strWhere += " and StatTime<='" + endtime + " 23:59:59'";

        string userstr = "";
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes are doubled so the value stays inside the SQL string literal.
            string safeaccount = account.Replace("'", "''");
            // The account condition goes to GetUsers, and the text it returns is appended to the
            // filter.
            strWhere += ulml.GetUsers(" account = '" + safeaccount + "' and isdelete = 0 ");
            userstr += " account = '" + safeaccount + "' and isdelete = 0 ";
        }
        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            string safecompany = company.Replace("'", "''");
            strWhere += ulml.GetUsers(" company = '" + safecompany + "' and isdelete = 0 ");
            if (!string.IsNullOrEmpty(userstr))
            {
                userstr += " and ";
            }
            userstr += " company = '" + safecompany + "' ";
        }
        textdesc = Request["textdesc"];
        if (!string.IsNullOrEmpty(textdesc))
        {
            strWhere += " and Content like '%" + textdesc.Replace("'", "''") + "%' ";
        }
        repeatst = Request["repeatst"];
        // A missing or non-numeric bound falls back to its default before int.Parse runs.
        if (string.IsNullOrEmpty(repeatst) || !DataValidate.IsNumber(repeatst))
        {
            repeatst = "2";
        }

        repeatet = Request["repeatet"];
        if (string.IsNullOrEmpty(repeatet) || !DataValidate.IsNumber(repeatet))
        {
            repeatet = "100";
        }

        int istart = int.Parse(repeatst);
        int iend = int.Parse(repeatet);

        // Example: repeatst 50 and repeatet 10 gives istart 2, then 2 ≤ 10 keeps iend, so the
        // range is 2 to 10. Repeatst 5 and repeatet 20000 keeps 5 but resets iend to 100.
        if (istart < 0 || istart > 10000 || istart > iend)
        {
            repeatst = "2";
            istart = 2;
        }
        if (iend < 0 || iend > 10000 || istart > iend)
        {
            repeatet = "100";
            iend = 100;
        }

        // Both bounds are inclusive.
        strWhere += " and Count >= " + istart + " ";
        strWhere += " and Count <=" + iend + " ";

        BLL.RepeatMobilesBLL bll = new BLL.RepeatMobilesBLL();

        List<Model.repeatmobiles> list = new List<Model.repeatmobiles>();

        // 分页时所用参数
        int pageindex = 0;


        // The bounds go to the BLL twice: inside the filter text and again as separate strings.
        list = bll.GetModelListRepeat(strWhere, repeatst, repeatet);

        if (list != null && list.Count > 0)
        {
            foreach (Model.repeatmobiles bm in list)
            {
                retstr += "<tr valign=\"top\">";

                retstr += "<td style='padding-left:5px;width:190px;' valign='top' align='top' >";
                // The label shows bm.Count as the repeat count and bm.phonenumber as the number of
                // entries.
                retstr += "号码重复" + bm.Count + "次共 " + bm.phonenumber + " 条";
                retstr += "</td>";

                
                retstr += "<td valign='top' align='left' >";
                // The textarea is named "mobiles" plus Count (for example mobiles5), the same id
                // that the white list button passes to insertwhites.
                retstr += "<textarea rows='10' cols='5' style='width:600px;height:150px;' name='mobiles" + bm.Count + "' id='mobiles" + bm.Count + "'>" + CommonsHelper.cleanMobiles(bm.mobiles) + "</textarea>";
                retstr += "</td>";
                retstr += "<td style='width:100px;' >";
                if (pageindex != 0)
                {
                    retstr += "<input type='button' value='加入白名单' class='button' onclick=\"insertwhites('mobiles" + bm.Count + "','" + pageindex + "');\" />";
                }
                retstr += "</td>";

                retstr += "</tr>";
            }
        }
        else
        {
            // A null or empty result gives one placeholder row spanning ten columns.
            retstr += "<tr><td colspan='10' style='padding-left:5px;'>暂无数据</td></tr>";
        }
        return retstr;
    }

    /// <summary>
    /// +加入白名单
    /// </summary>
    public void addwhites()
    {
        // Reads the numbers and the target user from the request; numbers that fail checkSqlStr
        // end the response with an error message.
        BLL.WhiteBLL wbll = new BLL.WhiteBLL();
        string mobiles = Request["mobiles"];
        string userids = Request["userids"];
        if(!DataSecurity.checkSqlStr(mobiles))
        {
            Response.Write("手机号包含非法注入字符");
            Response.End();
        }

        // The white list is changed only when userids is present and numeric.
        if (!string.IsNullOrEmpty(userids) && Common.DataValidate.IsNumber(userids))
        {
            // The target user must be found with userScope() added to the condition; if not, the
            // reply is a no-access message and the response ends.
            if (new BLL.UserBLL().GetModelAlls(" userid = " + int.Parse(userids) + userScope()) == null)
            {
                Response.Write("无访问权限");
                Response.End();
            }
            // A user with no white list record gets a new one; otherwise the new numbers are
            // comma-joined onto the stored ones and the combined list goes through cleanMobiles
            // again.
            Model.white whitem = wbll.GetUModel(int.Parse(userids));
            if (whitem == null)
            {
                whitem = new Model.white();
                whitem.userid = int.Parse(userids);
                whitem.mobile = Common.CommonsHelper.cleanMobiles(mobiles);
                wbll.Add(whitem);
            }
            else
            {
                whitem.mobile = Common.CommonsHelper.cleanMobiles(whitem.mobile + "," + mobiles);
                wbll.Update(whitem);
            }


        }
        // Logs the caller's IP and userid, then replies with plain text; Response.End keeps the
        // page markup from being added to that text.
        Model.Log loginlog = new Model.Log();
        loginlog.ip = Common.Utils.GetIp();
        loginlog.content = "加入用户白名单成功-";
        loginlog.userid = u.userid;
        BLL.LogBLL loginbll = new BLL.LogBLL();
        loginbll.Add(loginlog);
        Response.Write("加入用户白名单成功");
        Response.End();
    }

    /// <summary>
    /// 获取账户
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        // Maps userid to account; a duplicate userid keeps the last account seen, and a null or
        // empty list gives an empty dictionary.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var item in ulist)
            {
                dic[item.userid] = item.account;
            }
        }
        return dic;
    }

    /// <summary>
    /// 获取网关
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getInterfaceDic(List<Model.Interface> ulist)
    {
        // Maps interfaceID to interfaceName; a repeated id keeps the last name, and a null or
        // empty list gives an empty dictionary.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var item in ulist)
            {
                dic[item.interfaceID] = item.interfaceName;
            }
        }
        return dic;
    }

    /// <summary>
    /// 获取账户
    /// </summary>
    /// <param name="ulist"></param>
    /// <returns></returns>
    private Dictionary<int, string> getUsernameDic(List<Model.user> ulist)
    {
        // Maps userid to realname, with the same last-wins and empty-input rules as getUserDic.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var item in ulist)
            {
                dic[item.userid] = item.realname;
            }
        }
        return dic;
    }
}
