/*
 * Holds one task record as a mutable, serializable object whose public properties read and write
 * their private fields directly, with no validation or side effects, so its values are only as
 * consistent as the code that sets them.
 */
using System;

namespace Model
{
	/// <summary>
	/// Runtime serialization works on the private fields, so renaming or retyping a field changes
	/// the serialized form and can stop earlier stored data from being read back.
	/// </summary>
	[Serializable]
	public class task
	{
		private int _taskid;
		public int PhoneType
		{
			get { return this._phoneType; }
			set { this._phoneType = value; }
		}

		public int dealflags
		{
			get { return _dealflags; }
			set { _dealflags = value; }
		}
		public int Islocked
		{
			get{return _islocked;}
			set{_islocked=value;}
		}
		public string mobiles
		{
			get{return _mobiles;}
			set{_mobiles=value;}
		}
		public string ExtNo
		{
			get{return _extNo;}
			set{_extNo=value;}
		}
		private int _interfaceid;
		private int _userid;
		private string _taskname;
		private string _msgcontent;
		private int _msgcount;
		private string _remark;
		private int _status;
		private int _parenttaskid;
		/// <summary>
		/// Start time is kept as a string, so its format is not checked here and callers must parse
		/// it themselves.
		/// </summary>
		private string _starttime;
		private string _errormsg;
		/// <summary>
		/// Nullable so that an unset result stays null and distinct from a stored 0.
		/// </summary>
		private int? _success;
		private int _iscall = 0;
		private string _filepath;
		private string _absolutepath;
		private int _priority = 0;
		private int _num = 0;
		/// <summary>
		/// Unlike success, this cannot be null and holds DateTime.MinValue until assigned.
		/// </summary>
		private DateTime _createtime;
		private int _islocked;
		private int _dealflags;
		private string _mobiles;
		private string _extNo;
		private int _phoneType;



        private int _CurrentIndex;
        public int CurrentIndex
        {
            get { return this._CurrentIndex; }
            set { this._CurrentIndex = value; }
        }
		/// <summary>
		/// Leaves every field at its default: strings null, ints 0 (the explicit 0 initializers
		/// change nothing), success null and createTime DateTime.MinValue.
		/// </summary>
		public task()
		{}
		public int taskID
		{
			set{ _taskid=value;}
			get{return _taskid;}
		}
		public int priority
		{
			set{ _priority=value;}
			get{return _priority;}
		}
		public int iscall
		{
			set{ _iscall=value;}
			get{return _iscall;}
		}
		public int parenttaskid
		{
			set{ _parenttaskid=value;}
			get{return _parenttaskid;}
		}
		public int interfaceID
		{
			set{ _interfaceid=value;}
			get{return _interfaceid;}
		}
		public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public int num
		{
			set{ _num=value;}
			get{return _num;}
		}
		public string absolutepath
		{
			set{ _absolutepath=value;}
			get{return _absolutepath;}
		}
		public string filepath
		{
			set{ _filepath=value;}
			get{return _filepath;}
		}
		public string taskName
		{
			set{ _taskname=value;}
			get{return _taskname;}
		}
		public string msgContent
		{
			set{ _msgcontent=value;}
			get{return _msgcontent;}
		}
		public int msgCount
		{
			set{ _msgcount=value;}
			get{return _msgcount;}
		}
		public string remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public int status
		{
			set{ this._status=value;}
			get{return _status;}
		}
		public string startTime
		{
			set{ _starttime=value;}
			get{return _starttime;}
		}
		public string errorMsg
		{
			set{ _errormsg=value;}
			get{return _errormsg;}
		}
		public int? success
		{
			set{ _success=value;}
			get{return _success;}
		}
		public DateTime createTime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
	}
}
