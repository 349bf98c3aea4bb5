using System;
using System.Data;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:vms (tbl_vms) for BLL.VMSBLL. It does what VmsDao does, and hands each call to
	/// it; only Update and Delete give back the forms VMSBLL expects.
	/// </summary>
	public class VMSDao
	{
		private readonly VmsDao dal = new VmsDao();
		public VMSDao()
		{}

		public bool Exists(int VmsID)
		{
			return dal.Exists(VmsID);
		}

		public int Add(Model.vms model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据, 返回影响的行数
		/// </summary>
		public int Update(Model.vms model)
		{
			return dal.Update(model) ? 1 : 0;
		}

		public void Delete(int VmsID)
		{
			dal.Delete(VmsID);
		}

		public Model.vms GetModel(int VmsID)
		{
			return dal.GetModel(VmsID);
		}

		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return dal.GetList(Top, strWhere, filedOrder);
		}

		public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
		{
			return dal.GetList(PageSize, PageIndex, strWhere, TableList, TableName, SelectOrderId, SelectOrder, out recordcount);
		}
	}
}
