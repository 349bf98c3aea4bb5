using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Model.vmstask (tbl_vms_task); voice tasks. The row mapping also serves VMSTaskDao (tbl_vms_sub_task and its views, which add InterfaceName and company)
	/// </summary>
	public class VmsTaskDao : TableDao<Model.vmstask>
	{
		public VmsTaskDao() : base("tbl_vms_task", "TaskID")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmstask model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_vms_task(");
			strSql.Append("SubTaskID, Status, FilePath, TotalCount, CurrentIndex, InterfaceId, Priority, UserID, FileRelativePath, TaskName, IsLocked, SendTime, Remark, CreateTime, Mobiles, DeputyCall, CallingMobile, PhoneType)");
			strSql.Append(" values (");
			strSql.Append("@SubTaskID, @Status, @FilePath, @TotalCount, @CurrentIndex, @InterfaceId, @Priority, @UserID, @FileRelativePath, @TaskName, @IsLocked, @SendTime, @Remark, @CreateTime, @Mobiles, @DeputyCall, @CallingMobile, @PhoneType)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@SubTaskID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@FilePath", SqlDbType.VarChar,200),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@CurrentIndex", SqlDbType.Int,4),
					new SqlParameter("@InterfaceId", SqlDbType.Int,4),
					new SqlParameter("@Priority", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@TaskName", SqlDbType.VarChar,100),
					new SqlParameter("@IsLocked", SqlDbType.Int,4),
					new SqlParameter("@SendTime", SqlDbType.DateTime),
					new SqlParameter("@Remark", SqlDbType.VarChar,200),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@Mobiles", SqlDbType.Text),
					new SqlParameter("@DeputyCall", SqlDbType.VarChar,30),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@PhoneType", SqlDbType.Int,4)};
			parameters[0].Value = model.SubTaskID;
			parameters[1].Value = model.Status;
			parameters[2].Value = model.FilePath;
			parameters[3].Value = model.TotalCount;
			parameters[4].Value = model.CurrentIndex;
			parameters[5].Value = model.InterfaceId;
			parameters[6].Value = model.Priority;
			parameters[7].Value = model.UserID;
			parameters[8].Value = model.FileRelativePath;
			parameters[9].Value = model.TaskName;
			parameters[10].Value = model.IsLocked;
			parameters[11].Value = model.SendTime;
			parameters[12].Value = model.Remark;
			parameters[13].Value = model.CreateTime;
			parameters[14].Value = model.Mobiles;
			parameters[15].Value = model.DeputyCall;
			parameters[16].Value = model.CallingMobile;
			parameters[17].Value = model.PhoneType;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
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
		public bool Update(Model.vmstask model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_vms_task set ");
			strSql.Append("SubTaskID=@SubTaskID, Status=@Status, FilePath=@FilePath, TotalCount=@TotalCount, CurrentIndex=@CurrentIndex, InterfaceId=@InterfaceId, Priority=@Priority, UserID=@UserID, FileRelativePath=@FileRelativePath, TaskName=@TaskName, IsLocked=@IsLocked, SendTime=@SendTime, Remark=@Remark, CreateTime=@CreateTime, Mobiles=@Mobiles, DeputyCall=@DeputyCall, CallingMobile=@CallingMobile, PhoneType=@PhoneType");
			strSql.Append(" where TaskID=@TaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@SubTaskID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@FilePath", SqlDbType.VarChar,200),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@CurrentIndex", SqlDbType.Int,4),
					new SqlParameter("@InterfaceId", SqlDbType.Int,4),
					new SqlParameter("@Priority", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@FileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@TaskName", SqlDbType.VarChar,100),
					new SqlParameter("@IsLocked", SqlDbType.Int,4),
					new SqlParameter("@SendTime", SqlDbType.DateTime),
					new SqlParameter("@Remark", SqlDbType.VarChar,200),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@Mobiles", SqlDbType.Text),
					new SqlParameter("@DeputyCall", SqlDbType.VarChar,30),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@PhoneType", SqlDbType.Int,4)};
			parameters[0].Value = model.TaskID;
			parameters[1].Value = model.SubTaskID;
			parameters[2].Value = model.Status;
			parameters[3].Value = model.FilePath;
			parameters[4].Value = model.TotalCount;
			parameters[5].Value = model.CurrentIndex;
			parameters[6].Value = model.InterfaceId;
			parameters[7].Value = model.Priority;
			parameters[8].Value = model.UserID;
			parameters[9].Value = model.FileRelativePath;
			parameters[10].Value = model.TaskName;
			parameters[11].Value = model.IsLocked;
			parameters[12].Value = model.SendTime;
			parameters[13].Value = model.Remark;
			parameters[14].Value = model.CreateTime;
			parameters[15].Value = model.Mobiles;
			parameters[16].Value = model.DeputyCall;
			parameters[17].Value = model.CallingMobile;
			parameters[18].Value = model.PhoneType;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.vmstask DataRowToModel(DataRow row)
		{
			Model.vmstask model=new Model.vmstask();
			model.TaskID = Int(row, "TaskID");
			model.SubTaskID = Int(row, "SubTaskID");
			model.Status = Int(row, "Status");
			model.FilePath = Str(row, "FilePath");
			model.TotalCount = Int(row, "TotalCount");
			model.CurrentIndex = Int(row, "CurrentIndex");
			model.InterfaceId = Int(row, "InterfaceId");
			model.Priority = Int(row, "Priority");
			model.UserID = Int(row, "UserID");
			model.FileRelativePath = Str(row, "FileRelativePath");
			model.TaskName = Str(row, "TaskName");
			model.IsLocked = Int(row, "IsLocked");
			model.SendTime = Date(row, "SendTime");
			model.Remark = Str(row, "Remark");
			model.CreateTime = Date(row, "CreateTime");
			model.Mobiles = Str(row, "Mobiles");
			model.DeputyCall = Str(row, "DeputyCall");
			model.CallingMobile = Str(row, "CallingMobile");
			model.PhoneType = Int(row, "PhoneType");
			model.InterfaceName = Str(row, "InterfaceName");
			model.Company = Str(row, "company");
			return model;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int TaskID)
		{
			return DeleteRow(TaskID) > 0;
		}
	}
}
