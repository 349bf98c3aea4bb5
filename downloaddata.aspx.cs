/*
 * Produces a CSV download of voucher records for the signed-in user. Page_Load checks the session
 * and the action parameter on the first request, and stores the session user in u. getList builds
 * a SQL WHERE clause from that user's role and from the request's filter parameters, then fetches
 * every matching row in a single page. CreateExcel then writes those rows as GB2312 CSV, turning
 * user ids into account names. u must be set before getList or CreateExcel runs, because both read
 * it.
 */
using System.Web;
using System.Web.SessionState;
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;
using System.Collections.Generic;

public partial class _downloaddata : Base, IRequiresSessionState
{
    /// <summary>
    /// Assigned only in Page_Load on a non-postback request, from Session["userinfo"]; getList and
    /// CreateExcel read SeeVoucherMark, userid and usertype from it.
    /// </summary>
    public user u;

    private string _vouchertype = "";
    /// <summary>
    /// 记录类型
    /// </summary>
    public string vouchertype { get { return _vouchertype; } set { _vouchertype = value; } }

    #region page
    /// <summary>
    /// Used with pageIndex 1, this size makes one GetPageList call return all matching rows, so the
    /// export is not paged in practice.
    /// </summary>
    int pageSize = 100000000;//每页显示记录数
    private int pageIndex = 1;//当前页
    private string _table = "";
    public string table { get { return _table; } set { _table = value; } }
    private string _month = "";
    public string month { get { return _month; } set { _month = value; } }
    private string _status = "";
    public string status { get { return _status; } set { _status = value; } }

    private string _account = "";
    public string account { get { return _account; } set { _account = value; } }
    private string _mobile = "";
    public string mobile { get { return _mobile; } set { _mobile = value; } }
    private string _endtime = "";
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    private string _starttime = "";
    public string starttime { get { return _starttime; } set { _starttime = value; } }
    private string _userid = "";
    public string userid { get { return _userid; } set { _userid = value; } }

