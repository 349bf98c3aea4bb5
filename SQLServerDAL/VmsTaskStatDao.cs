using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Model.vmstaskstat (tbl_vms_task_stat); voice task statistics
	/// </summary>
	public class VmsTaskStatDao : TableDao<Model.vmstaskstat>
	{
		public VmsTaskStatDao() : base("tbl_vms_task_stat", "ID")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmstaskstat model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_vms_task_stat(");
			strSql.Append("UserID, InterfaceID, TaskID, CallingMobile, CallTime, FeeTime, StatTime, Success, Fails, Totalcount, Deductcount, Deducttime)");
			strSql.Append(" values (");
			strSql.Append("@UserID, @InterfaceID, @TaskID, @CallingMobile, @CallTime, @FeeTime, @StatTime, @Success, @Fails, @Totalcount, @Deductcount, @Deducttime)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@CallTime", SqlDbType.Int,4),
					new SqlParameter("@FeeTime", SqlDbType.Int,4),
					new SqlParameter("@StatTime", SqlDbType.DateTime),
					new SqlParameter("@Success", SqlDbType.Int,4),
					new SqlParameter("@Fails", SqlDbType.Int,4),
					new SqlParameter("@Totalcount", SqlDbType.Int,4),
					new SqlParameter("@Deductcount", SqlDbType.Int,4),
					new SqlParameter("@Deducttime", SqlDbType.Int,4)};
			parameters[0].Value = model.UserID;
			parameters[1].Value = model.InterfaceID;
			parameters[2].Value = model.TaskID;
			parameters[3].Value = model.CallingMobile;
			parameters[4].Value = model.CallTime;
			parameters[5].Value = model.FeeTime;
			parameters[6].Value = model.StatTime;
			parameters[7].Value = model.Success;
			parameters[8].Value = model.Fails;
			parameters[9].Value = model.Totalcount;
			parameters[10].Value = model.Deductcount;
			parameters[11].Value = model.Deducttime;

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
		public bool Update(Model.vmstaskstat model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_vms_task_stat set ");
			strSql.Append("UserID=@UserID, InterfaceID=@InterfaceID, TaskID=@TaskID, CallingMobile=@CallingMobile, CallTime=@CallTime, FeeTime=@FeeTime, StatTime=@StatTime, Success=@Success, Fails=@Fails, Totalcount=@Totalcount, Deductcount=@Deductcount, Deducttime=@Deducttime");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@CallTime", SqlDbType.Int,4),
					new SqlParameter("@FeeTime", SqlDbType.Int,4),
					new SqlParameter("@StatTime", SqlDbType.DateTime),
					new SqlParameter("@Success", SqlDbType.Int,4),
					new SqlParameter("@Fails", SqlDbType.Int,4),
					new SqlParameter("@Totalcount", SqlDbType.Int,4),
					new SqlParameter("@Deductcount", SqlDbType.Int,4),
					new SqlParameter("@Deducttime", SqlDbType.Int,4)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.UserID;
			parameters[2].Value = model.InterfaceID;
			parameters[3].Value = model.TaskID;
			parameters[4].Value = model.CallingMobile;
			parameters[5].Value = model.CallTime;
			parameters[6].Value = model.FeeTime;
			parameters[7].Value = model.StatTime;
			parameters[8].Value = model.Success;
			parameters[9].Value = model.Fails;
			parameters[10].Value = model.Totalcount;
			parameters[11].Value = model.Deductcount;
			parameters[12].Value = model.Deducttime;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.vmstaskstat DataRowToModel(DataRow row)
		{
			Model.vmstaskstat model=new Model.vmstaskstat();
			model.ID = Int(row, "ID");
			model.UserID = Int(row, "UserID");
			model.InterfaceID = Int(row, "InterfaceID");
			model.TaskID = Int(row, "TaskID");
			model.CallingMobile = Str(row, "CallingMobile");
			model.CallTime = Int(row, "CallTime");
			model.FeeTime = Int(row, "FeeTime");
			model.StatTime = Date(row, "StatTime");
			model.Success = Int(row, "Success");
			model.Fails = Int(row, "Fails");
			model.Totalcount = Int(row, "Totalcount");
			model.Deductcount = Int(row, "Deductcount");
			model.Deducttime = Int(row, "Deducttime");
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
		/// 关联任务汇总统计: the sums of the rows of strWhere, one row per groupby group
		/// (a column list without the keyword, or "" for one total row)
		/// </summary>
		public DataSet GetSumModelList(string strWhere, string groupby)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select max(TaskID) as TaskID, max(InterfaceID) as interfaceid, max(UserID) as userid, max(CallingMobile) as CallingMobile, ");
			strSql.Append("sum(FeeTime) as FeeTime, sum(CallTime) as CallTime, sum(Success) as success, sum(Fails) as fails, ");
			strSql.Append("sum(Totalcount) as totalcount, sum(Deductcount) as deductcount, sum(Deducttime) as deductTime ");
			strSql.Append(" FROM tbl_vms_task_stat with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			if(groupby.Trim()!="")
			{
				strSql.Append(" group by "+groupby);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
	}
}
