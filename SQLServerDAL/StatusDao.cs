using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:短信状态表(tbl_sms_log、tbl_returnstatusYYYYMM)、状态临时表
	/// </summary>
	public class StatusDao
	{
		public StatusDao()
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere,string table)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM "+table+" with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 按状态统计条数(成功10、提交失败2、发送失败20、其余未知)
		/// </summary>
		public DataSet GetStatusCount(string table,string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select isnull(sum(case when status=10 then 1 else 0 end),0) as success,");
			strSql.Append("isnull(sum(case when status=2 then 1 else 0 end),0) as sendfail,");
			strSql.Append("isnull(sum(case when status=20 then 1 else 0 end),0) as acceptfail,");
			strSql.Append("isnull(sum(case when status in(2,10,20) then 0 else 1 end),0) as noknow ");
			strSql.Append(" FROM "+table+" with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 按任务统计表汇总状态条数
		/// </summary>
		public DataSet GetStatusALLCount(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select isnull(sum(Count10),0) as success,");
			strSql.Append("isnull(sum(Count2),0) as sendfail,");
			strSql.Append("isnull(sum(Count20),0) as acceptfail,");
			strSql.Append("isnull(sum(Count0),0)+isnull(sum(Count1),0) as noknow ");
			strSql.Append(" FROM tbl_sms_task_stat with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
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
