using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Model.vmslog (tbl_vms_log); voice call records
	/// </summary>
	public class VmsLogDao : TableDao<Model.vmslog>
	{
		public VmsLogDao() : base("tbl_vms_log", "ID")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmslog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_vms_log(");
			strSql.Append("WeekIndex, UserID, InterfaceID, TaskName, Mobile, CallingMobile, TaskID, Status, StartTime, EndTime, Calltime, FeeTime, Deductflag, SubmitTime, SubmitErrorCode, ReportTime, ReportErrorCode)");
			strSql.Append(" values (");
			strSql.Append("@WeekIndex, @UserID, @InterfaceID, @TaskName, @Mobile, @CallingMobile, @TaskID, @Status, @StartTime, @EndTime, @Calltime, @FeeTime, @Deductflag, @SubmitTime, @SubmitErrorCode, @ReportTime, @ReportErrorCode)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@WeekIndex", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@TaskName", SqlDbType.VarChar,100),
					new SqlParameter("@Mobile", SqlDbType.VarChar,20),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@StartTime", SqlDbType.DateTime),
					new SqlParameter("@EndTime", SqlDbType.DateTime),
					new SqlParameter("@Calltime", SqlDbType.Int,4),
					new SqlParameter("@FeeTime", SqlDbType.Int,4),
					new SqlParameter("@Deductflag", SqlDbType.Int,4),
					new SqlParameter("@SubmitTime", SqlDbType.DateTime),
					new SqlParameter("@SubmitErrorCode", SqlDbType.VarChar,20),
					new SqlParameter("@ReportTime", SqlDbType.DateTime),
					new SqlParameter("@ReportErrorCode", SqlDbType.VarChar,20)};
			parameters[0].Value = model.WeeKIndex;
			parameters[1].Value = model.UserID;
			parameters[2].Value = model.InterfaceID;
			parameters[3].Value = model.TaskName;
			parameters[4].Value = model.Mobile;
			parameters[5].Value = model.CallingMobile;
			parameters[6].Value = model.TaskID;
			parameters[7].Value = model.Status;
			parameters[8].Value = model.StartTime;
			parameters[9].Value = model.EndTime;
			parameters[10].Value = model.Calltime;
			parameters[11].Value = model.FeeTime;
			parameters[12].Value = model.Deductflag;
			parameters[13].Value = model.SubmitTime;
			parameters[14].Value = model.SubmitErrorCode;
			parameters[15].Value = model.ReportTime;
			parameters[16].Value = model.ReportErrorCode;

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
		public bool Update(Model.vmslog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_vms_log set ");
			strSql.Append("WeekIndex=@WeekIndex, UserID=@UserID, InterfaceID=@InterfaceID, TaskName=@TaskName, Mobile=@Mobile, CallingMobile=@CallingMobile, TaskID=@TaskID, Status=@Status, StartTime=@StartTime, EndTime=@EndTime, Calltime=@Calltime, FeeTime=@FeeTime, Deductflag=@Deductflag, SubmitTime=@SubmitTime, SubmitErrorCode=@SubmitErrorCode, ReportTime=@ReportTime, ReportErrorCode=@ReportErrorCode");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@WeekIndex", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@TaskName", SqlDbType.VarChar,100),
					new SqlParameter("@Mobile", SqlDbType.VarChar,20),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@StartTime", SqlDbType.DateTime),
					new SqlParameter("@EndTime", SqlDbType.DateTime),
					new SqlParameter("@Calltime", SqlDbType.Int,4),
					new SqlParameter("@FeeTime", SqlDbType.Int,4),
					new SqlParameter("@Deductflag", SqlDbType.Int,4),
					new SqlParameter("@SubmitTime", SqlDbType.DateTime),
					new SqlParameter("@SubmitErrorCode", SqlDbType.VarChar,20),
					new SqlParameter("@ReportTime", SqlDbType.DateTime),
					new SqlParameter("@ReportErrorCode", SqlDbType.VarChar,20)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.WeeKIndex;
			parameters[2].Value = model.UserID;
			parameters[3].Value = model.InterfaceID;
			parameters[4].Value = model.TaskName;
			parameters[5].Value = model.Mobile;
			parameters[6].Value = model.CallingMobile;
			parameters[7].Value = model.TaskID;
			parameters[8].Value = model.Status;
			parameters[9].Value = model.StartTime;
			parameters[10].Value = model.EndTime;
			parameters[11].Value = model.Calltime;
			parameters[12].Value = model.FeeTime;
			parameters[13].Value = model.Deductflag;
			parameters[14].Value = model.SubmitTime;
			parameters[15].Value = model.SubmitErrorCode;
			parameters[16].Value = model.ReportTime;
			parameters[17].Value = model.ReportErrorCode;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.vmslog DataRowToModel(DataRow row)
		{
			Model.vmslog model=new Model.vmslog();
			model.ID = Int(row, "ID");
			model.WeeKIndex = Int(row, "WeekIndex");
			model.UserID = Int(row, "UserID");
			model.InterfaceID = Int(row, "InterfaceID");
			model.TaskName = Str(row, "TaskName");
			model.Mobile = Str(row, "Mobile");
			model.CallingMobile = Str(row, "CallingMobile");
			model.TaskID = Int(row, "TaskID");
			model.Status = Int(row, "Status");
			model.StartTime = Date(row, "StartTime");
			model.EndTime = Date(row, "EndTime");
			model.Calltime = Int(row, "Calltime");
			model.FeeTime = Int(row, "FeeTime");
			model.Deductflag = Int(row, "Deductflag");
			model.SubmitTime = Date(row, "SubmitTime");
			model.SubmitErrorCode = Str(row, "SubmitErrorCode");
			model.ReportTime = Date(row, "ReportTime");
			model.ReportErrorCode = Str(row, "ReportErrorCode");
			return model;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int ID)
		{
			return DeleteRow(ID) > 0;
		}

		/// <summary>
		/// 是否存在该记录(WeekIndex为分区)
		/// </summary>
		public bool Exists(int ID, int WeekIndex)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_vms_log");
			strSql.Append(" where ID=@ID and WeekIndex=@WeekIndex ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@WeekIndex", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			parameters[1].Value = WeekIndex;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据(WeekIndex为分区)
		/// </summary>
		public bool Delete(int ID, int WeekIndex)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_vms_log ");
			strSql.Append(" where ID=@ID and WeekIndex=@WeekIndex ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@WeekIndex", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			parameters[1].Value = WeekIndex;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}
	}
}
