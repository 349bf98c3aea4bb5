/*
 * Reads and writes rows of the tbl_sms_log_repush table through the static DbHelperSQL helper. The
 * class holds no state: each method builds one SQL statement or names a stored procedure, binds
 * values into a SqlParameter array by position, and makes a single helper call. The single-row
 * lookups map their row to a TblSmsLogRepush through DataTablesHelper and return null when nothing
 * matches. The list queries paste caller-supplied filter text into the SQL. One query reads
 * tbl_sms_log instead, and two methods delegate to stored procedures.
 */
namespace SQLServerDAL
{
    using Common;
    using Model;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    public class TblSmsLogRepushDao
    {
        /// <summary>
        /// Passes the id column and the table name to the helper and returns its result unchanged;
        /// nothing is inserted or reserved.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "tbl_sms_log_repush");
        }

        public bool Exists(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select count(1) from tbl_sms_log_repush");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.Exists(builder.ToString(), parameters);
        }

        /// <summary>
        /// Inserts six columns, so any other columns take their database defaults. SCOPE_IDENTITY()
        /// runs in the same batch, so the id read back belongs to this insert rather than one made
        /// by a trigger or another session.
        /// </summary>
        public int Add(TblSmsLogRepush model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("insert into tbl_sms_log_repush ");
            builder.Append("(InterfaceID, UserID, TaskID, AddTimeSt, ");
            builder.Append("AddTimeEt, CreateUserID) ");
            builder.Append("values ");
            builder.Append("(@InterfaceID, @UserID, @TaskID, @AddTimeSt, ");
            builder.Append("@AddTimeEt, @CreateUserID); ");
            builder.Append("select SCOPE_IDENTITY() as id");
            // Values are assigned below by index, InterfaceID at 0 through CreateUserID at 5.
            // Reordering this array without the assignments would bind values to the wrong
            // columns.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@InterfaceID", SqlDbType.Int, 4), new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@TaskID", SqlDbType.Int, 4), new SqlParameter("@AddTimeSt", SqlDbType.VarChar, 0x400), new SqlParameter("@AddTimeEt", SqlDbType.VarChar, 0x400), new SqlParameter("@CreateUserID", SqlDbType.Int, 4) };
            parameters[0].Value = model.InterfaceID;
            parameters[1].Value = model.UserID;
            parameters[2].Value = model.TaskID;
            parameters[3].Value = model.AddTimeSt;
            parameters[4].Value = model.AddTimeEt;
            parameters[5].Value = model.CreateUserID;
            object newId = DbHelperSQL.GetSingle(builder.ToString(), parameters);
            // A null result from the helper is turned into 0, so callers can treat 0 as meaning no
            // id came back.
            if (newId == null)
            {
                return 0;
            }
            return Convert.ToInt32(newId);
        }

