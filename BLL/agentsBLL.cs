/*
 * Provides a business layer over agentsDao for agent records keyed by clientid, passing most calls
 * straight through. It adds a cached single-record read and list mapping. Rows are turned into
 * models by the data object's own DataRowToModel rather than a Common helper, and rows that map to
 * null are dropped.
 */
using Model;
using System;  
using System.Data;  
using System.Collections.Generic;
using Common;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// agents
	/// </summary>
	public class agentsBLL
	{   
		private readonly SQLServerDAL.agentsDao dal=new SQLServerDAL.agentsDao();
		public agentsBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int clientid)
		{
			return dal.Exists(clientid);
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool isExists(string mobile)
		{
			// Looks up by mobile, whereas Exists uses clientid.
			return dal.isExists(mobile);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.agents model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.agents model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int UpdateCreate(Model.agents model)
		{
			// A second update path beside Update; both hand the whole model to the data layer and
			// return its int result.
			return dal.UpdateCreate(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int clientid)
		{
			
			return dal.Delete(clientid);
		}

        /// <summary>
        /// 删除一组数据
        /// </summary>
        public int DeleteGroup(int groupid)
		{
			return dal.DeleteGroup(groupid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.agents GetModel(int clientid)
		{
			
			return dal.GetModel(clientid);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.agents GetModelByCache(int clientid)
		{
			
			// For clientid 7 the key is "tbl_agentsModel-7"; the stored time is the "ModelCache"
			// config value in minutes ahead of now.
			string CacheKey = "tbl_agentsModel-" + clientid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// Exceptions are swallowed without logging: a failed load yields null, and a null
				// record is never cached.
				try
				{
					objModel = dal.GetModel(clientid);
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.agents)objModel;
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
		public List<Model.agents> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Tables[0] is read with no table count check, unlike in GetPageList.
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.agents> DataTableToList(DataTable dt)
		{
			List<Model.agents> modelList = new List<Model.agents>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.agents model;
				for (int n = 0; n < rowsCount; n++)
				{
					// Mapping uses dal.DataRowToModel, and rows it returns as null are left out of
					// the list.
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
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
		public List<Model.agents> GetPageList(int PageSize,int PageIndex,string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			// Pages tbl_agents on clientid; it returns null when no table comes back, otherwise a
			// list that may be empty.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere, TableList, "tbl_agents", "clientid", SelectOrder,out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}

		#endregion  BasicMethod
	}
}
