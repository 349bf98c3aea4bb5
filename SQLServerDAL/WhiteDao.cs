using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:white
	/// </summary>
	public class WhiteDao
	{
		public WhiteDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.white model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_white(");
			strSql.Append("userid,mobile,createtime)");
			strSql.Append(" values (");
			strSql.Append("@userid,@mobile,getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@mobile", SqlDbType.Text)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.mobile;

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
		public int Update(Model.white model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_white set ");
			strSql.Append("mobile=@mobile");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.Text),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.mobile;
			parameters[1].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.white GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from white_user_view with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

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
		public Model.white DataRowToModel(DataRow row)
		{
			Model.white model=new Model.white();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				model.mobile=row["mobile"].ToString();
				if(row["createtime"].ToString()!="")
				{
					model.createtime=DateTime.Parse(row["createtime"].ToString());
				}
				model.account=row["account"].ToString();
				model.realname=row["realname"].ToString();
				model.Company=row["company"].ToString();
			}
			return model;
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
		/// 按用户更新一条数据
		/// </summary>
		public int UpdateU(Model.white model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_white set ");
			strSql.Append("mobile=@mobile");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.Text),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.mobile;
			parameters[1].Value = model.userid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按用户得到一个对象实体
		/// </summary>
		public Model.white GetUModel(int userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from white_user_view with(nolock) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = userid;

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
			strSql.Append("select userid ");
			strSql.Append(" FROM tbl_white with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
