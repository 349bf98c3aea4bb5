/*
 * Business layer for sending channels: most methods forward to one InterfaceDao, and the class
 * adds caching of a single channel, mapping of rows to Model.Interface, and choosing a channel for
 * a send. Single-channel choosers take the first row of an ordered DAO result and return a blank
 * model with interfaceID 0 when nothing matches, while the list variants return every mapped row.
 * The four lookups wrapped in try/catch log any exception and report 0 through both the return
 * value and the out parameter, and getRegModeInterface also returns 0 when no row matches, so
 * callers treat 0 as no channel.
 */
using System;
using System.Data;
using System.Web;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
using Common;

namespace BLL
{
    /// <summary>
    /// 通道接口信息
    /// </summary>
    public class InterfaceBLL
    {
        /// <summary>
        /// Created with each InterfaceBLL instance and shared by all its methods.
        /// </summary>
        private readonly InterfaceDao dal = new InterfaceDao();
        public InterfaceBLL()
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
        /// 启用接口
        /// </summary>
        public bool enbleInterface(int interfaceID)
        {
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
        /// 更新数据列表
        /// </summary>
        public int Update(string sql)
        {
            // Takes a whole statement text rather than a model; the result is the count the DAO
            // returns.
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
        /// 得到一个对象信道信息
        /// </summary>
        public Model.config GetConfigModel()
        {

            return dal.GetConfigModel();
        }

        /// <summary>
        /// 设置配置文件信息
        /// </summary>
        public int setConfig(Model.config configInfo)
        {
            return dal.setConfig(configInfo);
        }

        /// <summary>
        /// 设置配置文件信息
        /// </summary>
        public int setalarmConfig(Model.config configInfo)
        {
            return dal.setalarmConfig(configInfo);
        }

        /// <summary>
        /// 得到一个对象实体，并缓存
        /// </summary>
        public Model.Interface GetModelByCache(int interfaceID)
        {
            // One cache entry per channel, e.g. interfaceID 7 uses the key InterfaceModel-7.
            string CacheKey = "InterfaceModel-" + interfaceID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // A miss reads the database; a null result is not stored, so an unknown id is read
            // again on every call.
            if (objModel == null)
            {
                // Any failure is swallowed and the method returns null, the same as for a channel
                // that does not exist.
                try
                {
                    objModel = dal.GetModel(interfaceID);
                    if (objModel != null)
                    {
                        // The absolute expiry handed to the cache is now plus ModelCache minutes.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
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
        /// Each row goes through DataTablesHelper.getInterfaceall, and rows it returns null for are
        /// dropped, so the list can be shorter than the table.
        /// </summary>
        public List<Model.Interface> DataTableToList(System.Data.DataTable dt)
        {
            List<Model.Interface> modelList = new List<Model.Interface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    Model.Interface model = DataTablesHelper.getInterfaceall(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 注册/提醒短信用的通道: 符合条件的启用短信通道中优先级最高者, 没有时为0
        /// </summary>
        public int getRegModeInterface(string strWhere)
        {
            // The fixed conditions are appended with a leading and, so strWhere must be a
            // complete, non-empty condition: userid=5 becomes userid=5 and status=1 and ismms=0;
            // top 1 ordered by priority descending yields the highest-priority match.
            DataSet ds = dal.GetList(1, strWhere + " and status=1 and ismms=0 ", "priority desc");
            // No matching channel returns 0.
            if (ds.Tables[0].Rows.Count == 0)
                return 0;
            // There is no catch here, so a DAO or parse failure reaches the caller.
            return int.Parse(ds.Tables[0].Rows[0]["interfaceID"].ToString());
        }

        /// <summary>
        /// 获得所有数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            return GetList("");
        }

        /// <summary>
        /// 获得所有SP通道列表
        /// </summary>
        public int GetInterface(string starttime, string endtime, int userid, int flag, int phonelength, string iscall, int interfacetype, out int interfaceid)
        {
            // On success both the count and interfaceid come from the DAO's eight-argument GetList
            // overload.
            try
            {
                return dal.GetList(starttime, endtime, userid, flag, phonelength, iscall, interfacetype, out interfaceid);
            }

            catch (Exception ex)
            {
                // Message, source and full text are logged as three separate entries.
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                // An out parameter must be assigned on every path, so the catch sets interfaceid
                // to 0 along with the return value.
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 获得所有SP通道列表
        /// </summary>
        public int GetMMSInterface(string starttime, string endtime, int userid, int flag, int phonelength, int interfacetype, out int interfaceid)
        {
            try
            {
                // Same error handling as GetInterface, but calls GetMMSList, which takes no iscall
                // argument.
                return dal.GetMMSList(starttime, endtime, userid, flag, phonelength, interfacetype, out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// Takes no filter at all: the DAO alone decides which MMS channel is returned, and any
        /// exception yields 0 for both results.
        /// </summary>
        public int GetActiveMMSInterface(out int interfaceid)
        {
            try
            {
                return dal.GetActiveMMSInterface(out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        public int GetActiveInterface(out int interfaceid)
        {
            try
            {
                // Calls the DAO's GetInterface(out int), not a method named after this one.
                return dal.GetInterface(out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 获得SP通道的日发量
        /// </summary>
        public int GetInterfaceMaxNum(int interfaceid, out int maximum)
        {
            // No try/catch: exceptions reach the caller, and maximum is set by the DAO overload
            // GetList(int, out int).
            return dal.GetList(interfaceid, out maximum);
        }
        /// <summary>
        /// 获得通道的剩余发送量
        /// </summary>
        public int remainPointTask()
        {
            return dal.GetInterfaceRemain();
        }

        /// <summary>
        /// 获得所有SP通道列表的随机数
        /// </summary>
        public int GetInterfaceUse()
        {
            return dal.GetInterfaceUse();
        }

        /// <summary>
        /// 加载通道变量
        /// </summary>
        public void SetInterface()
        {
            dal.SetInterface();
        }
        #endregion  BasicMethod

        #region  ExtensionMethod
        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public Model.Interface GetInterfaceForSort(int interfacetype, int phonelength, int userid)
        {
            DataSet ds = dal.GetInterfaceForSort(interfacetype, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);
            // A blank model is built first so that an empty result yields interfaceID 0 and
            // DailyThreshold 0 instead of null; callers test interfaceID rather than null.
            Interface model = new Model.Interface();
            if (modelList.Count < 1)
            {
                model.interfaceID = 0;
                model.DailyThreshold = 0;
            }
            else
            {
                // Only the first row is used, so the DAO's row order decides which channel is
                // chosen.
                model = modelList[0];
            }
            return model;
        }

        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public List<Interface> GetInterfaceForSort1Alls(int interfacetype, int phonelength, int userid)
        {
            DataSet ds = dal.GetInterfaceForSort1Alls(interfacetype, phonelength, userid);
            // Returns every mapped row in DAO order; an empty result gives an empty list, not
            // null.
            return DataTableToSortList(ds.Tables[0]);
        }


        /// <summary>
        /// 获得用户指定的通道发送优先级的通道
        /// </summary>
        public Model.Interface GetInterfaceForUserSort(int interfacetype, int ismms, int phonelength, int userid)
        {
            // Same first-row choice as GetInterfaceForSort, with ismms also passed to the DAO's
            // user-specific query.
            DataSet ds = dal.GetInterfaceForUserSort(interfacetype, ismms, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);
            Interface model = new Model.Interface();
            if (modelList.Count < 1)
            {
                model.interfaceID = 0;
                model.DailyThreshold = 0;
            }
            else
            {
                model = modelList[0];
            }
            return model;
        }

        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public List<Interface> GetInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            DataSet ds = dal.GetInterfaceForSortSplit(interfacetype, phonelength, userid);
            return DataTableToSortList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public List<Interface> GetInterfacesAlls(int interfacetype, int ismms, int phonelength, int userid)
        {
            DataSet ds = dal.GetInterfacesAlls(interfacetype, ismms, phonelength, userid);
            return DataTableToSortList(ds.Tables[0]);
        }
        #endregion  ExtensionMethod


        #region  ExtensionMethod
        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public Model.Interface GetVmsInterfaceForSort(int interfacetype, int phonelength, int userid)
        {
            // Same first-row choice and zero fallback as GetInterfaceForSort, over the DAO's
            // GetVmsInterfaceForSort query.
            DataSet ds = dal.GetVmsInterfaceForSort(interfacetype, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);
            Interface model = new Model.Interface();
            if (modelList.Count < 1)
            {
                model.interfaceID = 0;
                model.DailyThreshold = 0;
            }
            else
            {
                model = modelList[0];
            }
            return model;
        }

        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public List<Interface> GetVmsInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            DataSet ds = dal.GetVmsInterfaceForSortSplit(interfacetype, phonelength, userid);
            return DataTableToSortList(ds.Tables[0]);
        }
        #endregion  ExtensionMethod


        #region  ExtensionMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Interface> DataTableToSortList(System.Data.DataTable dt)
        {
            // Rows go through getInterfacesort rather than getInterfaceall, so the sorted queries
            // and DataTableToList may rely on different column sets; rows mapped to null are
            // skipped.
            List<Model.Interface> modelList = new List<Model.Interface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    Model.Interface model = DataTablesHelper.getInterfacesort(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        #endregion  ExtensionMethod


        #region  分页BasicMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Interface> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over tbl_interface with interfaceid as the key column, then maps rows with
            // DataTableToList, not DataTableToSortList.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_interface", "interfaceid", SelectOrder, out recordcount);
            // No result table gives null rather than an empty list.
            if (ds.Tables.Count == 0)
                return null;

            return DataTableToList(ds.Tables[0]);
        }

        #endregion  分页BasicMethod


        #region  ExtensionMethod
        /// <summary>
        /// 获得通道发送优先级的通道
        /// </summary>
        public List<Interface> GetInterfaceForSortDataSeg(int interfacetype, int phonelength, int userid, int segs)
        {

            // segs is passed through unchanged; the list is built the same way as the other sorted
            // lists.
            DataSet ds = dal.GetInterfaceForSortDataSeg(interfacetype, phonelength, userid, segs);
            return DataTableToSortList(ds.Tables[0]);
        }
        #endregion  ExtensionMethod

    }
}
