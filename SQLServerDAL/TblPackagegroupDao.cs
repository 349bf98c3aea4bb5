/*
 * Manages package groups in tbl_packagegroup, the tbl_packagerelation rows that link a group to
 * packages in tbl_package, and the tbl_user rows that point at a group through packageGroupId.
 * Every method builds one statement and runs it through DbHelperSQL, so each call is its own round
 * trip and no method wraps several in a transaction. Add calls Exists first and refuses a group
 * whose name is already stored. Removing a group touches three tables through separate methods
 * (Delete, DeleteRelation or DeleteRelations, DeleteUser), and this class never calls them
 * together, so combining them is up to the caller.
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
	/// 数据访问类:tbl_packagegroup
	/// </summary>
	public class TblPackagegroupDao
	{
		public TblPackagegroupDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		// The maximum comes from the packageGroupId column, which is the key used by Update,
		// Delete and GetModel.
		return Common.DbHelperSQL.GetMaxID("packageGroupId", "tbl_packagegroup"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string packageGroupName)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) ");
			strSql.Append("from tbl_packagegroup ");
			// The match is on the name, not the id, and it is the check Add relies on to keep
			// names from repeating.
			strSql.Append("where packageGroupName=@packageGroupName ");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupName", SqlDbType.VarChar,50)			};
			parameters[0].Value = packageGroupName;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.TblPackagegroup model)
		{
            // A name that already exists makes Add return -1 without inserting. This keeps -1
            // apart from 0 (no identity returned) and from a positive new id.
            if (Exists(model.packageGroupName))
            {
                return -1;
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_packagegroup ");
			strSql.Append("(packageGroupName, remark, IsMms, userTips, ");
            strSql.Append("smsLength) ");
			strSql.Append("values ");
			strSql.Append("(@packageGroupName, @remark, @IsMms, @userTips, ");
            strSql.Append("@smsLength); ");
			// The SELECT runs in the same batch as the INSERT, so SCOPE_IDENTITY() yields the
			// packageGroupId just created.
			strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupName", SqlDbType.VarChar,1024),
					new SqlParameter("@remark", SqlDbType.VarChar,1024),
					new SqlParameter("@IsMms", SqlDbType.Int,4),
					new SqlParameter("@userTips", SqlDbType.VarChar,1024),
					new SqlParameter("@smsLength", SqlDbType.Int,4)};
			// These indexes follow the order of the parameter array, so adding a column needs
			// matching changes in the SQL, the array and here.
			parameters[0].Value = model.packageGroupName;
			parameters[1].Value = model.remark;
			parameters[2].Value = model.IsMms;
			parameters[3].Value = model.userTips;
			parameters[4].Value = model.smsLength;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
			// A null from GetSingle becomes 0. Otherwise the identity is converted to int.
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
		public int Update(Model.TblPackagegroup model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_packagegroup set ");
			strSql.Append("packageGroupName=@packageGroupName, ");
            strSql.Append("remark=@remark, ");
			strSql.Append("IsMms=@IsMms, ");
			strSql.Append("userTips=@userTips, ");
            strSql.Append("smsLength=@smsLength ");
			// All five data columns are overwritten for the row keyed by model.packageGroupId, and
			// the name is not checked against Exists here.
			strSql.Append(" where packageGroupId=@packageGroupId ");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4),
					new SqlParameter("@packageGroupName", SqlDbType.VarChar,1024),
					new SqlParameter("@remark", SqlDbType.VarChar,1024),
					new SqlParameter("@IsMms", SqlDbType.Int,4),
					new SqlParameter("@userTips", SqlDbType.VarChar,1024),
					new SqlParameter("@smsLength", SqlDbType.Int,4)};
			parameters[0].Value = model.packageGroupId;
			parameters[1].Value = model.packageGroupName;
			parameters[2].Value = model.remark;
			parameters[3].Value = model.IsMms;
			parameters[4].Value = model.userTips;
			parameters[5].Value = model.smsLength;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(string strSql)
		{			
			// The text is run exactly as given, with no parameters, and the caller gets back
			// ExecuteSql's result.
			return DbHelperSQL.ExecuteSql(strSql);
		}
        
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int packageGroupId)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_packagegroup ");
			// Only the group row is removed. Its tbl_packagerelation rows and the users pointing
			// at it are left for DeleteRelation(s) and DeleteUser.
			strSql.Append(" where packageGroupId=@packageGroupId ");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
			parameters[0].Value = packageGroupId;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.TblPackagegroup GetModel(int packageGroupId)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * ");
			strSql.Append("from tbl_packagegroup with(nolock) ");
			strSql.Append("where packageGroupId=@packageGroupId ");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
			parameters[0].Value = packageGroupId;

			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				// The first row is mapped by DataTablesHelper.getTblPackagegroups. When no row
				// matches, the method returns null.
				return DataTablesHelper.getTblPackagegroups(ds.Tables[0].Rows[0]);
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
			strSql.Append("FROM tbl_packagegroup with(nolock) ");
			// strWhere must not be null because Trim is called on it. An empty value lists every
			// group.
			if(strWhere.Trim()!="")
			{
				strSql.Append("where "+strWhere+" ");
			}
			// The result is always in ascending packageGroupId order, whatever filter is given.
			strSql.Append("order by packageGroupId asc ");
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			// Top of 0 or less omits TOP and returns all matching rows. filedOrder is appended
			// after "order by" unchanged, so it must be non-empty.
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append("FROM tbl_packagegroup with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append("where "+strWhere+" ");
			}
			strSql.Append("order by " + filedOrder);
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
			// @RecordCount comes back from the getdataset procedure and is passed out through
			// recordcount.
			parameters[7].Direction = ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
		}

        /// <summary>
        /// 判断是否存在参数组关联用户
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <returns>true存在 false不存在</returns>
        public bool isRelationUsed(int packageGroupId, int IsMms)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) ");
            strSql.Append("from tbl_user ");
            strSql.Append("where packageGroupId=@packageGroupId ");
            // Only users with isdelete=0 are counted, so a group used only by deleted users
            // reports false.
            strSql.Append("and isdelete=0 ");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)			};
            parameters[0].Value = packageGroupId;

            return DbHelperSQL.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获取参数组关联的用户
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <param name="IsMms"></param>
        /// <returns></returns>
        public DataSet GetRelationUserList(int packageGroupId, int IsMms)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append("from tbl_user ");
            // There is no isdelete filter here, so this list can include users that isRelationUsed
            // does not count.
            strSql.Append("where packageGroupId=@packageGroupId ");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)			};
            parameters[0].Value = packageGroupId;

            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 删除套餐组内的套餐列表
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <returns></returns>
        public int DeleteRelations(int packageGroupId)
        {

            StringBuilder strSql = new StringBuilder();
            // Removes every package link of the group in one statement, and returns ExecuteSql's
            // result. DeleteRelation below runs the same statement.
            strSql.Append("delete from tbl_packagerelation ");
            strSql.Append("where packageGroupId=@packageGroupId ");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
            parameters[0].Value = packageGroupId;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 删除参数组相关用户,置为0
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <returns></returns>
        public int DeleteUser(int packageGroupId)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_user ");
            // Users are not deleted. Their packageGroupId is set to 0, which detaches every user
            // of this group at once.
            strSql.Append("set packageGroupId=0 ");
            strSql.Append("where packageGroupId=@packageGroupId ");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
            parameters[0].Value = packageGroupId;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		#endregion  BasicMethod

        #region 套餐关联关系

		/// <summary>
		/// 删除关联套餐关系
		/// </summary>
		public int DeleteRelation(int packageGroupId)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Same statement as DeleteRelations: all links of the group are removed before new
			// ones are added with AddRelation.
			strSql.Append("delete from tbl_packagerelation ");
            strSql.Append(" where packageGroupId=@packageGroupId ");
			SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
			parameters[0].Value = packageGroupId;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
		}

        /// <summary>
        /// 增加一条关联套餐关系
        /// </summary>
        public int AddRelation(Model.TblPackagerelation model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_packagerelation ");
            strSql.Append("(packageGroupId, packageId) ");
            strSql.Append("values ");
            strSql.Append("(@packageGroupId, @packageId); ");
            // The INSERT and SCOPE_IDENTITY run as one batch so the new link's identity comes
            // back. Nothing checks whether the same group and package pair is already linked.
            strSql.Append("select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4),
					new SqlParameter("@packageId", SqlDbType.Int,4)};
            parameters[0].Value = model.packageGroupId;
            parameters[1].Value = model.packageId;

            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            // A null result is reported as 0, and otherwise the new relation id is returned.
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
        /// 创建数据集根据主键查找套餐关联关系
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <returns></returns>
        public DataSet GetRelationList(int packageGroupId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.*, b.point, b.package, b.packagetype, b.money, b.ismms, b.packagedesc ");
            strSql.Append(" FROM tbl_packagerelation a, tbl_package b ");
            // The comma join is an inner join, so a link whose packageId has no row in tbl_package
            // is left out. Each row carries the link columns plus the package's point, price and
            // type fields.
            strSql.Append(" where a.packageId=b.id and a.packageGroupId=@packageGroupId ");
            SqlParameter[] parameters = {
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
            parameters[0].Value = packageGroupId;

            return DbHelperSQL.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 创建数据集根据语句查找套餐关联关系
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public DataSet GetRelationList(string @where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select a.*, b.point, b.package, b.packagetype, b.money, b.ismms, b.packagedesc ");
            strSql.Append(" FROM tbl_packagerelation a, tbl_package b ");
            strSql.Append(" where a.packageId=b.id ");
            // A null or empty filter returns all links that join to a package. Otherwise the text
            // is added after " and ", so it can use the a. and b. aliases.
            if (!string.IsNullOrEmpty(@where))
            {
                strSql.Append(" and ").Append(@where);
            }

            return DbHelperSQL.Query(strSql.ToString());
        }

        #endregion

        /// <summary>
        /// 修改套餐绑定货关联用户的smslenth
        /// </summary>
        /// <param name="packageGroupId"></param>
        /// <returns>true修改成功 false修改失败</returns>
        public bool updateUserSmsLength(int packageGroupId, int smsLength)
        {
            StringBuilder strSql = new StringBuilder();
            // smsLength is written to the smslong column of every user in the group, with no
            // isdelete filter.
            strSql.Append("update tbl_user set smslong=@smsLength ");
            strSql.Append(" where packageGroupId=@packageGroupId ");
            SqlParameter[] parameters = {
					new SqlParameter("@smsLength", SqlDbType.Int,4),
					new SqlParameter("@packageGroupId", SqlDbType.Int,4)
			};
            parameters[0].Value = smsLength;
            parameters[1].Value = packageGroupId;

            // Returns true when at least one user row changed. A group with no users gives false
            // even though the statement ran.
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters) > 0;
        }
	}
}
