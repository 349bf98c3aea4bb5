/*
 * Wraps TblPackagegroupDao to manage package groups together with their relation rows and the
 * users tied to them. Group records go through exists, add, update, delete and read calls.
 * Relation records are added, read by group id or by a filter string, and deleted through three
 * separate calls. Users linked to a group are read with an IsMms flag. Every list result comes
 * from the first table of a DataSet and is mapped row by row with a Common.DataTablesHelper
 * function chosen for each model type.
 */
using Model;
using System.Data;  
using System.Collections.Generic;
using Common;
using LTP.Common;
namespace BLL
{
	/// <summary>
	/// TblPackagegroup
	/// </summary>
	public class TblPackagegroupBLL
	{   
		/// <summary>
		/// Created once per instance and shared by all group, relation and user calls.
		/// </summary>
		private readonly SQLServerDAL.TblPackagegroupDao dal=new SQLServerDAL.TblPackagegroupDao();
		public TblPackagegroupBLL()
		{}

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        #region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string packageGroupName)
		{
			// Existence is checked by group name, while Delete and GetModel take the numeric group
			// id.
			return dal.Exists(packageGroupName);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.TblPackagegroup model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.TblPackagegroup model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int packageGroupId)
		{
			
			return dal.Delete(packageGroupId);
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblPackagegroup GetModel(int packageGroupId)
        {
            return dal.GetModel(packageGroupId);
        }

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
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblPackagegroup> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Tables[0] is read without checking the table count, so a DataSet with no tables
			// throws here.
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.TblPackagegroup> DataTableToList(DataTable dt)
		{
			List<Model.TblPackagegroup> modelList = new List<Model.TblPackagegroup>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				Model.TblPackagegroup model;
				for (int n = 0; n < rowsCount; n++)
				{
					// There is no null check: whatever the helper returns for a row is added,
					// unlike in the user mapping further down.
					model = Common.DataTablesHelper.getTblPackagegroups(dt.Rows[n]);
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.TblPackagegroup> GetPageList(int PageSize,int PageIndex,string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			// Pages tbl_packagegroup keyed on packageGroupId; it returns null when the data layer
			// gives back no table, otherwise a list that may be empty.
			DataSet ds = dal.GetList(PageSize,PageIndex,strWhere, TableList, "tbl_packagegroup", "packageGroupId", SelectOrder,out recordcount);
			if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}


        /// <summary>
        /// 判断品牌通道套餐是否用过
        /// </summary>
        public bool isRelationUsed(int packageGroupId, int IsMms)
        {
            // Takes the same id and IsMms pair as GetRelationUserList but returns only a yes or no
            // from the data layer.
            return dal.isRelationUsed(packageGroupId, IsMms);
        }


        /// <summary>
        /// 获取用户关联套餐记录
        /// </summary>
        public List<Model.user> GetRelationUserList(int packageGroupId, int IsMms)
        {
            DataSet ds = dal.GetRelationUserList(packageGroupId, IsMms);
            // Assumes the result holds at least one table; Tables[0] throws otherwise.
            return DataTableRelationUserToList(ds.Tables[0]);
        }


		/// <summary>
        /// 删除用户的短信长度配置
        /// </summary>
        public int DeleteRelations(int packageGroupId)
        {

			// DeleteRelations, DeleteUser and DeleteRelation each take only the group id and
			// return the data layer's int unchanged; this class enforces no order among them.
			return dal.DeleteRelations(packageGroupId);
        }


		/// <summary>
        /// 删除用户表的短信长度配置
        /// </summary>
        public int DeleteUser(int packageGroupId)
        {

			return dal.DeleteUser(packageGroupId);
        }

		/// <summary>
        /// 删除用户的短信长度配置
        /// </summary>
        public int DeleteRelation(int packageGroupId)
        {

			return dal.DeleteRelation(packageGroupId);
        }

		/// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddRelation(Model.TblPackagerelation model)
        {
            return dal.AddRelation(model);
        }

		/// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPackagerelation> GetRelationModelList(int packageGroupId)
        {
            // Two overloads read relation rows, this one by group id and the next by a filter
            // string, and both feed DataTableRelationToList.
            DataSet ds = dal.GetRelationList(packageGroupId);
            return DataTableRelationToList(ds.Tables[0]);
        }

		/// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblPackagerelation> GetRelationModelList(string where)
        {
            DataSet ds = dal.GetRelationList(where);
            return DataTableRelationToList(ds.Tables[0]);
        }

		/// <summary>
		/// Maps each row with getTblPackagerelations and keeps every result, null or not, in row
		/// order; an empty table yields an empty list, never null.
		/// </summary>
		public List<Model.TblPackagerelation> DataTableRelationToList(DataTable dt)
        {
            List<Model.TblPackagerelation> modelList = new List<Model.TblPackagerelation>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {

                Model.TblPackagerelation model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = Common.DataTablesHelper.getTblPackagerelations(dt.Rows[n]);
                    modelList.Add(model);
                }
            }
            return modelList;
        }

		/// <summary>
		/// Uses the same loop as the relation mapper, but rows the helper turns into null are
		/// dropped, so three rows with one null give a list of two.
		/// </summary>
		public List<Model.user> DataTableRelationUserToList(DataTable dt)
        {
            List<Model.user> modelList = new List<Model.user>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {

                Model.user model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = Common.DataTablesHelper.getuser(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 更新用户的短信长度
        /// </summary>
        public bool updateUserSmsLength(int packageGroupId, int smsLength)
        {

            // Returns the data layer's bool as it is, with no check on smsLength here.
            return dal.updateUserSmsLength(packageGroupId, smsLength);
        }

		#endregion  BasicMethod
	}
}
