/*
 * Handles the browser return from Alipay after a payment. The request parameters are gathered into
 * a sorted dictionary, and AlipayNotify checks them against the sign and notify_id using the
 * Alipay config loaded from the BLL. On a verified TRADE_FINISHED or TRADE_SUCCESS, the pending
 * payment log for the all-digit out_trade_no is marked paid. voucherRecharge then moves its points
 * from the config's user to the paying user and writes voucher rows, and a log entry is added. The
 * response text reports success or failure, and exceptions are logged, never rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Pays.Alipays;

using Model;
public partial class return_url : Common.Base
{
    public int ids
    {
        set { _ids = value; }
        get { return _ids; }
    }
    private int _ids;


    //支付宝配置
    public TblPayalipayConfig tblPayalipayConfig
    {
        get { return _tblPayalipayConfig; }
        set { _tblPayalipayConfig = value; }
    }
    /// <summary>
    /// Loaded first in Page_Load; Verify receives it, and the recharge reads partner and userid
    /// from it.
    /// </summary>
    private TblPayalipayConfig _tblPayalipayConfig;


    // 配置
    public Model.config configs
    {
        get { return _configs; }
        set { _configs = value; }
    }
    private Model.config _configs;

    //package表
    public Model.package packages
    {
        get { return _packages; }
        set { _packages = value; }
    }
    private Model.package _packages;

    public Model.TblConfigInits TblConfiginit
    {
        get { return _TblConfiginit; }
        set { _TblConfiginit = value; }
    }
    private Model.TblConfigInits _TblConfiginit;

    public return_url()
    {
       
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            //获取支付宝ID
            this.tblPayalipayConfig = new BLL.TblPayalipayConfigBLL().GetModel();

            // Sorted by key. It is empty when no parameters arrive or when GetRequestGet fails on
            // its first key.
            SortedDictionary<string, string> sPara = GetRequestGet();
            string notify_id = Request.QueryString["notify_id"];    //判断反馈来源是否一致，验签用
            string sign = Request.QueryString["sign"];
            
            

            // An empty dictionary skips verification and prints the no-parameters failure message.
            if (sPara.Count > 0)
            {
                AlipayNotify aliNotify = new AlipayNotify();
                // Nothing below is acted on unless this returns true; a false result only prints
                // 充值失败.
                bool verifyResult = aliNotify.Verify(sPara, notify_id, sign, this.tblPayalipayConfig);

                if (verifyResult)//验签成功
                {
                    //商户订单号
                    string out_trade_no = Request.QueryString["out_trade_no"];
                    //支付宝交易号
                    string trade_no = Request.QueryString["trade_no"];
                    //交易状态
                    string trade_status = Request.QueryString["trade_status"];
                    // This stays false unless the recharge path finishes or the order was already
                    // paid, and it picks the final message.
                    bool recharged = false;
                    //notify
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "sign", Request.Form["sign"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "notify_id", Request.Form["notify_id"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "out_trade_no", Request.Form["out_trade_no"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "trade_no", Request.Form["trade_no"]);
                    Common.LogsHelper.Temps("notify_url # {0} = {1}", "trade_status", Request.Form["trade_status"]);
                    // Only these two statuses credit points. Any other status is echoed,
                    // HTML-encoded, and then followed by 充值失败.
                    if (Request.QueryString["trade_status"] == "TRADE_FINISHED" || Request.QueryString["trade_status"] == "TRADE_SUCCESS")
                    {
                        //交易完成执行业务逻辑
                        try
                        {
                            TblPayalipayLog log = new TblPayalipayLog();
                            // out_trade_no is concatenated into the where text, so only an
                            // all-digit value is used. For example, "1234" is kept, while "12a" or
                            // an empty value becomes NULL.
                            string safeTradeNo = IsDigits(out_trade_no) ? out_trade_no : "NULL";
                            log = new BLL.TblPayalipayLogBLL().GetModelWhere(" outtradeno=" + safeTradeNo);
                            // paystatus 1 means pending. Because it is set to 2 and saved before
                            // crediting, a repeated return for the same order lands in the else
                            // branch and credits nothing.
                            if (log != null && log.id > 0 && log.paystatus == 1)
                            {
                                log.partner = tblPayalipayConfig.partner;   //合作者ID
                                log.outtradeno = out_trade_no;
                                log.updatetime = DateTime.Now;
                                log.submitmsg = "";
                                log.reportmsg = "";
                                log.alipayips = Common.Utils.GetIp();
                                log.tradeno = trade_no;
                                log.tradestatus = trade_status;
                                log.signs = sign;
                                log.notifyid = notify_id;
                                log.extparams = "";
                                // The indexer throws KeyNotFoundException for an absent key. That
                                // happens before Update, so the log stays at 1 and recharged stays
                                // false.
                                log.buyeremail = sPara["buyer_email"];
                                log.buyerid = sPara["buyer_id"];
                                log.exterface = sPara["exterface"];
                                log.issuccess = sPara["is_success"];
                                log.notifytime = sPara["notify_time"];
                                log.notifytype = sPara["notify_type"];
                                log.sellerid = sPara["seller_id"];
                                log.paystatus = 2;
                                // The update is saved before the points move. voucherRecharge
                                // swallows its own errors, so the log can read 2 even if the
                                // credit failed.
                                new BLL.TblPayalipayLogBLL().Update(log);

                                // cuser is the account configured for Alipay, and its points are
                                // deducted to fund the paying user (tuser).
                                int cuserid = tblPayalipayConfig.userid;
                                Model.user cuser = new BLL.UserBLL().GetModel(cuserid);
                                int tuserid = log.userid;
                                Model.user tuser = new BLL.UserBLL().GetModel(tuserid);
                                // This becomes the unit price recorded in both voucher rows.
                                float price = (float)cuser.price;
                                //充值
                                voucherRecharge(log.point, tuser.userid, float.Parse(log.money), price, "自助充值", "充值", cuser, tuser);

                                Log logs = new Log();
                                logs.ip = Common.Utils.GetIp();
                                logs.content = cuser.account + "自助为" + tuser.account + "充值成功,充值点数：" + log.point + "，金额：" + log.money;
                                logs.userid = cuser.userid;
                                new BLL.LogBLL().Add(logs);
                                // This is set last, so any earlier exception leaves it false.
                                recharged = true;
                            }
                            else
                            {
                                Log logs = new Log();
                                logs.ip = Common.Utils.GetIp();
                                logs.content = "自助为充值失败";
                                // Failures are recorded against the fixed user id 10.
                                logs.userid = 10;
                                new BLL.LogBLL().Add(logs);
                                // An order that is already paid (paystatus 2) still reports 充值成功
                                // without crediting again.
                                recharged = log != null && log.id > 0 && log.paystatus == 2;
                            }

                        }
                        catch (Exception err)
                        {
                            
                            // An error here is logged four ways. Because recharged stays false,
                            // the page prints 充值失败.
                            Common.LogsHelper.Error("return_url # {0}", err.Message);
                            Common.LogsHelper.Error("return_url # {0}", err.Source);
                            Common.LogsHelper.Error("return_url # {0}", err.ToString());
                            Common.LogsHelper.Error(err);
                        }
                    }
                    else
                    {
                        // Encoded so the echoed query value cannot inject markup into the page.
                        Response.Write("trade_status=" + HttpUtility.HtmlEncode(Request.QueryString["trade_status"]));
                    }

                    Response.Write(recharged ? "充值成功<br />" : "充值失败");
                }
                else//验签失败
                {
                    Response.Write("充值失败");
                }

            }
            else
            {
                Response.Write("充值失败无返回参数");
            }
        }
        catch (Exception err)
        {

            // The outer catch only logs, so the response may be left empty.
            Common.LogsHelper.Error("return_url # {0}", err.Message);
            Common.LogsHelper.Error("return_url # {0}", err.Source);
            Common.LogsHelper.Error("return_url # {0}", err.ToString());
            Common.LogsHelper.Error(err);
        }
    }


    /// <summary>
    /// Keys come from DataHelper2.ReadHttpData, while values are looked up by the same key in the
    /// query string. A key absent there maps to null.
    /// </summary>
    public SortedDictionary<string, string> GetRequestGet()
    {
        
            SortedDictionary<string, string> sArray = new SortedDictionary<string, string>();
        try
        {
           

            int i = 0;
            NameValueCollection coll = Common.DataHelper2.ReadHttpData(Request, Encoding.UTF8);
            String[] requestItem = coll.AllKeys;

            for (i = 0; i < requestItem.Length; i++)
            {
                // Add throws on a duplicate or null key. The catch then returns only the pairs
                // added before it.
                sArray.Add(requestItem[i], Request.QueryString[requestItem[i]]);
                Common.LogsHelper.Temps("notify_url # {0} = {1}", requestItem[i], Request.QueryString[requestItem[i]]);
            }
        }
       
          catch (Exception err)
        {
            
            Common.LogsHelper.Error("return_url # {0}", err.Message);
            Common.LogsHelper.Error("return_url # {0}", err.Source);
            Common.LogsHelper.Error("return_url # {0}", err.ToString());
            Common.LogsHelper.Error(err);
        }

        // This may be partial or empty after an exception; Page_Load treats empty as no
        // parameters.
        return sArray;
    }



    /// <summary>
    /// 给用户充值
    /// </summary>
    private void voucherRecharge(int point, int userid, float money, float price, string remark, string chargeType, Model.user cuser, Model.user tuser)
    {
        try
        {
            // This is read before the updates, so model.point and model.isusedpoint are
            // pre-recharge values for the voucher row.
            Model.user model = new BLL.UserBLL().GetModel(userid);
            //会计扣点
            string sql = "update tbl_user set remainpoint=remainpoint-" + Math.Abs(point) + ",isusedpoint=isusedpoint+" + Math.Abs(point) + " where userid=" + cuser.userid + " ";
            // Math.Abs makes a negative point count act like a positive one. For example, 500
            // points takes 500 from cuser's remainpoint, adds 500 to its isusedpoint, and then
            // adds 500 to the user's remainpoint and point.
            Common.DbHelperSQL.ExecuteSql(sql);
            //用户增点
            sql = "update tbl_user set remainpoint=remainpoint+" + Math.Abs(point) + ",point=point+" + Math.Abs(point) + " where userid=" + userid + " ";
            // Each statement runs on its own. If a later one throws, the earlier ones have already
            // been sent, and they are not undone here; the error is only logged.
            Common.DbHelperSQL.ExecuteSql(sql);
            // With the 充值 passed by Page_Load, this branch is skipped.
            if (chargeType == "返还" || chargeType == "失败返还")
            {
                sql = "update tbl_user set smsrepoint=smsrepoint+" + Math.Abs(point) + " where userid=" + userid + " ";
                Common.DbHelperSQL.ExecuteSql(sql);
            }
            //添加代理商的财务记录
            sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('" + Math.Abs(point) + "'," + userid + "," + cuser.userid + ",'" + SqlEscape(model.company) + "','短信" + SqlEscape(chargeType) + "',0," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (model.point - model.isusedpoint + Math.Abs(point)) + "," + cuser.userid + ")";
            // The balance column is model.point − model.isusedpoint + points. For example, 1000 −
            // 300 + 500 = 1200. SqlEscape doubles quotes in the text fields.
            Common.DbHelperSQL.ExecuteSql(sql);
            //添加会计的财务记录
            sql = "insert into tbl_voucher(voucher,userid,optuserid,company,vouchertype,ismms,money,price,remark,remainpoint,actoptuserid) values('-" + Math.Abs(point) + "'," + cuser.userid + "," + cuser.userid + ",'" + SqlEscape(cuser.company) + "','短信扣费',0," + money + "," + price + ",'" + SqlEscape(remark) + "'," + (cuser.point - cuser.isusedpoint - Math.Abs(point)) + "," + cuser.userid + ")";
            // cuser was read in Page_Load before the deduction, so 5000 − 1000 − 500 = 3500
            // records its balance after the deduction. The voucher is stored as "-500".
            Common.DbHelperSQL.ExecuteSql(sql);
        }
        catch (Exception err)
        {
            
            Common.LogsHelper.Error("return_url # {0}", err.Message);
            Common.LogsHelper.Error("return_url # {0}", err.Source);
            Common.LogsHelper.Error("return_url # {0}", err.ToString());
            Common.LogsHelper.Error(err);
        }
    }

    /// <summary>
    /// 是否全为数字
    /// </summary>
    private static bool IsDigits(string value)
    {
        // Null or empty is rejected, so Page_Load uses NULL for a missing out_trade_no.
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }
        foreach (char ch in value)
        {
            // Only ASCII 0–9 pass. "-5", "1.0" and full-width digits return false.
            if (ch < '0' || ch > '9')
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 转义SQL字符串中的单引号
    /// </summary>
    private static string SqlEscape(string value)
    {
        // Null is returned unchanged and becomes '' when concatenated. "O'Neil" becomes "O''Neil".
        return value == null ? value : value.Replace("'", "''");
    }

}
