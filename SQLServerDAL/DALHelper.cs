/*
 * Builds SQL Server table hint text that always adds NOLOCK and, when index names are given, a
 * forced INDEX list, either appended to a table name or returned on its own; both methods apply
 * the same empty-list rule.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Transactions;
using Common;

namespace SQLServerDAL
{
    public class DALHelper
    {
        /// <summary>
        /// 生成一个带索引名称的表名
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="indexNameList"></param>
        /// <returns></returns>
        public static string GenerateIndexedTableName(string tableName, List<string> indexNameList)
        {
            // A null list throws on Count; an empty list gives only the NOLOCK hint, so no empty
            // INDEX() is emitted, while a list is joined with "," by
            // StringHelper.StringListToString inside INDEX(...).
            if (indexNameList.Count == 0)
            {
                return string.Format("{0} WITH(NOLOCK)", tableName);
            }
            else
            {
                return string.Format("{0} WITH(NOLOCK,INDEX({1}))", tableName, StringHelper.StringListToString(indexNameList, ","));
            }
        }

        public static string GenerateTableHint(List<string> indexNameList)
        {
            if (indexNameList.Count == 0)
            {
                return string.Format("WITH(NOLOCK)");
            }
            else
            {
                return string.Format("WITH(NOLOCK,INDEX({0}))",StringHelper.StringListToString(indexNameList, ","));
            }
        }
    }
}
