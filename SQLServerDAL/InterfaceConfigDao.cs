using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:InterfaceConfigDao (tbl_interface_config 通道参数: InterfaceID,ConfigType,[key],Value,remark)
    /// </summary>
    public class InterfaceConfigDao
    {
        public InterfaceConfigDao()
        { }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperSQL.GetMaxID("InterfaceID", "tbl_interface_config");
        }

        /// <summary>
        /// 是否存在该通道的参数
        /// </summary>
        public bool Exists(int interfaceid)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceid;
            return DbHelperSQL.Exists("select count(1) from tbl_interface_config where InterfaceID=@InterfaceID", parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.InterfaceConfig model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbl_interface_config(");
            strSql.Append("InterfaceID,ConfigType,Value,[key],remark)");
            strSql.Append(" values (");
            strSql.Append("@InterfaceID,@ConfigType,@Value,@key,@remark)");
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.Int,4),
					new SqlParameter("@ConfigType", SqlDbType.Int,4),
					new SqlParameter("@Value", SqlDbType.VarChar,500),
					new SqlParameter("@key", SqlDbType.VarChar,100),
					new SqlParameter("@remark", SqlDbType.VarChar,200)};
            parameters[0].Value = model.InterfaceID;
            parameters[1].Value = model.ConfigType;
            parameters[2].Value = (object)model.Value ?? DBNull.Value;
            parameters[3].Value = (object)model.key ?? DBNull.Value;
            parameters[4].Value = (object)model.Remark ?? DBNull.Value;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除通道的全部参数
        /// </summary>
        public int Delete(int interfaceid)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceid;
            return DbHelperSQL.ExecuteSql("delete from tbl_interface_config where InterfaceID=@InterfaceID", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.InterfaceConfig GetModel(int interfaceid)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@InterfaceID", SqlDbType.Int,4)			};
            parameters[0].Value = interfaceid;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from tbl_interface_config where InterfaceID=@InterfaceID", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                Model.InterfaceConfig model = new Model.InterfaceConfig();
                model.InterfaceID = interfaceid;
                if (row["ConfigType"].ToString() != "")
                {
                    model.ConfigType = int.Parse(row["ConfigType"].ToString());
                }
                model.key = row["key"].ToString();
                model.Value = row["Value"].ToString();
                model.Remark = row["remark"].ToString();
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
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM tbl_interface_config ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" * FROM tbl_interface_config ");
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
