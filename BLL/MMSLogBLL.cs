/*
 * Business layer for MMS log records keyed by a string MMsID, passing calls to an MMSLogDao
 * instance. It adds a cached single-record lookup and builds model lists by handing each DataRow
 * to DataTablesHelper.getmmslogs. Unlike the other list wrappers, its paged method does not catch
 * exceptions.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;

namespace BLL
{
	/// <summary>
	/// mmslog
	/// </summary>
	public class MMSLogBLL
	{
		private readonly SQLServerDAL.MMSLogDao dal=new SQLServerDAL.MMSLogDao();
		public MMSLogBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string MMsID)
		{
			return dal.Exists(MMsID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.mmslog model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.mmslog model)
		{
			dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string MMsID)
		{
			
			dal.Delete(MMsID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mmslog GetModel(string MMsID)
		{
			
			return dal.GetModel(MMsID);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.mmslog GetModelByCache(string MMsID)
		{
			
			// The cache key is the prefix followed by the MMsID, for example "abc" gives
			// "tbl_mms_logModel-abc"; a miss or swallowed error returns null, and null is never
			// cached.
			string CacheKey = "tbl_mms_logModel-" + MMsID;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(MMsID);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.mmslog)objModel;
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
		public List<Model.mmslog> GetModelListSqlAlls(string strWhere)
		{
			// Same mapping as GetModelList, but the rows come from the DAO's GetModelListSqlAlls
			// query.
			DataSet ds = dal.GetModelListSqlAlls(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.mmslog> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public List<Model.mmslog> GetModelList(string strWhere,int Top)
		{
			DataSet ds = dal.GetList(strWhere,Top);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将表数据转换为实体
		/// </summary>
		public List<Model.mmslog> DataTableToList(DataTable dt)
		{
			List<Model.mmslog> modelList = new List<Model.mmslog>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.mmslog model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Rows the helper turns into null are dropped, so the list can be shorter than
					// the table.
					model = Common.DataTablesHelper.getmmslogs(dt.Rows[n]);
					if (model != null){
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
        public List<Model.mmslog> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
		{

			// recordcount is ref here but passed on as out, so whatever value the caller passes in
			// is overwritten; exceptions from the DAO reach the caller.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere, TableList,"tbl_mms_log", "id", SelectOrder, out recordcount);//调用DAL里面的一个方法
			// Null when the DAO returns no table; otherwise a possibly empty list.
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);

		}
		#endregion  BasicMethod
	}
}
