/*
 * Business-layer access to Model.send rows through one SQLServerDAL.SendDao per instance. Most
 * methods forward unchanged. GetModelByCache adds an LTP.Common.DataCache lookup keyed by teleid.
 * GetModelList and GetPageList both map the DAO's first table through DataTableToList, which
 * parses columns by name. GetPageList fixes the table and key column and lets exceptions
 * propagate.
 */
using System;
using System.Collections.Generic;

using System.Data;
using LTP.Common;

namespace BLL
{
	/// <summary>
	/// tbl_send_BLL
	/// </summary>
	public class SendBLL
	{
        /// <summary>
        /// One DAO per SendBLL; the class holds no other state.
        /// </summary>
        private readonly SQLServerDAL.SendDao dal = new SQLServerDAL.SendDao();
		public SendBLL()
		{}

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

		#region  BasicMethod

        /// <summary>
	    /// 是否存在该记录
	    /// </summary>
		public bool Exists(int teleid)
		{
			return dal.Exists(teleid);
		}


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.send model)
        {
            return dal.Add(model);
        }



        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.send model)
        {
            return dal.Update(model);
        }
        

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int teleid)
        {
			
            return dal.Delete(teleid);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.send GetModel(int teleid)
        {			
			return dal.GetModel(teleid);
        }

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.send GetModelByCache(int teleid)
		{
			
			// For example, teleid 9 gives "sendModel-9". On a miss only a non-null model is
			// stored, for ModelCache minutes from now, with TimeSpan.Zero as the last argument.
			string CacheKey = "sendModel-" + teleid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// Exceptions are discarded without logging, so a failed load and a missing record
				// both return null.
				try
				{
                    objModel = dal.GetModel(teleid);
					if (objModel != null)
					{
						int ModelCache =LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.send)objModel;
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.send> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Assumes the DAO returns at least one table; otherwise indexing Tables[0] throws.
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<Model.send> DataTableToList(DataTable dt)
		{
			List<Model.send> modelList = new List<Model.send>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.send model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.send();
                    // Empty checks guard each parse: a NULL column becomes "" and leaves the field
                    // at its default. Other unparsable text throws FormatException and stops the
                    // whole conversion.
                    if (dt.Rows[n]["teleid"].ToString() != "")
                    {
                        model.teleid = int.Parse(dt.Rows[n]["teleid"].ToString());
                    }
					// telephone is copied as text, so NULL becomes an empty string rather than
					// null.
					model.telephone=dt.Rows[n]["telephone"].ToString();
                    if (dt.Rows[n]["taskid"].ToString() != "")
                    {
                        model.taskid = int.Parse(dt.Rows[n]["taskid"].ToString());
                    }
                    if (dt.Rows[n]["createtime"].ToString() != "")
                    {
                        model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
                    }
                    if (dt.Rows[n]["status"].ToString() != "")
                    {
                        model.status = int.Parse(dt.Rows[n]["status"].ToString());
                    }

					modelList.Add(model);
				}
			}
			return modelList;
		}
        #endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Forwards an empty condition string to this class's one-argument GetList.
			return GetList("");
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.send> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table and key column are fixed to "tbl_send" and "teleid". recordcount comes
            // from the DAO's out argument, and exceptions reach the caller.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_send", "teleid",SelectOrder, out recordcount);
            // No tables returns null rather than an empty list, so callers must check for both.
            if (ds.Tables.Count == 0)
                return null;
            return DataTableToList(ds.Tables[0]);
        }

        #endregion  ExtensionMethod

    }
}
