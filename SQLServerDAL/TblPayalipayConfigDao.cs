using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_payalipay_config
	/// </summary>
	public class TblPayalipayConfigDao
	{
		public TblPayalipayConfigDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_payalipay_config");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblPayalipayConfig model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_payalipay_config(");
			strSql.Append("payname,paydesc,userid,createtime,isused,partner,keys,inputcharset,signtype,paymenttype,notifyurl,returnurl,selleremail)");
			strSql.Append(" values (");
			strSql.Append("@payname,@paydesc,@userid,@createtime,@isused,@partner,@keys,@inputcharset,@signtype,@paymenttype,@notifyurl,@returnurl,@selleremail)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@payname", SqlDbType.VarChar,200),
					new SqlParameter("@paydesc", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@isused", SqlDbType.Int,4),
					new SqlParameter("@partner", SqlDbType.VarChar,50),
					new SqlParameter("@keys", SqlDbType.VarChar,200),
					new SqlParameter("@inputcharset", SqlDbType.VarChar,20),
					new SqlParameter("@signtype", SqlDbType.VarChar,20),
					new SqlParameter("@paymenttype", SqlDbType.VarChar,20),
					new SqlParameter("@notifyurl", SqlDbType.VarChar,500),
					new SqlParameter("@returnurl", SqlDbType.VarChar,500),
					new SqlParameter("@selleremail", SqlDbType.VarChar,100)};
			parameters[0].Value = (object)model.payname ?? DBNull.Value;
			parameters[1].Value = (object)model.paydesc ?? DBNull.Value;
			parameters[2].Value = model.userid;
			parameters[3].Value = model.createtime;
			parameters[4].Value = model.isused;
			parameters[5].Value = (object)model.partner ?? DBNull.Value;
			parameters[6].Value = (object)model.keys ?? DBNull.Value;
			parameters[7].Value = (object)model.inputcharset ?? DBNull.Value;
			parameters[8].Value = (object)model.signtype ?? DBNull.Value;
			parameters[9].Value = (object)model.paymenttype ?? DBNull.Value;
			parameters[10].Value = (object)model.notifyurl ?? DBNull.Value;
			parameters[11].Value = (object)model.returnurl ?? DBNull.Value;
			parameters[12].Value = (object)model.selleremail ?? DBNull.Value;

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
		public int Update(Model.TblPayalipayConfig model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_payalipay_config set ");
			strSql.Append("payname=@payname,");
			strSql.Append("paydesc=@paydesc,");
			strSql.Append("userid=@userid,");
			strSql.Append("createtime=@createtime,");
			strSql.Append("isused=@isused,");
			strSql.Append("partner=@partner,");
			strSql.Append("keys=@keys,");
			strSql.Append("inputcharset=@inputcharset,");
			strSql.Append("signtype=@signtype,");
			strSql.Append("paymenttype=@paymenttype,");
			strSql.Append("notifyurl=@notifyurl,");
			strSql.Append("returnurl=@returnurl,");
			strSql.Append("selleremail=@selleremail");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@payname", SqlDbType.VarChar,200),
					new SqlParameter("@paydesc", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@isused", SqlDbType.Int,4),
					new SqlParameter("@partner", SqlDbType.VarChar,50),
					new SqlParameter("@keys", SqlDbType.VarChar,200),
					new SqlParameter("@inputcharset", SqlDbType.VarChar,20),
					new SqlParameter("@signtype", SqlDbType.VarChar,20),
					new SqlParameter("@paymenttype", SqlDbType.VarChar,20),
					new SqlParameter("@notifyurl", SqlDbType.VarChar,500),
					new SqlParameter("@returnurl", SqlDbType.VarChar,500),
					new SqlParameter("@selleremail", SqlDbType.VarChar,100),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.payname ?? DBNull.Value;
			parameters[1].Value = (object)model.paydesc ?? DBNull.Value;
			parameters[2].Value = model.userid;
			parameters[3].Value = model.createtime;
			parameters[4].Value = model.isused;
			parameters[5].Value = (object)model.partner ?? DBNull.Value;
			parameters[6].Value = (object)model.keys ?? DBNull.Value;
			parameters[7].Value = (object)model.inputcharset ?? DBNull.Value;
			parameters[8].Value = (object)model.signtype ?? DBNull.Value;
			parameters[9].Value = (object)model.paymenttype ?? DBNull.Value;
			parameters[10].Value = (object)model.notifyurl ?? DBNull.Value;
			parameters[11].Value = (object)model.returnurl ?? DBNull.Value;
			parameters[12].Value = (object)model.selleremail ?? DBNull.Value;
			parameters[13].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_payalipay_config ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_payalipay_config with(nolock) ");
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
			strSql.Append(" FROM tbl_payalipay_config with(nolock) ");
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
		public Model.TblPayalipayConfig GetModel()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_config with(nolock) ");
			strSql.Append(" order by id asc");

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayConfigAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPayalipayConfig GetModels(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_config with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayConfigAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPayalipayConfig GetModelUserid(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_config with(nolock) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayConfigAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPayalipayConfig GetUModel()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_config with(nolock) ");
			strSql.Append(" where isused=1 order by id asc");

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayConfigAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListWhere(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM tbl_payalipay_config with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
