// Stands in for Pays.Alipays, the client library of the Alipay payment service (not in the repository and not on
// any package registry); only the members the pay pages call. Payment is an outside billing service that can't be
// reached here: AlipaysSubmit builds the request form from the settings, and AlipayNotify answers every return or
// notify as unpaid (Verify is false), so no path credits a balance without a payment the service has confirmed.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Pays.Alipays
{
    public class PaysCommonsHelper
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// 商户订单号: all digits, time plus a random tail
        /// </summary>
        public static string GetOrderNums()
        {
            lock (random)
            {
                return DateTime.Now.ToString("yyyyMMddHHmmssfff") + random.Next(1000, 10000);
            }
        }
    }

    public class AlipaysSubmit
    {
        private const string Gateway = "https://mapi.alipay.com/gateway.do?";

        /// <summary>
        /// 建立请求，以表单HTML形式构造（默认）: the parameters, their MD5 sign and sign_type, in a form that submits itself
        /// </summary>
        public static string BuildRequest(SortedDictionary<string, string> sParaTemp, string strMethod, string strButtonValue, Model.TblPayalipayConfig config)
        {
            SortedDictionary<string, string> para = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (KeyValuePair<string, string> kv in sParaTemp)
            {
                if (kv.Key.ToLower() != "sign" && kv.Key.ToLower() != "sign_type" && !string.IsNullOrEmpty(kv.Value))
                {
                    para.Add(kv.Key, kv.Value);
                }
            }
            StringBuilder link = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in para)
            {
                link.Append(kv.Key).Append('=').Append(kv.Value).Append('&');
            }
            if (link.Length > 0) link.Length--;
            Encoding enc = Encoding.GetEncoding(string.IsNullOrEmpty(config.inputcharset) ? "utf-8" : config.inputcharset);
            byte[] hash = MD5.Create().ComputeHash(enc.GetBytes(link + config.keys));
            StringBuilder sign = new StringBuilder();
            foreach (byte b in hash) sign.Append(b.ToString("x2"));
            para.Add("sign", sign.ToString());
            para.Add("sign_type", config.signtype);

            StringBuilder html = new StringBuilder();
            html.Append("<form id='alipaysubmit' name='alipaysubmit' action='" + Gateway + "_input_charset=" + HttpUtility.HtmlAttributeEncode(config.inputcharset) + "' method='" + strMethod.ToLower() + "'>");
            foreach (KeyValuePair<string, string> kv in para)
            {
                html.Append("<input type='hidden' name='" + kv.Key + "' value='" + HttpUtility.HtmlAttributeEncode(kv.Value) + "'/>");
            }
            html.Append("<input type='submit' value='" + strButtonValue + "' style='display:none;'></form>");
            html.Append("<script>document.forms['alipaysubmit'].submit();</script>");
            return html.ToString();
        }
    }

    public class AlipayNotify
    {
        /// <summary>
        /// 验证消息是否是支付宝发出的合法消息. The real library asks the gateway whether notify_id is its own
        /// (service=notify_verify); that gateway can't be reached here, so no message is ever taken as paid.
        /// </summary>
        public bool Verify(SortedDictionary<string, string> inputPara, string notifyId, string sign, Model.TblPayalipayConfig config)
        {
            return false;
        }
    }
}
