using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_send
	/// </summary>
	public class SendDao
	{
		public SendDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID("teleid", "tbl_send");
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int teleid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_send");
			strSql.Append(" where teleid=@teleid ");
			SqlParameter[] parameters = {
					new SqlParameter("@teleid", SqlDbType.Int,4)			};
			parameters[0].Value = teleid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.send model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_send(");
			strSql.Append("telephone,taskid,createtime,status)");
			strSql.Append(" values (");
			strSql.Append("@telephone,@taskid,@createtime,@status)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@telephone", SqlDbType.VarChar,50),
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.telephone ?? DBNull.Value;
			parameters[1].Value = (object)model.taskid ?? DBNull.Value;
			parameters[2].Value = (object)model.createtime ?? DBNull.Value;
			parameters[3].Value = (object)model.status ?? DBNull.Value;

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
		public int Update(Model.send model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_send set ");
			strSql.Append("telephone=@telephone,");
			strSql.Append("taskid=@taskid,");
			strSql.Append("createtime=@createtime,");
			strSql.Append("status=@status");
			strSql.Append(" where teleid=@teleid ");
			SqlParameter[] parameters = {
					new SqlParameter("@telephone", SqlDbType.VarChar,50),
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@status", SqlDbType.Int,4),
					new SqlParameter("@teleid", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.telephone ?? DBNull.Value;
			parameters[1].Value = (object)model.taskid ?? DBNull.Value;
			parameters[2].Value = (object)model.createtime ?? DBNull.Value;
			parameters[3].Value = (object)model.status ?? DBNull.Value;
			parameters[4].Value = model.teleid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int teleid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_send ");
			strSql.Append(" where teleid=@teleid ");
			SqlParameter[] parameters = {
					new SqlParameter("@teleid", SqlDbType.Int,4)
			};
			parameters[0].Value = teleid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.send GetModel(int teleid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_send with(nolock) ");
			strSql.Append(" where teleid=@teleid ");
			SqlParameter[] parameters = {
					new SqlParameter("@teleid", SqlDbType.Int,4)
			};
			parameters[0].Value = teleid;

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
		public Model.send DataRowToModel(DataRow row)
		{
			Model.send model=new Model.send();
			if (row != null)
			{
				if (row["teleid"] != null && row["teleid"].ToString() != "")
				{
					model.teleid = int.Parse(row["teleid"].ToString());
				}
				if (row["telephone"] != null)
				{
					model.telephone = row["telephone"].ToString();
				}
				if (row["taskid"] != null && row["taskid"].ToString() != "")
				{
					model.taskid = int.Parse(row["taskid"].ToString());
				}
				if (row["createtime"] != null && row["createtime"].ToString() != "")
				{
					model.createtime = DateTime.Parse(row["createtime"].ToString());
				}
				if (row["status"] != null && row["status"].ToString() != "")
				{
					model.status = int.Parse(row["status"].ToString());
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
			strSql.Append(" FROM tbl_send with(nolock) ");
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
			strSql.Append(" FROM tbl_send with(nolock) ");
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
