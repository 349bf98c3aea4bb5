using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:keywordForSort
	/// </summary>
	public class KeyWordForSortDao
	{
		public KeyWordForSortDao()
		{}
        
        #region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string keyword)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_keywordForSort");
			strSql.Append(" where keyword=@keyword ");
			SqlParameter[] parameters = {
					new SqlParameter("@keyword", SqlDbType.VarChar,50)			};
			parameters[0].Value = keyword;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Model.keyword model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_keywordForSort(");
			strSql.Append("keyword, keywordz, InterfaceID)");
			strSql.Append(" values (");
			strSql.Append("@keyword, @keywordz, @InterfaceID)");
			SqlParameter[] parameters = {
					new SqlParameter("@keyword", SqlDbType.Text),
                    new SqlParameter("@keywordz", SqlDbType.Text),
                    new SqlParameter("@InterfaceID", SqlDbType.Int)
                                        };
			parameters[0].Value = model.keywordinfo;
            parameters[1].Value = model.keywordz;
			parameters[2].Value = model.InterfaceID;
			DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.keyword model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_keywordForSort set ");
			strSql.Append("keyword=@keyword,keywordz=@keywordz,InterfaceID=@InterfaceID where keywordid=@keywordid");
			SqlParameter[] parameters = {
					new SqlParameter("@keyword", SqlDbType.Text),
                    new SqlParameter("@keywordz", SqlDbType.Text),
                    new SqlParameter("@InterfaceID", SqlDbType.Int),
					new SqlParameter("@keywordid", SqlDbType.Int)};
			parameters[0].Value = model.keywordinfo;
            parameters[1].Value = model.keywordz;
			parameters[2].Value = model.InterfaceID;
			parameters[3].Value = model.keywordid;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string keyword)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_keywordForSort ");
			strSql.Append(" where keyword=@keyword ");
			SqlParameter[] parameters = {
					new SqlParameter("@keyword", SqlDbType.VarChar,50)			};
			parameters[0].Value = keyword;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int DeleteForInterface(int interfaceid)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from tbl_keywordForSort ");
            strSql.Append(" where interfaceid=@interfaceid ");
            SqlParameter[] parameters = {
					new SqlParameter("@interfaceid", SqlDbType.VarChar,50)			};
            parameters[0].Value = interfaceid;

            return DbHelperSQL.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.keyword GetModel()
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 keyword,keywordz,InterfaceID,keywordid from tbl_keywordForSort ");
			SqlParameter[] parameters = {
			};

			Model.keyword model=new Model.keyword();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			if(ds.Tables[0].Rows.Count>0)
			{


				model.keywordinfo=ds.Tables[0].Rows[0]["keyword"].ToString();
                model.keywordz = ds.Tables[0].Rows[0]["keywordz"].ToString();
				if(!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["keywordid"].ToString()))
				{
					model.keywordid=int.Parse(ds.Tables[0].Rows[0]["keywordid"].ToString());
				}
				if(!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["InterfaceID"].ToString()))
				{
					model.InterfaceID=int.Parse(ds.Tables[0].Rows[0]["InterfaceID"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.keyword GetModel(string where)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 keyword,keywordz, InterfaceID, keywordid from tbl_keywordForSort ");
            if (!string.IsNullOrEmpty(where))
            {
                strSql.Append(" where ").Append(where);
            }
            SqlParameter[] parameters = {
			};

            Model.keyword model = new Model.keyword();
            DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {


                model.keywordinfo = ds.Tables[0].Rows[0]["keyword"].ToString();
                model.keywordz = ds.Tables[0].Rows[0]["keywordz"].ToString();
                if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["keywordid"].ToString()))
                {
                    model.keywordid = int.Parse(ds.Tables[0].Rows[0]["keywordid"].ToString());
                }
                if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["InterfaceID"].ToString()))
                {
                    model.InterfaceID = int.Parse(ds.Tables[0].Rows[0]["InterfaceID"].ToString());
                }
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
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select *  ");
			strSql.Append(" FROM tbl_keywordForSort ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            strSql.Append(" order by InterfaceID ");
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" keyword,InterfaceID,keywordid ");
			strSql.Append(" FROM tbl_keywordForSort ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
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
