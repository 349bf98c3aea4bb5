/*
 * Holds one customer account as a large serializable set of settings, balances, prices, flags and
 * contact details. Every member is a getter and setter over a private field, a public field or
 * auto-property storage, with no validation; the only member that reads another is isvms, which
 * forwards to Isvms. A few fields have initializers, so a new account starts with rechargemessage
 * 10000, userdefinetype 1 and custgroupid 1, while every other value is 0 or null. Flags are ints
 * rather than bools, and times such as activetime and birthtime are strings, so callers parse and
 * compare them. Counters and their related balances are stored independently and never derived
 * from one another here.
 */
using System;

namespace Model
{
    /// <summary>
    /// 客户实体类
    /// </summary>
    [Serializable]
    public class user
    {
        /// <summary>
        /// The empty constructor lets serializers and initializers create an account; only the
        /// field initializers run, and every auto-property such as SeeOperater or Vmsprice starts
        /// at 0.
        /// </summary>
        public user(){}
        /// <summary>
        /// _userid reads 0 until userid is set, so a new, unsaved account has 0 as its id.
        /// </summary>
        private int _userid;
        private string _account;
        private string _password;
        private string _realname;
        private string _telephone;
        private string _mobile;
        private string _qq;
        private string _email;
        /// <summary>
        /// The explicit 0 initializers on _point, _isusedpoint, _ismms, _mmspoint, _mmsisusedpoint,
        /// _issub and later fields equal the int default, so removing them would not change any
        /// starting value.
        /// </summary>
        private int _point = 0;
        private int _isusedpoint = 0;
        /// <summary>
        /// _remainpoint has no initializer and also starts at 0. The class never derives it from
        /// _point or _isusedpoint: with point 100 and isusedpoint 30, remainpoint still reads
        /// whatever was last assigned, so callers must keep the three consistent themselves.
        /// </summary>
        private int _remainpoint;
        private int _ismms = 0;
        private int _mmspoint = 0;
        private int _mmsisusedpoint = 0;
        /// <summary>
        /// _mmsremainpoint, like _remainpoint, is stored on its own; _mmspoint and _mmsisusedpoint
        /// do not update it.
        /// </summary>
        private int _mmsremainpoint;
        private string _address;
        private string _company;
        private string _manager;
        /// <summary>
        /// _iscall is a string while most similar flags here are ints, so callers compare it as
        /// text, and an unset value reads null rather than 0.
        /// </summary>
        private string _iscall;
        private int _isstatus;
        /// <summary>
        /// This field backs the property named islongsms, whose spelling differs from the field
        /// name, so a search by the field name will not find the property.
        /// </summary>
        private int _islangsms;
        private int _parentuserid;
        private int _issub  = 0;
        private int _payinfo;
        private int _charge;
        /// <summary>
        /// _price and _mmsprice are decimals, so prices keep exact base-ten fractions; the voice
        /// price is held separately in the Vmsprice auto-property.
        /// </summary>
        private decimal _price;
        private int _interfaceid;
        private int _isdownload;
        private int _isauto;
        /// <summary>
        /// _birthtime is a string, so the class does not check that it holds a valid time; callers
        /// parse it before scheduling anything on it.
        /// </summary>
        private string _birthtime;
        private string _birthcontent;
        /// <summary>
        /// _deduct takes any int; only 0 and 1 are described on deduct, and other values pass
        /// through unchanged.
        /// </summary>
        private int _deduct;
        private int _smslong;
        private int _usertype;
        private int _isaccumulate;
        private int _accumulate;
        /// <summary>
        /// _isreissue and _previoustime are separate ints; setting one does not enable or adjust
        /// the other.
        /// </summary>
        private int _isreissue;
        private int _previoustime;
        private int _interfaceGroupId;
        private int _interfaceMMSGroupId;
        /// <summary>
        /// _sendForceSign stores the mode code as given; the setter does not reject values outside
        /// the 0, 1 and 2 described on sendForceSign.
        /// </summary>
        private int _sendForceSign;
        private string _forceSign;
        private string _userSign;
        private int _useBackSeg;
        /// <summary>
        /// _extno is null until set; the class applies no format or length check to it.
        /// </summary>
        private string _extno;
        private int _smsrepoint;
        private int _mmsrepoint;
        /// <summary>
        /// _showupTime is text rather than a DateTime, so ordering or comparing two times requires
        /// a parse first.
        /// </summary>
        private string _showupTime;
        private string _valiipaddruse;
        private int _valiipaddr;
        private int _priority;
        private int _useBlack;
        /// <summary>
        /// _Remark and _ImgInfo are public fields used as the storage of Remark and ImgInfo, so
        /// code may write either the field or the property and both read the same value; a
        /// serializer that writes public fields as well as properties emits the value under both
        /// names.
        /// </summary>
        public string _Remark;
        public string _ImgInfo;
        private int _isshouwaccount;
        private int _sendForceSignLocs;
        private int _sendForceSignAuto;
        private int _mobilemaxsend;
        private int _packageGroupId;
        private int _interfaceSmsWhiteGroupId;
        private int _interfaceMmsWhiteGroupId;
        private int _interfaceVmsWhiteGroupId;
        /// <summary>
        /// _activetime and _rechargemessagetime are strings with no initializer, so an account
        /// whose activation was never recorded reads null for both.
        /// </summary>
        private string _activetime;
        private string _rechargemessagetime;
        private string _companyAddr;
        private int _useForceInterface;
        private int _isordersms;
        private int _isbtnfilter;
        private int _isbtnsecfilter;
        private int _isbtnsame;
        private int _isqueryphone;
        private int _isqueryvoucher;
        private int _isresource;
        /// <summary>
        /// _mmsprice starts at 0m, so an account without an assigned price reads as free rather
        /// than as missing a price.
        /// </summary>
        private decimal _mmsprice;
        private int _isfileresource;
        /// <summary>
        /// _rechargemessage starts at 10000 while _rechargemessageused, _containstextused and
        /// _rechargemessagecount start at 0, so a new account reads 10000 available and none used;
        /// the class never subtracts one from the other.
        /// </summary>
        private int _rechargemessage=10000;
        private int _rechargemessageused=0;
        private int _containstextused=0;
        private int _rechargemessagecount=0;
        private int _conntectsign;
        private int _isrepeat;
        /// <summary>
        /// _userdefinetype starts at 1, so a new account already carries type 1 without an explicit
        /// assignment.
        /// </summary>
        private int _userdefinetype = 1;
        private int _deductstart;
        private int _isresend;
        private int _businessuserid;
        private int _financialuserid;
        private int _serviceuserid;
        private int _manageruserid;
        /// <summary>
        /// _custgroupid starts at 1, while custgroupid describes 0 as none, so a new account begins
        /// in group 1 rather than in no group until this is set otherwise.
        /// </summary>
        private int _custgroupid = 1;
        private int _isaudit;
        private int _isalarm;
        private int _isshowinterface;
        private int _isrestore;
        private int _subpackage;
        /// <summary>
        /// _setfocussignsort starts at 0 like the int default; the initializer only makes the start
        /// value explicit.
        /// </summary>
        private int _setfocussignsort=0;
        private int _auditnum;
        /// <summary>
        /// _isdelete reads 0 for a new account, which is not the -1 described on isdelete, so a
        /// fresh account is not marked deleted.
        /// </summary>
        private int _isdelete;
        /// <summary>
        /// _isuse has no initializer, so a new account reads 0, which is outside the 1, 2 and 3
        /// listed on isuse, until a value is assigned.
        /// </summary>
        private int _isuse;
        private int _iscollectwhite;
        private int _isusewhite;
        /// <summary>
        /// _isreguser starts at 0, the first of the two values listed on isreguser, without an
        /// explicit assignment.
        /// </summary>
        private int _isreguser=0;
        private int _useForceInterface2;
        /// <summary>
        /// _getreportmotype starts at 0, the first mode listed on getreportmotype; the URL fields
        /// that follow are null until set, and the class does not link the mode to whether a URL
        /// exists.
        /// </summary>
        private int _getreportmotype=0;
        private string _reporturls;
        private string _mourls;
        /// <summary>
        /// The small-allowance settings from _minsendnum down to _dedcutescont are independent ints
        /// that all start at 0; nothing here increments _minsendused or resets it, so any counting
        /// happens outside this class.
        /// </summary>
        private int _minsendnum;
        private int _minsenddedcut;
        private int _minsendsorts;
        private int _minsendused;
        private int _minsendwaits;
        private int _showdedcutes;
        private int _dedcutescont;
        /// <summary>
        /// _usePersonSign starts at 0 and is independent of the other signature settings such as
        /// _sendForceSign and _isauto.
        /// </summary>
        private int _usePersonSign;

