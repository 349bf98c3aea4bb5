/*
 * Reads and writes rows of tbl_exconfig_params, plus one grouped query over tbl_sms_log, through
 * the static DbHelperSQL helper. Each method builds a single SQL statement, binds typed
 * SqlParameters where it has values to pass, and hands the text to one DbHelperSQL call.
 * Single-row reads turn the first returned row into a Model.TblExconfigParams through
 * DataTablesHelper, and list reads return the raw DataSet. The class keeps no state between calls,
 * so any method can be called on its own in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:tbl_exconfig_params
    /// </summary>
    public class TblExconfigParamsDao
    {
        public TblExconfigParamsDao()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The maximum is worked out inside DbHelperSQL from the "id" column of
            // tbl_exconfig_params. Nothing here reserves that value for later use.
            return Common.DbHelperSQL.GetMaxID("id", "tbl_exconfig_params");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) gives a number even when no row matches, and DbHelperSQL.Exists turns that
            // count into the bool.
            strSql.Append("select count(1) from tbl_exconfig_params");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.TblExconfigParams model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_exconfig_params ");
            strSql.Append("(ctype, ydmobile, ltmobile, dxmobile, dxltmobile, ");
            strSql.Append("mobiles, telephones) ");
            strSql.Append("values ");
            strSql.Append("(@ctype, @ydmobile, @ltmobile, @dxmobile, @dxltmobile, ");
            strSql.Append("@mobiles, @telephones) ");
            // The INSERT and the SELECT go to the server as one batch, so SCOPE_IDENTITY() returns
            // the identity created by this insert. GetSingle then reads that value as the first
            // cell of the result.
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
                    new SqlParameter("@ctype", SqlDbType.Int,4),
					new SqlParameter("@ydmobile", SqlDbType.Text),
					new SqlParameter("@ltmobile", SqlDbType.Text),
					new SqlParameter("@dxmobile", SqlDbType.Text),
					new SqlParameter("@dxltmobile", SqlDbType.Text),
					new SqlParameter("@mobiles", SqlDbType.Text),
					new SqlParameter("@telephones", SqlDbType.Text)};
            // Each index must match the position of the parameter in the array above, so adding a
            // column means changing the SQL text, the array and these indexes together.
            parameters[0].Value = model.ctype;
            parameters[1].Value = model.ydmobile;
            parameters[2].Value = model.ltmobile;
            parameters[3].Value = model.dxmobile;
            parameters[4].Value = model.dxltmobile;
            parameters[5].Value = model.mobiles;
            parameters[6].Value = model.telephones;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result from GetSingle is reported as 0. Otherwise SCOPE_IDENTITY's numeric
            // value is converted to int, for example 57 for the new row.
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
        public int Update(Model.TblExconfigParams model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_exconfig_params set ");
            strSql.Append("ctype=@ctype, ydmobile=@ydmobile, ltmobile=@ltmobile, dxmobile=@dxmobile, dxltmobile=@dxltmobile, ");
            strSql.Append("mobiles=@mobiles, telephones=@telephones ");
            // Only the row whose id equals model.id is changed. Every listed column is
            // overwritten, including with whatever nulls the model holds.
            strSql.Append("where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
                    new SqlParameter("@ctype", SqlDbType.Int,4),
                    new SqlParameter("@ydmobile", SqlDbType.Text),
					new SqlParameter("@ltmobile", SqlDbType.Text),
					new SqlParameter("@dxmobile", SqlDbType.Text),
					new SqlParameter("@dxltmobile", SqlDbType.Text),
					new SqlParameter("@mobiles", SqlDbType.Text),
					new SqlParameter("@telephones", SqlDbType.Text)};
            parameters[0].Value = model.id;
            parameters[1].Value = model.ctype;
            parameters[2].Value = model.ydmobile;
            parameters[3].Value = model.ltmobile;
            parameters[4].Value = model.dxmobile;
            parameters[5].Value = model.dxltmobile;
            parameters[6].Value = model.mobiles;
            parameters[7].Value = model.telephones;

            // The caller gets the value ExecuteSql returns for the statement, and the same
            // helper's result is treated as a row count elsewhere in this DAL.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_exconfig_params ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
            parameters[0].Value = id;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExconfigParams GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // with(nolock) lets the read see rows from transactions that have not yet committed.
            // top 1 limits the result to a single row.
            strSql.Append("select  top 1 * from tbl_exconfig_params with(nolock) where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
            parameters[0].Value = id;

            Model.TblExconfigParams model = new Model.TblExconfigParams();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // If no row matches, the result is null rather than an empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblExconfigParamsAll(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExconfigParams GetUModel(int userid)
        {

            StringBuilder strSql = new StringBuilder();
            // The filter is on the userid column, not the id key. If several rows share a userid,
            // top 1 returns only one of them, with no ORDER BY deciding which.
            strSql.Append("select  top 1 * from tbl_exconfig_params with(NOLOCK) where userid=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
            parameters[0].Value = userid;

            Model.TblExconfigParams model = new Model.TblExconfigParams();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblExconfigParamsAll(ds.Tables[0].Rows[0]);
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
            strSql.Append("select * ");
            strSql.Append(" FROM tbl_exconfig_params with(nolock) ");
            // strWhere must not be null because Trim is called on it. An empty or whitespace value
            // returns every row, and anything else is appended as-is after " where ".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        
        /// <summary>
        /// 获取白名单集合
        /// </summary>
        /// <param name="startNum"></param>
        /// <returns></returns>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder sb = new StringBuilder();
            // Today's date from the application's clock is combined with " 00:00:00" to form the
            // lower bound on AddTime.
            string time = DateTime.Now.ToString("yyyy-MM-dd");
            sb.Append("select Mobile,UserID from tbl_sms_log where 1=1");
            // datepart(dy,...) is the day of the year, and /7 is integer division. For example,
            // day 45 gives 6, so rows with WeekIndex 6 or 7 are kept.
            sb.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            sb.Append(" and AddTime>='");
            sb.Append(time);
            // Each result row is one UserID/Mobile pair whose count of matching log rows today is
            // at least @startNum.
            sb.Append(" 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=");
            sb.Append("@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)
			};
            // A null startNum is sent as DBNull. In SQL, count(*) >= NULL is never true, so such a
            // call returns no pairs.
            parameters[0].Value = (object)startNum ?? DBNull.Value;
            return DbHelperSQL.Query(sb.ToString(), parameters);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // When Top is 0 or negative, no TOP clause is written. For example, Top=10 with
            // filedOrder "id desc" yields "select  top 10 * ... order by id desc".
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_exconfig_params with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // filedOrder is appended without checks, so it must be non-empty; otherwise the
            // statement ends in a bare "order by".
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int)};
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is the only output parameter. RunProcedure returns its value to the
            // caller through recordcount.
            parameters[7].Direction = ParameterDirection.Output;
            // The stored procedure getdataset does the paging. PageIndex is sent as @intPageNo and
            // PageSize as @intPageSize, and TableName is passed both as a parameter and to
            // RunProcedure.
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Works like GetList(strWhere), with the same rules for strWhere, but returns only the
            // userid column.
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_exconfig_params with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
        #endregion  BasicMethod
    }
}
