/*
 * Holds one payment record as a serializable set of values that callers fill, save and read back.
 * Each property reads and writes its own field, either a named private field or hidden
 * auto-property storage, with no checks, conversions or links between fields. Money amounts are
 * kept as text, while status and type codes are ints, so callers parse and format them. Only
 * services starts with a value; every other string starts null, every int 0 and both DateTime
 * values DateTime.MinValue. No member depends on another, so properties can be set in any order.
 */
using System;

namespace Model
{
    /// <summary>
    /// 在线支付实体类
    /// </summary>
    [Serializable]
    public class TblPayalipayLog
    {
        /// <summary>
        /// The empty constructor lets serializers and object initializers build a blank record.
        /// Only the field initializers run, so _services already holds its default and every other
        /// member keeps its type's default until assigned.
        /// </summary>
        public TblPayalipayLog()
        { }
        #region Model
        /// <summary>
        /// _id reads as 0 until id is set, so a record that has never been given a key cannot be
        /// told apart from one whose key is 0 by this class alone.
        /// </summary>
        private int _id;
        private string _partner;
        private string _keys;
        private string _inputcharset;
        private string _signtype;
        private string _paymenttype;
        private string _notifyurl;
        private string _returnurl;
        private string _selleremail;
        private string _outtradeno;
        private string _subject;
        /// <summary>
        /// _totalfee is a string rather than a decimal, so the class neither rounds nor checks it:
        /// "12.50" and "12.5" are stored exactly as given, and any comparison or sum needs a parse
        /// by the caller.
        /// </summary>
        private string _totalfee;
        private string _body;
        private string _showurl;
        private string _antiphishingkey;
        private string _exterinvokeip;
        /// <summary>
        /// _createtime and _updatetime are value types with no initializer, so an unset time reads
        /// as DateTime.MinValue, not null; code testing whether a time was recorded has to compare
        /// against that value.
        /// </summary>
        private DateTime _createtime;
        /// <summary>
        /// _paystatus defaults to 0, the first state listed on paystatus, so a new record starts in
        /// that state without an explicit assignment.
        /// </summary>
        private int _paystatus;
        private DateTime _updatetime;
        private string _submitmsg;
        private string _reportmsg;
        private int _userid;
        private int _pid;
        private int _point;
        private string _package;
        private int _packagetype;
        /// <summary>
        /// _money, like _totalfee, is text; the class keeps no relation between the two, so setting
        /// one leaves the other unchanged.
        /// </summary>
        private string _money;
        private int _ismms;
        /// <summary>
        /// _services is the only field in this class with an initializer, so a new record carries
        /// this value at once and callers set services only to use a different one; assigning null
        /// replaces it with null.
        /// </summary>
        private string _services= "create_direct_pay_by_user";
        private string _alipayips;
        private string _tradeno;
        private string _tradestatus;
        private string _signs;
        private string _notifyid;
        private string _extparams;

        /// <summary>
        /// _account through _company are declared next to their properties rather than in the block
        /// above, but behave the same way: plain storage, null until set.
        /// </summary>
        private string _account;
        /// <summary>
        /// 账号
        /// </summary>
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }

