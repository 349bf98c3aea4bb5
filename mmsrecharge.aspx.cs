/*
 * Serves the MMS point top-up page for a logged-in operator. Page_Load checks the session and the
 * recharge right, then copies request values into the page properties. When action is "charge", it
 * runs charge(), which parses the form and checks that the target user belongs to the operator.
 * charge() then moves points between the operator and the target through voucherRecharge or
 * voucherDeduct, depending on chargeType, and writes a log entry. Each outcome is reported by
 * WriteJs, which shows an alert, sends the parent frame back to the list page built by ListQuery,
 * and ends the response.
 */
using System;
using System.Data;
using System.Text;
using Utils=Common.Utils;
using BLL;
using Model;

public partial class mmsrecharge : Common.Base
{
    #region  定义字段
    private string _subremainpoint = "";            //下级套餐点数
    private string _remainpoint = "";               //当前登录余额
    private string _userid = "";                    //客户编号(当前编辑客户)
    private string _parentuserid = "";              //代理商编号
    private string _parentpayinfo = "";             //代理商支付方式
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
    /// Filled from the request in Page_Load; the value "manager" makes charge() return to
    /// manager.aspx instead of user.aspx.
    /// </summary>
    public string chargeFrom { set; get; }
    private Model.user _user;
    /// <summary>
    /// The operator. It is first taken from the session object and is reloaded from storage in
    /// charge(); the voucher methods treat it as the other side of every transfer.
    /// </summary>
    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }
    #endregion

    #region Page_Load
    /// <summary>
    /// 页面初始化加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        // No session object means the login has expired, so the request goes to session.aspx
        // before any request data is read.
        if (userinfo == null)            //超时
        {
            Server.Transfer("session.aspx");
            Response.End();
            return;
        }
        Common.DataSecurity.ProcessRequest();
        u = (Model.user)userinfo;
        parentpayinfo = Request["parentpayinfo"];
        // Response.End after the alert stops the page, so a request without the MMS recharge right
        // never reaches the charge branch below.
        if (!checkright((int)Common.EN_Rights.客户管理_彩信充值))
        {
            StringBuilder Builder = new StringBuilder();
            Builder.Append("<script language='javascript' defer>");
            Builder.AppendFormat("alert('{0}');", "您无权给客户充值");
            Builder.AppendFormat("location.href='{0}'", "Default.aspx");
            Builder.Append("</script>");
            Response.Write(Builder.ToString());
            Response.End();
        }
        // These string copies feed the page properties only; charge() parses the request again on
        // its own.
        userid = Request["userid"];
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        chargeFrom=Request["chargeFrom"];
        subremainpoint = Request["subremainpoint"];
        string action = Request["action"];
        // Only the exact value "charge" starts a transfer; any other or missing action just
        // renders the page.
        if (!string.IsNullOrEmpty(action) && action.Equals("charge"))
        {
            charge();
        }
    }
    #endregion

    #region getCharge
    /// <summary>
    /// 获取套餐
    /// </summary>
    /// <returns></returns>
    public string getCharge()
    {
        PackageBLL packageBLL = new PackageBLL();
        string option = "<option value=''>请选择</option>";
        // Only packages whose packagetype is 1 are listed.
        DataSet ds = packageBLL.GetList(" packagetype=1 ");
        // A missing DataSet or table gives a single "no packages" option, while an empty table
        // gives only the "please select" option.
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无套餐</option>";
        }
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            // The option value packs points and price, so a row with point 1000 and money 50
            // yields value "1000|50", with the package name as the text.
            option += "<option value=\"" + row["point"].ToString() + "|" + row["money"].ToString() + "\">" + row["package"].ToString() + "</option>";
        }
        return option;

    }
    #endregion

    #region charge
    /// <summary>
    /// 充值
    /// </summary>
    private void charge()
    {
        // int.Parse and float.Parse throw if a field is missing or not numeric, so a malformed
        // request fails before any update.
        int userid = int.Parse(Request["userid"]);
        int parentuserid = int.Parse(Request["parentuserid"]);
        int remainpoint = int.Parse(Request["remainpoint"]);
        // The sign of the input is dropped, so -500 and 500 both mean 500 points; the direction of
        // the transfer comes only from chargeType.
        int point = Math.Abs(int.Parse(Request["point"]));
        float money = float.Parse(Request["money"]);
        float price = float.Parse(Request["price"]);
        string remark = Request["remark"];
        string chargeType = Request["chargeType"];
        string url = "user.aspx";
        if (!string.IsNullOrEmpty(chargeFrom) && chargeFrom == "manager")
        {
            url = "manager.aspx";
        }
        //只能给自己可管理的客户(客户列表的范围)或员工列表里自己的下级员工充值
        if (!isOwnUser(userid) && !isOwnStaff(userid))
        {
            // WriteJs ends the response, so a target outside the operator's users and staff stops
            // here.
            WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        UserBLL userBLL = new UserBLL();
        Model.user su = userBLL.GetModel(userid);
        // The operator is read fresh so the balance check uses current figures, not the session
        // snapshot.
        u = userBLL.GetModel(u.userid);
        if (chargeType == "充值")
        {
            // A credit passes if payinfo is 1, if the operator is the system admin, or if the
            // operator's available points cover the amount. For example, mmspoint 5000 with 4200
            // used leaves 800, so a request for 1000 is refused.
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || (u.mmspoint - u.mmsisusedpoint) >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                Log log = new Log();
                log.ip = Utils.GetIp();
                log.content = u.account + "为" + su.account + "充值彩信成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                LogBLL logBLL = new LogBLL();
                logBLL.Add(log);
                WriteJs("alert('充值彩信成功');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
        }
        else if (chargeType == "返还")
        {
            // A return uses the same operator-side check as a plain recharge.
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || (u.mmspoint - u.mmsisusedpoint) >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                Log log = new Log();
                log.ip = Utils.GetIp();
                log.content = u.account + "为" + su.account + "返还彩信成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                LogBLL logBLL = new LogBLL();
                logBLL.Add(log);
                WriteJs("alert('返还彩信成功');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
        }
        else if (chargeType == "失败返还")
        {
            // A failure return uses the same operator-side check as well; only the log text
            // differs.
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || (u.mmspoint - u.mmsisusedpoint) >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                Log log = new Log();
                log.ip = Utils.GetIp();
                log.content = u.account + "为" + su.account + "失败返还彩信成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                LogBLL logBLL = new LogBLL();
                logBLL.Add(log);
                WriteJs("alert('失败返还彩信成功');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
        }
        else if (chargeType == "扣除")
        {
            // A deduction checks the target's available points instead of the operator's. For
            // example, a target with 300 total and 100 used can lose at most 200.
            if (su.mmspoint - su.mmsisusedpoint >= Math.Abs(point))
            {
                voucherDeduct(point, userid, money, price, remark);
                Log log = new Log();
                log.ip = Utils.GetIp();
                log.content = u.account + "为" + su.account + "扣除彩信成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                LogBLL logBLL = new LogBLL();
                logBLL.Add(log);
                WriteJs("alert('扣除彩信成功');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }
            else
            {
                WriteJs("alert('扣除彩信点数大于客户剩余点数！');parent.locationframehref('" + url + "?" + ListQuery() + "');");
            }

        }
        // Puts a freshly loaded operator record into the session.
        Session["userinfo"] = userBLL.GetModel(u.userid);
    }
    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="point"></param>
    /// <param name="userid"></param>
    /// <param name="money"></param>
    /// <param name="price"></param>
    /// <param name="remark"></param>
    /// <param name="chargeType"></param>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        // The target is loaded before the updates, so the remainpoint written to its voucher is
        // the pre-update balance plus the points.
        Model.user user = new UserBLL().GetModel(userid);
        // The operator's used count rises by the amount, so its available points (mmspoint minus
        // mmsisusedpoint) fall by the same figure.
        string SqlString = "update tbl_user set mmsremainpoint=mmsremainpoint-" + Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint+" + Math.Abs(point) + " where userid=" + u.userid + " ";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        // The target gains the points both in its remaining balance and in its total.
        SqlString = "update tbl_user set mmsremainpoint=mmsremainpoint+" + Math.Abs(point) + ",mmspoint=mmspoint+" + Math.Abs(point) + " where userid=" + userid + " ";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        if (chargeType == "返还" || chargeType == "失败返还")
        {
            // Both return types also add the amount to the target's mmsrepoint running total.
            SqlString = "update tbl_user set mmsrepoint=mmsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
            Common.DbHelperSQL.ExecuteSql(SqlString);
        }
        // Writes the target's positive voucher typed as MMS plus chargeType. For example, a target
        // with 300 total and 100 used that receives 500 records a remainpoint of 700.
        SqlString = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlEscape(user.company) + "',"
                                                                                    + "'彩信" + SqlEscape(chargeType) + "',1," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (user.mmspoint - user.mmsisusedpoint + Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        // Writes the operator's matching negative voucher, with its remaining balance taken from u
        // as read in charge() minus the points.
        SqlString = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlEscape(u.company) + "',"
                                                                                    + "'彩信扣费',1," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (u.mmspoint - u.mmsisusedpoint - Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(SqlString);
    }
    /// <summary>
    /// 扣除
    /// </summary>
    /// <param name="point"></param>
    /// <param name="userid"></param>
    /// <param name="money"></param>
    /// <param name="price"></param>
    /// <param name="remark"></param>
    private void voucherDeduct(int point, int userid, float money, float price, string remark)
    {
        Model.user user = new UserBLL().GetModel(userid);
        // Mirrors voucherRecharge: the operator's used count drops, which gives the points back to
        // the operator.
        string SqlString = "update tbl_user set mmsremainpoint=mmsremainpoint+" + Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint-" + Math.Abs(point) + " where userid=" + u.userid + " ";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        // The target loses the points from both its remaining balance and its total.
        SqlString = "update tbl_user set mmsremainpoint=mmsremainpoint-" + Math.Abs(point) + ",mmspoint=mmspoint-" + Math.Abs(point) + " where userid=" + userid + " ";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        // Writes the target's negative voucher; 300 total with 100 used and a 150-point deduction
        // records 50.
        SqlString = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlEscape(user.company) + "',"
                                                                                    + "'彩信扣除',1," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (user.mmspoint - user.mmsisusedpoint - Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(SqlString);
        // Writes the operator's positive voucher for the points returned to it.
        SqlString = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlEscape(u.company) + "',"
                                                                                    + "'彩信退还',1," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (u.mmspoint - u.mmsisusedpoint + Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(SqlString);
    }
    #endregion
    /// <summary>
    /// 输出JS脚本
    /// </summary>
    /// <param name="jsContent">JS脚本</param>
    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append("<script language='javascript' type='text/javascript'>");
        // Calling AppendFormat with no arguments still parses jsContent as a format string, so any
        // literal brace in it must be doubled.
        builder.AppendFormat(jsContent);
        builder.Append("</script>");
        Response.Write(builder.ToString());
        // Response.End stops the page, so no code after a WriteJs call in the caller runs.
        Response.End();
    }
    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    /// <param name="value">原始字符串</param>
    private static string SqlEscape(string value)
    {
        // Doubling single quotes keeps a value inside its SQL string literal, so a'b becomes a''b;
        // null passes through unchanged.
        return value == null ? null : value.Replace("'", "''");
    }
    /// <summary>
    /// 返回列表页的查询字符串(JS字符串编码)
    /// </summary>
    private string ListQuery()
    {
        // Rebuilds the list page's query from cylaniastr by turning rw10 into = and lornenix into
        // &, so prw102lornenixqrw10x becomes p=2&q=x. The result is then encoded to fit inside the
        // single-quoted script string, and a missing parameter throws here.
        return System.Web.HttpUtility.JavaScriptStringEncode(Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&"));
    }
}
