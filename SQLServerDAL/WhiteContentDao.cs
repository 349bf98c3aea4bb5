using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:whiteContent
	/// </summary>
	public class WhiteContentDao
	{
		public WhiteContentDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.whiteContent model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbl_white_content(");
			strSql.Append("userid,WhiteContent,ForceInterfaceYD,ForceInterfaceLT,ForceInterfaceDX,UpdateTime)");
			strSql.Append(" values (");
			strSql.Append("@userid,@WhiteContent,@ForceInterfaceYD,@ForceInterfaceLT,@ForceInterfaceDX,getdate())");
			strSql.Append(";select SCOPE_IDENTITY()");
			SqlParameter[] parameters = {
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@WhiteContent", SqlDbType.Text),
					new SqlParameter("@ForceInterfaceYD", SqlDbType.Int,4),
					new SqlParameter("@ForceInterfaceLT", SqlDbType.Int,4),
					new SqlParameter("@ForceInterfaceDX", SqlDbType.Int,4)};
			parameters[0].Value = model.UserId;
			parameters[1].Value = model.WhiteContent;
			parameters[2].Value = model.ForceInterfaceYD;
			parameters[3].Value = model.ForceInterfaceLT;
			parameters[4].Value = model.ForceInterfaceDX;

			object obj = DbHelperSQL.GetSingle(strSql.ToString(),parameters);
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
		public int Update(Model.whiteContent model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbl_white_content set ");
			strSql.Append("WhiteContent=@WhiteContent,");
			strSql.Append("ForceInterfaceYD=@ForceInterfaceYD,");
			strSql.Append("ForceInterfaceLT=@ForceInterfaceLT,");
			strSql.Append("ForceInterfaceDX=@ForceInterfaceDX,");
			strSql.Append("UpdateTime=getdate()");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@WhiteContent", SqlDbType.Text),
					new SqlParameter("@ForceInterfaceYD", SqlDbType.Int,4),
					new SqlParameter("@ForceInterfaceLT", SqlDbType.Int,4),
					new SqlParameter("@ForceInterfaceDX", SqlDbType.Int,4),
					new SqlParameter("@id", SqlDbType.Int,4)};
			parameters[0].Value = model.WhiteContent;
			parameters[1].Value = model.ForceInterfaceYD;
			parameters[2].Value = model.ForceInterfaceLT;
			parameters[3].Value = model.ForceInterfaceDX;
			parameters[4].Value = model.Id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.whiteContent GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from tbl_white_content with(nolock) ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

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
		public Model.whiteContent DataRowToModel(DataRow row)
		{
			Model.whiteContent model=new Model.whiteContent();
			if (row != null)
			{
				if(row["id"].ToString()!="")
				{
					model.Id=int.Parse(row["id"].ToString());
				}
				if(row["userid"].ToString()!="")
				{
					model.UserId=int.Parse(row["userid"].ToString());
				}
				model.WhiteContent=row["WhiteContent"].ToString();
				if(row["ForceInterfaceYD"].ToString()!="")
				{
					model.ForceInterfaceYD=int.Parse(row["ForceInterfaceYD"].ToString());
				}
				if(row["ForceInterfaceLT"].ToString()!="")
				{
					model.ForceInterfaceLT=int.Parse(row["ForceInterfaceLT"].ToString());
				}
				if(row["ForceInterfaceDX"].ToString()!="")
				{
					model.ForceInterfaceDX=int.Parse(row["ForceInterfaceDX"].ToString());
				}
				model.UpdateTime=row["UpdateTime"].ToString();
			}
			return model;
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
					new SqlParameter("@RecordCount", SqlDbType.Int)};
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

		#endregion  BasicMethod
	}
}
