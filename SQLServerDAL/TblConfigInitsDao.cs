/*
 * Provides data access for tbl_config_inits, whose rows are keyed by id and carry a taskid, a
 * userid, four text columns (status10, status20, status2, status0) and an isdeals flag. Methods
 * cover insert, update, delete, existence checks, single-row reads and list queries, plus a
 * separate count query over tbl_sms_log. The class holds no fields; each method builds its SQL,
 * calls Common.DbHelperSQL, and single-row reads are mapped to models by
 * Common.DataTablesHelper.getTblConfigInitss. createtime on insert and updatetime on update come
 * from the database's getdate(), not from the caller's clock.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Common;
using Model;

namespace SQLServerDAL
{
    /// <summary>
    /// TblConfigInitsDao 是对数据库表:[tbl_config_inits]的操作类
    /// </summary>
    public class TblConfigInitsDao
    {
        /// <summary>
        /// 获取 最大的id
        /// </summary>   
        public int GetMaxId()
        {
            return Common.DbHelperSQL.GetMaxID("id", "tbl_config_inits");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_config_inits");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;

            return Common.DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.TblConfigInits model)
        {
            StringBuilder strSql = new StringBuilder();
            // createtime comes from getdate() and isdeals is fixed at 0 in the values list, so
            // neither is taken from the model.
            strSql.Append("insert into tbl_config_inits ");
            strSql.Append("(taskid, userid, createtime, status10, ");
            strSql.Append("status20, status2, status0, isdeals) ");
            strSql.Append("values ");
            strSql.Append("(@taskid, @userid, getdate(), @status10, ");
            strSql.Append("@status20, @status2, @status0, 0) ");
            // SCOPE_IDENTITY() returns the identity generated by this insert in the same scope, so
            // a trigger inserting into another table does not change it. It comes back as numeric,
            // which is why Convert.ToInt32 is used below.
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					
					new SqlParameter("@taskid", SqlDbType.Int,4), 
					new SqlParameter("@userid", SqlDbType.Int,4), 
					new SqlParameter("@status10", SqlDbType.Text), 
					new SqlParameter("@status20", SqlDbType.Text), 
					new SqlParameter("@status2", SqlDbType.Text), 
					new SqlParameter("@status0", SqlDbType.Text) 
                  		};
            object obj = Common.DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null from GetSingle is reported as id 0.
            if (obj == null)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblConfigInits model)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike Add, this statement writes isdeals, so this is where a row's isdeals can move
            // away from the 0 it was inserted with; updatetime is stamped by the server on every
            // update.
            strSql.Append("update tbl_config_inits set ");
            strSql.Append("taskid=@taskid, userid=@userid, status10=@status10, ");
            strSql.Append("status20=@status20, status2=@status2, status0=@status0, isdeals=@isdeals, updatetime=getdate() ");
            strSql.Append("where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),  
					new SqlParameter("@taskid", SqlDbType.Int,4),  
					new SqlParameter("@userid", SqlDbType.Int,4),  
					new SqlParameter("@status10", SqlDbType.Text),  
					new SqlParameter("@status20", SqlDbType.Text),  
					new SqlParameter("@status2", SqlDbType.Text),  
					new SqlParameter("@status0", SqlDbType.Text),
					new SqlParameter("@isdeals", SqlDbType.Int,4)
                                    };

            return Common.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_config_inits ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return Common.DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblConfigInits GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // with(nolock) reads without waiting on writers' locks, so it can return data from
            // uncommitted changes.
            strSql.Append("select  top 1 * from tbl_config_inits with(nolock) where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            Model.TblConfigInits model = new Model.TblConfigInits();
            DataSet ds = Common.DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Mapping from DataRow to model is done by DataTablesHelper.getTblConfigInitss; an
                // id with no row yields null.
                return Common.DataTablesHelper.getTblConfigInitss(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblConfigInits GetUModel()
        {

            StringBuilder strSql = new StringBuilder();
            // There is no where or order by, so the method returns whichever row SQL Server yields
            // first, or null for an empty table.
            strSql.Append("select  top 1 * from tbl_config_inits with(NOLOCK) ");


            Model.TblConfigInits model = new Model.TblConfigInits();
            DataSet ds = Common.DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Common.DataTablesHelper.getTblConfigInitss(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Results are capped at five rows whatever strWhere is, with no ordering, so which
            // five come back is up to the server.
            strSql.Append("select top 5 * ");
            strSql.Append(" FROM tbl_config_inits with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return Common.DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 统计的号码
        /// </summary>
        /// <param name="startNum"></param>
        /// <returns></returns>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();
            // today comes from the application server's clock and is pasted in as text, giving
            // AddTime >= 'yyyy-MM-dd 00:00:00' for the current local day.
            string today = System.DateTime.Now.ToString("yyyy-MM-dd");

            strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
            // WeekIndex is matched against the day of the year divided by 7 (integer division) and
            // the next value; for example, day 45 gives 45/7 = 6, so WeekIndex 6 or 7 is scanned.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            strSql.Append(" and AddTime>='" + today + " 00:00:00' and InterfaceID<>0 group by UserID,Mobile");
            // Keeps only Mobile/UserID pairs logged at least startNum times today. startNum is
            // sent as VarChar, and SQL Server converts it to compare with count(*). A null
            // startNum becomes NULL, for which the having test is never true, so no rows return.
            strSql.Append(" having count(*)>=@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)};
            parameters[0].Value = (object)startNum ?? DBNull.Value;

            return Common.DbHelperSQL.Query(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                // A Top of 0 or less omits the top clause and returns all matching rows;
                // filedOrder is appended unconditionally and must be non-empty.
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_config_inits with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by " + filedOrder);
            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            // Makes the same getdataset paging call as SmsTaskStatDao.GetList; the rows come from
            // whatever TableName and TableList name, not necessarily tbl_config_inits.
            SqlParameter[] parameters = {
					new SqlParameter("@TableList",SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
                    new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),	
                    new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),			
                    new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int) };
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            parameters[7].Direction = ParameterDirection.Output;

            return Common.DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Returns only the userid column of matching rows, and duplicates stay because there
            // is no distinct or group by.
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_config_inits with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return Common.DbHelperSQL.Query(strSql.ToString());
        }
    }
}
