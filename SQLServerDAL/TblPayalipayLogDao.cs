using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:tbl_payalipay_logs
	/// </summary>
	public class TblPayalipayLogDao
	{
		public TblPayalipayLogDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_payalipay_logs");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblPayalipayLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_payalipay_logs(");
			strSql.Append("partner,keys,inputcharset,signtype,paymenttype,notifyurl,returnurl,selleremail,outtradeno,subject,totalfee,body,showurl,antiphishingkey,exterinvokeip,createtime,paystatus,updatetime,submitmsg,reportmsg,userid,pid,point,package,packagetype,money,ismms,services,alipayips,tradeno,tradestatus,signs,notifyid,extparams,buyeremail,buyerid,exterface,issuccess,notifytime,notifytype,sellerid)");
			strSql.Append(" values (");
			strSql.Append("@partner,@keys,@inputcharset,@signtype,@paymenttype,@notifyurl,@returnurl,@selleremail,@outtradeno,@subject,@totalfee,@body,@showurl,@antiphishingkey,@exterinvokeip,@createtime,@paystatus,getdate(),@submitmsg,@reportmsg,@userid,@pid,@point,@package,@packagetype,@money,@ismms,@services,@alipayips,@tradeno,@tradestatus,@signs,@notifyid,@extparams,@buyeremail,@buyerid,@exterface,@issuccess,@notifytime,@notifytype,@sellerid)");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@partner", SqlDbType.VarChar,50),
					new SqlParameter("@keys", SqlDbType.VarChar,200),
					new SqlParameter("@inputcharset", SqlDbType.VarChar,20),
					new SqlParameter("@signtype", SqlDbType.VarChar,20),
					new SqlParameter("@paymenttype", SqlDbType.VarChar,20),
					new SqlParameter("@notifyurl", SqlDbType.VarChar,500),
					new SqlParameter("@returnurl", SqlDbType.VarChar,500),
					new SqlParameter("@selleremail", SqlDbType.VarChar,100),
					new SqlParameter("@outtradeno", SqlDbType.VarChar,50),
					new SqlParameter("@subject", SqlDbType.VarChar,200),
					new SqlParameter("@totalfee", SqlDbType.VarChar,50),
					new SqlParameter("@body", SqlDbType.VarChar,1000),
					new SqlParameter("@showurl", SqlDbType.VarChar,500),
					new SqlParameter("@antiphishingkey", SqlDbType.VarChar,200),
					new SqlParameter("@exterinvokeip", SqlDbType.VarChar,50),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@paystatus", SqlDbType.Int,4),
					new SqlParameter("@submitmsg", SqlDbType.VarChar,1000),
					new SqlParameter("@reportmsg", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@pid", SqlDbType.Int,4),
					new SqlParameter("@point", SqlDbType.Int,4),
					new SqlParameter("@package", SqlDbType.VarChar,50),
					new SqlParameter("@packagetype", SqlDbType.Int,4),
					new SqlParameter("@money", SqlDbType.VarChar,50),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@services", SqlDbType.VarChar,200),
					new SqlParameter("@alipayips", SqlDbType.VarChar,50),
					new SqlParameter("@tradeno", SqlDbType.VarChar,100),
					new SqlParameter("@tradestatus", SqlDbType.VarChar,50),
					new SqlParameter("@signs", SqlDbType.VarChar,500),
					new SqlParameter("@notifyid", SqlDbType.VarChar,200),
					new SqlParameter("@extparams", SqlDbType.VarChar,500),
					new SqlParameter("@buyeremail", SqlDbType.VarChar,100),
					new SqlParameter("@buyerid", SqlDbType.VarChar,100),
					new SqlParameter("@exterface", SqlDbType.VarChar,100),
					new SqlParameter("@issuccess", SqlDbType.VarChar,10),
					new SqlParameter("@notifytime", SqlDbType.VarChar,50),
					new SqlParameter("@notifytype", SqlDbType.VarChar,50),
					new SqlParameter("@sellerid", SqlDbType.VarChar,100)};
			parameters[0].Value = (object)model.partner ?? DBNull.Value;
			parameters[1].Value = (object)model.keys ?? DBNull.Value;
			parameters[2].Value = (object)model.inputcharset ?? DBNull.Value;
			parameters[3].Value = (object)model.signtype ?? DBNull.Value;
			parameters[4].Value = (object)model.paymenttype ?? DBNull.Value;
			parameters[5].Value = (object)model.notifyurl ?? DBNull.Value;
			parameters[6].Value = (object)model.returnurl ?? DBNull.Value;
			parameters[7].Value = (object)model.selleremail ?? DBNull.Value;
			parameters[8].Value = (object)model.outtradeno ?? DBNull.Value;
			parameters[9].Value = (object)model.subject ?? DBNull.Value;
			parameters[10].Value = (object)model.totalfee ?? DBNull.Value;
			parameters[11].Value = (object)model.body ?? DBNull.Value;
			parameters[12].Value = (object)model.showurl ?? DBNull.Value;
			parameters[13].Value = (object)model.antiphishingkey ?? DBNull.Value;
			parameters[14].Value = (object)model.exterinvokeip ?? DBNull.Value;
			parameters[15].Value = model.createtime;
			parameters[16].Value = model.paystatus;
			parameters[17].Value = (object)model.submitmsg ?? DBNull.Value;
			parameters[18].Value = (object)model.reportmsg ?? DBNull.Value;
			parameters[19].Value = model.userid;
			parameters[20].Value = model.pid;
			parameters[21].Value = model.point;
			parameters[22].Value = (object)model.package ?? DBNull.Value;
			parameters[23].Value = model.packagetype;
			parameters[24].Value = (object)model.money ?? DBNull.Value;
			parameters[25].Value = model.ismms;
			parameters[26].Value = (object)model.services ?? DBNull.Value;
			parameters[27].Value = (object)model.alipayips ?? DBNull.Value;
			parameters[28].Value = (object)model.tradeno ?? DBNull.Value;
			parameters[29].Value = (object)model.tradestatus ?? DBNull.Value;
			parameters[30].Value = (object)model.signs ?? DBNull.Value;
			parameters[31].Value = (object)model.notifyid ?? DBNull.Value;
			parameters[32].Value = (object)model.extparams ?? DBNull.Value;
			parameters[33].Value = (object)model.buyeremail ?? DBNull.Value;
			parameters[34].Value = (object)model.buyerid ?? DBNull.Value;
			parameters[35].Value = (object)model.exterface ?? DBNull.Value;
			parameters[36].Value = (object)model.issuccess ?? DBNull.Value;
			parameters[37].Value = (object)model.notifytime ?? DBNull.Value;
			parameters[38].Value = (object)model.notifytype ?? DBNull.Value;
			parameters[39].Value = (object)model.sellerid ?? DBNull.Value;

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
		public int Update(Model.TblPayalipayLog model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_payalipay_logs set ");
			strSql.Append("partner=@partner,");
			strSql.Append("keys=@keys,");
			strSql.Append("inputcharset=@inputcharset,");
			strSql.Append("signtype=@signtype,");
			strSql.Append("paymenttype=@paymenttype,");
			strSql.Append("notifyurl=@notifyurl,");
			strSql.Append("returnurl=@returnurl,");
			strSql.Append("selleremail=@selleremail,");
			strSql.Append("outtradeno=@outtradeno,");
			strSql.Append("subject=@subject,");
			strSql.Append("totalfee=@totalfee,");
			strSql.Append("body=@body,");
			strSql.Append("showurl=@showurl,");
			strSql.Append("antiphishingkey=@antiphishingkey,");
			strSql.Append("exterinvokeip=@exterinvokeip,");
			strSql.Append("createtime=@createtime,");
			strSql.Append("paystatus=@paystatus,");
			strSql.Append("updatetime=@updatetime,");
			strSql.Append("submitmsg=@submitmsg,");
			strSql.Append("reportmsg=@reportmsg,");
			strSql.Append("userid=@userid,");
			strSql.Append("pid=@pid,");
			strSql.Append("point=@point,");
			strSql.Append("package=@package,");
			strSql.Append("packagetype=@packagetype,");
			strSql.Append("money=@money,");
			strSql.Append("ismms=@ismms,");
			strSql.Append("services=@services,");
			strSql.Append("alipayips=@alipayips,");
			strSql.Append("tradeno=@tradeno,");
			strSql.Append("tradestatus=@tradestatus,");
			strSql.Append("signs=@signs,");
			strSql.Append("notifyid=@notifyid,");
			strSql.Append("extparams=@extparams,");
			strSql.Append("buyeremail=@buyeremail,");
			strSql.Append("buyerid=@buyerid,");
			strSql.Append("exterface=@exterface,");
			strSql.Append("issuccess=@issuccess,");
			strSql.Append("notifytime=@notifytime,");
			strSql.Append("notifytype=@notifytype,");
			strSql.Append("sellerid=@sellerid");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@partner", SqlDbType.VarChar,50),
					new SqlParameter("@keys", SqlDbType.VarChar,200),
					new SqlParameter("@inputcharset", SqlDbType.VarChar,20),
					new SqlParameter("@signtype", SqlDbType.VarChar,20),
					new SqlParameter("@paymenttype", SqlDbType.VarChar,20),
					new SqlParameter("@notifyurl", SqlDbType.VarChar,500),
					new SqlParameter("@returnurl", SqlDbType.VarChar,500),
					new SqlParameter("@selleremail", SqlDbType.VarChar,100),
					new SqlParameter("@outtradeno", SqlDbType.VarChar,50),
					new SqlParameter("@subject", SqlDbType.VarChar,200),
					new SqlParameter("@totalfee", SqlDbType.VarChar,50),
					new SqlParameter("@body", SqlDbType.VarChar,1000),
					new SqlParameter("@showurl", SqlDbType.VarChar,500),
					new SqlParameter("@antiphishingkey", SqlDbType.VarChar,200),
					new SqlParameter("@exterinvokeip", SqlDbType.VarChar,50),
					new SqlParameter("@createtime", SqlDbType.DateTime),
					new SqlParameter("@paystatus", SqlDbType.Int,4),
					new SqlParameter("@updatetime", SqlDbType.DateTime),
					new SqlParameter("@submitmsg", SqlDbType.VarChar,1000),
					new SqlParameter("@reportmsg", SqlDbType.VarChar,1000),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@pid", SqlDbType.Int,4),
					new SqlParameter("@point", SqlDbType.Int,4),
					new SqlParameter("@package", SqlDbType.VarChar,50),
					new SqlParameter("@packagetype", SqlDbType.Int,4),
					new SqlParameter("@money", SqlDbType.VarChar,50),
					new SqlParameter("@ismms", SqlDbType.Int,4),
					new SqlParameter("@services", SqlDbType.VarChar,200),
					new SqlParameter("@alipayips", SqlDbType.VarChar,50),
					new SqlParameter("@tradeno", SqlDbType.VarChar,100),
					new SqlParameter("@tradestatus", SqlDbType.VarChar,50),
					new SqlParameter("@signs", SqlDbType.VarChar,500),
					new SqlParameter("@notifyid", SqlDbType.VarChar,200),
					new SqlParameter("@extparams", SqlDbType.VarChar,500),
					new SqlParameter("@buyeremail", SqlDbType.VarChar,100),
					new SqlParameter("@buyerid", SqlDbType.VarChar,100),
					new SqlParameter("@exterface", SqlDbType.VarChar,100),
					new SqlParameter("@issuccess", SqlDbType.VarChar,10),
					new SqlParameter("@notifytime", SqlDbType.VarChar,50),
					new SqlParameter("@notifytype", SqlDbType.VarChar,50),
					new SqlParameter("@sellerid", SqlDbType.VarChar,100),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = (object)model.partner ?? DBNull.Value;
			parameters[1].Value = (object)model.keys ?? DBNull.Value;
			parameters[2].Value = (object)model.inputcharset ?? DBNull.Value;
			parameters[3].Value = (object)model.signtype ?? DBNull.Value;
			parameters[4].Value = (object)model.paymenttype ?? DBNull.Value;
			parameters[5].Value = (object)model.notifyurl ?? DBNull.Value;
			parameters[6].Value = (object)model.returnurl ?? DBNull.Value;
			parameters[7].Value = (object)model.selleremail ?? DBNull.Value;
			parameters[8].Value = (object)model.outtradeno ?? DBNull.Value;
			parameters[9].Value = (object)model.subject ?? DBNull.Value;
			parameters[10].Value = (object)model.totalfee ?? DBNull.Value;
			parameters[11].Value = (object)model.body ?? DBNull.Value;
			parameters[12].Value = (object)model.showurl ?? DBNull.Value;
			parameters[13].Value = (object)model.antiphishingkey ?? DBNull.Value;
			parameters[14].Value = (object)model.exterinvokeip ?? DBNull.Value;
			parameters[15].Value = model.createtime;
			parameters[16].Value = model.paystatus;
			parameters[17].Value = model.updatetime;
			parameters[18].Value = (object)model.submitmsg ?? DBNull.Value;
			parameters[19].Value = (object)model.reportmsg ?? DBNull.Value;
			parameters[20].Value = model.userid;
			parameters[21].Value = model.pid;
			parameters[22].Value = model.point;
			parameters[23].Value = (object)model.package ?? DBNull.Value;
			parameters[24].Value = model.packagetype;
			parameters[25].Value = (object)model.money ?? DBNull.Value;
			parameters[26].Value = model.ismms;
			parameters[27].Value = (object)model.services ?? DBNull.Value;
			parameters[28].Value = (object)model.alipayips ?? DBNull.Value;
			parameters[29].Value = (object)model.tradeno ?? DBNull.Value;
			parameters[30].Value = (object)model.tradestatus ?? DBNull.Value;
			parameters[31].Value = (object)model.signs ?? DBNull.Value;
			parameters[32].Value = (object)model.notifyid ?? DBNull.Value;
			parameters[33].Value = (object)model.extparams ?? DBNull.Value;
			parameters[34].Value = (object)model.buyeremail ?? DBNull.Value;
			parameters[35].Value = (object)model.buyerid ?? DBNull.Value;
			parameters[36].Value = (object)model.exterface ?? DBNull.Value;
			parameters[37].Value = (object)model.issuccess ?? DBNull.Value;
			parameters[38].Value = (object)model.notifytime ?? DBNull.Value;
			parameters[39].Value = (object)model.notifytype ?? DBNull.Value;
			parameters[40].Value = (object)model.sellerid ?? DBNull.Value;
			parameters[41].Value = model.id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_payalipay_logs ");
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
		public Model.TblPayalipayLog GetModel(int id)
		{

			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_logs with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)
			};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayLogAlls(ds.Tables[0].Rows[0]);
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
			strSql.Append(" FROM tbl_payalipay_logs with(nolock) ");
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
			strSql.Append(" FROM tbl_payalipay_logs with(nolock) ");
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
		public Model.TblPayalipayLog GetModelUserid(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_logs with(nolock) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = id;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayLogAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPayalipayLog GetUModel()
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_logs with(nolock) ");
			strSql.Append(" order by id desc");

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayLogAlls(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPayalipayLog GetModelWhere(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_payalipay_logs with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}

			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblPayalipayLogAlls(ds.Tables[0].Rows[0]);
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
			strSql.Append(" FROM tbl_payalipay_logs with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
		#endregion  BasicMethod
	}
}
