using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_draft
	/// </summary>
	public class DraftDao
	{
		public DraftDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int draftid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_draft");
			strSql.Append(" where draftid=@draftid ");
			SqlParameter[] parameters = {
					new SqlParameter("@draftid", SqlDbType.Int,4)			};
			parameters[0].Value = draftid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model._draft model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_draft(");
			strSql.Append("islong,userid,content)");
			strSql.Append(" values (");
			strSql.Append("@islong,@userid,@content)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@islong", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@content", SqlDbType.VarChar,1000)};
			parameters[0].Value = model.islong;
			parameters[1].Value = model.userid;
			parameters[2].Value = (object)model.content ?? DBNull.Value;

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
		public int Update(Model._draft model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_draft set ");
			strSql.Append("islong=@islong,");
			strSql.Append("content=@content");
			strSql.Append(" where draftid=@draftid ");
			SqlParameter[] parameters = {
					new SqlParameter("@islong", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@content", SqlDbType.VarChar,1000),
					new SqlParameter("@draftid", SqlDbType.Int,4)};
			parameters[0].Value = model.islong;
			parameters[1].Value = model.userid;
			parameters[2].Value = (object)model.content ?? DBNull.Value;
			parameters[3].Value = model.draftid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int draftid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_draft ");
			strSql.Append(" where draftid=@draftid ");
			SqlParameter[] parameters = {
					new SqlParameter("@draftid", SqlDbType.Int,4)
			};
			parameters[0].Value = draftid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model._draft GetModel(int draftid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_draft with(nolock) ");
			strSql.Append(" where draftid=@draftid ");
			SqlParameter[] parameters = {
					new SqlParameter("@draftid", SqlDbType.Int,4)
			};
			parameters[0].Value = draftid;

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
		public Model._draft DataRowToModel(DataRow row)
		{
			Model._draft model=new Model._draft();
			if (row != null)
			{
				if (row["draftid"] != null && row["draftid"].ToString() != "")
				{
					model.draftid = int.Parse(row["draftid"].ToString());
				}
				if (row["islong"] != null && row["islong"].ToString() != "")
				{
					model.islong = int.Parse(row["islong"].ToString());
				}
				if (row["userid"] != null && row["userid"].ToString() != "")
				{
					model.userid = int.Parse(row["userid"].ToString());
				}
				if (row["content"] != null)
				{
					model.content = row["content"].ToString();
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
			strSql.Append(" FROM tbl_draft with(nolock) ");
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
			strSql.Append(" FROM tbl_draft with(nolock) ");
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
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,
			string TableList,string TableName,string SelectOrderId,string SelectOrder,out int recordcount)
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
			parameters[7].Direction = ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}

		#endregion  BasicMethod
	}
}
