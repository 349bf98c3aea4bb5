using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:zmobiledata
	/// </summary>
	public class ZmobiledataDao
	{
		public ZmobiledataDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.zmobiledata model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_zmobiledata(");
			strSql.Append("zmname,filepath,urlpath,mobile,userid,zmdocs,voucher,pid,num,createtime)");
			strSql.Append(" values (");
			strSql.Append("@zmname,@filepath,@urlpath,@mobile,@userid,@zmdocs,@voucher,@pid,@num,getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@zmname", SqlDbType.VarChar,100),
					new SqlParameter("@filepath", SqlDbType.VarChar,500),
					new SqlParameter("@urlpath", SqlDbType.VarChar,500),
					new SqlParameter("@mobile", SqlDbType.Text),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@zmdocs", SqlDbType.VarChar,500),
					new SqlParameter("@voucher", SqlDbType.Int,4),
					new SqlParameter("@pid", SqlDbType.Int,4),
					new SqlParameter("@num", SqlDbType.Int,4)};
			parameters[0].Value = model.zmname;
			parameters[1].Value = model.filepath;
			parameters[2].Value = model.urlpath;
			parameters[3].Value = model.mobile;
			parameters[4].Value = model.userid;
			parameters[5].Value = model.zmdocs;
			parameters[6].Value = model.voucher;
			parameters[7].Value = model.pid;
			parameters[8].Value = model.num;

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
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_zmobiledata ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.zmobiledata GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_zmobiledata with(nolock) ");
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
		public Model.zmobiledata DataRowToModel(DataRow row)
		{
			Model.zmobiledata model=new Model.zmobiledata();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				model.zmname=row["zmname"].ToString();
				model.filepath=row["filepath"].ToString();
				model.urlpath=row["urlpath"].ToString();
				model.mobile=row["mobile"].ToString();
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				if(row["createtime"].ToString()!="")
				{
					model.createtime=DateTime.Parse(row["createtime"].ToString());
				}
				model.zmdocs=row["zmdocs"].ToString();
				if(row["voucher"].ToString()!="")
				{
					model.voucher=int.Parse(row["voucher"].ToString());
				}
				if(row["pid"].ToString()!="")
				{
					model.pid=int.Parse(row["pid"].ToString());
				}
				if(row["num"].ToString()!="")
				{
					model.num=int.Parse(row["num"].ToString());
				}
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

		#endregion  BasicMethod
	}
}
