/*
 * Data access for rows of the tbl_mms table on SQL Server, done entirely through the static
 * DbHelperSQL helper. Single-row methods (Exists, Add, Update, Delete, GetModel) build SQL with
 * StringBuilder and pass values as typed SqlParameters. The two simpler GetList overloads instead
 * splice caller text straight into the statement. The paged GetList hands its work to a stored
 * procedure and returns the total row count through an out parameter. The class keeps no state
 * between calls.
 */
namespace SQLServerDAL
{
    using Common;
    using Model;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    public class MMSDao
    {
        /// <summary>
        /// Counts rows with the given MmsID and lets DbHelperSQL.Exists turn that count into a
        /// bool.
        /// </summary>
        public bool Exists(int MmsID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select count(1) from tbl_mms");
            builder.Append(" where MmsID=@MmsID ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MmsID", SqlDbType.Int, 4) };
            parameters[0].Value = MmsID;
            return DbHelperSQL.Exists(builder.ToString(), parameters);
        }

        /// <summary>
        /// Inserts one row and reads back the new identity in the same batch, so the id belongs to
        /// this insert's scope. Column order in the SQL, the parameter array and the value
        /// assignments must stay aligned index by index. MmsID and CreateTime are not written here.
        /// </summary>
        public int Add(mms model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("insert into tbl_mms(");
            builder.Append("MmsName,MMFilePath,MMFileRelativePath,MMSSize,UserID,MmsFrame,ismms)");
            builder.Append(" values (");
            builder.Append("@MmsName,@MMFilePath,@MMFileRelativePath,@MMSSize,@UserID,@MmsFrame,@ismms)");
            // SCOPE_IDENTITY() is selected right after the insert so GetSingle returns the
            // generated id as the batch's single value.
            builder.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MmsName", SqlDbType.NVarChar, 50), new SqlParameter("@MMFilePath", SqlDbType.VarChar, 200), new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar, 200), new SqlParameter("@MMSSize", SqlDbType.Int, 4), new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@MmsFrame", SqlDbType.SmallInt, 2), new SqlParameter("@ismms", SqlDbType.Int, 4) };
            parameters[0].Value = model.MmsName;
            parameters[1].Value = model.MMFilePath;
            parameters[2].Value = model.MMFileRelativePath;
            parameters[3].Value = model.MMSSize;
            parameters[4].Value = model.UserID;
            parameters[5].Value = model.MmsFrame;
            parameters[6].Value = model.ismms;
            object newId = DbHelperSQL.GetSingle(builder.ToString(), parameters);
            // If GetSingle yields null, the method returns 1 instead of an id.
            if (newId == null)
            {
                return 1;
            }
            return Convert.ToInt32(newId);
        }

        /// <summary>
        /// Overwrites the name, both paths, size, user and frame of the row matching model.MmsID.
        /// ismms is not in the SET list, so its stored value stays unchanged. Returns whatever
        /// DbHelperSQL.ExecuteSql reports.
        /// </summary>
        public int Update(mms model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update tbl_mms set ");
            builder.Append("MmsName=@MmsName,");
            builder.Append("MMFilePath=@MMFilePath,");
            builder.Append("MMFileRelativePath=@MMFileRelativePath,");
            builder.Append("MMSSize=@MMSSize,");
            builder.Append("UserID=@UserID,");
            builder.Append("MmsFrame=@MmsFrame");
            builder.Append(" where MmsID=@MmsID ");
            // Unlike Add, @MmsID sits at index 0 here, which shifts every other value assignment
            // by one.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MmsID", SqlDbType.Int, 4), new SqlParameter("@MmsName", SqlDbType.NVarChar, 50), new SqlParameter("@MMFilePath", SqlDbType.VarChar, 200), new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar, 200), new SqlParameter("@MMSSize", SqlDbType.Int, 4), new SqlParameter("@UserID", SqlDbType.Int, 4), new SqlParameter("@MmsFrame", SqlDbType.SmallInt, 2) };
            parameters[0].Value = model.MmsID;
            parameters[1].Value = model.MmsName;
            parameters[2].Value = model.MMFilePath;
            parameters[3].Value = model.MMFileRelativePath;
            parameters[4].Value = model.MMSSize;
            parameters[5].Value = model.UserID;
            parameters[6].Value = model.MmsFrame;
            return DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// Removes the row by MmsID; the result of ExecuteSql is discarded, so callers cannot tell
        /// whether a row existed.
        /// </summary>
        public void Delete(int MmsID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("delete from tbl_mms ");
            builder.Append(" where MmsID=@MmsID ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MmsID", SqlDbType.Int, 4) };
            parameters[0].Value = MmsID;
            DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// Loads one row into a new mms object, or returns null when no row matches.
        /// </summary>
        public mms GetModel(int MmsID)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select  top 1 * from tbl_mms ");
            builder.Append(" where MmsID=@MmsID ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@MmsID", SqlDbType.Int, 4) };
            parameters[0].Value = MmsID;
            mms model = new mms();
            DataSet ds = DbHelperSQL.Query(builder.ToString(), parameters);
            if (ds.Tables[0].Rows.Count <= 0)
            {
                return null;
            }
            // A DBNull column converts to "" through ToString(), so each numeric or date field is
            // parsed only when present; otherwise it keeps the mms default. For example, a NULL
            // MMSSize leaves model.MMSSize untouched.
            if (ds.Tables[0].Rows[0]["MmsID"].ToString() != "")
            {
                model.MmsID = int.Parse(ds.Tables[0].Rows[0]["MmsID"].ToString());
            }
            // String columns are copied without a check, so a NULL value becomes an empty string.
            model.MmsName = ds.Tables[0].Rows[0]["MmsName"].ToString();
            model.MMFilePath = ds.Tables[0].Rows[0]["MMFilePath"].ToString();
            if (ds.Tables[0].Rows[0]["CreateTime"].ToString() != "")
            {
                model.CreateTime = DateTime.Parse(ds.Tables[0].Rows[0]["CreateTime"].ToString());
            }
            model.MMFileRelativePath = ds.Tables[0].Rows[0]["MMFileRelativePath"].ToString();
            if (ds.Tables[0].Rows[0]["MMSSize"].ToString() != "")
            {
                model.MMSSize = int.Parse(ds.Tables[0].Rows[0]["MMSSize"].ToString());
            }
            if (ds.Tables[0].Rows[0]["UserID"].ToString() != "")
            {
                model.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
            }
            if (ds.Tables[0].Rows[0]["MmsFrame"].ToString() != "")
            {
                model.MmsFrame = int.Parse(ds.Tables[0].Rows[0]["MmsFrame"].ToString());
            }
            return model;
        }

        /// <summary>
        /// Returns every column of tbl_mms, filtered by strWhere when given. strWhere is raw SQL
        /// appended after "where". It must not be null, because Trim() is called on it; an empty or
        /// whitespace value returns the whole table.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM tbl_mms ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Like the overload above, but caps the row count and sorts. Top &lt;= 0 leaves out TOP.
        /// filedOrder is always appended after "order by", so it must hold a valid sort list.
        /// Example: Top=10, strWhere="UserID=5", filedOrder="MmsID desc" gives "select  top 10 *
        /// FROM tbl_mms  where UserID=5 order by MmsID desc".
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
            strSql.Append(" FROM tbl_mms ");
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
            // @RecordCount is marked as output so the procedure can return the total match count.
            // RunProcedure surfaces it through recordcount and uses TableName as the name of the
            // result table.
            parameters[7].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
    }
}
