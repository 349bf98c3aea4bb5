/*
 * Bundles two kinds of settings on one serializable object. The first is a block of string paths
 * and database values that start as empty strings. The second is a client record whose fields
 * start null unless given a default. No method reads or combines the fields, and every property
 * simply stores and returns its own field. Callers that test for "not set" must check for an empty
 * string in the first block and for null in the second.
 */
namespace Model
{
using System;	
		
	[Serializable]
	public class agents
	{
        /// <summary>
        /// These path strings, like the database values below, start as "", so a getter returns
        /// null only if a caller has assigned null.
        /// </summary>
        string _taskDidPath = "";
        public string taskDidPath
        {
            get { return _taskDidPath; }
            set { _taskDidPath = value; }
        }
        string _dbServer = "";
        public string dbServer
        {
            get { return _dbServer; }
            set { _dbServer = value; }
        }
		/// <summary>
		/// The database values are kept as separate strings and returned unchanged; nothing here
		/// combines them into a connection string.
		/// </summary>
		string _dbPassword = "";
		public string dbPassword
		{
			get {return _dbPassword;}
			set {_dbPassword = value;}
		}
		string _dbAccount = "";
		public string dbAccount
		{
			get {return _dbAccount;}
			set {_dbAccount = value;}
		}
		string _dbName = "";
		public string dbName
		{
			get {return _dbName;}
			set {_dbName = value;}
		}
		string sourcedic = "c:/sms";
		
		string _AgentDicSORTPath = "";
		public string AgentDicSORTPath
		{
			get {return _AgentDicSORTPath;}
			set {_AgentDicSORTPath = value;}
		}
		string _AgentDicSITEPath = "";
		public string AgentDicSITEPath
		{
			get {return _AgentDicSITEPath;}
			set {_AgentDicSITEPath = value;}
		}
		string _AgentDicNSPath = "";
		public string AgentDicNSPath
		{
			get {return _AgentDicNSPath;}
			set {_AgentDicNSPath = value;}
		}
		string _AgentDicDBPath = "";
		public string AgentDicDBPath
		{
			get {return _AgentDicDBPath;}
			set {_AgentDicDBPath = value;}
		}
		string _AgentDicCLIENTSITEPath = "";
		public string AgentDicCLIENTSITEPath
		{
			get {return _AgentDicCLIENTSITEPath;}
			set {_AgentDicCLIENTSITEPath = value;}
		}
		string _AgentDicPath = "";
		public string AgentDicPath
		{
			get {return _AgentDicPath;}
			set {_AgentDicPath = value;}
		}
		/// <summary>
		/// AgentUserInfo is one opaque string, and no member parses it.
		/// </summary>
		string _AgentUserInfo = "";
		public string AgentUserInfo
		{
			get {return _AgentUserInfo;}
			set {_AgentUserInfo = value;}
		}
		
		/// <summary>
		/// From here on, the reference-type fields have no initializer, so they read null on a new
		/// instance, unlike the "" defaults above.
		/// </summary>
		private int _clientid;
		private string _clientname;
		private string _mobile;
		private int? _userid;
		private int? _groupid;
		/// <summary>
		/// The initializer runs at each construction, so a new object is stamped with the local
		/// clock time at which it was built, not when it is stored; assign createtime to override
		/// it.
		/// </summary>
		private DateTime? _createtime = DateTime.Now;
		private string _qq;
		private string _company;
		private string _birthday;
		private string _address;
		private string _email;
		private string _post;
		private string _compaymobile;
		private string _remark;
		private string _call;
		/// <summary>
		/// birthdaytime is a nullable DateTime kept apart from the birthday string; nothing here
		/// parses one into the other, so the two can disagree.
		/// </summary>
		private DateTime? _birthdaytime;
		private string _clientip;
		private string _clientaccount;
		private string _clientpwd;
		/// <summary>
		/// isdelete starts at 0 rather than null, so a fresh object reads 0 until it is set;
		/// assigning null is still allowed.
		/// </summary>
		private int? _isdelete = 0;
		private string _agentsmsname;
		private string _agentsmsctrl;
		private string _agentsmsclient;
		private string _agentsmsdbver;
		private string _agentsmsdbserv;
		private string _agentsmsdbname;
		private string _agentsmsdbpass;
		/// <summary>
		/// agentsmscretes starts at 2 rather than null; as with isdelete, a caller must assign null
		/// explicitly to clear it.
		/// </summary>
		private int? _agentsmscretes = 2;
		/// <summary>
		/// clientid is the only non-nullable integer in the client block, so it reads 0 until it is
		/// set.
		/// </summary>
		public int clientid
		{
			set{ _clientid=value;}
			get{return _clientid;}
		}
		public string clientname
		{
			set{ _clientname=value;}
			get{return _clientname;}
		}
		public string mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		public int? userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public int? groupid
		{
			set{ _groupid=value;}
			get{return _groupid;}
		}
		public DateTime? createtime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		public string qq
		{
			set{ _qq=value;}
			get{return _qq;}
		}
		public string company
		{
			set{ _company=value;}
			get{return _company;}
		}
		public string birthday
		{
			set{ _birthday=value;}
			get{return _birthday;}
		}
		public string address
		{
			set{ _address=value;}
			get{return _address;}
		}
		public string email
		{
			set{ _email=value;}
			get{return _email;}
		}
		public string post
		{
			set{ _post=value;}
			get{return _post;}
		}
		public string compaymobile
		{
			set{ _compaymobile=value;}
			get{return _compaymobile;}
		}
		public string remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public string call
		{
			set{ _call=value;}
			get{return _call;}
		}
		public DateTime? birthdaytime
		{
			set{ _birthdaytime=value;}
			get{return _birthdaytime;}
		}
		public string clientip
		{
			set{ _clientip=value;}
			get{return _clientip;}
		}
		public string clientaccount
		{
			set{ _clientaccount=value;}
			get{return _clientaccount;}
		}
		public string clientpwd
		{
			set{ _clientpwd=value;}
			get{return _clientpwd;}
		}
		public int? isdelete
		{
			set{ _isdelete=value;}
			get{return _isdelete;}
		}
		public string agentsmsname
		{
			set{ _agentsmsname=value;}
			get{return _agentsmsname;}
		}
		public string agentsmsctrl
		{
			set{ _agentsmsctrl=value;}
			get{return _agentsmsctrl;}
		}
		public string agentsmsclient
		{
			set{ _agentsmsclient=value;}
			get{return _agentsmsclient;}
		}
		public string agentsmsdbver
		{
			set{ _agentsmsdbver=value;}
			get{return _agentsmsdbver;}
		}
		public string agentsmsdbserv
		{
			set{ _agentsmsdbserv=value;}
			get{return _agentsmsdbserv;}
		}
		public string agentsmsdbname
		{
			set{ _agentsmsdbname=value;}
			get{return _agentsmsdbname;}
		}
		public string agentsmsdbpass
		{
			set{ _agentsmsdbpass=value;}
			get{return _agentsmsdbpass;}
		}
		public int? agentsmscretes
		{
			set{ _agentsmscretes=value;}
			get{return _agentsmscretes;}
		}
	}
}
