/*
 * Data access for tbl_package rows, with the same shape as the other DAO classes: typed
 * SqlParameters for single-row work and raw text splicing in the simpler list queries. All
 * database calls go through the static DbHelperSQL. Reads use with(nolock), so they may see
 * uncommitted data; Update and Delete do not. Mapping a row to a package object is delegated to
 * DataTablesHelper.getpackages.
 */
namespace SQLServerDAL
{
    using Common;
    using Model;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    public class PackageDao
    {
        /// <summary>
        /// Delegates to DbHelperSQL.GetMaxID on the id column of tbl_package.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("id", "tbl_package");
        }

        /// <summary>
        /// Counts rows with this id, reading with nolock.
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select count(1) from tbl_package with(nolock) ");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.Exists(builder.ToString(), parameters);
        }

        /// <summary>
        /// Inserts one package row. The model property packageinfo is stored in the column named
        /// package. The identity selected at the end of the batch is not returned, because the
        /// statement runs through ExecuteSql.
        /// </summary>
        public void Add(package model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("insert into tbl_package ");
            builder.Append("(point, package, packagetype, money, packagedesc) ");
            builder.Append("values ");
            builder.Append("(@point, @package, @packagetype, @money, @packagedesc)");
            builder.Append(";select SCOPE_IDENTITY() as id");
            // @packagedesc is typed Text with no length, so descriptions are not cut to a fixed
            // size; @money is an 8-byte Float.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@point", SqlDbType.Int, 4), new SqlParameter("@package", SqlDbType.VarChar, 50), new SqlParameter("@packagetype", SqlDbType.SmallInt, 2), new SqlParameter("@money", SqlDbType.Float, 8), new SqlParameter("@packagedesc", SqlDbType.Text) };
            parameters[0].Value = model.point;
            parameters[1].Value = model.packageinfo;
            parameters[2].Value = model.packagetype;
            parameters[3].Value = model.money;
            parameters[4].Value = model.packagedesc;
            DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        public int Update(package model)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("update tbl_package set ");
            builder.Append("point=@point, ");
            builder.Append("package=@package, ");
            builder.Append("packagetype=@packagetype, ");
            builder.Append("money=@money, ");
            builder.Append("packagedesc=@packagedesc ");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4), new SqlParameter("@point", SqlDbType.Int, 4), new SqlParameter("@package", SqlDbType.VarChar, 50), new SqlParameter("@packagetype", SqlDbType.SmallInt, 2), new SqlParameter("@money", SqlDbType.Float, 8), new SqlParameter("@packagedesc", SqlDbType.Text) };
            parameters[0].Value = model.id;
            parameters[1].Value = model.point;
            parameters[2].Value = model.packageinfo;
            parameters[3].Value = model.packagetype;
            parameters[4].Value = model.money;
            parameters[5].Value = model.packagedesc;
            return DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// Deletes by id and returns the ExecuteSql result.
        /// </summary>
        public int Delete(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("delete from tbl_package ");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql(builder.ToString(), parameters);
        }

        /// <summary>
        /// Returns the first matching row converted by DataTablesHelper.getpackages, or null when
        /// the id is not found.
        /// </summary>
        public package GetModel(int id)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select  top 1 * from tbl_package with(nolock) ");
            builder.Append(" where id=@id ");
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", SqlDbType.Int, 4) };
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query(builder.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getpackages(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// Raw filter text is appended after "where". A null strWhere throws on Trim(), while an
        /// empty or whitespace one returns the whole table.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM tbl_package with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Top &lt;= 0 leaves out TOP. filedOrder is always appended, so it must be a valid sort
        /// list. Example: Top=5, strWhere="", filedOrder="money" yields "select  top 5 *  FROM
        /// tbl_package with(nolock)  order by money".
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
            strSql.Append(" FROM tbl_package with(nolock) ");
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
            // The output direction lets getdataset write the total count, which RunProcedure
            // passes back through recordcount.
            parameters[7].Direction = ParameterDirection.Output;
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
    }
}
