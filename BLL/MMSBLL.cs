using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// 彩信/手机报素材 (tbl_mms)
	/// </summary>
	public class MMSBLL
	{
		private readonly SQLServerDAL.MMSDao dal=new SQLServerDAL.MMSDao();
		public MMSBLL()
		{}
		#region  BasicMethod
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.mms model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.mms model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int MmsID)
		{
			dal.Delete(MmsID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mms GetModel(int MmsID)
		{
			return dal.GetModel(MmsID);
		}
		/// <summary>
		/// 按条件得到一个对象实体
		/// </summary>
		public Model.mms GetModelWhere(string strWhere)
		{
			List<Model.mms> list = GetModelList(strWhere);
			if (list.Count > 0)
				return list[0];
			return null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.mms> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.mms> DataTableToList(DataTable dt)
		{
			List<Model.mms> modelList = new List<Model.mms>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.mms model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.mms();
					if(dt.Rows[n]["MmsID"].ToString()!="")
					{
						model.MmsID=int.Parse(dt.Rows[n]["MmsID"].ToString());
					}
					model.MmsName=dt.Rows[n]["MmsName"].ToString();
					model.MMFilePath=dt.Rows[n]["MMFilePath"].ToString();
					if(dt.Rows[n]["CreateTime"].ToString()!="")
					{
						model.CreateTime=DateTime.Parse(dt.Rows[n]["CreateTime"].ToString());
					}
					model.MMFileRelativePath=dt.Rows[n]["MMFileRelativePath"].ToString();
					if(dt.Rows[n]["MMSSize"].ToString()!="")
					{
						model.MMSSize=int.Parse(dt.Rows[n]["MMSSize"].ToString());
					}
					if(dt.Rows[n]["UserID"].ToString()!="")
					{
						model.UserID=int.Parse(dt.Rows[n]["UserID"].ToString());
					}
					if(dt.Rows[n]["MmsFrame"].ToString()!="")
					{
						model.MmsFrame=int.Parse(dt.Rows[n]["MmsFrame"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod

		#region  分页BasicMethod
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.mms> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_mms", "MmsID", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;

			return DataTableToList(ds.Tables[0]);
		}
		#endregion  分页BasicMethod
	}
}
