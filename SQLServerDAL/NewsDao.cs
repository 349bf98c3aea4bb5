using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_news
	/// </summary>
	public class NewsDao
	{
		public NewsDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID("newid", "tbl_news");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int newid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_news");
			strSql.Append(" where newid=@newid ");
			SqlParameter[] parameters = {
					new SqlParameter("@newid", SqlDbType.Int,4)			};
			parameters[0].Value = newid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.news model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_news(");
			strSql.Append("title,content,issees,userid,optuserid,createtime)");
			strSql.Append(" values (");
			strSql.Append("@title,@content,@issees,@userid,@optuserid,getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@title", SqlDbType.VarChar,200),
					new SqlParameter("@content", SqlDbType.Text),
					new SqlParameter("@issees", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@optuserid", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.title ?? DBNull.Value;
			parameters[1].Value = (object)model.content ?? DBNull.Value;
			parameters[2].Value = model.issees;
			parameters[3].Value = (object)model.userid ?? DBNull.Value;
			parameters[4].Value = (object)model.optuserid ?? DBNull.Value;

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
		public int Update(Model.news model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_news set ");
			strSql.Append("title=@title,");
			strSql.Append("content=@content");
			strSql.Append(" where newid=@newid ");
			SqlParameter[] parameters = {
					new SqlParameter("@title", SqlDbType.VarChar,200),
					new SqlParameter("@content", SqlDbType.Text),
					new SqlParameter("@newid", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.title ?? DBNull.Value;
			parameters[1].Value = (object)model.content ?? DBNull.Value;
			parameters[2].Value = model.newid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int newid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_news ");
			strSql.Append(" where newid=@newid ");
			SqlParameter[] parameters = {
					new SqlParameter("@newid", SqlDbType.Int,4)
			};
			parameters[0].Value = newid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.news GetModel(int newid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_news with(nolock) ");
			strSql.Append(" where newid=@newid ");
			SqlParameter[] parameters = {
					new SqlParameter("@newid", SqlDbType.Int,4)
			};
			parameters[0].Value = newid;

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
		public Model.news DataRowToModel(DataRow row)
		{
			Model.news model=new Model.news();
			if (row != null)
			{
				if (row["newid"] != null && row["newid"].ToString() != "")
				{
					model.newid = int.Parse(row["newid"].ToString());
				}
				if (row["title"] != null)
				{
					model.title = row["title"].ToString();
				}
				if (row["content"] != null)
				{
					model.content = row["content"].ToString();
				}
				if (row["issees"] != null && row["issees"].ToString() != "")
				{
					model.issees = int.Parse(row["issees"].ToString());
				}
				if (row["userid"] != null && row["userid"].ToString() != "")
				{
					model.userid = int.Parse(row["userid"].ToString());
				}
				if (row["optuserid"] != null && row["optuserid"].ToString() != "")
				{
					model.optuserid = int.Parse(row["optuserid"].ToString());
				}
				if (row["createtime"] != null && row["createtime"].ToString() != "")
				{
					model.createtime = DateTime.Parse(row["createtime"].ToString());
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
			strSql.Append(" FROM tbl_news with(nolock) ");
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
			strSql.Append(" FROM tbl_news with(nolock) ");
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


		/// <summary>
		/// 获得提示列表
		/// </summary>
		public DataSet GetTipList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_news with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by createtime desc");
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
