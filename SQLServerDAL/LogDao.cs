using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;

namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:LogDao (操作日志 tbl_log; 分页读 log_user_view = tbl_log + tbl_user.account, realname)
	/// </summary>
	public class LogDao
	{
		public LogDao()
		{}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Log model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_log ");
			strSql.Append("(userid,content,ip,addtime)");
			strSql.Append(" values ");
			strSql.Append("(@userid,@content,@ip,getdate())");
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@content", SqlDbType.VarChar,4000),
					new SqlParameter("@ip", SqlDbType.VarChar,50)};
			parameters[0].Value = model.userid;
			parameters[1].Value = model.content;
			parameters[2].Value = model.ip;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			return Convert.ToInt32(obj);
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
					new SqlParameter("@RecordCount", SqlDbType.Int)
                                        };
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
	}
}
