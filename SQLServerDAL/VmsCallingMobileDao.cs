using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Model.vmscallingmobile (tbl_vms_callingmobile); outbound calling numbers
	/// </summary>
	public class VmsCallingMobileDao : TableDao<Model.vmscallingmobile>
	{
		public VmsCallingMobileDao() : base("tbl_vms_callingmobile", "ID")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vmscallingmobile model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_vms_callingmobile(");
			strSql.Append("CallingMobile, status, CreateTime, UserID, interfaceid)");
			strSql.Append(" values (");
			strSql.Append("@CallingMobile, @status, @CreateTime, @UserID, @interfaceid)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@interfaceid", SqlDbType.Int,4)};
			parameters[0].Value = model.CallingMobile;
			parameters[1].Value = model.status;
			parameters[2].Value = model.CreateTime;
			parameters[3].Value = model.UserID;
			parameters[4].Value = model.interfaceid;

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
		public bool Update(Model.vmscallingmobile model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_vms_callingmobile set ");
			strSql.Append("CallingMobile=@CallingMobile, status=@status, CreateTime=@CreateTime, UserID=@UserID, interfaceid=@interfaceid");
			strSql.Append(" where ID=@ID ");
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@CallingMobile", SqlDbType.VarChar,30),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@interfaceid", SqlDbType.Int,4)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.CallingMobile;
			parameters[2].Value = model.status;
			parameters[3].Value = model.CreateTime;
			parameters[4].Value = model.UserID;
			parameters[5].Value = model.interfaceid;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.vmscallingmobile DataRowToModel(DataRow row)
		{
			Model.vmscallingmobile model=new Model.vmscallingmobile();
			model.ID = Int(row, "ID");
			model.CallingMobile = Str(row, "CallingMobile");
			model.status = Int(row, "status");
			model.CreateTime = Date(row, "CreateTime");
			model.UserID = Int(row, "UserID");
			model.interfaceid = Int(row, "interfaceid");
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
		/// 执行一条更新语句
		/// </summary>
		public bool Update(string sql)
		{
			int rows=DbHelperSQL.ExecuteSql(sql);
			return rows > 0;
		}

		/// <summary>
		/// 得到通道的默认外呼号码(该通道的第一条)
		/// </summary>
		public Model.vmscallingmobile GetDefualtModel(int interfaceid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_vms_callingmobile with(nolock) where interfaceid=@interfaceid order by ID asc");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceid", SqlDbType.Int,4)};
			parameters[0].Value = interfaceid;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
	}
}
