/*
 * Business layer for MMS sub-tasks. An instance owns one MMSTaskDao, passes writes and single
 * lookups through it, and turns the DataSets it returns into typed lists. Four converters each
 * expect the fixed column set of a different query: per-user totals, per-interface totals,
 * per-task status counts, and sub-task rows in a plain and a joined form. Every converter parses
 * numeric and date columns only when their text is non-empty, so SQL NULLs leave the model's
 * defaults in place. The paged methods name a view and a column for the DAO and return null when
 * no table comes back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// mmstask
	/// </summary>
	public class MMSTaskBLL
	{
		/// <summary>
		/// One DAO per BLL instance, shared by every method below, including the cached lookup.
		/// </summary>
		private readonly MMSTaskDao dal=new MMSTaskDao();
		public MMSTaskBLL()
		{}
		#region  BasicMethod
 
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int SubTaskID)
		{
			return dal.Exists(SubTaskID);
		}
		
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.mmstask model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.mmstask model)
		{
		     dal.Update(model);
		}
         
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int SubTaskID)
		{
			
			dal.Delete(SubTaskID);
		}
		#endregion  BasicMethod

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.mmstask GetModel(int SubTaskID)
        {
             // This lookup always goes to the DAO; GetModelByCache is the variant that checks the
             // cache first.
             return dal.GetModel(SubTaskID);
        }

        /// <summary>
        /// 得到每一个用户的成功记录和总记录
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
         public List<Model.counttask> GetCountList(string strWhere)
        {
              // The per-user query must return userid, tasknum, total, success, realname, company
              // and account. The first table is read without a count check, so the DataSet must
              // contain one.
              DataSet ds = dal.GetCountList(strWhere);

              return DataTableCountToList(ds.Tables[0]);

        }

         public List<Model.mmsstatuscount> GetStatusCountList(string strWhere)
         {
             // GetPageStatusList uses the same converter, so this query and mms_status_view must
             // both supply every column that DataTableToMMSStatusCountList reads.
             DataSet ds = dal.GetStatusCountList(strWhere);

             return DataTableToMMSStatusCountList(ds.Tables[0]);
         }

        /// <summary>
        /// 得到每个接口的个数
        /// </summary>
        /// <param name="strWhere"></param>
        /// <returns></returns>
         public List<Model.counttask> GetInterfaceCountList(string strWhere)
         {
             // Only interfaceID, total, success and interfaceName are filled from this query; the
             // user fields of each counttask stay at their defaults.
             DataSet ds = dal.GetInterfaceCountList(strWhere);

             return DataTableInterfaceCountToList(ds.Tables[0]);
         }


		/// <summary>
        /// 得到一个对象实体，从缓存中。
        /// </summary>
        public Model.mmstask GetModelByCache(int SubTaskID)
        {
            // The key is the prefix plus the id, for example SubTaskID 15 gives
            // "tbl_mms_sub_taskModel-15". An entry lives for ModelCache minutes, and a null result
            // is never stored, so a missing sub-task is fetched again on every call.
            string CacheKey = "tbl_mms_sub_taskModel-" + SubTaskID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(SubTaskID);
                    if (objModel != null)
                    {
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // Any exception from the load or the config read is swallowed. The result is then null
            // if loading failed, or the uncached model if only the config read or cache write
            // failed.
            return (Model.mmstask)objModel;
        }


         /// <summary>
         /// Maps per-interface totals. Its table needs interfaceID, total, success and
         /// interfaceName; any missing column makes the row indexer throw ArgumentException.
         /// </summary>
         public List<counttask> DataTableInterfaceCountToList(DataTable dt)
         {
             List<counttask> InterfaceCountList = new List<counttask>();
             int rowsCount = dt.Rows.Count;
             if (rowsCount > 0)
             {
                 counttask counttask;
                 for (int n = 0; n < rowsCount; n++)
                 {

                     counttask = new counttask();
                     // DBNull prints as "", so a NULL interfaceID leaves the field at its default
                     // instead of reaching int.Parse. The same test guards every numeric and date
                     // column in the converters below.
                     if (dt.Rows[n]["interfaceID"].ToString() != "")
                     {
                         counttask.interfaceid = int.Parse(dt.Rows[n]["interfaceID"].ToString());
                     }
                     if (dt.Rows[n]["total"].ToString() != "")
                     {
                         counttask.total = int.Parse(dt.Rows[n]["total"].ToString());
                     }
                     if (dt.Rows[n]["success"].ToString() != "")
                     {
                         counttask.success = int.Parse(dt.Rows[n]["success"].ToString());
                     }
                     // Text columns are copied without a check, so a NULL name becomes "".
                     counttask.interfacename = dt.Rows[n]["interfaceName"].ToString();


                     InterfaceCountList.Add(counttask);
                 }
             }
             return InterfaceCountList;
         }



         /// <summary>
         /// Maps per-user totals from the table returned for GetCountList. One counttask is added
         /// per row, and an empty table gives an empty list.
         /// </summary>
         public List<counttask> DataTableCountToList(DataTable dt)
         {
             List<counttask> CountList = new List<counttask>();
             int rowsCount = dt.Rows.Count;
             if (rowsCount > 0)
             {
                 counttask counttask;
                 for (int n = 0; n < rowsCount; n++)
                 {

                     counttask = new counttask();
                     // For example, a row with userid "7", tasknum "3", total "120" and a NULL
                     // success gives userid 7, tasknum 3 and total 120, with success left at its
                     // default.
                     if (dt.Rows[n]["userid"].ToString() != "")
                     {
                         counttask.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                     }
                     if (dt.Rows[n]["tasknum"].ToString() != "")
                     {
                         counttask.tasknum = int.Parse(dt.Rows[n]["tasknum"].ToString());
                     }
                     if (dt.Rows[n]["total"].ToString() != "")
                     {
                         counttask.total = int.Parse(dt.Rows[n]["total"].ToString());
                     }
                     if (dt.Rows[n]["success"].ToString() != "")
                     {
                         counttask.success = int.Parse(dt.Rows[n]["success"].ToString());
                     }
                     // Realname, company and account are copied as text, with NULLs becoming "".
                     counttask.realname = dt.Rows[n]["realname"].ToString();
                     counttask.company = dt.Rows[n]["company"].ToString();
                     counttask.account = dt.Rows[n]["account"].ToString();
                     

                     CountList.Add(counttask);
                 }
             }
             return CountList;
         }



        /// <summary>
        /// 彩信每一个用户的总个数和已经发送的成功等状态的个数
        /// </summary>
         public List<mmsstatuscount> DataTableToMMSStatusCountList(DataTable dt)
         {
             // The list is filled in row order, one mmsstatuscount per row. The same converter
             // serves both the GetStatusCountList query and the mms_status_view page.
             List<mmsstatuscount> InterfaceCountList = new List<mmsstatuscount>();
             int rowsCount = dt.Rows.Count;
             if (rowsCount > 0)
             {
                 mmsstatuscount counttask;
                 for (int n = 0; n < rowsCount; n++)
                 {

                     counttask = new mmsstatuscount();
                     if (dt.Rows[n]["TaskID"].ToString() != "")
                     {
                         counttask.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                     }
                     // TaskName is copied without a check, unlike TaskID, so a NULL name comes out
                     // as "".
                     counttask.TaskName = dt.Rows[n]["TaskName"].ToString();
                     if (dt.Rows[n]["acceptfail"].ToString() != "")
                     {
                         // The four status counters (acceptfail, noknow, success, sendfail) are
                         // each parsed independently, so one NULL counter does not affect the
                         // others.
                         counttask.acceptfail = int.Parse(dt.Rows[n]["acceptfail"].ToString());
                     }
                     if (dt.Rows[n]["noknow"].ToString() != "")
                     {
                         counttask.noknow = int.Parse(dt.Rows[n]["noknow"].ToString());
                     }

                     if (dt.Rows[n]["success"].ToString() != "")
                     {
                         counttask.success = int.Parse(dt.Rows[n]["success"].ToString());
                     }

                     if (dt.Rows[n]["sendfail"].ToString() != "")
                     {
                         counttask.sendfail = int.Parse(dt.Rows[n]["sendfail"].ToString());
                     }

                     if (dt.Rows[n]["Status"].ToString() != "")
                     {
                         counttask.Status = int.Parse(dt.Rows[n]["Status"].ToString());
                     }

                     if (dt.Rows[n]["UserID"].ToString() != "")
                     {
                         counttask.UserID = int.Parse(dt.Rows[n]["UserID"].ToString());
                     }
                     counttask.company = dt.Rows[n]["company"].ToString();
                     counttask.realname = dt.Rows[n]["realname"].ToString();
                     counttask.account = dt.Rows[n]["account"].ToString();
                     if (dt.Rows[n]["CreateTime"].ToString() != "")
                     {
                         // The column text is parsed back with DateTime.Parse under the current
                         // culture. The empty check covers only NULL, and text that does not parse
                         // still throws.
                         counttask.CreateTime = DateTime.Parse(dt.Rows[n]["CreateTime"].ToString());
                     }
                     if (dt.Rows[n]["TotalCount"].ToString() != "")
                     {
                         // TotalCount sits beside the status counters on the same row; this
                         // converter does not sum or check them against it.
                         counttask.TotalCount = int.Parse(dt.Rows[n]["TotalCount"].ToString());
                     }


                     InterfaceCountList.Add(counttask);
                 }
             }
             return InterfaceCountList;

         }



        #region  ExtensionMethod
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
            // Passed to the DAO unchanged; the meaning of Top, strWhere and filedOrder is settled
            // there.
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.mmstask> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // DataTableToMMSList does not read TaskName, InterfaceName or company, so this plain
            // list query needs only the sub-task columns. The first table must exist, because it
            // is read without a count check.
            return DataTableToMMSList(ds.Tables[0]);
        }
        /// <summary>
        /// 将相应的值转换为list
        /// </summary>
        public List<mmstask> DataTableToMMSList(DataTable dt)
        {
            List<mmstask> modelList = new List<mmstask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                mmstask counttask;
                for (int n = 0; n < rowsCount; n++)
                {

                    counttask = new mmstask();
                    if (dt.Rows[n]["SubTaskID"].ToString() != "")
                    {
                        counttask.SubTaskID = int.Parse(dt.Rows[n]["SubTaskID"].ToString());
                    }
                    if (dt.Rows[n]["TaskID"].ToString() != "")
                    {
                        counttask.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                    }
                    if (dt.Rows[n]["Status"].ToString() != "")
                    {
                        counttask.Status = int.Parse(dt.Rows[n]["Status"].ToString());
                    }
                    // File paths, both absolute and relative, are copied as text, with NULL
                    // becoming "".
                    counttask.MMFilePath = dt.Rows[n]["MMFilePath"].ToString();
                    counttask.NoFilePath = dt.Rows[n]["NoFilePath"].ToString();
                    if (dt.Rows[n]["TotalCount"].ToString() != "")
                    {
                        counttask.TotalCount = int.Parse(dt.Rows[n]["TotalCount"].ToString());
                    }
                    if (dt.Rows[n]["CurrentIndex"].ToString() != "")
                    {
                        counttask.CurrentIndex = int.Parse(dt.Rows[n]["CurrentIndex"].ToString());
                    }
                    if (dt.Rows[n]["InterfaceId"].ToString() != "")
                    {
                        counttask.InterfaceId = int.Parse(dt.Rows[n]["InterfaceId"].ToString());
                    }
                    if (dt.Rows[n]["Priority"].ToString() != "")
                    {
                        counttask.Priority = int.Parse(dt.Rows[n]["Priority"].ToString());
                    }
                    if (dt.Rows[n]["success"].ToString() != "")
                    {
                        counttask.success = int.Parse(dt.Rows[n]["success"].ToString());
                    }
                    if (dt.Rows[n]["UserId"].ToString() != "")
                    {
                        counttask.UserId = int.Parse(dt.Rows[n]["UserId"].ToString());
                    }
                    counttask.MMFileRelativePath = dt.Rows[n]["MMFileRelativePath"].ToString();
                    counttask.NoFileRelativePath = dt.Rows[n]["NoFileRelativePath"].ToString();
                    // IsLocked stays as the raw column text and is not parsed into a flag.
                    counttask.IsLocked = dt.Rows[n]["IsLocked"].ToString();
                    counttask.Remark = dt.Rows[n]["Remark"].ToString();
                    if (dt.Rows[n]["AtTime"].ToString() != "")
                    {
                        counttask.AtTime = DateTime.Parse(dt.Rows[n]["AtTime"].ToString());
                    }

                    if (dt.Rows[n]["CreateTime"].ToString() != "")
                    {
                        // The CreateTime column fills the lower-case createtime property; AtTime
                        // above goes through the same parse.
                        counttask.createtime = DateTime.Parse(dt.Rows[n]["CreateTime"].ToString());
                    }
                   
                    modelList.Add(counttask);
                }
            }
            return modelList;
        }



        /// <summary>
        /// 将相应的值转换为list
        /// </summary>
        public List<mmstask> DataTableToList(DataTable dt)
        {
            // Reads everything DataTableToMMSList reads plus TaskName, InterfaceName and company.
            // Its table must therefore come from a query that supplies those, such as the
            // mmstask_user_interface_view page below.
            List<mmstask> modelList = new List<mmstask>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                mmstask counttask;
                for (int n = 0; n < rowsCount; n++)
                {

                    counttask = new mmstask();
                    if (dt.Rows[n]["SubTaskID"].ToString() != "")
                    {
                        counttask.SubTaskID = int.Parse(dt.Rows[n]["SubTaskID"].ToString());
                    }
                    if (dt.Rows[n]["TaskID"].ToString() != "")
                    {
                        counttask.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                    }
                    if (dt.Rows[n]["Status"].ToString() != "")
                    {
                        counttask.Status = int.Parse(dt.Rows[n]["Status"].ToString());
                    }
                    counttask.MMFilePath = dt.Rows[n]["MMFilePath"].ToString();
                    counttask.NoFilePath = dt.Rows[n]["NoFilePath"].ToString();
                    if (dt.Rows[n]["TotalCount"].ToString() != "")
                    {
                        counttask.TotalCount = int.Parse(dt.Rows[n]["TotalCount"].ToString());
                    }
                    if (dt.Rows[n]["CurrentIndex"].ToString() != "")
                    {
                        counttask.CurrentIndex = int.Parse(dt.Rows[n]["CurrentIndex"].ToString());
                    }
                    if (dt.Rows[n]["InterfaceId"].ToString() != "")
                    {
                        counttask.InterfaceId = int.Parse(dt.Rows[n]["InterfaceId"].ToString());
                    }
                    if (dt.Rows[n]["Priority"].ToString() != "")
                    {
                        counttask.Priority = int.Parse(dt.Rows[n]["Priority"].ToString());
                    }
                    if (dt.Rows[n]["success"].ToString() != "")
                    {
                        counttask.success = int.Parse(dt.Rows[n]["success"].ToString());
                    }
                    if (dt.Rows[n]["UserId"].ToString() != "")
                    {
                        counttask.UserId = int.Parse(dt.Rows[n]["UserId"].ToString());
                    }
                    counttask.MMFileRelativePath = dt.Rows[n]["MMFileRelativePath"].ToString();
                    counttask.NoFileRelativePath = dt.Rows[n]["NoFileRelativePath"].ToString();
                    counttask.TaskName = dt.Rows[n]["TaskName"].ToString();
                    counttask.IsLocked = dt.Rows[n]["IsLocked"].ToString();
                    counttask.Remark = dt.Rows[n]["Remark"].ToString();
                    // InterfaceName is assigned only when non-empty, so a NULL leaves the model's
                    // own default rather than setting "".
                    if (dt.Rows[n]["InterfaceName"].ToString() != "")
                    {
                        counttask.InterfaceName = dt.Rows[n]["InterfaceName"].ToString();
                    }

                    // Company is copied unchecked, so a NULL becomes "".
                    counttask.company = dt.Rows[n]["company"].ToString();
                    if (dt.Rows[n]["AtTime"].ToString() != "")
                    {
                        counttask.AtTime = DateTime.Parse(dt.Rows[n]["AtTime"].ToString());
                    }

                    if (dt.Rows[n]["CreateTime"].ToString() != "")
                    {
                        counttask.createtime = DateTime.Parse(dt.Rows[n]["CreateTime"].ToString());
                    }
                    
                    modelList.Add(counttask);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得所有记录
        /// </summary>
        public DataSet GetAllList()
        {
            // An empty filter string is forwarded to GetList, which passes it on to the DAO.
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.mmsstatuscount> GetPageStatusList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            //tbl_mms_sub_task,tbl_batchmms任务表的状态表的视图
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "mms_status_view", "TaskID", SelectOrder, out recordcount);
            // Returns null when the DAO gives back no table, and an empty list when the table has
            // no rows; recordcount is whatever the DAO set.
            if (ds.Tables.Count == 0) return null;
            // The page comes from mms_status_view, with TaskID handed to the DAO as the column
            // name, and is mapped with the status converter.
            return DataTableToMMSStatusCountList(ds.Tables[0]);
        }


        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.mmstask> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            //tbl_mms_sub_task,tbl_batchmms任务表的状态表的视图
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "mmstask_user_interface_view", "SubTaskID", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            // The joined view supplies TaskName, InterfaceName and company, which is why this page
            // uses DataTableToList rather than DataTableToMMSList.
            return DataTableToList(ds.Tables[0]);
        }



        #endregion  ExtensionMethod
    }
}
