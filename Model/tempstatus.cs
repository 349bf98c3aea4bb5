/*
 * Holds one status report line as serializable fields: ids, a mobile number, an error code, a
 * report time, a status int and an extension string.
 */
namespace Model
{
	using System;	
			
        [Serializable]
		public class tempstatus
		{

			#region Model
            private int _id;
            public int id
			{
				set{ _id=value;}
				get{return _id;}
			}
            private int _interfaceid;
            public int interfaceid
            {
                set { _interfaceid = value; }
                get { return _interfaceid; }
            }
            /// <summary>
            /// ErrorCode is text, so codes are compared as strings rather than as numbers.
            /// </summary>
            private string _ErrorCode;
            public string ErrorCode
            {
                set { _ErrorCode = value; }
                get { return _ErrorCode; }
            }
			private string _mobile;
			
			public string mobile
			{
				set{ _mobile=value;}
				get{return _mobile;}
			}
			private int _userid;
			public int userid
			{
				set{ _userid=value;}
				get{return _userid;}
			}
			private int _taskid;
			public int taskid
			{
				set{ _taskid=value;}
				get{return _taskid;}
			}
			/// <summary>
			/// ReportTime is a non-nullable DateTime, so a report with no time reads
			/// DateTime.MinValue.
			/// </summary>
			private System.DateTime _ReportTime;
			public System.DateTime ReportTime
			{
				set{ _ReportTime=value;}
				get{return _ReportTime;}
			}
			/// <summary>
			/// The field _st backs the property status, which breaks the naming pattern the other
			/// fields follow.
			/// </summary>
			private int _st;
			public int status
			{
				set{ _st=value;}
				get{return _st;}
			}
            private string _Extno;
            public string Extno
            {
                set { _Extno = value; }
                get { return _Extno; }
            }
			#endregion Model

	}
}
