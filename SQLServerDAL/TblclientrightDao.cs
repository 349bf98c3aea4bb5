using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TblclientrightDao (tbl_clientright 联系人权限设置)
    /// </summary>
    public class TblclientrightDao
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;
            return DbHelperSQL.Exists("select count(1) from tbl_clientright where id=@id", parameters);
        }

        private static SqlParameter[] ModelParameters(Model.Tblclientright model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@contactsusephone", SqlDbType.Int,4),
					new SqlParameter("@contactsuserid", SqlDbType.Int,4),
					new SqlParameter("@contactsalluse", SqlDbType.Int,4),
					new SqlParameter("@contactstype", SqlDbType.Int,4),
					new SqlParameter("@contactsused", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = model.contactsusephone;
            parameters[1].Value = model.contactsuserid;
            parameters[2].Value = model.contactsalluse;
            parameters[3].Value = model.contactstype;
            parameters[4].Value = model.contactsused;
            parameters[5].Value = model.id;
            return parameters;
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.Tblclientright model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_clientright ");
            strSql.Append("(contactsusephone, contactsuserid, contactsalluse, contactstype, contactsused) ");
            strSql.Append("values (@contactsusephone, @contactsuserid, @contactsalluse, @contactstype, @contactsused)");
            strSql.Append(";select SCOPE_IDENTITY() as id");
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), ModelParameters(model));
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
        public int Update(Model.Tblclientright model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbl_clientright set ");
            strSql.Append("contactsusephone=@contactsusephone, contactsuserid=@contactsuserid, contactsalluse=@contactsalluse, ");
            strSql.Append("contactstype=@contactstype, contactsused=@contactsused ");
            strSql.Append("where id=@id ");
            return DbHelperSQL.ExecuteSql(strSql.ToString(), ModelParameters(model));
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;
            return DbHelperSQL.ExecuteSql("delete from tbl_clientright where id=@id", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Tblclientright GetModel(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_clientright with(nolock) where id=@id", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return TablesDataHelper.getTblclientright(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到设置(首行)
        /// </summary>
        public Model.Tblclientright GetUModel()
        {
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_clientright with(NOLOCK) ");
            if (ds.Tables[0].Rows.Count > 0)
            {
                return TablesDataHelper.getTblclientright(ds.Tables[0].Rows[0]);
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM tbl_clientright with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 统计的号码 (同 TblConfigInitsDao)
        /// </summary>
        public DataSet GetCollectWhiteList(string startNum)
        {
            return new TblConfigInitsDao().GetCollectWhiteList(startNum);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * FROM tbl_clientright with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" order by " + filedOrder);
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            return new TblConfigInitsDao().GetList(PageSize, PageIndex, strWhere, TableList, TableName, SelectOrderId, SelectOrder, out recordcount);
        }

        public DataSet GetListUserid(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select contactsuserid as userid FROM tbl_clientright with(nolock) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }
    }
}
