/*
 * Holds one household entry as a plain mutable object: every property reads and writes its own
 * private backing field, with no validation, conversion or link between properties. Most values
 * are strings, including the category-style fields and the phone and card numbers, so their format
 * is whatever the caller stores. The Serializable attribute lets the runtime serialize all the
 * private fields. That includes groupname, which is declared apart from the main field block.
 */
using System;
namespace Model {
	/// <summary>
	/// 实体类TblClientstreet 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]

	public class TblClientstreet {
		/// <summary>
		/// The empty constructor leaves every string null, every int 0 and createtime at
		/// DateTime.MinValue. No property supplies a fallback, so callers must assign whatever they
		/// need.
		/// </summary>
		public TblClientstreet() { }
		#region Model
		/// <summary>
		/// groupname is independent of groupid: setting one never changes the other, so code that
		/// shows a group name has to set both together.
		/// </summary>
		private string _groupname;
		public string groupname {
			get { return _groupname; }
			set { _groupname = value; }
		}
		/// <summary>
		/// id, userid and groupid are value-type ints, so an unset one reads as 0 rather than null
		/// and cannot be told apart from a stored 0.
		/// </summary>
		private int _id;
		private int _userid;
		private int _groupid;
		/// <summary>
		/// familyid is a string even though id and groupid are ints, so ordering on it is text
		/// ordering unless the caller parses it. For example, "10" sorts before "9" in an ordinal
		/// comparison.
		/// </summary>
		private string _familyid;
		private string _familyaddr;
		private string _familycalls;
		private string _familylives;
		private string _familymoney;
		/// <summary>
		/// familyspecial and familycitizens, like the other category-style fields, accept any
		/// string; nothing here restricts them to a fixed set of values.
		/// </summary>
		private string _familyspecial;
		private string _familycitizens;
		private string _familychildbearing;
		private string _familyalone;
		private string _familyfront;
		private string _familyhostname;
		private string _familyhostnos;
		private string _familymobiles;
		private string _familynames;
		private string _familyanothernames;
		private string _familysexs;
		private string _familyhousehold;
		/// <summary>
		/// The card number and the mobile fields are plain strings, so leading zeros and separators
		/// are kept exactly as stored.
		/// </summary>
		private string _familycardnos;
		private string _familymobiles1;
		private string _familymobiles2;
		private string _familypolitics;
		private string _familyretire;
		private string _familyhealth;
		private string _familyemployment;
		private string _familycontacts;
		/// <summary>
		/// The eight familyremark fields have identical behaviour; nothing in this class gives one
		/// a meaning the others lack.
		/// </summary>
		private string _familyremark1;
		private string _familyremark2;
		private string _familyremark3;
		private string _familyremark4;
		private string _familyremark5;
		private string _familyremark6;
		private string _familyremark7;
		private string _familyremark8;
		/// <summary>
		/// _createtime is a non-nullable DateTime, so an entry built with the empty constructor
		/// reports DateTime.MinValue until a time is assigned.
		/// </summary>
		private DateTime _createtime;
		private string _qq;
		/// <summary>
		/// _birthday is stored as a string rather than a DateTime, so no date parsing or range
		/// check happens on assignment. An empty or malformed value is accepted.
		/// </summary>
		private string _birthday;
		private string _email;
		private string _post;
		private string _remark;
		/// <summary>
		/// 主键ID,自动填充
		/// </summary>
		public int id {
			set { _id = value; }
			get { return _id; }
		}
		/// <summary>
		/// 街道办事处用户编号
		/// </summary>
		public int userid {
			set { _userid = value; }
			get { return _userid; }
		}
		/// <summary>
		/// 家庭编号从1开始
		/// </summary>
		public int groupid {
			set { _groupid = value; }
			get { return _groupid; }
		}
		/// <summary>
		/// 商户编号
		/// </summary>
		public string familyid {
			set { _familyid = value; }
			get { return _familyid; }
		}
		/// <summary>
		/// 地址
		/// </summary>
		public string familyaddr {
			set { _familyaddr = value; }
			get { return _familyaddr; }
		}
		/// <summary>
		/// 与申请人关系
		/// </summary>
		public string familycalls {
			set { _familycalls = value; }
			get { return _familycalls; }
		}
		/// <summary>
		/// 常住 、暂住、流动
		/// </summary>
		public string familylives {
			set { _familylives = value; }
			get { return _familylives; }
		}
		/// <summary>
		/// 保障家庭、低保边缘家庭、低收入家庭、家庭经济状况困难
		/// </summary>
		public string familymoney {
			set { _familymoney = value; }
			get { return _familymoney; }
		}
		/// <summary>
		/// A string property that was never set returns null, so callers that invoke string methods
		/// on it must check for null first.
		/// </summary>
		public string familyspecial {
			set { _familyspecial = value; }
			get { return _familyspecial; }
		}
		public string familycitizens {
			set { _familycitizens = value; }
			get { return _familycitizens; }
		}
		/// <summary>
		/// 孕妇、产妇新生儿
		/// </summary>
		public string familychildbearing {
			set { _familychildbearing = value; }
			get { return _familychildbearing; }
		}
		/// <summary>
		/// 单亲、孤老、寡居
		/// </summary>
		public string familyalone {
			set { _familyalone = value; }
			get { return _familyalone; }
		}
		/// <summary>
		/// 本市(含住址)外省市进入本市250人以下的家庭
		/// </summary>
		public string familyfront {
			set { _familyfront = value; }
			get { return _familyfront; }
		}
		public string familyhostname {
			set { _familyhostname = value; }
			get { return _familyhostname; }
		}
		public string familyhostnos {
			set { _familyhostnos = value; }
			get { return _familyhostnos; }
		}
		public string familymobiles {
			set { _familymobiles = value; }
			get { return _familymobiles; }
		}
		/// <summary>
		/// 申请人、其它家庭成员
		/// </summary>
		public string familynames {
			set { _familynames = value; }
			get { return _familynames; }
		}
		/// <summary>
		/// 普通家庭、残疾人、精神病人、重病患者、在押人员、临终家庭
		/// </summary>
		public string familyanothernames {
			set { _familyanothernames = value; }
			get { return _familyanothernames; }
		}
		public string familysexs {
			set { _familysexs = value; }
			get { return _familysexs; }
		}
		public string familyhousehold {
			set { _familyhousehold = value; }
			get { return _familyhousehold; }
		}
		public string familycardnos {
			set { _familycardnos = value; }
			get { return _familycardnos; }
		}
		public string familymobiles1 {
			set { _familymobiles1 = value; }
			get { return _familymobiles1; }
		}
		/// <summary>
		/// 常用联系人
		/// </summary>
		public string familymobiles2 {
			set { _familymobiles2 = value; }
			get { return _familymobiles2; }
		}
		public string familypolitics {
			set { _familypolitics = value; }
			get { return _familypolitics; }
		}
		public string familyretire {
			set { _familyretire = value; }
			get { return _familyretire; }
		}
		/// <summary>
		/// 非慢性病、慢性病、大病医疗
		/// </summary>
		public string familyhealth {
			set { _familyhealth = value; }
			get { return _familyhealth; }
		}
		/// <summary>
		/// 有正当、灵活、无业
		/// </summary>
		public string familyemployment {
			set { _familyemployment = value; }
			get { return _familyemployment; }
		}
		public string familycontacts {
			set { _familycontacts = value; }
			get { return _familycontacts; }
		}
		public string familyremark1 {
			set { _familyremark1 = value; }
			get { return _familyremark1; }
		}
		public string familyremark2 {
			set { _familyremark2 = value; }
			get { return _familyremark2; }
		}
		public string familyremark3 {
			set { _familyremark3 = value; }
			get { return _familyremark3; }
		}
		public string familyremark4 {
			set { _familyremark4 = value; }
			get { return _familyremark4; }
		}
		public string familyremark5 {
			set { _familyremark5 = value; }
			get { return _familyremark5; }
		}
		public string familyremark6 {
			set { _familyremark6 = value; }
			get { return _familyremark6; }
		}
		public string familyremark7 {
			set { _familyremark7 = value; }
			get { return _familyremark7; }
		}
		public string familyremark8 {
			set { _familyremark8 = value; }
			get { return _familyremark8; }
		}
		/// <summary>
		/// 创建的时间
		/// </summary>
		public DateTime createtime {
			set { _createtime = value; }
			get { return _createtime; }
		}
		/// <summary>
		/// qq
		/// </summary>
		public string qq {
			// qq, email and post are free strings with no format check; a number or address is
			// stored exactly as given.
			set { _qq = value; }
			get { return _qq; }
		}
		/// <summary>
		/// birthday
		/// </summary>
		public string birthday {
			set { _birthday = value; }
			get { return _birthday; }
		}
		/// <summary>
		/// email
		/// </summary>
		public string email {
			set { _email = value; }
			get { return _email; }
		}
		/// <summary>
		/// post
		/// </summary>
		public string post {
			set { _post = value; }
			get { return _post; }
		}
		/// <summary>
		/// remark
		/// </summary>
		public string remark {
			// remark is separate from the eight familyremark slots; setting it never touches them.
			set { _remark = value; }
			get { return _remark; }
		}
		#endregion Model
	}
}
