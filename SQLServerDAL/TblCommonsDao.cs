/*
 * Data access for tbl_sms_users, tbl_demo and tbl_sms_log on SQL Server, with every query run
 * through DbHelperSQL. The inserts append SELECT SCOPE_IDENTITY() so that one GetSingle round trip
 * returns the new identity, converted to int, or 0 when nothing comes back. GetModel and GetUModel
 * map the first row to a model through DataTablesHelper.getTblDemos and return null when no row is
 * found. The list and existence methods take where, order and column text as raw SQL fragments, so
 * callers must pass valid SQL. The paged list delegates to the getdataset stored procedure and
 * reports the total through an output parameter.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
using System.Data.SqlTypes;

namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblCommonsDao
	/// </summary>
	public class TblCommonsDao
	{
        public TblCommonsDao()
        {}
		#region  BasicMethod


		#region  ExtensionMethod

        public int AddTblSmsUsers(Model.TblSmsUsers model)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into tbl_sms_users ");
            strSql.Append("(createtime, clientip, Url, AdminUrl, ");
            strSql.Append("userid, account, password, Path, MachineID, ");
            strSql.Append("CopyID, Validation, OpenFlag, WindowsUser, WindowsGroup, ");
            strSql.Append("WindowsPassword, SendType) ");
            strSql.Append("values ");
            strSql.Append("(getdate(), @clientip, @Url, @AdminUrl, ");
            strSql.Append("@userid, @account, @password, @Path, @MachineID, ");
            strSql.Append("@CopyID, @Validation, @OpenFlag, @WindowsUser, @WindowsGroup, ");
            strSql.Append("@WindowsPassword, @SendType); ");
            // SCOPE_IDENTITY in the same batch returns the identity generated by this insert, not
            // one produced by triggers on other tables; createtime comes from the server clock.
            strSql.Append("select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@clientip", SqlDbType.VarChar,1024),
					new SqlParameter("@Url", SqlDbType.VarChar,1024),
					new SqlParameter("@AdminUrl", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.VarChar,1024),
					new SqlParameter("@account", SqlDbType.VarChar,1024),
					new SqlParameter("@password", SqlDbType.VarChar,1024),
					new SqlParameter("@Path", SqlDbType.VarChar,1024),
					new SqlParameter("@MachineID", SqlDbType.VarChar,1024),
					new SqlParameter("@CopyID", SqlDbType.VarChar,1024),
					new SqlParameter("@Validation", SqlDbType.VarChar,1024),
					new SqlParameter("@OpenFlag", SqlDbType.VarChar,1024),
					new SqlParameter("@WindowsUser", SqlDbType.VarChar,1024),
					new SqlParameter("@WindowsGroup", SqlDbType.VarChar,1024),
					new SqlParameter("@WindowsPassword", SqlDbType.VarChar,1024),
					new SqlParameter("@SendType", SqlDbType.VarChar,1024)};
            // Values are assigned by array position, so this order must match the order in which
            // the parameters are declared above.
            parameters[0].Value = model.clientip;
            parameters[1].Value = model.Url;
            parameters[2].Value = model.AdminUrl;
            parameters[3].Value = model.userid;
            parameters[4].Value = model.account;
            parameters[5].Value = model.password;
            parameters[6].Value = model.Path;
            parameters[7].Value = model.MachineID;
            parameters[8].Value = model.CopyID;
            parameters[9].Value = model.Validation;
            parameters[10].Value = model.OpenFlag;
            parameters[11].Value = model.WindowsUser;
            parameters[12].Value = model.WindowsGroup;
            parameters[13].Value = model.WindowsPassword;
            parameters[14].Value = model.SendType;

            // SCOPE_IDENTITY comes back as a numeric value that Convert.ToInt32 narrows to int; a
            // null result is reported as 0.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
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
        ///  判断该表某个字段中是否存在特定值(管理后台批量配置色情,广告,测试,时段 和批量配置匹配模式)
        /// </summary>
        /// <param name="tables">表名</param>
        /// <param name="datas">select * from 表名 查询语句中的*号</param>
        ///  <param name="strWhere">end where 查询条件范围</param>
        /// <returns></returns>
        public bool checkDataExists(string datas, string tables, string strWhere)
        {
            // Produces SELECT top 1 <datas> FROM <tables> with(nolock) [where <strWhere>]. For
            // example, datas "id", tables "t" and strWhere "a=1" give "SELECT top 1 id FROM t
            // with(nolock) where a=1", whose result DbHelperSQL.Exists turns into the bool.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT top 1 " + datas + " ");
            strSql.Append("FROM " + tables + " with(nolock) ");
            // A null or empty strWhere drops the where clause, so the query then covers the whole
            // table.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append("where " + strWhere);
            }
            return DbHelperSQL.Exists(strSql.ToString());
        }


		#endregion  ExtensionMethod
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return DbHelperSQL.GetMaxID("id", "tbl_demo"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// The query yields one count value even when nothing matches; DbHelperSQL.Exists turns
			// that value into the bool.
			strSql.Append("select count(1) from tbl_demo");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblDemo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_demo ");
			strSql.Append("(taskid, userid, createtime, status10, ");
			strSql.Append("status20, status2, status0, isdeals) ");
			strSql.Append("values ");
			strSql.Append("(@taskid, @userid, getdate(), @status10, ");
			// isdeals is always inserted as 0 and createtime as the server time; neither comes
			// from the model.
			strSql.Append("@status20, @status2, @status0, 0) ");            
            // The leading semicolon separates the insert from the identity query within the same
            // batch.
            strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@status10", SqlDbType.Text),
					new SqlParameter("@status20", SqlDbType.Text),
					new SqlParameter("@status2", SqlDbType.Text),
					new SqlParameter("@status0", SqlDbType.Text)};

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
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
		public int Update(Model.TblDemo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_demo set ");
			strSql.Append("taskid=@taskid, userid=@userid, status10=@status10, ");
			// updatetime is stamped from the server clock on every update, and the row is matched
			// by @id alone.
			strSql.Append("status20=@status20, status2=@status2, status0=@status0, isdeals=@isdeals, updatetime=getdate() ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@status10", SqlDbType.Text),
					new SqlParameter("@status20", SqlDbType.Text),
					new SqlParameter("@status2", SqlDbType.Text),
					new SqlParameter("@status0", SqlDbType.Text),
                    new SqlParameter("@isdeals", SqlDbType.Int, 4)};

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_demo ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblDemo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from tbl_demo with(nolock) where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			Model.TblDemo model=new Model.TblDemo();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Query must return a DataSet that has at least one table; an empty result maps to
			// null rather than to an empty model, so callers must check for null.
			if(ds.Tables[0].Rows.Count>0)
			{
                return DataTablesHelper.getTblDemos(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblDemo GetUModel()
        {

            StringBuilder strSql = new StringBuilder();
            // With no where or order by, SQL Server does not fix which row top 1 returns.
            strSql.Append("select  top 1 * from tbl_demo with(NOLOCK) ");

            Model.TblDemo model = new Model.TblDemo();
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblDemos(ds.Tables[0].Rows[0]);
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
			strSql.Append("select top 5 * ");
			strSql.Append(" FROM tbl_demo with(nolock) ");
			// strWhere must not be null because Trim is called on it; a blank or empty string
			// lists the first five rows without a filter.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}


        /// <summary>
        /// 获取白名单收录数据(配置的条数值)
        /// </summary>
        /// <returns></returns>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();
            // today is the application clock's date in yyyy-MM-dd format, so the AddTime bound
            // starts at the app server's local midnight, while WeekIndex is computed from the
            // database clock.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
            // WeekIndex is matched against day-of-year divided by 7, or that value plus 1, using
            // integer division; for example, day 45 gives 6 or 7.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            strSql.Append(" and AddTime>='"+today+" 00:00:00' and InterfaceID<>0");
            // Groups rows by user and mobile and keeps only the pairs with at least startNum rows
            // since midnight whose InterfaceID is non-zero.
            strSql.Append(" group by UserID,Mobile having count(*)>=@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.Int)};
            parameters[0].Value = startNum;
            return DbHelperSQL.Query(strSql.ToString(), parameters);

        }

		/// <summary>
		/// 获得前几行数据
		/// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less omits the top clause and returns every matching row; filedOrder
			// must be supplied because order by is always appended.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_demo with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder );
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId ,string SelectOrder,out int  recordcount)
		{
			// The parameter order pairs with the index assignments below. PageIndex feeds
			// @intPageNo and PageSize feeds @intPageSize, so the two reach the procedure in the
			// reverse of this method's argument order.
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere",SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId",SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder",SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo",SqlDbType.Int),
					new SqlParameter("@intPageSize",SqlDbType.Int),
					new SqlParameter("@RecordCount",SqlDbType.Int)};
			parameters[0].Value =TableList;
			parameters[1].Value =TableName;
			parameters[2].Value =strWhere;			
			parameters[3].Value =SelectOrderId;
			parameters[4].Value =SelectOrder;
			parameters[5].Value =PageIndex;
			parameters[6].Value =PageSize;
			// @RecordCount is marked as output so the procedure can report the total, which
			// RunProcedure hands back through recordcount.
			parameters[7].Direction=ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset",parameters,TableName,out recordcount);
		}

        
        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_demo with(nolock) ");
            // As in GetList, strWhere must be non-null; a blank value selects userid from every
            // row.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
