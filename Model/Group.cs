/*
 * Holds one group record as plain settable fields with no logic, and is marked serializable so a
 * whole instance can be passed through .NET serialization.
 */
namespace Model
{
using System;	
		
	[Serializable]
	public class Group
	{
		
		private int _groupid;
		private string _groupname;
		/// <summary>
		/// This field is nullable, so an unset user id reads null, while groupid reads 0 until it
		/// is set.
		/// </summary>
		private int? _userid;
		public Group()
		{}
		public int groupid
		{
			set{ _groupid=value;}
			get{return _groupid;}
		}
		public string groupname
		{
			set{ _groupname=value;}
			get{return _groupname;}
		}
		public int? userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public string groupgreet { get; set; }
		public int codees { get; set; }
		public int parentscodees { get; set; }
		public int levels { get; set; }
	}
}
