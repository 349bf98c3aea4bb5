/*
 * Holds one named node with an Id and a ParentId, so records can be linked into a tree by pointing
 * ParentId at another record's Id.
 */
using System; 
 

namespace Model
{
	/// <summary>
	/// NumberCity:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public partial class NumberCity
	{
		public NumberCity()
		{}
		#region Model
		private int _ID;
		private string _Name;
		private int _ParentID;
		public int Id
		{
			set{ _ID=value;}
			get{return _ID;}
		}
		public string Name
		{
			set{ _Name=value;}
			get{return _Name;}
		}
		public int ParentId
		{
			set{ _ParentID=value;}
			get{return _ParentID;}
		}
		#endregion Model

	}
}
