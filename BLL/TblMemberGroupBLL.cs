using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// 会员分组 (tbl_member_group)
	/// </summary>
	public class TblMemberGroupBLL
	{
		private readonly SQLServerDAL.TblMemberGroupDao dal=new SQLServerDAL.TblMemberGroupDao();
		public TblMemberGroupBLL()
		{}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblMemberGroup model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblMemberGroup model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int groupid)
		{
			return dal.Delete(groupid);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblMemberGroup GetModel(int groupid)
		{
			return dal.GetModel(groupid);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblMemberGroup> getLists(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblMemberGroup> DataTableToList(DataTable dt)
		{
			List<Model.TblMemberGroup> modelList = new List<Model.TblMemberGroup>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblMemberGroup model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getTblMemberGroupall(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}
		#endregion  BasicMethod

		#region  分页BasicMethod
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.TblMemberGroup> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_member_group", "groupid", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;

			return DataTableToList(ds.Tables[0]);
		}
		#endregion  分页BasicMethod
	}
}
