using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Cyc
	/// </summary>
	public class CycDao
	{
		public CycDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_cyc with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Cyc model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_cyc(");
			strSql.Append("cyctype,sendtime,content,userid,createtime,starttime,endtime,mobile)");
			strSql.Append(" values (");
			strSql.Append("@cyctype,@sendtime,@content,@userid,@createtime,@starttime,@endtime,@mobile)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@cyctype", SqlDbType.VarChar,20),
					new SqlParameter("@sendtime", SqlDbType.VarChar,50),
					new SqlParameter("@content", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@starttime", SqlDbType.DateTime),
					new SqlParameter("@endtime", SqlDbType.DateTime),
					new SqlParameter("@mobile", SqlDbType.Text)};
			parameters[0].Value = model.cyctype;
			parameters[1].Value = model.sendtime;
			parameters[2].Value = model.content;
			parameters[3].Value = model.userid;
			parameters[4].Value = model.createtime;
			parameters[5].Value = model.starttime;
			parameters[6].Value = model.endtime;
			parameters[7].Value = model.mobile;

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
		public int Update(Model.Cyc model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_cyc set ");
			strSql.Append("cyctype=@cyctype,");
			strSql.Append("sendtime=@sendtime,");
			strSql.Append("content=@content,");
			strSql.Append("userid=@userid,");
			strSql.Append("createtime=@createtime,");
			strSql.Append("starttime=@starttime,");
			strSql.Append("endtime=@endtime,");
			strSql.Append("mobile=@mobile");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@cyctype", SqlDbType.VarChar,20),
					new SqlParameter("@sendtime", SqlDbType.VarChar,50),
					new SqlParameter("@content", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@starttime", SqlDbType.DateTime),
					new SqlParameter("@endtime", SqlDbType.DateTime),
					new SqlParameter("@mobile", SqlDbType.Text),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.cyctype;
			parameters[1].Value = model.sendtime;
			parameters[2].Value = model.content;
			parameters[3].Value = model.userid;
			parameters[4].Value = model.createtime;
			parameters[5].Value = model.starttime;
			parameters[6].Value = model.endtime;
			parameters[7].Value = model.mobile;
			parameters[8].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_cyc ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Cyc GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_cyc with(nolock) ");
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
		public Model.Cyc DataRowToModel(DataRow row)
		{
			Model.Cyc model=new Model.Cyc();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				model.cyctype=row["cyctype"].ToString();
				model.sendtime=row["sendtime"].ToString();
				model.content=row["content"].ToString();
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				if(row["createtime"].ToString()!="")
				{
					model.createtime=DateTime.Parse(row["createtime"].ToString());
				}
				if(row["starttime"].ToString()!="")
				{
					model.starttime=DateTime.Parse(row["starttime"].ToString());
				}
				if(row["endtime"].ToString()!="")
				{
					model.endtime=DateTime.Parse(row["endtime"].ToString());
				}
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
			strSql.Append(" FROM tbl_cyc with(nolock) ");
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
			strSql.Append(" FROM tbl_cyc with(nolock) ");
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

		#endregion  BasicMethod
	}
}
