/*
 * Defines plain data holders for messaging records: news items and their links to users, scheduled
 * and file-based send tasks, per-message submit and report status, recharge entries, member
 * groups, statistics, SMTP and site settings, client rights, blocked words and group links. Every
 * class here consists of properties over fields, with a parameterless constructor and no logic, so
 * values go in and come out unchanged. Nothing checks ranges, parses the string-typed times or
 * numbers, or keeps related fields consistent. Defaults come only from field initializers or C#
 * zero values: 0, null, or DateTime.MinValue.
 */
using System;

namespace Model
{
    using System;
    /// <summary>
    /// [Serializable] lets runtime formatters such as BinaryFormatter store every private field of
    /// the class. Renaming a backing field changes the stored shape, so instances stored or sent
    /// before the rename can stop deserializing.
    /// </summary>
    [Serializable]
    public class news
    {

        public news()
        { }
        #region Model
        /// <summary>
        /// issees is a plain int, so zero is both its default and a value that can be stored. An
        /// instance that was never assigned cannot be told apart from one set to zero.
        /// </summary>
        private int _issees;
        public int issees { get { return this._issees; } set { this._issees = value; } }
        /// <summary>
        /// createtime is a non-nullable DateTime, so an instance where it was never assigned
        /// reports DateTime.MinValue instead of null.
        /// </summary>
        private DateTime _createtime;
        public DateTime createtime { get { return this._createtime; } set { this._createtime = value; } }

        /// <summary>
        /// newid defaults to zero on a new instance; the same name appears on newsRelation, but the
        /// two classes share it only by value.
        /// </summary>
        private int _newid;
        public int newid
        {
            set { _newid = value; }
            get { return _newid; }
        }

        /// <summary>
        /// title and content start as null, not as empty strings, so code that concatenates or
        /// measures them must allow for null.
        /// </summary>
        private string _title;
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }

