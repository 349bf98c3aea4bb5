/*
 * Stores and queries client records in tbl_member_client through DbHelperSQL, while the single-row
 * read and the full-column lists go through the member_group_client_view view instead of the
 * table. Writes bind every column from a Model.TblMemberClient by index into a SqlParameter array,
 * and Add returns the new identity so a caller can later pass it to GetModel, Update or Delete as
 * clientid. Every SELECT built here carries the with(nolock) hint, so it takes no shared locks and
 * can see rows another transaction has not committed. The class has no fields, and paging is
 * delegated to the getdataset procedure.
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
	/// 数据访问类:TblMemberClient
	/// </summary>
	public class TblMemberClientDao
	{
		public TblMemberClientDao()
		{}
		#region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int clientid)
		{
			// Counts rows by clientid, the key that Add returns and that Update and Delete match
			// on.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_member_client with(nolock) ");
			strSql.Append(" where clientid=@clientid ");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExists(string mobile)
        {
            // Matches on mobile alone across all users and groups, so a number stored under any
            // group already counts as present.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_member_client with(nolock) ");
            strSql.Append(" where mobile=@mobile ");
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)
			};
            parameters[0].Value = mobile;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }


        public bool isExists(string mobile, string groupid, int userid)
        {
            // Narrower check: true only when the mobile already exists for this exact group and
            // user pair, for example group "7" of user 12; all three conditions must hold.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_member_client with(nolock) ");
            strSql.Append(" where mobile=@mobile ");
            strSql.Append(" and groupid=@groupid ");
            strSql.Append(" and userid=@userid ");
            
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20),
                    new SqlParameter("@groupid", SqlDbType.VarChar,20),
                    new SqlParameter("@userid", SqlDbType.Int,4)
			};
            parameters[0].Value = mobile;
            parameters[1].Value = groupid;
            parameters[2].Value = userid;
            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblMemberClient model)
		{
			// Inserts 24 columns and runs SELECT SCOPE_IDENTITY() in the same batch, which yields
			// the identity value created by this insert in the current scope, so identities
			// generated by triggers elsewhere do not replace it.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_member_client");
			strSql.Append("(clientname,mobile,userid,groupid,qq,company,birthday,address,email,post,compaymobile,remark,call,birthdaytime, ");
			strSql.Append("identitysno, usertypes, userloadsname, userloadsno, usercommunity, userbuildings, ");
			strSql.Append("userunits, userhousenos, usermachinenos, gongnuanstatus) ");
			strSql.Append(" values ");
			strSql.Append("(@clientname,@mobile,@userid,@groupid,@qq,@company,@birthday,@address,@email,@post,@compaymobile,@remark,@call,@birthdaytime, ");
			strSql.Append("@identitysno, @usertypes, @userloadsname, @userloadsno, @usercommunity, @userbuildings, ");
			strSql.Append("@userunits, @userhousenos, @usermachinenos, @gongnuanstatus) ");
            strSql.Append(";select SCOPE_IDENTITY() as id");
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
                    new SqlParameter("@call", SqlDbType.VarChar,400),
					new SqlParameter("@birthdaytime", SqlDbType.SmallDateTime),

					new SqlParameter("@identitysno", SqlDbType.VarChar,512),
					new SqlParameter("@usertypes", SqlDbType.VarChar,512),
					new SqlParameter("@userloadsname", SqlDbType.VarChar,512),
					new SqlParameter("@userloadsno", SqlDbType.VarChar,512),
					new SqlParameter("@usercommunity", SqlDbType.VarChar,512),
					new SqlParameter("@userbuildings", SqlDbType.VarChar,512),
					new SqlParameter("@userunits", SqlDbType.VarChar,512),
					new SqlParameter("@userhousenos", SqlDbType.VarChar,512),
					new SqlParameter("@usermachinenos", SqlDbType.VarChar,512),
					new SqlParameter("@gongnuanstatus", SqlDbType.VarChar,512)
                                          };
			// Slots 0 to 23 pair with the array above; to add a column, extend the column list,
			// the placeholder list, the SqlParameter array and these assignments together, keeping
			// each index on the parameter with the matching name.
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

			parameters[14].Value = model.identitysno;
			parameters[15].Value = model.usertypes;
			parameters[16].Value = model.userloadsname;
			parameters[17].Value = model.userloadsno;
			parameters[18].Value = model.usercommunity;
			parameters[19].Value = model.userbuildings;
			parameters[20].Value = model.userunits;
			parameters[21].Value = model.userhousenos;
			parameters[22].Value = model.usermachinenos;
			parameters[23].Value = model.gongnuanstatus;

			// The scalar from GetSingle is converted to int, and a null result is reported as 0,
			// so callers can treat 0 as "no id returned".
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
		public int Update(Model.TblMemberClient model)
		{
			// Rewrites every column of the row matched by clientid, so whatever the model holds
			// for each field is written, including empty values; load the row with GetModel first
			// to change only some fields.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_member_client set ");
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
			strSql.Append("identitysno=@identitysno,");
			strSql.Append("usertypes=@usertypes,");
			strSql.Append("userloadsname=@userloadsname,");
			strSql.Append("userloadsno=@userloadsno,");
			strSql.Append("usercommunity=@usercommunity,");
			strSql.Append("userbuildings=@userbuildings,");
			strSql.Append("userunits=@userunits,");
			strSql.Append("userhousenos=@userhousenos,");
			strSql.Append("usermachinenos=@usermachinenos, ");
			strSql.Append("gongnuanstatus=@gongnuanstatus ");
			strSql.Append(" where clientid=@clientid ");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4),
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

					new SqlParameter("@identitysno", SqlDbType.VarChar,512),
					new SqlParameter("@usertypes", SqlDbType.VarChar,512),
					new SqlParameter("@userloadsname", SqlDbType.VarChar,512),
					new SqlParameter("@userloadsno", SqlDbType.VarChar,512),
					new SqlParameter("@usercommunity", SqlDbType.VarChar,512),
					new SqlParameter("@userbuildings", SqlDbType.VarChar,512),
					new SqlParameter("@userunits", SqlDbType.VarChar,512),
					new SqlParameter("@userhousenos", SqlDbType.VarChar,512),
					new SqlParameter("@usermachinenos", SqlDbType.VarChar,512),
					new SqlParameter("@gongnuanstatus", SqlDbType.VarChar,512)};
			// clientid sits at index 0 in the array though it comes last in the SQL; SqlClient
			// binds parameters by name, so only the pairing of index and parameter name matters.
			parameters[0].Value = model.clientid;
			parameters[1].Value = model.clientname;
			parameters[2].Value = model.mobile;
			parameters[3].Value = model.userid;
			parameters[4].Value = model.groupid;
			parameters[5].Value = model.qq;
			parameters[6].Value = model.company;
			parameters[7].Value = model.birthday;
			parameters[8].Value = model.address;
			parameters[9].Value = model.email;
			parameters[10].Value = model.post;
			parameters[11].Value = model.compaymobile;
			parameters[12].Value = model.remark;
			parameters[13].Value = model.call;
			parameters[14].Value = model.birthdaytime;
			parameters[15].Value = model.identitysno;
			parameters[16].Value = model.usertypes;
			parameters[17].Value = model.userloadsname;
			parameters[18].Value = model.userloadsno;
			parameters[19].Value = model.usercommunity;
			parameters[20].Value = model.userbuildings;
			parameters[21].Value = model.userunits;
			parameters[22].Value = model.userhousenos;
			parameters[23].Value = model.usermachinenos;
			parameters[24].Value = model.gongnuanstatus;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int clientid)
		{
			
			// Deletes the rows whose clientid matches, the id returned by Add.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_member_client ");
			strSql.Append(" where clientid=@clientid ");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 删除一个组下的所有数据
        /// </summary>
        public int DeleteGroup(int groupid)
        {

            // Clears every client in a group at once, for example groupid 4 deletes all rows whose
            // groupid is 4.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_member_client ");
            strSql.Append(" where groupid=@groupid ");
            SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
            parameters[0].Value = groupid;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblMemberClient GetModel(int clientid)
		{
			
			// Reads from member_group_client_view rather than the table, and
			// DataTablesHelper.getTblMemberClientall builds the model from the first row; null
			// comes back when no row matches.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from member_group_client_view with(nolock) ");
			strSql.Append(" where clientid=@clientid ");
			SqlParameter[] parameters = {
					new SqlParameter("@clientid", SqlDbType.Int,4)			};
			parameters[0].Value = clientid;

			Model.TblMemberClient model=new Model.TblMemberClient();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataTablesHelper.getTblMemberClientall(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListMobile(string strWhere)
		{
			// Returns only the mobile column straight from the table; strWhere must not be null,
			// is appended verbatim, and "" means all rows.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select mobile ");
			strSql.Append(" FROM tbl_member_client with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

        /// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
        {
            // Same filter rules as GetListMobile, but selects every view column with no sort
            // order.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM member_group_client_view with(nolock) ");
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
			// A Top of zero or less drops the TOP clause; Top 20, strWhere "groupid=3" and
			// filedOrder "clientid desc" give "select  top 20 * FROM member_group_client_view
			// with(nolock)  where groupid=3 order by clientid desc". filedOrder must not be empty.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM member_group_client_view with(nolock) ");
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
		public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
		{

            // Same getdataset call as the other DAO classes: TableName chooses what is paged over,
            // PageIndex maps to @intPageNo, PageSize to @intPageSize, and @RecordCount comes back
            // through recordcount.
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar, 500),
					new SqlParameter("@TableName", SqlDbType.VarChar, 50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar, 4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200),
					new SqlParameter("@intPageNo",SqlDbType.Int),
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

		#endregion  BasicMethod
	}
}
