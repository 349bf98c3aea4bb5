using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScstudentsign (tbl_ex_scstudentsign)
	/// </summary>
	public class TblExScstudentsignDao : TblExScDao<Model.TblExScstudentsign>
	{
		public TblExScstudentsignDao() : base("tbl_ex_scstudentsign")
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScstudentsign model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scstudentsign ");
			strSql.Append("(sttype, stname, styears, stnos, stteacher, stchats, stallmoneys, stunits, stclass, stremains, streclass, stschools, descs, stsigntime, stnremains, userid, createtime) ");
			strSql.Append("values ");
			strSql.Append("(@sttype, @stname, @styears, @stnos, @stteacher, @stchats, @stallmoneys, @stunits, @stclass, @stremains, @streclass, @stschools, @descs, @stsigntime, @stnremains, @userid, getdate()); ");
			strSql.Append("select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@sttype", SqlDbType.VarChar,1024),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
					new SqlParameter("@stchats", SqlDbType.VarChar,1024),
					new SqlParameter("@stallmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stunits", SqlDbType.VarChar,1024),
					new SqlParameter("@stclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@streclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@stnremains", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.sttype;
			parameters[1].Value = model.stname;
			parameters[2].Value = model.styears;
			parameters[3].Value = model.stnos;
			parameters[4].Value = model.stteacher;
			parameters[5].Value = model.stchats;
			parameters[6].Value = model.stallmoneys;
			parameters[7].Value = model.stunits;
			parameters[8].Value = model.stclass;
			parameters[9].Value = model.stremains;
			parameters[10].Value = model.streclass;
			parameters[11].Value = model.stschools;
			parameters[12].Value = model.descs;
			parameters[13].Value = model.stsigntime;
			parameters[14].Value = model.stnremains;
			parameters[15].Value = model.userid;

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
		public int Update(Model.TblExScstudentsign model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scstudentsign set ");
			strSql.Append("sttype=@sttype, stname=@stname, styears=@styears, stnos=@stnos, stteacher=@stteacher, stchats=@stchats, stallmoneys=@stallmoneys, stunits=@stunits, stclass=@stclass, stremains=@stremains, streclass=@streclass, stschools=@stschools, descs=@descs, stsigntime=@stsigntime, stnremains=@stnremains ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@sttype", SqlDbType.VarChar,1024),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
					new SqlParameter("@stchats", SqlDbType.VarChar,1024),
					new SqlParameter("@stallmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stunits", SqlDbType.VarChar,1024),
					new SqlParameter("@stclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@streclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@stnremains", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.sttype;
			parameters[2].Value = model.stname;
			parameters[3].Value = model.styears;
			parameters[4].Value = model.stnos;
			parameters[5].Value = model.stteacher;
			parameters[6].Value = model.stchats;
			parameters[7].Value = model.stallmoneys;
			parameters[8].Value = model.stunits;
			parameters[9].Value = model.stclass;
			parameters[10].Value = model.stremains;
			parameters[11].Value = model.streclass;
			parameters[12].Value = model.stschools;
			parameters[13].Value = model.descs;
			parameters[14].Value = model.stsigntime;
			parameters[15].Value = model.stnremains;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public override Model.TblExScstudentsign DataRowToModel(DataRow row)
		{
			return DataTablesHelper.getTblExScstudentsigns(row);
		}
	}
}
