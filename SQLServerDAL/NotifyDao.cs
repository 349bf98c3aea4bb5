/*
 * Keeps one timestamp per notify_type in tbl_notify, recording when that type was last signalled.
 * Update is the signalling entry point: it touches notify_time and falls back to Add when no row
 * matched, so callers never need to insert first. GetAllList and GetCount read rows back by type.
 * Every statement runs through DbHelperSQL with a single integer parameter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
using System.Data.SqlTypes;

namespace SQLServerDAL
{
    //TblNotify
    public class NotifyDao
    {
        public NotifyDao()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条标示通知的数据
        /// </summary>
        public int Add(int notify_type)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_notify(");
            strSql.Append("notify_type,notify_time)");
            strSql.Append(" values (");
            // The time is taken from the database server clock via getdate(), not from the
            // application's clock.
            strSql.Append("@notify_type,getdate())");

            SqlParameter[] parameters = {
					new SqlParameter("@notify_type", SqlDbType.Int)};
            parameters[0].Value = notify_type;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(int notify_type)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_notify ");
            strSql.Append(" set notify_time=getdate()");
            strSql.Append(" where notify_type=@notify_type");
            SqlParameter[] parameters = {
					new SqlParameter("@notify_type", SqlDbType.Int)};
            parameters[0].Value = notify_type;
            // ExecuteSql's result is treated as an affected-row count: below 1 means no row exists
            // for this type yet, so one is inserted; the method returns 1 whether the row was
            // updated or inserted.
            if (DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) < 1)
            {
                Add(notify_type);
            }
            return 1;
            
        }

        /// <summary>
        /// 获得标示数据列表
        /// </summary>
        public DataSet GetAllList(int notify_type)
        {
            StringBuilder strSql = new StringBuilder();
            // top 1 limits the result to a single row even if several rows share the type.
            strSql.Append("select top 1 * FROM tbl_notify where notify_type=@notify_type");
            SqlParameter[] parameters = {
					new SqlParameter("@notify_type", SqlDbType.Int)};
            parameters[0].Value = notify_type;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }



        //计数
        public int GetCount(int notify_type)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(*) from tbl_notify where notify_type=@notify_type");
            SqlParameter[] parameters = {
					new SqlParameter("@notify_type", SqlDbType.Int)};
            parameters[0].Value = notify_type;
            return Convert.ToInt32(DbHelperSQL.GetSingle(strSql.ToString(), parameters));
        }
        

        //删除
        public int Delete(int notify_type)
        {
            return 1;
        }

        #endregion  BasicMethod

    }

}
