/*
 * Forwards interface, system config and mtmo config requests to one MtmoconfigDao and turns the
 * first result table into Model.Interface lists. GetInterface, GetMMSInterface,
 * GetActiveMMSInterface and GetActiveInterface catch any exception, log it, and report 0 with
 * interfaceid 0 instead of throwing. The single-result sorted lookups hand back a blank model with
 * interfaceID 0 when nothing matches, so callers test interfaceID rather than null.
 * GetModelByCache keeps found interfaces in a shared cache keyed by id. DataTablesHelper builds
 * the models from rows, with different helpers for plain and sorted lists.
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
    /// 业务逻辑类mtmoconfigBLL 的摘要说明。
    /// </summary>
    public class MtmoconfigBLL
    {
        /// <summary>
        /// The only data-access object an instance holds. Every method, including the cached lookup
        /// on a miss, delegates to it.
        /// </summary>
        private readonly SQLServerDAL.MtmoconfigDao dal = new SQLServerDAL.MtmoconfigDao();
        public MtmoconfigBLL()
        { }
        #region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int interfaceID)
        {
            return dal.Exists(interfaceID);
        }
        /// <summary>
        /// 是否启用该通道
        /// </summary>
        public bool enbleInterface(int interfaceID)
        {
            // The answer for the given interface id comes entirely from the data layer.
            return dal.enbleInterface(interfaceID);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Interface model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.Interface model)
        {
            return dal.Update(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
         public int Update(string  sql)
        {
            // This overload forwards a statement string untouched to the data layer's Update and
            // returns its count.
            return dal.Update(sql);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int interfaceID)
        {
            return dal.Delete(interfaceID);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Interface GetModel(int interfaceID)
        {

            return dal.GetModel(interfaceID);
        }
        /// <summary>
        /// 查询系统设置
        /// </summary>
        public Model.config GetConfigModel()
        {

            return dal.GetConfigModel();
        }

        /// <summary>
        /// 查询Mtmo设置
        /// </summary>
        public Model.mtmoconfig getmtmoconfigModel()
        {

            return dal.getmtmoconfigModel();
        }

        /// <summary>
        /// 设置Mtmo设置
        /// </summary>
        public int setmtmoconfig(Model.mtmoconfig configInfo)
        {

            return dal.setmtmoconfig(configInfo);
        }

        /// <summary>
        /// setConfig and setalarmConfig both take a Model.config. Which fields each one writes is
        /// decided by the data layer.
        /// </summary>
        public int setConfig(Model.config configInfo)
        {

            return dal.setConfig(configInfo);
        }

        public int setalarmConfig(Model.config configInfo)
        {

            return dal.setalarmConfig(configInfo);
        }
        /// <summary>
        /// 根据缓存得到实体对象
        /// </summary>
        public Model.Interface GetModelByCache(int interfaceID)
        {
            // The key is the prefix plus the id, so interfaceID 12 uses "InterfaceModel-12".
            string CacheKey = "InterfaceModel-" + interfaceID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // Only a cache miss triggers a database read.
            if (objModel == null)
            {
                try
                {
                    objModel = dal.GetModel(interfaceID);
                    // A null result is not cached, so each lookup of a missing id goes to the data
                    // layer again.
                    if (objModel != null)
                    {
                        // The expiry passed is ModelCache minutes after the store, with a zero
                        // TimeSpan as the last argument. With ModelCache set to 10, the expiry is
                        // ten minutes after the entry is written.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // If the read or the cache write threw, the empty catch discarded the exception.
            // objModel then holds the model when only the cache write failed, and null otherwise.
            // The cast requires anything stored under this key to be a Model.Interface.
            return (Model.Interface)objModel;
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
        public List<Model.Interface> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Interface> DataTableToList(DataTable dt)
        {
            List<Model.Interface> modelList = new List<Model.Interface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Interface model;

                for (int n = 0; n < rowsCount; n++)
                {
                    #region 解语
                    // getInterfaceall builds each model. Rows for which it returns null are
                    // skipped, so the list can be shorter than the table.
                    model = DataTablesHelper.getInterfaceall(dt.Rows[n]);
                    #endregion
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
        /// 获得通道
        /// </summary>
        public int GetInterface(string starttime, string endtime, int userid, int flag, int phonelength, string iscall, int interfacetype, out int interfaceid)
        {

            try
            {
                // The data layer's GetList overload with these filters does the selection. Its
                // return value and interfaceid pass straight back.
                return dal.GetList(starttime, endtime, userid, flag, phonelength, iscall, interfacetype, out  interfaceid);
            }
            catch ( Exception ex)
            {
                // On failure, three log entries record the message, source and full text. Both
                // outputs are then set to 0; the out parameter must be assigned before this
                // return.
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }
        /// <summary>
        /// 获得通道-彩信通道
        /// </summary>
        public int GetMMSInterface(string starttime, string endtime, int userid, int flag, int phonelength, int interfacetype, out int interfaceid)
        {

            try
            {
                // Same pattern as GetInterface but calls GetMMSList, which has no iscall filter.
                return dal.GetMMSList(starttime, endtime, userid, flag, phonelength,  interfacetype, out  interfaceid);
            }
            catch ( Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }
        /// <summary>
        /// 获得通道-彩信通道
        /// </summary>
        public int GetActiveMMSInterface( out int interfaceid)
        {

            try
            {
                // Takes no filters; the data layer alone picks the interface. Failures are handled
                // as in GetInterface.
                return dal.GetActiveMMSInterface( out  interfaceid);
            }
            catch ( Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }
        /// <summary>
        /// 获得上益下益通道
        /// </summary>
        public int GetActiveInterface(out int interfaceid)
        {

            try
            {
                // Calls the data layer's GetInterface. Failures are handled the same way, with
                // both outputs set to 0.
                return dal.GetInterface( out interfaceid);
            }
            catch ( Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }
        /// <summary>
        /// 获得通道最大发送数量
        /// </summary>
        public int GetInterfaceMaxNum(int interfaceid, out int maximum)
        {
            // Unlike the lookups above, this one has no try block, so exceptions from the data
            // layer reach the caller.
            return dal.GetList(interfaceid, out  maximum);

        }
        
        /// <summary>
        /// 更新剩余行数
        /// </summary>
        public int remainPointTask()
        {
            // Forwards to GetInterfaceRemain and returns its int unchanged.
            return dal.GetInterfaceRemain();
        }   /// <summary>
        /// 更新剩余行数
        /// </summary>
        public int GetInterfaceUse()
        {
            return dal.GetInterfaceUse();
        }
        public void SetInterface()
        {
            // Takes no arguments and returns nothing; everything it changes is done in the data
            // layer.
            dal.SetInterface();
        }
         /// <summary>
        /// 获得自然排序通道（3.0.1.5移动合版）
        /// </summary>
       public Model.Interface GetInterfaceForSort(int interfacetype, int phonelength, int userid)
       {
           DataSet ds = dal.GetInterfaceForSort(interfacetype, phonelength, userid);
           // Only the first converted row is used, so the data layer's ordering decides which
           // interface is chosen.
           List<Model.Interface> interfaceList = DataTableToSortList(ds.Tables[0]);
           Model.Interface model = new Model.Interface();
           // With no usable rows, this returns a fresh model with interfaceID and DailyThreshold
           // set to 0 instead of null.
           if (interfaceList.Count < 1)
           {
               model.interfaceID = 0;
               model.DailyThreshold = 0;
           }
           else
           {
               model = interfaceList[0];
           }
           return model;
       }


       public Model.Interface GetInterfaceForUserSort(int interfacetype, int ismms, int phonelength, int userid)
       {
           // Same selection and fallback as GetInterfaceForSort, with an extra ismms value passed
           // down.
           DataSet ds = dal.GetInterfaceForUserSort(interfacetype,ismms, phonelength, userid);
           List<Model.Interface> interfaceList = DataTableToSortList(ds.Tables[0]);
           Model.Interface model = new Model.Interface();
           if (interfaceList.Count < 1)
           {
               model.interfaceID = 0;
               model.DailyThreshold = 0;
           }
           else
           {
               model = interfaceList[0];
           }
           return model;
       }
        /// <summary>
        /// 获得自然排序通道，多个通道平均分发
        /// </summary>
       public List<Model.Interface> GetInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
       {
           DataSet ds = dal.GetInterfaceForSortSplit(interfacetype,  phonelength, userid);
           // Returns every converted row, possibly an empty list, for callers that spread work
           // over several interfaces.
           return DataTableToSortList(ds.Tables[0]);
       }

         /// <summary>
        /// 获得国际闪信自然排序通道（3.0.1.5移动合版）
        /// </summary>
       public Model.Interface GetVmsInterfaceForSort(int interfacetype, int phonelength, int userid)
       {
           // Same first-row-or-blank-model rule as GetInterfaceForSort, using the data layer's Vms
           // query.
           DataSet ds = dal.GetVmsInterfaceForSort(interfacetype, phonelength, userid);
           List<Model.Interface> interfaceList = DataTableToSortList(ds.Tables[0]);
           Model.Interface model = new Model.Interface();
           if (interfaceList.Count < 1)
           {
               model.interfaceID = 0;
               model.DailyThreshold = 0;
           }
           else
           {
               model = interfaceList[0];
           }
           return model;
       }
        /// <summary>
        /// 获得国际闪信自然排序通道，多个通道平均分发
        /// </summary>
       public List<Model.Interface> GetVmsInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
       {
           DataSet ds = dal.GetVmsInterfaceForSortSplit(interfacetype,  phonelength, userid);
           return DataTableToSortList(ds.Tables[0]);
       }

       public List<Model.Interface> DataTableToSortList(DataTable dt)
       {
           List<Model.Interface> modelList = new List<Model.Interface>();
           int rowsCount = dt.Rows.Count;
           if (rowsCount > 0)
           {
               Model.Interface model;

               for (int n = 0; n < rowsCount; n++)
               {

                   // Uses getInterfacesort rather than the getInterfaceall helper used by
                   // DataTableToList, and likewise drops null results.
                   model = DataTablesHelper.getInterfacesort(dt.Rows[n]);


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
        public List<Model.Interface> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_interface", "interfaceid", SelectOrder, out  recordcount);
            // Returns null, not an empty list, when no table comes back. Otherwise the rows are
            // converted with getInterfaceall, not the sort helper.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        ///  多通道分发，通道表里面给出一段，防止号段冲突出现不的号码
        /// </summary>
       public List<Model.Interface> GetInterfaceForSortDataSeg(int interfacetype, int phonelength, int userid,int segs)
       {
           // segs reaches the data layer unchanged, and all converted rows are returned.
           DataSet ds = dal.GetInterfaceForSortDataSeg(interfacetype, phonelength, userid, segs);
           return DataTableToSortList(ds.Tables[0]);
       }
        #endregion  BasicMethod


    }
}
