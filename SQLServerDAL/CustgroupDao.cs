using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Custgroup
	/// </summary>
	public class CustgroupDao
	{
		public CustgroupDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Custgroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_custgroup(");
			strSql.Append("custgroupname,custgroupdesc,userid)");
			strSql.Append(" values (");
			strSql.Append("@custgroupname,@custgroupdesc,@userid)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@custgroupname", SqlDbType.VarChar,50),
					new SqlParameter("@custgroupdesc", SqlDbType.VarChar,500),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.custgroupname;
			parameters[1].Value = model.custgroupdesc;
			parameters[2].Value = model.userid;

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
		public int Update(Model.Custgroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_custgroup set ");
			strSql.Append("custgroupname=@custgroupname,");
			strSql.Append("custgroupdesc=@custgroupdesc");
			strSql.Append(" where custgroupid=@custgroupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@custgroupname", SqlDbType.VarChar,50),
					new SqlParameter("@custgroupdesc", SqlDbType.VarChar,500),
					new SqlParameter("@custgroupid", SqlDbType.Int,4)};
			parameters[0].Value = model.custgroupname;
			parameters[1].Value = model.custgroupdesc;
			parameters[2].Value = model.custgroupid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int custgroupid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_custgroup ");
			strSql.Append(" where custgroupid=@custgroupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@custgroupid", SqlDbType.Int,4)			};
			parameters[0].Value = custgroupid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Custgroup GetModel(int custgroupid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_custgroup with(nolock) ");
			strSql.Append(" where custgroupid=@custgroupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@custgroupid", SqlDbType.Int,4)			};
			parameters[0].Value = custgroupid;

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
		public Model.Custgroup DataRowToModel(DataRow row)
		{
			Model.Custgroup model=new Model.Custgroup();
			if (row != null)
			{
				if(row["custgroupid"].ToString()!="")
				{
					model.custgroupid=int.Parse(row["custgroupid"].ToString());
				}
				model.custgroupname=row["custgroupname"].ToString();
				model.custgroupdesc=row["custgroupdesc"].ToString();
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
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
			strSql.Append(" FROM tbl_custgroup with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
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
