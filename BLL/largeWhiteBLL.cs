/*
 * Business-layer access to tbl_largeWhite phone records through one largeWhiteDao, using the phone
 * string as the key for Exists and Delete. Lookups that return a DataSet are reduced to its first
 * table, and null comes back when the DataSet holds no table. GetPageList and GetWhereList then
 * turn that table into largeWhite objects with DataTableToList.
 */
using System.Data;
using System.Collections.Generic;
using LTP.Common;
using Common;
namespace BLL
{
    /// <summary>
    ///largeWhiteBLL
    /// </summary>
    public class LargeWhiteBLL
    {
        private readonly SQLServerDAL.largeWhiteDao dal = new SQLServerDAL.largeWhiteDao();
        public LargeWhiteBLL()
        { }

        public bool Exists(string phone)
        {
            return dal.Exists(phone);
        }
        public int Add(Model.largeWhite model)
        {
            return dal.Add(model);
        }
        public int Delete(string phone)
        {

            return dal.Delete(phone);
        }
        public List<Model.largeWhite> DataTableToList(DataTable dt)
        {
            List<Model.largeWhite> modelList = new List<Model.largeWhite>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int i = 0; i < rowsCount; i++)
                {
                    Model.largeWhite model = new Model.largeWhite();
                    // Unlike the guarded parsing used elsewhere, id is parsed with no empty check,
                    // so a DBNull or non-numeric id makes int.Parse throw; createTime is kept as
                    // its string form.
                    model.id = int.Parse(dt.Rows[i]["id"].ToString());
                    model.Phone = dt.Rows[i]["phone"].ToString();
                    model.CreateTime = dt.Rows[i]["createTime"].ToString();
                    modelList.Add(model);

                }
            }
            return modelList;
        }
        public DataTable GetAllBlack()
        {
            DataSet ds = dal.GetAllList();
            // Returning null instead of an empty table means callers of GetAllBlack and
            // GetBlackBySql must test for null before touching Rows.
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
        public DataTable GetBlackBySql(string sql)
        {
            DataSet ds = dal.GetBlackBySql(sql);
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
        public int GetBlackCount()
        {
            return dal.GetBlackCount();
        }

        /// <summary>
        /// 获取分页数据列表
        /// </summary>
        public List<Model.largeWhite> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table "tbl_largeWhite" and key "id" are fixed here; recordcount is set by the
            // dao, and with no try/catch, dao errors reach the caller.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_largeWhite", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 按条件查询白名单
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public List<Model.largeWhite> GetWhereList(string where)
        {
            // where goes to the dao as given; a result with no tables yields null, while zero rows
            // yields an empty list.
            DataSet ds = dal.GetWhereList(where);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
    }
}
