/*
 * Plain serializable data holder with an int id and ctype plus six string fields. Each field sits
 * behind a get/set property that stores and returns the value unchanged, with no validation and no
 * defaults beyond the language's zero and null.
 */
using System;
namespace Model
{
	/// <summary>
	/// TblExconfigParams:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExconfigParams
	{
		public TblExconfigParams()
		{}
		#region Model
		/// <summary>
		/// The constructor body is empty, so on a new instance these fields read 0 or null until a
		/// caller assigns them.
		/// </summary>
		private int _id;
		private int _ctype;
		private string _ydmobile;
		private string _ltmobile;
		private string _dxmobile;
		private string _dxltmobile;
		private string _mobiles;
		private string _telephones;

		public string telephones
		{
			get{ return _telephones; }
			set{ _telephones = value; }
		}

		public string mobiles
		{
			get{ return _mobiles; }
			set{ _mobiles = value; }
		}


		public string dxltmobile
		{
			set{ _dxltmobile=value;}
			get{return _dxltmobile;}
		}
		public string dxmobile
		{
			set{ _dxmobile=value;}
			get{return _dxmobile;}
		}
		public string ltmobile
		{
			set{ _ltmobile=value;}
			get{return _ltmobile;}
		}
		public string ydmobile
		{
			set{ _ydmobile=value;}
			get{return _ydmobile;}
		}
		public int ctype
		{
			set{ _ctype=value;}
			get{return _ctype;}
		}
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		#endregion Model

	}
}
