/*
 * Declares plain data classes that other code fills and reads. Each class keeps private fields
 * behind get/set properties that store and return values unchanged, with no validation, conversion
 * or cross-field logic. Every class carries the Serializable attribute, so binary field-based
 * serialization records the private field names rather than the property names. Unset strings read
 * null, unset ints 0 and unset non-nullable DateTime values DateTime.MinValue, except where
 * SmsTaskRepeat and reg give explicit starting values. No class refers to another, so any link
 * between ids such as UserId, TaskID or interfaceGroupId lives in calling code; System is imported
 * for DateTime and the Serializable attribute.
 */
using System;
namespace Model
{
    /// <summary>
    /// whiteContent uses trailing-underscore field names; because serialization of a Serializable
    /// type records field names, renaming a field changes the stored shape even when the property
    /// name stays. UpdateTime here is a string, while TblConfigSegsorts stores a value of the same
    /// name as DateTime, so copying between the two needs an explicit parse or format step in the
    /// caller.
    /// </summary>
    [System.Serializable]
    public class whiteContent
    {
        private string whiteContent_;
        private int id_;
        private int userId_;
        private string updateTime_;
        /// <summary>
        /// The three ForceInterface values are plain ints: nothing here limits them to 0 or 1, a
        /// negative value is stored as given, and an unset one reads 0, which cannot be told apart
        /// from an explicit 0.
        /// </summary>
        private int forceInterfaceYD_;
        private int forceInterfaceLT_;
        private int forceInterfaceDX_;

        /// <summary>
        /// The empty constructor leaves WhiteContent and UpdateTime null and every int 0 until
        /// properties are assigned.
        /// </summary>
        public whiteContent()
        { }

        public string WhiteContent
        {
            get { return whiteContent_; }
            set { whiteContent_ = value; }
        }

        public int Id
        {
            get { return id_; }
            set { id_ = value; }
        }

        public int UserId
        {
            get { return userId_; }
            set { userId_ = value; }
        }

        public string UpdateTime
        {
            get { return updateTime_; }
            set { updateTime_ = value; }
        }

        public int ForceInterfaceYD
        {
            get { return forceInterfaceYD_; }
            set { forceInterfaceYD_ = value; }
        }

        public int ForceInterfaceLT
        {
            get { return forceInterfaceLT_; }
            set { forceInterfaceLT_ = value; }
        }

        public int ForceInterfaceDX
        {
            get { return forceInterfaceDX_; }
            set { forceInterfaceDX_ = value; }
        }
    }

