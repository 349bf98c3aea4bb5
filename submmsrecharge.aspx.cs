/*
 * Moves MMS points between the logged-in operator and one of their sub-users. Page_Load requires a
 * session user and passes a permission check. It then copies request values into the page's string
 * properties and calls charge when action is "charge". charge reloads the operator, checks the
 * balance for the chosen charge type, and then calls voucherRecharge (operator to target) or
 * voucherDeduct (target back to operator). Each of these writes one tbl_voucher row per side, and
 * charge then adds a log entry. getCharge renders the package options for the form, and charge
 * sends each of its replies through WriteJs, which ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Model;

public partial class _submmsrecharge : Common.Base, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// The string properties below hold request values that Page_Load copies in. They are empty
    /// strings until then and become null when a parameter is absent from the request.
    /// </summary>
    private string _subremainpoint = "";

    public string subremainpoint
    {
        get { return _subremainpoint; }
        set { _subremainpoint = value; }
    }


    private string _remainpoint = "";

    public string remainpoint
    {
        get { return _remainpoint; }
        set { _remainpoint = value; }
    }


    private string _userid = "";

    public string userid
    {
        get { return _userid; }
        set { _userid = value; }
    }


    private string _parentuserid = "";

    public string parentuserid
    {
        get { return _parentuserid; }
        set { _parentuserid = value; }
    }


    private string _parentpayinfo = "";

    public string parentpayinfo
    {
        get { return _parentpayinfo; }
        set { _parentpayinfo = value; }
    }

    /// <summary>
    /// Holds the operator taken from the session in Page_Load; charge replaces it with a freshly
    /// loaded copy, and voucherRecharge and voucherDeduct read its id, company and balances.
    /// </summary>
    private Model.user _user;

    public Model.user u
    {
        get { return _user; }
        set { _user = value; }
    }

    #region Page_Load

    protected void Page_Load(object sender, EventArgs e)
    {

        object userinfo = Session["userinfo"];
        // Without a session user, control moves to session.aspx before any cast or charge happens.
        if (userinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();

        u = (Model.user)userinfo;

        parentpayinfo = Request["parentpayinfo"];

        // checkright comes from the base class; when it returns false, an alert script is written
        // and Response.End stops the page, so no charge can run.
        if (!checkright(422))
        {
            System.Text.StringBuilder stringBuider = new System.Text.StringBuilder();
            stringBuider.Append("<script language='javascript' defer>");
            stringBuider.AppendFormat("alert('{0}');", "您无权给客户充值");
            stringBuider.AppendFormat("location.href='{0}'", "Default.aspx");
            stringBuider.Append("</script>");
            Response.Write(stringBuider.ToString());
            Response.End();
        }

        userid = Request["userid"];
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        subremainpoint = Request["subremainpoint"];

        string action = Request["action"];

        // Only the exact value "charge" triggers a charge; any other or missing action just
        // renders the page.
        if(!string.IsNullOrEmpty(action)&&action.Equals("charge")){
            charge();
        }

    }

    #endregion

    #region 获取套餐数据

    public string getCharge()
    {
        BLL.PackageBLL packagebll = new BLL.PackageBLL();
        String sCharge = "<option value=''>请选择</option>";
        // Only rows with packagetype=1 are listed.
        DataSet dsCharge = packagebll.GetList(" packagetype=1 ");

        // A null result or a DataSet with no tables yields a single placeholder option; a table
        // with no rows yields just the leading "请选择" option.
        if (dsCharge == null || dsCharge.Tables.Count == 0)
        {
            return "<option value=''>暂无套餐</option>";

        }
        foreach (DataRow dr in dsCharge.Tables[0].Rows)
        {

            // Each option value packs point and money with a pipe, so a row with point 100, money
            // 20 and package "A" renders as <option value="100|20">A</option>.
            sCharge = sCharge + "<option value=\"" + dr["point"].ToString() + "|" + dr["money"].ToString() + "\">" + dr["package"].ToString() + "</option>";

        }

        return sCharge;
    }

    #endregion

    #region 充值

    private void charge()
    {
        // int.Parse throws when a parameter is absent or not numeric, so the posting form must
        // send userid, parentuserid, remainpoint and point.
        int i_userid = int.Parse(Request["userid"]);
        int i_parentuserid = int.Parse(Request["parentuserid"]);
        int i_remainpoint = int.Parse(Request["remainpoint"]);
        // Abs turns a negative entry into a positive amount, so the direction comes only from
        // chargeType; Math.Abs throws OverflowException for int.MinValue.
        int point = System.Math.Abs(int.Parse(Request["point"]));
        float money = float.Parse(Request["money"]);
        float price = float.Parse(Request["price"]);
        string remark = Request["remark"];
        string chargeType = Request["chargeType"];

        //只能给自己可管理的下级客户充值(与下级客户列表的范围相同)
        if (!isSubUser(i_userid))
        {
            this.WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        user _user = new BLL.UserBLL().GetModel(i_userid);

        // The operator is reloaded from the database so the balance check below uses current
        // values rather than the session copy.
        u = new BLL.UserBLL().GetModel(u.userid);

        if (chargeType == "充值")
        {
            // The balance check passes when payinfo is 1, when the operator is the admin user, or
            // when mmspoint minus mmsisusedpoint covers point. For example, 500 minus 420 leaves
            // 80, so a charge of 100 is refused.
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.mmspoint - u.mmsisusedpoint >= point)
            {
                voucherRecharge(point, i_userid, money, price, remark, chargeType);
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + _user.account + "充值彩信成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                // The cylaniastr request value has rw10 replaced by = and lornenix by &, and the
                // result becomes the query string for subuser.aspx in the parent frame.
                WriteJs("alert('充值彩信成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {

                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "返还")
        {
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.mmspoint - u.mmsisusedpoint >= point)
            {
                voucherRecharge(point, i_userid, money, price, remark, chargeType);
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + _user.account + "返还彩信成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                WriteJs("alert('返还彩信成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "失败返还")
        {
            if (u.payinfo == 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.mmspoint - u.mmsisusedpoint >= point)
            {
                voucherRecharge(point, i_userid, money, price, remark, chargeType);
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + _user.account + "失败返还彩信成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                WriteJs("alert('失败返还彩信成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "扣除")
        {
            // A deduction checks the target user's available points, not the operator's; with
            // mmspoint 300, used 100 and point 250, the request is refused.
            if (_user.mmspoint - _user.mmsisusedpoint >= System.Math.Abs(point))
            {
                voucherDeduct(point, i_userid, money, price, remark);
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + _user.account + "扣除彩信成功";
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                WriteJs("alert('扣除彩信成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('扣除彩信点数大于客户剩余点数！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);
    }

    #endregion

    #region 充值彩信

    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        // The target is loaded before the updates below, so the remainpoint written to the voucher
        // is computed from the old balance plus point.
        Model.user _user = new BLL.UserBLL().GetModel(userid);
        //扣除的从上级代理商扣除，保存在上级代理商充值记录里
        string sql = "update tbl_user set mmsremainpoint=mmsremainpoint-" + System.Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint+" + System.Math.Abs(point) + " where userid=" + u.userid + " ";
        Common.DbHelperSQL.ExecuteSql(sql);

        // Credits the target on both mmsremainpoint and mmspoint.
        string sql2 = "update tbl_user set mmsremainpoint=mmsremainpoint+" + System.Math.Abs(point) + ",mmspoint=mmspoint+" + System.Math.Abs(point) + " where userid=" + userid + " ";
        Common.DbHelperSQL.ExecuteSql(sql2);

        // Only the two return types also add the amount to the target's mmsrepoint.
        if (chargeType == "返还" || chargeType == "失败返还")
        {
            string sql3 = "update tbl_user set mmsrepoint=mmsrepoint+" + System.Math.Abs(point) + " where userid=" + userid + " ";
            Common.DbHelperSQL.ExecuteSql(sql3);
        }

        // Target voucher row, for example: mmspoint 300, used 100 and point 50 record voucher '50'
        // with remainpoint 250, and its vouchertype is "彩信" followed by chargeType.
        string sql1 = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + System.Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlText(_user.company) + "','彩信" + SqlText(chargeType) + "',1," + money + "," + price + ",'" + SqlText(remark) + "'," + (_user.mmspoint - _user.mmsisusedpoint + System.Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(sql1);

        // Operator voucher row with a negative amount. Its remainpoint comes from u, which charge
        // loaded before the update, minus point.
        string sql4 = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + System.Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlText(u.company) + "','彩信扣费',1," + money + "," + price + ",'" + SqlText(remark) + "'," + (u.mmspoint - u.mmsisusedpoint - System.Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(sql4);
    }

    #endregion

    #region 扣除彩信

    private void voucherDeduct(int point, int userid, float money, float price, string remark) 
    {
        Model.user _user = new BLL.UserBLL().GetModel(userid);
        // Deduction mirrors voucherRecharge: the operator's mmsremainpoint rises and
        // mmsisusedpoint falls by point.
        string sql = "update tbl_user set mmsremainpoint=mmsremainpoint+" + System.Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint-" + System.Math.Abs(point) + " where userid=" + u.userid + " ";
        Common.DbHelperSQL.ExecuteSql(sql);

        // The target loses point from both mmsremainpoint and mmspoint.
        string sql2 = "update tbl_user set mmsremainpoint=mmsremainpoint-" + System.Math.Abs(point) + ",mmspoint=mmspoint-" + System.Math.Abs(point) + " where userid=" + userid + " ";
        Common.DbHelperSQL.ExecuteSql(sql2);

        // Target voucher row: with mmspoint 300, used 100 and point 50, the row is '-50' with
        // remainpoint 150.
        string sql4 = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + System.Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + SqlText(_user.company) + "','彩信扣除',1," + money + "," + price + ",'" + SqlText(remark) + "'," + (_user.mmspoint - _user.mmsisusedpoint - System.Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(sql4);

        // Operator voucher row records the returned amount as positive, with remainpoint equal to
        // the pre-update available points plus point.
        string sql3 = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + System.Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + SqlText(u.company) + "','彩信退还',1," + money + "," + price + ",'" + SqlText(remark) + "'," + (u.mmspoint - u.mmsisusedpoint + System.Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(sql3);
    }
    #endregion

    private static string SqlText(string value)
    {
        // Null becomes an empty string, and each single quote is doubled so the value stays inside
        // its SQL string literal; O'Neil becomes O''Neil.
        return (value ?? "").Replace("'", "''");
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed as the format string, so callers must pass text without { or } or
        // AppendFormat throws FormatException.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Response.End stops the page here, so code after a WriteJs call in the same request does
        // not run.
        Response.End();
    }
}
