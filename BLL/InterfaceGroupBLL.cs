/*
 * Business-layer access to interface groups and to their links with interfaces and users. All
 * storage goes through the SQLServerDAL.InterfaceGroupDao held in dal. The basic methods cover
 * create, read, update and delete on groups. The extension methods add relation rows, delete them
 * by group or by interface, list them by group id or by filter string, check whether a group is in
 * use, list the users tied to a group, and pass a new SMS length for a group to the DAO. Each
 * DataSet the DAO returns is read from its first table and mapped row by row by DataTableToList,
 * DataTableRelationToList or DataTableRelationUserToList.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using System.Web;
using Model;
namespace BLL
{
    /// <summary>
    /// 业务逻辑类InterfaceGroup 的摘要说明。
    /// </summary>
    public class InterfaceGroupBLL
    {
        /// <summary>
        /// One DAO per BLL instance. Group and relation methods alike go through it.
        /// </summary>
        private readonly SQLServerDAL.InterfaceGroupDao dal = new SQLServerDAL.InterfaceGroupDao();
        public InterfaceGroupBLL()
        { }

        #region  BasicMethod
        /// <summary>
        /// 最大id
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string interfaceGroupName)
        {
            // Looks a group up by its name, while Delete and GetModel take the numeric
            // interfaceGroupId.
            return dal.Exists(interfaceGroupName);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.InterfaceGroup model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.InterfaceGroup model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int interfaceGroupId)
        {
            return dal.Delete(interfaceGroupId);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.InterfaceGroup GetModel(int interfaceGroupId)
        {
            return dal.GetModel(interfaceGroupId);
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.InterfaceGroup> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is read, so the DAO must return at least one table here.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.InterfaceGroup> DataTableToList(DataTable dt)
        {
            // Starts empty, so a table with no rows returns an empty list rather than null.
            List<Model.InterfaceGroup> modelList = new List<Model.InterfaceGroup>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.InterfaceGroup model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.InterfaceGroup();
                    // A DBNull cell gives an empty string through ToString. This test keeps the
                    // model's default instead of calling int.Parse on it, and the same guard
                    // protects IsMms and smsLength below.
                    if (dt.Rows[n]["interfaceGroupID"].ToString() != "")
                    {
                        model.interfaceGroupID = int.Parse(dt.Rows[n]["interfaceGroupID"].ToString());
                    }
                    // Text columns are copied as their ToString result, so a DBNull value becomes
                    // an empty string rather than null.
                    model.interfaceGroupName = dt.Rows[n]["interfaceGroupName"].ToString();
                    model.remark = dt.Rows[n]["remark"].ToString();
                    if (dt.Rows[n]["IsMms"].ToString() != "")
                    {
                        model.IsMms = int.Parse(dt.Rows[n]["IsMms"].ToString());
                    }
                    // Column names here differ in case from the property names: column userTips
                    // fills UserTips, and column smsLength fills SmsLength.
                    model.UserTips = dt.Rows[n]["userTips"].ToString();
                    if (dt.Rows[n]["smsLength"].ToString() != "")
                    {
                        model.SmsLength = int.Parse(dt.Rows[n]["smsLength"].ToString());
                    }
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
            // Calls this class's GetList with an empty filter string.
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.InterfaceGroup> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Fixes the table name tbl_InterfaceGroup and the key interfaceGroupId for the DAO's
            // paged query, and the DAO sets recordcount. A DataSet with no tables yields null,
            // while an empty first table yields an empty list.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_InterfaceGroup", "interfaceGroupId", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 通道组别是否被使用
        /// </summary>
        public bool isRelationUsed(int interfaceGroupId, int IsMms)
        {
            return dal.isRelationUsed(interfaceGroupId, IsMms);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.user> GetRelationUserList(int interfaceGroupId, int IsMms)
        {
            // The group id and the IsMms value are both forwarded. The users in the first table of
            // the result are mapped by DataTableRelationUserToList.
            DataSet ds = dal.GetRelationUserList(interfaceGroupId, IsMms);
            return DataTableRelationUserToList(ds.Tables[0]);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DeleteRelations(int interfaceGroupId)
        {
            // Takes a group id, whereas DeleteRelation below takes an interface id. Each forwards
            // its id to a different DAO method, so the two kinds of id must not be swapped.
            return dal.DeleteRelations(interfaceGroupId);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DeleteRelation(int interfaceId)
        {
            return dal.DeleteRelation(interfaceId);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddRelation(Model.InterfaceRelation model)
        {
            return dal.AddRelation(model);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.InterfaceRelation> GetRelationModelList(int interfaceGroupId)
        {
            // Both GetRelationModelList overloads map the first table of the DAO's result with
            // DataTableRelationToList. This one selects by group id, and the String overload
            // passes a filter string.
            DataSet ds = dal.GetRelationList(interfaceGroupId);
            return DataTableRelationToList(ds.Tables[0]);
        }/// <summary>
         /// 获得数据列表
         /// </summary>
        public List<Model.InterfaceRelation> GetRelationModelList(String where)
        {
            DataSet ds = dal.GetRelationList(where);
            return DataTableRelationToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.InterfaceRelation> DataTableRelationToList(DataTable dt)
        {
            // Returns an empty list when the table has no rows, and one InterfaceRelation per row
            // otherwise.
            List<Model.InterfaceRelation> modelList = new List<Model.InterfaceRelation>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.InterfaceRelation model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.InterfaceRelation();
                    // Each numeric relation column is parsed with Int32.Parse only when its text
                    // is non-empty, so a DBNull cell leaves that field at its default. For
                    // example, Status "1" with a null Errstatus gives Status 1 and leaves
                    // Errstatus unchanged.
                    if (dt.Rows[n]["infoid"].ToString() != "")
                    {
                        model.infoid = Int32.Parse(dt.Rows[n]["infoid"].ToString());
                    }
                    if (dt.Rows[n]["interfaceGroupId"].ToString() != "")
                    {
                        // The test names interfaceGroupId and the read names interfaceGroupID.
                        // Both find the same column, because DataColumnCollection matches names
                        // without regard to case when no exact-case match exists.
                        model.interfaceGroupID = Int32.Parse(dt.Rows[n]["interfaceGroupID"].ToString());
                    }
                    if (dt.Rows[n]["interfaceID"].ToString() != "")
                    {
                        model.interfaceID = Int32.Parse(dt.Rows[n]["interfaceID"].ToString());
                    }
                    if (dt.Rows[n]["Status"].ToString() != "")
                    {
                        model.Status = Int32.Parse(dt.Rows[n]["Status"].ToString());
                    }
                    if (dt.Rows[n]["interfacetype"].ToString() != "")
                    {
                        model.interfacetype = Int32.Parse(dt.Rows[n]["interfacetype"].ToString());
                    }
                    if (dt.Rows[n]["Errstatus"].ToString() != "")
                    {
                        model.Errstatus = Int32.Parse(dt.Rows[n]["Errstatus"].ToString());
                    }
                    // interfaceName is the only text column copied for a relation.
                    model.interfaceName = dt.Rows[n]["interfaceName"].ToString();
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.user> DataTableRelationUserToList(DataTable dt)
        {
            // Maps the user rows for GetRelationUserList. The table must contain every column
            // named below, because DataRow's string indexer throws ArgumentException for an
            // unknown column.
            List<Model.user> modelList = new List<Model.user>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.user model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.user();
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = Int32.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    // The text fields are copied directly from ToString, so DBNull becomes an
                    // empty string.
                    model.account = dt.Rows[n]["account"].ToString();
                    model.password = dt.Rows[n]["password"].ToString();
                    model.realname = dt.Rows[n]["realname"].ToString();
                    model.telephone = dt.Rows[n]["telephone"].ToString();
                    model.mobile = dt.Rows[n]["mobile"].ToString();
                    model.mobile = dt.Rows[n]["mobile"].ToString();
                    model.qq = dt.Rows[n]["qq"].ToString();
                    model.email = dt.Rows[n]["email"].ToString();
                    model.iscall = dt.Rows[n]["iscall"].ToString();
                    model.manager = dt.Rows[n]["manager"].ToString();
                    // From here on, each numeric column follows one rule. An empty string leaves
                    // the field at its default; any other text must parse as an Int32, or a
                    // FormatException ends the mapping of the whole table.
                    if (dt.Rows[n]["point"].ToString() != "")
                    {
                        model.point = Int32.Parse(dt.Rows[n]["point"].ToString());
                    }
                    if (dt.Rows[n]["isusedpoint"].ToString() != "")
                    {
                        model.isusedpoint = Int32.Parse(dt.Rows[n]["isusedpoint"].ToString());
                    }
                    if (dt.Rows[n]["remainpoint"].ToString() != "")
                    {
                        model.remainpoint = Int32.Parse(dt.Rows[n]["remainpoint"].ToString());
                    }
                    if (dt.Rows[n]["mmspoint"].ToString() != "")
                    {
                        model.mmspoint = Int32.Parse(dt.Rows[n]["mmspoint"].ToString());
                    }
                    if (dt.Rows[n]["mmsisusedpoint"].ToString() != "")
                    {
                        model.mmsisusedpoint = Int32.Parse(dt.Rows[n]["mmsisusedpoint"].ToString());
                    }
                    if (dt.Rows[n]["mmsremainpoint"].ToString() != "")
                    {
                        model.mmsremainpoint = Int32.Parse(dt.Rows[n]["mmsremainpoint"].ToString());
                    }
                    if (dt.Rows[n]["ismms"].ToString() != "")
                    {
                        model.ismms = Int32.Parse(dt.Rows[n]["ismms"].ToString());
                    }
                    if (dt.Rows[n]["businessuserid"].ToString() != "")
                    {
                        model.businessuserid = Int32.Parse(dt.Rows[n]["businessuserid"].ToString());
                    }
                    if (dt.Rows[n]["financialuserid"].ToString() != "")
                    {
                        model.financialuserid = Int32.Parse(dt.Rows[n]["financialuserid"].ToString());
                    }
                    if (dt.Rows[n]["serviceuserid"].ToString() != "")
                    {
                        model.serviceuserid = Int32.Parse(dt.Rows[n]["serviceuserid"].ToString());
                    }
                    if (dt.Rows[n]["deductstart"].ToString() != "")
                    {
                        model.deductstart = Int32.Parse(dt.Rows[n]["deductstart"].ToString());
                    }
                    if (dt.Rows[n]["manageruserid"].ToString() != "")
                    {
                        model.manageruserid = Int32.Parse(dt.Rows[n]["manageruserid"].ToString());
                    }
                    if (dt.Rows[n]["isresend"].ToString() != "")
                    {
                        model.isresend = Int32.Parse(dt.Rows[n]["isresend"].ToString());
                    }
                    model.company = dt.Rows[n]["company"].ToString();
                    if (dt.Rows[n]["parentuserid"].ToString() != "")
                    {
                        model.parentuserid = Int32.Parse(dt.Rows[n]["parentuserid"].ToString());
                    }
                    if (dt.Rows[n]["payinfo"].ToString() != "")
                    {
                        model.payinfo = Int32.Parse(dt.Rows[n]["payinfo"].ToString());
                    }
                    if (dt.Rows[n]["price"].ToString() != "")
                    {
                        // price is the only column parsed as a decimal, and decimal.Parse uses the
                        // current culture. For example, "0.05" becomes 0.05m under a culture whose
                        // decimal separator is a dot.
                        model.price = decimal.Parse(dt.Rows[n]["price"].ToString());
                    }
                    if (dt.Rows[n]["isdownload"].ToString() != "")
                    {
                        model.isdownload = Int32.Parse(dt.Rows[n]["isdownload"].ToString());
                    }
                    if (dt.Rows[n]["islongsms"].ToString() != "")
                    {
                        model.islongsms = Int32.Parse(dt.Rows[n]["islongsms"].ToString());
                    }
                    // When issub is present, its value is written to issub.
                    if (dt.Rows[n]["issub"].ToString() != "")
                    {
                        model.issub = Int32.Parse(dt.Rows[n]["issub"].ToString());
                    }
                    if (dt.Rows[n]["charge"].ToString() != "")
                    {
                        model.charge = Int32.Parse(dt.Rows[n]["charge"].ToString());
                    }
                    if (dt.Rows[n]["isstatus"].ToString() != "")
                    {
                        model.isstatus = Int32.Parse(dt.Rows[n]["isstatus"].ToString());
                    }
                    // birthtime is kept as the cell's ToString text and is not parsed, so its
                    // format follows the column's type and the current culture.
                    model.birthtime = dt.Rows[n]["birthtime"].ToString();
                    model.birthcontent = dt.Rows[n]["birthcontent"].ToString();
                    model.address = dt.Rows[n]["address"].ToString();
                    if (dt.Rows[n]["isauto"].ToString() != "")
                    {
                        model.isauto = Int32.Parse(dt.Rows[n]["isauto"].ToString());
                    }
                    if (dt.Rows[n]["deduct"].ToString() != "")
                    {
                        model.deduct = Int32.Parse(dt.Rows[n]["deduct"].ToString());
                    }
                    if (dt.Rows[n]["smslong"].ToString() != "")
                    {
                        model.smslong = Int32.Parse(dt.Rows[n]["smslong"].ToString());
                    }
                    if (dt.Rows[n]["usertype"].ToString() != "")
                    {
                        model.usertype = Int32.Parse(dt.Rows[n]["usertype"].ToString());
                    }
                    if (dt.Rows[n]["isaudit"].ToString() != "")
                    {
                        model.isaudit = Int32.Parse(dt.Rows[n]["isaudit"].ToString());
                    }
                    if (dt.Rows[n]["isalarm"].ToString() != "")
                    {
                        model.isalarm = Int32.Parse(dt.Rows[n]["isalarm"].ToString());
                    }
                    if (dt.Rows[n]["isshowinterface"].ToString() != "")
                    {
                        model.isshowinterface = Int32.Parse(dt.Rows[n]["isshowinterface"].ToString());
                    }
                    if (dt.Rows[n]["isrestore"].ToString() != "")
                    {
                        model.isrestore = Int32.Parse(dt.Rows[n]["isrestore"].ToString());
                    }
                    if (dt.Rows[n]["subpackage"].ToString() != "")
                    {
                        model.subpackage = Int32.Parse(dt.Rows[n]["subpackage"].ToString());
                    }
                    if (dt.Rows[n]["auditnum"].ToString() != "")
                    {
                        model.auditnum = Int32.Parse(dt.Rows[n]["auditnum"].ToString());
                    }
                    if (dt.Rows[n]["isdelete"].ToString() != "")
                    {
                        model.isdelete = Int32.Parse(dt.Rows[n]["isdelete"].ToString());
                    }
                    if (dt.Rows[n]["isuse"].ToString() != "")
                    {
                        model.isuse = Int32.Parse(dt.Rows[n]["isuse"].ToString());
                    }
                    if (dt.Rows[n]["isaccumulate"].ToString() != "")
                    {
                        model.isaccumulate = Int32.Parse(dt.Rows[n]["isaccumulate"].ToString());
                    }
                    if (dt.Rows[n]["accumulate"].ToString() != "")
                    {
                        model.accumulate = Int32.Parse(dt.Rows[n]["accumulate"].ToString());
                    }
                    if (dt.Rows[n]["isreissue"].ToString() != "")
                    {
                        model.isreissue = Int32.Parse(dt.Rows[n]["isreissue"].ToString());
                    }
                    // previoustime is parsed as an Int32, not as a date, so its cell must hold a
                    // whole number.
                    if (dt.Rows[n]["previoustime"].ToString() != "")
                    {
                        model.previoustime = Int32.Parse(dt.Rows[n]["previoustime"].ToString());
                    }
                    if (dt.Rows[n]["priority"].ToString() != "")
                    {
                        // The lower-case columns priority and useBlack fill the capitalised
                        // properties Priority and UseBlack.
                        model.Priority = Int32.Parse(dt.Rows[n]["priority"].ToString());
                    }
                    if (dt.Rows[n]["useBlack"].ToString() != "")
                    {
                        model.UseBlack = Int32.Parse(dt.Rows[n]["useBlack"].ToString());
                    }
                    // Each row yields exactly one user, even when every optional column is empty.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        //修改用户通道组协商短信长度
        public Boolean updateUserSmsLength(Int32 interfaceGroupID, Int32 smsLength)
        {
            // Returns the DAO's Boolean result as is.
            return dal.updateUserSmsLength(interfaceGroupID, smsLength);
        }
        #endregion  ExtensionMethod
    }
}
