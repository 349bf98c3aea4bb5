/*
 * Thin business layer over LargeBlackDao for entries keyed by phone. Writes and existence checks
 * pass straight through. Reads either hand back the first result table or map it to largeBlack
 * models in DataTableToList. On every read path a DataSet with no tables becomes null, whereas a
 * table without rows becomes an empty table or list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// largeBlack
	/// </summary>
	public class LargeBlackBLL
	{
		private readonly LargeBlackDao dal=new LargeBlackDao();
		public LargeBlackBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(String phone)
		{
			return dal.Exists(phone);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.largeBlack model)
		{
			return dal.Add(model);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(String phone)
		{
			
			return dal.Delete(phone);
		}

		#endregion  BasicMethod

        public List<largeBlack> DataTableToList(DataTable dt)
        {
            List<largeBlack> modelList = new List<largeBlack>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                largeBlack blacklist;
                for (int n = 0; n < rowsCount; n++)
                {
                    blacklist = new largeBlack();
                    // Each row must hold id, phone and createTime. Id is parsed without an empty
                    // check, so a DBNull id, whose ToString is "", makes int.Parse throw.
                    blacklist.id = int.Parse(dt.Rows[n]["id"].ToString());
                    blacklist.Phone = dt.Rows[n]["phone"].ToString();
                    // CreateTime is kept as the raw text of the column rather than parsed into a
                    // date.
                    blacklist.CreateTime = dt.Rows[n]["createTime"].ToString();
                    modelList.Add(blacklist);
                }
            }
            return modelList;
        }

        public DataTable GetAllBlack()
        {
            // The DataSet from the DAO is unwrapped to its first table; callers never see the
            // DataSet itself.
            DataSet ds = dal.GetAllList();
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
        public DataTable GetBlackBySql(string sql)
        {
            // The sql text reaches the DAO exactly as given; this layer neither checks nor changes
            // it.
            DataSet ds = dal.GetBlackBySql(sql);
            if (ds.Tables.Count == 0) return null;
            return ds.Tables[0];
        }
        public int GetBlackCount()
        {
            return dal.GetBlackCount();
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.largeBlack> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder)
        {
            // Recordcount is declared ref here but passed on as out. The value the caller puts in
            // is ignored and replaced by the DAO's count.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_largeBlack", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 关键词查询
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public List<Model.largeBlack> GetWhereList(String where)
        {
            DataSet ds = dal.GetWhereList(where);
            if (ds.Tables.Count == 0) return null;
            // Same table-to-list mapping as GetPageList, so the where query must return the id,
            // phone and createTime columns.
            return DataTableToList(ds.Tables[0]);
        }
	}
}
