using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:上行回复表(tbl_mo_log)、回复临时表
	/// </summary>
	public class CallDao
	{
		public CallDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder,string table)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM "+table+" with(nolock) ");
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
