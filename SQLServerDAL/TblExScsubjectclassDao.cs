/*
 * Reads and writes rows of tbl_ex_scsubjectclass through the static DbHelperSQL helper, and one
 * method reads tbl_sms_log. Each method builds its SQL text in a StringBuilder, binds values to
 * SqlParameter arrays by position, and hands both to a helper call that runs the command or the
 * stored procedure "getdataset". Single rows are turned into model objects by
 * DataTablesHelper.getTblExScsubjectclasss, and lists come back as raw DataSets. The class keeps
 * no fields, so the methods share no state and can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:TblExScsubjectclass
	/// </summary>
	public class TblExScsubjectclassDao
	{
		/// <summary>
		/// Holds no state, so any instance behaves the same as any other.
		/// </summary>
		public TblExScsubjectclassDao()
		{}
		
		/// <summary>
		/// 获取最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The column and table names are passed as plain strings, and DbHelperSQL decides what
		// comes back when the table is empty.
		return DbHelperSQL.GetMaxID("id", "tbl_ex_scsubjectclass"); 
		}
		
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// count(1) yields a single number for the given id, and DbHelperSQL.Exists turns it
			// into the returned bool.
			strSql.Append("select count(1) from tbl_ex_scsubjectclass");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblExScsubjectclass model)
		{
			StringBuilder strSql=new StringBuilder();
			// id is left out of the column list, so the database supplies it, and userid is
			// written only here because Update never changes it.
			strSql.Append("insert into tbl_ex_scsubjectclass ");
			strSql.Append("(stname, styears, stsubject, stteacher, ");
            strSql.Append("stweeks, stdays, stdaystime, stdayslong, stheadmaster, ");
			strSql.Append("userid, descs, stnos, stnremains, stschools, stsigntime) ");
			strSql.Append("values ");
			strSql.Append("(@stname, @styears, @stsubject, @stteacher, ");
            strSql.Append("@stweeks, @stdays, @stdaystime, @stdayslong, @stheadmaster, ");
            strSql.Append("@userid, @descs, @stnos, @stnremains, @stschools, @stsigntime); ");
		    // Running SCOPE_IDENTITY in the same batch as the insert returns the id made by this
		    // insert, not one made by a trigger or another session.
		    strSql.Append("select SCOPE_IDENTITY() as id");
			// The order of this array fixes the indexes used below; userid at index 9 is the only
			// Int here, and adding a column means shifting every later index.
			SqlParameter[] parameters = {
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stsubject", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
                    new SqlParameter("@stweeks", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdays", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdaystime", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdayslong", SqlDbType.VarChar,1024),
                    new SqlParameter("@stheadmaster", SqlDbType.VarChar,1024),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stnremains", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.stname;
			parameters[1].Value = model.styears;
			parameters[2].Value = model.stsubject;
			parameters[3].Value = model.stteacher;
            parameters[4].Value = model.stweeks;
            parameters[5].Value = model.stdays;
            parameters[6].Value = model.stdaystime;
            parameters[7].Value = model.stdayslong;
            parameters[8].Value = model.stheadmaster;
			parameters[9].Value = model.userid;
			parameters[10].Value = model.descs;
			parameters[11].Value = model.stnos;
			parameters[12].Value = model.stnremains;
			parameters[13].Value = model.stschools;
			parameters[14].Value = model.stsigntime;

			    // A null result becomes 0, so callers can treat 0 as "no id returned"; otherwise
			    // the numeric identity, for example 42, is converted to the int 42.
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
		public int Update(Model.TblExScsubjectclass model)
		{
			StringBuilder strSql=new StringBuilder();
			// Every column except id and userid is overwritten from the model, so fields left null
			// in the model are written as they are and do not keep their old values.
			strSql.Append("update tbl_ex_scsubjectclass set ");
			strSql.Append("stname=@stname, ");
			strSql.Append("styears=@styears, ");
			strSql.Append("stsubject=@stsubject, ");
            strSql.Append("stteacher=@stteacher, ");
            strSql.Append("stweeks=@stweeks, ");
            strSql.Append("stdays=@stdays, ");
            strSql.Append("stdaystime=@stdaystime, ");
            strSql.Append("stdayslong=@stdayslong, ");
            strSql.Append("stheadmaster=@stheadmaster, ");
			strSql.Append("descs=@descs, ");
			strSql.Append("stnos=@stnos, ");
			strSql.Append("stnremains=@stnremains, ");
			strSql.Append("stschools=@stschools, ");
			strSql.Append("stsigntime=@stsigntime ");
			strSql.Append("where id=@id ");
			// @id sits at index 0 here, so each other field's index is one higher than in Add.
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@stname", SqlDbType.VarChar,1024),
					new SqlParameter("@styears", SqlDbType.VarChar,1024),
					new SqlParameter("@stsubject", SqlDbType.VarChar,1024),
					new SqlParameter("@stteacher", SqlDbType.VarChar,1024),
                    new SqlParameter("@stweeks", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdays", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdaystime", SqlDbType.VarChar,1024),
                    new SqlParameter("@stdayslong", SqlDbType.VarChar,1024),
                    new SqlParameter("@stheadmaster", SqlDbType.VarChar,1024),
					new SqlParameter("@descs", SqlDbType.VarChar,1024),
					new SqlParameter("@stnos", SqlDbType.VarChar,1024),
					new SqlParameter("@stnremains", SqlDbType.VarChar,1024),
					new SqlParameter("@stschools", SqlDbType.VarChar,1024),
					new SqlParameter("@stsigntime", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.id;
			parameters[1].Value = model.stname;
			parameters[2].Value = model.styears;
			parameters[3].Value = model.stsubject;
			parameters[4].Value = model.stteacher;
            parameters[5].Value = model.stweeks;
            parameters[6].Value = model.stdays;
            parameters[7].Value = model.stdaystime;
            parameters[8].Value = model.stdayslong;
            parameters[9].Value = model.stheadmaster;
			parameters[10].Value = model.descs;
			parameters[11].Value = model.stnos;
			parameters[12].Value = model.stnremains;
			parameters[13].Value = model.stschools;
			parameters[14].Value = model.stsigntime;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// Removes the row that matches id, and the helper's result is returned unchanged.
			strSql.Append("delete from tbl_ex_scsubjectclass ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblExScsubjectclass GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
            // top 1 with nolock reads one row by id without waiting on locks, so it can see
            // uncommitted changes.
            strSql.Append("select  top 1 * from tbl_ex_scsubjectclass with(nolock) where id=@id");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

            Model.TblExScsubjectclass model = new Model.TblExScsubjectclass();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Only the first row is mapped, and a missing id gives null, so callers must check for
			// null before using the result.
			if(ds.Tables[0].Rows.Count>0)
			{
                return DataTablesHelper.getTblExScsubjectclasss(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblExScsubjectclass GetUModel()
		{
			
			StringBuilder strSql=new StringBuilder();
			// With no where or order by clause, which row comes back is left to the server.
			strSql.Append("select  top 1 * from tbl_ex_scsubjectclass with(NOLOCK) ");

            Model.TblExScsubjectclass model = new Model.TblExScsubjectclass();
            DataSet ds = DbHelperSQL.Query(strSql.ToString());
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblExScsubjectclasss(ds.Tables[0].Rows[0]);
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
			// Caps the result at five rows with no ordering, so which five is not fixed.
			strSql.Append("select top 5 * ");
            strSql.Append(" FROM tbl_ex_scsubjectclass with(nolock) ");
			// strWhere is appended as raw SQL text, so it must be a complete condition; an empty
			// or all-space string skips the where clause, and a null throws on Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        public DataSet GetCollectWhiteList(string startNum)
        {
            StringBuilder strSql = new StringBuilder();

            // Today's date is put into the SQL as a literal with " 00:00:00", so only log rows
            // added from midnight of the local date count.
            string today = System.DateTime.Now.ToString("yyyy-MM-dd");

            strSql.Append("select Mobile,UserID from tbl_sms_log with(nolock) where 1=1");
            // The week number is the day of year divided by 7 with the remainder dropped, for
            // example day 20 gives 2, so WeekIndex 2 or 3 matches.
            strSql.Append(" and WeekIndex IN (datepart(dy,getdate())/7,datepart(dy,getdate())/7+1)");
            strSql.Append(" and AddTime>='" + today+" 00:00:00'");
            // Rows with InterfaceID 0 are excluded, and each UserID and Mobile pair is kept only
            // when it has at least startNum rows; startNum is a string bound to an Int parameter,
            // so it must hold integer text.
            strSql.Append(" and InterfaceID<>0 group by UserID,Mobile having count(*)>=@startNum");
            SqlParameter[] parameters = {
                    new SqlParameter("@startNum", SqlDbType.Int,4)			};
            parameters[0].Value = startNum;
            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less leaves out the top clause and returns every matching row.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
            strSql.Append(" FROM tbl_ex_scsubjectclass with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// filedOrder is always appended after "order by", so it must be a non-empty column
			// list.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

        public DataSet GetModelGroupList(string strWhere, string groups)
        {
            StringBuilder strSql = new StringBuilder();
            // stdayslong is stored as text and cast to float per row before summing, so rows
            // ("1.5", "2") with the same stname and stheadmaster give one row with 3.5, and any
            // non-numeric text in the matched rows makes the query fail.
            strSql.Append("select stname, stheadmaster, SUM(cast(stdayslong as float)) as stdayslong ");
            strSql.Append("FROM tbl_ex_scsubjectclass with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by stname, stheadmaster ");
            strSql.Append("order by stname, stheadmaster ");
            return DbHelperSQL.Query(strSql.ToString());
        }

        public DataSet GetModelTeGroupList(string strWhere, string groups)
        {
            StringBuilder strSql = new StringBuilder();
            // Totals hours per teacher, subject, name and year; ordering is only by stteacher, so
            // the order of groups for one teacher is not fixed.
            strSql.Append("select stteacher, stsubject, stname, styears, SUM(cast(stdayslong as float)) as stdayslong ");
            strSql.Append("FROM tbl_ex_scsubjectclass with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by stteacher, stsubject, stname, styears ");
            strSql.Append("order by stteacher ");
            return DbHelperSQL.Query(strSql.ToString());
        }

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder, out int recordcount)
		{
		    // The sizes here cap what the procedure receives: TableList at 500, TableName at 50,
		    // the where text at 4000 and SelectOrder at 200 characters.
		    SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500 ),
					new SqlParameter("@TableName", SqlDbType.VarChar, 50 ),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000 ),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20 ),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200 ),
					new SqlParameter("@intPageNo", SqlDbType.Int,0 ),
					new SqlParameter("@intPageSize", SqlDbType.Int,0 ),
					new SqlParameter("@RecordCount", SqlDbType.Int,0 ) 
                                            };
		    parameters[0].Value = TableList;
		    parameters[1].Value = TableName;
		    parameters[2].Value = strWhere;
		    parameters[3].Value = SelectOrderId;
		    parameters[4].Value = SelectOrder;
		    // PageIndex is bound to @intPageNo and PageSize to @intPageSize, so argument order in
		    // the call differs from parameter order here.
		    parameters[5].Value = PageIndex;
		    parameters[6].Value = PageSize;
		    // Only @RecordCount is an output parameter, and RunProcedure passes the total back
		    // through recordcount; TableName also goes to RunProcedure besides the procedure.
		    parameters[7].Direction = ParameterDirection.Output;
		    return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}

		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// Returns one userid per matching row with no distinct, so a user appearing in several
			// rows is repeated.
			strSql.Append("select userid ");
            strSql.Append(" FROM tbl_ex_scsubjectclass with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

	}
}
