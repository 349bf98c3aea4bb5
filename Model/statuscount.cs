/*
 * Serializable record of per-task status counts, stored alongside the task name, owner id,
 * company, real name, creation time and total.
 */
using System;
namespace Model
{
	/// <summary>
	/// statuscount:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class statuscount
	{
		public statuscount()
		{}
		#region Model
		private int _taskid;
		private string _taskname;
		/// <summary>
		/// The four outcome counts are nullable, so null marks a count that was never filled and
		/// differs from 0. C# lifted arithmetic also propagates null: for example, success 5 plus
		/// sendfail null gives null, not 5.
		/// </summary>
		private int? _acceptfail;
		private int? _noknow;
		private int? _success;
		private int? _sendfail;
		private int _status;
		private int _userid;
		private string _company;
		private string _realname;
		private DateTime _createtime;
		/// <summary>
		/// TotalCount is a plain int with no link to the four counts, so their sum can differ from
		/// it.
		/// </summary>
		private int _totalcount;
		public int TaskID
		{
			set{ _taskid=value;}
			get{return _taskid;}
		}
		public string TaskName
		{
			set{ _taskname=value;}
			get{return _taskname;}
		}
		public int? acceptfail
		{
			set{ _acceptfail=value;}
			get{return _acceptfail;}
		}
		public int? noknow
		{
			set{ _noknow=value;}
			get{return _noknow;}
		}
		public int? success
		{
			set{ _success=value;}
			get{return _success;}
		}
		public int? sendfail
		{
			set{ _sendfail=value;}
			get{return _sendfail;}
		}
		public int Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		public int UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public string company
		{
			set{ _company=value;}
			get{return _company;}
		}
		public string realname
		{
			set{ _realname=value;}
			get{return _realname;}
		}
		public DateTime CreateTime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		public int TotalCount
		{
			set{ _totalcount=value;}
			get{return _totalcount;}
		}
		#endregion Model

	}
}
