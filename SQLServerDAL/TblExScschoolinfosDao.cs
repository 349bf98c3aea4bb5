using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScschoolinfos (tbl_ex_scschoolinfos)
	/// </summary>
	public class TblExScschoolinfosDao : TblExScDao<Model.TblExScschoolinfos>
	{
		public TblExScschoolinfosDao() : base("tbl_ex_scschoolinfos")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScschoolinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scschoolinfos ");
			strSql.Append("(scname, scnos, scdesc, stschools, stsigntime, userid, createtime) ");
			strSql.Append("values ");
			strSql.Append("(@scname, @scnos, @scdesc, @stschools, @stsigntime, @userid, getdate()); ");
			strSql.Append("select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@scname", SqlDbType.VarChar,1024),
					new SqlParameter("@scnos", SqlDbType.VarChar,1024),
					new SqlParameter("@scdesc", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.scname;
			parameters[1].Value = model.scnos;
			parameters[2].Value = model.scdesc;
			parameters[3].Value = model.stschools;
			parameters[4].Value = model.stsigntime;
			parameters[5].Value = model.userid;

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
		public int Update(Model.TblExScschoolinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scschoolinfos set ");
			strSql.Append("scname=@scname, scnos=@scnos, scdesc=@scdesc, stschools=@stschools, stsigntime=@stsigntime ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@scname", SqlDbType.VarChar,1024),
					new SqlParameter("@scnos", SqlDbType.VarChar,1024),
					new SqlParameter("@scdesc", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.scname;
			parameters[2].Value = model.scnos;
			parameters[3].Value = model.scdesc;
			parameters[4].Value = model.stschools;
			parameters[5].Value = model.stsigntime;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.TblExScschoolinfos DataRowToModel(DataRow row)
		{
			return DataTablesHelper.getTblExScschoolinfos(row);
		}
	}
}
