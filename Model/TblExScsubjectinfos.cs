/*
 * Holds one subject record as a mutable object whose properties each read and write a private
 * field without checks. stsubjno is a string, so a number such as "007" keeps its leading zeros.
 * createtime reads DateTime.MinValue until it is set.
 */
using System;
namespace Model {
	/// <summary>
	/// 实体类TblExScsubjectinfos 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExScsubjectinfos {
		public TblExScsubjectinfos() { }
		#region Model
		private int _id;
		private string _stsubjno;
		private string _stsubject;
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
		public string stsubjno {
			set { _stsubjno = value; }
			get { return _stsubjno; }
		}
		public string stsubject {
			set { _stsubject = value; }
			get { return _stsubject; }
		}
		public string descs {
			set { _descs = value; }
			get { return _descs; }
		}
		/// <summary>
		/// userid is a plain int and reads 0 when never assigned.
		/// </summary>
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
