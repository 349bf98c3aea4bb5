/*
 * Handles Alipay's asynchronous payment notification for a self-service point top-up. Page_Load
 * loads the Alipay config, gathers the notification parameters through GetRequestPost, and has
 * AlipayNotify check them against notify_id, sign and that config. When the check passes and
 * trade_status is TRADE_FINISHED or TRADE_SUCCESS, the matching pay log row moves from paystatus 1
 * to 2. voucherRecharge then moves points between the config's user and the log's user and writes
 * two voucher rows. The reply is "success", "fail" or a no-parameters message, and an exception
 * reaching the outer catch is logged with nothing written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Collections.Concurrent;
using System.Web.SessionState;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Pays.Alipays;
using System.Web.Security;
using Common;
using Model;
using BLL;

/// <summary>
/// Implementing IRequiresSessionState gives the page read-write session state; the config loaded on
/// each request is kept in tblPayalipayConfig for the rest of Page_Load.
/// </summary>
public class notify_url:Common.Base, IRequiresSessionState
{

    #region 通知常用变量

    private Model.TblPayalipayConfig _tblPayalipayConfig;
    private Model.config _configs;
    private Model.package _packages;

    private Model.TblConfigInits _TblConfiginit;

    /// <summary>
    /// 通知可用的Profile
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile 
    {
        get
        {
            // The cast throws InvalidCastException if the configured profile is of another type.
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }


    /// <summary>
    /// 通知可用的ApplicationInstance
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    public Model.TblPayalipayConfig tblPayalipayConfig
    {
        get { return _tblPayalipayConfig; }
        set { _tblPayalipayConfig = value; }
    }

    public Model.config configs
    {
        get { return _configs; }
        set { _configs = value; }
    }

    public Model.package packages
    {
        get { return _packages; }
        set { _packages = value; }
    }

    public Model.TblConfigInits TblConfiginit
    {
        get { return _TblConfiginit; }
        set { _TblConfiginit = value; }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Loaded first because Verify receives it and the later update reads partner and
            // userid from it.
            tblPayalipayConfig = new BLL.TblPayalipayConfigBLL().GetModel();
            // An empty dictionary here, whether no parameters came or GetRequestPost failed, leads
            // to the no-parameters reply.
            SortedDictionary<string, string> sPara = GetRequestPost();

            if (sPara.Count > 0)//判断是否有带返回参数
            {
                AlipayNotify aliNotify = new AlipayNotify();
                string notifyId = Request.QueryString["notify_id"];
                string sign = Request.QueryString["sign"];
                // notify_id and sign are read from the query string, not from sPara, and passed
                // alongside it.
                bool verifyResult = aliNotify.Verify(sPara, notifyId, sign,tblPayalipayConfig);

                // Stays 0 for any other trade_status; then no record is touched, but success is
                // still answered as long as verification passed.
                int paytype = 0;
                if (verifyResult)//验证成功
                {
                    string out_trade_no = Request.QueryString["out_trade_no"];//商户订单号
                    string trade_no = Request.QueryString["trade_no"];//支付宝交易号
                    string trade_status = Request.QueryString["trade_status"];//交易状态

                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "sign", Request.QueryString["sign"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "notify_id", Request.QueryString["notify_id"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "out_trade_no", Request.QueryString["out_trade_no"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "trade_no", Request.QueryString["trade_no"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "trade_status", Request.QueryString["trade_status"]);


                    if (Request.QueryString["trade_status"] == "TRADE_FINISHED")
                    {
                        //判断该笔订单是否在商户网站中已经做过处理
                        //如果没有做过处理，根据订单号（out_trade_no）在商户网站的订单系统中查到该笔订单的详细，并执行商户的业务程序
                        //如果有做过处理，不执行商户的业务程序
                        //注意：
                        //该种交易状态只在两种情况下出现
                        //1、开通了普通即时到账，买家付款成功后。
                        //2、开通了高级即时到账，从该笔交易成功时间算起，过了签约时的可退款时限（如：三个月以内可退款、一年以内可退款等）后。

                        paytype = 1;
                    }
                    else if (Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                    {
                        //判断该笔订单是否在商户网站中已经做过处理
                        //如果没有做过处理，根据订单号（out_trade_no）在商户网站的订单系统中查到该笔订单的详细，并执行商户的业务程序
                        //如果有做过处理，不执行商户的业务程序
                        //注意：
                        //该种交易状态只在一种情况下出现——开通了高级即时到账，买家付款成功后。

                        paytype = 1;
                    }
                    if (paytype == 1)
                    {
                        try
                        {
                            TblPayalipayLog tblpayalipaylog = new Model.TblPayalipayLog();
                            // Looks up the pay log by merchant order number, with single quotes
                            // doubled so the value stays inside the SQL string literal; a null
                            // order number becomes an empty one.
                            tblpayalipaylog = new BLL.TblPayalipayLogBLL().GetModelWhere(" outtradeno='" + (out_trade_no ?? "").Replace("'", "''") + "'");
                            // Only a row still at paystatus 1 is credited; since it is set to 2
                            // below, a repeated notification for the same order falls to the else
                            // branch and is not credited twice.
                            if (tblpayalipaylog != null && tblpayalipaylog.id > 0 && tblpayalipaylog.paystatus == 1)
                            {
                                    tblpayalipaylog.partner = tblPayalipayConfig.partner;//商户号
                                    tblpayalipaylog.outtradeno = out_trade_no;//商户订单号
                                    tblpayalipaylog.updatetime = DateTime.Now;
                                    tblpayalipaylog.submitmsg = "";
                                    tblpayalipaylog.reportmsg = "";
                                    tblpayalipaylog.alipayips = Utils.GetIp();
                                    tblpayalipaylog.tradeno = trade_no;
                                    tblpayalipaylog.tradestatus = trade_status;
                                    tblpayalipaylog.signs = sign;

                                    tblpayalipaylog.notifyid = notifyId;
                                    tblpayalipaylog.extparams = "";
                                    // These indexers throw KeyNotFoundException when a field is
                                    // absent from sPara; the inner catch logs it, and because
                                    // Update has not run yet the row stays at paystatus 1.
                                    tblpayalipaylog.buyeremail = sPara["buyer_email"];
                                    tblpayalipaylog.buyerid = sPara["buyer_id"];
                                    tblpayalipaylog.exterface = sPara["exterface"];
                                    tblpayalipaylog.issuccess = sPara["is_success"];
                                    tblpayalipaylog.notifytime = sPara["notify_time"];
                                    tblpayalipaylog.notifytype = sPara["notify_type"];
                                    tblpayalipaylog.sellerid = sPara["seller_id"];
                                    tblpayalipaylog.paystatus = 2;
                                    // The row is saved as paystatus 2 before any points move;
                                    // voucherRecharge catches its own exceptions, so a failed
                                    // transfer is only logged there while the row stays at 2.
                                    new BLL.TblPayalipayLogBLL().Update(tblpayalipaylog);
                                    // tuser is the account named by the Alipay config, cuser the
                                    // account stored on the pay log row.
                                    int tuserid = tblPayalipayConfig.userid;
                                    Model.user tuser = new BLL.UserBLL().GetModel(tuserid);
                                    int cuserid = tblpayalipaylog.userid;
                                    Model.user cuser = new BLL.UserBLL().GetModel(cuserid);

                                    // Unit price of the config account, written into both voucher
                                    // rows.
                                    float price = (float)tuser.price;


                                    // tuser and cuser go, in this order, into the parameters named
                                    // cuser and tuser, so inside voucherRecharge cuser is the
                                    // config account: it loses the points while cuser.userid here
                                    // gains them. float.Parse throws FormatException if the stored
                                    // money string is not a number.
                                    voucherRecharge(tblpayalipaylog.point, cuser.userid, float.Parse(tblpayalipaylog.money), price, "自助充值", "充值",tuser,cuser);
                                    Model.Log log = new Model.Log();
                                    log.ip = Utils.GetIp();
                                    log.content = tuser.account + "自助为" + cuser.account + "充值成功,充值点数：" + tblpayalipaylog.point + "，金额：" + tblpayalipaylog.money;
                                    log.userid = tuser.userid;
                                    new BLL.LogBLL().Add(log);
                            }
                            else
                            {
                                Model.Log log = new Model.Log();
                                log.ip = Utils.GetIp();
                                log.content = "自助为充值失败：" + out_trade_no;
                                // The failure entry is filed under the fixed userid 10 whatever
                                // the order.
                                log.userid = 10;
                                new BLL.LogBLL().Add(log);
                            }
                        }
                        catch(Exception ex)
                        {
                            // The request still gets success below after this is logged.
                            LogsHelper.Error("notify_url # {0}", ex.Message);
                            LogsHelper.Error("notify_url # {0}", ex.Source);
                            LogsHelper.Error("notify_url # {0}", ex.ToString());
                            LogsHelper.Error(ex);
                        }
                    }

                    // Written whenever verification passed, including when the order was already
                    // handled or the inner block threw.
                    Response.Write("success");
                }
                else//验证失败
                {
                    Response.Write("fail");
                }
            }
            else
            {
                Response.Write("无通知参数");
            }
        }
        catch(Exception ex)
        {
            // Nothing is written to the response on this path.
            LogsHelper.Error("notify_url # {0}", ex.Message);
            LogsHelper.Error("notify_url # {0}", ex.Source);
            LogsHelper.Error("notify_url # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
    }

    /// <summary>
    /// 获取支付宝POST过来通知消息，并以“参数名=参数值”的形式组成数组
    /// </summary>
    /// <returns>request回来的信息组成的数组</returns>
    public SortedDictionary<string, string> GetRequestPost()
    {
        // Sorted by key; left empty, or partly filled, if reading or adding fails.
        SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        try
        {
            int i = 0;
            System.Collections.Specialized.NameValueCollection coll;
            //Load Form variables into NameValueCollection variable.
            coll = DataHelper2.ReadHttpData(Request, Encoding.UTF8);

            // Get names of all forms into a string array.
            String[] requestItem = coll.AllKeys;
            for (i = 0; i < requestItem.Length; i++)
            {      
                // Add throws on a duplicate key; the catch below logs it and the method returns
                // the entries added so far.
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
                Common.LogsHelper.Temps("notify_url # {0} = {1}", requestItem[i], Request.QueryString[requestItem[i]]);
            }   
        }
        catch(Exception ex)
        {
            LogsHelper.Error("notify_url # {0}", ex.Message);
            LogsHelper.Error("notify_url # {0}", ex.Source);
            LogsHelper.Error("notify_url # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
        

        return sArray;
    }

    /// <summary>
    /// 充值入账
    /// </summary>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType,Model.user cuser,Model.user tuser)
    {
        try
        {
            // Read before the updates, so the balance recorded in the first voucher row is
            // computed from the pre-credit figures.
            user usertemp = new BLL.UserBLL().GetModel(userid);
            string sql = "";
            // Math.Abs keeps the direction fixed by the SQL: a point of -100 still takes 100 from
            // cuser and gives 100 to userid.
            sql = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",isusedpoint=isusedpoint+" + Math.Abs(point) + " where userid=" + cuser.userid + " ";//代理商扣点
            DbHelperSQL.ExecuteSql(sql);
            sql = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",point=point+" + Math.Abs(point) + " where userid=" + userid + " ";//用户增加
            DbHelperSQL.ExecuteSql(sql);
            // Only return-type charges also raise smsrepoint; Page_Load passes 充值, which skips
            // this.
            if (chargeType == "返还" || chargeType == "失败返还")
            {
                sql = "update tbl_user set smsrepoint=smsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";//返还点数增加
                DbHelperSQL.ExecuteSql(sql);
            }
            // Credit row: voucher holds the positive point count, and remainpoint is usertemp's
            // point minus isusedpoint plus the credit, e.g. 500 - 200 + 100 = 400. Company quotes
            // are doubled; remark is inserted as given.
            sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + cuser.userid + ",'" + (usertemp.company ?? "").Replace("'", "''") + "','短信" + chargeType + "',0," + money + "," + price + ",'" + remark + "'," + ((usertemp.point - usertemp.isusedpoint) + Math.Abs(point)) + "," + cuser.userid + ")";
            DbHelperSQL.ExecuteSql(sql);
            // Debit row for cuser with a negative voucher; remainpoint comes from the cuser object
            // loaded before the updates, e.g. 1000 - 300 - 100 = 600.
            sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + cuser.userid + "," + cuser.userid + ",'" + (cuser.company ?? "").Replace("'", "''") + "','短信扣费',0," + money + "," + price + ",'" + remark + "'," + (cuser.point - cuser.isusedpoint - Math.Abs(point)) + "," + cuser.userid + ")";
            DbHelperSQL.ExecuteSql(sql);
        }
        catch(Exception ex)
        {
            // The exception is logged and not rethrown, and statements already run by earlier
            // ExecuteSql calls are not undone in this method.
            LogsHelper.Error("notify_url # {0}", ex.Message);
            LogsHelper.Error("notify_url # {0}", ex.Source);
            LogsHelper.Error("notify_url # {0}", ex.ToString());
            LogsHelper.Error(ex);
        }
    }



    
}
