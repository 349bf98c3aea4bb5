/*
 * Serializable record holding an int id, a phone string and a creation time kept as a string, so
 * no date parsing or validation happens here and the stored text is returned as is.
 */
using System;
namespace Model
{
	/// <summary>
	/// largeBlack:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class largeBlack
	{
		public largeBlack()
		{}
		#region Model
		private int _id;
		private string _phone;
		private string _createTime;
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string Phone
		{
			set{ _phone=value;}
			get{return _phone;}
		}
		public string CreateTime
		{
			set{ _createTime=value;}
			get{return _createTime;}
		}
		#endregion Model

	}
}
