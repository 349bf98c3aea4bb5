/*
 * Reads and writes rows of tbl_black_user through the static DbHelperSQL helper, with one SQL
 * statement per call and no state kept between calls. The single-row methods bind their values as
 * SqlParameter objects. The list methods append caller-supplied where and order-by text directly
 * into the SQL string, so those callers must pass complete SQL fragments. GetModel and GetUModel
 * map the first matching row to a Model.Blackuser by column name and return null when nothing
 * matches. GetCollectBlackuserList reads tbl_sms_log rather than this table, and the paged GetList
 * hands all its arguments to the getdataset stored procedure.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:Blackuser
    /// </summary>
    public class BlackuserDao
    {
        /// <summary>
        /// Holds no fields; every method builds its own command text and parameters, so one
        /// instance can serve any number of calls.
        /// </summary>
        public BlackuserDao()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // The column and table names are fixed here, so callers pass nothing and get the
            // helper's result for the id column of tbl_black_user.
            return DbHelperSQL.GetMaxID("id", "tbl_black_user");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_black_user");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            // The count(1) query is handed to DbHelperSQL.Exists, which turns it into the bool
            // returned here.
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Blackuser model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_black_user(");
            strSql.Append("mobile,userid)");
            strSql.Append(" values (");
            strSql.Append("@mobile,@userid)");
            // Running SELECT SCOPE_IDENTITY() in the same batch returns the identity created by
            // this insert in this scope, not one from another session or a trigger, so GetSingle
            // yields the new row's id.
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					    new SqlParameter("@mobile", SqlDbType.VarChar,50),
                        new SqlParameter("@userid", SqlDbType.Int,4)};
            // Index 0 is @mobile and index 1 is @userid, matching the order of the array above;
            // reordering either side would swap the values.
            parameters[0].Value = model.mobile;
            parameters[1].Value = model.userid;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null from GetSingle becomes 0. Otherwise SCOPE_IDENTITY's numeric result is
            // converted to an int id by Convert.ToInt32.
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
        public int Update(Model.Blackuser model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_black_user set ");
            // Only mobile is changed, and it is matched by id. UpdateTime comes from the server
            // clock via GETDATE(), not from the model.
            strSql.Append("mobile=@mobile,UpdateTime=GETDATE() where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@mobile", SqlDbType.Text)};
            parameters[0].Value = model.id;
            parameters[1].Value = model.mobile;

            // The int from ExecuteSql is passed straight back to the caller.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Same statement as Update but matched on userid instead of id, so every row carrying that
        /// userid gets the new mobile and UpdateTime.
        /// </summary>
        public int UpdateU(Model.Blackuser model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_black_user set ");
            strSql.Append("mobile=@mobile,UpdateTime=GETDATE() where userid=@userid ");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@mobile", SqlDbType.Text)};
            parameters[0].Value = model.userid;
            parameters[1].Value = model.mobile;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_black_user ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            // Rows are removed by id, and the helper's result is returned unchanged.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Blackuser GetModel(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // with(nolock) reads without taking shared locks, so the row may show changes not yet
            // committed by other transactions. top 1 keeps a single row.
            strSql.Append("select  top 1 * from tbl_black_user with(nolock) where id=@id");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            // The model is created before the query but returned only when a row exists; callers
            // must check for null.
            Model.Blackuser model = new Model.Blackuser();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                model.mobile = ds.Tables[0].Rows[0]["mobile"].ToString();
                // DBNull.ToString() gives an empty string, so a null createtime, id or userid is
                // skipped and the model keeps its default. mobile is copied without this check, so
                // a null mobile becomes an empty string.
                if (ds.Tables[0].Rows[0]["createtime"].ToString() != "")
                {
                    // The date goes through its string form, so formatting and DateTime.Parse both
                    // use the current culture.
                    model.createtime = DateTime.Parse(ds.Tables[0].Rows[0]["createtime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same mapping as GetModel but looked up by userid. If several rows share a userid, top 1
        /// without an order by returns whichever one the server picks.
        /// </summary>
        public Model.Blackuser GetUModel(int userid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from tbl_black_user with(NOLOCK) where userid=@userid");
            SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)		};
            parameters[0].Value = userid;

            Model.Blackuser model = new Model.Blackuser();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                model.mobile = ds.Tables[0].Rows[0]["mobile"].ToString();
                if (ds.Tables[0].Rows[0]["createtime"].ToString() != "")
                {
                    model.createtime = DateTime.Parse(ds.Tables[0].Rows[0]["createtime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["id"].ToString() != "")
                {
                    model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
                }
                if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
                {
                    model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
                }
                return model;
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
            strSql.Append(" FROM tbl_black_user with(nolock) ");
            // An empty or whitespace-only strWhere returns every row. Any other text is placed
            // after where as given, for example "userid=5".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetCollectBlackuserList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();
            // nowTime is today's date as yyyy-MM-dd, so AddTime is compared against midnight at
            // the start of today.
            string nowTime = System.DateTime.Now.ToString("yyyy-MM-dd");
            strSql.Append("select Mobile,UserID from tbl_sms_log where 1=1");
            // datepart(dy, getdate()) is the day of the year, and integer division by 7 gives a
            // week number; the IN list accepts that number and the next. For example, on day 45 it
            // accepts 6 and 7.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            // Rows are grouped per UserID and Mobile pair, and a pair is returned only with at
            // least @startNum log entries since midnight with a non-zero InterfaceID. @startNum is
            // bound as text and compared with count(*), so it must hold a whole number.
            strSql.Append(" and AddTime>='" + nowTime + " 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)};
            parameters[0].Value = startNum;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of 0 or less omits the clause and returns all matching rows; Top=10 gives
            // "select  top 10 *".
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_black_user with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // filedOrder is always appended after order by, so it must name at least one column.
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList,string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            // The index assignments below must stay aligned with this array. TableName is also
            // passed to RunProcedure as its own argument.
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
                    new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
                    new SqlParameter("@RecordCount",SqlDbType.Int)
					};
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is the only output parameter; RunProcedure supplies its value through
            // recordcount.
            parameters[7].Direction = ParameterDirection.Output;

            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetListUserid(string strWhere)
        {
            // Filters like GetList(string) but selects only the userid column.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_black_user with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        #endregion  BasicMethod
    }
}
