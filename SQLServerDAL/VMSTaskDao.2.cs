using System;
using System.Data;
using System.Text;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:vmstask over tbl_vms_sub_task (the sub tasks of a tbl_vms_task voice task), for
	/// BLL.VMSTaskBLL; the voice counterpart of MMSTaskDao. Rows map as in VmsTaskDao.
	/// </summary>
	public class VMSTaskDao : TableDao<Model.vmstask>
	{
		private static readonly VmsTaskDao task = new VmsTaskDao();
		public VMSTaskDao() : base("tbl_vms_sub_task", "SubTaskID")
		{}

		public override Model.vmstask DataRowToModel(DataRow row)
		{
			return task.DataRowToModel(row);
		}

		/// <summary>
		/// 得到每个接口的总条数和成功条数
		/// </summary>
		public DataSet GetInterfaceCountList(string strWhere)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("SELECT SUM(TotalCount) AS total, SUM(success) AS success, interfaceName,interfaceID FROM interface_vmstask_count_view ");
			if (strWhere.Trim() != "")
			{
				strSql.Append(" where " + strWhere);
			}
			strSql.Append(" GROUP BY interfaceName,interfaceID ");
			return DbHelperSQL.Query(strSql.ToString());
		}
	}
}
