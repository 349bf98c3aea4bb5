/*
 * Holds one statistics row for a task: user, channel and task ids, a calling number, two time
 * counts, a stat time, success and fail counts, a total and two deduction counts, each stored with
 * no checks.
 */
using System;
using System.Dynamic;
namespace Model
{
	/// <summary>
	/// vmstaskstat:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class vmstaskstat
	{
		public vmstaskstat()
		{}
		#region Model
		private int _id;
		private int _userid;
		private int _interfaceid;
		private int _taskid;
		private string _callingmobile;
		private int _calltime;
		private int _feetime;
		private DateTime _stattime;
		/// <summary>
		/// Success, Fails and Totalcount are set independently, so nothing here keeps Totalcount
		/// equal to Success plus Fails; for example, 8 and 2 with a Totalcount of 12 is accepted.
		/// </summary>
		private int _success;
		private int _fails;
		private int _totalcount;
		/// <summary>
		/// Deductcount and Deducttime are likewise stored as given, not computed from Totalcount or
		/// FeeTime.
		/// </summary>
		private int _deductcount;
		private int _deducttime;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public int UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public int InterfaceID
		{
			set{ _interfaceid=value;}
			get{return _interfaceid;}
		}
		public int TaskID
		{
			set{ _taskid=value;}
			get{return _taskid;}
		}
		public string CallingMobile
		{
			set{ _callingmobile=value;}
			get{return _callingmobile;}
		}
		public int CallTime
		{
			set{ _calltime=value;}
			get{return _calltime;}
		}
		public int FeeTime
		{
			set{ _feetime=value;}
			get{return _feetime;}
		}
		public DateTime StatTime
		{
			set{ _stattime=value;}
			get{return _stattime;}
		}
		public int Success
		{
			set{ _success=value;}
			get{return _success;}
		}
		public int Fails
		{
			set{ _fails=value;}
			get{return _fails;}
		}
		public int Totalcount
		{
			set{ _totalcount=value;}
			get{return _totalcount;}
		}
		public int Deductcount
		{
			set{ _deductcount=value;}
			get{return _deductcount;}
		}
		public int Deducttime
		{
			set{ _deducttime=value;}
			get{return _deducttime;}
		}
		#endregion Model

	}
}
