using System;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblDemo (tbl_demo). TblCommonsDao already holds every tbl_demo method that
	/// TblDemoBLL calls, with the same signatures.
	/// </summary>
	public class TblDemoDao : TblCommonsDao
	{
		public TblDemoDao()
		{}
	}
}
