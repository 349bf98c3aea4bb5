/*
 * Exposes two read-only calls to ExcelDao, one returning the column names and one the rows of a
 * named backup table, each as a DataSet.
 */
using System.Data;  
using Model;
using Common;
namespace BLL
{
	/// <summary>
	/// Excel
	/// </summary>
	public class ExcelBLL
	{
		private readonly SQLServerDAL.ExcelDao dal=new SQLServerDAL.ExcelDao();

        /// <summary>
        /// 提取备份的列名
        /// </summary>
        public DataSet GetBakNameList(string tableName)
        {
            return dal.GetBakNameList(tableName);
        }


        /// <summary>
        /// 提取备份的数据
        /// </summary>
        public DataSet GetBakDataList(string tableName)
        {
            return dal.GetBakDataList(tableName);
        }

	}
}
