/*
 * Handles a point recharge request from a logged-in user of type 0. Page_Load checks the session
 * and user type, and when action is charge, charge parses the request, calls voucherRecharge,
 * reloads the session user and writes a log entry plus a script alert. voucherRecharge moves
 * points by raising the operator's used count and the target's point count in their voucher
 * records. It then inserts two ledger rows into tbl_zvoucher: a credit for the target and a debit
 * for the operator. The session user u is set in Page_Load before charge runs.
 */
using System;
using System.Text;
using BLL;
using Common;
using Model;

public partial class zuserrecharge : Base
{
    #region 变量申明
    //扣点人的剩余点数
    private String _subremainpoint = "";
    //充值后剩余点数
    private String _remainpoint = "";

    //待充值的客户的userid
    private String _userid = "";
    //待充值的客户的上次userid
    private String _parentuserid = "";
    //待充值的客户的上次payinfo
    private String _parentpayinfo = "";

    /// <summary>
    /// Session user for this request, set in Page_Load; charge and voucherRecharge use it as the
    /// operator whose points are taken.
    /// </summary>
    private user _user;
    #endregion

    #region 属性
    /// <summary>
    /// 扣除点数人的剩余点数
    /// </summary>
    public String subremainpoint
    {
        get { return _subremainpoint; }
        set { _subremainpoint = value; }
    }

    
    /// <summary>
    /// 充值后剩余点数
    /// </summary>
    public String remainpoint
    {
        get { return _remainpoint; }
        set { _remainpoint = value; }
    }

    
    /// <summary>
    /// 待充值的客户的上次payinfo
    /// </summary>
    public String parentpayinfo
    {
        get { return _parentpayinfo; }
        set { _parentpayinfo = value; }
    }

    
    /// <summary>
    ///  待充值的客户的上次userid
    /// </summary>
    public String parentuserid
    {
        get { return _parentuserid; }
        set { _parentuserid = value; }
    }

    
    /// <summary>
    ///  待充值的客户的userid
    /// </summary>
    public String userid
    {
        get { return _userid; }
        set { _userid = value; }
    }


    /// <summary>
    ///  当前登录的用户
    /// </summary>
    public user u
    {
        get { return _user; }
        set { _user = value; }
    }

    #endregion