        private string _content;
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }

        /// <summary>
        /// userid and optuserid are Nullable&lt;int&gt;, the same type as int?, so null can stand
        /// for "no user attached" separately from zero.
        /// </summary>
        private Nullable<int> _userid;
        public Nullable<int> userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        private Nullable<int> _optuserid;
        public Nullable<int> optuserid
        {
            set { _optuserid = value; }
            get { return _optuserid; }
        }


        #endregion Model

    }


    /// <summary>
    /// 定时发送任务对象Model
    /// </summary>
    [Serializable]
    public class QueryTask
    {
        /// <summary>
        /// Every field starts at the C# default: 0 for the ints and null for the strings.
        /// </summary>
        private int _taskid;
        private string _taskName;
        private string _msgContent;
        private int _msgCount;
        /// <summary>
        /// Both times are kept as strings, not DateTime, so no format or ordering is checked here.
        /// Any parsing of startTime, or comparison with createTime, belongs to whoever reads them.
        /// </summary>
        private string _startTime;
        private string _createTime;
       
        /// <summary>
        /// status is an int defaulting to zero; this class defines no values for it.
        /// </summary>
        private int _status;

        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        public string taskName
        {
            get { return _taskName; }
            set { _taskName = value; }
        }
        public string msgContent
        {
            get { return _msgContent; }
            set { _msgContent = value; }
        }
        /// <summary>
        /// msgCount is stored apart from msgContent, and nothing here recomputes it when the
        /// content changes.
        /// </summary>
        public int msgCount
        {
            get { return _msgCount; }
            set { _msgCount = value; }
        }
        public string startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        public string createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        public int status
        {
            get { return this._status; }
            set { this._status = value; }
        }
    }

    /// <summary>
    /// Settings whose defaults come from field initializers, so a new instance already carries the
    /// values below without reading any store. Values loaded later simply replace them through the
    /// setters.
    /// </summary>
    [Serializable]
    public class mtmoconfig
    {
        #region Model
        /// <summary>
        /// MobileRepeatSleepTime has no initializer and starts at zero, unlike most of the numeric
        /// settings next to it.
        /// </summary>
        private int _MobileRepeatSleepTime;
        private int _id;
        private int _IsUsed = 0;
        /// <summary>
        /// dealsttime and dealettime hold numbers as strings ("60" and "4320"). A caller doing
        /// arithmetic must parse them, and the setter accepts non-numeric text as is.
        /// </summary>
        private string _dealsttime = "60";
        private string _dealettime = "4320";
        /// <summary>
        /// The report time pair starts as empty strings rather than null, so a check for "not
        /// configured" should test for emptiness. Assigning null through the setter is still
        /// possible.
        /// </summary>
        private string _reportstarttime = "";
        private string _reportendestime = "";
        /// <summary>
        /// These four counters start at zero and change only through their setters. Nothing here
        /// increments them or keeps their sum in line with any total.
        /// </summary>
        private int _Delivered = 0;
        private int _UNDelivered = 0;
        private int _SUDelivered = 0;
        private int _NOStatus = 0;
        /// <summary>
        /// Default status texts that sit beside the Delivered, UNDelivered and SUDelivered counters
        /// by name only; this class does no matching against incoming text.
        /// </summary>
        private string _DeliveredStr = "DELIVRD";
        private string _UNDeliveredStr = "UNDELIV";
        private string _SUDeliveredStr = "REJECT";
        /// <summary>
        /// RandomStart and RandomBig default to 60000 and 125000. Nothing keeps the first below the
        /// second, so a caller using them as a lower and upper bound must keep that order itself.
        /// </summary>
        private int _RandomStart = 60000;
        private int _RandomBig = 125000;
        /// <summary>
        /// TaskNum defaults to 2000, while the three id strings after it default to empty rather
        /// than null.
        /// </summary>
        private int _TaskNum = 2000;
        private string _UserID = "";
        private string _TaskID = "";
        private string _InterfaceID = "";

        /// <summary>
        /// submitfailed, reportsuccess and reportfailed default to 85, 30 and 70. They are
        /// independent ints: no rule here makes them add up to anything or stay between 0 and 100.
        /// </summary>
        private int _submitfailed = 85;

        private int _reportsuccess = 30;

        private int _reportfailed = 70;

        /// <summary>
        /// The constructor body is empty. Every default above comes from the field initializers,
        /// which run before the body.
        /// </summary>
        public mtmoconfig()
        { }

        public int submitfailed
        {
            get { return _submitfailed; }
            set { _submitfailed = value; }
        }

        public string SUDeliveredStr
        {
            get { return _SUDeliveredStr; }
            set { _SUDeliveredStr = value; }
        }

        public string UNDeliveredStr
        {
            get { return _UNDeliveredStr; }
            set { _UNDeliveredStr = value; }
        }
        public string DeliveredStr
        {
            get { return _DeliveredStr; }
            set { _DeliveredStr = value; }
        }
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }


        public int reportfailed
        {
            get { return _reportfailed; }
            set { _reportfailed = value; }
        }


        public int reportsuccess
        {
            get { return _reportsuccess; }
            set { _reportsuccess = value; }
        }
        public string reportendestime
        {
            get { return _reportendestime; }
            set { _reportendestime = value; }
        }
        public string reportstarttime
        {
            get { return _reportstarttime; }
            set { _reportstarttime = value; }
        }
        public int MobileRepeatSleepTime
        {
            get { return _MobileRepeatSleepTime; }
            set { _MobileRepeatSleepTime = value; }
        }
        public int IsUsed
        {
            get { return _IsUsed; }
            set { _IsUsed = value; }
        }
        public string dealsttime
        {
            get { return _dealsttime; }
            set { _dealsttime = value; }
        }
        public string dealettime
        {
            get { return _dealettime; }
            set { _dealettime = value; }
        }
        public int Delivered
        {
            get { return _Delivered; }
            set { _Delivered = value; }
        }
        public int UNDelivered
        {
            get { return _UNDelivered; }
            set { _UNDelivered = value; }
        }
        public int SUDelivered
        {
            get { return _SUDelivered; }
            set { _SUDelivered = value; }
        }
        public int NOStatus
        {
            get { return _NOStatus; }
            set { _NOStatus = value; }
        }
        public int RandomStart
        {
            get { return _RandomStart; }
            set { _RandomStart = value; }
        }
        public int RandomBig
        {
            get { return _RandomBig; }
            set { _RandomBig = value; }
        }
        public int TaskNum
        {
            get { return _TaskNum; }
            set { _TaskNum = value; }
        }
        public string UserID
        {
            get { return _UserID; }
            set { _UserID = value; }
        }
        public string TaskID
        {
            get { return _TaskID; }
            set { _TaskID = value; }
        }
        public string InterfaceID
        {
            get { return _InterfaceID; }
            set { _InterfaceID = value; }
        }
        #endregion Model
    }

    /// <summary>
    /// 动态映射参数实配表
    /// </summary>
    [Serializable]
    public class FieldMapping
    {
        /// <summary>
        /// ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 英文名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 中文名称
        /// </summary>
        public string CNName { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable { get; set; }

       
    }

    /// <summary>
    /// Holds two ints, isused and id, both zero on a new instance.
    /// </summary>
    [Serializable]
    public class TblSystemConfig
    {

        public TblSystemConfig()
        { }
        #region Model
        private int _isused;
        public int isused
        {
            get { return _isused; }
            set { _isused = value; }
        }

        private int _id;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        #endregion Model
    }

    /// <summary>
    /// The three address-like values are plain strings defaulting to null, and no URL or IP format
    /// is checked when they are set.
    /// </summary>
    [Serializable]
    public class TblConfigInits
    {
        #region Model
        private int _id;
        private string _localip;
        private string _siteurl;
        private string _clienturl;

        public TblConfigInits()
        { }

        public string clienturl
        {
            get { return _clienturl; }
            set { _clienturl = value; }
        }

        public string siteurl
        {
            get { return _siteurl; }
            set { _siteurl = value; }
        }

        public string localip
        {
            get { return _localip; }
            set { _localip = value; }
        }
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion Model

    }


    /// <summary>
    /// The on/off settings SendAsync, UseSSL and IsUse are ints rather than bools, so any int can
    /// be stored. Callers decide how to treat values outside the documented ones.
    /// </summary>
    [Serializable]
    public class SmtpConfig
    {
        #region Model
        /// <summary>
        /// The backing field and property are spelled FormEmail and _formEmail, unlike FromName and
        /// _fromName, so a search for "From" misses them.
        /// </summary>
        private string _formEmail;
        private string _fromName;
        private string _smtpName;
        private string _smtpPwd;
        /// <summary>
        /// SmtpPort is zero until assigned, and no port range is checked here.
        /// </summary>
        private int _smtpPort;
        private string _smtpHost;
        private int _useState;
        private int _sendAsync;
        private int _useSSL;
        private string _errorMsg;
        private int _isUse;

        public SmtpConfig()
        { }

        /// <summary>
        /// 模拟发件人邮箱
        /// </summary>
        public string FormEmail
        {
            get { return _formEmail; }
            set { _formEmail = value; }
        }
        /// <summary>
        /// 发件人姓名
        /// </summary>
        public string FromName
        {
            get { return _fromName; }
            set { _fromName = value; }
        }
        /// <summary>
        /// smtp用户名
        /// </summary>
        public string SmtpName
        {
            get { return _smtpName; }
            set { _smtpName = value; }
        }
        /// <summary>
        /// smtp密码
        /// </summary>
        public string SmtpPwd
        {
            get { return _smtpPwd; }
            set { _smtpPwd = value; }
        }
        /// <summary>
        /// 端口
        /// </summary>
        public int SmtpPort
        {
            get { return _smtpPort; }
            set { _smtpPort = value; }
        }
        /// <summary>
        /// SMTP-SERVER主机地址
        /// </summary>
        public string SmtpHost
        {
            get { return _smtpHost; }
            set { _smtpHost = value; }
        }
        /// <summary>
        /// 邮箱服务器是否开通某功能及安全性(0,未创建，1,已创建，不安全,2,已经创建，安全)
        /// </summary>
        public int UseState
        {
            get { return _useState; }
            set { _useState = value; }
        }
        /// <summary>
        /// 是否异步发送（0，否，1，是）
        /// </summary>
        public int SendAsync
        {
            get { return _sendAsync; }
            set { _sendAsync = value; }
        }
        /// <summary>
        /// 是否使用SSL协议发送
        /// </summary>
        public int UseSSL
        {
            get { return _useSSL; }
            set { _useSSL = value; }
        }
        /// <summary>
        /// 查看认证是否有误
        /// </summary>
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        }
        /// <summary>
        /// 是否启用（1,启用，0，未启用）
        /// </summary>
        public int IsUse
        {
            get { return _isUse; }
            set { _isUse = value; }
        }

        #endregion Model

    }

    /// <summary>
    /// 定时业务
    /// </summary>
    [Serializable]
    public class Cyc
    {

        /// <summary>
        /// cyctype and sendtime are strings whose format is not checked here. starttime and endtime
        /// are DateTime values with no guarantee that the start comes before the end.
        /// </summary>
        public Cyc()
        { }
        #region Model
        private int _id;
        private int _userid;
        private string _cyctype;
        private string _sendtime;
        private string _content;
        private DateTime _createtime;
        private string _mobile;
        private DateTime _starttime;
        /// <summary>
        /// When neither bound is assigned, both read DateTime.MinValue, so an untouched instance
        /// shows a zero-length range at the minimum value.
        /// </summary>
        private DateTime _endtime;

        public DateTime starttime
        {
            get { return _starttime; }
            set { _starttime = value; }
        }
        public DateTime endtime
        {
            get { return _endtime; }
            set { _endtime = value; }
        }
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        public string cyctype
        {
            get { return _cyctype; }
            set { _cyctype = value; }
        }
        public string sendtime
        {
            get { return _sendtime; }
            set { _sendtime = value; }
        }
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        public DateTime createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        public string mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }

        #endregion Model

    }
    /// <summary>
    /// 短信状态发送
    /// </summary>
    [Serializable]
    public class _status
    {
        /// <summary>
        /// The constructor sets nothing, so every int starts at zero, every string and the nullable
        /// status start at null, and both DateTime fields start at DateTime.MinValue.
        /// </summary>
        public _status()
        { }
        #region Model
        private int _interfaceid;
        /// <summary>
        /// 短信接口
        /// </summary>
        public int interfaceid
        {
            get { return _interfaceid; }
            set { _interfaceid = value; }
        }

        /// <summary>
        /// ReportErrorCode and SubmitErrorCode are kept as strings, stored exactly as given, with
        /// no mapping to numbers in this class.
        /// </summary>
        private string _ReportErrorCode;
        /// <summary>
        /// 报告状态
        /// </summary>
        public string ReportErrorCode
        {
            get { return _ReportErrorCode; }
            set { _ReportErrorCode = value; }
        }

        private string _mobilearea;
        /// <summary>
        /// 手机号码归属地
        /// </summary>
        public string mobilearea
        {
            get { return _mobilearea; }
            set { _mobilearea = value; }
        }

        private string _SubmitErrorCode;
        /// <summary>
        /// 发送状态码
        /// </summary>
        public string SubmitErrorCode
        {
            get { return _SubmitErrorCode; }
            set { _SubmitErrorCode = value; }
        }

        private string _content;
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        /// <summary>
        /// ActualCount is not derived from content; it holds whatever was stored and is not
        /// recomputed when content changes.
        /// </summary>
        private int _actualCount;
        public int ActualCount
        {
            set { this._actualCount = value; }
            get { return this._actualCount; }
        }

        private int _dealStatus;
        public int dealStatus
        {
            set { _dealStatus = value; }
            get { return _dealStatus; }
        }

        /// <summary>
        /// The property named status is backed by _st because the enclosing class is itself called
        /// _status, and C# forbids a member with the same name as its enclosing type.
        /// </summary>
        private int? _st;
        public int? status
        {
            set { _st = value; }
            get { return _st; }
        }
        /// <summary>
        /// Id is a string, while userid and taskid are ints, so this record's own identifier has a
        /// different type from the ids it refers to.
        /// </summary>
        private string _id;
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// WeekIndex is a string, and no numbering rule is enforced on it.
        /// </summary>
        private string _weekIndex;
        public string WeekIndex
        {
            set { _weekIndex = value; }
            get { return _weekIndex; }
        }

        private string _mid;
        public string mid
        {
            set { _mid = value; }
            get { return _mid; }
        }

        private string _mobile;
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }

        private int _userid;
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        private int _taskid;
        public int taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }

        /// <summary>
        /// addtime and receivetime are non-nullable. A receivetime that was never assigned reads
        /// DateTime.MinValue, so readers must test for that value instead of null.
        /// </summary>
        private DateTime _addtime;
        public DateTime addtime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        private DateTime _receivetime;
        public DateTime receivetime
        {
            set { _receivetime = value; }
            get { return _receivetime; }
        }

        /// <summary>
        /// 旧短信网关
        /// </summary>
        private int _oldinterface;
        public int oldinterface
        {
            set { _oldinterface = value; }
            get { return _oldinterface; }
        }

        #endregion Model

        #region Model

        /// <summary>
        /// This second Model region only groups code in the editor. Regions do not affect compiled
        /// code, so these members belong to the same class as those above.
        /// </summary>
        private int _isdeal;
        public int isdeal
        {
            set { _isdeal = value; }
            get { return _isdeal; }
        }

        /// <summary>
        /// 扩展号
        /// </summary>
        private string _extNo;
        public string ExtNo
        {
            set { _extNo = value; }
            get { return _extNo; }
        }

        /// <summary>
        /// isdeal, dealflags and dealStatus are three separate ints; setting one does not update
        /// the others.
        /// </summary>
        private int _dealflags;
        public int dealflags
        {
            set { _dealflags = value; }
            get { return _dealflags; }
        }



        /// <summary>
        /// 引用的通道号
        /// </summary>
        private string _accessCode;
        public string AccessCode
        {
            set { _accessCode = value; }
            get { return _accessCode; }
        }
        /// <summary>
        /// carrier, wapPushUrl and cm_ewId are auto-properties, so their backing fields get
        /// generated names. With [Serializable] formatters, those generated names become part of
        /// the stored form.
        /// </summary>
        public int carrier { get; set; }
        public string wapPushUrl { get; set; }
        public string cm_ewId { get; set; }

        #endregion Model

    }


    /// <summary>
    /// 充值记录
    /// </summary>
    [Serializable]
    public class Voucher
    {

        /// <summary>
        /// voucher and remainpoint are ints, while money and price are strings, so the money text
        /// is not parsed, rounded or checked against the point counts.
        /// </summary>
        public Voucher()
        { }
        #region Model
        private int _id;
        private DateTime _createtime;
        /// <summary>
        /// The field and the property named voucher differ from the class name Voucher only in
        /// case. C# is case-sensitive, so the member name is allowed.
        /// </summary>
        private int _voucher;
        private int _userid;
        private int _ismms;
        private int _optuserid;
        private string _company;
        private string _vouchertype;
        private int _remainpoint;
        private string _remark;
        private string _money;
        private string _price;
        /// <summary>
        /// actoptuserid sits beside optuserid; both are ints defaulting to zero, and nothing here
        /// ties one to the other.
        /// </summary>
        private int _actoptuserid;

        public int actoptuserid
        {
            get { return _actoptuserid; }
            set { _actoptuserid = value; }
        }

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 是否彩信
        /// </summary>
        public int ismms
        {
            get { return _ismms; }
            set { _ismms = value; }
        }
        /// <summary>
        /// 充值类型:充值，扣费
        /// </summary>
        public string vouchertype
        {
            get { return _vouchertype; }
            set { _vouchertype = value; }
        }

        public DateTime createtime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
        public int voucher
        {
            get { return _voucher; }
            set { _voucher = value; }
        }
        /// <summary>
        /// 余额
        /// </summary>
        public int remainpoint
        {
            get { return _remainpoint; }
            set { _remainpoint = value; }
        }
        public int userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        /// <summary>
        /// 操作人userid
        /// </summary>
        public int optuserid
        {
            get { return _optuserid; }
            set { _optuserid = value; }
        }
        /// <summary>
        /// 公司
        /// </summary>
        public string company
        {
            get { return _company; }
            set { _company = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// 金额
        /// </summary>
        public string money
        {
            get { return _money; }
            set { _money = value; }
        }
        /// <summary>
        /// 单价
        /// </summary>
        public string price
        {
            get { return _price; }
            set { _price = value; }
        }
        #endregion Model

    }


    /// <summary>
    /// No check here makes parentscodees point to an existing codees, or keeps levels equal to the
    /// parent's level plus one. For example, a child of a level 2 group can be stored with any
    /// levels value.
    /// </summary>
    [Serializable]
    public class TblMemberGroup
    {

        public TblMemberGroup()
        { }
        #region Model
        private int _codees;
        /// <summary>
        /// 代码
        /// </summary>
        public int codees
        {
            get { return _codees; }
            set { _codees = value; }
        }

        private int _parentscodees;
        /// <summary>
        /// 上级代码
        /// </summary>
        public int parentscodees
        {
            get { return _parentscodees; }
            set { _parentscodees = value; }
        }

        private int _levels;
        /// <summary>
        /// 层次
        /// </summary>
        public int levels
        {
            get { return _levels; }
            set { _levels = value; }
        }

        /// <summary>
        /// This is the only nullable DateTime in the file, and userid is nullable too, so a group
        /// can exist with no creation time and no owner.
        /// </summary>
        private DateTime? _createtime;
        public DateTime? createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }

        private int _groupid;
        public int groupid
        {
            set { _groupid = value; }
            get { return _groupid; }
        }

        private string _groupname;
        public string groupname
        {
            set { _groupname = value; }
            get { return _groupname; }
        }

        private int? _userid;
        public int? userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        private string _groupgreet;
        public string groupgreet
        {
            set { _groupgreet = value; }
            get { return _groupgreet; }
        }
        #endregion Model

    }

    //短信统计任务
    public class SmsTaskStat
    {
        /// <summary>
        /// SmsTaskStat is the only class in this file without [Serializable], so formatters that
        /// require the attribute, such as BinaryFormatter, reject its instances.
        /// </summary>
        public SmsTaskStat()
        { }
        #region Model

        /// <summary>
        /// 待发
        /// </summary>
        private int _count0;
        public int Count0
        {
            set { _count0 = value; }
            get { return _count0; }
        }

        /// <summary>
        /// 已发
        /// </summary>
        private int _count1;
        public int Count1
        {
            set { _count1 = value; }
            get { return _count1; }
        }

        /// <summary>
        /// 失败
        /// </summary>
        private int _count2;
        public int Count2
        {
            set { _count2 = value; }
            get { return _count2; }
        }

        /// <summary>
        /// 未知
        /// </summary>
        private int _count10;
        public int Count10
        {
            set { _count10 = value; }
            get { return _count10; }
        }

        /// <summary>
        /// 已处理
        /// </summary>
        private int _count20;
        public int Count20
        {
            set { _count20 = value; }
            get { return _count20; }
        }

        /// <summary>
        /// 统计总数
        /// </summary>
        private int _counttotal;
        /// <summary>
        /// CountTotal is stored, not computed from Count0, Count1, Count2, Count10 and Count20. If
        /// it should equal their sum, the caller must set it: counts of 5, 90, 3, 2 and 0 need
        /// CountTotal set to 100 explicitly.
        /// </summary>
        public int CountTotal
        {
            set { _counttotal = value; }
            get { return _counttotal; }
        }

        /// <summary>
        /// 统计时间
        /// </summary>
        private DateTime _stattime;
        public DateTime StatTime
        {
            set { _stattime = value; }
            get { return _stattime; }
        }

        /// <summary>
        /// 扣费数量
        /// </summary>
        private int _deductnum;
        /// <summary>
        /// deductnum and SubmitTotal are separate counters with no link to the status counts above.
        /// </summary>
        public int deductnum
        {
            set { _deductnum = value; }
            get { return _deductnum; }
        }

        private int _SubmitTotal;
        public int SubmitTotal
        {
            set { _SubmitTotal = value; }
            get { return _SubmitTotal; }
        }

        /// <summary>
        /// 一帮短信统计时间
        /// </summary>
        private string _taststattime;
        /// <summary>
        /// taststattime is a string, while StatTime is a DateTime; the two are independent, so
        /// setting one leaves the other unchanged.
        /// </summary>
        public string taststattime
        {
            set { _taststattime = value; }
            get { return _taststattime; }
        }

        /// <summary>
        /// num and phonenum are plain ints defaulting to zero, with no relation kept to any other
        /// count.
        /// </summary>
        private int _num;
        public int num
        {
            set { _num = value; }
            get { return _num; }
        }

        private int _phonenum;
        public int phonenum
        {
            set { _phonenum = value; }
            get { return _phonenum; }
        }

        /// <summary>
        /// 项目ID
        /// </summary>
        private int _taskid;
        public int TaskID
        {
            set { _taskid = value; }
            get { return _taskid; }
        }

        /// <summary>
        /// 接口ID
        /// </summary>
        private int _interfaceid;
        public int InterfaceID
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }

        /// <summary>
        /// 客户ID
        /// </summary>
        private int _userid;
        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model
    }

    /// <summary>
    /// 常用短息类型
    /// </summary>
    [Serializable]
    public class smscommontype
    {

        /// <summary>
        /// smslevel is an int defaulting to zero, and no range is checked on it.
        /// </summary>
        public smscommontype()
        { }
        #region Model
        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string smstype
        {
            get { return _smstype; }
            set { _smstype = value; }
        }

        /// <summary>
        /// _smstype is declared below the property that uses it. C# field order does not affect
        /// access, so moving the declaration does not change behaviour.
        /// </summary>
        private string _smstype;
        private string _smsptype;
        public string smsptype
        {
            get { return _smsptype; }
            set { _smsptype = value; }
        }
        private int _smslevel;
        public int smslevel
        {
            get { return _smslevel; }
            set { _smslevel = value; }
        }
        #endregion Model

    }

    /// <summary>
    /// Links a news item to a user by the newid value only. Nothing here holds a reference to a
    /// news object or checks that the id exists.
    /// </summary>
    [Serializable]
    public class newsRelation
    {
        public newsRelation()
        { }
        #region Model

        private int _id;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
 
        private int _newid;
        public int newid
        {
            set { _newid = value; }
            get { return _newid; }
        }

        private int? _userid;
        public int? userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        private int? _optuserid;
        public int? optuserid
        {
            set { _optuserid = value; }
            get { return _optuserid; }
        }

        private DateTime _createtime;
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }

        /// <summary>
        /// isact is an int defaulting to zero rather than a bool, so values other than 0 and 1 are
        /// accepted.
        /// </summary>
        private int _isact;
        public int isact
        {
            set { _isact = value; }
            get { return _isact; }
        }
        #endregion Model

    }


    [Serializable]
    public class largeWhite
    {
        public largeWhite()
        { }
        #region Model

        private int _id;
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _phone;
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }
        /// <summary>
        /// CreateTime is a string here, unlike the DateTime createtime fields of other classes, so
        /// it carries whatever text was assigned.
        /// </summary>
        private string _createTime;
        public string CreateTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        #endregion Model

    }

    /// <summary>
    /// vmstask
    /// </summary>
    [Serializable]
    public class vmstask
    {
        /// <summary>
        /// FilePath, FileRelativePath and Mobiles all sit on one record. Nothing here makes them
        /// exclusive or requires any one of them to be set.
        /// </summary>
        public vmstask()
        { }
        #region Model
        private int _taskid;
        private int _status;
        private string _filepath;
        /// <summary>
        /// CurrentIndex and TotalCount are independent ints. No rule keeps CurrentIndex between
        /// zero and TotalCount, so a value such as 500 of 2000 is whatever the caller wrote.
        /// </summary>
        private int _totalcount;
        private int _currentindex;
        private int _interfaceid;
        private int _priority;
        private int _userid;
        private string _filerelativepath;
        private string _taskname;
        /// <summary>
        /// IsLocked is an int, and setting it does no locking by itself; any coordination depends
        /// on the code that reads and writes it.
        /// </summary>
        private int _islocked;
        private DateTime _sendtime;
        private string _remark;
        private DateTime _createtime;
        private string _mobiles;
        private string _deputycall;
        private string _callingmobile;
        private string _interfacename;
        private string _company;
        private int _phonetype;

        /// <summary>
        /// SubTaskID is an auto-property among explicit backing fields, so [Serializable]
        /// formatters store it under a generated field name.
        /// </summary>
        public int SubTaskID { get; set; }


        public int TaskID
        {
            set { _taskid = value; }
            get { return _taskid; }
        }

        public int Status
        {
            set { _status = value; }
            get { return _status; }
        }

        public string FilePath
        {
            set { _filepath = value; }
            get { return _filepath; }
        }

        public int TotalCount
        {
            set { _totalcount = value; }
            get { return _totalcount; }
        }

        public int CurrentIndex
        {
            set { _currentindex = value; }
            get { return _currentindex; }
        }

        public int InterfaceId
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }

        public int Priority
        {
            set { _priority = value; }
            get { return _priority; }
        }

        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public string FileRelativePath
        {
            set { _filerelativepath = value; }
            get { return _filerelativepath; }
        }

        public string TaskName
        {
            set { _taskname = value; }
            get { return _taskname; }
        }

        public int IsLocked
        {
            set { _islocked = value; }
            get { return _islocked; }
        }

        public DateTime SendTime
        {
            set { _sendtime = value; }
            get { return _sendtime; }
        }

        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        public DateTime CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }

        public string Mobiles
        {
            set { _mobiles = value; }
            get { return _mobiles; }
        }

        public string DeputyCall
        {
            set { _deputycall = value; }
            get { return _deputycall; }
        }

        public string CallingMobile
        {
            set { _callingmobile = value; }
            get { return _callingmobile; }
        }

        public string InterfaceName
        {
            set { _interfacename = value; }
            get { return _interfacename; }
        }

        public string Company
        {
            set { _company = value; }
            get { return _company; }
        }

        public int PhoneType
        {
            get { return _phonetype; }
            set { _phonetype = value; }
        }
        #endregion Model
    }

    /// <summary>
    /// 素材管理
    /// </summary>
    [Serializable]
    public class resource
    {
        public resource()
        { }
        #region Model
        private int _id;
        private string _resurl;
        private string _title;
        /// <summary>
        /// ressize is an int, so it cannot hold values above int.MaxValue (2147483647). restype has
        /// no values defined in this class.
        /// </summary>
        private int _ressize;
        private int _userid;
        private int _restype;
        private DateTime _createtime;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string resurl
        {
            set { _resurl = value; }
            get { return _resurl; }
        }
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }
        public int ressize
        {
            set { _ressize = value; }
            get { return _ressize; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int restype
        {
            set { _restype = value; }
            get { return _restype; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        #endregion Model

    }
    /// <summary>
    /// 用户菜单关系
    /// </summary>
    [Serializable]
    public class usermenuclient
    {

        /// <summary>
        /// Holds a single user and menu pair; this class does not prevent duplicates.
        /// </summary>
        public usermenuclient()
        { }
        #region Model
        private int _userid;
        private int _menuid;
        public int menuid
        {
            set { _menuid = value; }
            get { return _menuid; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }

    [Serializable]
    public class Tblclientright
    {
        #region Model
        private int _id;

        /// <summary>
        /// Contact permissions default to 2, 0, 2, 0 and 2 for contactsused, contactstype,
        /// contactsalluse, contactsuserid and contactsusephone. A new instance carries these until
        /// stored values are assigned.
        /// </summary>
        private int _contactsused = 2;
        private int _contactstype = 0;
        private int _contactsalluse = 2;
        private int _contactsuserid = 0;
        private int _contactsusephone = 2;

        public Tblclientright()
        { }


        public int contactsusephone
        {
            get { return _contactsusephone; }
            set { _contactsusephone = value; }
        }
        public int contactsuserid
        {
            get { return _contactsuserid; }
            set { _contactsuserid = value; }
        }
        public int contactsalluse
        {
            get { return _contactsalluse; }
            set { _contactsalluse = value; }
        }
        public int contactstype
        {
            get { return _contactstype; }
            set { _contactstype = value; }
        }


        /// <summary>
        /// 是否有个人及群组通讯录使用权限
        /// </summary>
        public int contactsused
        {
            get { return _contactsused; }
            set { _contactsused = value; }
        }
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion Model

    }

    [Serializable]
    public class configs
    {
        /// <summary>
        /// Default titles set by initializers. A new instance returns them until the setters
        /// replace them, and the setters accept null.
        /// </summary>
        private string _sitetitle = "业务支撑运营管理平台";
        private string _clienttitle = "短信客户登陆平台";
        public configs()
        { }
        public string clienttitle
        {
            get { return _clienttitle; }
            set { _clienttitle = value; }
        }

        public string sitetitle
        {
            get { return _sitetitle; }
            set { _sitetitle = value; }
        }
    }

    [Serializable]
    public class blackword
    {
        public blackword()
        { }
        #region Model
        private int _id;
        private string _blackkeyword;
        private DateTime _addtime;
        private int _userid;
        /// <summary>
        /// isalls is an int next to userid; nothing here decides which of the two sets a word's
        /// scope.
        /// </summary>
        private int _isalls;
        public int isalls
        {
            get { return _isalls; }
            set { _isalls = value; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string blackkeyword
        {
            set { _blackkeyword = value; }
            get { return _blackkeyword; }
        }
        public DateTime addtime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }

    [Serializable]
    public class zmobiledatarelation
    {
        public zmobiledatarelation()
        { }
        #region Model
        /// <summary>
        /// userid and groupid pair a user with a group. isuse and the auto-property downmark are
        /// ints defaulting to zero.
        /// </summary>
        private int _userid;
        private int _groupid;
        private int _isuse;

        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public int groupid
        {
            set { _groupid = value; }
            get { return _groupid; }
        }

        public int isuse
        {
            set { _isuse = value; }
            get { return _isuse; }
        }
        public int downmark { get; set; }
        #endregion Model

    }
}
