using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:NumberCityDao (ml_numbercity 号码库城市/区域)
    /// </summary>
    public class NumberCityDao
    {
        public NumberCityDao()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.NumberCity model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@Name", SqlDbType.VarChar,50),
					new SqlParameter("@ParentId", SqlDbType.Int,4)};
            parameters[0].Value = model.Name;
            parameters[1].Value = model.ParentId;
            object obj = DbHelperSQL.GetSingle("insert into ml_numbercity(Name,ParentId) values (@Name,@ParentId);select SCOPE_IDENTITY() as id", parameters);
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
        public int Update(Model.NumberCity model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@Name", SqlDbType.VarChar,50),
					new SqlParameter("@ParentId", SqlDbType.Int,4),
					new SqlParameter("@Id", SqlDbType.Int,4)};
            parameters[0].Value = model.Name;
            parameters[1].Value = model.ParentId;
            parameters[2].Value = model.Id;
            return DbHelperSQL.ExecuteSql("update ml_numbercity set Name=@Name,ParentId=@ParentId where Id=@Id", parameters);
        }

        private Model.NumberCity DataRowToModel(DataRow row)
        {
            Model.NumberCity model = new Model.NumberCity();
            if (row["Id"].ToString() != "")
            {
                model.Id = int.Parse(row["Id"].ToString());
            }
            model.Name = row["Name"].ToString();
            if (row["ParentId"].ToString() != "")
            {
                model.ParentId = int.Parse(row["ParentId"].ToString());
            }
            return model;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int Id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            return DbHelperSQL.ExecuteSql("delete from ml_numbercity where Id=@Id", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.NumberCity GetModel(int Id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from ml_numbercity where Id=@Id", parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return DataRowToModel(ds.Tables[0].Rows[0]);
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
            strSql.Append("select * FROM ml_numbercity ");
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
            strSql.Append(" * FROM ml_numbercity ");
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
