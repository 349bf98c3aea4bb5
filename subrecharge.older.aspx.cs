/*
 * Lets a logged-in user move MMS points between a sub-account and its parent, and lists MMS
 * packages as HTML options. Page_Load requires a session user, copies request fields into the page
 * properties and, when action is "charge", runs charge. charge picks voucherRecharge for a zero or
 * positive point and voucherDeduct for a negative one. Both update balances in tbl_user and write
 * tbl_voucher rows. charge then reloads the session user, writes a log entry and ends the response
 * with a script from WriteJs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Common;
using BLL;
using Model;


public partial class subrecharge : Common.Base
{
    /// <summary>
    /// These backing fields hold the raw request strings set in Page_Load; charge parses Request
    /// again rather than reading them.
    /// </summary>
    private string _subremainpoint = "";
    private string _remainpoint = "";
    private string _userid = "";
    private string _parentuserid = "";
    private string _parentpayinfo = "";

    private user _user;


    protected void Page_Load(object sender, EventArgs e)
    {
        object userinfo = Session["userinfo"];
        if (userinfo == null)
        {
            // Without a session user the request goes to session.aspx, so the cast to user below
            // never sees null.
            Server.Transfer("session.aspx");
            Response.End();
        }
        Common.DataSecurity.ProcessRequest();//安全性设置
        // The session user is the operator: voucher rows and the log record its userid as the
        // acting user.
        u = (user)userinfo;
        parentpayinfo = Request["parentpayinfo"];
        userid = Request["userid"];
        parentuserid = Request["parentuserid"];
        remainpoint = Request["remainpoint"];
        subremainpoint = Request["subremainpoint"];

        string action = Request["action"];
        if (!string.IsNullOrEmpty(action))
        {
            if (action.Equals("charge"))
            {
                charge();
            }
        }

    }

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

    public user u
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

    /// <summary>
    /// Returns a "please choose" option followed by one option per package with ismms=1, using the
    /// point column as value and the package column as text; a missing result yields only a "no
    /// packages" option.
    /// </summary>
    public string getCharge()
    {
        PackageBLL bll = new PackageBLL();
        string tmp = "<option value=''>请选择</option>";
        DataSet ds = bll.GetList("ismms=1");
        if (ds == null || ds.Tables.Count == 0)
        {
            return "<option value=''>暂无套餐</option>";
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            tmp = tmp + "<option value=\"" + dr["point"].ToString() + "\">" + dr["package"].ToString() + "</option>";
        }
        return tmp;

    }

    private void charge()
    {
        //账户充值的函数
        int tuserid = int.Parse(Request["userid"]);//子账号的
        // int.Parse throws on a missing or non-numeric field, so each of these request values must
        // be a valid integer.
        int tparentuserid = int.Parse(Request["parentuserid"]);//子账号父账号的
        int tremainpoint = int.Parse(Request["remainpoint"]);
        int tpoint = int.Parse(Request["point"]);
        user u1 = new UserBLL().GetModel(tuserid);
        
        // The sign of point chooses the direction: 50 moves 50 points to the sub-account, -50
        // takes 50 back, and 0 runs the recharge path with no change.
        if (tpoint >= 0)
        {
            voucherRecharge(tpoint, tuserid);

            //刷新用户信息，包括余额
            this.Session["userinfo"] = new UserBLL().GetModel(u.userid);

            //写日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "为" + u1.realname + "充值彩信成功";
            log.userid = u.userid;

            new LogBLL().Add(log);
            WriteJs("alert('充值成功');parent.locationhref('subuser.aspx');");
        }
        else
        {
            //账户扣除的函数
            voucherDeduct(tpoint, tuserid);

            //刷新用户信息，包括余额
            this.Session["userinfo"] = new UserBLL().GetModel(u.userid);
            //写日志
            Model.Log log = new Model.Log();
            log.ip = Utils.GetIp();
            log.content = u.realname + "为" + u1.realname + "扣除彩信成功";
            log.userid = u.userid;

            new LogBLL().Add(log);

            WriteJs("alert('扣除成功');parent.locationhref('subuser.aspx');");
        }

    }

    //充值函数
    private void voucherRecharge(int point, int userid)
    {
        //生成充值凭证
        user u1 = new UserBLL().GetModel(userid);

        string sql;
        // With point 100, the parent's remaining balance drops by 100 and its used count rises by
        // 100, while the child's remaining and total points each rise by 100.
        sql = "update tbl_user set mmsremainpoint=mmsremainpoint-" + Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint+" + Math.Abs(point) + " where userid=" + u1.parentuserid + " ";
        DbHelperSQL.ExecuteSql(sql);

        sql = "update tbl_user set mmsremainpoint=mmsremainpoint+" + Math.Abs(point) + ",mmspoint=mmspoint+" + Math.Abs(point) + " where userid=" + userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        // u1 was loaded before the updates, so the recorded balance adds the amount itself:
        // mmspoint 300 and used 120 with point 100 gives 280.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values('" + point + "'," + userid + "," + u1.parentuserid + ",'" + SqlText(u1.company) + "','彩信充值',1," + (u1.mmspoint - u1.mmsisusedpoint + Math.Abs(point)) + "," + u.userid + ")";

        DbHelperSQL.ExecuteSql(sql);

        // The parent is reloaded after the updates, so its recorded balance already includes the
        // debit.
        user u2 = new UserBLL().GetModel(u1.parentuserid);

        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values('-" + point + "'," + u1.parentuserid + "," + u1.parentuserid + ",'" + SqlText(u2.company) + "','彩信扣费',1," + (u2.mmspoint - u2.mmsisusedpoint) + "," + u.userid + ")";

        DbHelperSQL.ExecuteSql(sql);

        // When the parent is itself a sub-account, the same amount is recharged to it from its own
        // parent. The parent's balance ends unchanged, and the chain climbs until it reaches an
        // account whose usertype is not 4.
        if (u2.usertype == 4)//如果是子账户～
        {
            voucherRecharge(point, u1.parentuserid);
        }


    }

    //扣除函数
    private void voucherDeduct(int point, int userid)
    {
        // Mirrors voucherRecharge with the signs reversed: the parent gains |point| and the child
        // loses it. Unlike the recharge path, it does not climb the chain.
        user u1 = new UserBLL().GetModel(userid);

        //生成扣除凭证

        //修改父账号的余额
        string sql;
        sql = "update tbl_user set mmsremainpoint=mmsremainpoint+" + Math.Abs(point) + ",mmsisusedpoint=mmsisusedpoint-" + Math.Abs(point) + " where userid=" + u1.parentuserid + " ";
        DbHelperSQL.ExecuteSql(sql);

        sql = "update tbl_user set mmsremainpoint=mmsremainpoint-" + Math.Abs(point) + ",mmspoint=mmspoint-" + Math.Abs(point) + " where userid=" + userid + " ";
        DbHelperSQL.ExecuteSql(sql);

        // The voucher stores the positive amount, and the balance is the pre-update mmspoint minus
        // mmsisusedpoint minus |point|.
        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + u1.parentuserid + ",'" + SqlText(u1.company) + "','彩信扣除',1," + (u1.mmspoint - u1.mmsisusedpoint - Math.Abs(point)) + "," + u.userid + ")";

        DbHelperSQL.ExecuteSql(sql);


        user u2 = new UserBLL().GetModel(u1.parentuserid);

        sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + u1.parentuserid + "," + u1.parentuserid + ",'" + SqlText(u.company) + "','彩信退还',1," + (u2.mmspoint - u2.mmsisusedpoint) + "," + u.userid + ")";

        DbHelperSQL.ExecuteSql(sql);


    }

    private static string SqlText(string value)
    {
        // Doubling single quotes lets the value sit inside a SQL string literal; null is returned
        // unchanged.
        return value == null ? null : value.Replace("'", "''");
    }

    protected void WriteJs(string jsContent)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is passed to AppendFormat as a format string.
        sb.AppendFormat(jsContent);
        sb.Append("</script>");
        Response.Write(sb.ToString());
        // Ending the response here stops the page, so the alert script is the only output after a
        // charge.
        Response.End();
    }
}
