/*
 * Business layer for contact records: most methods simply forward to a single ClientDao held in a
 * field, and the class itself adds only in-memory caching of one record and the conversion of
 * DataTable rows into Model.Client objects. GetModelList and GetPageList both send their first
 * result table through DataTableToList, so a column added to the contact queries must also be
 * mapped there, and a column missing from them makes that mapper throw.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// 联系人信息
	/// </summary>
	public class ClientBLL
	{
		/// <summary>
		/// Created with each ClientBLL instance; the class holds no other state.
		/// </summary>
		private readonly ClientDao dal=new ClientDao();
		public ClientBLL()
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
            return dal.isExists(mobile);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.Client model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Client model)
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
        /// 通过Groupid删除一条数据
        /// </summary>
        public int DeleteGroup(int groupid)
        {
            return dal.DeleteGroup(groupid);
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Client GetModel(int clientid)
		{
			
			return dal.GetModel(clientid);
		}

		/// <summary>
		/// 得到一个对象实体，并缓存
		/// </summary>
		public Model.Client GetModelByCache(int clientid)
		{
			// One cache entry per contact, e.g. clientid 42 uses the key tbl_clientModel-42.
			string CacheKey = "tbl_clientModel-" + clientid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			// Only a miss reaches the database, and a null result is not stored, so a missing
			// contact is looked up again on every call.
			if (objModel == null)
			{
				// Any failure while loading or caching is swallowed, and the method then returns
				// null just as for a contact that does not exist.
				try
				{
                    objModel = dal.GetModel(clientid);
					if (objModel != null)
					{
						// The absolute expiry passed to the cache is now plus the ModelCache
						// setting in minutes, e.g. a setting of 30 gives half an hour.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
            return (Model.Client)objModel;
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
		public List<Model.Client> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetModelListMobile(string strWhere)
		{
			// Returns exactly what GetList(strWhere) returns; nothing mobile-specific is applied
			// in this layer.
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// Columns are read by name, so the table must contain every column below, including
		/// groupname and call; numeric and date fields are set only when the cell's text is
		/// non-empty, leaving the model default otherwise, while text fields take the cell's text,
		/// so a DBNull cell becomes an empty string.
		/// </summary>
		public List<Model.Client> DataTableToList(System.Data.DataTable dt)
		{
			List<Model.Client> modelList = new List<Model.Client>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model.Client model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = new Model.Client();
					if(dt.Rows[n]["clientid"].ToString()!="")
					{
						model.clientid=int.Parse(dt.Rows[n]["clientid"].ToString());
					}
					model.clientname=dt.Rows[n]["clientname"].ToString();
					model.mobile=dt.Rows[n]["mobile"].ToString();
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if(dt.Rows[n]["groupid"].ToString()!="")
					{
						model.groupid=int.Parse(dt.Rows[n]["groupid"].ToString());
					}
					if(dt.Rows[n]["createtime"].ToString()!="")
					{
						model.createtime=DateTime.Parse(dt.Rows[n]["createtime"].ToString());
					}

                    model.groupname = dt.Rows[n]["groupname"].ToString();
                    model.qq = dt.Rows[n]["qq"].ToString();
                    model.company = dt.Rows[n]["company"].ToString();
                    // birthday is copied as text, while birthdaytime is parsed separately from its
                    // own column.
                    model.birthday = dt.Rows[n]["birthday"].ToString();
                    if (dt.Rows[n]["birthdaytime"].ToString() != "")
                    {
                        model.birthdaytime = DateTime.Parse(dt.Rows[n]["birthdaytime"].ToString());
                    }
                    model.address = dt.Rows[n]["address"].ToString();
                    model.email = dt.Rows[n]["email"].ToString();
                    model.post = dt.Rows[n]["post"].ToString();
                    model.compaymobile = dt.Rows[n]["compaymobile"].ToString();
                    model.remark = dt.Rows[n]["remark"].ToString();
                    model.call = dt.Rows[n]["call"].ToString();
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得所有数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		#endregion  BasicMethod

        #region  分页BasicMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Client> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over the group_client_view view with clientid as the key column; recordcount
            // is whatever the DAO sets.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "group_client_view", "clientid", SelectOrder, out recordcount);
            // No result table gives null, not an empty list, so callers must handle both.
            if (ds.Tables.Count == 0)
                return null;

            return DataTableToList(ds.Tables[0]);
        }
        #endregion  分页BasicMethod
	}
}
