using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_sms
	/// </summary>
	public class SmsDao
	{
		public SmsDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int smsid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_sms");
			strSql.Append(" where smsid=@smsid ");
			SqlParameter[] parameters = {
					new SqlParameter("@smsid", SqlDbType.Int,4)			};
			parameters[0].Value = smsid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model._sms model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_sms(");
			strSql.Append("smstype,subsmstype,sms,isrecommend,userid)");
			strSql.Append(" values (");
			strSql.Append("@smstype,@subsmstype,@sms,@isrecommend,@userid)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@smstype", SqlDbType.VarChar,50),
					new SqlParameter("@subsmstype", SqlDbType.VarChar,50),
					new SqlParameter("@sms", SqlDbType.VarChar,1000),
					new SqlParameter("@isrecommend", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.smstype ?? DBNull.Value;
			parameters[1].Value = (object)model.subsmstype ?? DBNull.Value;
			parameters[2].Value = (object)model.sms ?? DBNull.Value;
			parameters[3].Value = model.isrecommend;
			parameters[4].Value = model.userid;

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
		public int Update(Model._sms model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_sms set ");
			strSql.Append("smstype=@smstype,");
			strSql.Append("subsmstype=@subsmstype,");
			strSql.Append("sms=@sms");
			strSql.Append(" where smsid=@smsid ");
			SqlParameter[] parameters = {
					new SqlParameter("@smstype", SqlDbType.VarChar,50),
					new SqlParameter("@subsmstype", SqlDbType.VarChar,50),
					new SqlParameter("@sms", SqlDbType.VarChar,1000),
					new SqlParameter("@isrecommend", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@smsid", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.smstype ?? DBNull.Value;
			parameters[1].Value = (object)model.subsmstype ?? DBNull.Value;
			parameters[2].Value = (object)model.sms ?? DBNull.Value;
			parameters[3].Value = model.isrecommend;
			parameters[4].Value = model.userid;
			parameters[5].Value = model.smsid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int smsid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_sms ");
			strSql.Append(" where smsid=@smsid ");
			SqlParameter[] parameters = {
					new SqlParameter("@smsid", SqlDbType.Int,4)
			};
			parameters[0].Value = smsid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model._sms GetModel(int smsid)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_sms with(nolock) ");
			strSql.Append(" where smsid=@smsid ");
			SqlParameter[] parameters = {
					new SqlParameter("@smsid", SqlDbType.Int,4)
			};
			parameters[0].Value = smsid;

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
		public Model._sms DataRowToModel(DataRow row)
		{
			Model._sms model=new Model._sms();
			if (row != null)
			{
				if (row["smsid"] != null && row["smsid"].ToString() != "")
				{
					model.smsid = int.Parse(row["smsid"].ToString());
				}
				if (row["smstype"] != null)
				{
					model.smstype = row["smstype"].ToString();
				}
				if (row["subsmstype"] != null)
				{
					model.subsmstype = row["subsmstype"].ToString();
				}
				if (row["sms"] != null)
				{
					model.sms = row["sms"].ToString();
				}
				if (row["isrecommend"] != null && row["isrecommend"].ToString() != "")
				{
					model.isrecommend = int.Parse(row["isrecommend"].ToString());
				}
				if (row["userid"] != null && row["userid"].ToString() != "")
				{
					model.userid = int.Parse(row["userid"].ToString());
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
			strSql.Append(" FROM tbl_sms with(nolock) ");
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
			strSql.Append(" FROM tbl_sms with(nolock) ");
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
		/// 获得常用短信类型列表
		/// </summary>
		public DataSet GetModelTypeList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_sms_type with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
