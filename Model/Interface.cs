/*
 * Carries the settings of one sending channel as a serializable object: names, a class name and
 * library path, status and error flags, price and point counts, send limits, signature placement
 * values, number-range filters and approval-related strings. Every property reads and writes one
 * field with no checks, so ranges described in comments, such as 0 or 1 flags, are not enforced
 * here. A fresh instance is not all-zero: manageuserid starts at 10 and several strings start
 * empty rather than null. Five fields are public, so they can change with or without their
 * properties.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// Interface:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class Interface
    {
        public Interface()
        { }
        #region Model
        private int _interfaceid;
        private string _interfacename;
        private string _classname;
        private string _dllpath;
        private int _status;
        private int _errstatus;
        private int _point;
        private int _isusedpoint;
        /// <summary>
        /// price is a decimal, so amounts such as 0.05 are stored exactly instead of as a binary
        /// fraction.
        /// </summary>
        private decimal _price;
        private int _priority;
        /// <summary>
        /// remainpoint is a stored count, not computed from point or isusedpoint, so callers must
        /// update it themselves.
        /// </summary>
        private int _remainpoint;
        private int _interfacetype;
        private int _payinfo;
        private int _maximum;
        private string _remark;
        private string _fj1;
        private string _fj2;
        /// <summary>
        /// pmtime and amtime, like interval below, are held as raw strings; nothing here parses
        /// them or checks their format.
        /// </summary>
        private string _pmtime;
        private string _amtime;
        /// <summary>
        /// islong, iscall, template and ismms are int flags left at 0 until set; no check limits
        /// them to 0 or 1.
        /// </summary>
        private int _islong;
        private int _iscall;
        private int _template;
        private string _interval;
        private int _ismms;
        private int _losm;
        /// <summary>
        /// Threshold and DailyThreshold are independent ints; nothing here derives one from the
        /// other or checks that either is positive.
        /// </summary>
        private int _Threshold;
        private int _ExtNoFlag;
        private int _minsendnum;
        private int _minsenddedcut;
        private int _minsendsorts;
        private int _sendForceSignMove;
        private int _sendForceSignAuto;
        private int _sendForceSignLocs;
        private int _DailyThreshold;
        /// <summary>
        /// Every other int field starts at 0, so a channel built by hand that leaves manageuserid
        /// unset still reads 10, not 0.
        /// </summary>
        private int _manageuserid = 10;//默认为10，10代表集团短信
        private string _errCode;
        private string _setfocussignnos;//设置签名位置的签名号码
        /// <summary>
        /// This string starts empty while setfocussignnos and setfocussignno start null. A check
        /// for no signature must therefore handle both null and "" across these fields.
        /// </summary>
        private string _setfocussigninfos = "";//设置签名位置的签名内容
        private int _setfocussignnolocs;//0头部 1尾部
        private string _setfocussignno; //强制签名号码
        /// <summary>
        /// The fields from here to _blackseqnos are public, so they can be written directly as well
        /// as through their properties; both routes change the same value.
        /// </summary>
        public string _mobileareas = "";
        public int _isusemobileno = 0;//是否下发条号码段 0 不限制 1 限制
        public int _isauditinf = 0;//是否启用二级内容审核 0不启动 1启用
        public int _isuseblackseq = 0;//是否启动问题群发
        public string _blackseqnos = "";
        /// <summary>
        /// These backing fields break the underscore naming used elsewhere, so trace them through
        /// ApproveUrl, ApproveRespone, ApproveResponeUrl, ApproveResponeUrlRespone and
        /// Transparentflag.
        /// </summary>
        private string ApproveUrlStr;
        private string ApproveResponeStr;
        private string ApproveResponeUrlStr;
        private string ApproveResponeUrlResponeStr;
        private int TransparentflagInt;
        public string ApproveUrl
        {
            set { ApproveUrlStr = value; }
            get { return ApproveUrlStr; }
        }
        public string ApproveRespone
        {
            set { ApproveResponeStr = value; }
            get { return ApproveResponeStr; }
        }
        public string ApproveResponeUrl
        {
            set { ApproveResponeUrlStr = value; }
            get { return ApproveResponeUrlStr; }
        }
        public string ApproveResponeUrlRespone
        {
            set { ApproveResponeUrlResponeStr = value; }
            get { return ApproveResponeUrlResponeStr; }
        }

        public int Transparentflag
        {
            set { TransparentflagInt = value; }
            get { return TransparentflagInt; }
        }
        public string setfocussigninfos
        {
            set { _setfocussigninfos = value; }
            get { return _setfocussigninfos; }
        }
        public int manageuserid
        {
            set { _manageuserid = value; }
            get { return _manageuserid; }
        }
        public int sendForceSignLocs
        {
            set { _sendForceSignLocs = value; }
            get { return _sendForceSignLocs; }
        }
        public int sendForceSignAuto
        {
            set { _sendForceSignAuto = value; }
            get { return _sendForceSignAuto; }
        }
        public int sendForceSignMove
        {
            set { _sendForceSignMove = value; }
            get { return _sendForceSignMove; }
        }
        public int minsendsorts
        {
            set { _minsendsorts = value; }
            get { return _minsendsorts; }
        }

        public int minsenddedcut
        {
            set { _minsenddedcut = value; }
            get { return _minsenddedcut; }
        }

        public int minsendnum
        {
            set { _minsendnum = value; }
            get { return _minsendnum; }
        }


        public int ExtNoFlag
        {
            set { _ExtNoFlag = value; }
            get { return _ExtNoFlag; }
        }
        /// <summary>
        /// 日限额
        /// </summary>
        public int DailyThreshold
        {
            set { _DailyThreshold = value; }
            get { return _DailyThreshold; }
        }


        public int Threshold
        {
            set { _Threshold = value; }
            get { return _Threshold; }
        }
        public int Losm
        {
            set { _losm = value; }
            get { return _losm; }
        }
        public string errCode
        {
            set { _errCode = value; }
            get { return _errCode; }
        }

        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }
        public string fj1
        {
            set { _fj1 = value; }
            get { return _fj1; }
        }

        public string interval
        {
            set { _interval = value; }
            get { return _interval; }
        }
        public int iscall
        {
            set { _iscall = value; }
            get { return _iscall; }
        }
        public int template
        {
            set { _template = value; }
            get { return _template; }
        }
        public int islong
        {
            set { _islong = value; }
            get { return _islong; }
        }
        public string pmtime
        {
            set { _pmtime = value; }
            get { return _pmtime; }
        }
        public string amtime
        {
            set { _amtime = value; }
            get { return _amtime; }
        }
        public string fj2
        {
            set { _fj2 = value; }
            get { return _fj2; }
        }

        /// <summary>
        /// The interfaceID and interfaceName properties differ in case from their fields
        /// _interfaceid and _interfacename, so search for the property spelling when tracing uses.
        /// </summary>
        public int interfaceID
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }

        public int payinfo
        {
            set { _payinfo = value; }
            get { return _payinfo; }
        }

        public int interfacetype
        {
            set { _interfacetype = value; }
            get { return _interfacetype; }
        }

        public int remainpoint
        {
            set { _remainpoint = value; }
            get { return _remainpoint; }
        }
        public string interfaceName
        {
            set { _interfacename = value; }
            get { return _interfacename; }
        }
        public string classname
        {
            set { _classname = value; }
            get { return _classname; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string dllpath
        {
            set { _dllpath = value; }
            get { return _dllpath; }
        }
        public int errstatus
        {
            set { _errstatus = value; }
            get { return _errstatus; }
        }
        public int status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public int point
        {
            set { _point = value; }
            get { return _point; }
        }
        public int isusedpoint
        {
            set { _isusedpoint = value; }
            get { return _isusedpoint; }
        }
        public decimal price
        {
            set { _price = value; }
            get { return _price; }
        }
        public int priority
        {
            set { _priority = value; }
            get { return _priority; }
        }
        public int maximum
        {
            set { _maximum = value; }
            get { return _maximum; }
        }

        /// <summary>
        /// Declared here next to its property rather than with the other fields; it starts null.
        /// </summary>
        private string _AccessCode;
        /// <summary>
        /// 接入号码
        /// </summary>
        public string AccessCode
        {
            get { return _AccessCode; }
            set { _AccessCode = value; }
        }
        /// <summary>
        /// 归属地区域
        /// </summary>
        public string mobileareas
        {
            set { _mobileareas = value; }
            get { return _mobileareas; }
        }

        /// <summary>
        /// 下发特定号码段  0 不限制 1 限制 
        /// </summary>
        public int isusemobileno
        {
            set { _isusemobileno = value; }
            get { return _isusemobileno; }
        }
        //  1.启用intercept拦截模块。InfGateway数据库
        public int isauditinf
        {
            set { _isauditinf = value; }
            get { return _isauditinf; }
        }
        //CLIENTSEND数据库
        public string setfocussignno
        {
            set { _setfocussignno = value; }
            get { return _setfocussignno; }
        }

        /// <summary>
        /// Any int is stored as given; only the field comment names 0 and 1.
        /// </summary>
        public int setfocussignnolocs
        {
            set { _setfocussignnolocs = value; }
            get { return _setfocussignnolocs; }
        }

        public string setfocussignnos
        {
            set { _setfocussignnos = value; }
            get { return _setfocussignnos; }
        }

        //问题群发通道，0不启用；大于0启用
        public int isuseblackseq
        {
            set { _isuseblackseq = value; }
            get { return _isuseblackseq; }
        }

        //问题号段集合，每个号段以分号分隔
        public string blackseqnos
        {
            set { _blackseqnos = value; }
            get { return _blackseqnos; }
        }

        #endregion Model

    }
}
