/*
 * Business layer for the black-user records, passing each call to a BlackuserDao instance. On top
 * of the DAO it adds a cached single-record lookup, paged listing that logs failures, and three
 * DataTable-to-model mappers that copy different column sets: full, basic, and userid only. Which
 * mapper runs depends on the list method called, so a returned Blackuser may leave some fields at
 * their defaults.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;

namespace BLL
{
	/// <summary>
	/// Blackuser
	/// </summary>
	public class BlackuserBLL
	{
		/// <summary>
		/// One DAO per BLL instance; every method reads through it.
		/// </summary>
		private readonly SQLServerDAL.BlackuserDao dal=new SQLServerDAL.BlackuserDao();
		public BlackuserBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Blackuser model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Blackuser model)
		{
			return dal.Update(model);
		}
		public int UpdateU(Model.Blackuser model)
		{
			return dal.UpdateU(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			return dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Blackuser GetModel(int id)
		{			
			return dal.GetModel(id);
		}
		public Model.Blackuser GetUModel(int userid)
		{

			return dal.GetUModel(userid);
		}
		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.Blackuser GetModelByCache(int id)
		{
			
			// The cache key joins a fixed prefix with the id, for example id 5 gives
			// "tbl_black_userModel-5".
			string CacheKey = "tbl_black_userModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			// Only a cache miss reaches the database; any exception in the lookup is swallowed,
			// leaving objModel null, so the method returns null.
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					// Null results are not cached, so a missing id hits the database again on
					// every call.
					if (objModel != null)
					{
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						// Absolute expiry of ModelCache minutes from now; TimeSpan.Zero means no
						// sliding expiration, so reads do not extend the entry.
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			return (Model.Blackuser)objModel;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		public DataSet GetCollectBlackuserList(string startNum)
		{
			return dal.GetCollectBlackuserList(startNum);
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
		public List<Model.Blackuser> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Uses the basic mapper, so realname, account and Company stay unset in these results.
			return BlackuserDealDataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 将对象转换为实体
		/// </summary>
		public List<Model.Blackuser> DataTableToList(DataTable dt)
		{
			// Full mapper: besides the basic columns it needs realname, account and company in the
			// table, or the column lookup throws.
			List<Model.Blackuser> modelList = new List<Model.Blackuser>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.Blackuser model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.Blackuser();
					model.mobile = dt.Rows[n]["mobile"].ToString();
					
					// A DBNull value's ToString gives "", so null columns are skipped and keep the
					// model's default; a non-empty value that doesn't parse throws.
					if (dt.Rows[n]["createtime"].ToString() != "")
					{
						model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
					}
					if (dt.Rows[n]["id"].ToString() != "")
					{
						model.id = int.Parse(dt.Rows[n]["id"].ToString());
					}
					if (dt.Rows[n]["userid"].ToString() != "")
					{
						model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
					}
					model.realname = dt.Rows[n]["realname"].ToString();
					model.account = dt.Rows[n]["account"].ToString();
					model.Company = dt.Rows[n]["company"].ToString();
					modelList.Add(model);
				}
			}
			return modelList;
		}
		public List<Model.Blackuser> BlackuserDealDataTableToList(DataTable dt)
		{
			// Basic mapper: reads only mobile, createtime, id and userid, so it works on result
			// sets without the name and company columns.
			List<Model.Blackuser> modelList = new List<Model.Blackuser>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.Blackuser model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.Blackuser();
					model.mobile = dt.Rows[n]["mobile"].ToString();
					
					if (dt.Rows[n]["createtime"].ToString() != "")
					{
						model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
					}
					if (dt.Rows[n]["id"].ToString() != "")
					{
						model.id = int.Parse(dt.Rows[n]["id"].ToString());
					}
					if (dt.Rows[n]["userid"].ToString() != "")
					{
						model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
					}
					
					modelList.Add(model);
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
        public List<Model.Blackuser> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Pages over the black_user_view source keyed by id, and maps with the full
                // mapper, so the view must supply realname, account and company.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "black_user_view", "id", SelectOrder, out recordcount);//调用DAL里面的一个方法
                // Returns null rather than an empty list when no table comes back; callers must
                // handle both.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ee)
            {
                Common.LogsHelper.Error("BlackuserBLL {0} # ", ee.Message);
                Common.LogsHelper.Error("BlackuserBLL {0} # ", ee.Source);
                Common.LogsHelper.Error("BlackuserBLL {0} # ", ee.ToString());
                // On failure the error is logged, the count is forced to 0 and null is returned,
                // so the caller sees no exception.
                recordcount = 0;
                return null;
            }
        }

        /// <summary>
        /// 获取不重复的用户id
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<Model.Blackuser> GetModelListUserid(string strWhere)
        {
            DataSet ds = dal.GetListUserid(strWhere);
            return BlackuserDealDataTableToListUserid(ds.Tables[0]);
        }

        /// <summary>
        /// Fills only userid; a row with an empty userid still adds a model whose userid is left at
        /// its default.
        /// </summary>
        public List<Model.Blackuser> BlackuserDealDataTableToListUserid(DataTable dt)
        {
            List<Model.Blackuser> modelList = new List<Model.Blackuser>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Blackuser model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Blackuser();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }


		#endregion  BasicMethod
	}
}
