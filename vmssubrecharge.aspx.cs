/*
 * Implements a page where a logged-in user with permission 422 moves voice points to or from one
 * of their sub-accounts. Page_Load checks the session and the permission, copies request values
 * into properties, and runs charge() only when action is "charge". charge() reloads both accounts,
 * checks the balance for the chosen charge type, then calls voucherRecharge or voucherDeduct to
 * update tbl_user and write two tbl_voucher rows. Each outcome is reported through WriteJs, which
 * writes an alert script and ends the response. getCharge builds the package drop-down that the
 * page can render.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using ASP;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using Model;
using BLL;
using System.Text;

public partial class _vmssubrecharge : Common.Base
{
    /// <summary>
    /// These hold raw request strings set in Page_Load. Request returns null for an absent
    /// parameter, so the initial empty string is replaced by null in that case.
    /// </summary>
    private string _subremainpoint = "";
    private string _remainpoint = "";
    private string _userid = "";
    private string _parentuserid = "";
    private string _parentpayinfo = "";
    public string subremainpoint
    {
        get { return _subremainpoint; }
        set { _subremainpoint = value; }
    }
    public string remainpoint
    {
        get { return _remainpoint; }
        set { _remainpoint = value; }
    }
    public string parentpayinfo
    {
        get { return _parentpayinfo; }
        set { _parentpayinfo = value; }
    }
    public string parentuserid
    {
        get { return _parentuserid; }
        set { _parentuserid = value; }
    }
    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }
    /// <summary>
    /// This is the logged-in user, first taken from the session and then reloaded from the database
    /// inside charge() so that balance checks use stored values.
    /// </summary>
    private Model.user _user;
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    /// <summary>
    /// The order matters: the session check comes first, then the cast of the session object to
    /// Model.user, then the permission check. Only then does the optional charge action run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //验证是否登录
        object user = this.Session["userinfo"];
        if (user == null)
        {
            // Server.Transfer hands the request to session.aspx, so nothing below runs for a
            // visitor without a session.
            this.Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)user;
        parentpayinfo = Request["parentpayinfo"];
        //验证权限
        if (!base.checkright(422))
        {
            // When permission 422 is missing, the page writes an alert and a redirect to
            // Default.aspx. Response.End stops the request before any charge can run.
            StringBuilder strb = new StringBuilder();
            strb.Append("<script language='javascript' defer>");
            strb.AppendFormat("alert('{0}');", "您无权给客户充值");
            strb.AppendFormat("location.href='{0}'", "Default.aspx");
            strb.Append("</script>");
            Response.Write(strb.ToString());
            Response.End();
        }

        userid = Request["userid"];//子账户ID
        parentuserid = Request["parentuserid"];//母账户ID
        remainpoint = Request["remainpoint"];//母账户剩余点数
        subremainpoint = Request["subremainpoint"];//子账户剩余点数
        string action = Request["action"];
        // Any other action value, or none, leaves the page to render normally without changing
        // data.
        if (!string.IsNullOrEmpty(action))
        {
            if (action.Equals("charge"))
            {
                charge();
            }
        }
    }

    /// <summary>
    /// 获取套餐
    /// </summary>
    public string getCharge()
    {
        // Packages of type 2 become option tags whose value is "point|money", so a row with point
        // 1000 and money 50 gives value "1000|50". A null DataSet or one with no tables gives a
        // single "no package" option. Zero rows gives only the "please select" option.
        PackageBLL bll = new PackageBLL();
        string html = "<option value=''>请选择</option>";
        DataSet ds = bll.GetList(" packagetype=2 ");
        if (ds == null || ds.Tables.Count == 0) { return "<option value=''>暂无套餐</option>"; }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            html += "<option value=\"" + dr["point"].ToString() + "|" + dr["money"].ToString() + "\">" + dr["package"].ToString() + "</option>";
        }
        return html;
    }
    /// <summary>
    /// 充值
    /// </summary>
    private void charge()
    {
        // int.Parse and float.Parse throw on missing or non-numeric values. Math.Abs makes the
        // point count non-negative, so -20 is treated as 20.
        int userid = int.Parse(Request["userid"]);//子账户ID
        int parentuserid = int.Parse(Request["parentuserid"]);//母账户ID
        int remainpoint = int.Parse(Request["remainpoint"]);//母账户剩余点数
        int point = Math.Abs(int.Parse(Request["point"]));//充值的点数
        float money = float.Parse(Request["money"]);//总价
        float price = float.Parse(Request["price"]);//单价
        string remark = Request["remark"];
        string chargeType = Request["chargeType"];//充值方式

        //只能给自己可管理的下级客户充值(与下级客户列表的范围相同)
        if (!isSubUser(userid))
        {
            this.WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        // The sub-account and the current user are both re-read from the database, so the checks
        // below use stored balances and not the session copy.
        Model.user subuser = new UserBLL().GetModel(userid);//子账户
        u = new UserBLL().GetModel(u.userid);//当前登陆用户
        // Only these four chargeType values do anything. The first three all move points from the
        // current user to the sub-account, and "扣除" moves points back.
        if (chargeType == "充值")
        {
            //当前登陆用户可用数量大于充值的数量才可充值
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                // The transfer is allowed for payinfo 1, for the system admin user, or when the
                // available balance covers the request. For example, Vmspoint 500 with
                // Vmsisusedpoint 450 leaves 50, so a 60-point transfer is refused.
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //添加日志
                Model.Log logm = new Model.Log();
                logm.ip = Common.Utils.GetIp();
                logm.content = u.account + "为" + subuser.account + "充值语音成功";
                logm.userid = u.userid;
                new LogBLL().Add(logm);
                this.WriteJs("alert('充值语音成功');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
        }
        else if (chargeType == "返还")
        {
            //当前登陆用户可用数量大于充值的数量才可充值
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //添加日志
                Model.Log logm = new Model.Log();
                logm.ip = Common.Utils.GetIp();
                logm.content = u.account + "为" + subuser.account + "返还语音成功";
                logm.userid = u.userid;
                new LogBLL().Add(logm);
                this.WriteJs("alert('返还语音成功');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
        }
        else if (chargeType == "失败返还")
        {
            //当前登陆用户可用数量大于充值的数量才可充值
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //添加日志
                Model.Log logm = new Model.Log();
                logm.ip = Common.Utils.GetIp();
                logm.content = u.account + "为" + subuser.account + "失败返还语音成功";
                logm.userid = u.userid;
                new LogBLL().Add(logm);
                this.WriteJs("alert('失败返还语音成功');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
        }
        else if (chargeType == "扣除")
        {
            //客户可用数量大于扣除的数量才可扣除
            if (subuser.Vmspoint - subuser.Vmsisusedpoint >= Math.Abs(point))
            {
                // A deduction is checked against the sub-account's available points. For example,
                // Vmspoint 100 with Vmsisusedpoint 30 leaves 70, so deducting 80 is refused.
                voucherDeduct(point, userid, money, price, remark);
                //添加日志
                Model.Log logm = new Model.Log();
                logm.ip = Common.Utils.GetIp();
                logm.content = u.account + "为" + subuser.account + "扣除语音成功";
                logm.userid = u.userid;
                new LogBLL().Add(logm);
                this.WriteJs("alert('扣除语音成功');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
            else
            {
                this.WriteJs("alert('扣除语音点数大于客户剩余点数！');parent.locationframehref('subuser.aspx?" + SubuserQuery() + "');");
            }
        }
        //重新把修改的值赋给session变量
        this.Session["userinfo"] = new UserBLL().GetModel(u.userid);
    }
    /// <summary>
    /// This rebuilds the list page's query string from cylaniastr by turning rw10 into = and
    /// lornenix into &amp;. The result is then encoded for use inside the JavaScript string
    /// literal.
    /// </summary>
    private string SubuserQuery()
    {
        return HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&"));
    }
    /// <summary>
    /// Single quotes are doubled so a value stays inside its SQL string literal. A null input
    /// returns null, which string concatenation writes as empty.
    /// </summary>
    private static string SqlQuote(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        // subuser is read before the updates below, so the voucher balances are computed from
        // pre-transfer values plus or minus the point count.
        Model.user subuser = new UserBLL().GetModel(userid);//子账户
        //将当前充账户值点数减去已使用点数和要充值的点数 已使用点数加上要充值的点数    
        string sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint-" + Math.Abs(point) + ",Vmsisusedpoint=Vmsisusedpoint+" + Math.Abs(point) + " where userid=" + u.userid + " ";
        // The operator's Vmsremainpoint falls by the point count and Vmsisusedpoint rises by it.
        DbHelperSQL.ExecuteSql(sql);
        //更新代充户的已用点数和总点数（包括用来做错误校正）
        sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint+" + Math.Abs(point) + ",Vmspoint=Vmspoint+" + Math.Abs(point) + " where userid=" + userid + " ";
        // The sub-account gains the same points in both Vmsremainpoint and Vmspoint.
        DbHelperSQL.ExecuteSql(sql);
        //充值成功更新保费账户已划拨语音
        if (chargeType == "返还" || chargeType == "失败返还")
        {
            // Returns and failure returns are also accumulated in the sub-account's Vmsrepoint.
            sql = "update tbl_user set Vmsrepoint=Vmsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
            DbHelperSQL.ExecuteSql(sql);
        }
        //삽입정산명세표(子账户记录凭证)
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlQuote(subuser.company) + "','语音" + SqlQuote(chargeType) + "',2," + money + "," + price + ",'" + SqlQuote(remark) + "'," + (subuser.Vmspoint - subuser.Vmsisusedpoint + Math.Abs(point)) + "," + u.userid + ")";
        // The sub-account voucher records the positive amount and its new available balance. For
        // example, Vmspoint 100, used 30 and point 20 give a remainpoint of 90.
        DbHelperSQL.ExecuteSql(sql);
        //充值人账户记录凭证
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlQuote(u.company) + "','语音扣费',2," + money + "," + price + ",'" + SqlQuote(remark) + "'," + ((u.Vmspoint - u.Vmsisusedpoint) - Math.Abs(point)) + "," + u.userid + ")";
        // The operator's voucher records the same amount as a negative string such as '-20',
        // together with the operator's available balance minus the points.
        DbHelperSQL.ExecuteSql(sql);
    }
    private void voucherDeduct(int point, int userid, float money, float price, string remark)
    {
        Model.user subuser = new UserBLL().GetModel(userid);//子账户
        //将扣除的点数退回当前账户 已使用点数减去扣除的点数
        string sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint+" + Math.Abs(point) + ",Vmsisusedpoint=Vmsisusedpoint-" + Math.Abs(point) + " where userid=" + u.userid + " ";
        // This mirrors voucherRecharge in reverse: the operator's remaining points rise and its
        // used points fall.
        DbHelperSQL.ExecuteSql(sql);
        //更新代充户的剩余点数和总点数
        sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint-" + Math.Abs(point) + ",Vmspoint=Vmspoint-" + Math.Abs(point) + " where userid=" + userid + " ";
        // The sub-account loses the points from both its remaining and total counts.
        DbHelperSQL.ExecuteSql(sql);

        //삽입정산명세표(子账户记录凭证)
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlQuote(subuser.company) + "','语音扣除',2," + money + "," + price + ",'" + SqlQuote(remark) + "'," + ((subuser.Vmspoint - subuser.Vmsisusedpoint) - Math.Abs(point)) + "," + u.userid + ")";
        // The sub-account voucher is negative here, and its balance is the pre-update available
        // balance minus the points.
        DbHelperSQL.ExecuteSql(sql);
        //充值人账户记录凭证
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlQuote(u.company) + "','语音退还',2," + money + "," + price + ",'" + SqlQuote(remark) + "'," + ((u.Vmspoint - u.Vmsisusedpoint) + Math.Abs(point)) + "," + u.userid + ")";
        DbHelperSQL.ExecuteSql(sql);
    }
    /// <summary>
    /// The script is written and Response.End stops the request, so nothing after a call to WriteJs
    /// in the caller runs.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strb = new StringBuilder();
        strb.Append("<script language='javascript' type='text/javascript'>");
        strb.AppendFormat(jsContent);
        strb.Append("</script>");
        Response.Write(strb.ToString());
        Response.End();
    }
}
