/*
 * Holds one student record whose properties each read and write a private field, with no checks.
 * All values except id, userid and createtime are strings, so amounts such as stallmoneys,
 * stremains and stnremains are neither computed nor checked here. Unlike the similarly shaped
 * record that sets default rates, this class gives no field an initial value.
 */
using System;
namespace Model {
	/// <summary>
	/// 实体类TblExScstudentsign 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExScstudentsign {
		/// <summary>
		/// The empty constructor leaves every string null, id and userid at 0, and createtime at
		/// DateTime.MinValue.
		/// </summary>
		public TblExScstudentsign() { }
		#region Model
		private int _id;
		private string _sttype;
		private string _stname;
		private string _styears;
		private string _stnos;
		private string _stteacher;
		private string _stchats;
		private string _stallmoneys;
		private string _stunits;
		private string _stclass;
		private string _stremains;
		/// <summary>
		/// _streclass is a plain string like _stclass, with no link between them.
		/// </summary>
		private string _streclass;
		private string _stschools;
		private string _descs;
		private string _stsigntime;
		/// <summary>
		/// _stnremains is independent of _stremains; setting one never changes the other.
		/// </summary>
		private string _stnremains;
		private int _userid;
		private DateTime _createtime;
		public int id {
			set { _id = value; }
			get { return _id; }
		}
		public string sttype {
			set { _sttype = value; }
			get { return _sttype; }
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
		public string stteacher {
			set { _stteacher = value; }
			get { return _stteacher; }
		}
		public string stchats {
			set { _stchats = value; }
			get { return _stchats; }
		}
		public string stallmoneys {
			set { _stallmoneys = value; }
			get { return _stallmoneys; }
		}
		public string stunits {
			set { _stunits = value; }
			get { return _stunits; }
		}
		public string stclass {
			set { _stclass = value; }
			get { return _stclass; }
		}
		public string stremains {
			set { _stremains = value; }
			get { return _stremains; }
		}
		public string streclass {
			set { _streclass = value; }
			get { return _streclass; }
		}
		public string stschools {
			set { _stschools = value; }
			get { return _stschools; }
		}
		public string descs {
			set { _descs = value; }
			get { return _descs; }
		}
		public string stsigntime {
			set { _stsigntime = value; }
			get { return _stsigntime; }
		}
		public string stnremains {
			set { _stnremains = value; }
			get { return _stnremains; }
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
