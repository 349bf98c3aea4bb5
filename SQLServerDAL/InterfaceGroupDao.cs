/*
 * Manages three things: interface groups in tbl_InterfaceGroup, the links between groups and
 * interfaces in tbl_interfaceRelation, and the tbl_user rows that point at a group. Every method
 * builds a SQL string, binds typed SqlParameter values where it takes scalar arguments, and
 * delegates execution to DbHelperSQL, returning its count, DataSet, scalar or bool. Only Add keeps
 * group names unique, by calling Exists before inserting; Update does no such check. Deleting a
 * group leaves its relation rows in place, because those are removed separately through
 * DeleteRelations. isRelationUsed and GetRelationUserList show which users still reference a
 * group.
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
	/// 数据访问类:InterfaceGroupDao
	/// </summary>
	public class InterfaceGroupDao
	{
		/// <summary>
		/// The class holds no fields, so any instance behaves the same as any other.
		/// </summary>
		public InterfaceGroupDao()
		{}

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("interfaceGroupID", "tbl_InterfaceGroup");
        }

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string interfaceGroupName)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_InterfaceGroup");
			// Matches on the group name, not the ID, and Add relies on this to refuse a second
			// group with the same name.
			strSql.Append(" where interfaceGroupName=@interfaceGroupName ");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupName", SqlDbType.VarChar,50)			};
			parameters[0].Value = interfaceGroupName;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.InterfaceGroup model)
		{
			// A duplicate name returns -1 before any insert. This lets callers tell it apart from
			// 0 (no identity came back) and from a positive new interfaceGroupID.
			if (Exists(model.interfaceGroupName)){
				return -1;
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_InterfaceGroup(");
			strSql.Append("interfaceGroupName,remark,IsMms,userTips,smsLength)");
			strSql.Append(" values (");
			strSql.Append("@interfaceGroupName,@remark,@IsMms,@userTips,@smsLength)");
			// SCOPE_IDENTITY returns the identity generated by this insert within the same batch,
			// so GetSingle yields the new group's ID.
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupName", SqlDbType.VarChar,50),
					new SqlParameter("@remark",SqlDbType.VarChar,200),
                    new SqlParameter("@IsMms",SqlDbType.TinyInt,1),
                    new SqlParameter("@userTips",SqlDbType.VarChar,1024),
                    new SqlParameter("@smsLength",SqlDbType.TinyInt,4)
                    };
			parameters[0].Value = model.interfaceGroupName;
			parameters[1].Value = model.remark;
            // IsMms and SmsLength are bound as TinyInt here, which holds 0 to 255, whereas Update
            // binds smsLength as Int.
            parameters[2].Value = model.IsMms;
            parameters[3].Value = model.UserTips;
            parameters[4].Value = model.SmsLength;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				// Convert.ToInt32 turns the numeric value that SCOPE_IDENTITY returns into an int;
				// for example, a new row with identity 12 returns 12.
				return Convert.ToInt32(obj);
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.InterfaceGroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_InterfaceGroup set ");
			strSql.Append("interfaceGroupName=@interfaceGroupName,");
			// IsMms is not in the set list, so a group's SMS or MMS kind is never changed here. No
			// name-uniqueness check runs, unlike in Add.
			strSql.Append("remark=@remark,userTips=@userTips,smsLength=@smsLength");
			strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4),
					new SqlParameter("@interfaceGroupName", SqlDbType.VarChar,50),
					new SqlParameter("@remark", SqlDbType.VarChar,200),
                    new SqlParameter("@userTips",SqlDbType.VarChar,1024),
                    new SqlParameter("@smsLength",SqlDbType.Int,4)
                    };
			parameters[0].Value = model.interfaceGroupID;
			parameters[1].Value = model.interfaceGroupName;
			parameters[2].Value = model.remark;
            parameters[3].Value = model.UserTips;
            parameters[4].Value = model.SmsLength;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 更新数据记录
        /// </summary>
        public int Update(string strSql)
        {
            // Runs the caller's complete statement as given, with no parameters.
            return DbHelperSQL.ExecuteSql(strSql);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int interfaceGroupID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_InterfaceGroup ");
			// Only the group row is removed. Its tbl_interfaceRelation rows stay until
			// DeleteRelations is called, and tbl_user rows keep the old group ID.
			strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
			parameters[0].Value = interfaceGroupID;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.InterfaceGroup GetModel(int interfaceGroupID)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_InterfaceGroup ");
			strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
			SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
			parameters[0].Value = interfaceGroupID;

			Model.InterfaceGroup model=new Model.InterfaceGroup();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// A NULL column arrives as DBNull, whose ToString is empty. The numeric fields are
				// therefore parsed only when a value is present and otherwise keep the model's
				// defaults. A non-numeric value makes int.Parse throw.
				if(ds.Tables[0].Rows[0]["interfaceGroupID"].ToString()!="")
				{
					model.interfaceGroupID=int.Parse(ds.Tables[0].Rows[0]["interfaceGroupID"].ToString());
				}
				// String columns become the empty string when NULL, again through DBNull.ToString.
				model.interfaceGroupName=ds.Tables[0].Rows[0]["interfaceGroupName"].ToString();
				model.remark=ds.Tables[0].Rows[0]["remark"].ToString();
                if (ds.Tables[0].Rows[0]["IsMms"].ToString() != "")
                {
                    model.IsMms = int.Parse(ds.Tables[0].Rows[0]["IsMms"].ToString());
                }
                model.UserTips=ds.Tables[0].Rows[0]["userTips"].ToString();
                if (ds.Tables[0].Rows[0]["smsLength"].ToString() != "")
                {
                    model.SmsLength = int.Parse(ds.Tables[0].Rows[0]["smsLength"].ToString());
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
			strSql.Append(" FROM tbl_InterfaceGroup ");
			// A blank or whitespace strWhere adds no filter, while a null one throws on Trim.
			// Results always come back in ascending interfaceGroupId order.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by interfaceGroupId asc");
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得几行数据记录
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// A Top of zero or less returns every matching row; for example, Top=3 builds "select
			// top 3  * ...". filedOrder is always appended after order by, so it cannot be empty.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_InterfaceGroup ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取用户列表
		/// </summary>
		/// <param name="PageSize">分页大小</param>
		/// <param name="PageIndex">当前页（从1开始）</param>
		/// <param name="strWhere">查询条件</param>
		/// <param name="TableList">查询表的列表</param>
		/// <param name="TableName">视图中的表名</param>
		/// <param name="SelectOrderId">表排序主键（id,no）</param>
		/// <param name="SelectOrder">表排序条件 “muid desc, rid asc”注意muid、rid需要带上表明（m、r）</param>
		/// <param name="recordcount">记录总数</param>
		public  DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder,out int recordcount)
		{

			SqlParameter[] parameters = {
                   new SqlParameter("@TableList",SqlDbType.VarChar,500),
					new SqlParameter("@TableName",SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere",SqlDbType.VarChar,4000),
                    new SqlParameter("@SelectOrderId",SqlDbType.VarChar,20),
                    new SqlParameter("@SelectOrder",SqlDbType.VarChar,200),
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
			// Uses the same mapping as BlackDao's paged GetList: the getdataset procedure does the
			// paging and writes the total into @RecordCount, which returns through recordcount.
			parameters[7].Direction = ParameterDirection.Output;

			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}


        /// <param name="interfaceGroupID">用户组ID</param>
        /// <param name="IsMms">0:SMS 1:MMS</param>
        public bool isRelationUsed(int interfaceGroupID, int IsMms)
        {
            StringBuilder strSql = new StringBuilder();
            // IsMms picks the user column to match: 0 filters on interfaceGroupID (SMS) and 1 on
            // interfaceMMSGroupID (MMS). Callers pass 0 or 1, because the isdelete condition below
            // is joined with "and" onto the where clause built here.
            strSql.Append("select count(1) from tbl_user");

            //0: SMS 1: MMS
            if (IsMms == 0)
            {
                strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
            }
            else if (IsMms == 1)
            {
                strSql.Append(" where interfaceMMSGroupID=@interfaceGroupID ");
            }
            // Only users with isdelete=0 count, so a group referenced solely by deleted users is
            // reported as unused.
            strSql.Append(" and isdelete=0 ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceGroupID;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据通道组ID，查找相关的用户列表
        /// </summary>
        /// <param name="interfaceGroupID">通道组ID</param>
        /// <param name="IsMms">0:SMS 1:MMS</param>
        public System.Data.DataSet GetRelationUserList(int interfaceGroupID, int IsMms)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike isRelationUsed, no isdelete filter applies here, so deleted users are listed
            // too. An IsMms other than 0 or 1 adds no where clause, so every tbl_user row comes
            // back.
            strSql.Append("select * from tbl_user");
            //0: SMS 1: MMS
            if (IsMms == 0)
            {
                strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
            }
            else if (IsMms == 1)
            {
                strSql.Append(" where interfaceMMSGroupID=@interfaceGroupID ");
            }
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceGroupID;

            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一组数据
        /// </summary>
        public int DeleteRelations(int interfaceGroupID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_interfaceRelation ");
            // Removes every interface link of the group in one statement, while the group row
            // itself stays.
            strSql.Append(" where interfaceGroupID=@interfaceGroupID ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceGroupID;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DeleteRelation(int interfaceId)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_interfaceRelation ");
            // Filters by interfaceId rather than by a relation key, so the interface is unlinked
            // from every group it belongs to.
            strSql.Append(" where interfaceId=@interfaceId ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceId", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceId;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddRelation(Model.InterfaceRelation model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_interfaceRelation(");
            strSql.Append("interfaceGroupId,interfaceId)");
            strSql.Append(" values (");
            strSql.Append("@interfaceGroupId,@interfaceId)");
            // Returns the new relation row's identity, or 0 when GetSingle gives null. Nothing
            // here prevents the same group and interface pair from being linked twice.
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupId", SqlDbType.Int,4),
					new SqlParameter("@interfaceId", SqlDbType.Int,4)};

            parameters[0].Value = model.interfaceGroupID;
            parameters[1].Value = model.interfaceID;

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
        /// 获得数据列表
        /// </summary>
        public DataSet GetRelationList(int interfaceGroupID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.*,b.InterfaceName,b.Errstatus,b.interfacetype,b.Status ");
            strSql.Append(" FROM tbl_interfaceRelation a, tbl_interface b ");
            // The comma join with this where clause acts as an inner join, so relations whose
            // interface row is missing from tbl_interface are left out. Each row adds
            // InterfaceName, Errstatus, interfacetype and Status to the relation columns.
            strSql.Append(" where a.interfaceId=b.InterfaceID and a.interfaceGroupID=@interfaceGroupID ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceGroupID;

            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表2
        /// </summary>
        public DataSet GetRelationList(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.*,b.InterfaceName,b.Errstatus,b.interfacetype,b.Status ");
            strSql.Append(" FROM tbl_interfaceRelation a, tbl_interface b ");
            strSql.Append(" where a.interfaceId=b.InterfaceID ");
            // A null or empty where adds nothing. Otherwise it is joined with "and", so it must be
            // a bare condition such as "a.interfaceGroupID=5", with no leading "where".
            if (!String.IsNullOrEmpty(where))
            {
                strSql.Append(" and ").Append(where);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }


        /// <summary>
        /// 更新此用户组下的所有用户的提交长短信定义。
        /// </summary>
        /// <param name="interfaceGroupID">用户组ID</param>
        /// <param name="smsLength">长短信定义</param>
        public bool updateUserSmsLength(int interfaceGroupID, int smsLength)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user set smslong=@smsLength ");
            // Only users whose interfaceGroupId matches are updated, not those linked through
            // interfaceMMSGroupID, and deleted users are included.
            strSql.Append(" where interfaceGroupId=@interfaceGroupID ");
            SqlParameter[] parameters = {
					new SqlParameter("@smsLength", SqlDbType.Int,4),
					new SqlParameter("@interfaceGroupID", SqlDbType.Int,4)			};
            parameters[0].Value = smsLength;
            parameters[1].Value = interfaceGroupID;

            // Returns true only when ExecuteSql returns more than zero. A group with no users
            // therefore yields false even though the statement ran.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }
     }
}
