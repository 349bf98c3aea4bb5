using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:repeatmobiles
	/// </summary>
	public class RepeatMobilesDao
	{
		public RepeatMobilesDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_repeatmobiles with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.repeatmobiles model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_repeatmobiles(");
			strSql.Append("UserID,StatTime,Count,mobiles,phonenumber,sums)");
			strSql.Append(" values (");
			strSql.Append("@UserID,@StatTime,@Count,@mobiles,@phonenumber,@sums)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@StatTime", SqlDbType.VarChar,30),
					new SqlParameter("@Count", SqlDbType.Int,4),
					new SqlParameter("@mobiles", SqlDbType.Text),
					new SqlParameter("@phonenumber", SqlDbType.Int,4),
					new SqlParameter("@sums", SqlDbType.Int,4)};
			parameters[0].Value = model.UserID;
			parameters[1].Value = model.StatTime;
			parameters[2].Value = model.Count;
			parameters[3].Value = model.mobiles;
			parameters[4].Value = model.phonenumber;
			parameters[5].Value = model.sums;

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
		public int Update(Model.repeatmobiles model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_repeatmobiles set ");
			strSql.Append("UserID=@UserID,");
			strSql.Append("StatTime=@StatTime,");
			strSql.Append("Count=@Count,");
			strSql.Append("mobiles=@mobiles,");
			strSql.Append("phonenumber=@phonenumber,");
			strSql.Append("sums=@sums");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@StatTime", SqlDbType.VarChar,30),
					new SqlParameter("@Count", SqlDbType.Int,4),
					new SqlParameter("@mobiles", SqlDbType.Text),
					new SqlParameter("@phonenumber", SqlDbType.Int,4),
					new SqlParameter("@sums", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.UserID;
			parameters[1].Value = model.StatTime;
			parameters[2].Value = model.Count;
			parameters[3].Value = model.mobiles;
			parameters[4].Value = model.phonenumber;
			parameters[5].Value = model.sums;
			parameters[6].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_repeatmobiles ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.repeatmobiles GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_repeatmobiles with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getrepeatmobiles(ds.Tables[0].Rows[0]);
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
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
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
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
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

		/// <summary>
		/// 按用户更新一条数据
		/// </summary>
		public int UpdateU(Model.repeatmobiles model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_repeatmobiles set ");
			strSql.Append("StatTime=@StatTime,");
			strSql.Append("Count=@Count,");
			strSql.Append("mobiles=@mobiles,");
			strSql.Append("phonenumber=@phonenumber,");
			strSql.Append("sums=@sums");
			strSql.Append(" where UserID=@UserID ");
			SqlParameter[] parameters = {
					new SqlParameter("@StatTime", SqlDbType.VarChar,30),
					new SqlParameter("@Count", SqlDbType.Int,4),
					new SqlParameter("@mobiles", SqlDbType.Text),
					new SqlParameter("@phonenumber", SqlDbType.Int,4),
					new SqlParameter("@sums", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4)};
			parameters[0].Value = model.StatTime;
			parameters[1].Value = model.Count;
			parameters[2].Value = model.mobiles;
			parameters[3].Value = model.phonenumber;
			parameters[4].Value = model.sums;
			parameters[5].Value = model.UserID;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 按用户得到一个对象实体
		/// </summary>
		public Model.repeatmobiles GetUModel(int userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_repeatmobiles with(nolock) ");
			strSql.Append(" where UserID=@UserID ");
			SqlParameter[] parameters = {
					new SqlParameter("@UserID", SqlDbType.Int,4)};
			parameters[0].Value = userid;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getrepeatmobiles(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得当天重复号码
		/// </summary>
		public DataSet GetCollectWhiteList(string startNum)
		{
			StringBuilder strSql=new StringBuilder();
			string time = DateTime.Now.ToString("yyyy-MM-dd");
			strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
			strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
			strSql.Append(" and AddTime>='");
			strSql.Append(time);
			strSql.Append(" 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=");
			strSql.Append("@startNum");
			SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)			};
			parameters[0].Value = (object)startNum ?? DBNull.Value;
			return DbHelperSQL.Query(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListLogs(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetModelrList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetModelListRepeat(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_repeatmobiles with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 按号码统计发送次数
		/// </summary>
		public DataSet GetListsmsLogs(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select Mobile,count(*) as counts ");
			strSql.Append(" FROM tbl_sms_log with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" group by Mobile");
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
