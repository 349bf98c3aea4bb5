using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:mobilearea
	/// </summary>
	public class MobileAreaDao
	{
		public MobileAreaDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_mobilearea with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.mobilearea model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_mobilearea(");
			strSql.Append("NumberSegment,Area,AreaName,CardType)");
			strSql.Append(" values (");
			strSql.Append("@NumberSegment,@Area,@AreaName,@CardType)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@NumberSegment", SqlDbType.VarChar,20),
					new SqlParameter("@Area", SqlDbType.VarChar,50),
					new SqlParameter("@AreaName", SqlDbType.VarChar,50),
					new SqlParameter("@CardType", SqlDbType.VarChar,50)};
			parameters[0].Value = model.NumberSegment;
			parameters[1].Value = model.Area;
			parameters[2].Value = model.AreaName;
			parameters[3].Value = model.CardType;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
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
		public void Update(Model.mobilearea model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_mobilearea set ");
			strSql.Append("NumberSegment=@NumberSegment,");
			strSql.Append("Area=@Area,");
			strSql.Append("AreaName=@AreaName,");
			strSql.Append("CardType=@CardType");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@NumberSegment", SqlDbType.VarChar,20),
					new SqlParameter("@Area", SqlDbType.VarChar,50),
					new SqlParameter("@AreaName", SqlDbType.VarChar,50),
					new SqlParameter("@CardType", SqlDbType.VarChar,50),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.NumberSegment;
			parameters[1].Value = model.Area;
			parameters[2].Value = model.AreaName;
			parameters[3].Value = model.CardType;
			parameters[4].Value = model.id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_mobilearea ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mobilearea GetModel(string NumberSegment)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_mobilearea with(nolock) ");
			strSql.Append(" where NumberSegment=@NumberSegment ");
			SqlParameter[] parameters = {
					new SqlParameter("@NumberSegment", SqlDbType.VarChar,20)			};
			parameters[0].Value = NumberSegment;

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

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mobilearea DataRowToModel(DataRow row)
		{
			Model.mobilearea model=new Model.mobilearea();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				model.NumberSegment=row["NumberSegment"].ToString();
				model.Area=row["Area"].ToString();
				model.AreaName=row["AreaName"].ToString();
				model.CardType=row["CardType"].ToString();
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
			strSql.Append(" FROM tbl_mobilearea with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_mobilearea with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
