using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Model.vms (tbl_vms); voice files
	/// </summary>
	public class VmsDao : TableDao<Model.vms>
	{
		public VmsDao() : base("tbl_vms", "VmsID")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.vms model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_vms(");
			strSql.Append("VmsName, FilePath, CreateTime, FileRelativePath, VmsSize, UserID, IsUse)");
			strSql.Append(" values (");
			strSql.Append("@VmsName, @FilePath, @CreateTime, @FileRelativePath, @VmsSize, @UserID, @IsUse)");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@VmsName", SqlDbType.VarChar,100),
					new SqlParameter("@FilePath", SqlDbType.VarChar,200),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@FileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@VmsSize", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@IsUse", SqlDbType.Int,4)};
			parameters[0].Value = model.VmsName;
			parameters[1].Value = model.FilePath;
			parameters[2].Value = model.CreateTime;
			parameters[3].Value = model.FileRelativePath;
			parameters[4].Value = model.VmsSize;
			parameters[5].Value = model.UserID;
			parameters[6].Value = model.IsUse;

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
		public bool Update(Model.vms model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_vms set ");
			strSql.Append("VmsName=@VmsName, FilePath=@FilePath, CreateTime=@CreateTime, FileRelativePath=@FileRelativePath, VmsSize=@VmsSize, UserID=@UserID, IsUse=@IsUse");
			strSql.Append(" where VmsID=@VmsID ");
			SqlParameter[] parameters = {
					new SqlParameter("@VmsID", SqlDbType.Int,4),
					new SqlParameter("@VmsName", SqlDbType.VarChar,100),
					new SqlParameter("@FilePath", SqlDbType.VarChar,200),
					new SqlParameter("@CreateTime", SqlDbType.DateTime),
					new SqlParameter("@FileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@VmsSize", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@IsUse", SqlDbType.Int,4)};
			parameters[0].Value = model.VmsID;
			parameters[1].Value = model.VmsName;
			parameters[2].Value = model.FilePath;
			parameters[3].Value = model.CreateTime;
			parameters[4].Value = model.FileRelativePath;
			parameters[5].Value = model.VmsSize;
			parameters[6].Value = model.UserID;
			parameters[7].Value = model.IsUse;

			int rows=DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
			return rows > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.vms DataRowToModel(DataRow row)
		{
			Model.vms model=new Model.vms();
			model.VmsID = Int(row, "VmsID");
			model.VmsName = Str(row, "VmsName");
			model.FilePath = Str(row, "FilePath");
			model.CreateTime = Date(row, "CreateTime");
			model.FileRelativePath = Str(row, "FileRelativePath");
			model.VmsSize = Int(row, "VmsSize");
			model.UserID = Int(row, "UserID");
			model.IsUse = Int(row, "IsUse");
			return model;
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int VmsID)
		{
			return DeleteRow(VmsID) > 0;
		}

		/// <summary>
		/// 得到userid用户的一个Vms对象实体
		/// </summary>
		public Model.vms GetModel(int VmsID, int userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_vms with(nolock) where VmsID=@VmsID and UserID=@UserID");
			SqlParameter[] parameters = {
					new SqlParameter("@VmsID", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4)};
			parameters[0].Value = VmsID;
			parameters[1].Value = userid;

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
