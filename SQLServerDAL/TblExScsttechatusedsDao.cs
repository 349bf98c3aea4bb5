using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TblExScsttechatusedsDao
    /// </summary>
    public class TblExScsttechatusedsDao
    {
        /// <summary>
        /// The class has no fields, so every call builds its own SQL text and parameters and no
        /// state carries over between calls.
        /// </summary>
        public TblExScsttechatusedsDao()
        { }
      
        /// <summary>
        /// 获取最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Hands the id column and table name to DbHelperSQL.GetMaxID; that helper decides how
            // the maximum is computed and what comes back for an empty table.
            return DbHelperSQL.GetMaxID("id", "tbl_ex_scsttechatuseds");
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) gives the number of rows whose id matches the argument, and
            // DbHelperSQL.Exists turns that count into the bool returned here.
            strSql.Append("select count(1) from tbl_ex_scsttechatuseds");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.TblExScsttechatuseds model)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("insert into tbl_ex_scsttechatuseds ");
            // The column list leaves out id because the database assigns it; the SCOPE_IDENTITY
            // select below reads back the assigned value.
            strSql.Append("(sttype, stname, styears, stnos, ");
            strSql.Append("stteacher, stchats, stallmoneys, stunits, stclass, ");
            strSql.Append("stremains, stusedclass, stleftclass, stsendclass, stleftmoneys, ");
            strSql.Append("stallusedclass, stterates, sttemoneys, stchatsrates, stchatsmoneys, ");
            strSql.Append("stschools, stsigntime, descs, userid) ");            
            strSql.Append("values ");
            // The VALUES list must keep the same order as the column list above, and each
            // placeholder name must match a parameter in the array below.
            strSql.Append("(@sttype, @stname, @styears, @stnos, ");
            strSql.Append("@stteacher, @stchats, @stallmoneys, @stunits, @stclass, ");
            strSql.Append("@stremains, @stusedclass, @stleftclass, @stsendclass, @stleftmoneys, ");
            strSql.Append("@stallusedclass, @stterates, @sttemoneys, @stchatsrates, @stchatsmoneys, ");
            strSql.Append("@stschools, @stsigntime, @descs, @userid); ");
            // This select runs in the same batch as the insert, so SCOPE_IDENTITY returns the
            // identity created by this insert in this scope, not one made by another session or a
            // trigger.
            strSql.Append("select SCOPE_IDENTITY() as id");
            // Every text column is sent as VarChar of length 1024, and only userid is an Int. The
            // order of this array fixes the indexes used in the assignments below.
            SqlParameter[] parameters = {
					new SqlParameter("@sttype", SqlDbType.VarChar,1024),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
					new SqlParameter("@stchats", SqlDbType.VarChar,1024),
					new SqlParameter("@stallmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stunits", SqlDbType.VarChar,1024),
					new SqlParameter("@stclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@stusedclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stleftclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stsendclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stleftmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stallusedclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stterates", SqlDbType.VarChar,1024),
					new SqlParameter("@sttemoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stchatsrates", SqlDbType.VarChar,1024),
					new SqlParameter("@stchatsmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4)};
            // Indexes 0 to 22 follow the array above one to one, so adding a parameter in the
            // middle shifts every later index.
            parameters[0].Value = model.sttype;
            parameters[1].Value = model.stname;
            parameters[2].Value = model.styears;
            parameters[3].Value = model.stnos;
            parameters[4].Value = model.stteacher;
            parameters[5].Value = model.stchats;
            parameters[6].Value = model.stallmoneys;
            parameters[7].Value = model.stunits;
            parameters[8].Value = model.stclass;
            parameters[9].Value = model.stremains;
            parameters[10].Value = model.stusedclass;
            parameters[11].Value = model.stleftclass;
            parameters[12].Value = model.stsendclass;
            parameters[13].Value = model.stleftmoneys;
            parameters[14].Value = model.stallusedclass;
            parameters[15].Value = model.stterates;
            parameters[16].Value = model.sttemoneys;
            parameters[17].Value = model.stchatsrates;
            parameters[18].Value = model.stchatsmoneys;
            parameters[19].Value = model.stschools;
            parameters[20].Value = model.stsigntime;
            parameters[21].Value = model.descs;
            parameters[22].Value = model.userid;

			// The batch's only result set is the id selected by SCOPE_IDENTITY, and that scalar
			// comes back as obj.
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			// A null result is reported as 0, so callers can test for 0 when no id was returned.
			if (obj == null)
			{
				return 0;
			}
			else
			{
				// SCOPE_IDENTITY yields numeric(38,0), which reaches .NET as a decimal;
				// Convert.ToInt32 narrows it, so 42m becomes 42.
				return Convert.ToInt32(obj);
			}
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(TblExScsttechatuseds model)
        {
            StringBuilder strSql = new StringBuilder();
            // Every data column except id and userid is rewritten, so the userid stored by Add is
            // never changed by this method.
            strSql.Append("update tbl_ex_scsttechatuseds set ");
            strSql.Append("sttype=@sttype, ");
            strSql.Append("stname=@stname, ");
            strSql.Append("styears=@styears, ");
            strSql.Append("stnos=@stnos, ");
            strSql.Append("stteacher=@stteacher, ");
            strSql.Append("stchats=@stchats, ");
            strSql.Append("stallmoneys=@stallmoneys, ");
            strSql.Append("stunits=@stunits, ");
            strSql.Append("stclass=@stclass, ");
            strSql.Append("stremains=@stremains, ");
            strSql.Append("stusedclass=@stusedclass, ");
            strSql.Append("stleftclass=@stleftclass, ");
            strSql.Append("stsendclass=@stsendclass, ");
            strSql.Append("stleftmoneys=@stleftmoneys, ");
            strSql.Append("stallusedclass=@stallusedclass, ");
            strSql.Append("stterates=@stterates, ");
            strSql.Append("sttemoneys=@sttemoneys, ");
            strSql.Append("stchatsrates=@stchatsrates, ");
            strSql.Append("stchatsmoneys=@stchatsmoneys, ");
            strSql.Append("stschools=@stschools, ");
            strSql.Append("stsigntime=@stsigntime, ");
            strSql.Append("descs=@descs ");
            // Only the row whose id equals model.id is updated; if no row has that id, the
            // statement changes nothing.
            strSql.Append("where id=@id ");
            // @id comes first here, unlike in Add, so each column's index in the assignments below
            // is one higher than in Add.
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@sttype", SqlDbType.VarChar,1024),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
					new SqlParameter("@stchats", SqlDbType.VarChar,1024),
					new SqlParameter("@stallmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stunits", SqlDbType.VarChar,1024),
					new SqlParameter("@stclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stremains", SqlDbType.VarChar,1024),
					new SqlParameter("@stusedclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stleftclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stsendclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stleftmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stallusedclass", SqlDbType.VarChar,1024),
					new SqlParameter("@stterates", SqlDbType.VarChar,1024),
					new SqlParameter("@sttemoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stchatsrates", SqlDbType.VarChar,1024),
					new SqlParameter("@stchatsmoneys", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024)};
            parameters[0].Value = model.id;
            parameters[1].Value = model.sttype;
            parameters[2].Value = model.stname;
            parameters[3].Value = model.styears;
            parameters[4].Value = model.stnos;
            parameters[5].Value = model.stteacher;
            parameters[6].Value = model.stchats;
            parameters[7].Value = model.stallmoneys;
            parameters[8].Value = model.stunits;
            parameters[9].Value = model.stclass;
            parameters[10].Value = model.stremains;
            parameters[11].Value = model.stusedclass;
            parameters[12].Value = model.stleftclass;
            parameters[13].Value = model.stsendclass;
            parameters[14].Value = model.stleftmoneys;
            parameters[15].Value = model.stallusedclass;
            parameters[16].Value = model.stterates;
            parameters[17].Value = model.sttemoneys;
            parameters[18].Value = model.stchatsrates;
            parameters[19].Value = model.stchatsmoneys;
            parameters[20].Value = model.stschools;
            parameters[21].Value = model.stsigntime;
            parameters[22].Value = model.descs;

            // The int from ExecuteSql is returned to the caller unchanged.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {			
            StringBuilder strSql=new StringBuilder();
            // Removes the rows whose id matches; an id with no row is not an error, the statement
            // simply affects nothing.
            strSql.Append("delete from tbl_ex_scsttechatuseds ");
            strSql.Append(" where id=@id ");
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
            parameters[0].Value = id;

            return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblExScsttechatuseds GetModel(int id)
        {			
            StringBuilder strSql=new StringBuilder();
            // top 1 yields at most one row. with(nolock) reads without taking shared locks, so the
            // row may show changes other transactions have not yet committed.
            strSql.Append("select  top 1 * from tbl_ex_scsttechatuseds with(nolock) where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;
			
			TblExScsttechatuseds model = new TblExScsttechatuseds();
			DataSet ds = DbHelperSQL.Query(strSql.ToString(),parameters);
			// Only the first table of the DataSet is checked; an empty table means no row has this
			// id.
			if(ds.Tables[0].Rows.Count>0)
			{
				// The first row is turned into a model by
				// DataTablesHelper.getTblExScsttechatusedss.
				return DataTablesHelper.getTblExScsttechatusedss(ds.Tables[0].Rows[0]);
			}
			else
			{
				// Callers must handle null for an id that is not found.
				return null;
			}
        }

        /// <summary>
        /// 获得一个对象实体
        /// </summary>
        public Model.TblExScsttechatuseds GetUModel()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no where or order by, so the database chooses which row comes back; the
            // method yields that row, or null when the table is empty.
            strSql.Append("select  top 1 * from tbl_ex_scsttechatuseds with(NOLOCK) ");
            TblExScsttechatuseds model = new TblExScsttechatuseds();
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblExScsttechatusedss(ds.Tables[0].Rows[0]);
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
            // Passes an empty sort string, which the overload below skips.
            return GetList(strWhere, "");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere,string orderby)
        {
            StringBuilder strSql=new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM tbl_ex_scsttechatuseds with(nolock) ");
            // strWhere must not be null, since Trim is called on it; an empty or whitespace-only
            // string means no filter.
            if (strWhere.Trim() != "")
            {
                // The text is appended after " where " exactly as given, so it must be a complete
                // SQL condition such as "userid=5".
                strSql.Append(" where " + strWhere);
            }
            if (!string.IsNullOrEmpty(orderby))
            {
                // The sort text is appended with no keyword or space in front, so the argument
                // must carry both, e.g. " order by id desc".
                strSql.Append(orderby);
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
            // A Top of 0 or less leaves out the TOP clause and returns every matching row; Top=10
            // produces "select  top 10 * ...".
            if(Top>0)
            {
                strSql.Append(" top "+Top.ToString());
            }
            strSql.Append(" * ");
            strSql.Append(" FROM tbl_ex_scsttechatuseds with(nolock) ");
            if(strWhere.Trim()!="")
            {
                strSql.Append(" where "+strWhere);
            }
            // The order by keyword is always written, so filedOrder must be a non-empty sort
            // expression such as "id desc".
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得白名单黑名单记录
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();            
            // Today's date in yyyy-MM-dd form is written into the SQL text, so the AddTime filter
            // starts at midnight of the application server's current day.
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
            // datepart(dy, getdate()) is the day of the year on the database server, and integer
            // division by 7 turns it into a week number. For day 45, 45/7 is 6, so rows with
            // WeekIndex 6 or 7 pass.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            strSql.Append(" and AddTime>='");
            strSql.Append(today);
            // Rows are grouped by UserID and Mobile, and the having clause keeps only pairs logged
            // at least @startNum times. InterfaceID<>0 leaves out rows whose interface id is 0.
            strSql.Append(" 00:00:00' and InterfaceID<>0 group by UserID,Mobile having count(*)>=@startNum");
            SqlParameter[] parameters = {
					new SqlParameter("@startNum", SqlDbType.VarChar,50)			};
            // A null startNum is sent as DBNull. Any comparison with NULL is unknown, so the
            // having clause then keeps no groups and the result is empty.
            parameters[0].Value = (object)startNum ?? DBNull.Value;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            // These names, types and sizes must match the parameters that the stored procedure
            // getdataset declares.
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
            // RecordCount is marked as output so the procedure can write the total row count into
            // it; the recordcount argument is set by RunProcedure.
            parameters[7].Direction = ParameterDirection.Output;

            // The page number and page size are passed as given. TableName goes to RunProcedure
            // alongside the parameter array.
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the userid column is selected, so the DataSet holds one column with one row per
            // match.
            strSql.Append("select userid ");
            strSql.Append(" FROM tbl_ex_scsttechatuseds with(nolock) ");
            // As in GetList, strWhere must not be null and is appended verbatim as the where
            // condition.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
    }
}
