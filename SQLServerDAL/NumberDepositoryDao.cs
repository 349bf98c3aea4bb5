using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
    /// <summary>
    /// 数据访问类:NumberDepositoryDao (ml_numberdepository 号码库, ml_numberhistory 提取记录)
    /// </summary>
    public class NumberDepositoryDao
    {
        public NumberDepositoryDao()
        { }

        private const string Columns = "mobile,city,area,park,amount,isp,address,sex,age,prefix,Postfix,Ext1,Ext2,Ext3,Ext4,Ext5,Ext6,Ext7,Ext8,Ext9,Ext10";

        private static SqlParameter[] ModelParameters(Model.NumberDepository model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", (object)model.Mobile ?? DBNull.Value),
					new SqlParameter("@city", model.City),
					new SqlParameter("@area", model.Area),
					new SqlParameter("@park", model.Park),
					new SqlParameter("@amount", model.Amount),
					new SqlParameter("@isp", model.Isp),
					new SqlParameter("@address", (object)model.Address ?? DBNull.Value),
					new SqlParameter("@sex", model.Sex),
					new SqlParameter("@age", model.Age),
					new SqlParameter("@prefix", (object)model.Prefix ?? DBNull.Value),
					new SqlParameter("@Postfix", (object)model.Postfix ?? DBNull.Value),
					new SqlParameter("@Ext1", (object)model.Ext1 ?? DBNull.Value),
					new SqlParameter("@Ext2", (object)model.Ext2 ?? DBNull.Value),
					new SqlParameter("@Ext3", (object)model.Ext3 ?? DBNull.Value),
					new SqlParameter("@Ext4", (object)model.Ext4 ?? DBNull.Value),
					new SqlParameter("@Ext5", (object)model.Ext5 ?? DBNull.Value),
					new SqlParameter("@Ext6", (object)model.Ext6 ?? DBNull.Value),
					new SqlParameter("@Ext7", (object)model.Ext7 ?? DBNull.Value),
					new SqlParameter("@Ext8", (object)model.Ext8 ?? DBNull.Value),
					new SqlParameter("@Ext9", (object)model.Ext9 ?? DBNull.Value),
					new SqlParameter("@Ext10", (object)model.Ext10 ?? DBNull.Value),
					new SqlParameter("@Id", model.Id)};
            return parameters;
        }

        /// <summary>
        /// 是否存在该号码
        /// </summary>
        public bool Exists(string mobile)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@mobile", SqlDbType.VarChar,20)			};
            parameters[0].Value = mobile;
            return DbHelperSQL.Exists("select count(1) from ml_numberdepository where mobile=@mobile", parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.NumberDepository model)
        {
            object obj = DbHelperSQL.GetSingle("insert into ml_numberdepository(" + Columns + ") values (@" + Columns.Replace(",", ",@") + ");select SCOPE_IDENTITY() as id", ModelParameters(model));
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
        public int Update(Model.NumberDepository model)
        {
            StringBuilder strSql = new StringBuilder();
            foreach (string c in Columns.Split(','))
            {
                strSql.Append(strSql.Length > 0 ? "," : "").Append(c + "=@" + c);
            }
            return DbHelperSQL.ExecuteSql("update ml_numberdepository set " + strSql.ToString() + " where Id=@Id", ModelParameters(model));
        }

        /// <summary>
        /// 按条件删除
        /// </summary>
        public void Delete(string strWhere)
        {
            DbHelperSQL.ExecuteSql("delete from ml_numberdepository where " + strWhere);
        }

        /// <summary>
        /// 执行一条语句
        /// </summary>
        public int UpdateSql(string sql)
        {
            return DbHelperSQL.ExecuteSql(sql);
        }

        /// <summary>
        /// 符合条件的号码数
        /// </summary>
        public int GetCount(string strWhere)
        {
            object obj = DbHelperSQL.GetSingle("select count(1) from ml_numberdepository where " + strWhere);
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 记录一次号码提取
        /// </summary>
        public int AddHistory(Model.NumberHistory model)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@History", SqlDbType.Text),
					new SqlParameter("@Userid", SqlDbType.Int,4)};
            parameters[0].Value = model.History;
            parameters[1].Value = model.Userid;
            return DbHelperSQL.ExecuteSql("insert into ml_numberhistory(History,Userid,AddDate) values (@History,@Userid,getdate())", parameters);
        }

        private Model.NumberDepository DataRowToModel(DataRow row)
        {
            Model.NumberDepository model = new Model.NumberDepository();
            model.Id = int.Parse(row["Id"].ToString());
            model.Mobile = row["Mobile"].ToString();
            model.City = row["City"].ToString() != "" ? int.Parse(row["City"].ToString()) : 0;
            model.Area = row["Area"].ToString() != "" ? int.Parse(row["Area"].ToString()) : 0;
            model.Park = row["Park"].ToString() != "" ? int.Parse(row["Park"].ToString()) : 0;
            model.Amount = row["Amount"].ToString() != "" ? int.Parse(row["Amount"].ToString()) : 0;
            model.Isp = row["Isp"].ToString() != "" ? int.Parse(row["Isp"].ToString()) : 0;
            model.Address = row["Address"].ToString();
            model.Sex = row["Sex"].ToString() != "" ? int.Parse(row["Sex"].ToString()) : 0;
            model.Age = row["Age"].ToString() != "" ? int.Parse(row["Age"].ToString()) : 0;
            model.Prefix = row["Prefix"].ToString();
            model.Postfix = row["Postfix"].ToString();
            model.Ext1 = row["Ext1"].ToString();
            model.Ext2 = row["Ext2"].ToString();
            model.Ext3 = row["Ext3"].ToString();
            model.Ext4 = row["Ext4"].ToString();
            model.Ext5 = row["Ext5"].ToString();
            model.Ext6 = row["Ext6"].ToString();
            model.Ext7 = row["Ext7"].ToString();
            model.Ext8 = row["Ext8"].ToString();
            model.Ext9 = row["Ext9"].ToString();
            model.Ext10 = row["Ext10"].ToString();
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
            return DbHelperSQL.ExecuteSql("delete from ml_numberdepository where Id=@Id", parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.NumberDepository GetModel(int Id)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            DataSet ds = DbHelperSQL.Query("select  top 1 * from ml_numberdepository where Id=@Id", parameters);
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
            strSql.Append("select * FROM ml_numberdepository ");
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
            strSql.Append(" * FROM ml_numberdepository ");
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
