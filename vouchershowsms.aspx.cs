/*
 * Shows a paged HTML table of one user's voucher records (recharges or deductions) for SMS, MMS or
 * voice messages, filtered by query-string values. On a first request Page_Load checks that a user
 * is in session and then calls getList. getList builds the where clause, fetches one page through
 * VoucherBLL, resolves user ids to account names, and returns the table rows. Along the way it
 * fills RecordCount and pageStr and overwrites account, starttime and endtime, which the pager
 * links then carry. getshowtitles rebuilds the heading from the request on its own.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Common;
using Model;
using BLL;

public class vouchershowsms : Common.Base,System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Rows per page. The same value goes to the data query and to the pager markup, so both agree
    /// on page boundaries.
    /// </summary>
    private int pageSize = 30;
    private int pageIndex = 1;
    public Model.user u;
    /// <summary>
    /// Total matching rows across all pages. getList sets it from the count the query reports, and
    /// the pager reads it back through RecordCount.
    /// </summary>
    private int recordCount;
    /// <summary>
    /// Pager HTML produced by getList. It stays empty until getList has run.
    /// </summary>
    private string _pageStr = "";
    private string _starttime;
    private string _endtime;
    private string _showtype;
    private string _account;
    private string _showtitle;
    protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    
    
    /// <summary>
    /// Does its work only on the first request, not on postbacks. The table markup is stored in
    /// ViewState under voucherList.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            object userinfo = Session["userinfo"];
            if (userinfo == null)
            {
                // With no user in session, the request goes to session.aspx and this page stops
                // processing.
                Server.Transfer("session.aspx");
                Response.End();
            }
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            String action = Request["action"];
            if (String.IsNullOrEmpty(action))
            {
                action = "";
            }
            account = Request["account"];
            // The account comes straight from the query string, so it is HTML-encoded before it
            // becomes part of the heading.
            showtitle = HttpUtility.HtmlEncode(account) + "(短信)";
            if (!String.IsNullOrEmpty(showtype) && showtype.Equals("mms"))
            {
                showtitle = HttpUtility.HtmlEncode(account) + "(彩信)";
            } else if (!String.IsNullOrEmpty(showtype) && showtype.Equals("vms"))
            {
                showtitle = HttpUtility.HtmlEncode(account) + "(语音)";
            }
            ViewState["voucherList"] = getList();
        }

    }

    public String getvocherType()
    {
        return "<a href=\"javascript:history.back(-1);\">返回</a>";
    }

    /// <summary>
    /// Rebuilds the heading from the request each time it is called. "mms" gives the MMS suffix,
    /// "vms" the voice suffix, and anything else, including no value, gives the SMS suffix. It also
    /// overwrites the account and showtitle properties.
    /// </summary>
    public String getshowtitles()
    {
        String showtype = Request["showtype"];
        account = Request["account"];
        showtitle = HttpUtility.HtmlEncode(account) + "(短信)";
        if (!String.IsNullOrEmpty(showtype) && showtype.Equals("mms"))
        {
            showtitle = HttpUtility.HtmlEncode(account) + "(彩信)";
        } else if (!String.IsNullOrEmpty(showtype) && showtype.Equals("vms"))
        {
            showtitle = HttpUtility.HtmlEncode(account) + "(语音)";
        }
        return showtitle;
    }

    public string getList()
    {
        string str = "";
        String strWhere = " 1=1 and voucher<>0 ";
        account = Request["account"];
        int totalCount = 0;
        String userid = Request["userid"];

        int useridValue;
        // A missing or non-numeric userid leaves useridValue at 0, so the filter becomes userid=0
        // instead of being dropped. Only an int ever reaches the clause.
        int.TryParse(userid, out useridValue);
        strWhere += " and (userid=" + useridValue + ")";

        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // ismms encodes the kind: 0 is SMS, 1 is MMS (showtype=mms) and 2 is voice (showtype=vms).
        // vouvherType=1 picks recharges of that kind; any other value, or none, picks deductions.
        // For example, showtype=vms&vouvherType=1 adds vouchertype='语音充值' and ismms=2.
        String ismms = "0";
        String showtype = Request["showtype"];
        String vouvherType = Request["vouvherType"];
        if (!String.IsNullOrEmpty(showtype) && showtype.Equals("mms"))
        {
            ismms = "1";
            if (!String.IsNullOrEmpty(vouvherType) && vouvherType.Equals("1"))
            {
                strWhere += " and vouchertype='彩信充值'";
            } else
            {
                strWhere += " and vouchertype='彩信扣除'";
            }
        } else if (!String.IsNullOrEmpty(showtype) && showtype.Equals("vms"))
        {
            ismms = "2";
            if (!String.IsNullOrEmpty(vouvherType) && vouvherType.Equals("1"))
            {
                strWhere += " and vouchertype='语音充值'";
            } else
            {
                strWhere += " and vouchertype='语音扣除'";
            }
        } else
        {
            if (!String.IsNullOrEmpty(vouvherType) && vouvherType.Equals("1"))
            {
                strWhere += " and vouchertype='短信充值'";
            } else
            {
                strWhere += " and vouchertype='短信扣除'";
            }
        }
        strWhere += " and (ismms=" + ismms + ")";
        DateTime parsedStart;
        // A parseable start time is written back in a fixed yyyy-MM-dd HH:mm:ss form, so only the
        // formatted date enters the clause. Otherwise the window starts at today's midnight, and
        // starttime is updated so the pager link carries that default.
        if (!String.IsNullOrEmpty(starttime) && DateTime.TryParse(starttime, out parsedStart))
        {
            strWhere += " and createTime>='" + parsedStart.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        } else
        {
            String time = DateTime.Now.ToString("yyyy-MM-dd");
            starttime = time + " 00:00:00";
            strWhere += " and createTime>='" + starttime + "'";
        }

        DateTime parsedEnd;
        // A missing or unparseable end time defaults to the current moment. That moment is then
        // passed on in the pager links, so later pages use the same fixed window.
        if (!String.IsNullOrEmpty(endtime) && DateTime.TryParse(endtime, out parsedEnd))
        {
            strWhere += " and createTime<='" + parsedEnd.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        } else
        {
            String time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            endtime = time;
            strWhere += " and createTime<='" + endtime + "'";
        }

        string fldName = "*";

        String filedOrder = "order by id desc";
        BLL.VoucherBLL voucherBLL = new BLL.VoucherBLL();
        // The page number defaults to 1 when it is absent or not a number.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.Voucher> voucherList = voucherBLL.GetPageList(pageSize, PageIndex, strWhere, fldName, out totalCount, filedOrder);
        // All users are loaded once, so that both the owner (userid) and the operator (optuserid)
        // of each row are resolved by one dictionary lookup each.
        List<Model.user> ulist = new BLL.UserBLL().GetUserForAccountUsernameList(" 1=1 ");
        Dictionary<int, string> userdic = getUserdicidaccount(ulist);
        if (voucherList != null && voucherList.Count > 0)
        {
            foreach (Model.Voucher voucher in voucherList)
            {
                string ss = "短信";
                // Row label by ismms: 1 and 2 get their own labels, and every other value falls
                // back to SMS.
                if (voucher.ismms == 1)
                {
                    ss = "彩信";
                } else if (voucher.ismms == 2)
                {
                    ss = "语言";
                }
                String username = "";
                String oname = "";
                // An id with no matching user renders as an empty cell instead of throwing.
                if (userdic.ContainsKey(voucher.userid))
                {
                    username = userdic[voucher.userid];
                }
                if (userdic.ContainsKey(voucher.optuserid))
                {
                    oname = userdic[voucher.optuserid];
                }
                // Each row has ten cells, matching the colspan of the empty-result row; the fourth
                // cell is always blank. Text fields are HTML-encoded, while numeric and date
                // values are written as they are.
                str += "<TR><td style='padding-left:5px;'>" + HttpUtility.HtmlEncode(username) + "</td><td>" + HttpUtility.HtmlEncode(oname) + "</td><td>" + voucher.voucher + "</td><td></td><td>" + voucher.price + "</td><td>" + voucher.money + "</td><td>" + voucher.createtime + "</td><td>" + ss + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(voucher.vouchertype)) + "</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(voucher.remark)) + "</td></TR>";
            }
        } else
        {
            str += "<TR><td colspan='10' style='padding-left:5px;'>暂无充值记录</td></TR>";
        }
        this.RecordCount = totalCount;
        // Parsed from the same page parameter as PageIndex, so the two normally hold the same
        // value.
        int currentpage = DataConverter.StrToInt(StringHelper.NullToSting(HttpContext.Current.Request["page"]), 1);
        // The pager links repeat every filter, URL-encoded, including the defaulted start and end
        // times, so moving between pages keeps the same result set.
        this.pageStr = Common.MyPage.PageShow(pageSize, RecordCount, currentpage, PageIndex, "showtype=" + HttpUtility.UrlEncode(showtype) + "&vouvherType=" + HttpUtility.UrlEncode(vouvherType) + "&userid=" + HttpUtility.UrlEncode(userid) + "&account=" + HttpUtility.UrlEncode(account) + "&endtime=" + HttpUtility.UrlEncode(endtime) + "&starttime=" + HttpUtility.UrlEncode(starttime), "", "", "条充值记录");
        return str;
    }

    /// <summary>
    /// Maps user id to real name. A null or empty list gives an empty map. If ids repeat, the later
    /// user's name wins, because the indexer overwrites the earlier entry.
    /// </summary>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist)
    {
        Dictionary<int, string> userNameMap = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {
                userNameMap[u.userid] = u.realname;
            }
        }
        return userNameMap;
    }


    /// <summary>
    /// Same as getUserdic but maps each id to the account name. getList uses this map for both the
    /// owner and operator columns.
    /// </summary>
    public Dictionary<int, string> getUserdicidaccount(List<Model.user> ulist)
    {
        Dictionary<int, string> userNameMap = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user u in ulist)
            {
                   userNameMap[u.userid] = u.account;
            }
        }
        return userNameMap;
    }
    /// <summary>
    /// Current page number, set by getList from the page parameter and passed to both the query and
    /// the pager.
    /// </summary>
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
    /// Start-time text, either as the request sent it or as the default that getList filled in.
    /// </summary>
    public String starttime
    {
        get { return _starttime; }
        set { _starttime = value; }
    }

    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }

    public String endtime
    {
        get { return _endtime; }
        set { _endtime = value; }
    }

    public String showtype
    {
        get { return _showtype; }
        set { _showtype = value; }
    }

    public String account
    {
        get { return _account; }
        set { _account = value; }
    }

    public String showtitle
    {
        get { return _showtitle; }
        set { _showtitle = value; }
    }
}
