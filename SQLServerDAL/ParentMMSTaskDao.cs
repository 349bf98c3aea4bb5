/*
 * Reads and writes rows of tbl_mms_task and checks rows of tbl_mms_sub_task, passing every
 * statement to the static DbHelperSQL helper as parameterized text, plain text or a
 * stored-procedure name. The class holds no state, so each method builds its own command, runs it
 * and converts the result before returning. The readers turn each DataRow into a
 * Model.parentmmstask one field at a time, and they skip any numeric or date field whose column
 * text is empty. GetParentModel both selects pending tasks and, after its loop, sends one batch of
 * updates that sets Status and issend to 7, so a task it has returned is not selected by it again.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
using System.Collections.Generic;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:parentmmstask
	/// </summary>
	public class ParentMMSTaskDao
	{
		/// <summary>
		/// The class keeps no fields, so the empty constructor is enough and one instance can serve
		/// any number of calls.
		/// </summary>
		public ParentMMSTaskDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TaskID)
		{
			// The SQL text is fixed, and the id travels only as the @TaskID parameter, so the
			// statement never changes with the input.
			StringBuilder strSql=new StringBuilder();
			// Counts the tbl_mms_task rows with this TaskID; an id with no row, including 0 or a
			// negative value, simply yields a count of zero.
			strSql.Append("select count(1) from tbl_mms_task");
			strSql.Append(" where TaskID=@TaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4)			};
			parameters[0].Value = TaskID;

			// The true or false answer comes entirely from DbHelperSQL.Exists, which is given the
			// count query and its single parameter.
			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.parentmmstask model)
		{
			// Inserts one tbl_mms_task row and returns its new identity; columns not named in the
			// list, such as Status, CreateTime, isread and issend, get whatever the table itself
			// supplies.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_mms_task(");
			strSql.Append("TaskName,NoFilePath,MMFilePath,TotalCount,AtTime,MMFileRelativePath,NoFileRelativePath,MMSSize,UserID,IsAudit,ismms)");
			strSql.Append(" values (");
			strSql.Append("@TaskName,@NoFilePath,@MMFilePath,@TotalCount,@AtTime,@MMFileRelativePath,@NoFileRelativePath,@MMSSize,@UserID,@IsAudit,@ismms)");
            // SCOPE_IDENTITY() is selected in the same batch as the insert, so it gives the
            // identity created by this statement's scope and comes back in the same round trip.
            strSql.Append(";select SCOPE_IDENTITY() as id");
			// The array order must match the index assignments below: index 0 is @TaskName and
			// index 10 is @ismms. TaskName is sized as 50 NVarChar characters and each of the four
			// path parameters as 200 VarChar characters.
			SqlParameter[] parameters = {
					new SqlParameter("@TaskName", SqlDbType.NVarChar,50),
					new SqlParameter("@NoFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@MMFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@AtTime", SqlDbType.DateTime),
					new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@MMSSize", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4),
					new SqlParameter("@IsAudit", SqlDbType.Int,4),
					new SqlParameter("@ismms", SqlDbType.Int,4)};
			// Each model property is copied as it stands into the parameter at the matching index;
			// no value is checked or trimmed here.
			parameters[0].Value = model.TaskName;
			parameters[1].Value = model.NoFilePath;
			parameters[2].Value = model.MMFilePath;
			parameters[3].Value = model.TotalCount;
			parameters[4].Value = model.AtTime;
			parameters[5].Value = model.MMFileRelativePath;
			parameters[6].Value = model.NoFileRelativePath;
			parameters[7].Value = model.MMSSize;
			parameters[8].Value = model.UserID;
			parameters[9].Value = model.IsAudit;
			parameters[10].Value = model.ismms;

            // GetSingle returns the single value of the batch; SCOPE_IDENTITY() produces a numeric
            // value, which Convert.ToInt32 turns into an int, so a new row with identity 42 makes
            // Add return 42.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                // When GetSingle hands back null, Add returns the fixed value 1 instead of an
                // identity read from the database.
                return 1;
            }
            else
            {
                return Convert.ToInt32(obj);
            }
		}

        #region 终止中振发送
        /// <summary>
        /// 终止中振发送
        /// </summary>
        /// <returns></returns>
        public int StopZZMMSTask(int TaskID, int UserID, out int interfaceid)
        {
            // Stops a task through the stored procedure StopZZMMSTask, which takes the task id and
            // user id as inputs and fills @interface as an output.
            SqlParameter[] parameters = { 
					new SqlParameter("@taskid", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
                    new SqlParameter("@interface", SqlDbType.Int)};
            // Parameter order follows the array: @taskid first, then @userid, then the output
            // @interface.
            parameters[0].Value = TaskID;
            parameters[1].Value = UserID;
            // Only @interface is marked Output and its Value is left unset for the procedure to
            // fill; the other two parameters keep the default Input direction.
            parameters[2].Direction = ParameterDirection.Output;
            // Both the int result and interfaceid come from RunProcedureGetReturnInterface; the
            // language requires that helper to assign interfaceid through its out parameter before
            // it returns.
            return DbHelperSQL.RunProcedureGetReturnInterface("StopZZMMSTask", parameters, out interfaceid);
        }
        #endregion


        #region 判断该父任务下是否存在其它没有全部完成的子任务
        /// <summary>
        /// 判断该父任务下是否存在其它没有全部完成的子任务
        /// </summary>
        /// <param name="taskid"></param>
        /// <returns></returns>
        public bool isExistOtherTask(int parenttaskid, int taskid)
        {
            // Looks in tbl_mms_sub_task for rows of one parent whose status and islocked are both
            // 0, leaving out one sub-task. The parameter parenttaskid is matched against the
            // taskid column, and the parameter taskid is matched against subtaskid.
            StringBuilder strSql = new StringBuilder();
            // Both ints are written straight into the text rather than passed as parameters. For
            // example, parenttaskid 12 and taskid 30 give "... where status=0 and islocked=0 and
            // taskid=12 and subtaskid<>30".
            strSql.Append("select * from tbl_mms_sub_task where status=0 and islocked=0 and taskid=" + parenttaskid + " " +
                "and subtaskid<>" + taskid + " ");
            // The array is empty because the text holds no placeholders.
            SqlParameter[] parameters ={};
            // The answer is whatever DbHelperSQL.Exists reports for this select, so the sub-task
            // passed in never counts toward it, even if it is itself still at status 0.
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        #endregion

        /// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.parentmmstask model)
		{
			// Rewrites nine columns of the row whose TaskID equals model.TaskID. IsAudit and
			// ismms, which Add writes, are not part of this statement, so their stored values stay
			// as they are.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_mms_task set ");
			strSql.Append("TaskName=@TaskName,");
			strSql.Append("NoFilePath=@NoFilePath,");
			strSql.Append("MMFilePath=@MMFilePath,");
			strSql.Append("TotalCount=@TotalCount,");
			strSql.Append("AtTime=@AtTime,");
			strSql.Append("MMFileRelativePath=@MMFileRelativePath,");
			strSql.Append("NoFileRelativePath=@NoFileRelativePath,");
			strSql.Append("MMSSize=@MMSSize,");
			strSql.Append("UserID=@UserID");
			strSql.Append(" where TaskID=@TaskID ");
			// Here @TaskID is index 0, so every other parameter sits one place later than in Add;
			// the Value assignments below rely on this order.
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4),
					new SqlParameter("@TaskName", SqlDbType.NVarChar,50),
					new SqlParameter("@NoFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@MMFilePath", SqlDbType.VarChar,200),
					new SqlParameter("@TotalCount", SqlDbType.Int,4),
					new SqlParameter("@AtTime", SqlDbType.DateTime),
					new SqlParameter("@MMFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@NoFileRelativePath", SqlDbType.VarChar,200),
					new SqlParameter("@MMSSize", SqlDbType.Int,4),
					new SqlParameter("@UserID", SqlDbType.Int,4)};
			// model.TaskID only selects the row to change; it is not itself written.
			parameters[0].Value = model.TaskID;
			parameters[1].Value = model.TaskName;
			parameters[2].Value = model.NoFilePath;
			parameters[3].Value = model.MMFilePath;
			parameters[4].Value = model.TotalCount;
			parameters[5].Value = model.AtTime;
			parameters[6].Value = model.MMFileRelativePath;
			parameters[7].Value = model.NoFileRelativePath;
			parameters[8].Value = model.MMSSize;
			parameters[9].Value = model.UserID;

			// Nothing is returned, so whatever ExecuteSql reports, including how many rows
			// matched, is not passed back to the caller.
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int TaskID)
		{		
			StringBuilder strSql=new StringBuilder();
			// This statement names only tbl_mms_task, so it does nothing to rows in
			// tbl_mms_sub_task.
			strSql.Append("delete from tbl_mms_task ");
			strSql.Append(" where TaskID=@TaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4)
			};
			parameters[0].Value = TaskID;

			// As with Update, the helper's result is discarded and the method returns nothing.
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        #region 获取父状态
        /// <summary>
        /// 获取父状态
        /// </summary>
        /// <returns></returns>
        public Model.parentmmstask getParentStatusModel()
        {
            // Returns the tbl_mms_task row with the lowest TaskID whose StatusFilePath is NULL or
            // empty. The row is only read and never updated, so two calls made without changing
            // StatusFilePath return the same task.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select top 1 * from tbl_mms_task where statusfilepath is null or statusfilepath='' order by taskid asc ");
            // The query takes no placeholders, so an empty parameter array is passed.
            SqlParameter[] parameters ={};
            Model.parentmmstask model = new Model.parentmmstask();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            // Only Tables[0] is read. An empty result makes the method return null instead of the
            // empty model created above.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // A database NULL arrives as DBNull, whose ToString() is the empty string. The
                // check therefore leaves the model's default in place for a NULL, instead of
                // letting int.Parse throw on "".
                if (ds.Tables[0].Rows[0]["TaskID"].ToString() != "")
                {
                    model.TaskID = int.Parse(ds.Tables[0].Rows[0]["TaskID"].ToString());
                }
                // String columns are copied without that check, so a NULL here becomes an empty
                // string on the model rather than the property's default.
                model.TaskName = ds.Tables[0].Rows[0]["TaskName"].ToString();
                model.NoFilePath = ds.Tables[0].Rows[0]["NoFilePath"].ToString();
                model.MMFilePath = ds.Tables[0].Rows[0]["MMFilePath"].ToString();
                if (ds.Tables[0].Rows[0]["CreateTime"].ToString() != "")
                {
                    // DateTime.Parse reads back the text that ToString() produced; both steps use
                    // the current culture, so the round trip depends on that culture staying the
                    // same between them.
                    model.CreateTime = DateTime.Parse(ds.Tables[0].Rows[0]["CreateTime"].ToString());
                }
                model.CmMobiles = ds.Tables[0].Rows[0]["CmMobiles"].ToString();
                model.CuMobiles = ds.Tables[0].Rows[0]["CuMobiles"].ToString();
                model.CtMobiles = ds.Tables[0].Rows[0]["CtMobiles"].ToString();
                if (ds.Tables[0].Rows[0]["Status"].ToString() != "")
                {
                    model.Status = int.Parse(ds.Tables[0].Rows[0]["Status"].ToString());
                }
                if (ds.Tables[0].Rows[0]["TotalCount"].ToString() != "")
                {
                    model.TotalCount = int.Parse(ds.Tables[0].Rows[0]["TotalCount"].ToString());
                }
                if (ds.Tables[0].Rows[0]["AtTime"].ToString() != "")
                {
                    model.AtTime = DateTime.Parse(ds.Tables[0].Rows[0]["AtTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Cmnum"].ToString() != "")
                {
                    model.Cmnum = int.Parse(ds.Tables[0].Rows[0]["Cmnum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Cunum"].ToString() != "")
                {
                    model.Cunum = int.Parse(ds.Tables[0].Rows[0]["Cunum"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Ctnum"].ToString() != "")
                {
                    model.Ctnum = int.Parse(ds.Tables[0].Rows[0]["Ctnum"].ToString());
                }
                model.ErrMobiles = ds.Tables[0].Rows[0]["ErrMobiles"].ToString();
                if (ds.Tables[0].Rows[0]["Errnum"].ToString() != "")
                {
                    model.Errnum = int.Parse(ds.Tables[0].Rows[0]["Errnum"].ToString());
                }
                model.DeductMobiles = ds.Tables[0].Rows[0]["DeductMobiles"].ToString();
                if (ds.Tables[0].Rows[0]["DeductNum"].ToString() != "")
                {
                    model.DeductNum = int.Parse(ds.Tables[0].Rows[0]["DeductNum"].ToString());
                }
                model.MMFileRelativePath = ds.Tables[0].Rows[0]["MMFileRelativePath"].ToString();
                model.NoFileRelativePath = ds.Tables[0].Rows[0]["NoFileRelativePath"].ToString();
                if (ds.Tables[0].Rows[0]["MMSSize"].ToString() != "")
                {
                    model.MMSSize = int.Parse(ds.Tables[0].Rows[0]["MMSSize"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Success"].ToString() != "")
                {
                    model.Success = int.Parse(ds.Tables[0].Rows[0]["Success"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ReturnSuccess"].ToString() != "")
                {
                    model.ReturnSuccess = int.Parse(ds.Tables[0].Rows[0]["ReturnSuccess"].ToString());
                }
                if (ds.Tables[0].Rows[0]["ReturnFail"].ToString() != "")
                {
                    model.ReturnFail = int.Parse(ds.Tables[0].Rows[0]["ReturnFail"].ToString());
                }
                if (ds.Tables[0].Rows[0]["NoReturn"].ToString() != "")
                {
                    model.NoReturn = int.Parse(ds.Tables[0].Rows[0]["NoReturn"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsStats"].ToString() != "")
                {
                    model.IsStats = int.Parse(ds.Tables[0].Rows[0]["IsStats"].ToString());
                }
                model.Mobiles = ds.Tables[0].Rows[0]["Mobiles"].ToString();
                if (ds.Tables[0].Rows[0]["Priority"].ToString() != "")
                {
                    model.Priority = int.Parse(ds.Tables[0].Rows[0]["Priority"].ToString());
                }
                // The column is looked up as remark; DataRow lookup by name ignores case when
                // there is no exact match, so this finds a column named Remark.
                model.Remark = ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["IsMakeStatus"].ToString() != "")
                {
                    model.IsMakeStatus = int.Parse(ds.Tables[0].Rows[0]["IsMakeStatus"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsAudit"].ToString() != "")
                {
                    // The IsAudit column is stored in the lowercase isaudit member, not in the
                    // IsAudit member that Add reads. This method does not read the ismms, isread
                    // or issend columns.
                    model.isaudit = int.Parse(ds.Tables[0].Rows[0]["IsAudit"].ToString());
                }
                model.StatusFilePath = ds.Tables[0].Rows[0]["StatusFilePath"].ToString();
                return model;
            }
            else
            {
                // Callers must test for null before using the result.
                return null;
            }

        }
        #endregion

        /// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.parentmmstask GetModel(int TaskID)
		{
			
			// Loads one tbl_mms_task row by TaskID with the same column-to-field mapping as
			// getParentStatusModel; top 1 limits the result to a single row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_mms_task ");
			strSql.Append(" where TaskID=@TaskID ");
			SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4)
			};
			// The id is bound as a parameter, as in Exists and Delete.
			parameters[0].Value = TaskID;

			Model.parentmmstask model=new Model.parentmmstask();
			// A fresh model is filled only when the query returns a row; otherwise null is
			// returned at the end.
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// Numeric and date columns are parsed only when their text is non-empty, so a NULL
				// column keeps the model's default.
				if(ds.Tables[0].Rows[0]["TaskID"].ToString()!="")
				{
					model.TaskID=int.Parse(ds.Tables[0].Rows[0]["TaskID"].ToString());
				}
				// String columns are assigned unconditionally, so NULL becomes "" here;
				// GetParentModel, by contrast, skips empty strings.
				model.TaskName=ds.Tables[0].Rows[0]["TaskName"].ToString();
				model.NoFilePath=ds.Tables[0].Rows[0]["NoFilePath"].ToString();
				model.MMFilePath=ds.Tables[0].Rows[0]["MMFilePath"].ToString();
				if(ds.Tables[0].Rows[0]["CreateTime"].ToString()!="")
				{
					model.CreateTime=DateTime.Parse(ds.Tables[0].Rows[0]["CreateTime"].ToString());
				}
				model.CmMobiles=ds.Tables[0].Rows[0]["CmMobiles"].ToString();
				model.CuMobiles=ds.Tables[0].Rows[0]["CuMobiles"].ToString();
				model.CtMobiles=ds.Tables[0].Rows[0]["CtMobiles"].ToString();
				if(ds.Tables[0].Rows[0]["Status"].ToString()!="")
				{
					model.Status=int.Parse(ds.Tables[0].Rows[0]["Status"].ToString());
				}
				if(ds.Tables[0].Rows[0]["TotalCount"].ToString()!="")
				{
					model.TotalCount=int.Parse(ds.Tables[0].Rows[0]["TotalCount"].ToString());
				}
				if(ds.Tables[0].Rows[0]["AtTime"].ToString()!="")
				{
					model.AtTime=DateTime.Parse(ds.Tables[0].Rows[0]["AtTime"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Cmnum"].ToString()!="")
				{
					model.Cmnum=int.Parse(ds.Tables[0].Rows[0]["Cmnum"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Cunum"].ToString()!="")
				{
					model.Cunum=int.Parse(ds.Tables[0].Rows[0]["Cunum"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Ctnum"].ToString()!="")
				{
					model.Ctnum=int.Parse(ds.Tables[0].Rows[0]["Ctnum"].ToString());
				}
				model.ErrMobiles=ds.Tables[0].Rows[0]["ErrMobiles"].ToString();
				if(ds.Tables[0].Rows[0]["Errnum"].ToString()!="")
				{
					model.Errnum=int.Parse(ds.Tables[0].Rows[0]["Errnum"].ToString());
				}
				model.DeductMobiles=ds.Tables[0].Rows[0]["DeductMobiles"].ToString();
				if(ds.Tables[0].Rows[0]["DeductNum"].ToString()!="")
				{
					model.DeductNum=int.Parse(ds.Tables[0].Rows[0]["DeductNum"].ToString());
				}
				model.MMFileRelativePath=ds.Tables[0].Rows[0]["MMFileRelativePath"].ToString();
				model.NoFileRelativePath=ds.Tables[0].Rows[0]["NoFileRelativePath"].ToString();
				if(ds.Tables[0].Rows[0]["MMSSize"].ToString()!="")
				{
					model.MMSSize=int.Parse(ds.Tables[0].Rows[0]["MMSSize"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Success"].ToString()!="")
				{
					model.Success=int.Parse(ds.Tables[0].Rows[0]["Success"].ToString());
				}
				if(ds.Tables[0].Rows[0]["UserID"].ToString()!="")
				{
					model.UserID=int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ReturnSuccess"].ToString()!="")
				{
					model.ReturnSuccess=int.Parse(ds.Tables[0].Rows[0]["ReturnSuccess"].ToString());
				}
				if(ds.Tables[0].Rows[0]["ReturnFail"].ToString()!="")
				{
					model.ReturnFail=int.Parse(ds.Tables[0].Rows[0]["ReturnFail"].ToString());
				}
				if(ds.Tables[0].Rows[0]["NoReturn"].ToString()!="")
				{
					model.NoReturn=int.Parse(ds.Tables[0].Rows[0]["NoReturn"].ToString());
				}
				if(ds.Tables[0].Rows[0]["IsStats"].ToString()!="")
				{
					model.IsStats=int.Parse(ds.Tables[0].Rows[0]["IsStats"].ToString());
				}
				model.Mobiles=ds.Tables[0].Rows[0]["Mobiles"].ToString();
				if(ds.Tables[0].Rows[0]["Priority"].ToString()!="")
				{
					model.Priority=int.Parse(ds.Tables[0].Rows[0]["Priority"].ToString());
				}
				// The remark column goes into the Remark property; the lookup works regardless of
				// the column's stored case.
				model.Remark=ds.Tables[0].Rows[0]["remark"].ToString();
				if(ds.Tables[0].Rows[0]["IsMakeStatus"].ToString()!="")
				{
					model.IsMakeStatus=int.Parse(ds.Tables[0].Rows[0]["IsMakeStatus"].ToString());
				}
				if(ds.Tables[0].Rows[0]["IsAudit"].ToString()!="")
				{
					// As in getParentStatusModel, the value goes into isaudit, and ismms, isread
					// and issend are not read.
					model.isaudit=int.Parse(ds.Tables[0].Rows[0]["IsAudit"].ToString());
				}
				model.StatusFilePath=ds.Tables[0].Rows[0]["StatusFilePath"].ToString();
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
			// Unlike the other readers, this reads from user_mms_view, not from tbl_mms_task.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * FROM user_mms_view ");
            // strWhere must not be null, because Trim() is called before any check. Text that is
            // blank after trimming adds no filter: "UserID=3" gives "select * FROM user_mms_view
            // where UserID=3", while "  " returns the whole view.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
			// This overload of Query takes only the text, so the filter travels inside the SQL
			// rather than as parameters.
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			// Builds a tbl_mms_task select with an optional row limit, an optional filter and a
			// required sort. For example, Top 10, "Status=0" and "TaskID desc" give "select  top
			// 10 *  FROM tbl_mms_task  where Status=0 order by TaskID desc".
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of 0 or less adds no top clause, so every matching row is returned.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_mms_task ");
			// As in the other GetList overload, strWhere must not be null, and text that is blank
			// after trimming adds no filter.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The order by clause is always appended, so filedOrder must name at least one column
			// or expression.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		#endregion  BasicMethod
		#region  ExtensionMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
             // Hands paging to the stored procedure getdataset. The column list, table name, where
             // text, order column and order text, page number and page size go in, and
             // @RecordCount comes back as an output.
             SqlParameter[] parameters = {new SqlParameter("@TableList",SqlDbType.VarChar,500), 
					                                        new SqlParameter("@TableName",SqlDbType.VarChar,50),
					                                        new SqlParameter("@SelectWhere",SqlDbType.VarChar,4000),
					                                        new SqlParameter("@SelectOrderId",SqlDbType.VarChar,20),
                                                            new SqlParameter("@SelectOrder",SqlDbType.VarChar,200),
					                                        new SqlParameter("@intPageNo", SqlDbType.Int),
					                                        new SqlParameter("@intPageSize", SqlDbType.Int),
                                                            new SqlParameter("@RecordCount", SqlDbType.Int) };
             
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            // The where text goes in as a VarChar parameter of at most 4000 characters rather than
            // being joined into SQL in this method.
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            // PageIndex becomes @intPageNo and PageSize becomes @intPageSize; the procedure
            // decides whether pages count from 0 or 1.
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is the only output, and its Value is left for the procedure to fill.
            parameters[7].Direction = ParameterDirection.Output;

            // TableName is handed to RunProcedure a second time as a separate argument. The
            // language requires that helper to assign recordcount through its out parameter.
            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }


        #region 获取父任务
        /// <summary>
        /// parentmmstask
        /// </summary>
        /// <param name="isFirst">是否第一次</param>
        /// <returns></returns>
        public List<Model.parentmmstask> GetParentModel(bool isFirst)
        {
            // Fetches tbl_mms_task rows whose Status and issend are both 0, in ascending TaskID
            // order, then marks them so that later calls skip them.
            StringBuilder strSql = new StringBuilder();
            if (!isFirst)
            {
                // When isFirst is false, it takes every row already marked isread=1, with no row
                // limit.
                strSql.Append("select * from tbl_mms_task with(nolock) where isread=1 and issend=0 and Status=0 order by TaskID asc");
            }
            else
            {
                // When isFirst is true, it takes at most 700 unread rows (isread=0). The
                // with(nolock) hint reads without waiting on other transactions' locks, so it can
                // also see changes that are not yet committed.
                strSql.Append("select top 700 * from tbl_mms_task with(nolock) where isread=0 and issend=0 and Status=0 order by TaskID asc");
            }
            SqlParameter[] parameters ={};
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];

            // The list is created before the query result is checked, so an empty result gives an
            // empty list, never null.
            List<Model.parentmmstask> list = new List<parentmmstask>();

            int rCount = dt.Rows.Count;
            if (rCount > 0)
            {
                Model.parentmmstask model;
                // This collects one update statement per row; they are sent together after the
                // loop.
                List<string> sqlList = new List<string>();
                for (int i = 0; i < rCount; i++)
                {
                    model = new Model.parentmmstask();

                    // In this method every column, strings included, is copied only when its text
                    // is non-empty, so a NULL or empty column keeps the model's default.
                    if (dt.Rows[i]["TaskID"].ToString() != "")
                    {
                        model.TaskID = int.Parse(dt.Rows[i]["TaskID"].ToString());
                    }

                    if (dt.Rows[i]["TaskName"].ToString() != "")
                    {
                        model.TaskName = dt.Rows[i]["TaskName"].ToString();
                    }
                    if (dt.Rows[i]["NoFilePath"].ToString() != "")
                    {
                        model.NoFilePath = dt.Rows[i]["NoFilePath"].ToString();
                    }
                    if (dt.Rows[i]["MMFilePath"].ToString() != "")
                    {
                        model.MMFilePath = dt.Rows[i]["MMFilePath"].ToString();
                    }
                    if (dt.Rows[i]["CreateTime"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(dt.Rows[i]["CreateTime"].ToString());
                    }

                    if (dt.Rows[i]["CmMobiles"].ToString() != "")
                    {
                        model.CmMobiles = dt.Rows[i]["CmMobiles"].ToString();
                    }
                    if (dt.Rows[i]["CuMobiles"].ToString() != "")
                    {
                        model.CuMobiles = dt.Rows[i]["CuMobiles"].ToString();
                    }
                    if (dt.Rows[i]["CtMobiles"].ToString() != "")
                    {
                        model.CtMobiles = dt.Rows[i]["CtMobiles"].ToString();
                    }
                    if (dt.Rows[i]["Status"].ToString() != "")
                    {
                        model.Status = int.Parse(dt.Rows[i]["Status"].ToString());
                    }
                    if (dt.Rows[i]["TotalCount"].ToString() != "")
                    {
                        model.TotalCount = int.Parse(dt.Rows[i]["TotalCount"].ToString());
                    }

                    if (dt.Rows[i]["AtTime"].ToString() != "")
                    {
                        model.AtTime = DateTime.Parse(dt.Rows[i]["AtTime"].ToString());
                    }
                    if (dt.Rows[i]["Cmnum"].ToString() != "")
                    {
                        model.Cmnum = int.Parse(dt.Rows[i]["Cmnum"].ToString());
                    }
                    if (dt.Rows[i]["Cunum"].ToString() != "")
                    {
                        model.Cunum = int.Parse(dt.Rows[i]["Cunum"].ToString());
                    }
                    if (dt.Rows[i]["Ctnum"].ToString() != "")
                    {
                        model.Ctnum = int.Parse(dt.Rows[i]["Ctnum"].ToString());
                    }

                    if (dt.Rows[i]["ErrMobiles"].ToString() != "")
                    {
                        model.ErrMobiles = dt.Rows[i]["ErrMobiles"].ToString();
                    }
                    if (dt.Rows[i]["Errnum"].ToString() != "")
                    {
                        model.Errnum = int.Parse(dt.Rows[i]["Errnum"].ToString());
                    }
                    if (dt.Rows[i]["DeductMobiles"].ToString() != "")
                    {
                        model.DeductMobiles = dt.Rows[i]["DeductMobiles"].ToString();
                    }
                    if (dt.Rows[i]["DeductNum"].ToString() != "")
                    {
                        model.DeductNum = int.Parse(dt.Rows[i]["DeductNum"].ToString());
                    }
                    if (dt.Rows[i]["MMFileRelativePath"].ToString() != "")
                    {
                        model.MMFileRelativePath = dt.Rows[i]["MMFileRelativePath"].ToString();
                    }
                    if (dt.Rows[i]["NoFileRelativePath"].ToString() != "")
                    {
                        model.NoFileRelativePath = dt.Rows[i]["NoFileRelativePath"].ToString();
                    }

                    if (dt.Rows[i]["MMSSize"].ToString() != "")
                    {
                        model.MMSSize = int.Parse(dt.Rows[i]["MMSSize"].ToString());
                    }
                    if (dt.Rows[i]["Success"].ToString() != "")
                    {
                        model.Success = int.Parse(dt.Rows[i]["Success"].ToString());
                    }
                    if (dt.Rows[i]["UserID"].ToString() != "")
                    {
                        model.UserID = int.Parse(dt.Rows[i]["UserID"].ToString());
                    }
                    if (dt.Rows[i]["ReturnSuccess"].ToString() != "")
                    {
                        model.ReturnSuccess = int.Parse(dt.Rows[i]["ReturnSuccess"].ToString());
                    }
                    if (dt.Rows[i]["ReturnFail"].ToString() != "")
                    {
                        model.ReturnFail = int.Parse(dt.Rows[i]["ReturnFail"].ToString());
                    }
                    if (dt.Rows[i]["NoReturn"].ToString() != "")
                    {
                        model.NoReturn = int.Parse(dt.Rows[i]["NoReturn"].ToString());
                    }
                    if (dt.Rows[i]["IsStats"].ToString() != "")
                    {
                        model.IsStats = int.Parse(dt.Rows[i]["IsStats"].ToString());
                    }
                    if (dt.Rows[i]["Mobiles"].ToString() != "")
                    {
                        model.Mobiles = dt.Rows[i]["Mobiles"].ToString();
                    }
                    if (dt.Rows[i]["Priority"].ToString() != "")
                    {
                        model.Priority = int.Parse(dt.Rows[i]["Priority"].ToString());
                    }
                    if (dt.Rows[i]["remark"].ToString() != "")
                    {
                        model.Remark = dt.Rows[i]["remark"].ToString();
                    }
                    if (dt.Rows[i]["IsMakeStatus"].ToString() != "")
                    {
                        model.IsMakeStatus = int.Parse(dt.Rows[i]["IsMakeStatus"].ToString());
                    }
                    if (dt.Rows[i]["IsAudit"].ToString() != "")
                    {
                        model.isaudit = int.Parse(dt.Rows[i]["IsAudit"].ToString());
                    }
                    // The ismms column is read here and in GetParentMmsModel but not in GetModel
                    // or getParentStatusModel.
                    if (dt.Rows[i]["ismms"].ToString() != "")
                    {
                        model.Ismms = int.Parse(dt.Rows[i]["ismms"].ToString());
                    }
                    if (dt.Rows[i]["StatusFilePath"].ToString() != "")
                    {
                        model.StatusFilePath = dt.Rows[i]["StatusFilePath"].ToString();
                    }
                    if (dt.Rows[i]["isread"].ToString() != "")
                    {
                        model.isread = int.Parse(dt.Rows[i]["isread"].ToString());
                    }
                    if (dt.Rows[i]["isread"].ToString() != "")
                    {
                        model.isread = int.Parse(dt.Rows[i]["isread"].ToString());
                    }
                    // isread and issend are copied as they were before the update below, so the
                    // model shows 0 for issend.
                    if (dt.Rows[i]["issend"].ToString() != "")
                    {
                        model.issend = int.Parse(dt.Rows[i]["issend"].ToString());
                    }
                    //立即改变数据的状态
                    StringBuilder sb = new StringBuilder();
                    // Each fetched row gets an update that sets isread=1, issend=7 and Status=7
                    // and clears Remark. Both selects require issend=0 and Status=0, so a row
                    // marked this way is not returned again. The TaskID is appended as an int, so
                    // TaskID 15 gives "... where taskid=15".
                    sb.Append("update tbl_mms_task set isread=1, issend=7, Status=7, Remark='' where taskid=").Append(model.TaskID);
                    sqlList.Add(sb.ToString());
                    // The model keeps the values it read before the update, so callers see Status
                    // 0 and the old Remark, not the new marks.
                    list.Add(model);
                }
                // All the updates are passed to ExecuteSqlTran in one call after the loop, rather
                // than one call per row; three rows with TaskIDs 4, 9 and 11 give a list of three
                // statements. When no row matched, this step is skipped.
                DbHelperSQL.ExecuteSqlTran(sqlList);
            }
            // The list holds one model per fetched row, in the ascending TaskID order of the
            // query.
            return list;
        }
        /// <summary>
        /// Mms parentmmstask
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public List<Model.parentmmstask> GetParentMmsModel(string where)
        {
            StringBuilder strSql = new StringBuilder();
            // A read-only counterpart of GetParentModel: it returns up to 500 rows in ascending
            // TaskID order and changes nothing, so repeated calls with the same filter can return
            // the same rows.
            strSql.Append("select top 500 * from tbl_mms_task with(nolock) ");
            // A null or empty where means no filter. A where made only of spaces still adds the
            // keyword, because IsNullOrEmpty does not trim.
            if (!string.IsNullOrEmpty(where))
                strSql.Append("where ").Append(where).Append(" ");
            strSql.Append("");
            // The trailing space after the caller's text keeps it apart from the order by keyword.
            strSql.Append("order by TaskID asc ");
            SqlParameter[] parameters = { };
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            DataTable dt = ds.Tables[0];

            List<Model.parentmmstask> list = new List<parentmmstask>();

            int rCount = dt.Rows.Count;
            if (rCount > 0)
            {
                Model.parentmmstask model;
                for (int i = 0; i < rCount; i++)
                {
                    model = new Model.parentmmstask();

                    // The mapping matches GetParentModel: every column is copied only when its
                    // text is non-empty, and ismms, isread and issend are read as well.
                    if (dt.Rows[i]["TaskID"].ToString() != "")
                    {
                        model.TaskID = int.Parse(dt.Rows[i]["TaskID"].ToString());
                    }

                    if (dt.Rows[i]["TaskName"].ToString() != "")
                    {
                        model.TaskName = dt.Rows[i]["TaskName"].ToString();
                    }
                    if (dt.Rows[i]["NoFilePath"].ToString() != "")
                    {
                        model.NoFilePath = dt.Rows[i]["NoFilePath"].ToString();
                    }
                    if (dt.Rows[i]["MMFilePath"].ToString() != "")
                    {
                        model.MMFilePath = dt.Rows[i]["MMFilePath"].ToString();
                    }
                    if (dt.Rows[i]["CreateTime"].ToString() != "")
                    {
                        model.CreateTime = DateTime.Parse(dt.Rows[i]["CreateTime"].ToString());
                    }

                    if (dt.Rows[i]["CmMobiles"].ToString() != "")
                    {
                        model.CmMobiles = dt.Rows[i]["CmMobiles"].ToString();
                    }
                    if (dt.Rows[i]["CuMobiles"].ToString() != "")
                    {
                        model.CuMobiles = dt.Rows[i]["CuMobiles"].ToString();
                    }
                    if (dt.Rows[i]["CtMobiles"].ToString() != "")
                    {
                        model.CtMobiles = dt.Rows[i]["CtMobiles"].ToString();
                    }
                    if (dt.Rows[i]["Status"].ToString() != "")
                    {
                        model.Status = int.Parse(dt.Rows[i]["Status"].ToString());
                    }
                    if (dt.Rows[i]["TotalCount"].ToString() != "")
                    {
                        model.TotalCount = int.Parse(dt.Rows[i]["TotalCount"].ToString());
                    }

                    if (dt.Rows[i]["AtTime"].ToString() != "")
                    {
                        model.AtTime = DateTime.Parse(dt.Rows[i]["AtTime"].ToString());
                    }
                    if (dt.Rows[i]["Cmnum"].ToString() != "")
                    {
                        model.Cmnum = int.Parse(dt.Rows[i]["Cmnum"].ToString());
                    }
                    if (dt.Rows[i]["Cunum"].ToString() != "")
                    {
                        model.Cunum = int.Parse(dt.Rows[i]["Cunum"].ToString());
                    }
                    if (dt.Rows[i]["Ctnum"].ToString() != "")
                    {
                        model.Ctnum = int.Parse(dt.Rows[i]["Ctnum"].ToString());
                    }

                    if (dt.Rows[i]["ErrMobiles"].ToString() != "")
                    {
                        model.ErrMobiles = dt.Rows[i]["ErrMobiles"].ToString();
                    }
                    if (dt.Rows[i]["Errnum"].ToString() != "")
                    {
                        model.Errnum = int.Parse(dt.Rows[i]["Errnum"].ToString());
                    }
                    if (dt.Rows[i]["DeductMobiles"].ToString() != "")
                    {
                        model.DeductMobiles = dt.Rows[i]["DeductMobiles"].ToString();
                    }
                    if (dt.Rows[i]["DeductNum"].ToString() != "")
                    {
                        model.DeductNum = int.Parse(dt.Rows[i]["DeductNum"].ToString());
                    }
                    if (dt.Rows[i]["MMFileRelativePath"].ToString() != "")
                    {
                        model.MMFileRelativePath = dt.Rows[i]["MMFileRelativePath"].ToString();
                    }
                    if (dt.Rows[i]["NoFileRelativePath"].ToString() != "")
                    {
                        model.NoFileRelativePath = dt.Rows[i]["NoFileRelativePath"].ToString();
                    }

                    if (dt.Rows[i]["MMSSize"].ToString() != "")
                    {
                        model.MMSSize = int.Parse(dt.Rows[i]["MMSSize"].ToString());
                    }
                    if (dt.Rows[i]["Success"].ToString() != "")
                    {
                        model.Success = int.Parse(dt.Rows[i]["Success"].ToString());
                    }
                    if (dt.Rows[i]["UserID"].ToString() != "")
                    {
                        model.UserID = int.Parse(dt.Rows[i]["UserID"].ToString());
                    }
                    if (dt.Rows[i]["ReturnSuccess"].ToString() != "")
                    {
                        model.ReturnSuccess = int.Parse(dt.Rows[i]["ReturnSuccess"].ToString());
                    }
                    if (dt.Rows[i]["ReturnFail"].ToString() != "")
                    {
                        model.ReturnFail = int.Parse(dt.Rows[i]["ReturnFail"].ToString());
                    }
                    if (dt.Rows[i]["NoReturn"].ToString() != "")
                    {
                        model.NoReturn = int.Parse(dt.Rows[i]["NoReturn"].ToString());
                    }
                    if (dt.Rows[i]["IsStats"].ToString() != "")
                    {
                        model.IsStats = int.Parse(dt.Rows[i]["IsStats"].ToString());
                    }
                    if (dt.Rows[i]["Mobiles"].ToString() != "")
                    {
                        model.Mobiles = dt.Rows[i]["Mobiles"].ToString();
                    }
                    if (dt.Rows[i]["Priority"].ToString() != "")
                    {
                        model.Priority = int.Parse(dt.Rows[i]["Priority"].ToString());
                    }
                    if (dt.Rows[i]["remark"].ToString() != "")
                    {
                        model.Remark = dt.Rows[i]["remark"].ToString();
                    }
                    if (dt.Rows[i]["IsMakeStatus"].ToString() != "")
                    {
                        model.IsMakeStatus = int.Parse(dt.Rows[i]["IsMakeStatus"].ToString());
                    }
                    if (dt.Rows[i]["IsAudit"].ToString() != "")
                    {
                        model.isaudit = int.Parse(dt.Rows[i]["IsAudit"].ToString());
                    }
                    if (dt.Rows[i]["ismms"].ToString() != "")
                    {
                        model.Ismms = int.Parse(dt.Rows[i]["ismms"].ToString());
                    }
                    if (dt.Rows[i]["StatusFilePath"].ToString() != "")
                    {
                        model.StatusFilePath = dt.Rows[i]["StatusFilePath"].ToString();
                    }
                    if (dt.Rows[i]["isread"].ToString() != "")
                    {
                        model.isread = int.Parse(dt.Rows[i]["isread"].ToString());
                    }
                    if (dt.Rows[i]["isread"].ToString() != "")
                    {
                        model.isread = int.Parse(dt.Rows[i]["isread"].ToString());
                    }
                    if (dt.Rows[i]["issend"].ToString() != "")
                    {
                        model.issend = int.Parse(dt.Rows[i]["issend"].ToString());
                    } 
                    // Each row becomes its own model; none is skipped or de-duplicated.
                    list.Add(model);
                }
            }
            // As in GetParentModel, an empty result gives an empty list, never null.
            return list;
        }       

        #endregion

        /// <summary>
        /// 通用的sql方法
        /// </summary>
        /// <param name="sql"></param>
        public void executeSql(string sql)
        {
            // Runs any statement the caller has fully built, with no parameters, and discards the
            // helper's result.
            DbHelperSQL.ExecuteSql(sql);
        }

        #endregion  ExtensionMethod
    }
}
