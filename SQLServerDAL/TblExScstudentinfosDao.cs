/*
 * Reads and writes rows of tbl_ex_scstudentinfos through Common.DbHelperSQL, and each method
 * builds and runs its own command with no state kept between calls. The single-row methods bind
 * the id and field values as typed SqlParameters. The list methods append caller-supplied where
 * and order text straight into the SQL. Rows that are read back become Model.TblExScstudentinfos
 * objects through DataTablesHelper. One method queries tbl_sms_log instead, and the paging method
 * hands its work to the getdataset stored procedure.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	public class TblExScstudentinfosDao
	{
		public TblExScstudentinfosDao()
		{}
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
		{
		return Common.DbHelperSQL.GetMaxID("id", "tbl_ex_scstudentinfos"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_ex_scstudentinfos");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The count(1) query gives the number of rows with this id, and DbHelperSQL.Exists
			// turns that result into the bool.
			return Common.DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScstudentinfos model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_ex_scstudentinfos ");
			strSql.Append("(stname, styears, stnos, stremains, ");
			strSql.Append("descs, userid) ");
			strSql.Append("values ");
			strSql.Append("(@stname, @styears, @stnos, @stremains, ");
			strSql.Append("@descs, @userid); ");
            // The identity select runs in the same batch as the insert, so SCOPE_IDENTITY gives
            // the id generated by this insert, and GetSingle reads it as the first value of the
            // result.
            strSql.Append("select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
			parameters[0].Value = model.stname;
			parameters[1].Value = model.styears;
			parameters[2].Value = model.stnos;
			parameters[3].Value = model.stremains;
			parameters[4].Value = model.descs;
            parameters[5].Value = model.userid;

            object obj = Common.DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // When GetSingle gives null, 0 is returned in place of an id.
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
		public int Update(Model.TblExScstudentinfos model)
		{
			// userid is not in the set list, so an update keeps the userid written by Add, and the
			// row is matched on model.id.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_ex_scstudentinfos set ");
			strSql.Append("stname=@stname, ");
			strSql.Append("styears=@styears, ");
			strSql.Append("stnos=@stnos, ");
			strSql.Append("stremains=@stremains, ");
			strSql.Append("descs=@descs ");
			strSql.Append("where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024)};
			// Parameters are matched by name, so @id can come first here even though it appears
			// last in the SQL.
			parameters[0].Value = model.id;
			parameters[1].Value = model.stname;
			parameters[2].Value = model.styears;
			parameters[3].Value = model.stnos;
			parameters[4].Value = model.stremains;
			parameters[5].Value = model.descs;

			return Common.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_ex_scstudentinfos ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return Common.DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
    
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblExScstudentinfos GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// with(nolock) reads without waiting on locks, so the row returned may hold changes
			// that are not yet committed.
			strSql.Append("select  top 1 * from tbl_ex_scstudentinfos with(nolock) where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			DataSet ds=Common.DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
                return DataTablesHelper.getTblExScstudentinfoss(ds.Tables[0].Rows[0]);
			}
			else
			{
				// null means no row has this id.
				return null;
			}
		}
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExScstudentinfos GetUModel()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no where or order by, so the row returned is whichever one the server reads
            // first, not a particular id.
            strSql.Append("select  top 1 * from tbl_ex_scstudentinfos with(NOLOCK) ");
            DataSet ds = Common.DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblExScstudentinfoss(ds.Tables[0].Rows[0]);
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
            // This overload caps the result at 5 rows. A blank or whitespace-only strWhere leaves
            // out the where clause, and a null strWhere throws on Trim.
            strSql.Append("select top 5 * ");
			strSql.Append(" FROM tbl_ex_scstudentinfos with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return Common.DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        ///  获取短信白名单数据
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder str = new StringBuilder();
            // day is the local date as yyyy-MM-dd, so the AddTime filter starts at midnight of the
            // current day.
            string day = DateTime.Now.ToString("yyyy-MM-dd");

            str.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1" );
            // datepart(dy, ...) is the day of the year and /7 is integer division, so on day 20
            // the filter keeps WeekIndex 2 or 3 (20/7 = 2).
            str.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)" );
            // Rows are grouped per UserID and Mobile pair. Only pairs with at least startNum
            // matching log rows, each added today with a nonzero InterfaceID, are returned.
            str.Append(" and AddTime>='"+ day + " 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.Int)			};
            // startNum arrives as a string but is bound to an Int parameter, so it has to hold an
            // integer for the query to run.
            parameters[0].Value = startNum;
            return Common.DbHelperSQL.Query(str.ToString(), parameters);
        } 


        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less leaves out the top clause, and every matching row is returned.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_ex_scstudentinfos with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// order by is always appended, so filedOrder must name at least one column or the SQL
			// is invalid.
			strSql.Append(" order by " + filedOrder);
			return Common.DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder,out int recordcount)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount",SqlDbType.Int)
					};
			parameters[0].Value = TableList;
			parameters[1].Value = TableName;
			parameters[2].Value = strWhere;
			parameters[3].Value = SelectOrderId;
			parameters[4].Value = SelectOrder;
			// PageIndex goes to @intPageNo and PageSize to @intPageSize, which is the reverse of
			// the method's argument order.
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize; 
			// @RecordCount is the only output parameter, so the procedure can write a value into
			// it, and RunProcedure sets recordcount as its out argument.
			parameters[7].Direction = ParameterDirection.Output;  

			return Common.DbHelperSQL.RunProcedure("getdataset",parameters,TableName,out recordcount);
		}

        
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
            // Only the userid column is selected, one row per matching record, so a userid with
            // several records appears several times.
            strSql.Append("select userid ");
			strSql.Append(" FROM tbl_ex_scstudentinfos with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return Common.DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