        private string _realname;
        /// <summary>
        /// 姓名
        /// </summary>
        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }

        private string _telephone;
        /// <summary>
        /// 固定电话
        /// </summary>
        public string telephone
        {
            set { _telephone = value; }
            get { return _telephone; }
        }
        private string _mobile;
        /// <summary>
        /// 移动电话
        /// </summary>
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }

        private string _company;
        /// <summary>
        /// 公司
        /// </summary>
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        /// <summary>
        /// 主键
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 支付宝id
        /// </summary>
        public string partner
        {
            set { _partner = value; }
            get { return _partner; }
        }
        /// <summary>
        /// 安全校验码
        /// </summary>
        public string keys
        {
            set { _keys = value; }
            get { return _keys; }
        }
        /// <summary>
        /// 字符集编码 utf-8
        /// </summary>
        public string inputcharset
        {
            set { _inputcharset = value; }
            get { return _inputcharset; }
        }
        /// <summary>
        /// 签名方式 MD5
        /// </summary>
        public string signtype
        {
            set { _signtype = value; }
            get { return _signtype; }
        }
        /// <summary>
        /// 支付类型 1
        /// </summary>
        public string paymenttype
        {
            set { _paymenttype = value; }
            get { return _paymenttype; }
        }
        /// <summary>
        /// 通知调用
        /// </summary>
        public string notifyurl
        {
            set { _notifyurl = value; }
            get { return _notifyurl; }
        }
        /// <summary>
        /// 回调地址
        /// </summary>
        public string returnurl
        {
            set { _returnurl = value; }
            get { return _returnurl; }
        }
        /// <summary>
        /// 账户邮件
        /// </summary>
        public string selleremail
        {
            set { _selleremail = value; }
            get { return _selleremail; }
        }
        /// <summary>
        /// 订单号
        /// </summary>
        public string outtradeno
        {
            set { _outtradeno = value; }
            get { return _outtradeno; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string subject
        {
            set { _subject = value; }
            get { return _subject; }
        }
        /// <summary>
        /// 总价
        /// </summary>
        public string totalfee
        {
            set { _totalfee = value; }
            get { return _totalfee; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        public string body
        {
            set { _body = value; }
            get { return _body; }
        }
        /// <summary>
        /// 显示url
        /// </summary>
        public string showurl
        {
            set { _showurl = value; }
            get { return _showurl; }
        }
        /// <summary>
        /// 防钓鱼密匙
        /// </summary>
        public string antiphishingkey
        {
            set { _antiphishingkey = value; }
            get { return _antiphishingkey; }
        }
        /// <summary>
        /// 客户端ip
        /// </summary>
        public string exterinvokeip
        {
            set { _exterinvokeip = value; }
            get { return _exterinvokeip; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime createtime
        {
            // Setting createtime does not touch updatetime; each time is stored only when its own
            // setter is called.
            set { _createtime = value; }
            get { return _createtime; }
        }
        /// <summary>
        /// 支付状态 0 初始状态 1 成功状态 2 异常状态
        /// </summary>
        public int paystatus
        {
            // The setter takes any int, so nothing limits paystatus to the 0, 1 and 2 listed
            // above; a value such as 5 is stored and returned unchanged.
            set { _paystatus = value; }
            get { return _paystatus; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }
        /// <summary>
        /// 发送网站返回支付宝网站的消息
        /// </summary>
        public string submitmsg
        {
            set { _submitmsg = value; }
            get { return _submitmsg; }
        }
        /// <summary>
        /// 支付宝网站返回返回网站的消息
        /// </summary>
        public string reportmsg
        {
            set { _reportmsg = value; }
            get { return _reportmsg; }
        }
        /// <summary>
        /// 用户id
        /// </summary>
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 计费类型ID
        /// </summary>
        public int pid
        {
            set { _pid = value; }
            get { return _pid; }
        }
        /// <summary>
        /// 点数
        /// </summary>
        public int point
        {
            set { _point = value; }
            get { return _point; }
        }
        /// <summary>
        /// 套餐内容
        /// </summary>
        public string package
        {
            set { _package = value; }
            get { return _package; }
        }
        /// <summary>
        /// 套餐类型 0 短信 1  彩信
        /// </summary>
        public int packagetype
        {
            // packagetype, like paystatus, accepts any int; only the two codes listed above carry
            // a documented meaning.
            set { _packagetype = value; }
            get { return _packagetype; }
        }
        /// <summary>
        /// 付款金额
        /// </summary>
        public string money
        {
            set { _money = value; }
            get { return _money; }
        }
        /// <summary>
        /// 购买类型 0 短信积分 1 彩信积分
        /// </summary>
        public int ismms
        {
            // ismms is stored separately from packagetype; the class does not keep the two codes
            // in step.
            set { _ismms = value; }
            get { return _ismms; }
        }

        /// <summary>
        /// services returns the initialized default until something else is assigned.
        /// </summary>
        public string services
        {
            set { _services = value; }
            get { return _services; }
        }
        public string alipayips
        {
            set { _alipayips = value; }
            get { return _alipayips; }
        }
        public string tradeno
        {
            set { _tradeno = value; }
            get { return _tradeno; }
        }
        public string tradestatus
        {
            set { _tradestatus = value; }
            get { return _tradestatus; }
        }
        /// <summary>
        /// 提交的签名
        /// </summary>
        public string signs
        {
            set { _signs = value; }
            get { return _signs; }
        }
        public string notifyid
        {
            set { _notifyid = value; }
            get { return _notifyid; }
        }
        public string extparams
        {
            set { _extparams = value; }
            get { return _extparams; }
        }
        /// <summary>
        /// The members from here down are auto-properties, so there is no named field to set
        /// directly and each string starts null.
        /// </summary>
        public string buyeremail { get; set; }
        public string buyerid { get; set; }
        public string exterface { get; set; }
        public string issuccess { get; set; }
        /// <summary>
        /// notifytime is kept as a string, not a DateTime, so the value stays as raw text and any
        /// parsing or time zone handling falls to the caller.
        /// </summary>
        public string notifytime { get; set; }
        public string notifytype { get; set; }
        public string sellerid { get; set; }
        #endregion Model
    }
}
