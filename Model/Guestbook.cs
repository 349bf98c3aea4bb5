/*
 * Holds one message entry with its problem text, answer text, time added, user id and real name,
 * each kept in a plain field behind a get/set property.
 */
using System; 
 

namespace Model
{
	/// <summary>
	/// Guestbook:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class Guestbook
	{
		public Guestbook()
		{}
		#region Model
		private int _id;
		private string _answer;
		private string _problem;
		/// <summary>
		/// userid is nullable while addtime is not, so an unset user reads null and an unset time
		/// reads DateTime.MinValue.
		/// </summary>
		private int? _userid;
		private DateTime _addtime;
        private string _realname;
        public DateTime addtime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string answer
		{
			set{ _answer=value;}
			get{return _answer;}
		}
		public string problem
		{
			set{ _problem=value;}
			get{return _problem;}
		}
		public int? userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}

        /// <summary>
        /// 申请人
        /// </summary>
        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }
		#endregion Model

	}
}
