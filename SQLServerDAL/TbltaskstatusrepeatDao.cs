using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_taskstatusrepeat
	/// </summary>
	public class TbltaskstatusrepeatDao
	{
		public TbltaskstatusrepeatDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_taskstatusrepeat");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Tbltaskstatusrepeat model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_taskstatusrepeat(");
			strSql.Append("taskid,userid,ismms,status10,status20,status2,status0,isdeals,createtime,updatetime)");
			strSql.Append(" values (");
			strSql.Append("@taskid,@userid,@ismms,@status10,@status20,@status2,@status0,@isdeals,getdate(),getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@status10", SqlDbType.Text),
					new SqlParameter("@status20", SqlDbType.Text),
					new SqlParameter("@status2", SqlDbType.Text),
					new SqlParameter("@status0", SqlDbType.Text),
					new SqlParameter("@isdeals", SqlDbType.Int,4)};
			parameters[0].Value = model.taskid;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.ismms;
			parameters[3].Value = (object)model.status10 ?? DBNull.Value;
			parameters[4].Value = (object)model.status20 ?? DBNull.Value;
			parameters[5].Value = (object)model.status2 ?? DBNull.Value;
			parameters[6].Value = (object)model.status0 ?? DBNull.Value;
			parameters[7].Value = model.isdeals;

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
		public int Update(Model.Tbltaskstatusrepeat model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_taskstatusrepeat set ");
			strSql.Append("taskid=@taskid,");
			strSql.Append("userid=@userid,");
			strSql.Append("ismms=@ismms,");
			strSql.Append("status10=@status10,");
			strSql.Append("status20=@status20,");
			strSql.Append("status2=@status2,");
			strSql.Append("status0=@status0,");
			strSql.Append("isdeals=@isdeals,");
			strSql.Append("updatetime=getdate()");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@status10", SqlDbType.Text),
					new SqlParameter("@status20", SqlDbType.Text),
					new SqlParameter("@status2", SqlDbType.Text),
					new SqlParameter("@status0", SqlDbType.Text),
					new SqlParameter("@isdeals", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.taskid;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.ismms;
			parameters[3].Value = (object)model.status10 ?? DBNull.Value;
			parameters[4].Value = (object)model.status20 ?? DBNull.Value;
			parameters[5].Value = (object)model.status2 ?? DBNull.Value;
			parameters[6].Value = (object)model.status0 ?? DBNull.Value;
			parameters[7].Value = model.isdeals;
			parameters[8].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_taskstatusrepeat ");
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
		public Model.Tbltaskstatusrepeat GetModel(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_taskstatusrepeat with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTbltaskstatusrepeatAlls(ds.Tables[0].Rows[0]);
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
			strSql.Append(" FROM tbl_taskstatusrepeat with(nolock) ");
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
			strSql.Append(" FROM tbl_taskstatusrepeat with(nolock) ");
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
		/// 得到一个对象实体
		/// </summary>
		public Model.Tbltaskstatusrepeat GetUModel()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_taskstatusrepeat with(nolock) ");
			strSql.Append(" where isdeals=0 order by id asc");

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTbltaskstatusrepeatAlls(ds.Tables[0].Rows[0]);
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
			strSql.Append("select userid ");
			strSql.Append(" FROM tbl_taskstatusrepeat with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
