using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScusmanageinfos (tbl_ex_scusmanageinfos)
	/// </summary>
	public class TblExScusmanageinfosDao : TblExScDao<Model.TblExScusmanageinfos>
	{
		public TblExScusmanageinfosDao() : base("tbl_ex_scusmanageinfos")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScusmanageinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scusmanageinfos ");
			strSql.Append("(usnos, usname, descs, stschools, stsigntime, userid, createtime) ");
			strSql.Append("values ");
			strSql.Append("(@usnos, @usname, @descs, @stschools, @stsigntime, @userid, getdate()); ");
			strSql.Append("select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@usnos", SqlDbType.VarChar,1024),
					new SqlParameter("@usname", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.usnos;
			parameters[1].Value = model.usname;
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
		public int Update(Model.TblExScusmanageinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scusmanageinfos set ");
			strSql.Append("usnos=@usnos, usname=@usname, descs=@descs, stschools=@stschools, stsigntime=@stsigntime ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@usnos", SqlDbType.VarChar,1024),
					new SqlParameter("@usname", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.usnos;
			parameters[2].Value = model.usname;
			parameters[3].Value = model.descs;
			parameters[4].Value = model.stschools;
			parameters[5].Value = model.stsigntime;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.TblExScusmanageinfos DataRowToModel(DataRow row)
		{
			return DataTablesHelper.getTblExScusmanageinfoss(row);
		}
	}
}
