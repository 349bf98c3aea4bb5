/*
 * Business logic for notification settings keyed by an integer notify type, with every method
 * handing its work to one shared NotifyDao. GetNotify reads the setting row and, when none exists
 * yet, has the DAO create it before reading again.
 */
using System;
using Model;
using System.Data;
using SQLServerDAL;

namespace BLL
{
    /// <summary>
    /// 提醒设置
    /// </summary>
    public class NotifyBLL
    {
        private readonly SQLServerDAL.NotifyDao dal = new SQLServerDAL.NotifyDao();
        public NotifyBLL()
        { }
        #region  BasicMethod


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Int32 notify_type)
        {
            return dal.Update(notify_type);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(Int32 notify_type)
        {

            return dal.Delete(notify_type);
        }

        public notify GetNotify(Int32 notify_type)
        {

            DataSet ds = dal.GetAllList(notify_type);

            // When no row exists for this type, one is inserted and the query rerun so that
            // Rows[0] below has a row to read.
            if (ds.Tables[0].Rows.Count == 0)
            {
                dal.Add(notify_type);
                ds = dal.GetAllList(notify_type);
            }
            notify model = new notify();
            model.NotifyType = ds.Tables[0].Rows[0]["Notify_Type"].ToString();
            // Notify_Time is rendered with the pattern yyyy-MM-dd HH:mm:ss.fff, keeping
            // milliseconds.
            model.NotifyTime = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", ds.Tables[0].Rows[0]["Notify_Time"]);
            return model;
        }
        /// <summary>
        /// 提醒设置
        /// </summary>
        public int GetCount(Int32 notify_type)
        {

            return dal.GetCount(notify_type);
        }

        #endregion  BasicMethod
    }
}