        /// <summary>
        /// 显示候补号码状态 操作商 0隐藏 1明文 2*号加密
        /// </summary>
        public int SeeOperater { get; set; }
        /// <summary>
        /// 显示空号检测状态 填写人 0隐藏 1明文 2*号加密
        /// </summary>
        public int SeeRealname { get; set; }
        /// <summary>
        /// 显示唯一识别号  0隐藏 1 明文 2*号显示
        /// </summary>
        public int SeeVoucherMark { get; set; }
        /// <summary>
        /// 启用归属地过滤
        /// </summary>
        public int UseMobileArea { get; set; }
        /// <summary>
        /// 后台分包提交必须带签名
        /// </summary>
        public int MustSign { get; set; }
        /// <summary>
        /// 提交状态
        /// </summary>
        public int SeeSubmitRe { get; set; }
        /// <summary>
        /// 下发状态
        /// </summary>
        public int SeeSendRe { get; set; }
        /// <summary>
        /// 主账号可选最小号码提交数
        /// </summary>
        public int MinNum { get; set; }
        /// <summary>
        /// 主账号可选帐号最大号码提交数
        /// </summary>
        public int MaxNum { get; set; }
        /// <summary>
        /// 用户审核状态可见的提交号码数
        /// </summary>
        public int ShowPU { get; set; }
        /// <summary>
        /// 临时状态用户可见提交号码数
        /// </summary>
        public int ShowBU { get; set; }
        /// <summary>
        /// 用户可变备注
        /// </summary>
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; }
        }
        /// <summary>
        /// 后台修改配置密保中的用户自定义字段
        /// </summary>
        public string ImgInfo
        {
            get { return _ImgInfo; }
            set { _ImgInfo = value; }
        }

        /// <summary>
        /// 语音价格
        /// </summary>
        public decimal Vmsprice { get; set; }
        /// <summary>
        /// 语音提交剩余条数
        /// </summary>
        public int Vmsremainpoint { get; set; }
        /// <summary>
        /// 语音提交是否使用账户余额
        /// </summary>
        public int Vmsisusedpoint { get; set; }
        /// <summary>
        /// 语音提交余额条数 
        /// </summary>
        public int Vmspoint { get; set; }
        /// <summary>
        /// 语音通道组id
        /// </summary>
        public int InterfacevmsGroupId { get; set; }
        /// <summary>
        /// 语音提交报告条目
        /// </summary>
        public int Vmsrepoint { get; set; }
        /// <summary>
        /// 语音返还条数
        /// </summary>
        public int Returnvmspoint { get; set; }
        /// <summary>
        /// 是否使用语音业务
        /// </summary>
        public int Isvms { get; set; }
        /// <summary>
        /// isvms differs from Isvms only in case and has no storage of its own: setting isvms to 1
        /// makes Isvms read 1 and the reverse. Anything that maps members by case-sensitive name
        /// sees two members carrying one value.
        /// </summary>
        public int isvms { get { return Isvms; } set { Isvms = value; } }

        /// <summary>
        /// 用户还是商户
        /// </summary>
        public int userdefinetype { get { return _userdefinetype; } set { _userdefinetype = value; } }
        /// <summary>
        /// 使用群发短信数量
        /// </summary>
        public int rechargemessagecount { get { return _rechargemessagecount; } set { _rechargemessagecount = value; } }
        /// <summary>
        /// 使用含有退订问题的数量
        /// </summary>
        public int containstextused { get { return _containstextused; } set { _containstextused = value; } }
        /// <summary>
        /// 群发短信激活时间
        /// </summary>
        public string rechargemessagetime { get { return _rechargemessagetime; } set { _rechargemessagetime = value; } }
        /// <summary>
        /// 群发短信已使用条数
        /// </summary>
        public int rechargemessageused { get { return _rechargemessageused; } set { _rechargemessageused = value; } }
        /// <summary>
        /// 群发短信条数
        /// </summary>
        public int rechargemessage { get { return _rechargemessage; } set { _rechargemessage = value; } }
        /// <summary>
        /// 开通时间
        /// </summary>
        public string activetime { get { return _activetime; } set { _activetime = value; } }

        /// <summary>
        /// 重点标签设置
        /// </summary>
        public int setfocussignsort { get { return _setfocussignsort; } set { _setfocussignsort = value; } }
        /// <summary>
        /// 语音白名单组id
        /// </summary>
        public int interfaceVmsWhiteGroupId { get { return _interfaceVmsWhiteGroupId; } set { _interfaceVmsWhiteGroupId = value; } }
        /// <summary>
        /// 彩信白名单组id
        /// </summary>
        public int interfaceMmsWhiteGroupId { get { return _interfaceMmsWhiteGroupId; } set { _interfaceMmsWhiteGroupId = value; } }
        /// <summary>
        /// 短信组白名单组id
        /// </summary>
        public int interfaceSmsWhiteGroupId { get { return _interfaceSmsWhiteGroupId; } set { _interfaceSmsWhiteGroupId = value; } }
        /// <summary>
        /// 包组类型
        /// </summary>
        public int packageGroupId { get { return _packageGroupId; } set { _packageGroupId = value; } }
        /// <summary>
        /// 账户一天最多重复发送几次
        /// </summary>
        public int mobilemaxsend { get { return _mobilemaxsend; } set { _mobilemaxsend = value; } }
        /// <summary>
        /// 后台提交发送必须带自动签名
        /// </summary>
        public int sendForceSignAuto { get { return _sendForceSignAuto; } set { _sendForceSignAuto = value; } }
        /// <summary>
        /// 后台提交发送必须带多签名
        /// </summary>
        public int sendForceSignLocs { get { return _sendForceSignLocs; } set { _sendForceSignLocs = value; } }
        /// <summary>
        /// 显示商创查看提交内容
        /// </summary>
        public int isshouwaccount { get { return _isshouwaccount; } set { _isshouwaccount = value; } }
        /// <summary>
        /// 公司地址
        /// </summary>
        public string companyAddr { get { return _companyAddr; } set { _companyAddr = value; } }

        /// <summary>
        /// 启用客户自定义接口
        /// </summary>
        public int UseForceInterface { get { return _useForceInterface; } set { _useForceInterface = value; } }
        /// <summary>
        /// 预约短信
        /// </summary>
        public int isordersms { get { return _isordersms; } set { _isordersms = value; } }
        /// <summary>
        /// 按钮有黑监控拦截
        /// </summary>
        public int isbtnfilter { get { return _isbtnfilter; } set { _isbtnfilter = value; } }
        /// <summary>
        /// 按钮二次拦截
        /// </summary>
        public int isbtnsecfilter { get { return _isbtnsecfilter; } set { _isbtnsecfilter = value; } }
        /// <summary>
        /// 按钮过滤相同号码
        /// </summary>
        public int isbtnsame { get { return _isbtnsame; } set { _isbtnsame = value; } }
        /// <summary>
        /// 显示手机号码归属地
        /// </summary>
        public int isqueryphone { get { return _isqueryphone; } set { _isqueryphone = value; } }
        /// <summary>
        /// 显示短信余额
        /// </summary>
        public int isqueryvoucher { get { return _isqueryvoucher; } set { _isqueryvoucher = value; } }
        /// <summary>
        /// 启用资费
        /// </summary>
        public int isresource { get { return _isresource; } set { _isresource = value; } }
        /// <summary>
        /// 彩信价格
        /// </summary>
        public decimal mmsprice { get { return _mmsprice; } set { _mmsprice = value; } }
        /// <summary>
        /// 启用文件资源
        /// </summary>
        public int isfileresource { get { return _isfileresource; } set { _isfileresource = value; } }

        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority { get { return _priority; } set { _priority = value; } }

        /// <summary>
        /// _createtime is declared here beside Createtime rather than with the other fields, and it
        /// is a string, so the account's creation time is stored as given with no parsing or
        /// default timestamp.
        /// </summary>
        private string _createtime;
        /// <summary>
        /// 用户添加时间
        /// </summary>
        public string Createtime { get { return _createtime; } set { _createtime = value; } }
        /// <summary>
        /// 是否有黑名单的权限
        /// </summary>
        public int UseBlack { get { return _useBlack; } set { _useBlack = value; } }
        /// <summary>
        /// ip地址检测
        /// </summary>
        public int valiipaddr { get { return _valiipaddr; } set { _valiipaddr = value; } }
        /// <summary>
        /// ip地址可用项
        /// </summary>
        public string valiipaddruse { get { return _valiipaddruse; } set { _valiipaddruse = value; } }
        /// <summary>
        /// 上行更新时间
        /// </summary>
        public string showupTime { get { return _showupTime; } set { _showupTime = value; } }

        /// <summary>
        /// 彩信报告
        /// </summary>
        public int mmsrepoint { get { return _mmsrepoint; } set { _mmsrepoint = value; } }
        /// <summary>
        /// 短信报告
        /// </summary>
        public int smsrepoint { get { return _smsrepoint; } set { _smsrepoint = value; } }
        /// <summary>
        /// 扩展号
        /// </summary>
        public string extno { get { return _extno; } set { _extno = value; } }
        /// <summary>
        /// 所用的接口
        /// </summary>
        public int UseBackSeg { get { return _useBackSeg; } set { _useBackSeg = value; } }

        /// <summary>
        /// 强制签名
        /// </summary>
        public string forceSign { get { return _forceSign; } set { _forceSign = value; } }
        /// <summary>
        /// 自动签名
        /// </summary>
        public string userSign { get { return _userSign; } set { _userSign = value; } }
        /// <summary>
        /// 提交是否使用后台网关强制签名 0 不使用 1 只使用1次 2 重复所有签名
        /// </summary>
        public int sendForceSign { get { return _sendForceSign; } set { _sendForceSign = value; } }
        /// <summary>
        /// 通道组ID
        /// </summary>
        public int interfaceGroupId { get { return _interfaceGroupId; } set { _interfaceGroupId = value; } }
        /// <summary>
        /// 彩信接口组ID
        /// </summary>
        public int interfaceMMSGroupId { get { return _interfaceMMSGroupId; } set { _interfaceMMSGroupId = value; } }
        /// <summary>
        /// 是否接受欠费返还短信 0 不接收 1 接收
        /// </summary>
        public int isaccumulate { get { return _isaccumulate; } set { _isaccumulate = value; } }
        /// <summary>
        /// 进账中的短信
        /// </summary>
        public int accumulate { get { return _accumulate; } set { _accumulate = value; } }
        /// <summary>
        /// 8602 是否自动补发 0 不自动补发 1 自动补发
        /// </summary>
        public int isreissue { get { return _isreissue; } set { _isreissue = value; } }
        /// <summary>
        /// 8602 向前推时间 10 20 30 40
        /// </summary>
        public int previoustime { get { return _previoustime; } set { _previoustime = value; } }
        /// <summary>
        /// 扣费类型 0 按发送提交号码数扣费 1 按实际发送成功号码扣费
        /// </summary>
        public int deduct { get { return _deduct; } set { _deduct = value; } }
        /// <summary>
        /// 开通状态
        /// </summary>
        public int ismms { get { return _ismms; } set { _ismms = value; } }
        /// <summary>
        /// 长短信
        /// </summary>
        public int smslong { get { return _smslong; } set { _smslong = value; } }
        /// <summary>
        /// 用户类型 0 企业 1 个人
        /// </summary>
        public int usertype { get { return _usertype; } set { _usertype = value; } }
        /// <summary>
        /// 地址
        /// </summary>
        public string address { get { return _address; } set { _address = value; } }
        /// <summary>
        /// 生日祝福内容
        /// </summary>
        public string birthcontent { get { return _birthcontent; } set { _birthcontent = value; } }
        /// <summary>
        /// 生日祝福时间
        /// </summary>
        public string birthtime { get { return _birthtime; } set { _birthtime = value; } }
        /// <summary>
        /// 自动签名
        /// </summary>
        public int isauto { get { return _isauto; } set { _isauto = value; } }
        /// <summary>
        /// 长短信
        /// </summary>
        public int islongsms { get { return _islangsms; } set { _islangsms = value; } }



        /// <summary>
        /// 上行是否进行在线转发
        /// </summary>
        public int conntectsign { get { return _conntectsign; } set { _conntectsign = value; } }
        /// <summary>
        /// 每日重复提交
        /// </summary>
        public int isrepeat { get { return _isrepeat; } set { _isrepeat = value; } }
        /// <summary>
        /// 是否可以下载
        /// </summary>
        public int isdownload { get { return _isdownload; } set { _isdownload = value; } }
        /// <summary>
        /// 状态
        /// </summary>
        public int isstatus { get { return _isstatus; } set { _isstatus = value; } }
        /// <summary>
        /// 转发开通状态
        /// </summary>
        public int issub { get { return _issub; } set { _issub = value; } }
        /// <summary>
        /// 是否开通非用户速度
        /// </summary>
        public int interfaceid { get { return _interfaceid; } set { _interfaceid = value; } }
        /// <summary>
        /// 用户id
        /// </summary>
        public int userid { get { return _userid; } set { _userid = value; } }
        /// <summary>
        /// 计费方式
        /// </summary>
        public int charge { get { return _charge; } set { _charge = value; } }
        /// <summary>
        /// 客户账号
        /// </summary>
        public string account { get { return _account; } set { _account = value; } }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string password { get { return _password; } set { _password = value; } }
        /// <summary>
        /// 姓名
        /// </summary>
        public string realname { get { return _realname; } set { _realname = value; } }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string telephone { get { return _telephone; } set { _telephone = value; } }
        /// <summary>
        /// 移动电话
        /// </summary>
        public string mobile { get { return _mobile; } set { _mobile = value; } }
        /// <summary>
        /// QQ
        /// </summary>
        public string qq { get { return _qq; } set { _qq = value; } }
        /// <summary>
        /// 是否可以接收上行
        /// </summary>
        public string iscall { get { return _iscall; } set { _iscall = value; } }
        /// <summary>
        /// email
        /// </summary>
        public string email { get { return _email; } set { _email = value; } }
        /// <summary>
        /// 彩信提交条数使用标志
        /// </summary>
        public int mmsisusedpoint { get { return _mmsisusedpoint; } set { _mmsisusedpoint = value; } }
        /// <summary>
        /// 彩信提交条数
        /// </summary>
        public int mmsremainpoint { get { return _mmsremainpoint; } set { _mmsremainpoint = value; } }
        /// <summary>
        /// 彩信提交条数余额
        /// </summary>
        public int mmspoint { get { return _mmspoint; } set { _mmspoint = value; } }
        /// <summary>
        /// 短信上行使用标志
        /// </summary>
        public int isusedpoint { get { return _isusedpoint; } set { _isusedpoint = value; } }
        /// <summary>
        /// 短信上行条数
        /// </summary>
        public int remainpoint { get { return _remainpoint; } set { _remainpoint = value; } }
        /// <summary>
        /// 会员短信上行数余额
        /// </summary>
        public int point { get { return _point; } set { _point = value; } }
        /// <summary>
        /// 按照实际下发数扣款开始时间
        /// </summary>
        public int deductstart { get { return _deductstart; } set { _deductstart = value; } }
        /// <summary>
        /// 生成改派提交链接
        /// </summary>
        public int isresend { get { return _isresend; } set { _isresend = value; } }
        /// <summary>
        /// 背景登录商务顾问ID组
        /// </summary>
        public int businessuserid { get { return _businessuserid; } set { _businessuserid = value; } }
        /// <summary>
        /// 财务顾问
        /// </summary>
        public int financialuserid { get { return _financialuserid; } set { _financialuserid = value; } }
        /// <summary>
        /// 客服顾问ID组
        /// </summary>
        public int serviceuserid { get { return _serviceuserid; } set { _serviceuserid = value; } }
        /// <summary>
        /// 客户经理ID组
        /// </summary>
        public int manageruserid { get { return _manageruserid; } set { _manageruserid = value; } }
        /// <summary>
        /// 公司名称
        /// </summary>
        public string company { get { return _company; } set { _company = value; } }
        /// <summary>
        /// 所属客户经理
        /// </summary>
        public string manager { get { return _manager; } set { _manager = value; } }
        /// <summary>
        /// 父账户
        /// </summary>
        public int parentuserid { get { return _parentuserid; } set { _parentuserid = value; } }
        /// <summary>
        /// 是否有付费接口的权限
        /// </summary>
        public int payinfo { get { return _payinfo; } set { _payinfo = value; } }
        /// <summary>
        /// 短信价格
        /// </summary>
        public decimal price { get { return _price; } set { _price = value; } }
        /// <summary>
        /// 是否开起流程审核功能
        /// </summary>
        public int isaudit { get { return _isaudit; } set { _isaudit = value; } }
        /// <summary>
        /// 是否启用余额变化短信提示
        /// </summary>
        public int isalarm { get { return _isalarm; } set { _isalarm = value; } }
        /// <summary>
        /// 是否开启后台显示通道 0不隐藏 1隐藏
        /// </summary>
        public int isshowinterface { get { return _isshowinterface; } set { _isshowinterface = value; } }
        /// <summary>
        /// 是否开启敏感词拦截后还原  0 不还原 1还原提交
        /// </summary>
        public int isrestore { get { return _isrestore; } set { _isrestore = value; } }
        /// <summary>
        /// 提取号码分割的段数
        /// </summary>
        public int subpackage { get { return _subpackage; } set { _subpackage = value; } }
        /// <summary>
        /// 不同人员类型对应不同审核等级
        /// </summary>
        public int auditnum { get { return _auditnum; } set { _auditnum = value; } }
        /// <summary>
        /// -1 表示删除
        /// </summary>
        public int isdelete { get { return _isdelete; } set { _isdelete = value; } }
        /// <summary>
        /// 1 临时账户 2 客户账户 3 审核账户
        /// </summary>
        public int isuse { get { return _isuse; } set { _isuse = value; } }
        /// <summary>
        /// 集团客户资源库白名单状态 0 取消 1  普通客户 2 vip 3 超级vip
        /// </summary>
        public int iscollectwhite { get { return _iscollectwhite; } set { _iscollectwhite = value; } }
        /// <summary>
        /// 启用黑名单状态  0 不启用 1 启用短信 2 启用彩信 3同时启用
        /// </summary>
        public int isusewhite { get { return _isusewhite; } set { _isusewhite = value; } }
        /// <summary>
        /// 集团客户组ID 0代表无
        /// </summary>
        public int custgroupid { get { return _custgroupid; } set { _custgroupid = value; } }
        /// <summary>
        /// 是否是后台添加的用户 0不是 1是
        /// </summary>
        public int isreguser { get { return _isreguser; } set { _isreguser = value; } }

        /// <summary>
        /// 是否强制提取使用客户自定义通道组
        /// </summary>
        public int UseForceInterface2 { get { return _useForceInterface2; } set { _useForceInterface2 = value; } }
        /// <summary>
        /// 获取报告的方式 0 采用推得方式 1 采用拉的方式
        /// </summary>
        public int getreportmotype { get { return _getreportmotype; } set { _getreportmotype = value; } }

        /// <summary>
        /// 推送的报告url
        /// </summary>
        public string reporturls { get { return _reporturls; } set { _reporturls = value; } }
        /// <summary>
        /// 推送的上行url
        /// </summary>
        public string mourls { get { return _mourls; } set { _mourls = value; } }

        /// <summary>
        /// 最小提交的条数
        /// </summary>
        public int dedcutescont { get { return _dedcutescont; } set { _dedcutescont = value; } }
        /// <summary>
        /// 是否显示小额赠送  0 不显示  1 显示
        /// </summary>
        public int showdedcutes { get { return _showdedcutes; } set { _showdedcutes = value; } }
        /// <summary>
        /// 小额赠送页面显示的的提交条数
        /// </summary>
        public int minsendwaits { get { return _minsendwaits; } set { _minsendwaits = value; } }
        /// <summary>
        /// 小额赠送已经使用的次数,每次最后重置为0
        /// </summary>
        public int minsendused { get { return _minsendused; } set { _minsendused = value; } }
        /// <summary>
        /// 小额赠送后台的显示次数
        /// </summary>
        public int minsendsorts { get { return _minsendsorts; } set { _minsendsorts = value; } }
        /// <summary>
        /// 小额赠送后台用户可使用的次数
        /// </summary>
        public int minsenddedcut { get { return _minsenddedcut; } set { _minsenddedcut = value; } }
        /// <summary>
        /// 小额赠送后台用户最小提交数
        /// </summary>
        public int minsendnum { get { return _minsendnum; } set { _minsendnum = value; } }
        /// <summary>
        /// 信用账户是否必须带个性签名
        /// </summary>
        public int UsePersonSign { get { return _usePersonSign; } set { _usePersonSign = value; } }
    }
}
