using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:largeBlack
	/// </summary>
	public class LargeBlackDao
	{
		public LargeBlackDao()
		{}
        
        #region  BasicMethod



		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string phone)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_largeBlack");
			strSql.Append(" where phone=@phone ");
			SqlParameter[] parameters = {
					new SqlParameter("@phone", SqlDbType.VarChar,20)			};
			parameters[0].Value = phone;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.largeBlack model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_largeBlack(");
			strSql.Append("phone,createTime)");
			strSql.Append(" values (");
			strSql.Append("@phone,@createTime)");
			SqlParameter[] parameters = {
					new SqlParameter("@phone", SqlDbType.VarChar,20),
                    new SqlParameter("@createTime", SqlDbType.VarChar,20)              
            };

            parameters[0].Value = model.Phone;
            parameters[1].Value = model.CreateTime;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM tbl_largeBlack ");
			return DbHelperSQL.Query(strSql.ToString());
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetWhereList(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM tbl_largeBlack ");
            if (!String.IsNullOrEmpty(where))
            {
                strSql.Append("where ").Append(where);
            }
            
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetBlackBySql(string sql)
        {
            return DbHelperSQL.Query(sql);
        }


        /// <summary>
        /// 获得数据数量
        /// </summary>
        public int GetBlackCount()
        {
            return Convert.ToInt32(DbHelperSQL.GetSingle("select count(*) from tbl_largeBlack"));
        }



        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(string phone)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_largeBlack where phone=@phone ");
            SqlParameter[] parameters = {
					new SqlParameter("@phone", SqlDbType.VarChar,20)			};
            parameters[0].Value = phone;
            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }




        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar, 500),
					new SqlParameter("@TableName", SqlDbType.VarChar, 50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar, 4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar, 20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar, 200),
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

		#endregion  BasicMethod
	}
}
