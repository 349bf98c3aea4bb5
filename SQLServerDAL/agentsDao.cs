/*
 * Reads and writes rows of the tbl_agents table in SQL Server, keyed by clientid, and maps them to
 * and from Model.agents objects. Each method builds its SQL text in a StringBuilder, binds values
 * through a SqlParameter array where it uses parameters, and hands the statement to the static
 * DbHelperSQL helper, so the class holds no state of its own. Add inserts the contact and agentsms
 * columns and returns the new identity value. Update rewrites a subset of those columns, and
 * UpdateCreate fills the path and database columns that Add leaves out. GetModel and the first two
 * GetList overloads select the full column list that DataRowToModel reads back.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:agentsDao
	/// </summary>
	public class agentsDao
	{
		public agentsDao()
		{}

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int clientid)
		{
			// Counts the rows whose clientid matches and passes the count query to
			// DbHelperSQL.Exists, which turns it into the boolean result.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_agents");
			strSql.Append(" where clientid=@clientid");
			// The array order must match the @clientid placeholder used in the text above, because
			// values are assigned by index below.
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

        public bool isExists(string mobile)
        {
            // Same count check as Exists, but it matches on mobile instead of the key, so it can
            // match rows that have any clientid.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_agents");
            strSql.Append(" where mobile=@mobile ");
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)			};
            parameters[0].Value = mobile;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.agents model)
		{
			// Builds one insert statement followed by a select in the same batch, so the new
			// identity comes back from the same call that inserts the row.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_agents(");
			// clientid and createtime are not in this list, so the table supplies them. The
			// AgentUserInfo, AgentDic*, db* and taskDidPath columns are also left out and get
			// their values only through UpdateCreate. The embedded line breaks and tabs are only
			// whitespace to SQL.
			strSql.Append("clientname,mobile,userid,groupid,qq,company,birthday,address,email,post,compaymobile,remark,call,birthdaytime,clientip,clientaccount,clientpwd,isdelete,agentsmsname, \r\n\t\t\tagentsmsctrl, \r\n\t\t\tagentsmsclient, \r\n\t\t\tagentsmsdbver, \r\n\t\t\tagentsmsdbserv, \r\n\t\t\tagentsmsdbname, \r\n\t\t\tagentsmsdbpass,\r\n            agentsmscretes)");
			strSql.Append(" values (");
			// The placeholders must stay in the same order as the column list above, since SQL
			// pairs them by position.
			strSql.Append("@clientname,@mobile,@userid,@groupid,@qq,@company,@birthday,@address,@email,@post,@compaymobile,@remark,@call,@birthdaytime,@clientip,@clientaccount,@clientpwd,@isdelete,\r\n            @agentsmsname, \r\n\t\t\t@agentsmsctrl, \r\n\t\t\t@agentsmsclient, \r\n\t\t\t@agentsmsdbver, \r\n\t\t\t@agentsmsdbserv, \r\n\t\t\t@agentsmsdbname, \r\n\t\t\t@agentsmsdbpass,\r\n            @agentsmscretes)");
			// @@IDENTITY yields a numeric value rather than an int, which is why the result is
			// converted with Convert.ToInt32 below instead of cast.
			strSql.Append(";select @@IDENTITY");
			SqlParameter[] parameters = {
					new SqlParameter("@clientname", SqlDbType.VarChar,30),
					new SqlParameter("@mobile", SqlDbType.VarChar,30),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@qq", SqlDbType.VarChar,50),
					new SqlParameter("@company", SqlDbType.VarChar,80),
					new SqlParameter("@birthday", SqlDbType.VarChar,50),
					new SqlParameter("@address", SqlDbType.VarChar,200),
					new SqlParameter("@email", SqlDbType.VarChar,60),
					new SqlParameter("@post", SqlDbType.VarChar,50),
					new SqlParameter("@compaymobile", SqlDbType.VarChar,50),
					new SqlParameter("@remark", SqlDbType.VarChar,400),
					new SqlParameter("@call", SqlDbType.VarChar,50),
					new SqlParameter("@birthdaytime", SqlDbType.SmallDateTime),
					new SqlParameter("@clientip", SqlDbType.VarChar,64),
					new SqlParameter("@clientaccount", SqlDbType.VarChar,128),
					new SqlParameter("@clientpwd", SqlDbType.VarChar,128),
					new SqlParameter("@isdelete", SqlDbType.Int,4),
					new SqlParameter("@agentsmsname", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsctrl", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsclient", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsdbver", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsdbserv", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsdbname", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsdbpass", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmscretes", SqlDbType.Int,4)};

            // Each index here must match the position of the same name in the parameter array
            // above. For example, index 13 is @birthdaytime, declared as SmallDateTime. A new
            // column therefore has to be added to the column list, the values list, the array and
            // this block together.
            parameters[0].Value = model.clientname;
            parameters[1].Value = model.mobile;
            parameters[2].Value = model.userid;
            parameters[3].Value = model.groupid;
            parameters[4].Value = model.qq;
            parameters[5].Value = model.company;
            parameters[6].Value = model.birthday;
            parameters[7].Value = model.address;
            parameters[8].Value = model.email;
            parameters[9].Value = model.post;
            parameters[10].Value = model.compaymobile;
            parameters[11].Value = model.remark;
            parameters[12].Value = model.call;
            parameters[13].Value = model.birthdaytime;
            parameters[14].Value = model.clientip;
            parameters[15].Value = model.clientaccount;
            parameters[16].Value = model.clientpwd;
            parameters[17].Value = model.isdelete;
            parameters[18].Value = model.agentsmsname;
            parameters[19].Value = model.agentsmsctrl;
            parameters[20].Value = model.agentsmsclient;
            parameters[21].Value = model.agentsmsdbver;
            parameters[22].Value = model.agentsmsdbserv;
            parameters[23].Value = model.agentsmsdbname;
            parameters[24].Value = model.agentsmsdbpass;
            parameters[25].Value = model.agentsmscretes;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			// When GetSingle gives back no value, the method returns 0, so callers can treat 0 as
			// meaning no id was obtained.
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
		public int Update(Model.agents model)
		{
			StringBuilder strSql=new StringBuilder();
			// Only the columns listed here are written. agentsmsname, agentsmsdbver,
			// agentsmsdbserv, agentsmsdbname, agentsmsdbpass, createtime and every column that
			// UpdateCreate sets keep their stored values.
			strSql.Append("update tbl_agents set ");
			strSql.Append("clientname=@clientname,");
			strSql.Append("mobile=@mobile,");
			strSql.Append("userid=@userid,");
			strSql.Append("groupid=@groupid,");
			strSql.Append("qq=@qq,");
			strSql.Append("company=@company,");
			strSql.Append("birthday=@birthday,");
			strSql.Append("address=@address,");
			strSql.Append("email=@email,");
			strSql.Append("post=@post,");
			strSql.Append("compaymobile=@compaymobile,");
			strSql.Append("remark=@remark,");
            strSql.Append("call=@call,");
            strSql.Append("birthdaytime=@birthdaytime,");
			strSql.Append("clientip=@clientip,");
			strSql.Append("clientaccount=@clientaccount,");
			strSql.Append("clientpwd=@clientpwd,");
            strSql.Append("isdelete=@isdelete, ");
            strSql.Append("agentsmsctrl=@agentsmsctrl, ");
            strSql.Append("agentsmsclient=@agentsmsclient, ");
            strSql.Append("agentsmscretes=@agentsmscretes ");

			// The key goes last, so @clientid sits at index 21 of the array below, after the 21
			// set-clause values.
			strSql.Append(" where clientid=@clientid");
			SqlParameter[] parameters = {
					new SqlParameter("@clientname", SqlDbType.VarChar,30),
					new SqlParameter("@mobile", SqlDbType.VarChar,30),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@qq", SqlDbType.VarChar,50),
					new SqlParameter("@company", SqlDbType.VarChar,80),
					new SqlParameter("@birthday", SqlDbType.VarChar,50),
					new SqlParameter("@address", SqlDbType.VarChar,200),
					new SqlParameter("@email", SqlDbType.VarChar,60),
					new SqlParameter("@post", SqlDbType.VarChar,50),
					new SqlParameter("@compaymobile", SqlDbType.VarChar,50),
					new SqlParameter("@remark", SqlDbType.VarChar,400),
					new SqlParameter("@call", SqlDbType.VarChar,50),
					new SqlParameter("@birthdaytime", SqlDbType.SmallDateTime),
					new SqlParameter("@clientip", SqlDbType.VarChar,64),
					new SqlParameter("@clientaccount", SqlDbType.VarChar,128),
					new SqlParameter("@clientpwd", SqlDbType.VarChar,128),
					new SqlParameter("@isdelete", SqlDbType.Int,4),
					new SqlParameter("@agentsmsctrl", SqlDbType.VarChar,128),
					new SqlParameter("@agentsmsclient", SqlDbType.VarChar,128),
                    new SqlParameter("@agentsmscretes", SqlDbType.Int,4),
					new SqlParameter("@clientid", SqlDbType.Int,4)};

            // The indices follow the array order, which differs from Add after index 17. Here 18
            // is @agentsmsctrl, 19 is @agentsmsclient, 20 is @agentsmscretes and 21 is the key.
            parameters[0].Value = model.clientname;
            parameters[1].Value = model.mobile;
            parameters[2].Value = model.userid;
            parameters[3].Value = model.groupid;
            parameters[4].Value = model.qq;
            parameters[5].Value = model.company;
            parameters[6].Value = model.birthday;
            parameters[7].Value = model.address;
            parameters[8].Value = model.email;
            parameters[9].Value = model.post;
            parameters[10].Value = model.compaymobile;
            parameters[11].Value = model.remark;
            parameters[12].Value = model.call;
            parameters[13].Value = model.birthdaytime;
            parameters[14].Value = model.clientip;
            parameters[15].Value = model.clientaccount;
            parameters[16].Value = model.clientpwd;
            parameters[17].Value = model.isdelete;
            parameters[18].Value = model.agentsmsctrl;
            parameters[19].Value = model.agentsmsclient;
            parameters[20].Value = model.agentsmscretes;
            parameters[21].Value = model.clientid;

            // Returns DbHelperSQL.ExecuteSql's result unchanged. Nothing here checks whether a row
            // with that clientid existed.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int UpdateCreate(Model.agents model)
        {
            // Writes the path and database columns that Add does not insert, together with
            // agentsmscretes, into the row picked by model.clientid. A row created by Add needs
            // this call, using the id Add returned, before those columns hold model data.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_agents set ");
            strSql.Append("AgentUserInfo=@AgentUserInfo,");
            strSql.Append("AgentDicPath=@AgentDicPath,");
            strSql.Append("AgentDicCLIENTSITEPath=@AgentDicCLIENTSITEPath,");
            strSql.Append("AgentDicDBPath=@AgentDicDBPath,");
            strSql.Append("AgentDicNSPath=@AgentDicNSPath,");
            strSql.Append("AgentDicSITEPath=@AgentDicSITEPath,");
            strSql.Append("AgentDicSORTPath=@AgentDicSORTPath,");
            strSql.Append("dbName=@dbName,");
            strSql.Append("dbAccount=@dbAccount,");
            strSql.Append("dbPassword=@dbPassword,");
            strSql.Append("dbServer=@dbServer,");
            strSql.Append("taskDidPath=@taskDidPath, ");
            strSql.Append("agentsmscretes=@agentsmscretes ");

            strSql.Append(" where clientid=@clientid");
            SqlParameter[] parameters = {
					new SqlParameter("@AgentUserInfo", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicPath", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicCLIENTSITEPath", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicDBPath", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicNSPath", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicSITEPath", SqlDbType.VarChar,400),
					new SqlParameter("@AgentDicSORTPath", SqlDbType.VarChar,400),
					new SqlParameter("@dbName", SqlDbType.VarChar,400),
					new SqlParameter("@dbAccount", SqlDbType.VarChar,400),
					new SqlParameter("@dbPassword", SqlDbType.VarChar,400),
					new SqlParameter("@dbServer", SqlDbType.VarChar,400),
                    new SqlParameter("@taskDidPath", SqlDbType.VarChar,400),
                    new SqlParameter("@agentsmscretes", SqlDbType.Int,4),
					new SqlParameter("@clientid", SqlDbType.Int,4)
                    };

            // Indices 0 to 11 follow the set clause in order. Index 12 is agentsmscretes and index
            // 13 is the key used in the where clause.
            parameters[0].Value = model.AgentUserInfo;
            parameters[1].Value = model.AgentDicPath;
            parameters[2].Value = model.AgentDicCLIENTSITEPath;
            parameters[3].Value = model.AgentDicDBPath;
            parameters[4].Value = model.AgentDicNSPath;
            parameters[5].Value = model.AgentDicSITEPath;
            parameters[6].Value = model.AgentDicSORTPath;
            parameters[7].Value = model.dbName;
            parameters[8].Value = model.dbAccount;
            parameters[9].Value = model.dbPassword;
            parameters[10].Value = model.dbServer;
            parameters[11].Value = model.taskDidPath;
            parameters[12].Value = model.agentsmscretes;
            parameters[13].Value = model.clientid;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int clientid)
		{
			
			// Deletes by key with a bound parameter and returns ExecuteSql's result as is.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_agents ");
			strSql.Append(" where clientid=@clientid");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 删除分组
        /// </summary>
        public int DeleteGroup(int groupid)
        {

            // Removes every row in the given group, however many there are, using the same groupid
            // column that Add and Update write.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_agents ");
            strSql.Append(" where groupid=@groupid ");
            SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
            parameters[0].Value = groupid;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string clientidlist )
		{
			// A null list returns false before any SQL is built, the same result as a list that
			// matches no rows.
			if (clientidlist == null)
			{
				return false;
			}
			// Every comma-separated piece must parse as an int before the raw string is spliced
			// into the SQL. For example, "3, 7,12" passes because the pieces trim to 3, 7 and 12.
			// "3,,7" fails on its empty piece, and an empty string fails because Split returns one
			// empty piece.
			foreach (string id in clientidlist.Split(','))
			{
				int value;
				if (!int.TryParse(id.Trim(), out value))
				{
					return false;
				}
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_agents ");
			// The caller's original text goes into the in list unchanged, including its spaces, so
			// "3, 7,12" becomes "in (3, 7,12)". Unlike the other deletes, this statement has no
			// parameters.
			strSql.Append(" where clientid in ("+clientidlist + ")  ");
			int rows=DbHelperSQL.ExecuteSql(strSql.ToString());
			// Any positive count gives true. Zero matched rows gives false, which callers cannot
			// tell apart from a rejected list.
			if (rows > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.agents GetModel(int clientid)
		{
			
			StringBuilder strSql=new StringBuilder();
			// top 1 limits the result to a single row, so the method returns one model even if
			// more than one row carries that clientid.
			strSql.Append("select  top 1 ");
            strSql.Append("clientid, clientname, mobile, userid, groupid, createtime, qq, company, birthday, address, email, post, compaymobile, remark, call, birthdaytime, clientip, clientaccount, clientpwd, isdelete, agentsmsname, agentsmsctrl, agentsmsclient, agentsmsdbver, agentsmsdbserv, agentsmsdbname, agentsmsdbpass, agentsmscretes, AgentUserInfo, AgentDicPath, AgentDicCLIENTSITEPath, AgentDicDBPath, AgentDicNSPath, AgentDicSITEPath, AgentDicSORTPath, dbName, dbAccount, dbPassword, dbServer, taskDidPath  ");			
			strSql.Append("from tbl_agents ");
			strSql.Append(" where clientid=@clientid");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			Model.agents model=new Model.agents();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			// Reads only the first table of the DataSet. An empty result maps to null rather than
			// to an empty model.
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			// The column list matches the names that DataRowToModel reads, so rows from this query
			// can be passed to it.
			strSql.Append("select clientid, clientname, mobile, userid, groupid, createtime, qq, company, birthday, address, email, post, compaymobile, remark, call, birthdaytime, clientip, clientaccount, clientpwd, isdelete, agentsmsname, agentsmsctrl, agentsmsclient, agentsmsdbver, agentsmsdbserv, agentsmsdbname, agentsmsdbpass, agentsmscretes, AgentUserInfo, AgentDicPath, AgentDicCLIENTSITEPath, AgentDicDBPath, AgentDicNSPath, AgentDicSITEPath, AgentDicSORTPath, dbName, dbAccount, dbPassword, dbServer, taskDidPath  ");
			strSql.Append(" FROM tbl_agents ");
			// strWhere is trimmed before the test, so it must not be null. Pass an empty or blank
			// string to get every row. Any other text is appended verbatim after "where", so the
			// caller is responsible for its SQL syntax.
			if(strWhere.Trim()!="")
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
			// A Top of zero or less adds no top clause and returns every matching row. For
			// example, Top=10 produces "select  top 10 clientid, ...".
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" clientid, clientname, mobile, userid, groupid, createtime, qq, company, birthday, address, email, post, compaymobile, remark, call, birthdaytime, clientip, clientaccount, clientpwd, isdelete, agentsmsname, agentsmsctrl, agentsmsclient, agentsmsdbver, agentsmsdbserv, agentsmsdbname, agentsmsdbpass, agentsmscretes, AgentUserInfo, AgentDicPath, AgentDicCLIENTSITEPath, AgentDicDBPath, AgentDicNSPath, AgentDicSITEPath, AgentDicSORTPath, dbName, dbAccount, dbPassword, dbServer, taskDidPath  ");
			strSql.Append(" FROM tbl_agents ");
			if(strWhere.Trim()!="")
			{
                strSql.Append(" where " + strWhere);
            }
			// filedOrder is always appended after "order by", so it must hold a column or order
			// expression. An empty value leaves the statement ending in "order by".
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder,out int recordcount)
		{
			// Paging is delegated to the stored procedure "getdataset". The table name, column
			// list, filter and ordering are passed in as text, so the procedure, not this class,
			// decides which columns the page contains.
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
			// PageIndex is passed to @intPageNo as given, and PageSize to @intPageSize. This
			// method does not check or adjust either value.
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			// @RecordCount is the only output parameter. DbHelperSQL.RunProcedure reports it back
			// through the recordcount out argument.
			parameters[7].Direction = ParameterDirection.Output;

			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}

		#endregion  BasicMethod
		#region  ExtensionMethod
        /// <summary>
        /// Copies one result row into a new Model.agents. A null row gives a model that still holds
        /// its default field values. The row must contain every column named below, because
        /// DataRow's indexer throws ArgumentException for a missing column. The select lists of
        /// GetModel and the first two GetList overloads meet this.
        /// </summary>
        public Model.agents DataRowToModel(DataRow row)
		{
            Model.agents model = new Model.agents();
			if (row != null)
			{
				// A SQL NULL arrives as DBNull, whose ToString is an empty string. Int and date
				// columns are therefore parsed only when the text is non-empty, and NULL leaves
				// the model default in place. For example, a stored 42 becomes "42" and then 42.
				if(row["clientid"]!=null && row["clientid"].ToString()!="")
				{
					model.clientid=int.Parse(row["clientid"].ToString());
				}
				// The null test never filters out a database NULL, because the indexer returns
				// DBNull rather than null. A NULL text column is therefore stored in the model as
				// an empty string.
				if(row["clientname"]!=null)
				{
					model.clientname=row["clientname"].ToString();
				}
				if(row["mobile"]!=null)
				{
					model.mobile=row["mobile"].ToString();
				}
				if(row["userid"]!=null && row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				if(row["groupid"]!=null && row["groupid"].ToString()!="")
				{
					model.groupid=int.Parse(row["groupid"].ToString());
				}
				if(row["createtime"]!=null && row["createtime"].ToString()!="")
				{
					// The date goes through ToString and then DateTime.Parse, so both conversions
					// use the current culture's date format.
					model.createtime=DateTime.Parse(row["createtime"].ToString());
				}
				if(row["qq"]!=null)
				{
					model.qq=row["qq"].ToString();
				}
				if(row["company"]!=null)
				{
					model.company=row["company"].ToString();
				}
				if(row["birthday"]!=null)
				{
					model.birthday=row["birthday"].ToString();
				}
				if(row["address"]!=null)
				{
					model.address=row["address"].ToString();
				}
				if(row["email"]!=null)
				{
					model.email=row["email"].ToString();
				}
				if(row["post"]!=null)
				{
					model.post=row["post"].ToString();
				}
				if(row["compaymobile"]!=null)
				{
					model.compaymobile=row["compaymobile"].ToString();
				}
				if(row["remark"]!=null)
				{
					model.remark=row["remark"].ToString();
				}
				if(row["call"]!=null)
				{
					model.call=row["call"].ToString();
				}
				if(row["birthdaytime"]!=null && row["birthdaytime"].ToString()!="")
				{
					model.birthdaytime=DateTime.Parse(row["birthdaytime"].ToString());
				}
				if(row["clientip"]!=null)
				{
					model.clientip=row["clientip"].ToString();
				}
				if(row["clientaccount"]!=null)
				{
					model.clientaccount=row["clientaccount"].ToString();
				}
				if(row["clientpwd"]!=null)
				{
					model.clientpwd=row["clientpwd"].ToString();
				}
				if(row["isdelete"]!=null && row["isdelete"].ToString()!="")
				{
					model.isdelete=int.Parse(row["isdelete"].ToString());
				}
				if(row["agentsmsname"]!=null)
				{
					model.agentsmsname=row["agentsmsname"].ToString();
				}
				if(row["agentsmsctrl"]!=null)
				{
					model.agentsmsctrl=row["agentsmsctrl"].ToString();
				}
				if(row["agentsmsclient"]!=null)
				{
					model.agentsmsclient=row["agentsmsclient"].ToString();
				}
				if(row["agentsmsdbver"]!=null)
				{
					model.agentsmsdbver=row["agentsmsdbver"].ToString();
				}
				if(row["agentsmsdbserv"]!=null)
				{
					model.agentsmsdbserv=row["agentsmsdbserv"].ToString();
				}
				if(row["agentsmsdbname"]!=null)
				{
					model.agentsmsdbname=row["agentsmsdbname"].ToString();
				}
				if(row["agentsmsdbpass"]!=null)
				{
					model.agentsmsdbpass=row["agentsmsdbpass"].ToString();
				}
				// agentsmscretes follows the same empty-text rule as the other int columns, so
				// NULL leaves the model default unchanged.
				if(row["agentsmscretes"]!=null && row["agentsmscretes"].ToString()!="")
				{
					model.agentsmscretes=int.Parse(row["agentsmscretes"].ToString());
				}
                // The columns from here to the end are the ones that only UpdateCreate writes. On
                // a row created by Add and not yet updated, they hold whatever the table stored
                // for them. A NULL in any of them becomes an empty string.
                if (row["AgentUserInfo"] != null)
                {
                    model.AgentUserInfo = row["AgentUserInfo"].ToString();
                }
                if (row["AgentDicPath"] != null)
                {
                    model.AgentDicPath = row["AgentDicPath"].ToString();
                }
                if (row["AgentDicCLIENTSITEPath"] != null)
                {
                    model.AgentDicCLIENTSITEPath = row["AgentDicCLIENTSITEPath"].ToString();
                }
                if (row["AgentDicDBPath"] != null)
                {
                    model.AgentDicDBPath = row["AgentDicDBPath"].ToString();
                }
                if (row["AgentDicNSPath"] != null)
                {
                    model.AgentDicNSPath = row["AgentDicNSPath"].ToString();
                }
                if (row["AgentDicSITEPath"] != null)
                {
                    model.AgentDicSITEPath = row["AgentDicSITEPath"].ToString();
                }
                if (row["AgentDicSORTPath"] != null)
                {
                    model.AgentDicSORTPath = row["AgentDicSORTPath"].ToString();
                }
                if (row["dbName"] != null)
                {
                    model.dbName = row["dbName"].ToString();
                }
                if (row["dbAccount"] != null)
                {
                    model.dbAccount = row["dbAccount"].ToString();
                }
                if (row["dbPassword"] != null)
                {
                    model.dbPassword = row["dbPassword"].ToString();
                }
                if (row["dbServer"] != null)
                {
                    model.dbServer = row["dbServer"].ToString();
                }
                if (row["taskDidPath"] != null)
                {
                    model.taskDidPath = row["taskDidPath"].ToString();
                }
            }
			// The model is returned even when the row was null, so this method never returns null
			// itself. GetModel returns null only when the query finds no row.
			return model;
		}

		#endregion  ExtensionMethod
	}
}
