/*
 * Holds one record whose names, years, numbers, money amounts, rates and dates are all strings,
 * except id, userid and createtime. Each property is a plain get/set with no arithmetic, so amount
 * fields such as stallmoneys or sttemoneys are never computed from the rate fields here; callers
 * must parse and calculate them. Three string fields start with non-null defaults, and the other
 * strings start as null.
 */
using System;
namespace Model
{
	/// <summary>
	/// 实体类TblExScsttechatuseds 。(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblExScsttechatuseds
	{
		/// <summary>
		/// The constructor does nothing, so the field initializers alone supply the defaults for
		/// islast, stterates and stchatsrates.
		/// </summary>
		public TblExScsttechatuseds()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// _islast defaults to the string "0" rather than a bool, so any test of it is a string
		/// comparison against the exact stored text.
		/// </summary>
		private string _islast = "0";
		private string _sttype;
		private string _stname;
		private string _styears;
		private string _stnos;
		private string _stteacher;
		private string _stchats;
		/// <summary>
		/// The money-like fields, such as _stallmoneys and _stleftmoneys, are strings with no
		/// numeric check, so an empty or non-numeric value is stored as given.
		/// </summary>
		private string _stallmoneys;
		private string _stunits;
		private string _stclass;
		private string _stremains;
		private string _stusedclass;
		private string _stleftclass;
		private string _stsendclass;
		private string _stleftmoneys;
		private string _stallusedclass;
		/// <summary>
		/// _stterates defaults to the string "0.02" and must be parsed before use. Parsing depends
		/// on the decimal separator of the culture in effect, so the same text can fail to parse,
		/// or parse to a different value, where that separator is a comma.
		/// </summary>
		private string _stterates="0.02";
		private string _sttemoneys;
		/// <summary>
		/// _stchatsrates follows the same pattern with "0.03". Overwriting either rate replaces the
		/// default for that instance only, since they are instance fields.
		/// </summary>
		private string _stchatsrates="0.03";
		private string _stchatsmoneys;
		private string _descs;
		private int _userid;
		private DateTime _createtime;
		private string _stallusedmoneys;
		private string _stsigntime;
		private string _stschools;
		/// <summary>
		/// 自动增长
		/// </summary>
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string islast
		{
			set{ _islast=value;}
			get{return _islast;}
		}
		/// <summary>
		/// 不同类型的报账单
		/// </summary>
		public string sttype
		{
			set{ _sttype=value;}
			get{return _sttype;}
		}
		/// <summary>
		/// 报账单对应的人
		/// </summary>
		public string stname
		{
			set{ _stname=value;}
			get{return _stname;}
		}
		/// <summary>
		/// 对应的届 几届
		/// </summary>
		public string styears
		{
			set{ _styears=value;}
			get{return _styears;}
		}
		/// <summary>
		/// 对应的编号
		/// </summary>
		public string stnos
		{
			set{ _stnos=value;}
			get{return _stnos;}
		}
		/// <summary>
		/// 如果是有导师的部分显示
		/// </summary>
		public string stteacher
		{
			set{ _stteacher=value;}
			get{return _stteacher;}
		}
		public string stchats
		{
			set{ _stchats=value;}
			get{return _stchats;}
		}
		public string stallmoneys
		{
			set{ _stallmoneys=value;}
			get{return _stallmoneys;}
		}
		public string stunits
		{
			set{ _stunits=value;}
			get{return _stunits;}
		}
		/// <summary>
		/// 下学年结余
		/// </summary>
		public string stleftmoneys
		{
			set{ _stleftmoneys=value;}
			get{return _stleftmoneys;}
		}
		/// <summary>
		/// 学校名称
		/// </summary>
		public string stschools
		{
			set{ _stschools=value;}
			get{return _stschools;}
		}
		/// <summary>
		/// 补助费
		/// </summary>
		public string stleftclass
		{
			set{ _stleftclass=value;}
			get{return _stleftclass;}
		}
		/// <summary>
		/// 节支款
		/// </summary>
		public string stclass
		{
			set{ _stclass=value;}
			get{return _stclass;}
		}
		/// <summary>
		/// 应授金额
		/// </summary>
		public string stsendclass
		{
			set{ _stsendclass=value;}
			get{return _stsendclass;}
		}
		/// <summary>
		/// 下发补助
		/// </summary>
		public string stallusedmoneys
		{
			set{ _stallusedmoneys=value;}
			get{return _stallusedmoneys;}
		}
		/// <summary>
		/// 余额退缴
		/// </summary>
		public string stremains
		{
			set{ _stremains=value;}
			get{return _stremains;}
		}
		/// <summary>
		/// 冲销补助
		/// </summary>
		public string stusedclass
		{
			set{ _stusedclass=value;}
			get{return _stusedclass;}
		}
		/// <summary>
		/// 冲销金额
		/// </summary>
		public string stallusedclass
		{
			set{ _stallusedclass=value;}
			get{return _stallusedclass;}
		}
		/// <summary>
		/// 教师补助补助发放比例
		/// </summary>
		public string stterates
		{
			set{ _stterates=value;}
			get{return _stterates;}
		}
		/// <summary>
		/// 教师补助
		/// </summary>
		public string sttemoneys
		{
			set{ _sttemoneys=value;}
			get{return _sttemoneys;}
		}
		/// <summary>
		/// 文件费发放比例
		/// </summary>
		public string stchatsrates
		{
			set{ _stchatsrates=value;}
			get{return _stchatsrates;}
		}
		/// <summary>
		/// 文件费
		/// </summary>
		public string stchatsmoneys
		{
			set{ _stchatsmoneys=value;}
			get{return _stchatsmoneys;}
		}
		/// <summary>
		/// 申请原因
		/// </summary>
		public string descs
		{
			set{ _descs=value;}
			get{return _descs;}
		}
		/// <summary>
		/// 用户编号
		/// </summary>
		public int userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 建档时间
		/// </summary>
		public DateTime createtime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
        /// <summary>
        /// 签约时间
        /// </summary>
        public string stsigntime
		{
			// stsigntime is text with no format rule, while createtime above it is a DateTime that
			// reads DateTime.MinValue until set.
			set{ _stsigntime=value;}
			get{return _stsigntime;}
		}
		#endregion Model

	}
}
