/*
 * Business-layer wrapper over SQLServerDAL.InterfaceConfigDao for interface configuration records.
 * Every method either forwards to the DAO held in dal or turns the DataSet that the DAO returns
 * into a list of Model.InterfaceConfig. List results pass through DataTableToList, which reads
 * each row into a new model. GetPageList supplies the table name and key column for the DAO's
 * paged query and reports the total row count through its out parameter.
 */
using System.Data;
using System.Collections.Generic;
using Common;
using System.Web;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类InterfaceConfig 的摘要说明。
    /// </summary>
    public class InterfaceConfigBLL
    {
        /// <summary>
        /// Created with each InterfaceConfigBLL instance and the only path to the database that
        /// this class uses.
        /// </summary>
        private readonly SQLServerDAL.InterfaceConfigDao dal = new SQLServerDAL.InterfaceConfigDao();
        public InterfaceConfigBLL()
        { }
        /// <summary>
        /// 最大id
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int interfaceid)
        {
            return dal.Exists(interfaceid);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.InterfaceConfig model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int interfaceid)
        {
            return dal.Delete(interfaceid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.InterfaceConfig GetModel(int interfaceid)
        {
            return dal.GetModel(interfaceid);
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
        public List<Model.InterfaceConfig> GetModelList(string strWhere)
        {
            // Only the first table of the DataSet is read, so the DAO must return at least one
            // table.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.InterfaceConfig> DataTableToList(DataTable dt)
        {
            // The list is created before any row is read, so a table with no rows gives an empty
            // list, not null.
            List<Model.InterfaceConfig> modelList = new List<Model.InterfaceConfig>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.InterfaceConfig model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.InterfaceConfig();
                    // A DBNull cell becomes an empty string through ToString, so this check leaves
                    // InterfaceID at its default instead of calling int.Parse on it. Non-numeric
                    // text would still throw FormatException.
                    if (dt.Rows[n]["interfaceid"].ToString() != "")
                    {
                        model.InterfaceID = int.Parse(dt.Rows[n]["interfaceid"].ToString());
                    }
                    model.key = dt.Rows[n]["key"].ToString();
                    model.Value = dt.Rows[n]["Value"].ToString();
                    if (dt.Rows[n]["ConfigType"].ToString() != "")
                    {
                        model.ConfigType = int.Parse(dt.Rows[n]["ConfigType"].ToString());
                    }
                    model.Remark = dt.Rows[n]["Remark"].ToString();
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
            // Calls this class's GetList with an empty filter string.
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.InterfaceConfig> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table name tbl_InterfaceConfig and key interfaceid are fixed here, and the DAO
            // sets recordcount. A DataSet with no tables returns null, while a first table with no
            // rows returns an empty list, so callers must handle both.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_InterfaceConfig", "interfaceid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
    }
}
