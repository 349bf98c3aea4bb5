using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:blackphone
	/// </summary>
	public class blackphoneDao
	{
		public blackphoneDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_blackphone with(nolock) ");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)			};
			parameters[0].Value = mobile;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.blackphone model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_blackphone(");
			strSql.Append("mobile)");
			strSql.Append(" values (");
			strSql.Append("@mobile)");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)};
			parameters[0].Value = model.mobile;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.blackphone model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_blackphone set ");
			strSql.Append("mobile=@mobile");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)};
			parameters[0].Value = model.mobile;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_blackphone ");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)			};
			parameters[0].Value = mobile;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.blackphone GetModel(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_blackphone with(nolock) ");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)			};
			parameters[0].Value = mobile;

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
		public Model.blackphone DataRowToModel(DataRow row)
		{
			Model.blackphone model=new Model.blackphone();
			if (row != null)
			{
				model.mobile=row["mobile"].ToString();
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
			strSql.Append(" FROM tbl_blackphone with(nolock) ");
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
			strSql.Append(" FROM tbl_blackphone with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder, out int recordcount)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int)};
			parameters[0].Value = TableList;
			parameters[1].Value = TableName;
			parameters[2].Value = strWhere;
			parameters[3].Value = SelectOrderId;
			parameters[4].Value = SelectOrder;
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			parameters[7].Direction=ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName,out recordcount);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int UpdateU(Model.blackphone model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_blackphone set ");
			strSql.Append("mobile=@mobile");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)};
			parameters[0].Value = model.mobile;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.blackphone GetUModel(string mobile)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_blackphone with(nolock) ");
			strSql.Append(" where mobile=@mobile ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)};
			parameters[0].Value = mobile;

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
		/// 获得数据列表
		/// </summary>
		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select mobile ");
			strSql.Append(" FROM tbl_blackphone with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
