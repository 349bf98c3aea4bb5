/*
 * Holds one record of mobile number, account, real name, company, user id and two timestamps as a
 * serializable object. Its properties read and write their backing fields without any checks, so
 * null or empty strings are kept as given.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// Blackuser:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class Blackuser
    {
        public Blackuser()
        { }
        #region Model
        private string _mobile;
        /// <summary>
        /// Both DateTime fields are non-nullable and read DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _createtime;
        private int _id;
        private int _userid;
        private DateTime _UpdateTime;
        private string _account;
        private string _realname;
        /// <summary>
        /// This backing field is public, so callers may set it directly or through Company; both
        /// paths change the same string.
        /// </summary>
        public string _Company;

        public string Company
        {
            set { _Company = value; }
            get { return _Company; }
        }

        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public DateTime UpdateTime
        {
            set { _UpdateTime = value; }
            get { return _UpdateTime; }
        }
        #endregion Model

    }
}
