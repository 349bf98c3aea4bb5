using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
 

namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:GroupDao
	/// </summary>
	public class GroupDao
	{
		public GroupDao()
		{}
      
		 
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int groupid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from tbl_group with(nolock) ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
			parameters[0].Value = groupid;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Group model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_group ");
			strSql.Append("(groupname,userid,groupgreet, parentscodees, levels)");
			strSql.Append(" values ");
			strSql.Append("(@groupname,@userid,@groupgreet, @parentscodees, @levels)");
            strSql.Append(";select SCOPE_IDENTITY() as id");
			SqlParameter[] parameters = {
					new SqlParameter("@groupname", SqlDbType.VarChar,50),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@groupgreet", SqlDbType.VarChar,1024),
					new SqlParameter("@parentscodees", SqlDbType.Int,4),
					new SqlParameter("@levels", SqlDbType.Int,4)};
			parameters[0].Value = model.groupname;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.groupgreet;
			parameters[3].Value = model.parentscodees;
			parameters[4].Value = model.levels;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
			if (obj == null)
			{
				return 0;
			}
			else
			{
				int groupid = Convert.ToInt32(obj);
				strSql.Clear();
				
				strSql.Append("update tbl_group set ");
				strSql.Append("codees=@codees ");
				strSql.Append(" where groupid=@groupid ");
				SqlParameter[] codeesParameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@codees", SqlDbType.Int,4)			};
				codeesParameters[0].Value = groupid;
				codeesParameters[1].Value = groupid;

				DbHelperSQL.ExecuteSql(strSql.ToString(),codeesParameters);
				
				return groupid;
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Group model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_group set ");
			strSql.Append("groupname=@groupname, ");
			strSql.Append("groupgreet=@groupgreet ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4),
					new SqlParameter("@groupname", SqlDbType.VarChar,50),
					new SqlParameter("@groupgreet", SqlDbType.VarChar,1024)};
			parameters[0].Value = model.groupid;
			parameters[1].Value = model.groupname;
			parameters[2].Value = model.groupgreet;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 根据条件删除一条数据
		/// </summary>
		public int Delete(int groupid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_group ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
			parameters[0].Value = groupid;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}
       

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Group GetModel(int groupid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 groupid,groupname,userid,groupgreet, codees, parentscodees, levels ");
			strSql.Append("from tbl_group with(nolock) ");
			strSql.Append(" where groupid=@groupid ");
			SqlParameter[] parameters = {
					new SqlParameter("@groupid", SqlDbType.Int,4)			};
			parameters[0].Value = groupid;

			Model.Group model=new Model.Group();
			DataSet ds=DbHelperSQL.Query(strSql.ToString(),parameters);
			if(ds.Tables[0].Rows.Count>0)
			{
				return DataRowToModel(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}
		
		
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Group DataRowToModel(DataRow row)
		{
			Model.Group model=new Model.Group();
			if(row!=null)
			{
				if(row["groupid"].ToString()!="")
				{
					model.groupid=int.Parse(row["groupid"].ToString());
				}
				model.groupname=row["groupname"].ToString();
				if(row["userid"].ToString()!="")
				{
					model.userid=int.Parse(row["userid"].ToString());
				}
				model.groupgreet=row["groupgreet"].ToString();
				if(row["codees"].ToString()!="")
				{
					model.codees=int.Parse(row["codees"].ToString());
				}
				if(row["parentscodees"].ToString()!="")
				{
					model.parentscodees=int.Parse(row["parentscodees"].ToString());
				}
				if(row["levels"].ToString()!="")
				{
					model.levels=int.Parse(row["levels"].ToString());
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select groupid,groupname,userid,groupgreet, codees, parentscodees, levels ");
			strSql.Append(" FROM tbl_group with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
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
			strSql.Append(" groupid,groupname,userid, groupgreet, codees, parentscodees, levels ");
			strSql.Append(" FROM tbl_group with(nolock) ");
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
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder, out int recordcount)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int)
                                        };
			parameters[0].Value = TableList;
			parameters[1].Value = TableName;
			parameters[2].Value = strWhere;
			parameters[3].Value = SelectOrderId;
			parameters[4].Value = SelectOrder;
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			parameters[7].Direction=ParameterDirection.Output;
			return DbHelperSQL.RunProcedure("getdataset", parameters, TableName,out recordcount);
		}

	}
}
