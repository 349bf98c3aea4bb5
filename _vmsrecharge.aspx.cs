/*
 * Lets a logged-in operator move voice points (the Vms columns of tbl_user) between their own
 * account and a customer's, and shows the result as a script alert. Page_Load checks the session
 * and right 414, then copies request values into the public string properties. When action is
 * "charge", it calls charge(). charge() reloads the operator, checks balances by chargeType, and
 * calls voucherRecharge or voucherDeduct to update tbl_user and add two tbl_voucher rows. It then
 * logs the operation and ends the response through WriteJs with a redirect back to a list page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Model;
using BLL;
using Common;


public partial class _vmsrecharge : Base
{
    /// <summary>
    /// 子账户剩余点数
    /// </summary>
    public string subremainpoint{ get{ return _subremainpoint; }set { _subremainpoint = value; } }
    /// <summary>
    /// Filled from the request in Page_Load; it stays empty until then and becomes null when the
    /// request lacks the key, as do the similar fields below.
    /// </summary>
    private string _subremainpoint = "";

    /// <summary>
    /// 剩余点数
    /// </summary>
    public string remainpoint { get { return _remainpoint; } set { _remainpoint = value; } }
    private string _remainpoint = "";

    /// <summary>
    /// 用户用户
    /// </summary>
    public string userid { get { return _userid; } set { _userid = value; } }
    private string _userid = "";

    /// <summary>
    /// 用户上级ID
    /// </summary>
    public string parentuserid { get { return _parentuserid; } set { _parentuserid = value; } }
    private string _parentuserid = "";

    /// <summary>
    /// 是否开启支付功能
    /// </summary>
    public string parentpayinfo { get { return _parentpayinfo; } set { _parentpayinfo = value; } }
    private string _parentpayinfo = "";

    public string chargeFrom { get; set; }


    /// <summary>
    /// Holds the operator's user record: first the session copy, then, inside charge(), a fresh
    /// database read that the balance checks and voucher rows use.
    /// </summary>
    public Model.user u
    {
       get { return _user; }
       set { _user = value; }
    }
    /// <summary>
    /// 客户账户
    /// </summary>
    private Model.user _user;

    protected void Page_Load(object sender, EventArgs e)
    {
        //登录验证
        object obj = Session["userinfo"];
        if (obj == null)//为未登录或登录过期
        {
            // Sends a request without a session to session.aspx so that nothing below runs without
            // an operator.
            Server.Transfer("session.aspx");
            Response.End();
        }
        // Runs only after the session check, so it sees only logged-in requests.
        DataSecurity.ProcessRequest();
        //登录验证结束
        u = (Model.user)obj;


        parentpayinfo = Request["parentpayinfo"];
        //权限判断
        if (!checkright(414))
        {
            // Alerts the missing right and redirects to Default.aspx; Response.End keeps the rest
            // of the page from running.
            StringBuilder strScript = new StringBuilder();
            strScript.Append("<script language='javascript' defer>");
            strScript.AppendFormat("alert('{0}');", "您无权给客户充值");
            strScript.AppendFormat("location.href='{0}'", "Default.aspx");
            strScript.Append("</script>");
            Response.Write(strScript.ToString());
            Response.End();
        }

        userid = Request["userid"];
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        chargeFrom = Request["chargeFrom"];
        subremainpoint = Request["subremainpoint"];
        string action = Request["action"];

        // The comparison is exact and case-sensitive; any other action only renders the page with
        // the copied values.
        if (!string.IsNullOrEmpty(action) && action.Equals("charge"))
        {
            charge();
        }
    }


    /// <summary>
    /// Builds HTML option tags for packages of type 2; each value joins point and money with "|",
    /// so point 1000 and money 50 give "1000|50". A table with no rows yields only the placeholder
    /// option.
    /// </summary>
    public string getCharge()
    {
        BLL.PackageBLL bll = new BLL.PackageBLL();
        string strChargeSelect = "<option value=''>请选择</option>";
        DataSet ds1 = bll.GetList(" packagetype=2 ");
        if (ds1 == null || ds1.Tables.Count == 0)
        { 
            return "<option value=''>暂无套餐</option>";
        }
        foreach (DataRow drow in ds1.Tables[0].Rows)
        {
            strChargeSelect += "<option value=\"" + drow["point"].ToString() + "|" + drow["money"].ToString() + "\">" + drow["package"].ToString() + "</option>";
        }
        return strChargeSelect;
    }

    private void charge()
    {

        // int.Parse and float.Parse throw on missing or non-numeric values, so bad input fails
        // before any balance changes.
        int userid = int.Parse(Request["userid"]);
        int parentuserid = int.Parse(Request["parentuserid"]);
        int remainpoint = int.Parse(Request["remainpoint"]);
        // The posted sign is dropped, so -500 becomes 500; the direction of the move comes only
        // from chargeType.
        int point = Math.Abs(int.Parse(Request["point"]));
        float money = float.Parse(Request["money"]);
        float price = float.Parse(Request["price"]);
        string remark = Request["remark"];
        string chargeType = Request["chargeType"];

        // Chooses the list page for the final redirect; chargeFrom was copied in Page_Load.
        string sURLStr = "user.aspx";
        if (!string.IsNullOrEmpty(chargeFrom) && chargeFrom == "manager")
        {
            sURLStr = "manager.aspx";
        }
        //只能给自己可管理的客户(客户列表的范围)或员工列表里自己的下级员工充值
        if (!isOwnUser(userid) && !isOwnStaff(userid))
        {
            // WriteJs ends the response, so no points change for a user outside the operator's
            // scope.
            WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        //添加点数
        BLL.UserBLL userBll = new BLL.UserBLL();
        Model.Log log;
        // model is the customer before any update; the balances recorded later are derived from
        // these pre-update values.
        Model.user model = userBll.GetModel(userid);
        // Re-reads the operator so the balance check uses current database values, not the session
        // copy.
        u = new BLL.UserBLL().GetModel(u.userid);

        if (chargeType == "充值")
        {
            // Allowed when payinfo is 1, when the operator is the system admin account, or when
            // available points cover the amount; e.g. Vmspoint 10000 with 9500 used leaves 500, so
            // a 600-point request is refused otherwise.
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                log = new Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + model.account + "充值语音成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new LogBLL().Add(log);
                WriteJs("alert('充值语音成功');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
        }
        else if (chargeType == "返还")
        {
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                log = new Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + model.account + "返还语音成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new LogBLL().Add(log);
                WriteJs("alert('返还语音成功');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
        }
        else if (chargeType == "失败返还")
        {
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.Vmspoint - u.Vmsisusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                log = new Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + model.account + "失败返还语音成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new LogBLL().Add(log);
                WriteJs("alert('失败返还语音成功');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
        }
        else if (chargeType == "扣除")
        {
            // For a deduction, the check uses the customer's available points, not the operator's.
            if ((model.Vmspoint - model.Vmsisusedpoint) >= Math.Abs(point))
            {
                voucherDeduct(point, userid, money, price, remark);

                log = new Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + model.account + "扣除语音成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new LogBLL().Add(log);
                WriteJs("alert('扣除语音成功');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
            else
            {
                WriteJs("alert('扣除语音点数大于客户剩余点数！');parent.locationframehref('" + BackScriptUrl(sURLStr) + "');");
            }
        }

        // Stores a fresh operator record in the session so later pages see the changed balances.
        Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
    }

    /// <summary>
    /// 返回列表页地址（JavaScript字符串）
    /// </summary>
    private string BackScriptUrl(string page)
    {
        // Rebuilds a query string from cylaniastr by turning "rw10" into "=" and "lornenix" into
        // "&", then encodes it for the single-quoted script strings it is placed in.
        return HttpUtility.JavaScriptStringEncode(page + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&"));
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlText(string value)
    {
        // Doubles single quotes for SQL literals; null stays null, and concatenating it between
        // quotes gives an empty literal.
        return value == null ? null : value.Replace("'", "''");
    }

    /// <summary>
    /// 语音充值/返还/失败返还
    /// </summary>
    /// <param name="point"></param>
    /// <param name="userid"></param>
    /// <param name="money"></param>
    /// <param name="price"></param>
    /// <param name="remark"></param>
    /// <param name="chargeType"></param>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        // Loaded before the updates, so the remainpoint recorded below adds the amount back in by
        // hand.
        Model.user model = new BLL.UserBLL().GetModel(userid);

        //上级剩余点数扣除
        string sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint-" + Math.Abs(point) + ",Vmsisusedpoint=Vmsisusedpoint+" + Math.Abs(point) + " where userid=" + this.u.userid + " ";
        // Lowers the operator's Vmsremainpoint and raises Vmsisusedpoint by the same amount.
        DbHelperSQL.ExecuteSql(sql);

        sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint+" + Math.Abs(point) + ",Vmspoint=Vmspoint+" + Math.Abs(point) + " where userid=" + userid + " ";
        // Raises both Vmsremainpoint and Vmspoint of the customer, so their available points
        // (Vmspoint - Vmsisusedpoint) grow by the amount.
        DbHelperSQL.ExecuteSql(sql);

        //记录下级返还的点数
        if (chargeType == "返还" || chargeType == "失败返还")
        {
            // Returns are also summed into Vmsrepoint, which plain recharges leave alone.
            sql = "update tbl_user set Vmsrepoint=Vmsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
            DbHelperSQL.ExecuteSql(sql);
        }

        //添加点数流水记录：下级
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + this.u.userid + ",'" + SqlText(model.company) + "','语音" + SqlText(chargeType) + "',2," + money + "," + price + ",'" + SqlText(remark) + "'," + (model.Vmspoint - model.Vmsisusedpoint + Math.Abs(point)) + "," + this.u.userid + ")";
        // Customer row: a positive amount, type "语音" plus chargeType, and ismms 2; e.g. Vmspoint
        // 2000, 500 used and 300 points record remainpoint 1800.
        DbHelperSQL.ExecuteSql(sql);

        //帐户扣费记录
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + this.u.userid + "," + this.u.userid + ",'" + SqlText(u.company) + "','语音扣费',2," + money + "," + price + ",'" + SqlText(remark) + "'," + (u.Vmspoint - u.Vmsisusedpoint - Math.Abs(point)) + "," + this.u.userid + ")";

        // Operator row with a negative amount; remainpoint comes from the reloaded u minus the
        // amount, so 5000 available and 300 points record 4700.
        DbHelperSQL.ExecuteSql(sql);
    }
    /// <summary>
    /// 语音点数扣除
    /// </summary>
    /// <param name="point"></param>
    /// <param name="userid"></param>
    /// <param name="money"></param>
    /// <param name="price"></param>
    /// <param name="remark"></param>
    private void voucherDeduct(int point, int userid, float money, float price, string remark)
    {
        // Mirrors voucherRecharge with the signs reversed: points go from the customer back to the
        // operator.
        Model.user model = new BLL.UserBLL().GetModel(userid);

        //上级剩余点数返还
        string sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint+" + Math.Abs(point) + ",Vmsisusedpoint=Vmsisusedpoint-" + Math.Abs(point) + " where userid=" + this.u.userid + " ";
        // Gives the points back to the operator by raising Vmsremainpoint and lowering
        // Vmsisusedpoint.
        DbHelperSQL.ExecuteSql(sql);

        //下级点数扣除
        sql = "update tbl_user set Vmsremainpoint=Vmsremainpoint-" + Math.Abs(point) + ",Vmspoint=Vmspoint-" + Math.Abs(point) + " where userid=" + userid + " ";
        // Takes the amount from both Vmsremainpoint and Vmspoint of the customer, so the
        // customer's available points fall by the amount.
        DbHelperSQL.ExecuteSql(sql);

        //添加点数流水记录：下级
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + userid + "," + this.u.userid + ",'" + SqlText(model.company) + "','语音扣除',2," + money + "," + price + ",'" + SqlText(remark) + "'," + (model.Vmspoint - model.Vmsisusedpoint - Math.Abs(point)) + "," + this.u.userid + ")";
        // Customer row with a negative amount; remainpoint is the pre-update available minus the
        // amount, e.g. 1800 available and 300 points record 1500.
        DbHelperSQL.ExecuteSql(sql);
        //帐户退还记录
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + this.u.userid + "," + this.u.userid + ",'" + SqlText(u.company) + "','语音退还',2," + money + "," + price + ",'" + SqlText(remark) + "'," + (u.Vmspoint - u.Vmsisusedpoint + Math.Abs(point)) + "," + this.u.userid + ")";
        // Operator row with a positive amount; remainpoint is the operator's available points plus
        // the amount.
        DbHelperSQL.ExecuteSql(sql);
    }

    /// <summary>
    /// Wraps the given script in a script tag, writes it, and ends the response; in ASP.NET,
    /// Response.End stops the page, so code after any call to this in charge() does not run.
    /// </summary>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strScript = new StringBuilder();
        strScript.Append("<script language='javascript' type='text/javascript'>");
        strScript.AppendFormat(jsContent);
        strScript.Append("</script>");
        Response.Write(strScript.ToString());
        Response.End();
    }
}
