/*
 * Wraps a DraftDao instance for draft records and passes existence checks, insert, update, delete,
 * single-record and list queries straight through to it. On top of those calls it adds a cached
 * single-record lookup and converts returned DataTables into lists of _draft objects. The paged
 * query fills in the table name and key column itself, and on failure it logs the error and
 * returns null with a zero count.
 */
using System;
using System.Data;
using System.Collections.Generic; 
using LTP.Common;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类Draft 的摘要说明。
	/// </summary>
	public class DraftBLL
	{
		/// <summary>
		/// Every method in this class goes through this one DAO, which is created once per DraftBLL
		/// instance.
		/// </summary>
		private readonly SQLServerDAL.DraftDao dal=new SQLServerDAL.DraftDao();
		public DraftBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int draftid)
		{
			return dal.Exists(draftid);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
        public int Add(Model._draft model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public int Update(Model._draft model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int draftid)
		{
			
			return dal.Delete(draftid);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model._draft GetModel(int draftid)
		{
			
			return dal.GetModel(draftid);
		}

        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model._draft GetModelByCache(int draftid)
        {

            // The key adds the id to a fixed prefix, so draft 42 is cached under
            // "tbl_draftModel-42" and each id has its own entry.
            string CacheKey = "tbl_draftModel-" + draftid;
            object objModel = DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                // Any exception from the lookup or from caching is swallowed without logging, so a
                // failed database read looks the same to the caller as a missing record: null.
                try
                {

                    objModel = dal.GetModel(draftid);
                    if (objModel != null)
                    {
                        // Only non-null results are cached. The "ModelCache" config value sets the
                        // lifetime in minutes, counted from now, and TimeSpan.Zero is passed as
                        // the second timing argument.
                        int ModelCache = ConfigHelper.GetConfigInt("ModelCache");
                        DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // The cast assumes that whatever is stored under this key is a _draft. A value of null
            // passes through the cast as null.
            return (Model._draft)objModel;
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
        public List<Model._draft> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned DataSet is converted.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
        public List<Model._draft> DataTableToList(DataTable dt)
		{
            List<Model._draft> modelList = new List<Model._draft>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
                Model._draft model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = new Model._draft();
					// A DBNull cell turns into "" through ToString, so a NULL column leaves the
					// model's default value. A non-numeric text makes int.Parse throw, and no
					// exception is caught here.
					if(dt.Rows[n]["draftid"].ToString()!="")
					{
						model.draftid=int.Parse(dt.Rows[n]["draftid"].ToString());
					}
					// content is copied as text with no empty check, so a NULL column becomes "".
					model.content=dt.Rows[n]["content"].ToString();
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if(dt.Rows[n]["islong"].ToString()!="")
					{
						model.islong=int.Parse(dt.Rows[n]["islong"].ToString());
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
        public List<Model._draft> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_draft", "draftid", SelectOrder, out recordcount);
                // A DataSet with no tables gives null rather than an empty list, so callers must
                // handle both outcomes.
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("DraftBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("DraftBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("DraftBLL {0} # ", ex.ToString());
                // The out parameter must be assigned on this path, because the exception may be
                // thrown before the DAO sets it.
                recordcount = 0;
                return null;
            }
        }
	
		#endregion  BasicMethod
	}
}