    #region 页面方法
    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        //判断用户是否登陆，如果退出，跳转到登陆页面
        if (Session["userinfo"] == null)
        {
            // With no session user there is no operator to charge from, so the request is handed
            // to session.aspx.
            Server.Transfer("session.aspx");
            Response.End();
        }
        DataSecurity.ProcessRequest();
        u = (user)Session["userinfo"];
        // Users whose usertype is not 0 get an alert script and a redirect to Default.aspx, and
        // Response.End stops the page before charge can run.
        if (u.usertype != 0)
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", "您无权给客户充值");
            str.AppendFormat("location.href='{0}'", "Default.aspx");
            str.Append("</script>");
            Response.Write(str.ToString());
            Response.End();
        }
        //获取需要充值的客户userid
        userid = Request["userid"];
        //获取执行的动作
        String action = Request["action"];
        // Any other action, or none, just renders the page with userid taken from the request.
        if (!string.IsNullOrEmpty(action) && action.Equals("charge"))
        {
            //充值方法
            charge();
        }
    }

    /// <summary>
    /// 充值
    /// </summary>
    private void charge()
    {
        // These Parse calls throw on missing or malformed values, and they sit outside the try, so
        // such errors are not caught here. The local userid hides the page property of the same
        // name.
        int userid = int.Parse(Request["userid"]); //获取要充值的账户编码
        int point = int.Parse(Request["point"]); //点数
        float money = float.Parse(Request["money"]); //充值金额
        float price = float.Parse(Request["price"]); //单价
        string remark = Request["remark"]; //备注
        string chargeType = Request["chargeType"]; //充值的类型
        Model.user user = new BLL.UserBLL().GetModel(userid); //获取被充值用户的信息
        try
        {
            //如果充值才进行充值
            if (chargeType == "充值" && user.userid != u.userid)
            {                
                // Reached when chargeType is 充值 and the target is not the operator, so an operator
                // cannot credit themself.
                voucherRecharge(point, userid, money, price, remark, chargeType); //保存充值记录
                // The operator's user record is reloaded into the session so later requests see
                // the updated data.
                Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);

                //保存日志
                Model.Log log = new Model.Log();
                log.ip = Utils.GetIp();
                log.content = u.realname + "为" + user.realname + "充值号码下载量成功,充值点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                // WriteJs ends the response, which is how the success path stops before the
                // failure log after the try.
                WriteJs("alert('充值成功');parent.locationframehref('zuservoucher.aspx');");
            }
        }
        catch (Exception ex)
        {
            // Exceptions are only logged, and execution then continues to the failure log and
            // alert below.
            LogsHelper.Error("zuserrecharge {0} # ", ex.Message);
            LogsHelper.Error("zuserrecharge {0} # ", ex.Source);
            LogsHelper.Error("zuserrecharge {0} # ", ex.ToString());
        }
        //保存日志
        Model.Log log2 = new Model.Log();
        log2.ip = Utils.GetIp();
        // This failure entry is written whenever control gets past the try, including when the
        // type check or the self-recharge check fails.
        log2.content = u.realname + "为" + user.realname + "充值号码下载量错误,充值点数：" + point + "，金额：" + money;
        log2.userid = u.userid;
        new BLL.LogBLL().Add(log2);

        WriteJs("alert('充值错误');parent.locationframehref('zuservoucher.aspx');");
    }

    /// <summary>
    /// 新充值
    /// </summary>
    /// <param name="point">充值的点数</param>
    /// <param name="userid">充给谁</param>
    /// <param name="money">充值金额</param>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType)
    {
        BLL.ZuserVoucherBLL bll = new BLL.ZuserVoucherBLL();
        //给管理员扣除
        Model.ZuserVoucher adminVoucherModel = bll.GetModel(u.userid, 1);
        bool isAdd = false;
        if (adminVoucherModel == null)
        {
            adminVoucherModel = new Model.ZuserVoucher();
            adminVoucherModel.userid = u.userid;
            adminVoucherModel.zmobile_price = 1;
            adminVoucherModel.zmobile_point = 0;
            adminVoucherModel.zmobile_payinfo = 1;
            isAdd = true;
        }
        //划出
        adminVoucherModel.zmobile_usedpoint = adminVoucherModel.zmobile_usedpoint + point;
        if (isAdd)
        {
            bll.Add(adminVoucherModel);
        }
        else
        {
            bll.Update(adminVoucherModel);
        }

        //给用户充值
        isAdd = false;
        // The target uses the same lookup-or-create pattern, and then has point added to its point
        // count.
        Model.ZuserVoucher userVoucherModel = bll.GetModel(userid, 1);
        if (userVoucherModel == null)
        {
            userVoucherModel = new Model.ZuserVoucher();
            userVoucherModel.userid = userid;
            userVoucherModel.zmobile_price = 1;
            userVoucherModel.zmobile_usedpoint = 0;
            userVoucherModel.zmobile_payinfo = 0;
            isAdd = true;
        }
        //划给
        userVoucherModel.zmobile_point = userVoucherModel.zmobile_point + point;
        if (isAdd)
        {
            bll.Add(userVoucherModel);
        }
        else
        {
            bll.Update(userVoucherModel);
        }

        // Single quotes are doubled so the remark stays inside its SQL string literal, and a null
        // remark becomes empty.
        string safeRemark = (remark ?? "").Replace("'", "''");

        //查询充给谁
        Model.user userModel = new BLL.UserBLL().GetModel(userid);
        //插入充值记录
        StringBuilder strSql = new StringBuilder();
        strSql.Append("insert into tbl_zvoucher");
        strSql.Append("(voucher,userid,optuserid,company,vouchertype,money,price,remark,remainpoint,actoptuserid,types)");
        // Credit row for the target. voucher is the absolute point count, vouchertype is 号码
        // followed by chargeType, and remainpoint is the target's point minus used after the
        // update above.
        strSql.Append(" values('" + Math.Abs(point) + "', ");
        strSql.Append("" + userModel.userid + ", ");
        strSql.Append("" + u.userid + ", ");
        strSql.Append("'" + (userModel.company ?? "").Replace("'", "''") + "', ");
        strSql.Append("'号码" + chargeType + "', ");
        strSql.Append("'" + money + "', ");
        strSql.Append("'" + price + "', ");
        strSql.Append("'" + safeRemark + "', ");
        strSql.Append("" + (userVoucherModel.zmobile_point - userVoucherModel.zmobile_usedpoint) + ", ");
        strSql.Append("" + u.userid + ", ");
        strSql.Append("" + 3 + ") ");
        DbHelperSQL.ExecuteSql(strSql.ToString());

        //管理员信息
        Model.user guserModel = new BLL.UserBLL().GetModel(u.userid);

        //插入管理员划出信息
        strSql = new StringBuilder();
        strSql.Append("insert into tbl_zvoucher");
        strSql.Append("(voucher,userid,optuserid,company,vouchertype,money,price,remark,remainpoint,actoptuserid,types)");
        // Matching debit row for the operator. The voucher value carries a leading minus, so a
        // point of 50 is stored as -50, and remainpoint is the operator's balance after the used
        // count grew. Both rows use types 3.
        strSql.Append(" values('-" + Math.Abs(point) + "', ");
        strSql.Append("" + guserModel.userid + ", ");
        strSql.Append("" + u.userid + ", ");
        strSql.Append("'" + (guserModel.company ?? "").Replace("'", "''") + "', ");
        strSql.Append("'号码" + "扣费" + "', ");
        strSql.Append("'" + money + "', ");
        strSql.Append("'" + price + "', ");
        strSql.Append("'" + safeRemark + "', ");
        strSql.Append("" + (adminVoucherModel.zmobile_point - adminVoucherModel.zmobile_usedpoint) + ", ");
        strSql.Append("" + u.userid + ", ");
        strSql.Append("" + 3 + ") ");
        DbHelperSQL.ExecuteSql(strSql.ToString());
    }
    #endregion

    /// <summary>
    /// 输出js代码并结束响应
    /// </summary>
    /// <param name="jsContent">js代码</param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder strJzScript = new StringBuilder();
        strJzScript.Append("<script language='javascript' type='text/javascript'>");
        strJzScript.AppendFormat(jsContent);
        strJzScript.Append("</script>");
        Response.Write(strJzScript.ToString());
        // Response.End stops the request, so code after a WriteJs call does not run.
        Response.End();
    }
}