        /// <summary>
        /// Targets the row matching model.id and writes taskid, userid and isdeals, with updatetime
        /// set from the server's getdate(). It returns the helper's int result.
        /// </summary>
        public int Update(TblSmsLogRepush model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update tbl_sms_log_repush set ");
            builder.Append("taskid=@taskid, userid=@userid, status10=@status10, ");
            builder.Append("status20=@status20, status2=@status2, status0=@status0, isdeals=@isdeals, updatetime=getdate() ");
            builder.Append("where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4), new SqlParameter("@taskid", SqlDbType.Int, 4), new SqlParameter("@userid", SqlDbType.Int, 4), new SqlParameter("@status10", SqlDbType.Text), new SqlParameter("@status20", SqlDbType.Text), new SqlParameter("@status2", SqlDbType.Text), new SqlParameter("@status0", SqlDbType.Text), new SqlParameter("@isdeals", SqlDbType.Int, 4) };
            parameters[0].Value = model.id;
            parameters[1].Value = model.TaskID;
            parameters[2].Value = model.UserID;
            // The four status columns are bound to DBNull.Value rather than to model values, so
            // every call sets them to NULL whatever the model holds.
            parameters[3].Value = DBNull.Value;
            parameters[4].Value = DBNull.Value;
            parameters[5].Value = DBNull.Value;
            parameters[6].Value = DBNull.Value;
            parameters[7].Value = model.Isdeals;
            return DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// Deletes by bound id and returns the helper's int result unchanged.
        /// </summary>
        public int Delete(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("delete from tbl_sms_log_repush ");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// The nolock hint lets the read go ahead without waiting on locks held by other writers.
        /// Callers must check for null before using the result.
        /// </summary>
        public TblSmsLogRepush GetModel(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select  top 1 * from tbl_sms_log_repush with(nolock) where id=@id");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query(builder.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblSmsLogRepushs(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Uses the same mapping as GetModel but has no where or order by, so the row returned is
        /// whichever the server reads first. It returns null on an empty table.
        /// </summary>
        public TblSmsLogRepush GetUModel()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from tbl_sms_log_repush with(NOLOCK) ");
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblSmsLogRepushs(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// strWhere is appended as raw SQL after " where ", so it must be a complete predicate. A
        /// blank or whitespace-only value drops the clause, and a null value throws on Trim(). At
        /// most 17 rows come back.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 17 * ");
            strSql.Append(" FROM tbl_sms_log_repush with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Reads tbl_sms_log, not the repush table. It returns Mobile and UserID pairs with a
        /// non-zero InterfaceID, added since midnight today, that occur at least startNum times.
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();
            // Today's date comes from the application clock, while the WeekIndex filter below uses
            // the database server's getdate().
            string dateTime = DateTime.Now.ToString("yyyy-MM-dd");
            strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
            // Integer division gives the current seven-day block and the next one. For example, on
            // day-of-year 45, 45/7 is 6, so WeekIndex 6 or 7 passes.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            strSql.Append(" and AddTime>='");
            strSql.Append(dateTime);
            strSql.Append(" 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=@startNum");
            // startNum is sent as VarChar and compared with count(*), so SQL Server converts it to
            // a number, and a non-numeric value makes the query fail.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@startNum", SqlDbType.VarChar, 32) };
            parameters[0].Value = startNum;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// A Top of zero or less leaves out the row limit. filedOrder is always appended after "
        /// order by ". For example, Top 5, strWhere "UserID=3" and filedOrder "id desc" give select
        /// top 5 * FROM tbl_sms_log_repush with(nolock) where UserID=3 order by id desc.
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_sms_log_repush with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@TableList", SqlDbType.VarChar, 500), new SqlParameter("@TableName", SqlDbType.VarChar, 50), new SqlParameter("@SelectWhere", SqlDbType.VarChar, 0xfa0), new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20), new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200), new SqlParameter("@intPageNo", SqlDbType.Int), new SqlParameter("@intPageSize", SqlDbType.Int), new SqlParameter("@RecordCount", SqlDbType.Int) };
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is output-only. recordcount is filled through the helper's out
            // argument, not read here.
            parameters[7].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }

        /// <summary>
        /// Applies the same strWhere handling as the single-argument GetList but selects only
        /// userid and has no row cap.
        /// </summary>
        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_sms_log_repush with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        public int SpTblSmsLogRepushs(int InterfaceID, int UserID, int TaskID, string AddTimeSt, string AddTimeEt)
        {
            int maximum = 2;
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@InterfaceID", SqlDbType.Int, 4), new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@TaskID", SqlDbType.Int), new SqlParameter("@AddTimeSt", SqlDbType.VarChar, 0x20), new SqlParameter("@AddTimeEt", SqlDbType.VarChar, 0x20), new SqlParameter("@maximum", SqlDbType.Int) };
            parameters[0].Value = InterfaceID;
            parameters[1].Value = UserID;
            parameters[2].Value = TaskID;
            parameters[3].Value = AddTimeSt;
            parameters[4].Value = AddTimeEt;
            parameters[5].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedureGetReturnMaxiMun("SP_TBL_SMS_LOG_REPUSH", parameters, out maximum);
        }
    }
}
