using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_sms_task_repeat
	/// </summary>
	public class SmsTaskRepeatDao
	{
		public SmsTaskRepeatDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_sms_task_repeat");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.SmsTaskRepeat model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_sms_task_repeat(");
			strSql.Append("TaskID,TaskIDArr,UserID,InterfaceID,ismms,Delivered,UNDelivered,SUDelivered,NOStatus,DeliveredStr,UNDeliveredStr,SUDeliveredStr,reportendestime,iscuts,isdeals,timelongs,timetypes)");
			strSql.Append(" values (");
			strSql.Append("@TaskID,@TaskIDArr,@UserID,@InterfaceID,@ismms,@Delivered,@UNDelivered,@SUDelivered,@NOStatus,@DeliveredStr,@UNDeliveredStr,@SUDeliveredStr,@reportendestime,@iscuts,@isdeals,@timelongs,@timetypes)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@TaskIDArr", SqlDbType.Text),
					new SqlParameter("@UserID", SqlDbType.VarChar,1000),
					new SqlParameter("@InterfaceID", SqlDbType.VarChar,1000),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@Delivered", SqlDbType.Int,4),
					new SqlParameter("@UNDelivered", SqlDbType.Int,4),
					new SqlParameter("@SUDelivered", SqlDbType.Int,4),
					new SqlParameter("@NOStatus", SqlDbType.Int,4),
					new SqlParameter("@DeliveredStr", SqlDbType.VarChar,1000),
					new SqlParameter("@UNDeliveredStr", SqlDbType.VarChar,1000),
					new SqlParameter("@SUDeliveredStr", SqlDbType.VarChar,1000),
					new SqlParameter("@reportendestime", SqlDbType.VarChar,50),
					new SqlParameter("@iscuts", SqlDbType.Int,4),
					new SqlParameter("@isdeals", SqlDbType.Int,4),
					new SqlParameter("@timelongs", SqlDbType.Int,4),
					new SqlParameter("@timetypes", SqlDbType.Int,4)};
			parameters[0].Value = model.TaskID;
			parameters[1].Value = (object)model.TaskIDArr ?? DBNull.Value;
			parameters[2].Value = (object)model.UserID ?? DBNull.Value;
			parameters[3].Value = (object)model.InterfaceID ?? DBNull.Value;
			parameters[4].Value = model.ismms;
			parameters[5].Value = model.Delivered;
			parameters[6].Value = model.UNDelivered;
			parameters[7].Value = model.SUDelivered;
			parameters[8].Value = model.NOStatus;
			parameters[9].Value = (object)model.DeliveredStr ?? DBNull.Value;
			parameters[10].Value = (object)model.UNDeliveredStr ?? DBNull.Value;
			parameters[11].Value = (object)model.SUDeliveredStr ?? DBNull.Value;
			parameters[12].Value = (object)model.reportendestime ?? DBNull.Value;
			parameters[13].Value = model.iscuts;
			parameters[14].Value = model.isdeals;
			parameters[15].Value = model.timelongs;
			parameters[16].Value = model.timetypes;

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
			strSql.Append("delete from tbl_sms_task_repeat ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.SmsTaskRepeat GetModel(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_sms_task_repeat with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getSmsTaskRepeatall(ds.Tables[0].Rows[0]);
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
			strSql.Append(" FROM tbl_sms_task_repeat with(nolock) ");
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
			strSql.Append(" FROM tbl_sms_task_repeat with(nolock) ");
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
		/// 更新一条数据
		/// </summary>
		public int Update(Model.white model)
		{
			return new WhiteDao().Update(model);
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int UpdateU(Model.white model)
		{
			return new WhiteDao().UpdateU(model);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.white GetUModel(int userid)
		{
			return new WhiteDao().GetUModel(userid);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.SmsTaskRepeat GetModels(Model.SmsTaskRepeat ids)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_sms_task_repeat with(nolock) ");
			strSql.Append(" where TaskID=@TaskID and ismms=@ismms order by id desc");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@ismms", SqlDbType.Int,4)};
			parameters[0].Value = ids.TaskID;
			parameters[1].Value = ids.ismms;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getSmsTaskRepeatall(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获取白名单集合
		/// </summary>
		/// <param name="startNum"></param>
		/// <returns></returns>
		public DataSet GetCollectWhiteList(string startNum)
		{
			StringBuilder sb = new StringBuilder();
			string time = DateTime.Now.ToString("yyyy-MM-dd");
			sb.Append("select Mobile,UserID from tbl_sms_log where 1=1");
			sb.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
			sb.Append(" and AddTime>='");
			sb.Append(time);
			sb.Append(" 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=");
			sb.Append("@startNum");
			SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)
			};
			parameters[0].Value = (object)startNum ?? DBNull.Value;
			return DbHelperSQL.Query(sb.ToString(), parameters);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select UserID ");
			strSql.Append(" FROM tbl_sms_task_repeat with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
