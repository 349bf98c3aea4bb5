/*
 * Serializable record of one task, holding mobile lists, per-group counts, file paths, result
 * counters and several int flags. All properties store and return values directly, so nothing
 * keeps the counts in step with the mobile strings or with TotalCount. Two pairs of properties
 * share one field each: Ismms with ismms, and IsAudit with isaudit, so writing through either name
 * changes what both return.
 */
using System;
namespace Model
{
	/// <summary>
	/// parentmmstask:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class parentmmstask
	{
		public parentmmstask()
		{}
		#region Model
		private int _taskid;
		private string _taskname;
		private string _nofilepath;
		private string _mmfilepath;
		private DateTime _createtime;
		private string _cmmobiles;
		private string _cumobiles;
		private string _ctmobiles;
		private string _account;
		private int _status;
		/// <summary>
		/// TotalCount is not computed from Cmnum, Cunum and Ctnum. For example, setting Cmnum to 3
		/// and Cunum to 2 leaves TotalCount at whatever was last assigned, which is 0 on a new
		/// instance.
		/// </summary>
		private int _totalcount;
		/// <summary>
		/// AtTime and CreateTime are non-nullable DateTime values, so an unset one reads
		/// DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _attime;
		private int _cmnum;
		private int _cunum;
		private int _ctnum;
		/// <summary>
		/// ErrMobiles, DeductMobiles and BMDMobile are single strings paired with int counts, while
		/// blackMobile pairs with blackNum, which is itself a string. The class never splits any of
		/// them, so a string and its count agree only if callers set both together.
		/// </summary>
		private string _errmobiles;
		private int _errnum;
		private string _deductmobiles;
		private int _deductnum;
		private string _mmfilerelativepath;
		private string _nofilerelativepath;
		private int _mmssize;
		private int _success;
		private int _userid;
		private int _returnsuccess;
		private int _returnfail;
		private int _noreturn;
		private int _isstats;
		private string _mobiles;
		private int _priority;
		private string _remark;
		private int _ismakestatus;
		private string _statusfilepath;
		private string _realname;
		private int _isaudit;
		private int _isread;
		private int _issend;
		private string _blackNum;
		private string _blackMobile;
		private int _isP2p;
		private int _weekIndex;
		private string _company;
		private string _extno;
		private int _dealflags;
		private string _BMDMobile;
		private int _BMDNum;
		private int _isdeal;
		private string _DesignMsgId;
		private int _DesignIsused;

		public int DesignIsused
		{
			get{ return _DesignIsused; }
			set{ _DesignIsused = value; }
		}

		public string DesignMsgId
		{
			get{ return _DesignMsgId; }
			set{ _DesignMsgId = value; }
		}

		public int isdeal
		{
			get{ return _isdeal; }
			set{ _isdeal = value; }
		}

		public int BMDNum
		{
			get{ return _BMDNum; }
			set{ _BMDNum = value; }
		}

		public string BMDMobile
		{
			get{ return _BMDMobile; }
			set{ _BMDMobile = value; }
		}

		public int dealflags
		{
			get{ return _dealflags; }
			set{ _dealflags = value; }
		}

		public string Extno
		{
			get{ return _extno; }
			set{ _extno = value; }
		}


		public string Company
		{
			get{ return _company; }
			set{ _company = value; }
		}


		public int WeekIndex
		{
			get{ return _weekIndex; }
			set{ _weekIndex = value; }
		}


		public int isP2p
		{
			get{ return _isP2p; }
			set{ _isP2p = value; }
		}


		public string blackMobile
		{
			get{ return _blackMobile; }
			set{ _blackMobile = value; }
		}


		public string blackNum
		{
			get{ return _blackNum; }
			set{ _blackNum = value; }
		}


		public int issend
		{
			get{ return _issend; }
			set{ _issend = value; }
		}
		public int isread
		{
			get{ return _isread; }
			set{ _isread = value; }
		}

		/// <summary>
		/// This one field backs both Ismms and ismms; for example, setting Ismms to 1 makes ismms
		/// read 1 as well.
		/// </summary>
		private int _ismms;
		public int Ismms
		{
			get => _ismms;
			set => _ismms = value;
		}
		public int ismms { get => _ismms; set => _ismms = value; }
		public int IsAudit { get => _isaudit; set => _isaudit = value; }


		public int TaskID
		{
			get{ return _taskid; }
			set{ _taskid = value; }
		}

		public string RealName
		{
			get{ return _realname; }
			set{ _realname = value; }
		}


		public string account
		{
			get{ return _account; }
			set{ _account = value; }
		}


		public string TaskName
		{
			get{ return _taskname; }
			set{ _taskname = value; }
		}


		public string NoFilePath
		{
			get{ return _nofilepath; }
			set{ _nofilepath = value; }
		}


		public string MMFilePath
		{
			get{ return _mmfilepath; }
			set{ _mmfilepath = value; }
		}


		public DateTime CreateTime
		{
			get{ return _createtime; }
			set{ _createtime = value; }
		}


		public string CmMobiles
		{
			get{ return _cmmobiles; }
			set{ _cmmobiles = value; }
		}


		public string CuMobiles
		{
			get{ return _cumobiles; }
			set{ _cumobiles = value; }
		}


		public string CtMobiles
		{
			get{ return _ctmobiles; }
			set{ _ctmobiles = value; }
		}


		public int Status
		{
			get{ return this._status; }
			set{ this._status = value; }
		}


		public int TotalCount
		{
			get{ return _totalcount; }
			set{ _totalcount = value; }
		}


		public DateTime AtTime
		{
			get{ return _attime; }
			set{ _attime = value; }
		}


		public int Cmnum
		{
			get{ return _cmnum; }
			set{ _cmnum = value; }
		}


		public int Cunum
		{
			get{ return _cunum; }
			set{ _cunum = value; }
		}


		public int Ctnum
		{
			get{ return _ctnum; }
			set{ _ctnum = value; }
		}


		public string ErrMobiles
		{
			get{ return _errmobiles; }
			set{ _errmobiles = value; }
		}


		public int Errnum
		{
			get{ return _errnum; }
			set{ _errnum = value; }
		}


		public string DeductMobiles
		{
			get{ return _deductmobiles; }
			set{ _deductmobiles = value; }
		}


		public int DeductNum
		{
			get{ return _deductnum; }
			set{ _deductnum = value; }
		}


		public string MMFileRelativePath
		{
			get{ return _mmfilerelativepath; }
			set{ _mmfilerelativepath = value; }
		}


		public string NoFileRelativePath
		{
			get{ return _nofilerelativepath; }
			set{ _nofilerelativepath = value; }
		}


		public int MMSSize
		{
			get{ return _mmssize; }
			set{ _mmssize = value; }
		}


		/// <summary>
		/// Success, ReturnSuccess, ReturnFail and NoReturn are independent counters. No code here
		/// checks that they add up to TotalCount or derives Status from them.
		/// </summary>
		public int Success
		{
			get{ return _success; }
			set{ _success = value; }
		}


		public int UserID
		{
			get{ return _userid; }
			set{ _userid = value; }
		}


		public int ReturnSuccess
		{
			get{ return _returnsuccess; }
			set{ _returnsuccess = value; }
		}


		public int ReturnFail
		{
			get{ return _returnfail; }
			set{ _returnfail = value; }
		}


		public int NoReturn
		{
			get{ return _noreturn; }
			set{ _noreturn = value; }
		}


		public int IsStats
		{
			get{ return _isstats; }
			set{ _isstats = value; }
		}


		/// <summary>
		/// Mobiles is a single string kept apart from CmMobiles, CuMobiles and CtMobiles; assigning
		/// it does not fill or clear those three.
		/// </summary>
		public string Mobiles
		{
			get{ return _mobiles; }
			set{ _mobiles = value; }
		}


		/// <summary>
		/// Priority, like the other int flags, accepts any value, including 0 and negatives, since
		/// the setter has no range check.
		/// </summary>
		public int Priority
		{
			get{ return _priority; }
			set{ _priority = value; }
		}


		public string Remark
		{
			get{ return _remark; }
			set{ _remark = value; }
		}


		public int IsMakeStatus
		{
			get{ return _ismakestatus; }
			set{ _ismakestatus = value; }
		}


		public string StatusFilePath
		{
			get{ return _statusfilepath; }
			set{ _statusfilepath = value; }
		}
		#endregion Model

		/// <summary>
		/// This property sits after the Model region, away from IsAudit, yet both read and write
		/// _isaudit, so editing either affects the other.
		/// </summary>
		public int isaudit
		{
			get
			{
				return _isaudit;
			}
			set
			{
				_isaudit = value;
			}
		}
	}
}
