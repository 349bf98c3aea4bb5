/*
 * Exports voucher records as a CSV download. On first load, Page_Load requires a user object in
 * session and stores it in u, then calls getList. getList builds a SQL filter from the user's role
 * and the request parameters and fetches every matching voucher in one large page. CreateExcel
 * then streams a header row and one row per voucher, mapping user ids to account names through
 * getuseraccountdic. u must be set before getList runs, because the role filter reads it.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;
using System.Text;

/// <summary>
/// IRequiresSessionState gives the page read and write access to Session, which Page_Load needs for
/// the "userinfo" lookup.
/// </summary>
public class excel_vouchersexcel : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    public string vouchertype
    {
        get { return _vouchertype; }
        set { _vouchertype = value; }
    }
    private string _vouchertype = "";

    /// <summary>
    /// The page size is far above any realistic row count, so with the default page of 1 a single
    /// GetPageList call returns all matching rows.
    /// </summary>
    private int pageSize = 100000000;
    private int pageIndex = 1;
    public string table { get { return _table; } set { _table = value; } }
    private string _table = "";
    public string month { get { return _month; } set { _month = value; } }
    private string _month = "";
    public string status { get { return _status; } set { _status = value; } }
    private string _status = "";
    public string account { get { return _account; } set { _account = value; } }
    private string _account = "";
    public string mobile { get { return _mobile; } set { _mobile = value; } }
    private string _mobile = "";
    public string endtime { get { return _endtime; } set { _endtime = value; } }
    private string _endtime = "";
    public string starttime { get { return _starttime; } set { _starttime = value; } }
    private string _starttime = "";
    public string userid { get { return _userid; } set { _userid = value; } }
    private string _userid = "";

    /// <summary>
    /// Set in Page_Load from the session before getList uses its usertype and userid.
    /// </summary>
    public Model.user u;

    //页码的html
    public string pageStr { get { return _pageStr; } set { _pageStr = value; } }
    private string _pageStr = "";

    public int PageIndex
    {
        get { return pageIndex; }
        set { pageIndex = value; }
    }


    private int recordCount;
    /// <summary>
    /// 获取总数
    /// </summary>
    public int RecordCount 
    {
        get{ return recordCount;}
        set{recordCount = value;}
    }

    private string _operaccount = "";
    public string operaccount
    {
        get { return _operaccount; }
        set { _operaccount = value; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //从session中获取用户信息

            object obj = Session["userinfo"];
            // Without a session user the request is transferred and ended, so getList never runs
            // with a null u.
            if (obj == null)
            {
                Server.Transfer("../session.aspx");
                Response.End();
            }

            // Runs before any request parameter is read in this method.
            DataSecurity.ProcessRequest();
            u = (Model.user)Session["userinfo"];
            string action = Request["action"];
            // The switch has only a default branch, so every action value, including none,
            // produces the export.
            switch (action)
            {
                default:
                    getList();
                    break;
            }

            

        } // 先判断页面IsPostBack属性,非第一次打开页面,不执行此区{}
    }
    public void getList()
    {
        string[] title = new string[] { "消费客户", "操作客户", "消费数量(条)", "余额(条)", "消费日期", "消费类型", "操作类型", "备注" };
        // "1=1" lets every optional condition below be appended with a leading " and". voucher<>0
        // drops rows with a zero amount.
        string where = " 1=1 and voucher<>0 ";
        // Business, service and manager users see only vouchers whose operator is linked to them
        // in tbl_user. Finance users and any other type get no extra restriction.
        if (u.usertype == UserType.business)
        {
            where += " and optuserid in (select userid from tbl_user where businessuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.finance)
        {

        }
        else if (u.usertype == UserType.service)
        {
            where += " and optuserid in (select userid from tbl_user where serviceuserid=" + u.userid + ")";
        }
        else if (u.usertype == UserType.manager)
        {
            where += " and optuserid in (select userid from tbl_user where manageruserid=" + u.userid + ")";
        }

        // charindex(...)>0 is a substring match, so "ab" matches accounts such as "xaby".
        account = Request["account"];
        if (!string.IsNullOrEmpty(account))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SqlText(account) + "',account)>0)";
        }

        operaccount = Request["operaccount"];
        if (!string.IsNullOrEmpty(operaccount))
        {
            where += " and optuserid in (select userid from tbl_user where account like '%" + SqlText(operaccount) + "%')";
        }

        string company = Request["company"];
        if (!string.IsNullOrEmpty(company))
        {
            where += " and userid in (select userid from tbl_user where charindex('" + SqlText(company) + "',company)>0)";
        }

        vouchertype = Request["vouchertype"];
        if (!string.IsNullOrEmpty(vouchertype))
        {
            where += " and vouchertype like '%" + SqlText(vouchertype) + "%'";
        }

        // vtype "0" keeps the two listed consumption and recharge types, and vtype "1" keeps
        // refund and deduction types by substring. Any other value adds no type filter.
        if (!string.IsNullOrEmpty(Request["vtype"]) && Request["vtype"].Equals("0"))
        {
            where += " and vouchertype in('消费','短信充值')";
        }
        else if (!string.IsNullOrEmpty(Request["vtype"]) && Request["vtype"].Equals("1"))
        {
            where += " and (vouchertype like '%退还%' or vouchertype like '%短信返还%' or vouchertype like '%扣除%' or vouchertype like '%扣费%' or vouchertype like '%删除返还%' or vouchertype like '%失败返还%')";
        }
       

        string ismms = Request["ismms"];
        if (!string.IsNullOrEmpty(ismms))
        {
            where += " and ismms='" + SqlText(ismms) + "'";
        }


        starttime = Request["starttime"];
        endtime = Request["endtime"];
        // A missing start defaults to today's date one month back at 00:00:00. A missing end
        // defaults to the current time to the second. Both bounds are inclusive.
        if (string.IsNullOrEmpty(starttime))
        {
            starttime = System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd") + " 00:00:00";

        }
        where += " and createTime>='" + SqlText(starttime) + "'";
        if (string.IsNullOrEmpty(endtime))
        {
            endtime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
        where += " and createTime<='" + SqlText(endtime) + "'";

        BLL.UserBLL userbll = new UserBLL();
        string fields = "*";
        string order = "order by id desc";
        BLL.VoucherBLL bll = new VoucherBLL();
        // A missing or non-numeric page falls back to 1, which together with pageSize covers the
        // whole result.
        PageIndex = Common.DataConverter.StrToInt(Request["page"], 1);
        //基于条件查询数据量
        int count;
        List<Model.Voucher> ulist = bll.GetPageList(pageSize, PageIndex, where, fields, out count, order);
        // The file name carries a timestamp down to ten-thousandths of a second, for example
        // "vouchers" + "yyyyMMddhhmmssffff" + ".csv".
        CreateExcel(ulist, title, "vouchers" + System.DateTime.Now.ToString("yyyyMMddhhmmssffff") + ".csv");
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlText(string value)
    {
        // Null passes through unchanged. Otherwise each single quote is doubled, so a'b becomes
        // a''b and stays inside the quoted SQL literal.
        if (value == null)
        {
            return value;
        }
        return value.Replace("'", "''");
    }

    public void CreateExcel(List<Voucher> statusList, string[] title, string FileName)
    {
        HttpResponse response = this.Page.Response;
        response.ContentType = "text/csv";
        // GB2312 encoding lets the Chinese header and type names be written in that code page.
        response.ContentEncoding = Encoding.GetEncoding("GB2312");
        response.AppendHeader("Content-Disposition", "attachment;filename=" + FileName);
        StringBuilder sb = new StringBuilder();
        string line = "";
        line = "";
        // The titles are joined with commas, and a newline follows only the last one, producing a
        // single header line.
        for (int i = 0; i < title.Length; i++)
        {
            if (i == title.Length - 1)
            {
                line += title[i] + "\n";
            }
            else
            {
                line += title[i] + ",";
            }
        }
        response.Write(line);
        // A null or empty list yields a file containing only the header line.
        if (statusList != null && statusList.Count > 0)
        {
            BLL.UserBLL userbll = new UserBLL();
            // All users are loaded once into a userid-to-account map, so each row is resolved with
            // a dictionary lookup instead of a query.
            List<Model.user> ulist = userbll.GetModelList(" 1=1 ");
            Dictionary<int, string> udic = getuseraccountdic(ulist);

            foreach (Model.Voucher s in statusList)
            {
                string typeName = "短信";
                // ismms 1 is labelled MMS and 2 voice. Every other value, including 0, keeps the
                // SMS label.
                if (s.ismms == 1)
                {
                    typeName = "彩信";
                }
                else if (s.ismms == 2)
                {
                    typeName = "语音";
                }


                string userAccount = "";
                string operatorAccount = "";

                // An id that is absent from the map leaves its column empty instead of throwing.
                if (udic.ContainsKey(s.userid))
                {
                    userAccount = udic[s.userid];
                }

                if (udic.ContainsKey(s.optuserid))
                {
                    operatorAccount = udic[s.optuserid];
                }

                // Each row is written to the response and the builder is then cleared, so the
                // builder holds only one row at a time.
                sb.Append(userAccount + "," +
                    operatorAccount + "," +
                    s.voucher + "," +
                    s.remainpoint + "," +
                    s.createtime + "," +
                    typeName + "," +
                    s.vouchertype + "," +
                    s.remark + "\n");
                response.Write(sb.ToString());
                sb.Clear();
            }
        }
        // Ending the response keeps the page's own markup from being appended after the CSV data.
        response.End();
    }


    /// <summary>
    /// 返回当前的dic<userid,realname>
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, string> getUserdic(List<Model.user> ulist)
    {
        // A null or empty list returns an empty map. If a userid repeats, the later realname
        // overwrites the earlier one.
        Dictionary<int, string> dic = new Dictionary<int, string>();
        
        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user s in ulist)
            {
                dic[s.userid] = s.realname;
            }
        }
        return dic;
    }


    /// <summary>
    /// 返回当前的dic<userid,account>
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, string> getuseraccountdic(List<Model.user> ulist)
    {
        // Same construction as getUserdic but maps userid to account. A duplicate userid keeps the
        // last account seen.
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (ulist != null && ulist.Count > 0)
        {
            foreach (Model.user s in ulist)
            {
                dic[s.userid] = s.account;
            }
        }
        return dic;
    }
}
