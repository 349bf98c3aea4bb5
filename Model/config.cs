/*
 * Serializable settings object that gathers many switches, limits, keywords and time values in one
 * instance. Most members are int flags or counts whose setters do no checks, so any value a caller
 * assigns is kept. Some members are auto-properties and others wrap private fields declared
 * further down; callers see no difference between the two kinds. A handful of fields carry
 * initializers, which run before the empty constructor body, so a freshly created config already
 * holds those defaults.
 */
using System;
using System.Collections.Generic;

namespace Model
{
	/// <summary>
	/// config:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class config
	{
		public config()
		{}
		#region Model
		/// <summary>
		/// Explicit defaults: mobilemaxsend, setwhiteused, setfocussignsort, setuseagents,
		/// rechargemessageused and containstextused start at 0, which matches the language default.
		/// deletedrightnums starts at 10, rechargemessagetime at 5, autosorts at 2 and
		/// stoptaskTypes at 1.
		/// </summary>
		private int _mobilemaxsend=0;
		private int _deletedrightnums=10;
		private int _setwhiteused=0;
		private int _setfocussignsort=0;
		private int _setuseagents=0;
		private int _rechargemessageused=0;
		private int _rechargemessagetime=5;
		private int _containstextused=0;
		private int _autosorts=2;
		/// <summary>
		/// sortfirstuser starts as a non-null string, so reading it on a new instance never returns
		/// null unless a caller assigns null.
		/// </summary>
		private string _sortfirstuser="";
		private int _stoptaskTypes=1;
		/// <summary>
		/// The auto-properties from here through ShowBU have no initializers, so they start at 0 or
		/// null on a new instance.
		/// </summary>
		public int AlarmDX { get; set; }

		public int AlarmYD { get; set; }

		public int AlarmLT { get; set; }

		public string AlarmSign { get; set; }

		public int UseAlarmRing { get; set; }

		public int UseSplit { get; set; }
		public int MmsSizes { get; set; }


		public string alarmMobile { get; set; }

		public string alarmEmail { get; set; }

		public int UseMobileArea { get; set; }

		public int MustSign { get; set; }

		public int UseMinMax { get; set; }
		public int MinNum { get; set; }

		public int MaxNum { get; set; }

		public int ShowPU { get; set; }

		public int ShowBU { set; get; }

		/// <summary>
		/// The getter returns the stored dictionary reference itself, so entries added or removed
		/// through it change this config. The field has no initializer and reads null until a
		/// dictionary is assigned.
		/// </summary>
		public Dictionary<string, string> containstextusedtextdic
		{
			set{ _containstextusedtextdic=value;}
			get{return _containstextusedtextdic;}
		}


		public int stoptaskTypes
		{
			set{ _stoptaskTypes=value;}
			get{return _stoptaskTypes;}
		}
		public string sortfirstuser
		{
			set{ _sortfirstuser=value;}
			get{return _sortfirstuser;}
		}
		public int autosorts
		{
			set{ _autosorts=value;}
			get{return _autosorts;}
		}
		public string rechargemessagedates
		{
			set{ _rechargemessagedates=value;}
			get{return _rechargemessagedates;}
		}
		public int rechargemessageigroup
		{
			set{ _rechargemessageigroup=value;}
			get{return _rechargemessageigroup;}
		}
		public int containstextsends
		{
			set{ _containstextsends=value;}
			get{return _containstextsends;}
		}
		/// <summary>
		/// containstextusedtext and containstextusedtextdic are separate fields; setting one does
		/// not update the other.
		/// </summary>
		public string containstextusedtext
		{
			set{ _containstextusedtext=value;}
			get{return _containstextusedtext;}
		}
		public int containstextused
		{
			set{ _containstextused=value;}
			get{return _containstextused;}
		}

		public string rechargemessagetext
		{
			set{ _rechargemessagetext=value;}
			get{return _rechargemessagetext;}
		}
		public int rechargemessagetime
		{
			set{ _rechargemessagetime=value;}
			get{return _rechargemessagetime;}
		}
		public int rechargemessageused
		{
			set{ _rechargemessageused=value;}
			get{return _rechargemessageused;}
		}
		public int setuseagents
		{
			set{ _setuseagents=value;}
			get{return _setuseagents;}
		}
		public int setfocussignsort
		{
			set{ _setfocussignsort=value;}
			get{return _setfocussignsort;}
		}

		public int setwhiteused
		{
			set{ _setwhiteused=value;}
			get{return _setwhiteused;}
		}
		/// <summary>
		/// A new instance reports 10 here even though deletedright, declared further down, starts
		/// at 0; the two values are stored independently.
		/// </summary>
		public int deletedrightnums
		{
			set{ _deletedrightnums=value;}
			get{return _deletedrightnums;}
		}

		public int setfocussignno
		{
			set{ _setfocussignno=value;}
			get{return _setfocussignno;}
		}
		public int setstopreportflags
		{
			set{ _setstopreportflags=value;}
			get{return _setstopreportflags;}
		}
		public int paysconfig
		{
			set{ _paysconfig=value;}
			get{return _paysconfig;}
		}
		public int MustSendNums
		{
			set{ _MustSendNums=value;}
			get{return _MustSendNums;}
		}
		public int mobilemaxsend
		{
			set{ _mobilemaxsend=value;}
			get{return _mobilemaxsend;}
		}
		public int useAlarmTips
		{
			set{ _useAlarmTips=value;}
			get{return _useAlarmTips;}
		}
		/// <summary>
		/// The three keyword settings are single strings that this class never splits or parses, so
		/// any list format inside them is handled by the code that reads them.
		/// </summary>
		public string PriorityKeyword
		{
			set{ _priorityKeyword=value;}
			get{return _priorityKeyword;}
		}
		public string WhiteKeyword
		{
			set{ _whiteKeyword=value;}
			get{return _whiteKeyword;}
		}
		public string BlackKeyword
		{
			set{ _blackKeyword=value;}
			get{return _blackKeyword;}
		}
		/// <summary>
		/// Each forcing setting has a second variant ending in 2 further down, backed by its own
		/// field. Changing UseForceInterface, ForceLong or a per-type interface id therefore leaves
		/// the 2 counterparts untouched.
		/// </summary>
		public int UseForceInterface
		{
			set{ _useForceInterface=value;}
			get{return _useForceInterface;}
		}
		public int ForceInterfaceYD
		{
			set{ _forceInterfaceYD=value;}
			get{return _forceInterfaceYD;}
		}
		public int ForceInterfaceLT
		{
			set{ _forceInterfaceLT=value;}
			get{return _forceInterfaceLT;}
		}
		public int ForceInterfaceDX
		{
			set{ _forceInterfaceDX=value;}
			get{return _forceInterfaceDX;}
		}
		public int ForceLong
		{
			set{ _forceLong=value;}
			get{return _forceLong;}
		}
		public int MaxWhiteNum
		{
			set{ _maxWhiteNum=value;}
			get{return _maxWhiteNum;}
		}
		public int IsCollectTimesWhite
		{
			set{ _isCollectTimesWhite=value;}
			get{return _isCollectTimesWhite;}
		}
		public int TimesWhiteStartNum
		{
			set{ _timesWhiteStartNum=value;}
			get{return _timesWhiteStartNum;}
		}
		/// <summary>
		/// smslongs and ismms are ints with no range limits, so 0, negative and large values are
		/// all stored as given.
		/// </summary>
		public int smslongs
		{
			set{ _smslongs=value;}
			get{return _smslongs;}
		}
		public int ismms
		{
			set{ _ismms=value;}
			get{return _ismms;}
		}

		/// <summary>
		/// The fields from here on back properties declared above; C# allows a field to be declared
		/// after the member that uses it.
		/// </summary>
		private int _status;
		/// <summary>
		/// amtime and pmtime are nullable, so null stands for no time being set and is distinct
		/// from any real DateTime.
		/// </summary>
		private DateTime? _pmtime;
		private DateTime? _amtime;
		private int _auditType;
		private int _dfAuditType;
		private int _iscollectwhite;
		private int _isusewhite;
		private int _isAlarmSmsSendOnce;
		private int _ismms;
		private int _smslongs;
		private int _forceLong;
		private int _useForceInterface;
		private int _useForceInterface2;
		private int _forceLong2;
		private int _forceInterfaceYD2;
		private int _forceInterfaceLT2;
		private int _forceInterfaceDX2;
		private int _sendForceSignLocs;
		private int _sendForceSignAuto;
		private int _deletedright;
		private int _useAlarmTips;
		private int _MustSendNums;
		private int _paysconfig;
		private int _setstopreportflags;
		private int _setfocussignno;



		private string _rechargemessagetext;
		private string _containstextusedtext;
		private Dictionary<string, string> _containstextusedtextdic;
		private int _containstextsends;
		private int _rechargemessageigroup;
		private string _rechargemessagedates;
		private string _priorityKeyword;
		private string _whiteKeyword;
		private string _blackKeyword;
		private int _forceInterfaceYD;
		private int _forceInterfaceLT;
		private int _forceInterfaceDX;
		private int _maxWhiteNum;
		private int _isCollectTimesWhite;
		private int _timesWhiteStartNum;
		public int status
		{
			get{ return this._status; }
			set{ this._status = value; }
		}
		public int auditType
		{
			set{ _auditType=value;}
			get{return _auditType;}
		}
		public int dfAuditType
		{
			set{ _dfAuditType=value;}
			get{return _dfAuditType;}
		}
		public int iscollectwhite
		{
			set{ _iscollectwhite=value;}
			get{return _iscollectwhite;}
		}
		public int isusewhite
		{
			set{ _isusewhite=value;}
			get{return _isusewhite;}
		}
		public int isAlarmSmsSendOnce
		{
			set{ _isAlarmSmsSendOnce=value;}
			get{return _isAlarmSmsSendOnce;}
		}
		public DateTime? amtime
		{
			set{ _amtime=value;}
			get{return _amtime;}
		}
		public DateTime? pmtime
		{
			set{ _pmtime=value;}
			get{return _pmtime;}
		}
		public int UseForceInterface2
		{
			set{ _useForceInterface2=value;}
			get{return _useForceInterface2;}
		}
		public int ForceLong2
		{
			set{ _forceLong2=value;}
			get{return _forceLong2;}
		}
		public int ForceInterfaceYD2
		{
			set{ _forceInterfaceYD2=value;}
			get{return _forceInterfaceYD2;}
		}
		public int ForceInterfaceLT2
		{
			set{ _forceInterfaceLT2=value;}
			get{return _forceInterfaceLT2;}
		}
		public int ForceInterfaceDX2
		{
			set{ _forceInterfaceDX2=value;}
			get{return _forceInterfaceDX2;}
		}
		public int deletedright
		{
			set{ _deletedright=value;}
			get{return _deletedright;}
		}
		public int sendForceSignAuto
		{
			set{ _sendForceSignAuto=value;}
			get{return _sendForceSignAuto;}
		}
		public int sendForceSignLocs
		{
			set{ _sendForceSignLocs=value;}
			get{return _sendForceSignLocs;}
		}
		#endregion Model

	}
}
