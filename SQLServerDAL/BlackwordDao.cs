using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;

namespace SQLServerDAL
{
	 	//blackword
		public class BlackwordDao
	{
   		     
      	/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
		return DbHelperSQL.GetMaxID("id", "tbl_blackword"); 
		}
		
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int userid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_blackword with(nolock) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
			parameters[0].Value = userid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.blackword model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_blackword(");
			strSql.Append("blackkeyword,userid,isalls,addtime)");
			strSql.Append(" values (");
			strSql.Append("@blackkeyword,@userid,@isalls,getdate())");
			SqlParameter[] parameters = {
					new SqlParameter("@blackkeyword", SqlDbType.Text),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@isalls", SqlDbType.Int,4)			};
			parameters[0].Value = model.blackkeyword;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.isalls;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int update(Model.blackword model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_blackword set ");
			strSql.Append("blackkeyword=@blackkeyword,isalls=@isalls");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@blackkeyword", SqlDbType.Text),
					new SqlParameter("@isalls", SqlDbType.Int,4)};
			parameters[1].Value = model.blackkeyword;
			parameters[0].Value = model.userid;
			parameters[2].Value = model.isalls;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(string mobile)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_blackword ");
			strSql.Append(" where blackkeyword=@blackkeyword ");
			SqlParameter[] parameters = {
					new SqlParameter("@blackkeyword", SqlDbType.VarChar,50)			};
			parameters[0].Value = mobile;
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
		
		/// <summary>
		/// 删除多条数据
		/// </summary>
		public int Deletes(string strSql)
		{
			return DbHelperSQL.ExecuteSql(strSql.ToString());
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.blackword GetModel(int userid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 id,blackkeyword,userid,isalls,addtime from tbl_blackword with(nolock) ");
			strSql.Append(" where userid=@userid ");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4)			};
			parameters[0].Value = userid;

			Model.blackword model=new Model.blackword();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
			model=DataTablesHelper.getblackword(ds.Tables[0].Rows[0]);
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
		public Model.blackword GetModel()
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 id,blackkeyword,userid,isalls,addtime from tbl_blackword with(nolock) ");
			Model.blackword model=new Model.blackword();
			DataSet ds=DbHelperSQL.Query(strSql.ToString());
			if(ds.Tables[0].Rows.Count>0)
			{
			model=DataTablesHelper.getblackword(ds.Tables[0].Rows[0]);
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
			strSql.Append("select id,blackkeyword,userid,isalls,addtime ");
			strSql.Append(" FROM tbl_blackword ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获得几行数据记录
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select ");
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" id,blackkeyword,userid,isalls,addtime ");
			strSql.Append(" FROM tbl_blackword with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 分页获取用户列表
		/// </summary>
		/// <param name="PageSize">分页大小</param>
		/// <param name="PageIndex">当前页（从1开始）</param>
		/// <param name="strWhere">查询条件</param>
		/// <param name="TableList">查询表的列表</param>
		/// <param name="TableName">视图中的表名</param>
		/// <param name="SelectOrderId">表排序主键（id,no）</param>
		/// <param name="SelectOrder">表排序条件 “muid desc, rid asc”注意muid、rid需要带上表明（m、r）</param>
		/// <param name="recordcount">记录总数</param>
		public  DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder,out int recordcount)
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
