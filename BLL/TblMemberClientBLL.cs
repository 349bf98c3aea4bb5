using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// 会员通讯录 (tbl_member_client; 列表读 member_group_client_view)
	/// </summary>
	public class TblMemberClientBLL
	{
		private readonly SQLServerDAL.TblMemberClientDao dal=new SQLServerDAL.TblMemberClientDao();
		public TblMemberClientBLL()
		{}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblMemberClient model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblMemberClient model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int clientid)
		{
			return dal.Delete(clientid);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblMemberClient GetModel(int clientid)
		{
			return dal.GetModel(clientid);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblMemberClient> DataTableToList(DataTable dt)
		{
			List<Model.TblMemberClient> modelList = new List<Model.TblMemberClient>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblMemberClient model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getTblMemberClientall(dt.Rows[n]);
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
		public List<Model.TblMemberClient> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "member_group_client_view", "clientid", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;

			return DataTableToList(ds.Tables[0]);
		}
		#endregion  分页BasicMethod
	}
}
