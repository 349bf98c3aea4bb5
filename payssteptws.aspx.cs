/*
 * Handles a logged-in user's recharge request by working out how many points it buys and what it
 * costs, then building an Alipay direct-payment request for it. On a first, non-postback request,
 * Page_Load checks the session user, the global payment switch and the stored Alipay settings,
 * stopping the response with an alert script if any check fails. It then fills paynums, money,
 * userprice and smstypes either from a package (paytypecs "1") or from a requested count times the
 * user's unit price (paytypecs "2"). When action is "charges" and paystypes is "alipays",
 * charges() reads those same fields to build the gateway form, logs the attempt, stores a
 * payment-log row and writes the form HTML to the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Common;
using BLL;
using Model;
using Pays.Alipays;

public partial class _payssteptws : Common.Base
{
    /// <summary>
    /// Logged-in user taken from Session["userinfo"]; charges() reads its price, realname and
    /// userid.
    /// </summary>
    public Model.user u { get; set; }
    public int ids { get; set; }
    public Model.TblPayalipayConfig tblPayalipayConfig { get; set; }
    public Model.config configs { get; set; }
    public Model.package packages { get; set; }
    public Model.TblConfigInits TblConfiginit { get; set; }
    /// <summary>
    /// Point count for this recharge, set by one of the paytypecs branches in Page_Load; it stays 0
    /// if paytypecs is missing or is neither "1" nor "2".
    /// </summary>
    public int paynums { get; set; }
    private string _money = "";
    /// <summary>
    /// Amount as a string, already formatted for the gateway's total_fee; it defaults to "" until a
    /// paytypecs branch sets it.
    /// </summary>
    public string money { get { return _money; } set { _money = value; } }
    public string price { get; set; }
    public string paytypecs { get; set; }
    public string userprice { get; set; }//用户单价
    public string smstypes { get; set; }//信息类型
    protected void Page_Load(object sender, EventArgs e)
    {
        // All the work, including the call to charges(), runs only on a non-postback request, so
        // the action and parameters come in with the initial GET or form request.
        if (!IsPostBack)
        {

            //判断用户是否登陆
            object obj = Session["userinfo"];
            if (obj == null)
            {
                // The request is handed to session.aspx, and Response.End makes sure none of the
                // code below runs without a user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            DataSecurity.ProcessRequest();//解决跨站设置
            u = (Model.user)obj;

            #region  获得系统配置信息

            configs = new InterfaceBLL().GetConfigModel();
            // Payments are open only when paysconfig is exactly 1; otherwise an alert script
            // redirects to Default.aspx and Response.End stops the page.
            if (configs.paysconfig != 1)
            {
                StringBuilder dr = new StringBuilder();
                dr.Append("<script language='javascript' defer>");
                dr.AppendFormat("alert('{0}');", "无访问权限");
                dr.AppendFormat("location.href='{0}'", "Default.aspx");
                dr.Append("</script>");
                Response.Write(dr.ToString());
                Response.End();
            }
            #endregion
            #region 支付宝——2014.1.1
            BLL.TblPayalipayConfigBLL alipaysConfigBLL = new BLL.TblPayalipayConfigBLL();
            tblPayalipayConfig = alipaysConfigBLL.GetModel();
            // Alipay settings must exist, have an id of at least 1 and be switched on (isused 1),
            // or the same alert-and-redirect is sent.
            if (tblPayalipayConfig == null || tblPayalipayConfig.id < 1 || tblPayalipayConfig.isused != 1)
            {
                StringBuilder dr = new StringBuilder();
                dr.Append("<script language='javascript' defer>");
                dr.AppendFormat("alert('{0}');", "无访问权限");
                dr.AppendFormat("location.href='{0}'", "Default.aspx");
                dr.Append("</script>");
                Response.Write(dr.ToString());
                Response.End();
            }
            #endregion
            #region 判断传参数
            if (string.IsNullOrEmpty(Request["paynums"]) && !Common.DataValidate.IsNumber(Request["paynums"]))
            {
                StringBuilder dr = new StringBuilder();
                dr.Append("<script language='javascript' defer>");
                dr.AppendFormat("alert('{0}');", "充值错误,请重新输入");
                dr.AppendFormat("location.href='{0}'", "paysstepons.aspx");
                dr.Append("</script>");
                Response.Write(dr.ToString());
                Response.End();
            }

            paytypecs = Request["paytypecs"];
            LogsHelper.Temps("{0}", paytypecs);
            if (!string.IsNullOrEmpty(paytypecs))
            {
                // Package recharge: points and amount come from the stored package, not from the
                // request. int.Parse throws on a non-numeric ids value. If packagetype is not 0, 1
                // or 2, smstypes is left null.
                if (paytypecs == "1")
                {
                    if (!string.IsNullOrEmpty(Request["ids"]))
                    {
                        ids = int.Parse(Request["ids"]);
                        packages = new BLL.PackageBLL().GetModel(ids);
                        paynums = packages.point;
                        money = packages.money + "";
                        userprice = "(套餐充值)";
                        if (packages.packagetype == 0)
                        {
                            smstypes = "短信";
                        }
                        else if (packages.packagetype == 1)
                        {
                            smstypes = "彩信";
                        }
                        else if (packages.packagetype == 2)
                        {
                            smstypes = "语音";
                        }
                    }
                }
                else if (paytypecs == "2")
                {
                    int requestnums;
                    // Custom recharge accepts only a positive whole count. Otherwise it sends the
                    // alert script, and Response.End stops the request before requestnums is used
                    // below.
                    if (!int.TryParse(Request["paynums"], out requestnums) || requestnums <= 0)
                    {
                        StringBuilder dr = new StringBuilder();
                        dr.Append("<script language='javascript' defer>");
                        dr.AppendFormat("alert('{0}');", "充值错误,请重新输入");
                        dr.AppendFormat("location.href='{0}'", "paysstepons.aspx");
                        dr.Append("</script>");
                        Response.Write(dr.ToString());
                        Response.End();
                    }
                    paynums = requestnums;
                    // Count times the user's price, divided by 100 with decimal arithmetic and two
                    // decimals: paynums 500 with price 5 gives 2500/100 = 25, written as "25.00".
                    money = ((decimal)paynums * u.price/100).ToString("0.00") + "";
                    userprice = u.price + "";
                    smstypes = "短信";
                }
            }

            #endregion
            #region 执行操作
            string action = Request["action"];
            // The match on "charges" is exact and case-sensitive; any other action only renders
            // the page.
            if (!string.IsNullOrEmpty(action) && action.Equals("charges"))
            {
                string paystypes = Request["paystypes"];//表单传 
                if (string.IsNullOrEmpty(paystypes))
                {
                    // If paystypes is missing, or has any value other than "alipays", no payment
                    // is created.
                    return;
                }
                if (paystypes == "alipays")
                {
                    charges();
                }
            }
            #endregion
        }
    }
    #region 支付宝——2014.1.1
    /// <summary>
    /// Builds and records one Alipay payment for the amount Page_Load worked out. It depends on u,
    /// tblPayalipayConfig, money, paynums and packages being set before it is called. On any
    /// exception it logs the error, writes a failure entry and redirects to paysstepons.aspx with
    /// an alert.
    /// </summary>
    public void charges()
    {
        try
        {
            TblConfiginit = new TblConfigInitsBLL().GetUModel();

            string servicea = tblPayalipayConfig.paymenttype;
            string notifyurl = Common.PubConstant.WwwneUrl + "/pays/alipays/notify_url.aspx";
            string returnurl = Common.PubConstant.WwwneUrl + "pays/alipays/return_url.aspx";
            string selleremail = tblPayalipayConfig.selleremail;
            // A new order number is made once and used both in the gateway request and in the
            // stored log row, which ties the two together.
            string outtradeno = PaysCommonsHelper.GetOrderNums();
            string subject = "充值";
            string totalfee = money;
            string body = "在线充值";
            string showurl = "";
            string antiphishingkey = "";
            string exterinvokeip = TblConfiginit.localip;
            string services = "create_direct_pay_by_user";
            // SortedDictionary keeps the parameters in key order when enumerated. Add throws on a
            // duplicate key, so each key must be added only once.
            SortedDictionary<string, string> sParav = new SortedDictionary<string, string>();
            sParav.Add("partner", tblPayalipayConfig.partner);
            sParav.Add("_input_charset", tblPayalipayConfig.inputcharset.ToLower());
            sParav.Add("service", services);
            sParav.Add("payment_type", servicea);
            sParav.Add("notify_url", notifyurl);
            sParav.Add("return_url", returnurl);
            sParav.Add("seller_email", selleremail);
            sParav.Add("out_trade_no", outtradeno);
            sParav.Add("subject", subject);
            sParav.Add("total_fee", totalfee);
            sParav.Add("body", body);
            sParav.Add("show_url", showurl);
            sParav.Add("anti_phishing_key", antiphishingkey);
            sParav.Add("exter_invoke_ip", exterinvokeip);

            #region 添加日志
            // This success entry is written before BuildRequest and the log insert run, so a
            // failure after it leaves both this entry and the failure entry from the catch block.
            Log loginslog = new Log();
            loginslog.ip = Common.Utils.GetIp();
            loginslog.content = "添加支付创建(" + u.realname + ")成功,充值点数" + paynums + "充值金额" + money;
            loginslog.userid = u.userid;
            new BLL.LogBLL().Add(loginslog);
            #endregion
            //构造即时支付api表单提交HTML数据
            string strHtml = AlipaysSubmit.BuildRequest(sParav, "get", "确认", tblPayalipayConfig);
            //插入支付宝记录
            Model.TblPayalipayLog payalipaylog = new Model.TblPayalipayLog();
            payalipaylog.partner = tblPayalipayConfig.partner;
            payalipaylog.partner = tblPayalipayConfig.partner;
            payalipaylog.keys = tblPayalipayConfig.keys;
            payalipaylog.inputcharset = tblPayalipayConfig.inputcharset;
            payalipaylog.signtype = tblPayalipayConfig.signtype;
            payalipaylog.paymenttype = tblPayalipayConfig.paymenttype;
            payalipaylog.services = services;
            payalipaylog.notifyurl = notifyurl;
            payalipaylog.returnurl = returnurl;
            payalipaylog.selleremail = tblPayalipayConfig.selleremail;
            payalipaylog.outtradeno = outtradeno;
            payalipaylog.subject = subject;
            payalipaylog.totalfee = totalfee;
            payalipaylog.body = body;
            payalipaylog.showurl = showurl;
            payalipaylog.antiphishingkey = antiphishingkey;
            payalipaylog.exterinvokeip = exterinvokeip;
            payalipaylog.createtime = DateTime.Now;
            // A new row starts at paystatus 1, with both timestamps set to now and the gateway
            // result fields below left empty.
            payalipaylog.paystatus = 1;
            payalipaylog.updatetime = DateTime.Now;
            payalipaylog.submitmsg = "";
            payalipaylog.reportmsg = "";
            payalipaylog.userid = u.userid;
            // A loaded package with a non-zero id supplies the point count, description, type,
            // amount and ismms. Otherwise the row records the custom count and the computed money,
            // with pid 0 and ismms 1.
            if (packages != null && packages.id != 0)
            {
                payalipaylog.pid = packages.id;
                payalipaylog.point = packages.point;
                payalipaylog.package = packages.packageinfo;
                payalipaylog.packagetype = packages.packagetype;
                payalipaylog.money = packages.money + "";
                payalipaylog.ismms = packages.ismms;
            }
            else
            {
                payalipaylog.pid = 0;
                payalipaylog.point = paynums;
                payalipaylog.package = "";
                payalipaylog.packagetype = 0;
                payalipaylog.money = money;
                payalipaylog.ismms = 1;
            }
            payalipaylog.alipayips = "";
            payalipaylog.tradeno = "";
            payalipaylog.tradestatus = "";
            payalipaylog.signs = "";
            payalipaylog.notifyid = "";
            payalipaylog.extparams = "";

            // The row is stored before the form is written, so if Add throws, the catch block
            // sends the failure script instead of the payment form.
            new BLL.TblPayalipayLogBLL().Add(payalipaylog);
            Response.Write(strHtml);
        }
        catch (Exception err)
        {
            // The message, source and full exception text are logged as separate entries, then the
            // exception object itself is logged.
            Common.LogsHelper.Error("——_payssteptws——sr-" + err.Message);
            Common.LogsHelper.Error("——_payssteptws——sr-" + err.Source);
            Common.LogsHelper.Error("——_payssteptws——sr-" + err.ToString());
            Common.LogsHelper.Error(err);
            #region 添加日志
            Log loginslog = new Log();
            loginslog.ip = Common.Utils.GetIp();
            loginslog.content = "添加支付创建(" + u.realname + ")失败";
            loginslog.userid = u.userid;
            new BLL.LogBLL().Add(loginslog);
            #endregion

            StringBuilder dr = new StringBuilder();
            dr.Append("<script language='javascript' defer>");
            dr.AppendFormat("alert('{0}');", "创建支付失败");
            dr.AppendFormat("location.href='{0}'", "paysstepons.aspx");
            dr.Append("</script>");
            Response.Write(dr.ToString());
            Response.End();
        }

    }
    #endregion
    #region 添加Js
    /// <summary>
    /// 添加Js
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Wraps the given script in a script tag and ends the response, so nothing is rendered
        // after it.
        var stri = new StringBuilder();
        stri.Append("<script language='javascript' type='text/javascript'>");
        // jsContent is used as a format string, so any literal braces in it must be doubled or
        // AppendFormat throws a FormatException.
        stri.AppendFormat(jsContent);
        stri.Append("</script>");
        Response.Write(stri.ToString());
        Response.End();
    }
    #endregion
}
