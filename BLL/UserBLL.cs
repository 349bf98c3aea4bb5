/*
 * Business layer for Model.user and the user-linked interface, package and menu tables, almost
 * entirely forwarding to one SQLServerDAL.UserDao per instance. The remaining methods turn the
 * DAO's DataSets into model lists or lookup dictionaries. Row mapping is split between
 * hand-written loops that parse columns by name and Common.DataTablesHelper helpers; some callers
 * filter the helpers' null results and some do not. GetModelByCache puts LTP.Common.DataCache in
 * front of GetModel(int), while GetUsers and the two dictionary builders reuse DataTableToList.
 * AddInterface without ismms consults InterfaceBLL, and InterfaceUserTips queries through
 * Common.DbHelperSQL directly.
 */
using System;
using System.Collections.Generic;

using System.Data;
using LTP.Common;


namespace BLL
{
	/// <summary>
	/// tbl_user
	/// </summary>
	public class UserBLL
	{

		/// <summary>
		/// Each UserBLL owns its own DAO. GetUsers creates a second UserBLL, and so a second DAO,
		/// for its lookup.
		/// </summary>
		private readonly SQLServerDAL.UserDao dal=new SQLServerDAL.UserDao();
		public UserBLL()
		{}
        #region BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool AccountExists(string account)
        {
            return dal.AccountExists(account);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int userid)
        {
            return dal.Exists(userid);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool IsSubExists(int userid)
        {
            return dal.IsSubExists(userid);
        }

     

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExists(string account, string password)
        {
            // The isExists overloads check by account, by account and password, or by those plus a
            // userid string. Every check is decided in the DAO.
            return dal.isExists(account, password);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExists(string account)
        {
            return dal.isExists(account);
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExists(string account, string password, string userid)
        {
            return dal.isExists(account, password, userid);
        }

        /// <summary>
        /// GetModel overloads find a user by account and password, by those plus userid, or by
        /// numeric id. None of them use the cache.
        /// </summary>
        public Model.user GetModel(string account, string password)
        {
            return dal.GetModel(account, password);
        }

        public Model.user GetModelAlls(string where)
        {
            return dal.GetModelAlls(where);
        }

        public Model.user GetModel(string account, string password, string userid)
        {
            return dal.GetModel(account, password, userid);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.user model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// Ids and the ismms flag are passed as strings; any conversion happens in the DAO.
        /// </summary>
        public int AddInterface(string userid, string interfaceid,string ismms)
        {
            return dal.AddInterface(userid, interfaceid,ismms);
        }
        /// <summary>
        /// 不带ismms: 按通道自身的ismms绑定
        /// </summary>
        public int AddInterface(string userid, string interfaceid)
        {
            // The interface's own ismms, read through a new InterfaceBLL, becomes a string by
            // concatenation with "". A non-numeric interfaceid makes int.Parse throw
            // FormatException. If GetModel returns null, reading ismms throws
            // NullReferenceException, and nothing is bound.
            return dal.AddInterface(userid, interfaceid, new InterfaceBLL().GetModel(int.Parse(interfaceid)).ismms + "");
        }
        public int AddPackages(string userid, string packageid,string ismms)
        {
            return dal.AddPackages(userid,packageid,ismms);
        }
        public int AddMenu(string userid, string menuid)
        {
            return dal.AddMenu(userid, menuid);
        }
        public int AddMenuclient(string userid, string menuid)
        {
            return dal.AddMenuclient(userid, menuid);
        }

        /// <summary>
        /// 更新帐号
        /// </summary>
        public int UpdateAccount(Model.user model)
        {
            return dal.UpdateAccount(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int UpdateParentPoint(int parentuserid, int point, int all)
        {
            // All three ints go to the DAO unchanged; how point and all are applied is decided
            // there.
            return dal.UpdateParentPoint(parentuserid, point, all);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int UpdatePoint(int parentuserid, int point, int all)
        {
            return dal.UpdatePoint(parentuserid, point, all);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.user model)
        {
            return dal.Update(model);
        }


        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExistExtno(string extno, int userid)
        {
            return dal.isExistExtno(extno,userid);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool isExistExtno(string extno)
        {
            return dal.isExistExtno(extno);
        }

        /// <summary>
        /// 更新密码
        /// </summary>
        public int UpdatePass(Model.user model)
        {
            return dal.UpdatePass(model);
        }

        /// <summary>
        /// 更新加密码
        /// </summary>
        public int UpdateBirth(Model.user model)
        {
            return dal.UpdateBirth(model);
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int userid)
        {

            return dal.Delete(userid);
        }
        public int UpdateImgInfo(string imgInfo, string userid)
        {
            return dal.UpdateImgInfo(imgInfo, userid);
        }
        public void DeleteInterface(string sql)
        {
            // Caller-built SQL text is passed on as is; this layer neither inspects nor changes
            // it.
            dal.DeleteInterface(sql);
        }
        public int ExecuteSql(string sql)
        {
            // Returns the DAO's integer result for the given SQL text.
            return dal.ExecuteSql(sql);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.user GetModel(int userid)
        {
            return dal.GetModel(userid);
        }


        /// <summary>
        /// 得到用户ID
        /// </summary>
        public int GetUserId(string account)
        {
            return dal.GetUserId(account);
        }
        public string GetUsers(string whereStr)
        {
            // Builds a fragment beginning with " and " so that it can be appended to an existing
            // condition.
            string wherestr = "";
            // A separate UserBLL runs GetModelList with whereStr to find the matching users.
            UserBLL user = new UserBLL();
            System.Collections.Generic.List<Model.user> lstUser = user.GetModelList(whereStr);
            if (lstUser != null && lstUser.Count > 0)
            {
                // Seeding with "0" lets every id be appended with a leading comma; for example,
                // users 3 and 7 give " and userid in(0,3,7)".
                string users = "0";
                foreach (Model.user userInfo in lstUser)
                {
                    users = users + "," + userInfo.userid;
                }
                wherestr += " and userid in(" + users + ")";
            }
            else
            {
                // With no matching users the fragment becomes " and userid='0'", limiting the
                // outer query to rows whose userid is 0.
                wherestr += " and userid='0'";
            }
            return wherestr;
        }
        /// <summary>
        /// 得到客户分组名
        /// </summary>
        public string GetInterfaceGroupName(int interfaceGroupId)
        {
            // The integer id is concatenated into the query text; top 1 keeps one row, and the
            // string returned is whatever GetStringName produces.
            return dal.GetStringName(" select top 1 interfaceGroupName from tbl_interfaceGroup where interfaceGroupId=" + interfaceGroupId);
        }

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.user GetModelByCache(int userid)
		{

            // For example, userid 12 gives "userModel-12". On a miss only a non-null model is
            // stored, for ModelCache minutes from now, with TimeSpan.Zero as the last argument.
            string CacheKey = "userModel-" + userid;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				try
				{
					objModel = dal.GetModel(userid);
					if (objModel != null)
					{
						int ModelCache =LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch(Exception ex )
				{
                    // Failures are logged as message, source and full text and then swallowed, so
                    // the caller gets null just as for a missing user.
                    Common.LogsHelper.Error("UserBLL {0} # ", ex.Message);
                    Common.LogsHelper.Error("UserBLL {0} # ", ex.Source);
                    Common.LogsHelper.Error("UserBLL {0} # ", ex.ToString());
				}
			}
            return (Model.user)objModel;
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.userinterface> GetInterfaceList(string strWhere)
        {
            DataSet ds = dal.GetInterfaceList(strWhere);
            // Tables[0] is read unchecked here and in the other list getters except GetPageList,
            // so a DataSet with no tables throws.
            return DataTableToInterfaceList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblUserpackage> GetPackagesList(string strWhere)
        {
            DataSet ds = dal.GetPackagesList(strWhere);
            // Package rows are built by DataTablesHelper.getTblUserpackages through
            // DataTableToTblUserpackageList.
            return DataTableToTblUserpackageList(ds.Tables[0]);
        }

        /// <summary>
        /// 得到自定义包列表
        /// </summary>
        public List<Model.TblUserpackage> DataTableToTblUserpackageList(DataTable dt)
        {
            List<Model.TblUserpackage> modelList = new List<Model.TblUserpackage>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblUserpackage model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows for which the helper returns null are dropped, so the list can be
                    // shorter than the table.
                    model = Common.DataTablesHelper.getTblUserpackages(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得分组数据列表(菜单)
        /// </summary>
        public List<Model.menu> GetGroupMenuUserList(string groupList, string tables, string strWhere)
        {
            DataSet ds = dal.GetGroupList(groupList, tables, strWhere);
            // groupList, tables and strWhere go to the DAO's GetGroupList, and each row is turned
            // into a menu by getmenuids.
            return GroupDataTableToUserMenuList(ds.Tables[0]);
        }
        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中(菜单)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.menu> GroupDataTableToUserMenuList(DataTable dt)
        {
            List<Model.menu> modelList = new List<Model.menu>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.menu model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Whatever the helper returns is added as is, so the list has exactly one
                    // entry per row, unlike DataTableToMenuList, which skips nulls.
                    model = Common.DataTablesHelper.getmenuids(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表(菜单)
        /// </summary>
        public List<Model.usermenu> GetMenuUserList(string strWhere)
        {
            DataSet ds = dal.GetUserMenuList(strWhere);
            return DataTableToUserMenuList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表(菜单)
        /// </summary>
        public List<Model.usermenuclient> GetMenuUserclientList(string strWhere)
        {
            DataSet ds = dal.GetUserMenuclientList(strWhere);
            return DataTableToUserMenuclientList(ds.Tables[0]);
        }


        /// <summary>
        /// 获得数据列表(菜单)
        /// </summary>
        public List<Model.menu> GetMenuList(string strWhere)
        {
            DataSet ds = dal.GetMenuList(strWhere);
            return DataTableToMenuList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表(菜单)
        /// </summary>
        public List<Model.menuclient> GetMenuclientList(string strWhere)
        {
            DataSet ds = dal.GetMenuclientList(strWhere);
            return DataTableToMenuclientList(ds.Tables[0]);
        }
		#endregion BasicMethod

        #region ExtensionMethod

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
		public List<Model.user> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Shares its mapper with paging and the dictionary builders, so all of their contents
			// depend on DataTablesHelper.getuser.
			return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.user> GetUserForAccountUsernameList(string strWhere)
        {
            DataSet ds = dal.GetUserForAccountUsernameList(strWhere);
            return DataTableUserForAccountUsernameToList(ds.Tables[0]);
        }

        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.user> DataTableUserForAccountUsernameToList(DataTable dt)
        {
            List<Model.user> modelList = new List<Model.user>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.user model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.user();
                    // Only userid, account, realname and custgroupid are read, so the DAO's query
                    // must return all four names or the row indexer throws. The two ids stay at
                    // their defaults when the column is NULL.
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    model.account = dt.Rows[n]["account"].ToString();
                    model.realname = dt.Rows[n]["realname"].ToString();
                    if (dt.Rows[n]["custgroupid"].ToString() != "")
                    {
                        model.custgroupid = int.Parse(dt.Rows[n]["custgroupid"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }
		/// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		public List<Model.user> DataTableToList(DataTable dt)
		{
			List<Model.user> modelList = new List<Model.user>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.user model;
				for (int n = 0; n < rowsCount; n++)
				{
					// All column mapping is delegated to DataTablesHelper.getuser, and the result
					// is added without a null check.
					model = Common.DataTablesHelper.getuser(dt.Rows[n]);
					modelList.Add(model);
				}
			}
			return modelList;
        }

        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.userinterface> DataTableToInterfaceList(DataTable dt)
        {
            List<Model.userinterface> modelList = new List<Model.userinterface>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.userinterface model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.userinterface();
                    // A NULL column gives "" and leaves the id at its default; non-numeric text
                    // throws FormatException.
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["interfaceid"].ToString() != "")
                    {
                        model.interfaceid = int.Parse(dt.Rows[n]["interfaceid"].ToString());
                    }

                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中(菜单)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.usermenu> DataTableToUserMenuList(DataTable dt)
        {
            List<Model.usermenu> modelList = new List<Model.usermenu>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.usermenu model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // One entry per row with no null filter.
                    model = Common.DataTablesHelper.getusermenuall(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中(菜单)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.menu> DataTableToMenuList(DataTable dt)
        {
            List<Model.menu> modelList = new List<Model.menu>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.menu model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the helper maps to null are skipped.
                    model = Common.DataTablesHelper.getmenuall(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中(菜单)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.usermenuclient> DataTableToUserMenuclientList(DataTable dt)
        {
            List<Model.usermenuclient> modelList = new List<Model.usermenuclient>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.usermenuclient model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // One entry per row with no null filter, unlike DataTableToMenuclientList.
                    model = Common.DataTablesHelper.getusermenuclientall(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 将DataTable的List复制到新的Model对象LIST中(菜单)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.menuclient> DataTableToMenuclientList(DataTable dt)
        {
            List<Model.menuclient> modelList = new List<Model.menuclient>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.menuclient model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the helper maps to null are skipped.
                    model = Common.DataTablesHelper.getmenuclientall(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Forwards an empty condition string to this class's one-argument GetList.
			return GetList("");
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.user> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table and key column are fixed to "tbl_user" and "userid", and exceptions
            // propagate. No tables yields null, with recordcount as set by the DAO.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_user", "userid", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0)
                return null;
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public Dictionary<int, string> GetModelDicIdAccount(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			List<Model.user> lstUser =DataTableToList(ds.Tables[0]);
            Dictionary<int, string> DIC_ID_ACCOUNT = new Dictionary<int, string>();
            if (lstUser != null && lstUser.Count > 0)
            {
                foreach (Model.user user in lstUser)
                {
                    // The indexer assignment means a repeated userid overwrites the earlier entry
                    // instead of throwing; two rows with id 5 keep the later account.
                    DIC_ID_ACCOUNT[user.userid] = user.account;
                }
            }
            return DIC_ID_ACCOUNT;
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public Dictionary<int, string> GetModelDicIdRealname(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			List<Model.user> lstUser =DataTableToList(ds.Tables[0]);
            Dictionary<int, string> DIC_ID_Realname = new Dictionary<int, string>();
            if (lstUser != null && lstUser.Count > 0)
            {
                foreach (Model.user user in lstUser)
                {
                    // As with the account dictionary, a repeated userid keeps the last realname
                    // seen.
                    DIC_ID_Realname[user.userid] = user.realname;
                }
            }
            return DIC_ID_Realname;
        }
        /// <summary>
        /// 用户所在通道组的用户提醒
        /// </summary>
        public object InterfaceUserTips(int userid)
        {
            // Joins tbl_user to tbl_interfaceGroup on interfaceGroupId, with userid sent as a SQL
            // parameter. The raw scalar from GetSingle is returned, so callers must cast it and
            // handle the no-match result.
            return Common.DbHelperSQL.GetSingle(" select top 1 g.userTips from tbl_interfaceGroup g, tbl_user u where g.interfaceGroupId=u.interfaceGroupId and u.userid=@userid", new System.Data.SqlClient.SqlParameter("@userid", userid));
        }

        /// <summary>
        /// 客户菜单权限: menuid => menuid
        /// </summary>
        public Dictionary<int, int> GetMenuUserclientDics(string strWhere)
        {
            Dictionary<int, int> dic = new Dictionary<int, int>();
            foreach (Model.usermenuclient m in GetMenuUserclientList(strWhere))
            {
                // Key and value are both menuid, so the dictionary acts as a set; duplicate menu
                // rows collapse into one entry.
                dic[m.menuid] = m.menuid;
            }
            return dic;
        }

        public bool isExistsMobile(string mobile)
        {
            return dal.isExistsMobile(mobile);
        }

        public Model.user GetTestModelType(string account, string password, string userdefinetype)
        {
            return dal.GetTestModelType(account, password, userdefinetype);
        }

        public Model.user GetTestModelForMobile(string mobile)
        {
            return dal.GetTestModelForMobile(mobile);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public List<Model.user> GetModelList(int Top, string strWhere, string filedOrder)
        {
            // Top-N variant: the DAO's first table goes through DataTableToList like the unbounded
            // GetModelList.
            DataSet ds = dal.GetList(Top, strWhere, filedOrder);
            return DataTableToList(ds.Tables[0]);
        }

        public Model.user GetModelId(string userid)
        {
            // The string userid is parsed here, so non-numeric text throws FormatException before
            // the DAO is called. This path bypasses the cache.
            return dal.GetModel(int.Parse(userid));
        }

        public int UpdateSign(Model.user model)
        {
            return dal.UpdateSign(model);
        }
		#endregion  ExtensionMethod
	}


}