    private string _pageStr = "";
    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }
    public string pageStr
    {
        get { return _pageStr; }
        set { _pageStr = value; }
    }
    private int recordCount;
    public int RecordCount
    {
        get { return recordCount; }
        set { recordCount = value; }
    }
    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // The checks run only on the first request, not on postbacks: a missing session transfers
        // to session.aspx, then an empty action parameter sends back an alert script and ends the
        // response.
        if (!IsPostBack)
        {
            //判断是否已登录，否则先登录

            if (Session["userinfo"] == null)
            {
                Server.Transfer("session.aspx"); Response.End();

            }

            Common.DataSecurity.ProcessRequest();
            u = (user)Session["userinfo"];
            string action = Request["action"];
            if (string.IsNullOrEmpty(action))
            {
                Response.Write("<script type='text/javascript'>alert('请不要尝试非法操作，或由于您很久未操作系统，登陆失效，请重新登陆!');parent.location.href='login.aspx';</script>");
                Response.End();
                return;
            }


        }

    }

    public void TXTExpModelalls()
    {
        
    }



    public void getList()
    {
        // The column count must match the fields CreateExcel writes per row. Both places add the
        // remark column only when SeeVoucherMark is 1, so there are 7 headers and 7 fields,
        // otherwise 6 and 6.
        string[] coloums;
        if (u.SeeVoucherMark != 1)
        {
            coloums = new string[] { "客户账号", "充值账号", "充值数量(条)", "充值日期", "类型", "操作类型" };
        }
        else
        {
            coloums = new string[] { "客户账号", "充值账号", "充值数量(条)", "充值日期", "类型", "操作类型","备注" };
        }

        // The base filter drops rows whose voucher is 0 and keeps only type-5 users whose
        // parentuserid is the current user.
        string where = " 1=1 and voucher<>0 ";
        where = where + " and userid in (select userid from tbl_user where (usertype=5 and parentuserid=" + u.userid + "))";
        // Role narrowing by operator: type 1 matches businessuserid, 2 matches serviceuserid, 6
        // matches manageruserid, and 3 adds nothing. Any other type keeps only the base filter.
        if (u.usertype == 1)//业务员
        {
            where = where + " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == 3)//管理员（查看全部）
        {

        } else if (u.usertype == 2)//客服
        {
            where = where + " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        } else if (u.usertype==6){
            where = where + " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";

        }
        // Each text filter doubles its single quotes before being placed inside a quoted literal,
        // so O'Neil becomes O''Neil. Empty or missing parameters add no condition.
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where = where + " and userid in (select userid from tbl_user where account like '%" + account.Replace("'", "''") + "%')";
        }

        string company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where = where + " and company like'%" + company.Replace("'", "''") + "%'";
        }

        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype))
        {
            where = where + " and vouchertype='" + vouchertype.Replace("'", "''") + "'";
        }

        string ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms))
        {
            where = where + " and ismms='" + ismms.Replace("'", "''") + "'";
        }

        // Missing bounds fall back to today's midnight and the current second, so a request with
        // neither parameter exports only today's records so far.
        starttime = Request["starttime"];
        endtime = Request["endtime"];
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = DateTime.Now.ToString("yyyy-MM-dd") + " 00:00:00";
        }
        where = where + " and createTime>='" + starttime.Replace("'", "''") + "'";

        if (string.IsNullOrEmpty(endtime))
        {
            endtime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        where = where + " and createTime<='" + endtime.Replace("'", "''") + "'";

        UserBLL userbll = new UserBLL();

        string tableName = "*";
        string filedOrder = "order by id desc";
        VoucherBLL bll = new VoucherBLL();
        int totalCount = 0;
        // The page parameter defaults to 1. Because of the huge pageSize, any higher page would
        // come back empty.
        PageIndex = DataConverter.StrToInt(Request["page"], 1);
        List<Model.Voucher> statusList = bll.GetPageList(pageSize, PageIndex, where, tableName, out totalCount, filedOrder);
        // The name uses hh (12-hour clock) plus four fractional-second digits, so morning and
        // evening exports with the same clock reading differ only in those digits.
        CreateExcel(statusList, coloums, "vouchers" + DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// Writes the header line, then one line per voucher, straight to the response, and ends it.
    /// Fields are joined with bare commas and newlines and are not quoted.
    /// </summary>
    public void CreateExcel(List<Model.Voucher> statusList, string[] title, string FileName)
    {
        HttpResponse response = this.Page.Response;
        response.ContentType = "text/csv";
        // GB2312 lets the Chinese headers and labels be written in that encoding.
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        string title1 = "";
        string coments = "";
        // A comma follows each title except the last, which gets a newline, so 6 titles give 5
        // commas.
        for (int k = 0; k < title.Length; k++)
        {
            if (k == title.Length - 1)
            {
                title1 = title1 + title[k] + "\n";
            }
            else
            {
                title1 = title1 + title[k] + ",";
            }
        }
        response.Write(title1);

        if (statusList != null && statusList.Count > 0)
        {
            // All users are loaded once, and only when there are rows, to build an id-to-account
            // map for both the owner and the operator columns.
            List<Model.user> ulist= new BLL.UserBLL().GetModelList(" 1=1 ");
            Dictionary<int, string> udic = getuseraccountdic(ulist); 
            foreach (var l in statusList)
            {
                string ismmstr = "短信";
                // An ismms value of 0 or 2 is labelled 彩信, and any other value 短信.
                if (l.ismms == 0 || l.ismms == 2) { ismmstr = "彩信"; }
                string userAccount = "";
                string optAccount = "";
                // Ids that are not in the map leave that account field empty instead of failing.
                if (udic.ContainsKey(l.userid)) { userAccount = udic[l.userid]; }
                if (udic.ContainsKey(l.optuserid)) { optAccount= udic[l.optuserid]; }
                coments = coments + userAccount + "," + optAccount+ "," + l.voucher + ","
                          + l.createtime + "," + ismmstr + "," + l.vouchertype;
                if (u.SeeVoucherMark == 1) {
                    coments = coments + "," + l.remark;
                }
                coments = coments+"\n";
                // Each row is written as soon as it is built and the buffer is cleared, so text
                // does not pile up across rows.
                response.Write(coments);
                coments = "";
            }
        }
        response.End();
    }
    /// <summary>
    /// Maps userid to realname. If an id appears more than once, the later entry overwrites the
    /// earlier one. A null or empty list gives an empty dictionary.
    /// </summary>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var ul in ulist)
            {
                dic[ul.userid] = ul.realname;
            }
        }
        return dic;
    }

    /// <summary>
    /// Same as getUserdic but maps userid to account. This is the map CreateExcel uses for both
    /// account columns.
    /// </summary>
    public Dictionary<int, string> getuseraccountdic(List<Model.user> ulist)
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        if (ulist != null && ulist.Count > 0)
        {
            foreach (var ul in ulist)
            {
                dic[ul.userid] = ul.account;
            }
        }
        return dic;
    }
}
