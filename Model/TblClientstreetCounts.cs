/*
 * Holds one household entry alongside numbered int properties: many of the text category
 * properties are paired with one or more ints suffixed 1, 2, 3 and so on, and clientnums and
 * groupname sit beside them. Every property is a plain get/set over its own field. Nothing in the
 * class computes, updates or checks the numbered ints, so they stay at their initial 0 until a
 * caller assigns them. The class is Serializable, so all private fields, the numbered ints
 * included, travel with a serialized instance.
 */
using System;
namespace Model
{
	/// <summary>
	/// 实体类TblClientstreetCounts 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblClientstreetCounts
	{
		/// <summary>
		/// The empty constructor relies on the field initializers. The numbered ints start at 0,
		/// groupname at the empty string, the other strings at null and createtime at
		/// DateTime.MinValue.
		/// </summary>
		public TblClientstreetCounts()
		{}
		#region Model
        /// <summary>
        /// _clientnums has no initializer but, as an int, still starts at 0. Nothing in the class
        /// derives it from the other fields, so it is only as accurate as the value assigned to it.
        /// </summary>
        private int _clientnums;
         public int clientnums
         {
             set { _clientnums = value; }
             get { return _clientnums; }
         }
        /// <summary>
        /// _groupname starts as "" rather than null, unlike groupname on the household entry class.
        /// String operations on an unassigned instance therefore do not throw a
        /// NullReferenceException.
        /// </summary>
        private string _groupname="";
        public string groupname
        {
            set { _groupname = value; }
            get { return _groupname; }
        }
   
		///<summary>
		///主键ID,自动填充
		///</summary>
		private int _id;
		/// <summary>
		/// id, userid and groupid are plain ints with no uniqueness or range check, and a new
		/// instance reports 0 for each.
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		///<summary>
		///街道办事处用户编号
		///</summary>
		private int _userid;
		public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		///<summary>
		///家庭编号从1开始
		///</summary>
		private int _groupid;
		public int groupid
		{
			set{ _groupid=value;}
			get{return _groupid;}
		}
		///<summary>
		///其它区用于统计生成报表的字段
		///</summary>
		private string _familyid;
		public string familyid
		{
			set{ _familyid=value;}
			get{return _familyid;}
		}private int _familyid1=0;
        /// <summary>
        /// familyid1 is an int kept beside the string familyid. Assigning one does not touch the
        /// other, so any relation between the text and the number is up to the caller.
        /// </summary>
        public int familyid1
		{
            set { _familyid1 = value; }
            get { return _familyid1; }
		}
		private string _familyaddr;
		/// <summary>
		/// familyaddr and familycalls have no numbered int companions in this class.
		/// </summary>
		public string familyaddr
		{
			set{ _familyaddr=value;}
			get{return _familyaddr;}
		}
		private string _familycalls;
		public string familycalls
		{
			set{ _familycalls=value;}
			get{return _familycalls;}
		}
		///<summary>
		///常住 、暂住、流动
		///</summary>
		private string _familylives;
		public string familylives
		{
			set{ _familylives=value;}
			get{return _familylives;}
		}private int _familylives1=0;
        /// <summary>
        /// familylives1 and familylives2 are two independent ints. Setting familylives does not
        /// change them, and they are not checked against each other: for example, 3 and 5 are
        /// simply stored as given.
        /// </summary>
        public int familylives1
        {
            set { _familylives1 = value; }
            get { return _familylives1; }
        }
        private int _familylives2 = 0;
        public int familylives2
        {
            set { _familylives2 = value; }
            get { return _familylives2; }
        }
        ///<summary>
		///保障家庭、低保边缘家庭、低收入家庭、家庭经济状况困难
		///</summary>
		private string _familymoney;
		public string familymoney
		{
			set{ _familymoney=value;}
			get{return _familymoney;}
		}
        /// <summary>
        /// familymoney has three numbered ints, familymoney1 to familymoney3, all starting at 0 and
        /// accepting any int, negative values included.
        /// </summary>
        private int _familymoney1 = 0;
        public int familymoney1
        {
            set { _familymoney1 = value; }
            get { return _familymoney1; }
        }
        private int _familymoney2 = 0;
        public int familymoney2
        {
            set { _familymoney2 = value; }
            get { return _familymoney2; }
        }
        private int _familymoney3 = 0;
        public int familymoney3
        {
            set { _familymoney3 = value; }
            get { return _familymoney3; }
        }
		private string _familyspecial;
		public string familyspecial
		{
			set{ _familyspecial=value;}
			get{return _familyspecial;}
		}
        /// <summary>
        /// familyspecial has six numbered ints, familyspecial1 to familyspecial6. The class keeps
        /// no total, so any sum across them must be computed by the caller.
        /// </summary>
        private int _familyspecial1 = 0;
        public int familyspecial1
        {
            set { _familyspecial1 = value; }
            get { return _familyspecial1; }
        }
        private int _familyspecial2 = 0;
        public int familyspecial2
        {
            set { _familyspecial2 = value; }
            get { return _familyspecial2; }
        }
        private int _familyspecial3 = 0;
        public int familyspecial3
        {
            set { _familyspecial3 = value; }
            get { return _familyspecial3; }
        }

        private int _familyspecial4 = 0;
        public int familyspecial4
        {
            set { _familyspecial4 = value; }
            get { return _familyspecial4; }
        }

        private int _familyspecial5 = 0;
        public int familyspecial5
        {
            set { _familyspecial5 = value; }
            get { return _familyspecial5; }
        }
        private int _familyspecial6 = 0;
        public int familyspecial6
        {
            set { _familyspecial6 = value; }
            get { return _familyspecial6; }
        }
		private string _familycitizens;
		public string familycitizens
		{
			set{ _familycitizens=value;}
			get{return _familycitizens;}
		}
        /// <summary>
        /// familycitizens1 and familycitizens2 follow the same pattern: independent ints with no
        /// link to the string familycitizens.
        /// </summary>
        private int _familycitizens1 = 0;
        public int familycitizens1
        {
            set { _familycitizens1 = value; }
            get { return _familycitizens1; }
        }
        private int _familycitizens2 = 0;
        public int familycitizens2
        {
            set { _familycitizens2 = value; }
            get { return _familycitizens2; }
        }
		///<summary>
		///孕妇、产妇新生儿
		///</summary>
		private string _familychildbearing;
		public string familychildbearing
		{
			set{ _familychildbearing=value;}
			get{return _familychildbearing;}
		}
        /// <summary>
        /// Adding values held in these int properties can overflow. In the default unchecked
        /// context int arithmetic wraps, so int.MaxValue + 1 becomes int.MinValue.
        /// </summary>
        private int _familychildbearing1 = 0;
        public int familychildbearing1
        {
            set { _familychildbearing1 = value; }
            get { return _familychildbearing1; }
        }
        private int _familychildbearing2 = 0;
        public int familychildbearing2
        {
            set { _familychildbearing2 = value; }
            get { return _familychildbearing2; }
        }
		///<summary>
		///单亲、孤老、寡居
		///</summary>
		private string _familyalone;
		public string familyalone
		{
			set{ _familyalone=value;}
			get{return _familyalone;}
		}
        private int _familyalone1 = 0;
        public int familyalone1
        {
            set { _familyalone1 = value; }
            get { return _familyalone1; }
        }
        private int _familyalone2 = 0;
        public int familyalone2
        {
            set { _familyalone2 = value; }
            get { return _familyalone2; }
        }
        /// <summary>
        /// familyfront1 and familyfront2 are int companions of familyfront, which is declared after
        /// them. They start at 0 and are not linked to it.
        /// </summary>
        private int _familyfront1 = 0;
        public int familyfront1
        {
            set { _familyfront1 = value; }
            get { return _familyfront1; }
        }
        private int _familyfront2 = 0;
        public int familyfront2
        {
            set { _familyfront2 = value; }
            get { return _familyfront2; }
        }
		///<summary>
		///本市(含住址)外省市进入本市250人以下的家庭
		///</summary>
		private string _familyfront;
		public string familyfront
		{
			set{ _familyfront=value;}
			get{return _familyfront;}
		}
		/// <summary>
		/// familyhostname, familyhostnos and familymobiles are plain strings without numbered
		/// companions.
		/// </summary>
		private string _familyhostname;
		public string familyhostname
		{
			set{ _familyhostname=value;}
			get{return _familyhostname;}
		}
		private string _familyhostnos;
		public string familyhostnos
		{
			set{ _familyhostnos=value;}
			get{return _familyhostnos;}
		}
		private string _familymobiles;
		public string familymobiles
		{
			set{ _familymobiles=value;}
			get{return _familymobiles;}
		}
		///<summary>
		///申请人、其它家庭成员
		///</summary>
		private string _familynames;
		public string familynames
		{
			set{ _familynames=value;}
			get{return _familynames;}
		}
		///<summary>
		///普通家庭、残疾人、精神病人、重病患者、在押人员、临终家庭
		///</summary>
		private string _familyanothernames;
		public string familyanothernames
		{
			set{ _familyanothernames=value;}
			get{return _familyanothernames;}
		}
        /// <summary>
        /// familyanothernames has seven numbered ints, familyanothernames1 to familyanothernames7,
        /// more than any other property here. Each one is read and written on its own.
        /// </summary>
        private int _familyanothernames1 = 0;
        public int familyanothernames1
        {
            set { _familyanothernames1 = value; }
            get { return _familyanothernames1; }
        }
        private int _familyanothernames2 = 0;
        public int familyanothernames2
        {
            set { _familyanothernames2 = value; }
            get { return _familyanothernames2; }
        }
        private int _familyanothernames3 = 0;
        public int familyanothernames3
        {
            set { _familyanothernames3 = value; }
            get { return _familyanothernames3; }
        }
        private int _familyanothernames4 = 0;
        public int familyanothernames4
        {
            set { _familyanothernames4 = value; }
            get { return _familyanothernames4; }
        }
        private int _familyanothernames5 = 0;
        public int familyanothernames5
        {
            set { _familyanothernames5 = value; }
            get { return _familyanothernames5; }
        }
        private int _familyanothernames6 = 0;
        public int familyanothernames6
        {
            set { _familyanothernames6 = value; }
            get { return _familyanothernames6; }
        }
        private int _familyanothernames7 = 0;
        public int familyanothernames7
        {
            set { _familyanothernames7 = value; }
            get { return _familyanothernames7; }
        }
		private string _familysexs;
		public string familysexs
		{
			set{ _familysexs=value;}
			get{return _familysexs;}
		}
        /// <summary>
        /// familysexs1 and familysexs2 start at 0, and the class does not check them against each
        /// other or the text. For example, 4 and 6 can be stored beside a familysexs string of any
        /// value.
        /// </summary>
        private int _familysexs1 = 0;
        public int familysexs1
        {
            set { _familysexs1 = value; }
            get { return _familysexs1; }
        }
        private int _familysexs2 = 0;
        public int familysexs2
        {
            set { _familysexs2 = value; }
            get { return _familysexs2; }
        }
		private string _familyhousehold;
		public string familyhousehold
		{
			set{ _familyhousehold=value;}
			get{return _familyhousehold;}
		}
		/// <summary>
		/// familyhousehold, familycardnos and the two mobile fields carry no numbered ints. They
		/// behave exactly like the matching text fields of the household entry class.
		/// </summary>
		private string _familycardnos;
		public string familycardnos
		{
			set{ _familycardnos=value;}
			get{return _familycardnos;}
		}
		private string _familymobiles1;
		public string familymobiles1
		{
			set{ _familymobiles1=value;}
			get{return _familymobiles1;}
		}
		///<summary>
		///常用联系人
		///</summary>
		private string _familymobiles2;
		public string familymobiles2
		{
			set{ _familymobiles2=value;}
			get{return _familymobiles2;}
		}
		private string _familypolitics;
		public string familypolitics
		{
			set{ _familypolitics=value;}
			get{return _familypolitics;}
		}
        /// <summary>
        /// familypolitics1 and familypolitics2, like familyretire1 and familyretire2 below, form an
        /// independent pair of ints starting at 0.
        /// </summary>
        private int _familypolitics1 = 0;
        public int familypolitics1
        {
            set { _familypolitics1 = value; }
            get { return _familypolitics1; }
        }
        private int _familypolitics2 = 0;
        public int familypolitics2
        {
            set { _familypolitics2 = value; }
            get { return _familypolitics2; }
        }
		private string _familyretire;
		public string familyretire
		{
			set{ _familyretire=value;}
			get{return _familyretire;}
		}
        private int _familyretire1 = 0;
        public int familyretire1
        {
            set { _familyretire1 = value; }
            get { return _familyretire1; }
        }
        private int _familyretire2 = 0;
        public int familyretire2
        {
            set { _familyretire2 = value; }
            get { return _familyretire2; }
        }
		///<summary>
		///非慢性病、慢性病、大病医疗
		///</summary>
		private string _familyhealth;
		public string familyhealth
		{
			set{ _familyhealth=value;}
			get{return _familyhealth;}
		}
        /// <summary>
        /// familyhealth has three numbered ints, like familymoney and familyemployment, and no
        /// property ties their values to each other.
        /// </summary>
        private int _familyhealth1 = 0;
        public int familyhealth1
        {
            set { _familyhealth1 = value; }
            get { return _familyhealth1; }
        }
        private int _familyhealth2 = 0;
        public int familyhealth2
        {
            set { _familyhealth2 = value; }
            get { return _familyhealth2; }
        }
        private int _familyhealth3 = 0;
        public int familyhealth3
        {
            set { _familyhealth3 = value; }
            get { return _familyhealth3; }
        }

		///<summary>
		///有正当、灵活、无业
		///</summary>
		private string _familyemployment;
		public string familyemployment
		{
			set{ _familyemployment=value;}
			get{return _familyemployment;}
		}
        /// <summary>
        /// familyemployment1 to familyemployment3 follow the same three-int pattern and are not
        /// validated.
        /// </summary>
        private int _familyemployment1 = 0;
        public int familyemployment1
        {
            set { _familyemployment1 = value; }
            get { return _familyemployment1; }
        }
        private int _familyemployment2 = 0;
        public int familyemployment2
        {
            set { _familyemployment2 = value; }
            get { return _familyemployment2; }
        }
        private int _familyemployment3 = 0;
        public int familyemployment3
        {
            set { _familyemployment3 = value; }
            get { return _familyemployment3; }
        }
		private string _familycontacts;
		public string familycontacts
		{
			set{ _familycontacts=value;}
			get{return _familycontacts;}
		}
        /// <summary>
        /// familycontacts1 and familycontacts2 are the last numbered ints; the fields declared
        /// after them have no int companions.
        /// </summary>
        private int _familycontacts1 = 0;
        public int familycontacts1
        {
            set { _familycontacts1 = value; }
            get { return _familycontacts1; }
        }
        private int _familycontacts2 = 0;
        public int familycontacts2
        {
            set { _familycontacts2 = value; }
            get { return _familycontacts2; }
        }
		/// <summary>
		/// The eight familyremark slots behave identically; nothing here gives one a meaning the
		/// others lack.
		/// </summary>
		private string _familyremark1;
		public string familyremark1
		{
			set{ _familyremark1=value;}
			get{return _familyremark1;}
		}
		private string _familyremark2;
		public string familyremark2
		{
			set{ _familyremark2=value;}
			get{return _familyremark2;}
		}
		private string _familyremark3;
		public string familyremark3
		{
			set{ _familyremark3=value;}
			get{return _familyremark3;}
		}
		private string _familyremark4;
		public string familyremark4
		{
			set{ _familyremark4=value;}
			get{return _familyremark4;}
		}
		private string _familyremark5;
		public string familyremark5
		{
			set{ _familyremark5=value;}
			get{return _familyremark5;}
		}
		private string _familyremark6;
		public string familyremark6
		{
			set{ _familyremark6=value;}
			get{return _familyremark6;}
		}
		private string _familyremark7;
		public string familyremark7
		{
			set{ _familyremark7=value;}
			get{return _familyremark7;}
		}
		private string _familyremark8;
		public string familyremark8
		{
			set{ _familyremark8=value;}
			get{return _familyremark8;}
		}
		///<summary>
		///创建的时间
		///</summary>
		private DateTime _createtime;
		/// <summary>
		/// createtime is non-nullable, so an instance never given a time reports DateTime.MinValue,
		/// which sorts before any real timestamp.
		/// </summary>
		public DateTime createtime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		///<summary>
		///qq
		///</summary>
		private string _qq;
		public string qq
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		///<summary>
		///birthday
		///</summary>
		private string _birthday;
		/// <summary>
		/// birthday is a string, so no date format or range is enforced on assignment.
		/// </summary>
		public string birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		///<summary>
		///email
		///</summary>
		private string _email;
		public string email
		{
			set{ _email=value;}
			get{return _email;}
		}
		///<summary>
		///post
		///</summary>
		private string _post;
		public string post
		{
			set{ _post=value;}
			get{return _post;}
		}
		///<summary>
		///remark
		///</summary>
		private string _remark;
		/// <summary>
		/// remark is separate from familyremark1 to familyremark8, and setting it leaves them
		/// unchanged.
		/// </summary>
		public string remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		#endregion Model

	}
}
