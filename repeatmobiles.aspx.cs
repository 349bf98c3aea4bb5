/*
 * Finds mobile numbers that repeat within a date range and a repeat-count range, and adds such
 * numbers to a user's white list. Page_Load runs only on a non-postback request. It checks the
 * session and right 10106, then acts on the action value. For repeatsub, getList builds HTML table
 * rows into ViewState["countList"]. For addwhite, addwhites writes a plain-text reply and ends the
 * response. Blank filter properties then get defaults, and the page renders these properties back
 * into its inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;
using System.Text;
using Common;

public class _repeatmobiles : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    private string _starttime;
    private string _textdesc;
    private string _account;
    private string _company;
    private string _endtime;
    private string _repeatst;
    private string _repeatet;
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Set from the session in Page_Load; getList and addwhites read it, so both depend on
    /// Page_Load running first.
    /// </summary>
    public Model.user u;
    /// <summary>
    /// Set by getList to the user that matches the account and company filters.
    /// </summary>
    public Model.user findu;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (this.Session["userinfo"] == null)
            {
                // Server.Transfer hands the request to session.aspx and ends this one.
                Server.Transfer("session.aspx"); Response.End();
            }
            // When the right is missing, writes a script that shows an alert, sends the browser to
            // Default.aspx and ends the response.
            if (!checkright(10106))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            DataSecurity.ProcessRequest();
            u = (user)this.Session["userinfo"];

            // A missing action becomes "", so neither branch below matches and only the defaults
            // apply.
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                action = "";
            }


            if (action == "repeatsub")
            {
                ViewState["countList"] = getList();
            }
            else if (action == "addwhite")
            {
                // addwhites always ends the response, so the defaults below are not reached for
                // this action.
                addwhites();
            }

            //时间不能为空
            if (string.IsNullOrEmpty(starttime))
            {
                starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
            if (string.IsNullOrEmpty(endtime))
            {
                endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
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
    /// Builds a SQL filter from the current user's type and the request fields and clamps the
    /// repeat range. It queries only when an account or a company is given, and returns the result
    /// as table-row HTML.
    /// </summary>
    public string getList()
    {
        string ret = "";
        string where = " 1=1 ";

        BLL.UserBLL ubll = new BLL.UserBLL();
        // Business, service and manager users see only users whose matching id column equals their
        // own userid. Finance and any other type add no limit.
        if (u.usertype == UserType.business)
        {
            where += " and userid in(select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {
        }
        else if (u.usertype == UserType.service)
        {
            where += " and userid in(select userid from tbl_user where serviceuserid=" + u.userid + ")"; ;

        }
        //客户经理管理的客户
        else if (u.usertype == UserType.manager)
        {
            where += " and userid in(select userid from tbl_user where manageruserid=" + u.userid + ")"; ;
        }
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        DateTime parsedTime;
        // An empty or unparseable date, such as "2x", becomes today in yyyy-MM-dd form.
        if (string.IsNullOrEmpty(starttime) || !DateTime.TryParse(starttime, out parsedTime))
        {
            starttime = System.DateTime.Now.ToString("yyyy-MM-dd");
        }
        if (string.IsNullOrEmpty(endtime) || !DateTime.TryParse(endtime, out parsedTime))
        {
            endtime = System.DateTime.Now.ToString("yyyy-MM-dd");
        }
        where += " and AddTime>='" + starttime + " 00:00:00'";
        where += " and AddTime<='" + endtime + " 23:59:59'";


        string strUser = "";
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            // Single quotes are doubled so the value stays inside the SQL string literal.
            string safeAccount = account.Replace("'", "''");
            where += ubll.GetUsers(" account = '" + safeAccount + "' and isdelete = 0 ");
            strUser += " account = '" + safeAccount + "' and isdelete = 0 ";
        }

        company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            string safeCompany = company.Replace("'", "''");
            where += ubll.GetUsers(" company = '" + safeCompany + "' and isdelete = 0 ");
            // Joins the account and company conditions with "and"; unlike the account condition,
            // the company condition has no isdelete test.
            if (!string.IsNullOrEmpty(strUser))
            {
                strUser += " and ";
            }
            strUser += " company = '" + safeCompany + "' ";
        }

        textdesc = Request["textdesc"];
        if (!string.IsNullOrEmpty(textdesc))
        {
            where += " and Content like '%" + textdesc.Replace("'", "''") + "%' ";
        }

        repeatst = Request["repeatst"];
        // A missing value, or one DataValidate.IsNumber rejects, becomes 2 here and 100 for the
        // upper bound.
        if (string.IsNullOrEmpty(repeatst) || !DataValidate.IsNumber(repeatst))
        {
            repeatst = "2";
        }

        repeatet = Request["repeatet"];
        if (string.IsNullOrEmpty(repeatet) || !DataValidate.IsNumber(repeatet))
        {
            repeatet = "100";
        }

        int nrepeatst = int.Parse(repeatst);
        int nrepeatet = int.Parse(repeatet);
        // For example, st=50 and et=10: st > et, so st resets to 2. Then 2 > 10 fails, so et stays
        // 10 and the range is 2..10. With st=20000 and et=30000, both values reset, giving 2..100.
        if (nrepeatst < 0 || nrepeatst > 10000 || nrepeatst > nrepeatet)
        {
            repeatst = "2";
            nrepeatst = 2;
        }

        if (nrepeatet < 0 || nrepeatet > 10000 || nrepeatst > nrepeatet)
        {
            repeatet = "100";
            nrepeatet = 100;
        }


        RepeatMobilesBLL bll = new RepeatMobilesBLL();

        List<repeatmobiles> _model = new List<repeatmobiles>();

        int adduserid = 0;
        // Without an account or company filter, _model stays an empty list and only the no-data
        // row is returned.
        if (!string.IsNullOrEmpty(strUser))
        {
            findu = new UserBLL().GetModelAlls(strUser);
            // Receives the string forms of the bounds, not the parsed ints.
            _model = bll.GetModelListLogs(where, repeatst, repeatet);
            // adduserid stays 0 when no user matches, and the white-list buttons are then left
            // out.
            if (findu != null)
            {
                adduserid = findu.userid;
            }
        }



        if (_model != null && _model.Count > 0)
        {
            foreach (var m in _model)
            {
                // Each row shows one repeat count (m.Count) and its total (m.sums). The textarea's
                // id, mobiles plus the count, is the id the button passes to insertwhites.
                ret += "<tr valign=\"top\">";
                ret += "<td style='padding-left:5px;width:190px;' valign='top' align='top' >";
                ret += "号码重复" + m.Count + "次共 " + m.sums + " 条";
                ret += "</td>";
                ret += "<td valign='top' align='left' >";
                ret += "<textarea rows='10' cols='5' style='width:600px;height:150px;' name='mobiles" + m.Count + "' id='mobiles" + m.Count + "'>" + HttpUtility.HtmlEncode(m.mobiles) + "</textarea>";
                ret += "</td>";
                ret += "<td style='width:100px;' >";
                if (adduserid != 0)
                {
                    ret += "<input type='button' value='加入白名单' class='button' onclick=\"insertwhites('mobiles" + m.Count + "','" + adduserid + "');\" />";
                }
                ret += "</td>";
                ret += "</tr>";
            }
        }
        else
        {
            // A single row spanning 10 columns with a no-data message.
            ret += "<tr><td colspan='10' style='padding-left:5px;'>暂无数据</td></tr>";
        }
        return ret;
    }

    /// <summary>
    /// 添加白名单
    /// </summary>
    public void addwhites()
    {
        // Merges the posted mobiles into the given user's white record and replies in plain text;
        // every path ends the response.
        WhiteBLL bll = new WhiteBLL();
        string mobiles = Request["mobiles"];
        string userids = Request["userids"];
        if (!DataSecurity.checkSqlStr(mobiles))
        {
            Response.Write("手机号包含非法注入字符"); Response.End();
        }

        // When userids is empty or not a number, the white list is left unchanged, but the log
        // entry and success reply below are still written.
        if (!string.IsNullOrEmpty(userids) && DataValidate.IsNumber(userids))
        {
            // userScope() is appended to the lookup; when no user is found, the reply is a
            // no-access message.
            if (new UserBLL().GetModelAlls(" userid = " + int.Parse(userids) + userScope()) == null)
            {
                Response.Write("无访问权限"); Response.End();
            }
            // Each user has one white record: a missing one is created from the cleaned mobiles,
            // and an existing one gets the new numbers appended with a comma and cleaned again.
            white _white = bll.GetUModel(int.Parse(userids));
            if (_white == null)
            {
                _white = new white();
                _white.userid = int.Parse(userids);
                _white.mobile = CommonsHelper.cleanMobiles(mobiles);
                bll.Add(_white);
            }
            else
            {
                _white.mobile = CommonsHelper.cleanMobiles(_white.mobile + "," + mobiles);
                bll.Update(_white);
            }
        }

        // Records the client IP and the id of the logged-in user, not the id of the user whose
        // list changed.
        Model.Log l = new Model.Log();
        l.ip = Utils.GetIp();
        l.content = "加入用户白名单成功-";
        l.userid = u.userid;
        new BLL.LogBLL().Add(l);
        Response.Write("加入用户白名单成功"); Response.End();
    }


    /// <summary>
    /// 返回用户dic
    /// </summary>
    private Dictionary<int, string> getUserDic(List<Model.user> ulist)
    {
        // Maps userid to account; a repeated userid overwrites the earlier entry, and a null or
        // empty list gives an empty dictionary.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var d in ulist)
            {
                dic[d.userid] = d.account;
            }
        }
        return dic;
    }

    /// <summary>
    /// 返回通道dic
    /// </summary>
    private Dictionary<int, string> getInterfaceDic(List<Model.Interface> ulist)
    {
        // Maps interfaceID to interfaceName, with the same overwrite and empty-list rules as
        // getUserDic.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var d in ulist)
            {
                dic[d.interfaceID] = d.interfaceName;
            }
        }
        return dic;
    }


    /// <summary>
    /// 返回用户dic
    /// </summary>
    private Dictionary<int, string> getUsernameDic(List<Model.user> ulist)
    {
        // Maps userid to realname, with the same overwrite and empty-list rules as getUserDic.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var d in ulist)
            {
                dic[d.userid] = d.realname;
            }
        }
        return dic;
    }

    /// <summary>
    /// These properties wrap plain backing fields; the render writes them HTML-encoded into the
    /// matching form inputs.
    /// </summary>
    public string textdesc
    {
        get
        {
            return _textdesc;
        }
        set
        {
            _textdesc = value;
        }
    }
    public string starttime
    {
        get
        {
            return _starttime;
        }
        set
        {
            _starttime = value;
        }
    }
    public string account
    {
        get
        {
            return _account;
        }
        set
        {
            _account = value;
        }
    }
    public string company
    {
        get
        {
            return _company;
        }
        set
        {
            _company = value;
        }
    }
    public string endtime
    {
        get
        {
            return _endtime;
        }
        set
        {
            _endtime = value;
        }
    }
    public string repeatet
    {
        get
        {
            return _repeatet;
        }
        set
        {
            _repeatet = value;
        }
    }
    public string repeatst
    {
        get
        {
            return _repeatst;
        }
        set
        {
            _repeatst = value;
        }
    }
}
