using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScteacherinfos (tbl_ex_scteacherinfos)
	/// </summary>
	public class TblExScteacherinfosDao : TblExScDao<Model.TblExScteacherinfos>
	{
		public TblExScteacherinfosDao() : base("tbl_ex_scteacherinfos")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScteacherinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scteacherinfos ");
			strSql.Append("(tename, tenos, tesubjects, descs, stschools, stsigntime, userid, createtime) ");
			strSql.Append("values ");
			strSql.Append("(@tename, @tenos, @tesubjects, @descs, @stschools, @stsigntime, @userid, getdate()); ");
			strSql.Append("select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@tename", SqlDbType.VarChar,1024),
					new SqlParameter("@tenos", SqlDbType.VarChar,1024),
					new SqlParameter("@tesubjects", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.tename;
			parameters[1].Value = model.tenos;
			parameters[2].Value = model.tesubjects;
			parameters[3].Value = model.descs;
			parameters[4].Value = model.stschools;
			parameters[5].Value = model.stsigntime;
			parameters[6].Value = model.userid;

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
		public int Update(Model.TblExScteacherinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scteacherinfos set ");
			strSql.Append("tename=@tename, tenos=@tenos, tesubjects=@tesubjects, descs=@descs, stschools=@stschools, stsigntime=@stsigntime ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@tename", SqlDbType.VarChar,1024),
					new SqlParameter("@tenos", SqlDbType.VarChar,1024),
					new SqlParameter("@tesubjects", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.tename;
			parameters[2].Value = model.tenos;
			parameters[3].Value = model.tesubjects;
			parameters[4].Value = model.descs;
			parameters[5].Value = model.stschools;
			parameters[6].Value = model.stsigntime;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.TblExScteacherinfos DataRowToModel(DataRow row)
		{
			return DataTablesHelper.getTblExScteacherinfoss(row);
		}
	}
}
