using System;
using System.Collections.Generic;

using System.Data;

namespace BLL
{
	/// <summary>
	/// tbl_zuser_voucher_BLL(号码下载点数)
	/// </summary>
	public class ZuserVoucherBLL
	{
		private readonly SQLServerDAL.ZuserVoucherDao dal = new SQLServerDAL.ZuserVoucherDao();
		public ZuserVoucherBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.ZuserVoucher model)
		{
			dal.Add(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.ZuserVoucher model)
		{
			dal.Update(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.ZuserVoucher GetModel(int userid, int zmobile_price)
		{
			return dal.GetModel(userid, zmobile_price);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.ZuserVoucher> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			List<Model.ZuserVoucher> modelList = new List<Model.ZuserVoucher>();
			for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
			{
				modelList.Add(dal.DataRowToModel(ds.Tables[0].Rows[n]));
			}
			return modelList;
		}
		#endregion  BasicMethod
	}
}
