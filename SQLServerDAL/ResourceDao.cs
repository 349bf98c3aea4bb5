using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_mms_res
	/// </summary>
	public class ResourceDao
	{
		public ResourceDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_mms_res");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.resource model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_mms_res(");
			strSql.Append("resurl,title,ressize,userid,restype,createtime)");
			strSql.Append(" values (");
			strSql.Append("@resurl,@title,@ressize,@userid,@restype,getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@resurl", SqlDbType.VarChar,200),
					new SqlParameter("@title", SqlDbType.VarChar,50),
					new SqlParameter("@ressize", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@restype", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.resurl ?? DBNull.Value;
			parameters[1].Value = (object)model.title ?? DBNull.Value;
			parameters[2].Value = model.ressize;
			parameters[3].Value = model.userid;
			parameters[4].Value = model.restype;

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
		public void Update(Model.resource model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_mms_res set ");
			strSql.Append("resurl=@resurl,");
			strSql.Append("title=@title,");
			strSql.Append("ressize=@ressize,");
			strSql.Append("userid=@userid,");
			strSql.Append("restype=@restype,");
			strSql.Append("createtime=@createtime");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@resurl", SqlDbType.VarChar,200),
					new SqlParameter("@title", SqlDbType.VarChar,50),
					new SqlParameter("@ressize", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@restype", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.resurl ?? DBNull.Value;
			parameters[1].Value = (object)model.title ?? DBNull.Value;
			parameters[2].Value = model.ressize;
			parameters[3].Value = model.userid;
			parameters[4].Value = model.restype;
			parameters[5].Value = model.createtime;
			parameters[6].Value = model.id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_mms_res ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.resource GetModel(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_mms_res with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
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
		public Model.resource DataRowToModel(DataRow row)
		{
			Model.resource model=new Model.resource();
			if (row != null)
			{
				if (row["id"] != null && row["id"].ToString() != "")
				{
					model.id = int.Parse(row["id"].ToString());
				}
				if (row["resurl"] != null)
				{
					model.resurl = row["resurl"].ToString();
				}
				if (row["title"] != null)
				{
					model.title = row["title"].ToString();
				}
				if (row["ressize"] != null && row["ressize"].ToString() != "")
				{
					model.ressize = int.Parse(row["ressize"].ToString());
				}
				if (row["userid"] != null && row["userid"].ToString() != "")
				{
					model.userid = int.Parse(row["userid"].ToString());
				}
				if (row["restype"] != null && row["restype"].ToString() != "")
				{
					model.restype = int.Parse(row["restype"].ToString());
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
			strSql.Append(" FROM tbl_mms_res with(nolock) ");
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
			strSql.Append(" FROM tbl_mms_res with(nolock) ");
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
