/*
 * Runs the second step of a top-up payment through Alipay. On the first request Page_Load checks
 * for a logged-in user and runs the request filter. It then loads the site config and the Alipay
 * config, and turns the visitor away if payments are off or Alipay isn't set up. It also loads the
 * package named by ids. When action is charges and paystypes is alipays, charges uses the user,
 * config and package that Page_Load stored in the page's properties. It builds the direct-pay
 * request, logs it, stores a payment record, and writes the request HTML as the response.
 */
using System;
using System.Text;

public partial class _payssteptwo : Common.Base, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Set from the session in Page_Load; charges reads userid and realname from it for both log
    /// tables.
    /// </summary>
    private Model.user _user = null;
    /// <summary>
    /// Package id parsed from the ids request value; it stays 0 when ids is absent.
    /// </summary>
    private int _ids = 0;
    /// <summary>
    /// Page_Load ends the response unless this loaded with id of at least 1 and isused equal to 1,
    /// so charges reads it without a null check.
    /// </summary>
    private Model.TblPayalipayConfig _tblPayalipayConfig;
    private Model.config _configs = null;
    /// <summary>
    /// Stays null unless ids was supplied; charges takes the amount, points and package details
    /// from it.
    /// </summary>
    private Model.package _packages = null;
    /// <summary>
    /// Loaded only inside charges, where its localip becomes exter_invoke_ip.
    /// </summary>
    private Model.TblConfigInits _TblConfiginit = null;

    protected void Page_Load(object sender, EventArgs e)
    {
        // All work happens on the first request; a postback runs none of these checks or the
        // payment step.
        if (!IsPostBack)
        {
            object tmpuser = Session["userinfo"];
            if (tmpuser == null)
            {
                // Without a session user the request goes to session.aspx, and nothing below runs
                // without a user.
                Server.Transfer("session.aspx");
                Response.End();
            }
            //执行过滤方法
            Common.DataSecurity.ProcessRequest();
            u = (Model.user)tmpuser;
            System.Text.StringBuilder str = new System.Text.StringBuilder();
            configs = new BLL.InterfaceBLL().GetConfigModel();
            // Payments are open only when paysconfig is exactly 1. Any other value writes a script
            // that alerts and redirects to Default.aspx, and Response.End stops the page there.
            if (configs.paysconfig != 1)
            {
                str.Append("<script language='javascript' defer>");
                str.AppendFormat("alert('{0}');", "无访问权限");
                str.AppendFormat("location.href='{0}'", "Default.aspx");
                str.Append("</script>");
                Response.Write(str.ToString());
                Response.End();
            }
            BLL.TblPayalipayConfigBLL tblPayalipayConfigBLL = new BLL.TblPayalipayConfigBLL();
            tblPayalipayConfig = tblPayalipayConfigBLL.GetModel();
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Same refusal when the Alipay config is missing, has an id below 1, or isused is not
            // 1.
            if (tblPayalipayConfig == null || tblPayalipayConfig.id < 1 || tblPayalipayConfig.isused != 1)
            {
                sb.Append("<script language='javascript' defer>");
                sb.AppendFormat("alert('{0}');", "无访问权限");
                sb.AppendFormat("location.href='{0}'", "Default.aspx");
                sb.Append("</script>");
                Response.Write(sb.ToString());
                Response.End();
            }
            if (!string.IsNullOrEmpty(Request["ids"]))
            {
                // A non-numeric ids makes int.Parse throw FormatException. With no ids, packages
                // stays null.
                ids = int.Parse(Request["ids"]);
                packages = new BLL.PackageBLL().GetModel(ids);
            }
            string action = Request["action"];
            // Only action=charges with paystypes=alipays starts a payment. An empty paystypes
            // returns early, and any other value falls through so the page renders normally.
            if (!string.IsNullOrEmpty(action) && action.Equals("charges"))
            {
                string types = Request["paystypes"];
                if (string.IsNullOrEmpty(types))
                {
                    return;
                }
                if (types == "alipays")
                {
                    charges();
                }
            }
        }
    }

    #region Properties

    /// <summary>
    /// 用户
    /// </summary>					
    public Model.user u
    {
        set { _user = value; }
        get { return _user; }
    }

    /// <summary>
    /// 套餐ID
    /// </summary>					
    public int ids
    {
        set { _ids = value; }
        get { return _ids; }
    }

    /// <summary>
    /// 支付宝配置
    /// </summary>					
    public Model.TblPayalipayConfig tblPayalipayConfig
    {
        set { _tblPayalipayConfig = value; }
        get { return _tblPayalipayConfig; }
    }

    /// <summary>
    /// 配置
    /// </summary>					
    public Model.config configs
    {
        set { _configs = value; }
        get { return _configs; }
    }

    /// <summary>
    /// 套餐
    /// </summary>					
    public Model.package packages
    {
        set { _packages = value; }
        get { return _packages; }
    }
    /// <summary>
    /// 初始化
    /// </summary>					
    public Model.TblConfigInits TblConfiginit
    {
        set { _TblConfiginit = value; }
        get { return _TblConfiginit; }
    }
    #endregion

    #region 支付宝
    /// <summary>
    /// 支付宝
    /// </summary>
    public void charges()
    {
        try
        {
            // Any exception raised from here to the final Response.Write lands in the catch. That
            // includes the null packages left when no ids was sent.
            TblConfiginit = new BLL.TblConfigInitsBLL().GetUModel();

            string paymenttype = tblPayalipayConfig.paymenttype;//支付类型：必填，不能修改

            string notifyUrl = "http://203.0.113.10:60010/pays/alipays/notify_url.aspx";//服务器异步通知页面路径

            string returnUrl = "http://203.0.113.10:60010/pays/alipays/return_url.aspx";//页面跳转同步通知页面路径

            string selleremail = tblPayalipayConfig.selleremail;//卖家支付宝帐户必填

            // Generated once per call; the same order number goes into the request parameters and
            // the payment log row, which ties the two together.
            string outtradeno = Pays.Alipays.PaysCommonsHelper.GetOrderNums();//商户订单号，商户网站订单系统中唯一订单号，必填

            string subject = "充值";//订单名称，必填

            // The amount comes from the server-side package, not from any request value.
            string totalfee = packages.money.ToString();//付款金额，必填

            string body = "";//订单描述

            string showurl = "";//商品展示地址，需以http://开头的完整路径

            string antiphishingkey = "";//防钓鱼时间戳
            string exterinvokeip = TblConfiginit.localip;//客户端的IP地址

            //把请求参数打包
            string service = "create_direct_pay_by_user";//交易创建

            // SortedDictionary hands the parameters to BuildRequest in key order. Add throws on a
            // repeated key, so each name appears once. Empty values such as body, show_url and
            // anti_phishing_key are still included.
            System.Collections.Generic.SortedDictionary<string, string> sParaTemp = new System.Collections.Generic.SortedDictionary<string, string>();
            sParaTemp.Add("partner", tblPayalipayConfig.partner);//合作身份
            // The request uses the lowercased charset, while the log row below stores inputcharset
            // as configured.
            sParaTemp.Add("_input_charset", tblPayalipayConfig.inputcharset.ToLower());//参数编码字符集
            sParaTemp.Add("service", service);//接口类型
            sParaTemp.Add("payment_type", paymenttype);//收款类型

            sParaTemp.Add("notify_url", notifyUrl);//服务器异步通知
            sParaTemp.Add("return_url", returnUrl);//页面跳转同步通知页面地址

            sParaTemp.Add("seller_email", selleremail);//卖家账户名
            sParaTemp.Add("out_trade_no", outtradeno);//商户网站唯一订单号
            sParaTemp.Add("subject", subject);//商品名称，（中文、英文、数字、空格、下划线）

            sParaTemp.Add("total_fee", totalfee);//付款金额
            sParaTemp.Add("body", body);//商品描述

            sParaTemp.Add("show_url", showurl);//商户网站的商品的展示地址
            sParaTemp.Add("anti_phishing_key", antiphishingkey);//防钓鱼时间戳
            sParaTemp.Add("exter_invoke_ip", exterinvokeip);//客户端的IP地址
            #region 记录客户记录
            // The success log is saved before BuildRequest runs. If BuildRequest or the
            // payment-log insert throws, the catch adds a failure entry after it.
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加支付创建(" + u.realname + ")成功,充值点数" + packages.point + "充值金额" + packages.money + "";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            #endregion

            //建立请求
            string sHtmlText = Pays.Alipays.AlipaysSubmit.BuildRequest(sParaTemp, "get", "确认", tblPayalipayConfig);

            #region 写入表
            // Records the order with paystatus 1 and the same values sent in the request. The
            // trade, sign and notify fields are stored empty here.
            Model.TblPayalipayLog tblPayalipayLog = new Model.TblPayalipayLog();
            tblPayalipayLog.partner = tblPayalipayConfig.partner;
            tblPayalipayLog.partner = tblPayalipayConfig.partner;
            tblPayalipayLog.keys = tblPayalipayConfig.keys;
            tblPayalipayLog.inputcharset = tblPayalipayConfig.inputcharset;
            tblPayalipayLog.signtype = tblPayalipayConfig.signtype;
            tblPayalipayLog.paymenttype = tblPayalipayConfig.paymenttype;
            tblPayalipayLog.services = service;
            tblPayalipayLog.notifyurl = notifyUrl;
            tblPayalipayLog.returnurl = returnUrl;
            tblPayalipayLog.selleremail = tblPayalipayConfig.selleremail;
            tblPayalipayLog.outtradeno = outtradeno;
            tblPayalipayLog.subject = subject;
            tblPayalipayLog.totalfee = totalfee;
            tblPayalipayLog.body = body;
            tblPayalipayLog.showurl = showurl;
            tblPayalipayLog.antiphishingkey = antiphishingkey;
            tblPayalipayLog.exterinvokeip = exterinvokeip;
            tblPayalipayLog.createtime = DateTime.Now;
            tblPayalipayLog.paystatus = 1;
            tblPayalipayLog.updatetime = DateTime.Now;
            tblPayalipayLog.submitmsg = "";
            tblPayalipayLog.reportmsg = "";
            tblPayalipayLog.userid = u.userid;
            // Package id, points and money are copied so the record keeps what was bought at
            // request time.
            tblPayalipayLog.pid = packages.id;
            tblPayalipayLog.point = packages.point;
            tblPayalipayLog.package = packages.packageinfo;
            tblPayalipayLog.packagetype = packages.packagetype;
            tblPayalipayLog.money = packages.money.ToString();
            tblPayalipayLog.ismms = packages.packagetype;
            tblPayalipayLog.alipayips = "";
            tblPayalipayLog.tradeno = "";
            tblPayalipayLog.tradestatus = "";
            tblPayalipayLog.signs = "";
            tblPayalipayLog.notifyid = "";
            tblPayalipayLog.extparams = "";
            new BLL.TblPayalipayLogBLL().Add(tblPayalipayLog);
            #endregion

            // The HTML is sent only after both the log entry and the payment record have been
            // added.
            Response.Write(sHtmlText);
        }
        catch (Exception)
        {
            #region 记录客户记录
            // u is always set by this point, because Page_Load stops before charges runs when the
            // session user is missing.
            Model.Log log = new Model.Log();
            log.ip = Common.Utils.GetIp();
            log.content = "添加支付创建(" + u.realname + ")失败";
            log.userid = u.userid;
            new BLL.LogBLL().Add(log);
            #endregion  

            // Shows a failure alert, sends the browser to Default.aspx and ends the response.
            System.Text.StringBuilder strs = new System.Text.StringBuilder();
            strs.Append("<script language='javascript' defer>");
            strs.AppendFormat("alert('{0}');", "创建支付失败");
            strs.AppendFormat("location.href='{0}'", "Default.aspx");
            strs.Append("</script>");
            Response.Write(strs.ToString());
            Response.End();
        }
    }
    #endregion 

    #region
    /// <summary>
    /// 输出javascript客户端代码并结束响应;
    /// </summary>
    /// <param name="jsContent"></param>
    protected void WriteJs(string jsContent)
    {
        // Wraps jsContent in a script tag, writes it and ends the response. jsContent is passed as
        // the format string of AppendFormat, so any braces in it must form valid format syntax or
        // a FormatException is thrown.
        System.Text.StringBuilder jsBuilder = new System.Text.StringBuilder();
        jsBuilder.Append("<script language='javascript' type='text/javascript'>");
        jsBuilder.AppendFormat(jsContent);
        jsBuilder.Append("</script>");
        Response.Write(jsBuilder.ToString());
        Response.End();
    }
    #endregion
}
