/*
 * Reads and writes rows of tbl_mms_sub_task through the shared DbHelperSQL helper, and runs
 * several read-only reports over database views. Single-row operations bind the key and column
 * values as typed SqlParameters. The list and report methods instead append caller-supplied WHERE
 * and ORDER BY text directly to the statement. Add returns the new identity, GetModel maps one
 * view row back onto a Model.mmstask, and the paged GetList leaves paging and counting to the
 * getdataset stored procedure. The class holds no fields, so each call is independent of every
 * other.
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
	/// 数据访问类:MMSTaskDao
	/// </summary>
	public class MMSTaskDao
	{
		public MMSTaskDao()
		{}
      
		 
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int SubTaskID)
		{
			// Builds a count query for the key and hands it, with the bound SubTaskID, to
			// DbHelperSQL.Exists, which produces the bool.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_mms_sub_task");
			strSql.Append(" where SubTaskID=@SubTaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@SubTaskID", SqlDbType.Int,4)			};
			parameters[0].Value = SubTaskID;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.mmstask model)
		{
            // The insert and a SELECT of SCOPE_IDENTITY() run as one batch, so the value read back
            // is the SubTaskID generated by this insert and not one from another session.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_mms_sub_task(");
            strSql.Append("TaskID,MMFilePath,NoFilePath,TotalCount,InterfaceId,Priority,UserId,MMFileRelativePath,NoFileRelativePath,TaskName,AtTime, ");
            strSql.Append("Mobiles) ");
            strSql.Append(" values (");
            strSql.Append("@TaskID,@MMFilePath,@NoFilePath,@TotalCount,@InterfaceId,@Priority,@UserId,@MMFileRelativePath,@NoFileRelativePath,@TaskName,@AtTime, ");
            strSql.Append("@Mobiles) ");
            strSql.Append(";select SCOPE_IDENTITY() as id");
            // Values are assigned below by array position, so the order here must match those
            // indexes; inserting a parameter in the middle would shift every later assignment.
            SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@MMFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@InterfaceId", SqlDbType.Int,4),
					new SqlParameter("@Priority", SqlDbType.NChar,10),
					new SqlParameter("@UserId", SqlDbType.Int,4),
					new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@TaskName", SqlDbType.NVarChar,50),
					new SqlParameter("@AtTime", SqlDbType.DateTime),
					new SqlParameter("@Mobiles", SqlDbType.Text)};
			parameters[0].Value = model.TaskID;
			parameters[1].Value = model.MMFilePath;
			parameters[2].Value = model.NoFilePath;
			parameters[3].Value = model.TotalCount;
			parameters[4].Value = model.InterfaceId;
			parameters[5].Value = model.Priority;
			parameters[6].Value = model.UserId;
			parameters[7].Value = model.MMFileRelativePath;
			parameters[8].Value = model.NoFileRelativePath;
			parameters[9].Value = model.TaskName;
            parameters[10].Value = model.AtTime;
            parameters[11].Value = model.Mobiles;

			// SCOPE_IDENTITY() is typed numeric, not int, so Convert.ToInt32 is used rather than a
			// cast; an identity of 42 comes back as 42.
			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 1;
			}
			else
			{
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.mmstask model)
		{
			// Overwrites the listed columns of the row whose SubTaskID equals model.SubTaskID.
			// AtTime, which Add writes, is not in the SET list, so it keeps its stored value.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_mms_sub_task set ");
			strSql.Append("TaskID=@TaskID,");
			strSql.Append("MMFilePath=@MMFilePath,");
			strSql.Append("NoFilePath=@NoFilePath,");
            strSql.Append("Mobiles=@Mobiles,");
			strSql.Append("TotalCount=@TotalCount,");
			strSql.Append("InterfaceId=@InterfaceId,");
			strSql.Append("Priority=@Priority,");
			strSql.Append("UserId=@UserId,");
			strSql.Append("MMFileRelativePath=@MMFileRelativePath,");
			strSql.Append("NoFileRelativePath=@NoFileRelativePath,");
			strSql.Append("TaskName=@TaskName");
			strSql.Append(" where SubTaskID=@SubTaskID ");
			// Here @SubTaskID comes first and @Mobiles fifth, unlike in Add, so the index
			// assignments below follow this array's order.
			SqlParameter[] parameters = {
					new SqlParameter("@SubTaskID", SqlDbType.Int,4),
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@MMFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@Mobiles", SqlDbType.Text),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@InterfaceId", SqlDbType.Int,4),
					new SqlParameter("@Priority", SqlDbType.NChar,10),
					new SqlParameter("@UserId", SqlDbType.Int,4),
					new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@TaskName", SqlDbType.NVarChar,50)};
			parameters[0].Value = model.SubTaskID;
			parameters[1].Value = model.TaskID;
			parameters[2].Value = model.MMFilePath;
			parameters[3].Value = model.NoFilePath;
			parameters[4].Value = model.Mobiles;
			parameters[5].Value = model.TotalCount;
			parameters[6].Value = model.InterfaceId;
			parameters[7].Value = model.Priority;
			parameters[8].Value = model.UserId;
			parameters[9].Value = model.MMFileRelativePath;
			parameters[10].Value = model.NoFileRelativePath;
			parameters[11].Value = model.TaskName;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 根据条件删除一条数据
		/// </summary>
		public void Delete(int SubTaskID)
		{
			
			// A key with no matching row deletes nothing and raises no SQL error.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_mms_sub_task ");
			strSql.Append(" where SubTaskID=@SubTaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@SubTaskID", SqlDbType.Int,4)			};
			parameters[0].Value = SubTaskID;

			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
       

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public mmstask GetModel(int SubTaskID)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Reads the view rather than the table, because it carries fields that Add and Update
			// never write: Status, CurrentIndex, success, IsLocked, Remark and InterfaceName.
			strSql.Append("select  top 1 * from mmstask_user_interface_view ");
			strSql.Append(" where SubTaskID=@SubTaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@SubTaskID", SqlDbType.Int,4)			};
			parameters[0].Value = SubTaskID;

			Model.mmstask model=new Model.mmstask();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// An empty result returns null, so callers must check for it; otherwise the model is
			// filled field by field from the first row.
			if(ds.Tables[0].Rows.Count>0)
			{
                // A NULL column arrives as DBNull, and its ToString() is empty. Each numeric field
                // is therefore parsed only when the text is non-empty; otherwise it keeps the
                // model's default. A non-numeric value makes int.Parse throw.
                if (ds.Tables[0].Rows[0]["SubTaskID"].ToString() != "")
				{
                    model.SubTaskID = int.Parse(ds.Tables[0].Rows[0]["SubTaskID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["TaskID"].ToString()!="")
				{
					model.TaskID=int.Parse(ds.Tables[0].Rows[0]["TaskID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Status"].ToString()!="")
				{
					model.Status=int.Parse(ds.Tables[0].Rows[0]["Status"].ToString());
				}
				// String columns are copied directly, so a NULL becomes an empty string, not null.
				model.MMFilePath=ds.Tables[0].Rows[0]["MMFilePath"].ToString();
				model.NoFilePath=ds.Tables[0].Rows[0]["NoFilePath"].ToString();
				if(ds.Tables[0].Rows[0]["TotalCount"].ToString()!="")
				{
					model.TotalCount=int.Parse(ds.Tables[0].Rows[0]["TotalCount"].ToString());
				}
				if(ds.Tables[0].Rows[0]["CurrentIndex"].ToString()!="")
				{
					model.CurrentIndex=int.Parse(ds.Tables[0].Rows[0]["CurrentIndex"].ToString());
				}
				if(ds.Tables[0].Rows[0]["InterfaceId"].ToString()!="")
				{
					model.InterfaceId=int.Parse(ds.Tables[0].Rows[0]["InterfaceId"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Priority"].ToString()!="")
				{
					model.Priority=int.Parse(ds.Tables[0].Rows[0]["Priority"].ToString());
				}
				if(ds.Tables[0].Rows[0]["success"].ToString()!="")
				{
					model.success=int.Parse(ds.Tables[0].Rows[0]["success"].ToString());
				}
				if(ds.Tables[0].Rows[0]["UserId"].ToString()!="")
				{
					model.UserId=int.Parse(ds.Tables[0].Rows[0]["UserId"].ToString());
				}
				model.MMFileRelativePath=ds.Tables[0].Rows[0]["MMFileRelativePath"].ToString();
				model.NoFileRelativePath=ds.Tables[0].Rows[0]["NoFileRelativePath"].ToString();
				model.TaskName=ds.Tables[0].Rows[0]["TaskName"].ToString();
				model.IsLocked=ds.Tables[0].Rows[0]["IsLocked"].ToString();
				model.Remark=ds.Tables[0].Rows[0]["Remark"].ToString();
                model.InterfaceName = ds.Tables[0].Rows[0]["InterfaceName"].ToString();
                if (ds.Tables[0].Rows[0]["AtTime"].ToString() != "")
                {
                    // DateTime.Parse reads the value's string form using the current culture.
                    model.AtTime = DateTime.Parse(ds.Tables[0].Rows[0]["AtTime"].ToString());
                }
				return model;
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
			strSql.Append(" FROM tbl_mms_sub_task ");
			// strWhere must not be null, because Trim() is called on it. Blank or whitespace text
			// returns every row; any other text is appended verbatim after WHERE.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
       
        public DataSet GetInterfaceCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Sums TotalCount and success per interface. The filter is placed before GROUP BY, so
            // it restricts source rows and cannot test the sums.
            strSql.Append("SELECT SUM(TotalCount) AS total, SUM(success) AS success, interfaceName,interfaceID FROM interface_mmstask_count_view ");
    			if (strWhere.Trim()!="")
			            {
				strSql.Append(" where "+strWhere);
			}
            strSql.Append(" GROUP BY interfaceName,interfaceID ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        public DataSet GetCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Groups per user. COUNT(taskID) counts only rows with a non-NULL taskID in each
            // group, alongside the summed TotalCount and success.
            strSql.Append("SELECT SUM(TotalCount) AS total, SUM(success) AS success, COUNT(taskID) AS tasknum, realname, company,account,userid FROM count_mmstask_view ");
            if (strWhere.Trim()!="")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" GROUP BY userid, realname, company,account ");
            return DbHelperSQL.Query(strSql.ToString());
        }
        public DataSet GetStatusCountList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike the two reports above, no grouping is applied, so each view row comes back as
            // it is.
            strSql.Append("SELECT success, sendfail, acceptfail,noknow, TaskName, TaskID,CreateTime,Status FROM mms_status_view ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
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
			// A Top of zero or less drops the TOP clause and returns all matching rows. filedOrder
			// is appended as is after ORDER BY, so it must name at least one column or the
			// statement is invalid.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_mms_sub_task ");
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
			// The arguments are passed by name to the getdataset procedure. Only @RecordCount is
			// an output parameter, and RunProcedure returns its value through recordcount.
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
			parameters[7].Direction=ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName,out recordcount);
		}

	}
}
