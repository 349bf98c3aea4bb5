/*
 * Serializable record of one mms item: id, name, two absolute and two relative file paths, size,
 * owning user id, MmsFrame value, creation time and an ismms flag. Every property passes its value
 * through without checks.
 */
using System;
namespace Model
{
	/// <summary>
	/// mms:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class mms
	{
		public mms()
		{}
		#region Model
		private int _mmsid;
		private string _mmsname;
		private string _nofilepath;
		private string _mmfilepath;
		/// <summary>
		/// CreateTime is a non-nullable DateTime that reads DateTime.MinValue until set.
		/// </summary>
		private DateTime _createtime;
		/// <summary>
		/// Each relative path is held apart from its absolute counterpart. Setting MMFilePath does
		/// not touch MMFileRelativePath, so callers must update both.
		/// </summary>
		private string _mmfilerelativepath;
		private string _nofilerelativepath;
		private int _mmssize;
		private int _userid;
		private int _mmsframe;
		public int MmsID
		{
			set{ _mmsid=value;}
			get{return _mmsid;}
		}
		public string MmsName
		{
			set{ _mmsname=value;}
			get{return _mmsname;}
		}
		public string NoFilePath
		{
			set{ _nofilepath=value;}
			get{return _nofilepath;}
		}
		public string MMFilePath
		{
			set{ _mmfilepath=value;}
			get{return _mmfilepath;}
		}
		public DateTime CreateTime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		public string MMFileRelativePath
		{
			set{ _mmfilerelativepath=value;}
			get{return _mmfilerelativepath;}
		}
		public string NoFileRelativePath
		{
			set{ _nofilerelativepath=value;}
			get{return _nofilerelativepath;}
		}
		public int MMSSize
		{
			set{ _mmssize=value;}
			get{return _mmssize;}
		}
		public int UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		public int MmsFrame
		{
			set{ _mmsframe=value;}
			get{return _mmsframe;}
		}
		public int ismms { get; set; }
		#endregion Model

	}
}
