/*
 * Holds one contact record as a serializable object: name, phone numbers, email, address, group
 * membership, birthday and a set of housing and account text fields. Every property only reads or
 * writes its own field, with no validation or derived values. Callers must therefore keep related
 * fields, such as groupid and groupname, in step themselves.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// Client:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class Client
    {
        public Client()
        { }
        #region Model
        /// <summary>
        /// groupname sits beside groupid as its own field; nothing here looks it up or keeps it
        /// matching the id.
        /// </summary>
        private string _groupname;
        private int _clientid;
        private string _clientname;
        private string _mobile;
        /// <summary>
        /// userid is nullable while groupid is not, so an unset owner reads null but an unset group
        /// reads 0.
        /// </summary>
        private int? _userid;
        private int _groupid;
        /// <summary>
        /// createtime is nullable, unlike birthdaytime below, which reads DateTime.MinValue until
        /// assigned.
        /// </summary>
        private DateTime? _createtime;
        private string _qq;
        private string _company;
        /// <summary>
        /// The birthday string and the birthdaytime DateTime are separate fields, and setting one
        /// never updates the other. A record can therefore carry a text birthday together with a
        /// MinValue date.
        /// </summary>
        private string _birthday;
        private string _address;
        private string _email;
        private string _post;
        private string _compaymobile;
        private string _remark;
        private string _call;
        private DateTime _birthdaytime;
        public string groupname
        {
            set { _groupname = value; }
            get { return _groupname; }
        }
        public int clientid
        {
            set { _clientid = value; }
            get { return _clientid; }
        }
        public string clientname
        {
            set { _clientname = value; }
            get { return _clientname; }
        }
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public int? userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int groupid
        {
            set { _groupid = value; }
            get { return _groupid; }
        }
        public DateTime? createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public string qq
        {
            set { _qq = value; }
            get { return _qq; }
        }
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        /// <summary>
        /// 生日
        /// </summary>
        public string birthday
        {
            set { _birthday = value; }
            get { return _birthday; }
        }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime birthdaytime
        {
            set { _birthdaytime = value; }
            get { return _birthdaytime; }
        }

        public string address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string post
        {
            set { _post = value; }
            get { return _post; }
        }
        /// <summary>
        /// 公司联系电话
        /// </summary>
        public string compaymobile
        {
            set { _compaymobile = value; }
            get { return _compaymobile; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public string call
        {
            set { _call = value; }
            get { return _call; }
        }
        /// <summary>
        /// From here on the properties are auto-implemented, so their values live in hidden backing
        /// fields rather than in the private fields above; each of these strings starts null.
        /// </summary>
        public string identitysno { get; set; }
        public string usertypes { get; set; }
        public string userloadsname { get; set; }
        public string userloadsno { get; set; }
        public string usercommunity { get; set; }
        public string userbuildings { get; set; }
        public string userunits { get; set; }
        public string userhousenos { get; set; }
        public string usermachinenos { get; set; }
        public string gongnuanstatus { get; set; }
        #endregion Model

    }
}
