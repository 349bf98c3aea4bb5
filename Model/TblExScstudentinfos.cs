/*
 * Holds one student record as a mutable object; each property reads and writes its own private
 * field with no validation. Everything except id, userid and createtime is a string. stremains is
 * therefore text that callers must parse before arithmetic, and stsigntime has no enforced date
 * format. createtime reads DateTime.MinValue until it is set.
 */
using System;
namespace Model {
	/// <summary>
	/// 实体类TblExScstudentinfos 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExScstudentinfos {
		/// <summary>
		/// The empty constructor leaves strings null and ints 0.
		/// </summary>
		public TblExScstudentinfos() { }
		#region Model
		private int _id;
		private string _stname;
		private string _styears;
		private string _stnos;
		private string _stremains;
		private string _descs;
		private int _userid;
		private DateTime _createtime;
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
		public int id {
			set { _id = value; }
			get { return _id; }
		}
		public string stname {
			set { _stname = value; }
			get { return _stname; }
		}
		public string styears {
			set { _styears = value; }
			get { return _styears; }
		}
		public string stnos {
			set { _stnos = value; }
			get { return _stnos; }
		}
		/// <summary>
		/// 余额
		/// </summary>
		public string stremains {
			set { _stremains = value; }
			get { return _stremains; }
		}
		/// <summary>
		/// 退休原因
		/// </summary>
		public string descs {
			set { _descs = value; }
			get { return _descs; }
		}
		public int userid {
			set { _userid = value; }
			get { return _userid; }
		}
		public DateTime createtime {
			set { _createtime = value; }
			get { return _createtime; }
		}
		#endregion Model
	}
}
