/*
 * Code-behind for a page where a logged-in operator moves SMS points between their own account and
 * a customer or staff account. Page_Load requires a user object in Session["userinfo"], checks the
 * operator's right, copies request fields into public string properties, and calls charge when
 * action is "charge". charge parses the amounts, checks the target account and the relevant
 * balance, then calls voucherRecharge for the three crediting types or voucherDeduct for a
 * deduction. It then logs the operation and replies with a script that alerts and redirects the
 * parent frame. The voucher methods update tbl_user for both accounts and insert a mirrored pair
 * of tbl_voucher rows, while getCharge separately renders package options.
 */
using System;
using System.Web;
using System.Text;
using System.Web.SessionState;
using Model;
using System.Web.UI;

public class recharge : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm clientForm;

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
     
    public string chargeFrom { get; set; }

    /// <summary>
    /// Backing fields start as empty strings, but Page_Load overwrites them with raw request
    /// values, which are null when a parameter is absent.
    /// </summary>
    private string _subremainpoint="";
    private string _remainpoint ="";
    private string _userid = "";
    private string _parentuserid = "";
    private string _parentpayinfo = "";
    /// <summary>
    /// 当前登录帐号用户组权限信息
    /// </summary>
    private Model.user _user;
    /// <summary>
    /// Holds the operator's user row. Page_Load fills it from the session, and charge replaces it
    /// with a fresh database copy before checking balances.
    /// </summary>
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
        //检查用户登录,使用session保存
        object uinfo = Session["userinfo"];
        // Without a session user the request is transferred to session.aspx, so the cast below
        // only runs on a stored user object.
        if (uinfo == null)
        {
            Server.Transfer("session.aspx");
            Response.End();
        }
        //防SQL注入
        Common.DataSecurity.ProcessRequest();

        u = (Model.user)uinfo;

        parentpayinfo = Request["parentpayinfo"];

        // If checkright(415) is false, a script alerts and sends the browser to Default.aspx, and
        // Response.End stops the page before any request field is read.
        if (!checkright(415))
        {
            var sb = new StringBuilder();
            sb.Append("<script language='javascript' defer>");
            sb.AppendFormat("alert('{0}');", "您无权给客户充值");
            sb.AppendFormat("location.href='{0}'", "Default.aspx");
            sb.Append("</script>");
            Response.Write(sb.ToString());
            Response.End();
        }


        userid = Request["userid"];
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        chargeFrom = Request["chargeFrom"];
        subremainpoint = Request["subremainpoint"];
        string action = Request["action"];
        // Only the exact value "charge" triggers a balance change; any other action just renders
        // the page with the copied fields.
        if (!string.IsNullOrEmpty(action) && action.Equals("charge"))
        {
            charge();
        }

    }



    /// <summary>
    /// 网页调用充值套餐
    /// </summary>
    /// <returns></returns>
    public string getCharge()
    {
        //大于0的套餐
        BLL.PackageBLL packageBLL = new BLL.PackageBLL();
        // The placeholder option always comes first. When the query returns a table with no rows,
        // the result is only this placeholder.
        String options = "<option value=''>请选择</option>";
        System.Data.DataSet ds = packageBLL.GetList(" packagetype=0 ");
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无套餐</option>";
        }
        foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
        {
            // Each option value packs points and price as "point|money", so a row with point 1000
            // and money 50 yields value "1000|50" with the package name as its text.
            options = options + "<option value=\"" + dr["point"].ToString() + "|" + dr["money"].ToString() + "\">" + dr["package"].ToString() + "</option>";
        }
        return options;
    }

    /// <summary>
    /// 充值入口
    /// </summary>
    private void charge()
    {
        // Every numeric field goes through int.Parse or float.Parse, so a missing or non-numeric
        // value throws before any balance is read or written.
        int userid = int.Parse(Request["userid"]);
        int.Parse(Request["parentuserid"]);
        int.Parse(Request["remainpoint"]);
        // The sign is dropped, so "-50" becomes 50, and chargeType alone decides the direction. An
        // input of int.MinValue makes Math.Abs throw OverflowException.
        int point = Math.Abs(int.Parse(Request["point"]));
        float money = float.Parse(Request["money"]);
        float price = float.Parse(Request["price"]);


        string remark = Request["remark"];
        string chargeType = Request["chargeType"];
        
        //默认我帐户
        string jumpUrl = "user.aspx";
        // Only the exact value "manager" switches the return page. Anything else, including null,
        // keeps user.aspx.
        if(!string.IsNullOrEmpty(chargeFrom)&&chargeFrom=="manager"){
        //转到总帐户
            jumpUrl = "manager.aspx";
        }

        //只能给自己可管理的客户(客户列表的范围)或员工列表里自己的下级员工充值
        if (!isOwnUser(userid) && !isOwnStaff(userid))
        {
            // WriteJs ends the response, so for a target outside the operator's customers and
            // staff no balance code runs.
            this.WriteJs("alert('您无权给客户充值');location.href='Default.aspx';");
        }

        var user_p = new BLL.UserBLL().GetModel(userid);
        // Reloads the operator from the database so the balance check below uses current figures
        // rather than the session copy.
        u = new BLL.UserBLL().GetModel(u.userid);
        //充值
        if (chargeType == "充值")
        {
            // The operator may credit the target if payinfo is 1, if they are the system admin
            // user, or if their free points cover the amount. For example, point 1000 and
            // isusedpoint 300 leave 700, which allows 500 but not 800.
            if (u.payinfo== 1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS  || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //记录充值操作日志
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + user_p.account + "充值成功,充值点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);


                // The cylaniastr value becomes the return query string by turning "rw10" into "="
                // and "lornenix" into "&", so "pagerw101lornenixkeyrw10x" becomes "page=1&key=x".
                this.WriteJs("alert('充值成功');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
                
            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "返还")//返还
        {
            // Refunds use the same three-way test as a plain recharge, so the points still come
            // out of the operator's free balance.
            if (u.payinfo==1 || u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS  || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //记录充值操作日志
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + user_p.account + "返还成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                this.WriteJs("alert('返还成功');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");

            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "失败返还")
        {
            if (u.payinfo==1|| u.userid == Common.CommonsParamatersHelper.SMS_SYS_USER_ADMINS  || u.point - u.isusedpoint >= point)
            {
                voucherRecharge(point, userid, money, price, remark, chargeType);
                //记录充值操作日志
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + user_p.account + "失败返还成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);

                this.WriteJs("alert('失败返还成功');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");

            }
            else
            {
                this.WriteJs("alert('余额不足！');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }
        else if (chargeType == "扣除")//扣除
        {
            // A deduction is limited by the target's free points (point minus isusedpoint), not
            // the operator's, so a customer with 200 points and 150 used can lose at most 50.
            if (user_p.point - user_p.isusedpoint >= Math.Abs(point))
            {
                voucherDeduct(point, userid, money, price, remark);
                //记录充值操作日志
                Model.Log log = new Model.Log();
                log.ip = Common.Utils.GetIp();
                log.content = u.account + "为" + user_p.account + "扣除成功,点数：" + point + "，金额：" + money;
                log.userid = u.userid;
                new BLL.LogBLL().Add(log);
                this.WriteJs("alert('扣除成功');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");

            }
            else
            {
                this.WriteJs("alert('扣除点数大于客户剩余点数！');parent.locationframehref('" + jumpUrl + "?" + Request["cylaniastr"].Replace("rw10", "=").Replace("lornenix", "&") + "');");
            }
        }

        // Stores a fresh copy of the operator's row under the session key that Page_Load reads.
        Session["userinfo"] = new BLL.UserBLL().GetModel(u.userid);//重新读取当前登录用户

    }

    /// <summary>
    /// 添加充值记录
    /// </summary>
    /// <param name="point">当前充值面值</param>
    /// <param name="userid">充值用户id</param>
    private void voucherRecharge(int point, int userid, float money, float price, string remark,string chargeType)
    {
        // The target is loaded before the updates, so its point and isusedpoint are pre-change
        // values, and the remaining balance written below adds the amount back in.
        var user_p = new BLL.UserBLL().GetModel(userid);
        //改变当前操作用户余额
        String formula = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",isusedpoint=isusedpoint+" + Math.Abs(point) + " where userid=" + u.userid + " ";
        // The operator's row is debited: remainpoint drops and isusedpoint rises by the same
        // amount, so their free points (point minus isusedpoint) fall.
        Common.DbHelperSQL.ExecuteSql(formula);
        //改变充值用户余额
        formula = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",point=point+" + Math.Abs(point) + " where userid=" + userid + " ";
        // The target gains the amount on both remainpoint and point. The four statements run
        // separately, so a failure part-way leaves earlier ones applied.
        Common.DbHelperSQL.ExecuteSql(formula);
        //返还时，增加返还账单
        if (chargeType == "返还" || chargeType == "失败返还")
        {
            // For the two refund types the amount is also added to the target's smsrepoint.
            formula = "update tbl_user set smsrepoint=smsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
            Common.DbHelperSQL.ExecuteSql(formula);
        }

        //写账单 for user
        formula = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + (user_p.company ?? "").Replace("'", "''") + "','短信" + (chargeType ?? "").Replace("'", "''") + "',0," + money + "," + price + ",'" + (remark ?? "").Replace("'", "''") + "'," + (user_p.point - user_p.isusedpoint + Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(formula);//执行

        //写账单 for parent
        formula = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','短信扣费',0," + money + "," + price + ",'" + (remark ?? "").Replace("'", "''") + "'," + (u.point - u.isusedpoint - Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(formula);//执行

    }

    /// <summary>
    /// 添加扣除记录
    /// </summary>
    /// <param name="point">当前扣除点数</param>
    /// <param name="userid">扣除用户id</param>
    private void voucherDeduct(int point, int userid, float money, float price, string remark)
    {
        var user_p = new BLL.UserBLL().GetModel(userid);
        //改变当前操作用户余额，
        String formula = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",isusedpoint=isusedpoint-" + Math.Abs(point) + " where userid=" + u.userid + " ";
        Common.DbHelperSQL.ExecuteSql(formula);
        //改变扣除用户余额
        formula = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",point=point-" + Math.Abs(point) + " where userid=" + userid + " ";
        Common.DbHelperSQL.ExecuteSql(formula);
        //写账单 for user
        formula = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + userid + "," + u.userid + ",'" + (user_p.company ?? "").Replace("'", "''") + "','短信扣除',0," + money + "," + price + ",'" + (remark ?? "").Replace("'", "''") + "'," + (user_p.point - user_p.isusedpoint - Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(formula);//执行

        //写账单 for parent
        formula = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + u.userid + "," + u.userid + ",'" + (u.company ?? "").Replace("'", "''") + "','短信退还',0," + money + "," + price + ",'" + (remark ?? "").Replace("'", "''") + "'," + (u.point - u.isusedpoint + Math.Abs(point)) + "," + u.userid + ")";
        Common.DbHelperSQL.ExecuteSql(formula);//执行

    }

    /// <summary>
    /// 输出JAVASCRIPT脚本
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        StringBuilder stringBuiler = new StringBuilder();
        stringBuiler.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a composite format string, so any literal brace in it must be
        // doubled or AppendFormat throws FormatException.
        stringBuiler.AppendFormat(jsContent);
        stringBuiler.Append("</script>");
        Response.Write(stringBuiler.ToString());
        // Ending the response here means no code after a WriteJs call runs for that request.
        Response.End();
    }
}
