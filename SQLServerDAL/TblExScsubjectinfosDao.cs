using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScsubjectinfos (tbl_ex_scsubjectinfos)
	/// </summary>
	public class TblExScsubjectinfosDao : TblExScDao<Model.TblExScsubjectinfos>
	{
		public TblExScsubjectinfosDao() : base("tbl_ex_scsubjectinfos")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScsubjectinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scsubjectinfos ");
			strSql.Append("(stsubjno, stsubject, descs, stschools, stsigntime, userid, createtime) ");
			strSql.Append("values ");
			strSql.Append("(@stsubjno, @stsubject, @descs, @stschools, @stsigntime, @userid, getdate()); ");
			strSql.Append("select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@stsubjno", SqlDbType.VarChar,1024),
					new SqlParameter("@stsubject", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.stsubjno;
			parameters[1].Value = model.stsubject;
			parameters[2].Value = model.descs;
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
		public int Update(Model.TblExScsubjectinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scsubjectinfos set ");
			strSql.Append("stsubjno=@stsubjno, stsubject=@stsubject, descs=@descs, stschools=@stschools, stsigntime=@stsigntime ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@stsubjno", SqlDbType.VarChar,1024),
					new SqlParameter("@stsubject", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.stsubjno;
			parameters[2].Value = model.stsubject;
			parameters[3].Value = model.descs;
			parameters[4].Value = model.stschools;
			parameters[5].Value = model.stsigntime;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.TblExScsubjectinfos DataRowToModel(DataRow row)
		{
			return DataTablesHelper.getTblExScsubjectinfoss(row);
		}
	}
}
