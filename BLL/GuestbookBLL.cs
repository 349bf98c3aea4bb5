/*
 * Passes guestbook requests straight through to one GuestbookDao instance and turns the DataSets
 * it returns into lists of Model.Guestbook. Every list-returning method reads only the first
 * result table and hands it to DataTableToList. That method maps the id, answer, problem, userid,
 * realname and addtime columns. Filters, counts and ids reach the data layer unchanged, and paging
 * is fixed to the tbl_Guestbook table keyed on id.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类GuestbookBLL 的摘要说明。
    /// </summary>
    public class GuestbookBLL
    {
        /// <summary>
        /// The only data-access object an instance holds. Every method delegates to it, and the
        /// class keeps no other state.
        /// </summary>
        private readonly SQLServerDAL.GuestbookDao dal = new SQLServerDAL.GuestbookDao();
        public GuestbookBLL()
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
        public bool Exists(int id)
        {
            return dal.Exists(id);
        }

        /// <summary>
        /// 获得留言
        /// </summary>
        public List<Model.Guestbook> GetTipList(string where)
        {
            // Only the first table of the returned DataSet is read, so any further tables the data
            // layer returns are ignored.
            DataSet ds = dal.GetTipList(where);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Guestbook model)
        {

            return dal.Add(model);

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.Guestbook model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {

            return dal.Delete(id);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Guestbook GetModel(int id)
        {

            return dal.GetModel(id);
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
        public List<Model.Guestbook> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Guestbook> DataTableToList(DataTable dt)
        {
            List<Model.Guestbook> modelList = new List<Model.Guestbook>();
            int rowsCount = dt.Rows.Count;
            // An empty table falls through to an empty list, never null.
            if (rowsCount > 0)
            {
                Model.Guestbook model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Guestbook();
                    // Numeric and date columns are parsed only when their text is non-empty. A
                    // DBNull value has empty ToString text, so it leaves the model's default in
                    // place. For example, id "7" with userid DBNull yields id 7 and userid left at
                    // its default. Non-numeric text would make int.Parse throw.
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    // Text columns are copied as they stand, and DBNull becomes an empty string.
                    model.answer = dt.Rows[n]["answer"].ToString();
                    model.problem = dt.Rows[n]["problem"].ToString();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    model.realname = dt.Rows[n]["realname"].ToString();
                    if (dt.Rows[n]["addtime"].ToString() != "")
                    {
                        // addtime is converted through its text form and DateTime.Parse, which
                        // uses the current culture for both steps.
                        model.addtime = DateTime.Parse(dt.Rows[n]["addtime"].ToString());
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
            // Passes an empty filter to GetList; which rows that selects is decided by the data
            // layer.
            return GetList("");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Guestbook> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table name and key column are fixed here. The data layer fills recordcount.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_Guestbook", "id", SelectOrder,out recordcount);
            // A DataSet with no tables yields null rather than an empty list, so callers must
            // check for both.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

        #endregion  BasicMethod


    }
}
