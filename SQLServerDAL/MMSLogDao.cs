using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_mms_log
	/// </summary>
	public class MMSLogDao
	{
		public MMSLogDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string MMsID)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_mms_log");
			strSql.Append(" where MMsID=@MMsID ");
			SqlParameter[] parameters = {
					new SqlParameter("@MMsID", SqlDbType.VarChar,50)			};
			parameters[0].Value = MMsID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.mmslog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_mms_log(");
			strSql.Append("MMsID,TaskID,TaskName,Mobile,UserID,InterfaceID,Status,SendTime,DeliverTime,WeekIndex,SubmitErrorCode,ReportErrorCode,mobilearea,extno,dealStatus,dealflags,isdeal,ActualCount)");
			strSql.Append(" values (");
			strSql.Append("@MMsID,@TaskID,@TaskName,@Mobile,@UserID,@InterfaceID,@Status,@SendTime,@DeliverTime,@WeekIndex,@SubmitErrorCode,@ReportErrorCode,@mobilearea,@extno,@dealStatus,@dealflags,@isdeal,@ActualCount)");
			SqlParameter[] parameters = {
					new SqlParameter("@MMsID", SqlDbType.VarChar,50),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@TaskName", SqlDbType.VarChar,50),
					new SqlParameter("@Mobile", SqlDbType.VarChar,20),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@SendTime", SqlDbType.DateTime),
					new SqlParameter("@DeliverTime", SqlDbType.DateTime),
					new SqlParameter("@WeekIndex", SqlDbType.VarChar,50),
					new SqlParameter("@SubmitErrorCode", SqlDbType.VarChar,50),
					new SqlParameter("@ReportErrorCode", SqlDbType.VarChar,50),
					new SqlParameter("@mobilearea", SqlDbType.VarChar,50),
					new SqlParameter("@extno", SqlDbType.VarChar,20),
					new SqlParameter("@dealStatus", SqlDbType.Int,4),
					new SqlParameter("@dealflags", SqlDbType.Int,4),
					new SqlParameter("@isdeal", SqlDbType.Int,4),
					new SqlParameter("@ActualCount", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.MMsID ?? DBNull.Value;
			parameters[1].Value = model.TaskID;
			parameters[2].Value = (object)model.TaskName ?? DBNull.Value;
			parameters[3].Value = (object)model.Mobile ?? DBNull.Value;
			parameters[4].Value = model.UserID;
			parameters[5].Value = model.InterfaceID;
			parameters[6].Value = model.Status;
			parameters[7].Value = model.SendTime;
			parameters[8].Value = model.DeliverTime;
			parameters[9].Value = (object)model.WeekIndex ?? DBNull.Value;
			parameters[10].Value = (object)model.SubmitErrorCode ?? DBNull.Value;
			parameters[11].Value = (object)model.ReportErrorCode ?? DBNull.Value;
			parameters[12].Value = (object)model.mobilearea ?? DBNull.Value;
			parameters[13].Value = (object)model.extno ?? DBNull.Value;
			parameters[14].Value = model.dealStatus;
			parameters[15].Value = model.dealflags;
			parameters[16].Value = model.isdeal;
			parameters[17].Value = model.ActualCount;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.mmslog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_mms_log set ");
			strSql.Append("TaskID=@TaskID,");
			strSql.Append("TaskName=@TaskName,");
			strSql.Append("Mobile=@Mobile,");
			strSql.Append("UserID=@UserID,");
			strSql.Append("InterfaceID=@InterfaceID,");
			strSql.Append("Status=@Status,");
			strSql.Append("SendTime=@SendTime,");
			strSql.Append("DeliverTime=@DeliverTime,");
			strSql.Append("WeekIndex=@WeekIndex,");
			strSql.Append("SubmitErrorCode=@SubmitErrorCode,");
			strSql.Append("ReportErrorCode=@ReportErrorCode,");
			strSql.Append("mobilearea=@mobilearea,");
			strSql.Append("extno=@extno,");
			strSql.Append("dealStatus=@dealStatus,");
			strSql.Append("dealflags=@dealflags,");
			strSql.Append("isdeal=@isdeal,");
			strSql.Append("ActualCount=@ActualCount");
			strSql.Append(" where MMsID=@MMsID ");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@TaskName", SqlDbType.VarChar,50),
					new SqlParameter("@Mobile", SqlDbType.VarChar,20),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@Status", SqlDbType.Int,4),
					new SqlParameter("@SendTime", SqlDbType.DateTime),
					new SqlParameter("@DeliverTime", SqlDbType.DateTime),
					new SqlParameter("@WeekIndex", SqlDbType.VarChar,50),
					new SqlParameter("@SubmitErrorCode", SqlDbType.VarChar,50),
					new SqlParameter("@ReportErrorCode", SqlDbType.VarChar,50),
					new SqlParameter("@mobilearea", SqlDbType.VarChar,50),
					new SqlParameter("@extno", SqlDbType.VarChar,20),
					new SqlParameter("@dealStatus", SqlDbType.Int,4),
					new SqlParameter("@dealflags", SqlDbType.Int,4),
					new SqlParameter("@isdeal", SqlDbType.Int,4),
					new SqlParameter("@ActualCount", SqlDbType.Int,4),
					new SqlParameter("@MMsID", SqlDbType.VarChar,50)};
			parameters[0].Value = model.TaskID;
			parameters[1].Value = (object)model.TaskName ?? DBNull.Value;
			parameters[2].Value = (object)model.Mobile ?? DBNull.Value;
			parameters[3].Value = model.UserID;
			parameters[4].Value = model.InterfaceID;
			parameters[5].Value = model.Status;
			parameters[6].Value = model.SendTime;
			parameters[7].Value = model.DeliverTime;
			parameters[8].Value = (object)model.WeekIndex ?? DBNull.Value;
			parameters[9].Value = (object)model.SubmitErrorCode ?? DBNull.Value;
			parameters[10].Value = (object)model.ReportErrorCode ?? DBNull.Value;
			parameters[11].Value = (object)model.mobilearea ?? DBNull.Value;
			parameters[12].Value = (object)model.extno ?? DBNull.Value;
			parameters[13].Value = model.dealStatus;
			parameters[14].Value = model.dealflags;
			parameters[15].Value = model.isdeal;
			parameters[16].Value = model.ActualCount;
			parameters[17].Value = (object)model.MMsID ?? DBNull.Value;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(string MMsID)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_mms_log ");
			strSql.Append(" where MMsID=@MMsID ");
			SqlParameter[] parameters = {
					new SqlParameter("@MMsID", SqlDbType.VarChar,50)
			};
			parameters[0].Value = MMsID;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mmslog GetModel(string MMsID)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_mms_log with(nolock) ");
			strSql.Append(" where MMsID=@MMsID ");
			SqlParameter[] parameters = {
					new SqlParameter("@MMsID", SqlDbType.VarChar,50)
			};
			parameters[0].Value = MMsID;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getmmslogs(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_mms_log with(nolock) ");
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
			strSql.Append(" FROM tbl_mms_log with(nolock) ");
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
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(string strWhere,int Top)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_mms_log with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetModelListSqlAlls(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_mms_log ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
