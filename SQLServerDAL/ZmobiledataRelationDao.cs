using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:zmobiledatarelation
	/// </summary>
	public class ZmobiledataRelationDao
	{
		public ZmobiledataRelationDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.zmobiledatarelation model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_zmobiledata_relation(");
			strSql.Append("userid,groupid,isuse,downmark)");
			strSql.Append(" values (");
			strSql.Append("@userid,@groupid,@isuse,@downmark)");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@isuse", SqlDbType.Int,4),
					new SqlParameter("@downmark", SqlDbType.Int,4)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.groupid;
			parameters[2].Value = model.isuse;
			parameters[3].Value = model.downmark;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int groupid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_zmobiledata_relation ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
			parameters[0].Value = groupid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.zmobiledatarelation DataRowToModel(DataRow row)
		{
			Model.zmobiledatarelation model=new Model.zmobiledatarelation();
			if (row != null)
			{
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				if(row["groupid"].ToString()!="")
				{
					model.groupid=int.Parse(row["groupid"].ToString());
				}
				if(row["isuse"].ToString()!="")
				{
					model.isuse=int.Parse(row["isuse"].ToString());
				}
				if(row["downmark"].ToString()!="")
				{
					model.downmark=int.Parse(row["downmark"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_zmobiledata_relation with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.zmobiledatarelation GetModel(int userid,int groupid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_zmobiledata_relation with(nolock) ");
			strSql.Append(" where userid=@userid and groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4)};
			parameters[0].Value = userid;
			parameters[1].Value = groupid;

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

		#endregion  BasicMethod
	}
}
