using System;
namespace Model {
	/// <summary>
	/// 实体类TblGroupstreet 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblGroupstreet {
		/// <summary>
		/// Empty constructor; every field keeps its type default until set, so an unset levels or
		/// codees reads as 0.
		/// </summary>
		public TblGroupstreet() { }
	    #region Model
		/// <summary>
		/// Per the description below, only 2 to 5 are meaningful; nothing here rejects other
		/// values.
		/// </summary>
		private int _levels;
		/// <summary>
		/// 级别:2为省级,3为市级,4为区级(镇级),5为社区级，村级
		/// </summary>
		public int levels {
			set{ _levels=value;}
			get{return _levels;}
		}
		/// <summary>
		/// Holds the codees value of the parent node. Both are plain ints with no link enforced in
		/// this class.
		/// </summary>
		private int _parentscodees;
		/// <summary>
		/// 父节点
		/// </summary>
		public int parentscodees {
			set{ _parentscodees=value;}
			get{return _parentscodees;}
		}
		private int _codees;
		/// <summary>
		/// 编号
		/// </summary>
		public int codees {
			set{ _codees=value;}
			get{return _codees;}
		}
		/// <summary>
		/// 组编号
		/// </summary>
		private int _groupid;
		/// <summary>
		/// The summary above sits on the private field, not on this property, so IntelliSense will
		/// not show it here.
		/// </summary>
		public int groupid {
			set{ _groupid=value;}
			get{return _groupid;}
		}
		/// <summary>
		/// 组名称
		/// </summary>
		private string _groupname;
		public string groupname {
			set{ _groupname=value;}
			get{return _groupname;}
		}
		/// <summary>
		/// 街道用户
		/// </summary>
		private int? _userid;
		/// <summary>
		/// Nullable, so a group can exist with no street user assigned; read with HasValue before
		/// use.
		/// </summary>
		public int? userid {
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 标识符号
		/// </summary>
		private string _groupgreet;
		public string groupgreet {
			set{ _groupgreet=value;}
			get{return _groupgreet;}
		}
		#endregion Model

	}
}
