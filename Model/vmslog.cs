/*
 * Records one log entry as serializable fields: ids, a task name, two numbers, a status, four
 * timestamps, two integer durations, a deduction flag and two error codes. Nothing here derives
 * one field from another.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class vmslog
		{

			#region Model
			private int _id;
			public int ID
			{
				set{ _id=value;}
				get{return _id;}
			}
			private int _weekindex;
			/// <summary>
			/// The property is spelled WeeKIndex with a capital K, so any name-based mapping must
			/// use that exact spelling.
			/// </summary>
			public int WeeKIndex
			{
				set{ _weekindex=value;}
				get{return _weekindex;}
			}
			private int _userid;
			public int UserID
			{
				set{ _userid=value;}
				get{return _userid;}
			}
			private int _interfaceid;
			public int InterfaceID
			{
				set{ _interfaceid=value;}
				get{return _interfaceid;}
			}
			private string _taskname;
			public string TaskName
			{
				set{ _taskname=value;}
				get{return _taskname;}
			}
			private string _mobile;
			public string Mobile
			{
				set{ _mobile=value;}
				get{return _mobile;}
			}
			/// <summary>
			/// CallingMobile sits beside Mobile; the two numbers are stored separately and never
			/// checked against each other.
			/// </summary>
			private string _callingmobile;
			public string CallingMobile
			{
				set{ _callingmobile=value;}
				get{return _callingmobile;}
			}
			private int _taskid;
			public int TaskID
			{
				set{ _taskid=value;}
				get{return _taskid;}
			}
			private int _status;
			public int Status
			{
				set{ _status=value;}
				get{return _status;}
			}
			/// <summary>
			/// All four DateTime fields are non-nullable, so an unset time reads DateTime.MinValue,
			/// and code that computes a span from them must check for that first.
			/// </summary>
			private System.DateTime _starttime;
			public System.DateTime StartTime
			{
				set{ _starttime=value;}
				get{return _starttime;}
			}
			private System.DateTime _endtime;
			public System.DateTime EndTime
			{
				set{ _endtime=value;}
				get{return _endtime;}
			}
			/// <summary>
			/// Calltime and FeeTime are stored ints, not computed from StartTime and EndTime, so
			/// they can disagree with the timestamps.
			/// </summary>
			private int _calltime;
			public int Calltime
			{
				set{ _calltime=value;}
				get{return _calltime;}
			}
			private int _feetime;
			public int FeeTime
			{
				set{ _feetime=value;}
				get{return _feetime;}
			}
			private int _deductflag;
			public int Deductflag
			{
				set{ _deductflag=value;}
				get{return _deductflag;}
			}
			private System.DateTime _submittime;
			public System.DateTime SubmitTime
			{
				set{ _submittime=value;}
				get{return _submittime;}
			}
			/// <summary>
			/// SubmitErrorCode and ReportErrorCode are separate strings that start null and are set
			/// independently.
			/// </summary>
			private string _submiterrorcode;
			public string SubmitErrorCode
			{
				set{ _submiterrorcode=value;}
				get{return _submiterrorcode;}
			}
			private System.DateTime _reporttime;
			public System.DateTime ReportTime
			{
				set{ _reporttime=value;}
				get{return _reporttime;}
			}
			private string _reporterrorcode;
			public string ReportErrorCode
			{
				set{ _reporterrorcode=value;}
				get{return _reporterrorcode;}
			}
			#endregion Model

	}
}
