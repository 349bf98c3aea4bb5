/*
 * Lets a logged-in operator add, return or deduct message points for a lower-level user, and
 * builds the package list for the form. Page_Load checks the session user and the right passed to
 * checkright. It then copies request fields into public string properties for the page markup, and
 * runs charge only when action is charge. charge reloads the operator from the database and checks
 * the balance that fits the charge type. It then calls voucherRecharge or voucherDeduct, which
 * move points between the two tbl_user rows and write one tbl_voucher record for each side.
 * Results go back to the browser as script through WriteJs, which ends the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using Common;
public partial class subrecharge : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// These fields hold raw request strings for the markup; each is null when its parameter is
    /// absent.
    /// </summary>
    private string _subremainpoint = "";
    private string _remainpoint = "";
    private string _userid = "";
    private string _parentuserid = "";
    private string _parentpayinfo = "";

    /// <summary>
    /// Operator model; Page_Load sets it from the session, and charge replaces it with a fresh
    /// database copy before any balance check.
    /// </summary>
    private Model.user _user;

    public string subremainpoint
    {
        get
        {
            return _subremainpoint;
        }
        set
        {
            _subremainpoint = value;
        }
    }
    public string remainpoint
    {
        get
        {
            return _remainpoint;
        }
        set
        {
            _remainpoint = value;
        }
    }
    public string parentpayinfo
    {
        get
        {
            return _parentpayinfo;
        }
        set
        {
            _parentpayinfo = value;
        }
    }
    public string parentuserid
    {
        get
        {
            return _parentuserid;
        }
        set
        {
            _parentuserid = value;
        }
    }
    public string userid
    {
        get
        {
            return _userid;
        }
        set
        {
            _userid = value;
        }
    }
    public Model.user u
    {
        get
        {
            return _user;
        }
        set
        {
            _user = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        //验证用户会话是否失效
        object obj = Session["userinfo"];
        // Server.Transfer ends this page's execution, so no later line runs without a session
        // user.
        if (obj == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }

        Common.DataSecurity.ProcessRequest();
        u = (Model.user)obj;

        parentpayinfo = Request["parentpayinfo"];

        // Without the right, an alert-and-redirect script is written and Response.End stops the
        // page, so charge can never run.
        if (!checkright(421))
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append("<script language='javascript' defer>");
            strBuilder.AppendFormat("alert('{0}');", "您无权给客户充值");
            strBuilder.AppendFormat("location.href='{0}'", "Default.aspx");
            strBuilder.Append("</script>");
            Response.Write(strBuilder.ToString());
            Response.End();
        }

        // 被充值子用户id
        userid = Request["userid"];
        // 被充值子用户父ID
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        // 被充值子用户余额
        subremainpoint = Request["subremainpoint"];

        // 充值操作
        string act = Request["action"];
        // The comparison is case-sensitive; any other action value only renders the form.
        if (!string.IsNullOrEmpty(act) && act.Equals("charge"))
        {
            charge();
        }
    }


    /// <summary>
    /// 充值套餐
    /// </summary>
    /// <returns></returns>
    public string getCharge()
    {
        BLL.PackageBLL bll = new BLL.PackageBLL();
        string vo = "<option value=''>请选择</option>";
        // Only packages with packagetype 0 are listed; a table with zero rows still returns just
        // the 请选择 option.
        DataSet ds = bll.GetList(" packagetype=0 ");
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无套餐</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            // Each option value packs point and money as "point|money", e.g. point 1000 and money
            // 50 give "1000|50".
            vo += "<option value=\"" + dr["point"].ToString() + "|" + dr["money"].ToString() + "\">" + dr["package"].ToString() + "</option>";
        }
        return vo;
    }

    /// <summary>
    /// 为子用户充值、返还或扣除点数，同时调整操作员余额，并生成充值记录
    /// </summary>
    private void charge()
    {
        // int.Parse and float.Parse throw on a missing or non-numeric field, which ends the
        // request before any database change.
        int userid = int.Parse(Request["userid"]);
        int parentuserid = int.Parse(Request["parentuserid"]);
        int remainpoint = int.Parse(Request["remainpoint"]);
        // Math.Abs turns -500 into 500, so the direction of the move comes only from chargeType.
        int point = Math.Abs(int.Parse(Request["point"]));
        float money = float.Parse(Request["money"]);
        float price = float.Parse(Request["price"]);
        string remark = Request["remark"];
        string chargeType = Request["chargeType"];

        //只能给自己可管理的下级客户充值(与下级客户列表的范围相同)
        if (!isSubUser(userid))
        {
            // WriteJs ends the response, so nothing below runs for a user outside the operator's
            // range.
            this.WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        Model.user msguser = new BLL.UserBLL().GetModel(userid);
        // Reloading the operator makes the checks and vouchers use current point and isusedpoint
        // values instead of the session copy.
        u = new BLL.UserBLL().GetModel(this.u.userid);

        if (chargeType == "充值")
        {
            // Passes when payinfo is 1, when the operator is the admin constant, or when point
            // minus isusedpoint covers the request, e.g. 10000 - 9500 = 500 fails a request of
            // 600.
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                Model.Log log_msg = new Model.Log();
                log_msg.ip = Common.Utils.GetIp();
                log_msg.content = u.account + "为" + msguser.account + "充值成功,充值点数：" + point + "，金额：" + money;
                log_msg.userid = u.userid;
                new BLL.LogBLL().Add(log_msg);

                // cylaniastr is turned back into a query string by replacing rw10 with = and
                // lornenix with &, then the parent frame loads subuser.aspx with it.
                WriteJs("alert('充值成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "返还")
        {
            // Same balance rule as a recharge; the two return types differ from it only in log
            // text and the smsrepoint update in voucherRecharge.
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                Model.Log log_msg = new Model.Log();
                log_msg.ip = Common.Utils.GetIp();
                log_msg.content = u.account + "为" + msguser.account + "返还成功,点数：" + point + "，金额：" + money;
                log_msg.userid = u.userid;
                new BLL.LogBLL().Add(log_msg);

                WriteJs("alert('返还成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }

        }

        else if (chargeType == "失败返还")
        {
            if (u.payinfo == 1 || u.userid == CommonsParamatersHelper.SMS_SYS_USER_ADMINS || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);

                Model.Log log_msg = new Model.Log();
                log_msg.ip = Common.Utils.GetIp();
                log_msg.content = u.account + "为" + msguser.account + "失败返还成功,点数：" + point + "，金额：" + money;
                log_msg.userid = u.userid;
                new BLL.LogBLL().Add(log_msg);

                WriteJs("alert('失败返还成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('余额不足！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }

        }
        else if (chargeType == "扣除")
        {
            // Deduction checks the sub user's available points, not the operator's, e.g. 300 - 100
            // = 200 available fails a deduction of 250.
            if (msguser.point - msguser.isusedpoint >= Math.Abs(point))
            {
                voucherDeduct(point, userid, money, price, remark);

                Model.Log log_msg = new Model.Log();
                log_msg.ip = Common.Utils.GetIp();
                log_msg.content = u.account + "为" + msguser.account + "扣除成功,点数：" + point + "，金额：" + money;
                log_msg.userid = u.userid;
                new BLL.LogBLL().Add(log_msg);
                WriteJs("alert('扣除成功');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
            else
            {
                WriteJs("alert('扣除点数大于客户剩余点数！');parent.locationframehref('subuser.aspx?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }

        // Every matched branch ends in WriteJs, whose Response.End stops the request, so this
        // refresh runs only when chargeType matches none of the four values.
        this.Session["userinfo"] = new BLL.UserBLL().GetModel(this.u.userid);
    }

    /// <summary>
    /// Takes points from the operator (remainpoint down, isusedpoint up) and adds them to the sub
    /// user (remainpoint and point up), then records both sides.
    /// </summary>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        // Read before the updates, so point minus isusedpoint here is the sub user's balance
        // before the charge.
        Model.user msguser = new BLL.UserBLL().GetModel(userid);
        string sql = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",isusedpoint=isusedpoint+" + Math.Abs(point) + " where userid=" + this.u.userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        sql = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",point=point+" + Math.Abs(point) + " where userid=" + userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        if (chargeType == "返还" || chargeType == "失败返还")
        {
            // Both return types also add the points to the sub user's smsrepoint.
            sql = "update tbl_user set smsrepoint=smsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
            DbHelperSQL.ExecuteSql(sql);
        }

        // Sub-user voucher is positive, and its remainpoint is the balance after the charge, e.g.
        // 200 available plus 500 gives 700.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + this.u.userid + ",'" + SqlText(msguser.company) + "','短信" + SqlText(chargeType) + "',0," + money + "," + price + ",'" + SqlText(remark) + "'," + (msguser.point - msguser.isusedpoint + Math.Abs(point)) + "," + this.u.userid + ")";
        DbHelperSQL.ExecuteSql(sql);

        // Operator voucher is negative; this.u was loaded in charge before the updates, so e.g.
        // 1000 available minus 500 records 500.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + this.u.userid + "," + this.u.userid + ",'" + SqlText(this.u.company) + "','短信扣费',0," + money + "," + price + ",'" + SqlText(remark) + "'," + (this.u.point - this.u.isusedpoint - Math.Abs(point)) + "," + this.u.userid + ")";
        DbHelperSQL.ExecuteSql(sql);
    }

    /// <summary>
    /// Mirror of voucherRecharge: points return to the operator (remainpoint up, isusedpoint down)
    /// and leave the sub user (remainpoint and point down).
    /// </summary>
    private void voucherDeduct(int point, int userid, float money, float price, string remark)
    {
        Model.user msguser = new BLL.UserBLL().GetModel(userid);
        string sql = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",isusedpoint=isusedpoint-" + Math.Abs(point) + " where userid=" + this.u.userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        sql = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",point=point-" + Math.Abs(point) + " where userid=" + userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        // Sub-user voucher is negative, with the balance after deduction, e.g. 200 available minus
        // 150 records 50.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + userid + "," + this.u.userid + ",'" + SqlText(msguser.company) + "','短信扣除',0," + money + "," + price + ",'" + SqlText(remark) + "'," + (msguser.point - msguser.isusedpoint - Math.Abs(point)) + "," + this.u.userid + ")";
        DbHelperSQL.ExecuteSql(sql);

        // Operator voucher is positive, with the operator's pre-deduction balance plus the points,
        // e.g. 1000 plus 150 records 1150.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + this.u.userid + "," + this.u.userid + ",'" + SqlText(this.u.company) + "','短信退还',0," + money + "," + price + ",'" + SqlText(remark) + "'," + (this.u.point - this.u.isusedpoint + Math.Abs(point)) + "," + this.u.userid + ")";
        DbHelperSQL.ExecuteSql(sql);
    }

    /// <summary>
    /// Doubles each single quote so the text fits inside a quoted SQL literal, e.g. a'b becomes
    /// a''b; null becomes an empty string.
    /// </summary>
    private static string SqlText(string value)
    {
        return value == null ? "" : value.Replace("'", "''");
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        strBuilder.Append("<script language='javascript' type='text/javascript'>");
        strBuilder.AppendFormat(jsContent);
        strBuilder.Append("</script>");
        Response.Write(strBuilder.ToString());
        // Callers rely on this Response.End to skip any code after the WriteJs call.
        Response.End();
    }
}
