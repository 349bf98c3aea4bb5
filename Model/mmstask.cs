/*
 * Describes one task record for a send job as serializable fields: ids, file paths, a mobile list,
 * counters, owner details and two timestamps. Every property only stores and returns its own
 * field, so nothing keeps the counters or paths consistent with each other.
 */
namespace Model
{
	using System;	
			
	[Serializable]
		public class mmstask
		{

			#region Model			
			private int _subtaskid;
			private int _dealflags;
			public int dealflags
			{
				set{ _dealflags=value;}
				get{return _dealflags;}
			}
			/// <summary>
			/// SubTaskID and TaskID are separate ints; nothing here checks that a subtask id
			/// belongs to the given task.
			/// </summary>
			public int SubTaskID
			{
				set{ _subtaskid=value;}
				get{return _subtaskid;}
			}
			private int _taskid;
			public int TaskID
			{
				set{ _taskid=value;}
				get{return _taskid;}
			}
			private string _interfaceName;
			public string InterfaceName
			{
				set{ _interfaceName=value;}
				get{return _interfaceName;}
			}
			private int _status;
			public int Status
			{
				set{ this._status=value;}
				get{return this._status;}
			}
			/// <summary>
			/// MMFilePath and NoFilePath each have a relative counterpart further down, and each
			/// pair is set independently, so changing one path does not update the other.
			/// </summary>
			private string _mmfilepath;
			
			public string MMFilePath
			{
				set{ _mmfilepath=value;}
				get{return _mmfilepath;}
			}
			private string _nofilepath;
			public string NoFilePath
			{
				set{ _nofilepath=value;}
				get{return _nofilepath;}
			}
			private string _mobiles;
			public string Mobiles
			{
				set{ _mobiles=value;}
				get{return _mobiles;}
			}
			private string _Remark;
			public string Remark
			{
				set{ _Remark=value;}
				get{return _Remark;}
			}
			/// <summary>
			/// TotalCount and CurrentIndex are plain ints with no bounds check, so nothing stops
			/// CurrentIndex from going past TotalCount or below zero.
			/// </summary>
			private int _totalcount;
			public int TotalCount
			{
				set{ _totalcount=value;}
				get{return _totalcount;}
			}
			private int _currentindex;
			public int CurrentIndex
			{
				set{ _currentindex=value;}
				get{return _currentindex;}
			}
			/// <summary>
			/// InterfaceId sits beside the InterfaceName string, and the two are not kept in step.
			/// </summary>
			private int _interfaceid;
			public int InterfaceId
			{
				set{ _interfaceid=value;}
				get{return _interfaceid;}
			}
			private int _priority;
			public int Priority
			{
				set{ _priority=value;}
				get{return _priority;}
			}
			private int _success;
			public int success
			{
				set{ _success=value;}
				get{return _success;}
			}
			private int _userid;
			public int UserId
			{
				set{ _userid=value;}
				get{return _userid;}
			}
            private string _company;   
            public string company
            {
                set{ _company=value;}
                get{return _company;}  
            }
            private string _realname;
            public string realname
            {
                set{ _realname=value;}
                get{return _realname;}  
            }
 
			private string _mmfilerelativepath;
			public string MMFileRelativePath
			{
				set{ _mmfilerelativepath=value;}
				get{return _mmfilerelativepath;}
			}
			private string _nofilerelativepath;
			public string NoFileRelativePath
			{
				set{ _nofilerelativepath=value;}
				get{return _nofilerelativepath;}
			}
			private string _taskname;
			public string TaskName
			{
				set{ _taskname=value;}
				get{return _taskname;}
			}
			/// <summary>
			/// IsLocked is a string rather than a bool or int, so the values it accepts depend on
			/// whoever writes it.
			/// </summary>
			private string _islocked;
			public string IsLocked
			{
				set{ _islocked=value;}
				get{return _islocked;}
			}
			/// <summary>
			/// Both DateTime fields are non-nullable, so an unset time reads DateTime.MinValue
			/// rather than null.
			/// </summary>
			private System.DateTime _createtime;            
            public System.DateTime createtime
			{
				set{ _createtime=value;}
				get{return _createtime;}
			}

			private System.DateTime _attime;
			public System.DateTime AtTime
			{
				set{ _attime=value;}
				get{return _attime;}
			}
			#endregion Model

	}
}
