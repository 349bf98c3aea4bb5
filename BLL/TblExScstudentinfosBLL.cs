/*
 * Business layer for TblExScstudentinfos records that forwards each call to one
 * SQLServerDAL.TblExScstudentinfosDao instance. For list queries it turns the first DataTable into
 * model objects through DataTablesHelper.getTblExScstudentinfoss, dropping rows for which the
 * helper returns null. GetModelByCache puts a cache in front of GetModel, and GetModelByCache and
 * GetPageList log exceptions instead of rethrowing them.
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
	/// TblExScstudentinfos
	/// </summary>
	public class TblExScstudentinfosBLL
	{
		/// <summary>
		/// Created once per BLL instance and shared by every method; the methods add no checks of
		/// their own before calling it.
		/// </summary>
		private readonly SQLServerDAL.TblExScstudentinfosDao dal=new SQLServerDAL.TblExScstudentinfosDao();
		public TblExScstudentinfosBLL()
		{}
		
		
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}


		public int Add(Model.TblExScstudentinfos model)
		{
			return dal.Add(model);
		}
		

		public int Update(Model.TblExScstudentinfos model)
		{
			return dal.Update(model);
		}


		public int Delete(int id)
		{
			
			return dal.Delete(id);
		}
		
		
		public Model.TblExScstudentinfos GetModel(int id)
		{
			
			return dal.GetModel(id);
		}

        public Model.TblExScstudentinfos GetUModel()
        {

            return dal.GetUModel();
        }
		public Model.TblExScstudentinfos GetModelByCache(int id)
		{
			
			// Each id gets its own cache entry, e.g. id 42 uses the key tbl_ex_scstudentinfos-42.
			string CacheKey = "tbl_ex_scstudentinfos-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(id);
					// A null result is not cached, so a missing id is queried again on every call.
					if (objModel != null)
					{
						// The ModelCache setting is read as a number of minutes and added to the
						// current time to form the expiry passed to SetCache.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch(Exception ex)
				{
				    // A failure while loading or caching is logged and swallowed; objModel then
				    // stays null, or holds the loaded model if only the caching step failed, and
				    // the cast below returns that value.
				    Common.LogsHelper.Error("TblExScstudentinfosBLL # {0}", ex.Message);
                    Common.LogsHelper.Error("TblExScstudentinfosBLL # {0}", ex.Source);
                    Common.LogsHelper.Error("TblExScstudentinfosBLL # {0}", ex.ToString());
                    Common.LogsHelper.Error(ex);
				}
			}
			return (Model.TblExScstudentinfos)objModel;
		}
        

		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

        public DataSet GetCollectWhiteList(string startNum)
        {
            return dal.GetCollectWhiteList(startNum);
        }
		
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}

		
		public List<Model.TblExScstudentinfos> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// WhiteDealDataTableToList performs the same row conversion as DataTableToList, so
			// either gives the same list for the same table.
			return WhiteDealDataTableToList(ds.Tables[0]);
		}

        
		public List<Model.TblExScstudentinfos> DataTableToList(DataTable dt)
		{
			List < Model.TblExScstudentinfos > modelList= new List <Model.TblExScstudentinfos>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.TblExScstudentinfos model;
				for (int n = 0; n < rowsCount; n++)
				{
                    model = DataTablesHelper.getTblExScstudentinfoss(dt.Rows[n]);
                    if (model != null){
					    modelList.Add(model);
                    }
				}
			}
			return modelList;
		}
        public List<Model.TblExScstudentinfos> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.TblExScstudentinfos> modelList = new List<Model.TblExScstudentinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScstudentinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScstudentinfoss(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
		
		public DataSet GetAllList()
		{
			return GetList("");
		}

        
        
        public List<Model.TblExScstudentinfos> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // Paging is delegated with the table name tbl_ex_scstudentinfos and key column id;
                // a DataSet with no tables gives null rather than an empty list.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_ex_scstudentinfos", "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0)
                    return null;
                else
                    return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("TblExScstudentinfosBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("TblExScstudentinfosBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("TblExScstudentinfosBLL {0} # ", ex.ToString());
                Common.LogsHelper.Error(ex);
                // recordcount is an out parameter and must be assigned on every path, so the catch
                // sets it to 0 before returning null.
                recordcount = 0;
                return null;
            }
        }

		public List<Model.TblExScstudentinfos> GetModelListUserid(string strWhere)
		{
			// Same conversion as GetModelList, but the rows come from the DAO's GetListUserid
			// query.
			DataSet ds = dal.GetListUserid(strWhere);
			return WhiteDealDataTableToListUserid(ds.Tables[0]);
		}
        public List<Model.TblExScstudentinfos> WhiteDealDataTableToListUserid(DataTable dt)
        {
            List<Model.TblExScstudentinfos> modelList = new List<Model.TblExScstudentinfos>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblExScstudentinfos model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblExScstudentinfoss(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

	}
}