    /// <summary>
    /// In Log the ip, account and realname properties are declared before their backing fields in
    /// the region below; declaration order has no effect on behaviour or on serialization.
    /// </summary>
    [System.Serializable]
    public class Log
    {
        public Log()
        { }
        public string ip
        {
            set { _ip = value; }
            get { return _ip; }
        }
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }
        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }

        #region Model
        private int _logid;
        /// <summary>
        /// userid reads 0 until set, the same value an explicit 0 would give, so callers cannot
        /// tell "no operator recorded" from id 0 through this property alone.
        /// </summary>
        private int _userid;
        private string _logtype;
        private string _content;
        private string _account;
        private string _ip;
        private string _realname;
        /// <summary>
        /// addtime is nullable, so a Log whose time was never set reads null rather than
        /// DateTime.MinValue; callers must check HasValue before reading Value, which throws when
        /// empty.
        /// </summary>
        private System.DateTime? _addtime;
        public int logid
        {
            set { _logid = value; }
            get { return _logid; }
        }
        /// <summary>
        /// 操作人
        /// </summary>
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 日志类型
        /// </summary>
        public string logtype
        {
            set { _logtype = value; }
            get { return _logtype; }
        }
        /// <summary>
        /// 日志描述
        /// </summary>
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public System.DateTime? addtime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        #endregion Model
    }

    /// <summary>
    /// tblTemplate:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class Template
    {
        /// <summary>
        /// Template holds only strings apart from id; dllpath and classname are stored exactly as
        /// given, with nothing here checking that the path exists or that the class name resolves.
        /// </summary>
        public Template()
        { }

        /// <summary>
        /// remark is declared ahead of the Model region but reads and writes _remark inside it, so
        /// both halves of the class act on the same instance field.
        /// </summary>
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        #region Model
        private int _id;
        private string _moname;
        private string _basicname;
        private string _templatename;
        private string _mtname;
        private string _dllpath;
        private string _classname;
        private string _remark;
        /// <summary>
        /// id is a plain int with no uniqueness or positivity check; a new Template has id 0.
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 模块名称
        /// </summary>
        public string moname
        {
            set { _moname = value; }
            get { return _moname; }
        }
        /// <summary>
        /// 方法名
        /// </summary>
        public string basicname
        {
            set { _basicname = value; }
            get { return _basicname; }
        }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string templatename
        {
            set { _templatename = value; }
            get { return _templatename; }
        }
        /// <summary>
        /// HTML文件
        /// </summary>
        public string mtname
        {
            set { _mtname = value; }
            get { return _mtname; }
        }
        public string dllpath
        {
            set { _dllpath = value; }
            get { return _dllpath; }
        }
        public string classname
        {
            set { _classname = value; }
            get { return _classname; }
        }
        #endregion Model
    }


    /// <summary>
    /// tblConfigSegsort:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class TblConfigSegsorts
    {
        /// <summary>
        /// TblConfigSegsorts carries the same whitelist and ForceInterface fields as whiteContent,
        /// but keeps UpdateTime as DateTime and adds createuserid and createtime.
        /// </summary>
        public TblConfigSegsorts()
        { }
        #region Model
        private string _whiteContent;
        private int _id;
        private int _userid;
        /// <summary>
        /// UpdateTime and createtime are non-nullable DateTime, so an unset one reads
        /// DateTime.MinValue, never null; code that needs "not set" has to compare against that
        /// value.
        /// </summary>
        private DateTime _UpdateTime;
        /// <summary>
        /// The ForceInterface ints accept any value through their setters; nothing here keeps them
        /// to 0 and 1.
        /// </summary>
        private int _forceInterfaceYD;
        private int _forceInterfaceLT;
        private int _forceInterfaceDX;
        private int _createuserid;
        private DateTime _createtime;
        public string whiteContent
        {
            set { _whiteContent = value; }
            get { return _whiteContent; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        /// <summary>
        /// 是否强制轮循特定移动通道
        /// </summary>
        public int forceInterfaceYD
        {
            set { _forceInterfaceYD = value; }
            get { return _forceInterfaceYD; }
        }
        /// <summary>
        /// 是否强制轮循特定联通通道
        /// </summary>
        public int forceInterfaceLT
        {
            set { _forceInterfaceLT = value; }
            get { return _forceInterfaceLT; }
        }
        /// <summary>
        /// 是否强制轮循特定电信通道
        /// </summary>
        public int forceInterfaceDX
        {
            set { _forceInterfaceDX = value; }
            get { return _forceInterfaceDX; }
        }
        /// <summary>
        /// 操作人
        /// </summary>
        public int createuserid
        {
            set { _createuserid = value; }
            get { return _createuserid; }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        #endregion Model
    }

    /// <summary>
	/// tblSmsTaskRepeat:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
    [System.Serializable]
    public class SmsTaskRepeat
    {
        /// <summary>
        /// Unlike the other classes, many SmsTaskRepeat fields start with non-default values, so a
        /// freshly constructed instance already carries status codes, status texts and empty-string
        /// ids before any property is set.
        /// </summary>
        public SmsTaskRepeat()
        { }
        #region Model
        private int _id;
        /// <summary>
        /// TaskID is a single int, while TaskIDArr is a separate string; setting one does not
        /// update the other.
        /// </summary>
        private int _TaskID;
        /// <summary>
        /// reportendestime is a string, so whatever time format the caller writes is kept unparsed
        /// and is compared, if at all, as text.
        /// </summary>
        private string _reportendestime;

        /// <summary>
        /// Delivered starts at 91 and NOStatus at 9; these are only starting values, and each
        /// setter can replace them per instance, so code comparing report codes should read these
        /// properties rather than repeat the literals.
        /// </summary>
        private int _Delivered = 91; //状态报告发送成功状态码
        /// <summary>
        /// UNDelivered and SUDelivered both start at 0, so on a fresh instance a code of 0 equals
        /// both properties at once; which one a comparison matches depends on which is tested
        /// first.
        /// </summary>
        private int _UNDelivered = 0; //状态报告发送等待状态码
        private int _SUDelivered = 0; //状态报告发送失败状态码
        private int _NOStatus = 9;  //状态报告无状态码
        /// <summary>
        /// The three status texts start as the shown literals; their setters accept null, which
        /// then replaces the literal for that instance.
        /// </summary>
        private string _DeliveredStr = "DELIVRD"; //状态报告发送成功
        private string _UNDeliveredStr = "UNDELIV"; //状态报告发送等待
        private string _SUDeliveredStr = "REJECT"; //状态报告发送过程中失败
        /// <summary>
        /// isdeals starts at 1, while iscuts, timetypes and timelongs have no initializer and start
        /// at 0.
        /// </summary>
        private int _isdeals = 1;//是否处理过
        private int _iscuts;//是否切单 数据处理中用
        private int _timetypes;//周期类型
        private int _timelongs;//周期
        /// <summary>
        /// UserID, InterfaceID and TaskIDArr start as empty strings, not null, so reading Length or
        /// concatenating them on a fresh instance does not throw; UserID is a string here even
        /// though other classes keep user ids as int.
        /// </summary>
        private string _UserID = "";//用户
        private string _InterfaceID = "";//通道
        private string _TaskIDArr = "";//任务ID
        /// <summary>
        /// ismms is set to 0 explicitly, which equals the int default, so the initializer changes
        /// nothing.
        /// </summary>
        private int _ismms = 0;//是否彩信

        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }
        public int timelongs
        {
            set { _timelongs = value; }
            get { return _timelongs; }
        }
        public int timetypes
        {
            set { _timetypes = value; }
            get { return _timetypes; }
        }
        public string TaskIDArr
        {
            set { _TaskIDArr = value; }
            get { return _TaskIDArr; }
        }
        public int iscuts
        {
            set { _iscuts = value; }
            get { return _iscuts; }
        }
        public int isdeals
        {
            set { _isdeals = value; }
            get { return _isdeals; }
        }
        /// <summary>
        /// 状态报告处理状态错误
        /// </summary>
        public string SUDeliveredStr
        {
            set { _SUDeliveredStr = value; }
            get { return _SUDeliveredStr; }
        }
        /// <summary>
        /// 状态报告处理状态等待
        /// </summary>
        public string UNDeliveredStr
        {
            set { _UNDeliveredStr = value; }
            get { return _UNDeliveredStr; }
        }
        /// <summary>
        /// 状态报告处理状态成功
        /// </summary>
        public string DeliveredStr
        {
            set { _DeliveredStr = value; }
            get { return _DeliveredStr; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 状态报告接收结束时间
        /// </summary>
        public string reportendestime
        {
            set { _reportendestime = value; }
            get { return _reportendestime; }
        }
        public int Delivered
        {
            set { _Delivered = value; }
            get { return _Delivered; }
        }
        public int UNDelivered
        {
            set { _UNDelivered = value; }
            get { return _UNDelivered; }
        }
        public int SUDelivered
        {
            set { _SUDelivered = value; }
            get { return _SUDelivered; }
        }
        public int NOStatus
        {
            set { _NOStatus = value; }
            get { return _NOStatus; }
        }
        /// <summary>
        /// tblUser 用户 ID
        /// </summary>
        public string UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }
        /// <summary>
        /// tblSms_Task
        /// </summary>
        public int TaskID
        {
            set { _TaskID = value; }
            get { return _TaskID; }
        }
        /// <summary>
        /// tblInterface
        /// </summary>
        public string InterfaceID
        {
            set { _InterfaceID = value; }
            get { return _InterfaceID; }
        }
        #endregion Model
    }

    /// <summary>
    /// blackphone holds one string; a new instance has mobile null until it is assigned.
    /// </summary>
    [Serializable]
    public class blackphone
    {
        public blackphone()
        { }

        private string _mobile;
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
    }

    /// <summary>
    /// tblSmsParentTask:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class vmsparenttask
    {
        /// <summary>
        /// vmsparenttask pairs several counts (TotalCount, Errnum, DeductNum, Success, BlackNum)
        /// with string counterparts (Mobiles, ErrMobiles, DeductMobiles, BlackMobiles); nothing
        /// here keeps a count in step with its string, so code that changes one must update the
        /// other itself.
        /// </summary>
        public vmsparenttask()
        { }
        #region Model
        private int __TaskID;
        private string __TaskName;
        /// <summary>
        /// FilePath and FileRelativePath are separate fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        private string __FilePath;
        /// <summary>
        /// CreateTime and SendTime are non-nullable DateTime and read DateTime.MinValue until set.
        /// </summary>
        private DateTime __CreateTime;
        private string __Mobiles;
        private int __IsSend;
        /// <summary>
        /// TotalCount is never derived from Mobiles; assigning Mobiles does not recompute it.
        /// </summary>
        private int __TotalCount;
        private DateTime __SendTime;
        private string __ErrMobiles;
        private int __Errnum;
        private string __DeductMobiles;
        private int __DeductNum;
        private string __FileRelativePath;
        /// <summary>
        /// VmsSize, Priority, IsAudit, Isread, Status and Interfaceid are plain ints with no range
        /// limit; each reads 0 until set.
        /// </summary>
        private int __VmsSize;
        private int __UserID;
        private int __Priority;
        private string __Remark;
        private int __IsAudit;
        private int __Isread;
        /// <summary>
        /// DeputyCall and CallingMobile are independent strings, each null until assigned.
        /// </summary>
        private string __DeputyCall;//主叫号码
        private string __CallingMobile;//外呼号码
        private int __Status;//外呼任务状态
        private string __Account;//用户账号
        private int __Success;//成功条数
        private int __Interfaceid;
        private string __BlackMobiles;//黑名单号码
        private int __BlackNum;

        /// <summary>
        /// ReadError is declared apart from the other fields and stays null until a caller stores
        /// text in it.
        /// </summary>
        private string __ReadError;
        /// <summary>
        /// ID
        /// </summary>
        public int TaskID
        {
            set { __TaskID = value; }
            get { return __TaskID; }
        }
        /// <summary>
        /// 父任务名称
        /// </summary>
        public string TaskName
        {
            set { __TaskName = value; }
            get { return __TaskName; }
        }
        /// <summary>
        /// 任务相对路径
        /// </summary>
        public string FilePath
        {
            set { __FilePath = value; }
            get { return __FilePath; }
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            set { __CreateTime = value; }
            get { return __CreateTime; }
        }
        /// <summary>
        /// 发送手机号码
        /// </summary>
        public string Mobiles
        {
            set { __Mobiles = value; }
            get { return __Mobiles; }
        }
        /// <summary>
        /// 是否发送
        /// </summary>
        public int IsSend
        {
            set { __IsSend = value; }
            get { return __IsSend; }
        }
        /// <summary>
        /// 总条数
        /// </summary>
        public int TotalCount
        {
            set { __TotalCount = value; }
            get { return __TotalCount; }
        }
        /// <summary>
        /// 发送时间
        /// </summary>
        public DateTime SendTime
        {
            set { __SendTime = value; }
            get { return __SendTime; }
        }
        /// <summary>
        /// 错误手机号码
        /// </summary>
        public string ErrMobiles
        {
            set { __ErrMobiles = value; }
            get { return __ErrMobiles; }
        }
        /// <summary>
        /// 错误条数
        /// </summary>
        public int Errnum
        {
            set { __Errnum = value; }
            get { return __Errnum; }
        }
        /// <summary>
        /// 扣量手机号码
        /// </summary>
        public string DeductMobiles
        {
            set { __DeductMobiles = value; }
            get { return __DeductMobiles; }
        }
        /// <summary>
        /// 扣量条数
        /// </summary>
        public int DeductNum
        {
            set { __DeductNum = value; }
            get { return __DeductNum; }
        }
        /// <summary>
        /// 任务相对路径
        /// </summary>
        public string FileRelativePath
        {
            set { __FileRelativePath = value; }
            get { return __FileRelativePath; }
        }

        public int VmsSize
        {
            set { __VmsSize = value; }
            get { return __VmsSize; }
        }
        public int UserID
        {
            set { __UserID = value; }
            get { return __UserID; }
        }
        public int Priority
        {
            set { __Priority = value; }
            get { return __Priority; }
        }
        public string Remark
        {
            set { __Remark = value; }
            get { return __Remark; }
        }
        public int IsAudit
        {
            set { __IsAudit = value; }
            get { return __IsAudit; }
        }
        public int Isread
        {
            set { __Isread = value; }
            get { return __Isread; }
        }
        public string DeputyCall
        {
            set { __DeputyCall = value; }
            get { return __DeputyCall; }
        }
        public string CallingMobile
        {
            set { __CallingMobile = value; }
            get { return __CallingMobile; }
        }

        public int Status
        {
            set { __Status = value; }
            get { return __Status; }
        }

        public string Account
        {
            set { __Account = value; }
            get { return __Account; }
        }
        public int Success
        {
            set { __Success = value; }
            get { return __Success; }
        }
        public int Interfaceid
        {
            set { __Interfaceid = value; }
            get { return __Interfaceid; }
        }
        public string BlackMobiles
        {
            set { __BlackMobiles = value; }
            get { return __BlackMobiles; }
        }
        public int BlackNum
        {
            set { __BlackNum = value; }
            get { return __BlackNum; }

        }
        public string ReadError
        {
            set { __ReadError = value; }
            get { return __ReadError; }

        }


        #endregion Model
    }


    /// <summary>
    /// tblInterfaceGroup:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class InterfaceGroup
    {
        /// <summary>
        /// In InterfaceGroup, IsMms is an int rather than a bool, so any integer stored is returned
        /// as is; SmsLength likewise has no lower or upper bound, and 0 is its unset value.
        /// </summary>
        public InterfaceGroup()
        { }
        #region Model
        private int _interfaceGroupID;
        private int _IsMms;
        /// <summary>
        /// interfaceGroupName, remark and UserTips are null until set.
        /// </summary>
        private string _interfaceGroupName;
        private string _remark;
        private string _userTips;
        private int _smsLength;
        public string UserTips
        {
            set { _userTips = value; }
            get { return _userTips; }
        }
        public int SmsLength
        {
            set { _smsLength = value; }
            get { return _smsLength; }
        }
        public int IsMms
        {
            set { _IsMms = value; }
            get { return _IsMms; }
        }
        public int interfaceGroupID
        {
            set { _interfaceGroupID = value; }
            get { return _interfaceGroupID; }
        }
        public string interfaceGroupName
        {
            set { _interfaceGroupName = value; }
            get { return _interfaceGroupName; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        #endregion Model
    }

    /// <summary>
    /// tbownerWhite:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class white
    {
        /// <summary>
        /// In white, createtime is nullable, so an unset entry reads null; id and userid are
        /// separate ints, both 0 by default.
        /// </summary>
        public white()
        { }
        #region Model
        private string _mobile;
        private string _realname;
        private string _account;
        private DateTime? _createtime;
        private int _id;
        private int _userid;
        /// <summary>
        /// Company is backed by a double-underscore field unlike its neighbours; the field name
        /// matters only to field-based serialization.
        /// </summary>
        private string __Company;
        /// <summary>
        /// 账号
        /// </summary>
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }

        /// <summary>
        /// 签名
        /// </summary>
        public string Company
        {
            set { __Company = value; }
            get { return __Company; }
        }

        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }
        public DateTime? createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model
    }
    /// <summary>
    /// tblDemo:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class TblDemo
    {
        /// <summary>
        /// TblDemo has no fields or properties, so its instances carry no data and serialize with
        /// no members.
        /// </summary>
        public TblDemo()
        { }
    }

    /// <summary>
    /// repeatmobiles:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class repeatmobiles
    {
        /// <summary>
        /// In repeatmobiles the properties precede their backing fields, which sit in the Model
        /// region at the end.
        /// </summary>
        public repeatmobiles()
        { }

        /// <summary>
        /// phonenumber is an int, so it holds at most 2147483647; any 11-digit value, 10000000000
        /// or above, is out of range and cannot reach this setter without an overflowing conversion
        /// in the caller.
        /// </summary>
        public int phonenumber
        {
            set { _phonenumber = value; }
            get { return _phonenumber; }
        }

        /// <summary>
        /// 总量
        /// </summary>
        public int sums
        {
            set { _sums = value; }
            get { return _sums; }
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string mobiles
        {
            set { _mobiles = value; }
            get { return _mobiles; }
        }

        /// <summary>
        /// Count and sums are separate ints; neither is computed from the other or from mobiles.
        /// </summary>
        public int Count
        {
            set { _count = value; }
            get { return _count; }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 统计时间
        /// </summary>
        public string StatTime
        {
            // StatTime is a string, so the time keeps whatever format the caller used and is not
            // parsed.
            set { _stattime = value; }
            get { return _stattime; }
        }

        /// <summary>
        /// ID
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }


        #region Model
        private int _id;
        private string _stattime;
        private int _userid;
        private int _count;
        private string _mobiles;

        private int _sums;
        private int _phonenumber;

        #endregion Model
    }
    /// <summary>
    /// reg:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [System.Serializable]
    public class reg
    {
        /// <summary>
        /// reg is a wide settings row of int switches and counters plus a few strings and one
        /// decimal; every setter stores its value unchanged, so any relation between fields, such
        /// as a switch and its amount or the SMS and MMS group ids, is kept only by calling code.
        /// </summary>
        public reg()
        { }
        #region Model
        private int _isopen;
        private int _useip;
        private int _usephone;
        /// <summary>
        /// price is an int while mmsprice is decimal; moving a decimal into price needs an explicit
        /// cast, which truncates, so (int)12.9m stores 12.
        /// </summary>
        private int _price;
        private int _parentuserid;
        private int _payinfo;
        private int _iscall;
        private int _islongsms;

        private int _charge;
        private int _isstatus;
        private int _isdownload;
        private int _isauto;

        private int _deduct;
        private int _smslong;
        private int _usertype;
        private int _businessuserid;
        private int _financialuserid;
        private int _serviceuserid;
        private int _manageruserid;
        private int _isaudit;
        private int _isalarm;
        private int _isshowinterface;
        private int _isrestore;
        private int _subpackage;
        private int _isuse;


        private int _isaccumulate;
        private int _accumulate;
        private int _previoustime;
        private int _auditnum;
        private int _isreissue;

        private int _priority;

        private int _isresend;

        private int _deductstart;

        /// <summary>
        /// interfaceGroupId and interfaceMMSGroupId are independent; setting ismms does not choose
        /// between them here.
        /// </summary>
        private int _interfaceGroupId;
        private int _interfaceMMSGroupId;

        /// <summary>
        /// sendForceSign is an int and forceSign a string; nothing here requires forceSign to be
        /// non-null when sendForceSign is nonzero.
        /// </summary>
        private int _sendForceSign;
        private string _forceSign;
        private int _iscollectwhite;
        private int _isusewhite;
        /// <summary>
        /// mobilemaxsend has no bound; 0 is its unset value and a negative value is stored as
        /// given.
        /// </summary>
        private int _mobilemaxsend;
        private string _regmsg;
        private string _regvalicode;
        private string _sendusedmsg;
        private string _sendregsmsg;
        private int _isordersms;
        private int _isbtnfilter;
        private int _isbtnsecfilter;
        private int _isbtnsame;
        private int _isqueryphone;
        private int _isqueryvoucher;
        private int _isresource;
        /// <summary>
        /// mmsprice is decimal, so base-10 amounts such as 0.05 are kept exactly, unlike float or
        /// double.
        /// </summary>
        private decimal _mmsprice;
        private int _isfileresource;
        private int _conntectsign;
        private int _isrepeat;


        /// <summary>
        /// _point, _issub, _mmspoint and _ismms have explicit 0 initializers that equal the int
        /// default, so they behave like the uninitialized fields.
        /// </summary>
        private int _point = 0;

        private int _issub = 0;
        private int _mmspoint = 0;
        private int _ismms = 0;

        public string sendregsmsg
        {
            set { _sendregsmsg = value; }
            get { return _sendregsmsg; }
        }
        public string sendusedmsg
        {
            set { _sendusedmsg = value; }
            get { return _sendusedmsg; }
        }
        public string regvalicode
        {
            set { _regvalicode = value; }
            get { return _regvalicode; }
        }
        public int mobilemaxsend
        {
            set { _mobilemaxsend = value; }
            get { return _mobilemaxsend; }
        }
        public string regmsg
        {
            set { _regmsg = value; }
            get { return _regmsg; }
        }
        public int price
        {
            set { _price = value; }
            get { return _price; }
        }
        public string forceSign
        {
            set { _forceSign = value; }
            get { return _forceSign; }
        }
        public int isopen
        {
            set { _isopen = value; }
            get { return _isopen; }
        }
        /// <summary>
        /// 是否强制签名
        /// </summary>
        public int sendForceSign
        {
            set { _sendForceSign = value; }
            get { return _sendForceSign; }
        }
        public int interfaceGroupId
        {
            set { _interfaceGroupId = value; }
            get { return _interfaceGroupId; }
        }

        public int interfaceMMSGroupId
        {
            set { _interfaceMMSGroupId = value; }
            get { return _interfaceMMSGroupId; }
        }
        /// <summary>
        /// 搜集功能
        /// </summary>
        public int isaccumulate
        {
            // isaccumulate and accumulate are separate fields; setting the switch to 0 does not
            // clear the counter.
            set { _isaccumulate = value; }
            get { return _isaccumulate; }
        }
        public int accumulate
        {
            set { _accumulate = value; }
            get { return _accumulate; }
        }
        public int isreissue
        {
            set { _isreissue = value; }
            get { return _isreissue; }
        }
        /// <summary>
        /// previoustime is an int, so whatever it measures is kept as a number, not as a DateTime.
        /// </summary>
        public int previoustime
        {
            set { _previoustime = value; }
            get { return _previoustime; }
        }
        public int deduct
        {
            set { _deduct = value; }
            get { return _deduct; }
        }

        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }


        public int usertype
        {
            set { _usertype = value; }
            get { return _usertype; }
        }
        public int smslong
        {
            set { _smslong = value; }
            get { return _smslong; }
        }
        public int useip
        {
            set { _useip = value; }
            get { return _useip; }
        }
        public int usephone
        {
            set { _usephone = value; }
            get { return _usephone; }
        }
        public int isauto
        {
            set { _isauto = value; }
            get { return _isauto; }
        }
        public int islongsms
        {
            set { _islongsms = value; }
            get { return _islongsms; }
        }
        public int isdownload
        {
            set { _isdownload = value; }
            get { return _isdownload; }
        }
        public int isstatus
        {
            set { _isstatus = value; }
            get { return _isstatus; }
        }
        /// <summary>
        /// 下发超长短信
        /// </summary>
        public int issub
        {
            set { _issub = value; }
            get { return _issub; }
        }
        public int charge
        {
            set { _charge = value; }
            get { return _charge; }
        }
        public int iscall
        {
            set { _iscall = value; }
            get { return _iscall; }
        }
        /// <summary>
        /// 积分
        /// </summary>
        public int mmspoint
        {
            set { _mmspoint = value; }
            get { return _mmspoint; }
        }

        /// <summary>
        /// 积分
        /// </summary>
        public int point
        {
            set { _point = value; }
            get { return _point; }
        }

        /// <summary>
        /// 优先级
        /// </summary>
        public int priority
        {
            set { _priority = value; }
            get { return _priority; }
        }
        /// <summary>
        /// 扣量计数
        /// </summary>
        public int deductstart
        {
            // deductstart is a plain counter with no increment logic here; callers must read,
            // change and write it back themselves.
            set { _deductstart = value; }
            get { return _deductstart; }
        }
        public int isresend
        {
            set { _isresend = value; }
            get { return _isresend; }
        }
        public int businessuserid
        {
            set { _businessuserid = value; }
            get { return _businessuserid; }
        }
        public int financialuserid
        {
            set { _financialuserid = value; }
            get { return _financialuserid; }
        }
        public int serviceuserid
        {
            set { _serviceuserid = value; }
            get { return _serviceuserid; }
        }
        public int manageruserid
        {
            set { _manageruserid = value; }
            get { return _manageruserid; }
        }
        /// <summary>
        /// 上级用户ID
        /// </summary>
        public int parentuserid
        {
            set { _parentuserid = value; }
            get { return _parentuserid; }
        }
        /// <summary>
        /// 是否已经开通支付
        /// </summary>
        public int payinfo
        {
            set { _payinfo = value; }
            get { return _payinfo; }
        }
        public int isaudit
        {
            set { _isaudit = value; }
            get { return _isaudit; }
        }
        public int isalarm
        {
            set { _isalarm = value; }
            get { return _isalarm; }
        }
        public int isshowinterface
        {
            set { _isshowinterface = value; }
            get { return _isshowinterface; }
        }
        public int isrestore
        {
            set { _isrestore = value; }
            get { return _isrestore; }
        }
        /// <summary>
        /// 是否分拣:0：不分拣 1：分拣定制 2：分拣多次
        /// </summary>
        public int subpackage
        {
            // subpackage accepts any int; the documented 0, 1 and 2 are not enforced, so 3 is
            // stored and returned unchanged.
            set { _subpackage = value; }
            get { return _subpackage; }
        }
        /// <summary>
        /// 审核阀值
        /// </summary>
        public int auditnum
        {
            // auditnum has no link enforced with isaudit; either can be set without the other.
            set { _auditnum = value; }
            get { return _auditnum; }
        }
        /// <summary>
        /// 是否允许下发通知类短信 0关闭 1开启
        /// </summary>
        public int isordersms
        {
            set { _isordersms = value; }
            get { return _isordersms; }
        }
        /// <summary>
        /// 是否允许手动进行过滤提交 0关闭 1开启
        /// </summary>
        public int isbtnfilter
        {
            set { _isbtnfilter = value; }
            get { return _isbtnfilter; }
        }
        /// <summary>
        /// 是否允许手动敏感词过滤提交 0关闭 1开启
        /// </summary>
        public int isbtnsecfilter
        {
            set { _isbtnsecfilter = value; }
            get { return _isbtnsecfilter; }
        }
        /// <summary>
        /// 是否允许手动相同内容过滤提交 0关闭 1开启
        /// </summary>
        public int isbtnsame
        {
            set { _isbtnsame = value; }
            get { return _isbtnsame; }
        }
        /// <summary>
        /// 是否允许查询签名 0关闭 1开启
        /// </summary>
        public int isqueryphone
        {
            set { _isqueryphone = value; }
            get { return _isqueryphone; }
        }
        /// <summary>
        /// 是否允许查询签名 0关闭 1开启
        /// </summary>
        public int isqueryvoucher
        {
            // isqueryvoucher and isqueryphone share the same summary text but are separate fields
            // with separate values.
            set { _isqueryvoucher = value; }
            get { return _isqueryvoucher; }
        }
        /// <summary>
        /// 是否允许自带资源 0关闭 1开启
        /// </summary>
        public int isresource
        {
            set { _isresource = value; }
            get { return _isresource; }
        }
        /// <summary>
        /// 彩信资源授权费
        /// </summary>
        public decimal mmsprice
        {
            set { _mmsprice = value; }
            get { return _mmsprice; }
        }
        /// <summary>
        /// 是否允许资源文件自带授权 0关闭 1开启(优先级最高)
        /// </summary>
        public int isfileresource
        {
            set { _isfileresource = value; }
            get { return _isfileresource; }
        }
        /// <summary>
        /// 实时连接数(每次加载用户必更新)
        /// </summary>
        public int conntectsign
        {
            // conntectsign's setter only stores the value; any per-load refresh happens wherever
            // calling code assigns it.
            set { _conntectsign = value; }
            get { return _conntectsign; }
        }
        /// <summary>
        /// 是否允许自主重复 0关闭 1开启
        /// </summary>
        public int isrepeat
        {
            set { _isrepeat = value; }
            get { return _isrepeat; }
        }


        /// <summary>
        /// 0 关闭用户 1 开启用户
        /// </summary>
        public int isuse
        {
            // A new reg starts with isuse 0, the value the summary lists as closed, until a caller
            // sets it.
            set { _isuse = value; }
            get { return _isuse; }
        }
        /// <summary>
        /// iscollectwhite and isusewhite are separate ints with no link to the white class; each
        /// reads 0 until set.
        /// </summary>
        public int iscollectwhite
        {
            set { _iscollectwhite = value; }
            get { return _iscollectwhite; }
        }
        public int isusewhite
        {
            set { _isusewhite = value; }
            get { return _isusewhite; }
        }
        #endregion Model

    }
}
