/*
 * Holds one calling-number record as serializable fields with no logic: an id, the number, a
 * status, a creation time, a user id and an interface id.
 */
namespace Model
{
	using System;	
			
		[Serializable]
		public class vmscallingmobile
		{

			#region Model
			private int _id;
			public int ID
			{
				set{ _id=value;}
				get{return _id;}
			}
			private string _callingmobile;
			public string CallingMobile
			{
				set{ _callingmobile=value;}
				get{return _callingmobile;}
			}
			/// <summary>
			/// status is a plain int, and nothing here limits its values.
			/// </summary>
			private int _status;
			public int status
			{
				set{ _status=value;}
				get{return _status;}
			}
			/// <summary>
			/// CreateTime reads DateTime.MinValue until set, because the field is not nullable.
			/// </summary>
			private System.DateTime _createtime;
			public System.DateTime CreateTime
			{
				set{ _createtime=value;}
				get{return _createtime;}
			}
			private int _userid;
			public int UserID
			{
				set{ _userid=value;}
				get{return _userid;}
			}
			private int _interfaceid;
			public int interfaceid
			{
				set{ _interfaceid=value;}
				get{return _interfaceid;}
			}
			#endregion Model

	}
}
