/*
 * Business-layer wrapper for tbl_groupstreet records keyed by groupid. Each call goes to one
 * TblGroupstreetDao, with rows mapped through DataTablesHelper.getTblGroupstreetall. A per-groupid
 * cache fronts GetModel, and it swallows errors silently. Paging errors are not caught here.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// 数据访问类:TblGroupstreetBLL
	/// </summary>
	public class TblGroupstreetBLL
	{
		/// <summary>
		/// The only state is this DAO, which is created once per BLL instance.
		/// </summary>
		private readonly SQLServerDAL.TblGroupstreetDao dal=new SQLServerDAL.TblGroupstreetDao();
		public TblGroupstreetBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int groupid)
		{
			return dal.Exists(groupid);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblGroupstreet model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblGroupstreet model)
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
        public Model.TblGroupstreet GetModel(int groupid)
        {
            return dal.GetModel(groupid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblGroupstreet GetModel(Model.TblGroupstreet group)
        {
            // Overload that passes a whole model to the DAO; which of its fields drive the lookup
            // is decided there.
            return dal.GetModel(group);
        }
		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.TblGroupstreet GetModelByCache(int groupid)
		{
			
			// For example, groupid 5 gives the key TblGroupstreetModel-5. This naming differs from
			// the table-name prefixes the other classes use.
			string CacheKey = "TblGroupstreetModel-" + groupid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					// Null results are not cached, so an absent groupid queries the DAO on every
					// call.
					objModel = dal.GetModel(groupid);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch(Exception){}
			}
			// The empty catch drops any exception without logging, so a failed load returns null
			// just as a missing record does.
			return (Model.TblGroupstreet)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblGroupstreet> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Assumes at least one table; rows that map to null are omitted by DataTableToList.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblGroupstreet> DataTableToList(DataTable dt)
		{
			List<Model.TblGroupstreet> modelList = new List<Model.TblGroupstreet>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblGroupstreet model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = DataTablesHelper.getTblGroupstreetall(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得全部数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Uses this class's GetList(string) with an empty filter rather than calling the DAO
			// directly.
			return GetList("");
		}
		
	   /// <summary>
       /// 分页获取数据列表
       /// </summary>
        public List<Model.TblGroupstreet> GetPageList(int PageSize,int PageIndex,string strWhere,string TableList,out int recordcount,string SelectOrder)
        {
            // Unlike the paging in the other classes here, there is no try block. DAO exceptions
            // reach the caller, and recordcount is left to the DAO.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_groupstreet", "groupid", SelectOrder, out recordcount);
            // Returns null when no table is returned; an empty table gives an empty list.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
		#endregion  BasicMethod
	}
}
