/*
 * Service layer over one TblConfigReportDao for interface records (Model.Interface), report and
 * alarm configuration (Model.config, Model.TblConfigReport) and interface selection. Most methods
 * forward their arguments unchanged. The interface-count methods catch any exception, log it and
 * report 0 with interfaceid 0. The single-result ForSort methods take the first row from
 * DataTableToSortList, or a blank Interface with interfaceID 0 when there are none.
 * DataTableToList maps rows with getInterfaceall and DataTableToSortList with getInterfacesort,
 * and which converter a method calls decides the fields its models carry.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
using Common;
namespace BLL
{
    /// <summary>
    /// TblConfigReportBLL
    /// </summary>
    public class TblConfigReportBLL
    {
        /// <summary>
        /// Every method goes through this DAO, and each BLL instance creates its own.
        /// </summary>
        private readonly TblConfigReportDao dal = new TblConfigReportDao();
        public TblConfigReportBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The DAO's value is returned as is.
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
        /// 屏蔽接口
        /// </summary>
        /// <param name="interfaceID"></param>
        /// <returns></returns>
        public bool enbleInterface(int interfaceID)
        {
            // Returns the DAO's bool without change.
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
        /// This overload takes SQL text instead of a model and forwards it unchanged, returning the
        /// DAO's int.
        /// </summary>
        public int Update(string sql)
        {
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
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public Model.config GetConfigModel()
        {
            return dal.GetConfigModel();
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public Model.TblConfigReport getConfigReportModel()
        {
            // Has overloads without and with a table name; table_name goes to the DAO unchanged.
            return dal.getConfigReportModel();
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        /// <returns></returns>
        public Model.TblConfigReport getConfigReportModel(string table_name)
        {
            return dal.getConfigReportModel(table_name);
        }
        /// <summary>
        /// 写入配置信息
        /// </summary>
        /// <returns></returns>
        public int setConfigReport(Model.TblConfigReport configInfo)
        {
            // Both setConfigReport overloads return the DAO's int, and the second also forwards
            // table_name unchanged.
            return dal.setConfigReport(configInfo);
        }
        /// <summary>
        /// 写入配置信息
        /// </summary>
        /// <returns></returns>
        public int setConfigReport(Model.TblConfigReport configInfo, string table_name)
        {
            return dal.setConfigReport(configInfo, table_name);
        }
        /// <summary>
        /// 写入实时转换
        /// </summary>
        /// <returns></returns>
        public int setConfig(Model.config configInfo)
        {
            // setConfig and setalarmConfig both take a Model.config but call different DAO
            // methods.
            return dal.setConfig(configInfo);
        }
        /// <summary>
        /// 写入实时转换
        /// </summary>
        /// <returns></returns>
        public int setalarmConfig(Model.config configInfo)
        {
            return dal.setalarmConfig(configInfo);
        }
        /// <summary>
        /// 得到一个对象实体，从缓存中
        /// </summary>
        public Model.Interface GetModelByCache(int interfaceID)
        {

            // For example, interfaceID 3 gives "TblConfigReportModel-3". The cached object must be
            // a Model.Interface, or the cast at the end throws.
            string CacheKey = "TblConfigReportModel-" + interfaceID;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            if (objModel == null)
            {
                // The empty catch returns null if GetModel threw, or the fetched but uncached
                // model if the config read or SetCache threw. Null results are not cached, so they
                // are queried again each time.
                try
                {
                    objModel = dal.GetModel(interfaceID);
                    if (objModel != null)
                    {
                        // The entry lives for ModelCache minutes from now, with TimeSpan.Zero as
                        // the sliding span.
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
            // Converts with the getInterfaceall mapping. Tables[0] is read without checking that a
            // table exists.
            return DataTableToList(ds.Tables[0]);



        }


        /// <summary>
        /// 获取配置表信息
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.Interface> DataTableToList(DataTable dt)
        {
            // An empty table gives an empty list, and rows mapped to null are dropped.
            List<Model.Interface> modelList = new List<Model.Interface>();


                int rowsCount = dt.Rows.Count;
                if (rowsCount > 0)
                {
                    Model.Interface model;
                    for (int n = 0; n < rowsCount; n++)
                    {
                        model = DataTablesHelper.getInterfaceall(dt.Rows[n]);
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
            // An empty condition string is forwarded; what it selects depends on the DAO.
            return GetList("");
        }

        /// <summary>
        /// 获取端口数
        /// </summary>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <param name="userid"></param>
        /// <param name="flag"></param>
        /// <param name="phonelength"></param>
        /// <param name="iscall"></param>
        /// <param name="interfacetype"></param>
        /// <param name="interfaceid"></param>
        /// <returns></returns>
        public int GetInterface(string starttime, string endtime, int userid, int flag, int phonelength, string iscall, int interfacetype, out int interfaceid)
        {
            // Every failure is logged under the "InterfaceBLL" prefix as message, source and full
            // text. The out value is set to 0 to satisfy C# definite assignment, and 0 is
            // returned, so callers cannot tell an error from a count of 0.
            try
            {

                return dal.GetList(starttime, endtime, userid, flag, phonelength, iscall, interfacetype, out interfaceid);
            }
            catch (Exception ex)
            {
                Common.LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                return 0;
            }
        }

        /// <summary>
        /// 获取端口数 MMS
        /// </summary>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <param name="userid"></param>
        /// <param name="flag"></param>
        /// <param name="phonelength"></param>
        /// <param name="interfacetype"></param>
        /// <param name="interfaceid"></param>
        /// <returns></returns>
        public int GetMMSInterface(string starttime, string endtime, int userid, int flag, int phonelength, int interfacetype, out int interfaceid)
        {
            try
            {

                // Same failure handling as GetInterface, plus one extra fixed error line.
                return dal.GetMMSList(starttime, endtime, userid, flag, phonelength, interfacetype, out interfaceid);
            }
            catch (Exception ex)
            {
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Message);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.Source);
                LogsHelper.Error("InterfaceBLL {0} # ", ex.ToString());
                interfaceid = 0;
                LogsHelper.Error("调用通道接口 出错");
                return 0;
            }
        }
        /// <summary>
        /// 获取激活端口数
        /// </summary>
        /// <param name="interfaceid"></param>
        /// <returns></returns>
        public int GetActiveMMSInterface(out int interfaceid)
        {
            try
            {

                // The DAO's GetActiveMMSInterface result and out value pass through. Any exception
                // is logged and reported as 0 with interfaceid 0.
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
        /// <summary>
        /// 获取激活端口数
        /// </summary>
        /// <param name="interfaceid"></param>
        /// <returns></returns>
        public int GetActiveInterface(out int interfaceid)
        {
            try
            {

                // This calls the DAO's GetInterface, not a method named like this one, and uses
                // the same log-and-return-0 handling.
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
        /// 通过在下发接口的每一个端口获取端口上剩余下发数目
        /// zzt_interfaceid_{0}
        /// zzt_keyevalue_{0}
        /// yyyyMMdd
        /// </summary>
        /// <param name="interfaceid"></param>
        /// <returns></returns>
        public int GetInterfaceMaxNum(int interfaceid, out int maximum)
        {
            // Uses the DAO's GetList overload that takes an interface id. The returned int and
            // maximum both come from the DAO, and exceptions are not caught here.
            return dal.GetList(interfaceid, out maximum);
        }

        /// <summary>
        /// 任务ID数
        /// </summary>
        /// <returns></returns>
        public int remainPointTask()
        {
            // Returns the DAO's GetInterfaceRemain result.
            return dal.GetInterfaceRemain();
        }

        /// <summary>
        /// 接口使用数
        /// </summary>
        /// <returns></returns>
        public int GetInterfaceUse()
        {
            return dal.GetInterfaceUse();
        }

        /// <summary>
        /// 设置通道
        /// </summary>
        public void SetInterface()
        {
            dal.SetInterface();
        }

        /// <summary>
        /// 获取通道
        /// </summary>
        /// <param name="interfacetype"></param>
        /// <returns></returns>
        public Model.Interface GetInterfaceForSort(int interfacetype, int phonelength, int userid)
        {

            // Only the first table of the DAO's DataSet is converted, using the getInterfacesort
            // mapping.
            DataSet ds = dal.GetInterfaceForSort(interfacetype, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);

            Model.Interface model = new Model.Interface();
            // Never returns null. With no rows it returns a new Interface whose interfaceID and
            // DailyThreshold are 0 and whose other fields keep their defaults, so callers can test
            // interfaceID == 0. Otherwise the first row wins: with three rows, modelList[0] is
            // chosen, so the pick depends on the DAO's row order.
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
        /// 获取通道
        /// </summary>
        /// <param name="interfacetype"></param>
        /// <returns></returns>
        public Model.Interface GetInterfaceForUserSort(int interfacetype, int ismms, int phonelength, int userid)
        {

            // Same first-row-or-blank selection as GetInterfaceForSort, with ismms also passed to
            // the DAO.
            DataSet ds = dal.GetInterfaceForUserSort(interfacetype, ismms, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);

            Model.Interface model = new Model.Interface();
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

        //用于congfigurereport中根据interfacestatus和phonelength进行排序
        public List<Model.Interface> GetInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            // Returns the whole converted list rather than picking the first row. An empty list
            // means no match.
            DataSet ds = dal.GetInterfaceForSortSplit(interfacetype, phonelength, userid);
            return DataTableToSortList(ds.Tables[0]);

        }
        public Model.Interface GetVmsInterfaceForSort(int interfacetype, int phonelength, int userid)
        {

            // This variant calls the DAO's Vms query and applies the same rule: a blank Interface
            // with interfaceID 0 when there are no rows, otherwise the first row.
            DataSet ds = dal.GetVmsInterfaceForSort(interfacetype, phonelength, userid);
            List<Model.Interface> modelList = DataTableToSortList(ds.Tables[0]);

            Model.Interface model = new Model.Interface();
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
        public List<Model.Interface> GetVmsInterfaceForSortSplit(int interfacetype, int phonelength, int userid)
        {
            // The full list from the DAO's Vms split query is returned, possibly empty.
            DataSet ds = dal.GetVmsInterfaceForSortSplit(interfacetype, phonelength, userid);
            return DataTableToSortList(ds.Tables[0]);

        }
        public List<Model.Interface> DataTableToSortList(DataTable dt)
        {
            // Shared by every sort-style method. Rows go through getInterfacesort, null results
            // are skipped, and empty input gives an empty list.
            List<Model.Interface> modelList = new List<Model.Interface>();


                int rowsCount = dt.Rows.Count;
                if (rowsCount > 0)
                {
                    Model.Interface model;
                    for (int n = 0; n < rowsCount; n++)
                    {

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
        /// 获得前几行数据(分页)
        /// </summary>
        public List<Model.Interface> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over "tbl_interface" keyed on "interfaceid". It converts with DataTableToList
            // (getInterfaceall), not the sort mapping, and returns null when no table comes back.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_interface", "interfaceid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;

            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获取分段设置的用户通道用于congfigurereport中根据interfacestatus和phonelength‘segs'进行排序
        /// </summary>
        /// <param name="interfacetype"></param>
        /// <param name="phonelength"></param>
        /// <param name="userid"></param>
        /// <param name="segs"></param>
        /// <returns></returns>
        public List<Model.Interface> GetInterfaceForSortDataSeg(int interfacetype, int phonelength, int userid, int segs)
        {
            // segs is forwarded with the other filters, and the list is converted with the sort
            // mapping.
            DataSet ds = dal.GetInterfaceForSortDataSeg(interfacetype, phonelength, userid, segs);
            return DataTableToSortList(ds.Tables[0]);
        }
        #endregion  Method
    }
}
