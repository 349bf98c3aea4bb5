/*
 * Business layer for user rights and their links to interface groups; it holds one UserrightDao
 * and mostly forwards calls to it. Query methods get DataSets back and convert the first table by
 * hand into Model.Userright or Model.user lists, reading each column by name. A column whose text
 * is empty, which includes database NULL, leaves the model's property untouched, while any other
 * text is parsed, so non-numeric data in a numeric column throws. Unlike TblPayalipayLogBLL,
 * nothing here catches exceptions, so DAO and parse failures reach the caller.
 */
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
    /// <summary>
    /// 权限	
    /// </summary>
    public class UserrightBLL
    {
        /// <summary>
        /// One DAO per BLL instance, created with the object and never replaced.
        /// </summary>
        private readonly SQLServerDAL.UserrightDao dal = new SQLServerDAL.UserrightDao();

        public UserrightBLL()
        { }
        public int GetMaxId()
        {
            // Returns the DAO's maximum-id result as is, with no logic of its own.
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string interfaceGroupName)
        {
            // Looks up by group name, while Delete and GetModel take a numeric id.
            return dal.Exists(interfaceGroupName);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Userright model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.Userright model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int interfaceGroupId)
        {
            // Deletes by the interface group id passed in and returns the DAO's int result
            // unchanged.
            return dal.Delete(interfaceGroupId);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Userright GetModel(int interfaceGroupId)
        {
            // Whatever the DAO returns for an id with no matching row is passed straight back.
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
        public List<Model.Userright> GetModelList(string strWhere)
        {
            // Reads Tables[0] without checking Tables.Count, so the DAO must return at least one
            // table.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Userright> DataTableToList(DataTable dt)
        {
            // Maps five columns: id, type, userid, interfaceid and interfacegroupid. Each must
            // exist in dt, or the DataRow indexer throws ArgumentException.
            List<Model.Userright> modelList = new List<Model.Userright>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Userright model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row gets a new model, so an empty column leaves that property as the
                    // new object holds it. Example: a row with id "7" and a NULL type gives id 7
                    // and type left unset.
                    model = new Model.Userright();
                    // DBNull.ToString() returns an empty string, so this check skips NULLs as well
                    // as empty text; other text goes to int.Parse, which throws FormatException if
                    // it is not a whole number.
                    if(dt.Rows[n]["id"].ToString()!="")
                    {
                        model.id=int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    if(dt.Rows[n]["type"].ToString()!="")
                    {
                        model.type=int.Parse(dt.Rows[n]["type"].ToString());
                    }
                    if(dt.Rows[n]["userid"].ToString()!="")
                    {
                        model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if(dt.Rows[n]["interfaceid"].ToString()!="")
                    {
                        model.interfaceid=int.Parse(dt.Rows[n]["interfaceid"].ToString());
                    }
                    if(dt.Rows[n]["interfacegroupid"].ToString()!="")
                    {
                        model.interfacegroupid=int.Parse(dt.Rows[n]["interfacegroupid"].ToString());
                    }
                    // Every row is added, even one whose columns were all empty; there is no null
                    // filter like the one in the payment-log converters.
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
            // Delegates to GetList with an empty condition string.
            return GetList("");
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.Userright> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Pages over "tbl_right", keyed on "id"; recordcount comes from the DAO through the
            // out parameter.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_right", "id", SelectOrder, out recordcount);
            // Null means the DAO returned no table, while a table with no rows gives an empty
            // list. Nothing is caught here, so a DAO failure propagates to the caller.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 接口名称是否已经被使用
        /// </summary>
        public bool isRelationUsed(int interfaceGroupId, int IsMms)
        {

            // The IsMms flag goes to the DAO along with the group id; any narrowing it does
            // happens there.
            return dal.isRelationUsed(interfaceGroupId, IsMms);
        }

        /// <summary>
        /// 获取用户和权限分组关联列表
        /// </summary>
        /// <returns>用户集合</returns>
        public List<Model.user> GetRelationUserList(int interfaceGroupId, int IsMms)
        {
            // The first table is read as user rows, not rights rows, and mapped by
            // DataTableRelationUserToList.
            DataSet ds = dal.GetRelationUserList(interfaceGroupId, IsMms);
            return DataTableRelationUserToList(ds.Tables[0]);
        }

        /// <summary>
        /// 清空角色接口关联
        /// </summary>
        /// <param name="interfaceGroupId"></param>
        /// <returns></returns>
        public int DeleteRelations(int interfaceGroupId)
        {

            // Removes the links for one interface group in a single DAO call and returns its int
            // result as given.
            return dal.DeleteRelations(interfaceGroupId);
        }

        /// <summary>
        /// 清空角色主机关联
        /// </summary>
        /// <param name="interfaceId"></param>
        /// <returns></returns>
        public int DeleteRelation(int interfaceId)
        {
            // Keyed by interfaceId, while DeleteRelations is keyed by interfaceGroupId.
            return dal.DeleteRelation(interfaceId);
        }


        /// <summary>
        /// 关联接口和接口分组
        /// </summary>
        public int AddRelation(Model.InterfaceRelation model)
        {
            // Takes a Model.InterfaceRelation, not a Model.Userright, and hands it to the DAO
            // unchanged.
            return dal.AddRelation(model);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>

        public List<Model.Userright> GetRelationModelList(int interfaceGroupId)
        {
            // This overload takes a group id and the one below takes a condition string; both map
            // rows with DataTableRelationToList and read Tables[0] directly.
            DataSet ds = dal.GetRelationList(interfaceGroupId);
            return DataTableRelationToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>

        public List<Model.Userright> GetRelationModelList(string where)
        {
            DataSet ds = dal.GetRelationList(where);
            return DataTableRelationToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Userright> DataTableRelationToList(DataTable dt)
        {
            // Uses the same column mapping as DataTableToList, so a relation query must return id,
            // type, userid, interfaceid and interfacegroupid columns.
            List<Model.Userright> modelList = new List<Model.Userright>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Userright model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Userright();
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    if (dt.Rows[n]["type"].ToString() != "")
                    {
                        model.type = int.Parse(dt.Rows[n]["type"].ToString());
                    }
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["interfaceid"].ToString() != "")
                    {
                        model.interfaceid = int.Parse(dt.Rows[n]["interfaceid"].ToString());
                    }
                    if (dt.Rows[n]["interfacegroupid"].ToString() != "")
                    {
                        model.interfacegroupid = int.Parse(dt.Rows[n]["interfacegroupid"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// 获取用户和权限分组关联列表
        /// </summary>
        /// <returns>用户集合</returns>
        public List<Model.user> DataTableRelationUserToList(DataTable dt)
        {
            // Builds one Model.user per row. Every column named below must be present in dt,
            // because a missing column makes the indexer throw.
            List<Model.user> modelList = new List<Model.user>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.user model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.user();
                    // Numeric columns go through the empty-text check before int.Parse, so a NULL
                    // userid leaves the property as the new object holds it.
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    // Text columns are copied through ToString with no check, so a NULL database
                    // value becomes an empty string rather than null.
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
                    // point, isusedpoint, remainpoint and their mms counterparts below are each
                    // checked and parsed separately: an empty one keeps the model's existing value
                    // while the others still load.
                    if (dt.Rows[n]["point"].ToString() != "")
                    {
                        model.point = int.Parse(dt.Rows[n]["point"].ToString());
                    }
                    if (dt.Rows[n]["isusedpoint"].ToString() != "")
                    {
                        model.isusedpoint = int.Parse(dt.Rows[n]["isusedpoint"].ToString());
                    }
                    if (dt.Rows[n]["remainpoint"].ToString() != "")
                    {
                        model.remainpoint = int.Parse(dt.Rows[n]["remainpoint"].ToString());
                    }
                    if (dt.Rows[n]["mmspoint"].ToString() != "")
                    {
                        model.mmspoint = int.Parse(dt.Rows[n]["mmspoint"].ToString());
                    }
                    if (dt.Rows[n]["mmsisusedpoint"].ToString() != "")
                    {
                        model.mmsisusedpoint = int.Parse(dt.Rows[n]["mmsisusedpoint"].ToString());
                    }
                    if (dt.Rows[n]["mmsremainpoint"].ToString() != "")
                    {
                        model.mmsremainpoint = int.Parse(dt.Rows[n]["mmsremainpoint"].ToString());
                    }
                    if (dt.Rows[n]["ismms"].ToString() != "")
                    {
                        model.ismms = int.Parse(dt.Rows[n]["ismms"].ToString());
                    }
                    if (dt.Rows[n]["businessuserid"].ToString() != "")
                    {
                        model.businessuserid = int.Parse(dt.Rows[n]["businessuserid"].ToString());
                    }
                    if (dt.Rows[n]["financialuserid"].ToString() != "")
                    {
                        model.financialuserid = int.Parse(dt.Rows[n]["financialuserid"].ToString());
                    }
                    if (dt.Rows[n]["serviceuserid"].ToString() != "")
                    {
                        model.serviceuserid = int.Parse(dt.Rows[n]["serviceuserid"].ToString());
                    }
                    if (dt.Rows[n]["deductstart"].ToString() != "")
                    {
                        model.deductstart = int.Parse(dt.Rows[n]["deductstart"].ToString());
                    }
                    if (dt.Rows[n]["manageruserid"].ToString() != "")
                    {
                        model.manageruserid = int.Parse(dt.Rows[n]["manageruserid"].ToString());
                    }
                    if (dt.Rows[n]["isresend"].ToString() != "")
                    {
                        model.isresend = int.Parse(dt.Rows[n]["isresend"].ToString());
                    }
                    model.company = dt.Rows[n]["company"].ToString();
                    if (dt.Rows[n]["parentuserid"].ToString() != "")
                    {
                        model.parentuserid = int.Parse(dt.Rows[n]["parentuserid"].ToString());
                    }
                    if (dt.Rows[n]["payinfo"].ToString() != "")
                    {
                        model.payinfo = int.Parse(dt.Rows[n]["payinfo"].ToString());
                    }
                    if (dt.Rows[n]["price"].ToString() != "")
                    {
                        // price is the only column parsed as decimal, so fractional values are
                        // kept here, while every other numeric column must hold a whole number.
                        model.price = decimal.Parse(dt.Rows[n]["price"].ToString());
                    }
                    if (dt.Rows[n]["isdownload"].ToString() != "")
                    {
                        model.isdownload = int.Parse(dt.Rows[n]["isdownload"].ToString());
                    }
                    if (dt.Rows[n]["islongsms"].ToString() != "")
                    {
                        model.islongsms = int.Parse(dt.Rows[n]["islongsms"].ToString());
                    }
                    // The issub value is written into issub, separately from the islongsms
                    // column read just above.
                    if (dt.Rows[n]["issub"].ToString() != "")
                    {
                        model.issub = int.Parse(dt.Rows[n]["issub"].ToString());
                    }
                    if (dt.Rows[n]["charge"].ToString() != "")
                    {
                        model.charge = int.Parse(dt.Rows[n]["charge"].ToString());
                    }
                    if (dt.Rows[n]["isstatus"].ToString() != "")
                    {
                        model.isstatus = int.Parse(dt.Rows[n]["isstatus"].ToString());
                    }
                    // birthtime is kept as text rather than parsed as a date; birthcontent and
                    // address are copied the same way.
                    model.birthtime = dt.Rows[n]["birthtime"].ToString();
                    model.birthcontent = dt.Rows[n]["birthcontent"].ToString();
                    model.address = dt.Rows[n]["address"].ToString();
                    if (dt.Rows[n]["isauto"].ToString() != "")
                    {
                        model.isauto = int.Parse(dt.Rows[n]["isauto"].ToString());
                    }
                    if (dt.Rows[n]["deduct"].ToString() != "")
                    {
                        model.deduct = int.Parse(dt.Rows[n]["deduct"].ToString());
                    }
                    if (dt.Rows[n]["smslong"].ToString() != "")
                    {
                        model.smslong = int.Parse(dt.Rows[n]["smslong"].ToString());
                    }
                    if (dt.Rows[n]["usertype"].ToString() != "")
                    {
                        model.usertype = int.Parse(dt.Rows[n]["usertype"].ToString());
                    }
                    if (dt.Rows[n]["isaudit"].ToString() != "")
                    {
                        model.isaudit = int.Parse(dt.Rows[n]["isaudit"].ToString());
                    }
                    if (dt.Rows[n]["isalarm"].ToString() != "")
                    {
                        model.isalarm = int.Parse(dt.Rows[n]["isalarm"].ToString());
                    }
                    if (dt.Rows[n]["isshowinterface"].ToString() != "")
                    {
                        model.isshowinterface = int.Parse(dt.Rows[n]["isshowinterface"].ToString());
                    }
                    if (dt.Rows[n]["isrestore"].ToString() != "")
                    {
                        model.isrestore = int.Parse(dt.Rows[n]["isrestore"].ToString());
                    }
                    if (dt.Rows[n]["subpackage"].ToString() != "")
                    {
                        model.subpackage = int.Parse(dt.Rows[n]["subpackage"].ToString());
                    }
                    if (dt.Rows[n]["auditnum"].ToString() != "")
                    {
                        model.auditnum = int.Parse(dt.Rows[n]["auditnum"].ToString());
                    }
                    if (dt.Rows[n]["isdelete"].ToString() != "")
                    {
                        model.isdelete = int.Parse(dt.Rows[n]["isdelete"].ToString());
                    }
                    if (dt.Rows[n]["isuse"].ToString() != "")
                    {
                        model.isuse = int.Parse(dt.Rows[n]["isuse"].ToString());
                    }
                    if (dt.Rows[n]["isaccumulate"].ToString() != "")
                    {
                        model.isaccumulate = int.Parse(dt.Rows[n]["isaccumulate"].ToString());
                    }
                    if (dt.Rows[n]["accumulate"].ToString() != "")
                    {
                        model.accumulate = int.Parse(dt.Rows[n]["accumulate"].ToString());
                    }
                    if (dt.Rows[n]["isreissue"].ToString() != "")
                    {
                        model.isreissue = int.Parse(dt.Rows[n]["isreissue"].ToString());
                    }
                    if (dt.Rows[n]["previoustime"].ToString() != "")
                    {
                        // previoustime is parsed as an int, not a date, so the column must hold a
                        // whole number.
                        model.previoustime = int.Parse(dt.Rows[n]["previoustime"].ToString());
                    }
                    if (dt.Rows[n]["priority"].ToString() != "")
                    {
                        // The column name and the property name differ only in case; DataTable
                        // column lookup by name is case-insensitive, so a column named Priority
                        // also matches.
                        model.Priority = int.Parse(dt.Rows[n]["priority"].ToString());
                    }
                    if (dt.Rows[n]["useBlack"].ToString() != "")
                    {
                        // The same lookup applies to useBlack, which fills UseBlack.
                        model.UseBlack = int.Parse(dt.Rows[n]["useBlack"].ToString());
                    }
                    // Each mapped user is added with no filtering, so the list has one entry per
                    // row.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 修改用户接口分组短信长度
        /// </summary>
        /// <param name="interfaceGroupID"></param>
        /// <returns></returns>
        public bool updateUserSmsLength(int interfaceGroupID, int smsLength)
        {
            // Returns the DAO's bool; what counts as success is decided there.
            return dal.updateUserSmsLength(interfaceGroupID, smsLength);
        }

    }
}
