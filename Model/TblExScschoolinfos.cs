/*
 * Holds one school record as a mutable object whose properties each read and write a private field
 * with no checks. stsigntime is a string rather than a DateTime, so its format is not enforced.
 * createtime is a DateTime that reads DateTime.MinValue until it is set.
 */
using System;
namespace Model {
	/// <summary>
	/// 实体类TblExScschoolinfos 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExScschoolinfos {
		public TblExScschoolinfos() { }
		#region Model
		private int _id;
		private string _scname;
		private string _scnos;
		private string _scdesc;
		private DateTime _createtime;
		private int _userid;
		private string _stschools;
		private string _stsigntime;
		public string stschools {
			set { _stschools = value; }
			get { return _stschools; }
		}
		public string stsigntime {
			set { _stsigntime = value; }
			get { return _stsigntime; }
		}
		/// <summary>
		/// userid and id are ints and read 0 on a new instance.
		/// </summary>
		public int userid {
			set { _userid = value; }
			get { return _userid; }
		}
		public int id {
			set { _id = value; }
			get { return _id; }
		}
		public string scname {
			set { _scname = value; }
			get { return _scname; }
		}
		public string scnos {
			set { _scnos = value; }
			get { return _scnos; }
		}
		/// <summary>
		/// 学校简介
		/// </summary>
		public string scdesc {
			set { _scdesc = value; }
			get { return _scdesc; }
		}
		public DateTime createtime {
			set { _createtime = value; }
			get { return _createtime; }
		}
		#endregion Model
	}
}
