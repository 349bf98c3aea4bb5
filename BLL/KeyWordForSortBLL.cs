/*
 * Wraps KeyWordForSortDao for keyword records. Calls are forwarded unchanged, and the first result
 * table is turned into Model.keyword objects through DataTableToList. Exists and Delete identify a
 * record by its keyword string, while DeleteForInterface removes records by interface id.
 * getinterName does not touch the data layer: it builds an id-to-name lookup from an interface
 * list the caller supplies. Paging reads tbl_keywordForSort keyed on keywordid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类keywordforsortBLL 的摘要说明。
    /// </summary>
    public class KeyWordForSortBLL
    {
        /// <summary>
        /// The only data-access object an instance holds. Every data method here delegates to it.
        /// </summary>
        private readonly SQLServerDAL.KeyWordForSortDao dal = new SQLServerDAL.KeyWordForSortDao();
        public KeyWordForSortBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string keyword)
        {
            return dal.Exists(keyword);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Model.keyword model)
        {
            // Add returns nothing, so this method gives callers no row count or new id.
            dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.keyword model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string keyword)
        {

            return dal.Delete(keyword);
        }

        /// <summary>
        /// Removes records by interface id rather than by keyword. The int returned is whatever the
        /// data layer reports.
        /// </summary>
        public int DeleteForInterface(int interfaceid)
        {

            return dal.DeleteForInterface(interfaceid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.keyword GetModel()
        {

            // This overload supplies no key, so the data layer alone decides which record comes
            // back.
            return dal.GetModel();

        }

        public Model.keyword GetModel(string where)
        {

            // The where text reaches the data layer unchanged.
            return dal.GetModel(where);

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
        public List<Model.keyword> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.keyword> DataTableToList(DataTable dt)
        {
            List<Model.keyword> modelList = new List<Model.keyword>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.keyword model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.keyword();
                    // DBNull ToString gives an empty string, so null ids are skipped by this check
                    // and keep the model's default. Any other non-numeric text makes int.Parse
                    // throw.
                    if (!String.IsNullOrEmpty(dt.Rows[n]["keywordid"].ToString()))
                        model.keywordid = int.Parse(dt.Rows[n]["keywordid"].ToString());
                    if (!String.IsNullOrEmpty(dt.Rows[n]["InterfaceID"].ToString()))
                        model.InterfaceID = int.Parse(dt.Rows[n]["InterfaceID"].ToString());
                    // The "keyword" column is stored in keywordinfo, while keywordz maps to a
                    // column of the same name.
                    model.keywordinfo = dt.Rows[n]["keyword"].ToString();
                    model.keywordz = dt.Rows[n]["keywordz"].ToString();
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
        /// 获得数据列表
        /// </summary>
        public List<Model.keyword> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_keywordForSort", "keywordid", SelectOrder,out recordcount);
            // Returns null, not an empty list, when the DataSet has no tables.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        public Dictionary<int, string> getinterName(List<Model.Interface> interList)
        {
            Dictionary<int, string> interfaceNames = new Dictionary<int, string>();
            // A null or empty list gives back an empty dictionary, never null.
            if (interList != null && interList.Count > 0)
            {

                foreach (Model.Interface _interface in interList)
                {

                    // The indexer is used instead of Add, so a repeated interfaceID does not throw
                    // and the later entry wins. For example, two entries with id 3 named "A" then
                    // "B" give {3: "B"}.
                    interfaceNames[_interface.interfaceID] = _interface.interfaceName;
                }

            }
            return interfaceNames;
        }
        #endregion  BasicMethod


    }
}
