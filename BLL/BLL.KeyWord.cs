/*
 * Business layer for keyword records. Nearly every call is forwarded to KeyWordDao, including
 * deletes by keyword text or by interface id and paged queries on "tbl_keyword" keyed by
 * "keywordid". DataTableToList turns rows into keyword models, mapping the "keyword" column to
 * keywordinfo. getinterName is independent of the DAO: it builds an id-to-name lookup from a list
 * of Interface objects that the caller supplies.
 */
using System.Data;

namespace BLL
{
	/// <summary>
	/// KeyWordBLL
	/// </summary>
    public class KeyWordBLL
    {
        private readonly SQLServerDAL.KeyWordDao dal = new SQLServerDAL.KeyWordDao();
        public KeyWordBLL()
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
            // Unlike the Update and Delete methods, this returns nothing, so callers get no id or
            // row count back from an insert.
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
        /// 删除一条数据
        /// </summary>
        public int DeleteForInterface(int interfaceid)
        {

            // Deletes by interface id instead of by keyword, so one call may remove several
            // keyword rows. The row count from the DAO is returned.
            return dal.DeleteForInterface(interfaceid);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.keyword GetModel()
        {

            // The no-argument overload takes no id or filter; which record it returns is decided
            // entirely by the DAO.
            return dal.GetModel();
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.keyword GetModel(string where)
        {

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
        public System.Collections.Generic.List<Model.keyword> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first DataTable of the result is converted.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public System.Collections.Generic.List<Model.keyword> DataTableToList(DataTable dt)
        {
            System.Collections.Generic.List<Model.keyword> modelList = new System.Collections.Generic.List<Model.keyword>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.keyword model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.keyword();
                    // IsNullOrEmpty catches the "" that a DBNull cell yields, so null ids leave
                    // the default. A non-empty, non-numeric value throws from int.Parse.
                    if (!string.IsNullOrEmpty(dt.Rows[n]["keywordid"].ToString()))
                    {
                        model.keywordid = int.Parse(dt.Rows[n]["keywordid"].ToString());
                    }
                    if (!string.IsNullOrEmpty(dt.Rows[n]["InterfaceID"].ToString()))
                    {
                        model.InterfaceID = int.Parse(dt.Rows[n]["InterfaceID"].ToString());
                    }
                    // The DataTable column "keyword" goes into the property keywordinfo. The
                    // keywordz column is copied as text, and a NULL becomes "".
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
        /// 分页获取数据列表
        /// </summary>
        public System.Collections.Generic.List<Model.keyword> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_keyword", "keywordid", SelectOrder, out recordcount);
            // An empty DataSet gives null, not an empty list.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

        #endregion

        #region  ExtensionMethod
        /// <summary>
        /// 根据接口ID获取接口名称页面列表
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> getinterName(System.Collections.Generic.List<Model.Interface> interList)
        {
            System.Collections.Generic.Dictionary<int, string> result = new System.Collections.Generic.Dictionary<int, string>();
            // A null or empty list returns an empty dictionary rather than null.
            if (interList != null && interList.Count > 0)
            {
                foreach (Model.Interface inter in interList)
                {
                    // The indexer overwrites instead of throwing, so duplicate ids keep the last
                    // name. For example, {3,"A"} followed by {3,"B"} leaves result[3] as "B".
                    result[inter.interfaceID] = inter.interfaceName;
                }
            }
            return result;
        }

        #endregion  ExtensionMethod
    }
}
