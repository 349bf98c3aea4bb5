/*
 * Serializable record holding an int id, a creation time and fifteen strings. The strings cover
 * addresses, account credentials, machine and copy identifiers and Windows account details. Each
 * is exposed through a property that stores and returns the value as given.
 */
using System;
namespace Model
{
	/// <summary>
	/// TblSmsUsers:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class TblSmsUsers
	{
		public TblSmsUsers()
		{}
		#region Model
		private int _id;
		/// <summary>
		/// createtime is a non-nullable DateTime, so an unset instance carries DateTime.MinValue
		/// instead of null.
		/// </summary>
		private DateTime _createtime;
		private string _clientip;
		private string _Url;
		private string _AdminUrl;
		/// <summary>
		/// userid is a string here, unlike the int user ids in the other model classes, so matching
		/// it against them needs an explicit conversion.
		/// </summary>
		private string _userid;
		private string _account;
		/// <summary>
		/// Both password fields are plain strings and, like every other private field, are included
		/// when the instance is serialized.
		/// </summary>
		private string _password;
		private string _Path;
		private string _MachineID;
		private string _CopyID;
		private string _Validation;
		private string _OpenFlag;
		private string _WindowsUser;
		private string _WindowsGroup;
		private string _WindowsPassword;
		private string _SendType;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public DateTime createtime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		public string clientip
		{
			set{ _clientip=value;}
			get{return _clientip;}
		}
		public string Url
		{
			set{ _Url=value;}
			get{return _Url;}
		}
		public string AdminUrl
		{
			set{ _AdminUrl=value;}
			get{return _AdminUrl;}
		}
		public string userid
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public string account
		{
			set{ _account=value;}
			get{return _account;}
		}
		public string password
		{
			set{ _password=value;}
			get{return _password;}
		}
		public string Path
		{
			set{ _Path=value;}
			get{return _Path;}
		}
		public string MachineID
		{
			set{ _MachineID=value;}
			get{return _MachineID;}
		}
		public string CopyID
		{
			set{ _CopyID=value;}
			get{return _CopyID;}
		}
		public string Validation
		{
			set{ _Validation=value;}
			get{return _Validation;}
		}
		public string OpenFlag
		{
			set{ _OpenFlag=value;}
			get{return _OpenFlag;}
		}
		public string WindowsUser
		{
			set{ _WindowsUser=value;}
			get{return _WindowsUser;}
		}
		public string WindowsGroup
		{
			set{ _WindowsGroup=value;}
			get{return _WindowsGroup;}
		}
		public string WindowsPassword
		{
			set{ _WindowsPassword=value;}
			get{return _WindowsPassword;}
		}
		public string SendType
		{
			set{ _SendType=value;}
			get{return _SendType;}
		}
		#endregion Model

	}
}
