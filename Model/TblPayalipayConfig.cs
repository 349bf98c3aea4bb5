/*
 * Holds one Alipay payment setup for a user: partner id, key, charset, signing type, payment type,
 * notify and return URLs, seller account and an enabled flag. Unlike most records here, several
 * fields start with preset values. A new instance therefore already names a charset and signing
 * type, and counts as not enabled until isused is set.
 */
using System; 
 

namespace Model
{
	/// <summary>
	/// TblPayalipayConfig:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class TblPayalipayConfig
	{
		public TblPayalipayConfig()
		{}
		
        private int _id;
        private string _payname;
        private string _paydesc;
        /// <summary>
        /// userid and createtime are non-nullable, reading 0 and DateTime.MinValue when not
        /// assigned.
        /// </summary>
        private int _userid;
        private DateTime _createtime;
        private string _partner;
        private string _keys;
        /// <summary>
        /// Because of these three preset strings, a caller that fills only partner, keys and the
        /// URLs still reads utf-8, MD5 and payment type "1".
        /// </summary>
        private string _inputcharset="utf-8";
        private string _signtype="MD5";
        private string _paymenttype="1";
        private string _notifyurl;
        private string _returnurl;
        private string _selleremail;//卖家支付宝帐户
        /// <summary>
        /// Starting at 2 rather than 0 means a freshly created config is off by default; any other
        /// int is stored unchecked.
        /// </summary>
        private int _isused=2;//是否启用，1启用，2未启用
        public int id
        {
            set{ _id=value;}
            get{return _id;}
        }
        public string payname
        {
            set{ _payname=value;}
            get{return _payname;}
        }
        public string paydesc
        {
            set{ _paydesc=value;}
            get{return _paydesc;}
        }
        public int userid
        {
            set{ _userid=value;}
            get{return _userid;}
        }
        public DateTime createtime
        {
            set{ _createtime=value;}
            get{return _createtime;}
        }
        public int isused
        {
            set{ _isused=value;}
            get{return _isused;}
        }
        public string partner
        {
            set{ _partner=value;}
            get{return _partner;}
        }
        public string keys
        {
            set{ _keys=value;}
            get{return _keys;}
        }
        public string inputcharset
        {
            set{ _inputcharset=value;}
            get{return _inputcharset;}
        }
        public string signtype
        {
            set{ _signtype=value;}
            get{return _signtype;}
        }
        public string paymenttype
        {
            set{ _paymenttype=value;}
            get{return _paymenttype;}
        }
        /// <summary>
        /// 支付宝异步接收地址
        /// </summary>
        public string notifyurl
        {
            set{ _notifyurl=value;}
            get{return _notifyurl;}
        }
        /// <summary>
        /// 支付宝页面跳转同步返回地址
        /// </summary>
        public string returnurl
        {
            set{ _returnurl=value;}
            get{return _returnurl;}
        }
        /// <summary>
        /// 卖家支付宝帐户
        /// </summary>
        public string selleremail
        {
            set{ _selleremail=value;}
            get{return _selleremail;}
        }
	}
}
