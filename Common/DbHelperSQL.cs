using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Common
{
    /// <summary>
    /// 数据访问基础类(基于SQLServer)，连接字符串取自 PubConstant.ConnectionString
    /// </summary>
    public class DbHelperSQL
    {
        public static string connectionString = PubConstant.ConnectionString;

        public DbHelperSQL()
        {
        }

        #region 公用方法
        /// <summary>
        /// 取表中某字段的最大值加1，表中无数据时为1
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            object obj = GetSingle("select max(" + FieldName + ")+1 from " + TableName);
            if (obj == null)
            {
                return 1;
            }
            return int.Parse(obj.ToString());
        }

        /// <summary>
        /// 查询结果(如 select count(1) ...)不为0时为true
        /// </summary>
        public static bool Exists(string strSql)
        {
            return Exists(strSql, null);
        }

        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            int cmdresult = 0;
            if (obj != null)
            {
                cmdresult = int.Parse(obj.ToString());
            }
            return cmdresult != 0;
        }
        #endregion

        #region 执行SQL语句
        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString)
        {
            return ExecuteSql(SQLString, null);
        }

        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                int rows = cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                return rows;
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，出错时回滚并抛出异常
        /// </summary>
        public static int ExecuteSqlTran(List<string> SQLStringList)
        {
            List<CommandInfo> list = new List<CommandInfo>();
            foreach (string sql in SQLStringList)
            {
                list.Add(new CommandInfo(sql, null));
            }
            return ExecuteSqlTran(list);
        }

        /// <summary>
        /// 在一个事务中执行多条带参数的SQL语句，出错时回滚并抛出异常
        /// </summary>
        public static int ExecuteSqlTran(List<CommandInfo> cmdList)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    SqlCommand cmd = new SqlCommand();
                    try
                    {
                        int count = 0;
                        foreach (CommandInfo myDE in cmdList)
                        {
                            if (myDE.CommandText == null || myDE.CommandText.Trim().Length == 0)
                            {
                                continue;
                            }
                            PrepareCommand(cmd, conn, trans, myDE.CommandText, myDE.Parameters);
                            count += cmd.ExecuteNonQuery();
                            cmd.Parameters.Clear();
                        }
                        trans.Commit();
                        return count;
                    }
                    catch
                    {
                        trans.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列(无结果或DBNull时为null)
        /// </summary>
        public static object GetSingle(string SQLString)
        {
            return GetSingle(SQLString, null);
        }

        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                object obj = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                if (Object.Equals(obj, null) || Object.Equals(obj, DBNull.Value))
                {
                    return null;
                }
                return obj;
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列(原值)
        /// </summary>
        public static object GetScar(string SQLString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand(SQLString, connection))
            {
                connection.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return Query(SQLString, null);
        }

        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            using (SqlCommand cmd = new SqlCommand())
            {
                PrepareCommand(cmd, connection, null, SQLString, cmdParms);
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    da.Fill(ds, "ds");
                    cmd.Parameters.Clear();
                    return ds;
                }
            }
        }

        /// <summary>
        /// 分页查询，同分页过程 getdataset，条件 strWhere 中的值以参数 cmdParms 传入；
        /// SelectOrder 如 "order by userid desc"，recordcount 为符合条件的行数
        /// </summary>
        public static DataSet QueryPage(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrder, out int recordcount, params SqlParameter[] cmdParms)
        {
            string where = strWhere.Trim() == "" ? "" : " where " + strWhere;
            recordcount = Convert.ToInt32(GetSingle("select count(1) from " + TableName + where, cmdParms));
            List<SqlParameter> parameters = new List<SqlParameter>(cmdParms);
            parameters.Add(new SqlParameter("@pageFirst", (PageIndex - 1) * PageSize + 1));
            parameters.Add(new SqlParameter("@pageLast", PageIndex * PageSize));
            return Query("select * from (select " + TableList + ",row_number() over(" + SelectOrder + ") as pagerow from " + TableName + where
                + ") pg where pagerow between @pageFirst and @pageLast order by pagerow", parameters.ToArray());
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, string cmdText, SqlParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.Text;
            if (cmdParms != null)
            {
                foreach (SqlParameter parameter in cmdParms)
                {
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    cmd.Parameters.Add(parameter);
                }
            }
        }
        #endregion

        #region 批量写入
        /// <summary>
        /// 把DataTable的行批量写入与DataTable同名(TableName)的表，列按列名对应
        /// </summary>
        public static void ExecuteBulkInsert(DataTable table)
        {
            SqlBulkUpdate(table, table.TableName);
        }

        /// <summary>
        /// 把DataTable的行批量写入表tableName，列按列名对应
        /// </summary>
        public static void SqlBulkUpdate(DataTable table, string tableName)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                using (SqlBulkCopy bulkCopy = new SqlBulkCopy(connection))
                {
                    bulkCopy.DestinationTableName = tableName;
                    bulkCopy.BatchSize = table.Rows.Count;
                    foreach (DataColumn column in table.Columns)
                    {
                        bulkCopy.ColumnMappings.Add(column.ColumnName, column.ColumnName);
                    }
                    bulkCopy.WriteToServer(table);
                }
            }
        }
        #endregion

        #region 存储过程操作
        /// <summary>
        /// 执行存储过程(如分页过程 getdataset)，返回结果集(表名tableName)，
        /// rowsAffected 为过程的输出参数(如 @RecordCount)的值
        /// </summary>
        public static DataSet RunProcedure(string storedProcName, SqlParameter[] parameters, string tableName, out int rowsAffected)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                DataSet dataSet = new DataSet();
                using (SqlDataAdapter sqlDA = new SqlDataAdapter(command))
                {
                    sqlDA.Fill(dataSet, tableName);
                }
                rowsAffected = GetOutputValue(parameters);
                command.Parameters.Clear();
                return dataSet;
            }
        }

        /// <summary>
        /// 执行存储过程，返回过程的 RETURN 值；outValue 为过程的输出参数(如 @interface 通道id)的值
        /// </summary>
        public static int RunProcedureGetReturnInterface(string storedProcName, SqlParameter[] parameters, out int outValue)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlCommand command = BuildQueryCommand(connection, storedProcName, parameters);
                SqlParameter returnValue = command.Parameters.Add(new SqlParameter("ReturnValue", SqlDbType.Int, 4, ParameterDirection.ReturnValue, false, 0, 0, string.Empty, DataRowVersion.Default, null));
                command.ExecuteNonQuery();
                outValue = GetOutputValue(parameters);
                int result = returnValue.Value == null || returnValue.Value == DBNull.Value ? 0 : Convert.ToInt32(returnValue.Value);
                command.Parameters.Clear();
                return result;
            }
        }

        /// <summary>
        /// 执行存储过程，返回过程的 RETURN 值；maximum 为过程的输出参数(@maximum)的值
        /// </summary>
        public static int RunProcedureGetReturnMaxiMun(string storedProcName, SqlParameter[] parameters, out int maximum)
        {
            return RunProcedureGetReturnInterface(storedProcName, parameters, out maximum);
        }

        private static int GetOutputValue(SqlParameter[] parameters)
        {
            foreach (SqlParameter parameter in parameters)
            {
                if (parameter.Direction == ParameterDirection.Output || parameter.Direction == ParameterDirection.InputOutput)
                {
                    return parameter.Value == null || parameter.Value == DBNull.Value ? 0 : Convert.ToInt32(parameter.Value);
                }
            }
            return 0;
        }

        private static SqlCommand BuildQueryCommand(SqlConnection connection, string storedProcName, SqlParameter[] parameters)
        {
            SqlCommand command = new SqlCommand(storedProcName, connection);
            command.CommandType = CommandType.StoredProcedure;
            foreach (SqlParameter parameter in parameters)
            {
                if (parameter != null)
                {
                    if ((parameter.Direction == ParameterDirection.InputOutput || parameter.Direction == ParameterDirection.Input) && parameter.Value == null)
                    {
                        parameter.Value = DBNull.Value;
                    }
                    command.Parameters.Add(parameter);
                }
            }
            return command;
        }
        #endregion
    }

    /// <summary>
    /// 事务中一条SQL语句之后的处理方式
    /// </summary>
    public enum EffentNextType
    {
        /// <summary>
        /// 对其他语句无任何影响
        /// </summary>
        None
    }

    /// <summary>
    /// 事务中的一条带参数的SQL语句(DbHelperSQL.ExecuteSqlTran)
    /// </summary>
    public class CommandInfo
    {
        public string CommandText;
        public SqlParameter[] Parameters;
        public EffentNextType EffentNextType = EffentNextType.None;

        public CommandInfo(string sqlText, SqlParameter[] para)
        {
            this.CommandText = sqlText;
            this.Parameters = para;
        }

        public CommandInfo(string sqlText, SqlParameter[] para, EffentNextType type)
        {
            this.CommandText = sqlText;
            this.Parameters = para;
            this.EffentNextType = type;
        }
    }
}
