using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:TblConfigSegsortsDao (tbl_config_segsorts 号段强制分流)
    /// </summary>
    public class TblConfigSegsortsDao
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.TblConfigSegsorts model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_config_segsorts ");
            strSql.Append("(whiteContent, userid, forceInterfaceYD, forceInterfaceLT, forceInterfaceDX, createuserid, createtime, UpdateTime) ");
            strSql.Append("values (@whiteContent, @userid, @forceInterfaceYD, @forceInterfaceLT, @forceInterfaceDX, @createuserid, getdate(), getdate())");
            strSql.Append(";select SCOPE_IDENTITY() as id");
            SqlParameter[] parameters = {
					new SqlParameter("@whiteContent", SqlDbType.Text),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@forceInterfaceYD", SqlDbType.Int,4),
					new SqlParameter("@forceInterfaceLT", SqlDbType.Int,4),
					new SqlParameter("@forceInterfaceDX", SqlDbType.Int,4),
					new SqlParameter("@createuserid", SqlDbType.Int,4)};
            parameters[0].Value = (object)model.whiteContent ?? DBNull.Value;
            parameters[1].Value = model.userid;
            parameters[2].Value = model.forceInterfaceYD;
            parameters[3].Value = model.forceInterfaceLT;
            parameters[4].Value = model.forceInterfaceDX;
            parameters[5].Value = model.createuserid;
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
        /// 更新一条数据 (号段和移动通道)
        /// </summary>
        public int Update(Model.TblConfigSegsorts model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@whiteContent", SqlDbType.Text),
					new SqlParameter("@forceInterfaceYD", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = (object)model.whiteContent ?? DBNull.Value;
            parameters[1].Value = model.forceInterfaceYD;
            parameters[2].Value = model.id;
            return DbHelperSQL.ExecuteSql("update tbl_config_segsorts set whiteContent=@whiteContent, forceInterfaceYD=@forceInterfaceYD, UpdateTime=getdate() where id=@id", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblConfigSegsorts GetModel(int id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)};
            parameters[0].Value = id;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_config_segsorts with(nolock) where id=@id", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataTablesHelper.getTblConfigSegsorts(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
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
            parameters[7].Direction = ParameterDirection.Output;

            return DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }
    }
}
