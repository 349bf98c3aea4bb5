/*
 * Serializable record of one client entry, holding group, contact, personal and housing-related
 * values. Every property passes straight through to its private field, so values are neither
 * checked nor converted. Nothing ties related fields together, for example groupid and groupname,
 * or birthday and birthdaytime, so callers must keep them consistent themselves.
 */
using System;
namespace Model
{
	/// <summary>
	/// TblMemberClient:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblMemberClient
	{
		public TblMemberClient()
		{}
		#region Model
		private string _groupname;
		private int _clientid;
		private string _clientname;
		private string _mobile;
		/// <summary>
		/// userid and createtime are nullable, so null means no value was stored, and a reader can
		/// tell that apart from 0 or a real date; clientid and groupid are plain ints that read 0
		/// when unset.
		/// </summary>
		private int? _userid;
		private int _groupid;
		private DateTime? _createtime;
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
		/// Unlike birthday, which is free text, birthdaytime is a non-nullable DateTime. An
		/// instance that never had it set reports DateTime.MinValue rather than null, so code
		/// checking for a missing birthday has to compare against that value.
		/// </summary>
		private DateTime _birthdaytime;
		private string _identitysno;
		private string _usertypes;
		private string _userloadsname;
		private string _userloadsno;
		private string _usercommunity;
		private string _userbuildings;
		private string _userunits;
		private string _userhousenos;
		private string _usermachinenos;
		/// <summary>
		/// The fields from usertypes down to this one are all strings, including those whose names
		/// end in no or nos, so any numeric meaning is left to whoever reads them.
		/// </summary>
		private string _gongnuanstatus;
		public string groupname
		{
			get{ return _groupname; }
			set{ _groupname = value; }
		}

		public string gongnuanstatus
		{
			get{ return _gongnuanstatus; }
			set{ _gongnuanstatus = value; }
		}


		public string usermachinenos
		{
			get{ return _usermachinenos; }
			set{ _usermachinenos = value; }
		}


		public string userhousenos
		{
			get{ return _userhousenos; }
			set{ _userhousenos = value; }
		}


		public string userunits
		{
			get{ return _userunits; }
			set{ _userunits = value; }
		}


		public string userbuildings
		{
			get{ return _userbuildings; }
			set{ _userbuildings = value; }
		}


		public string usercommunity
		{
			get{ return _usercommunity; }
			set{ _usercommunity = value; }
		}


		public string userloadsno
		{
			get{ return _userloadsno; }
			set{ _userloadsno = value; }
		}


		public string userloadsname
		{
			get{ return _userloadsname; }
			set{ _userloadsname = value; }
		}


		public string usertypes
		{
			get{ return _usertypes; }
			set{ _usertypes = value; }
		}


		public string identitysno
		{
			get{ return _identitysno; }
			set{ _identitysno = value; }
		}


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
		public int groupid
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
		public DateTime birthdaytime
		{
			set{ _birthdaytime=value;}
			get{return _birthdaytime;}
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
		#endregion Model

	}
}
