using System.Data;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:ExcelDao (表备份导出)
    /// </summary>
    public class ExcelDao
    {
        /// <summary>
        /// 提取表的列名 (一列 name, 按表中列的次序)
        /// </summary>
        public DataSet GetBakNameList(string tableName)
        {
            DataTable cols = DbHelperSQL.Query("select top 0 * from " + tableName).Tables[0];
            DataTable dt = new DataTable(tableName);
            dt.Columns.Add("name", typeof(string));
            foreach (DataColumn col in cols.Columns)
            {
                dt.Rows.Add(col.ColumnName);
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// 提取表的数据
        /// </summary>
        public DataSet GetBakDataList(string tableName)
        {
            return DbHelperSQL.Query("select * from " + tableName);
        }
    }
}
