using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:vmsparenttask (tbl_vms_task, the voice tasks; their sub tasks are in
	/// tbl_vms_sub_task); the voice counterpart of ParentMMSTaskDao.
	/// </summary>
	public class VmsParentTaskDao : TableDao<Model.vmsparenttask>
	{
		public VmsParentTaskDao() : base("tbl_vms_task", "taskid")
		{}

		#region 终止中振发送
		/// <summary>
		/// 终止中振发送
		/// </summary>
		public int StopZZVMSTask(int TaskID, int UserID, out int interfaceid)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@interface", SqlDbType.Int)};
			parameters[0].Value = TaskID;
			parameters[1].Value = UserID;
			parameters[2].Direction = ParameterDirection.Output;
			return DbHelperSQL.RunProcedureGetReturnInterface("StopZZVMSTask", parameters, out interfaceid);
		}
		#endregion

		#region 判断该父任务下是否存在其它没有全部完成的子任务
		/// <summary>
		/// 判断该父任务下是否存在其它没有全部完成的子任务
		/// </summary>
		public bool isExistOtherTask(int parenttaskid, int taskid)
		{
			StringBuilder strSql = new StringBuilder();
			strSql.Append("select count(1) from tbl_vms_sub_task where status=0 and islocked=0 and taskid=@taskid and subtaskid<>@subtaskid ");
			SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@subtaskid", SqlDbType.Int,4)};
			parameters[0].Value = parenttaskid;
			parameters[1].Value = taskid;
			return DbHelperSQL.Exists(strSql.ToString(), parameters);
		}
		#endregion

		/// <summary>
		/// 通用的sql方法
		/// </summary>
		public void executeSql(string sql)
		{
			DbHelperSQL.ExecuteSql(sql);
		}

		/// <summary>
		/// 得到一个对象实体 (Account comes only from user_vms_view)
		/// </summary>
		public override Model.vmsparenttask DataRowToModel(DataRow row)
		{
			Model.vmsparenttask model = new Model.vmsparenttask();
			model.TaskID = Int(row, "TaskID");
			model.TaskName = Str(row, "TaskName");
			model.FilePath = Str(row, "FilePath");
			model.CreateTime = Date(row, "CreateTime");
			model.Mobiles = Str(row, "Mobiles");
			model.IsSend = Int(row, "IsSend");
			model.TotalCount = Int(row, "TotalCount");
			model.SendTime = Date(row, "SendTime");
			model.ErrMobiles = Str(row, "ErrMobiles");
			model.Errnum = Int(row, "Errnum");
			model.DeductMobiles = Str(row, "DeductMobiles");
			model.DeductNum = Int(row, "DeductNum");
			model.FileRelativePath = Str(row, "FileRelativePath");
			model.VmsSize = Int(row, "VmsSize");
			model.UserID = Int(row, "UserID");
			model.Priority = Int(row, "Priority");
			model.Remark = Str(row, "Remark");
			model.IsAudit = Int(row, "IsAudit");
			model.Isread = Int(row, "Isread");
			model.DeputyCall = Str(row, "DeputyCall");
			model.CallingMobile = Str(row, "CallingMobile");
			model.Status = Int(row, "Status");
			model.Account = Str(row, "Account");
			model.Success = Int(row, "Success");
			model.Interfaceid = Int(row, "Interfaceid");
			model.BlackMobiles = Str(row, "BlackMobiles");
			model.BlackNum = Int(row, "BlackNum");
			model.ReadError = Str(row, "ReadError");
			return model;
		}
	}
}
