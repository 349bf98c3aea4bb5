using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问基类: the table-generic methods of the generated DAOs of one table with one int key
	/// (the tbl_vms_* and tbl_ex_sc* DAOs). Each DAO gives its table, key and row mapping and
	/// adds its own Add/Update.
	/// </summary>
	public abstract class TableDao<T> where T : class
	{
		protected readonly string table;
		protected readonly string key;
		protected TableDao(string table, string key)
		{
			this.table = table;
			this.key = key;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public abstract T DataRowToModel(DataRow row);

		/// <summary>
		/// 列值: "" when the column is empty or not in the row (views add columns that the
		/// table itself lacks); an empty int or date column keeps the model's default.
		/// </summary>
		protected static string Str(DataRow row, string name)
		{
			return row.Table.Columns.Contains(name) ? row[name].ToString() : "";
		}
		protected static int Int(DataRow row, string name)
		{
			string s = Str(row, name);
			return s != "" ? int.Parse(s) : 0;
		}
		protected static DateTime Date(DataRow row, string name)
		{
			string s = Str(row, name);
			return s != "" ? DateTime.Parse(s) : DateTime.MinValue;
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) from " + table);
			strSql.Append(" where " + key + "=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据, 返回影响的行数
		/// </summary>
		protected int DeleteRow(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from " + table);
			strSql.Append(" where " + key + "=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string idlist)
		{
			if (idlist == null)
			{
				return false;
			}
			foreach (string id in idlist.Split(','))
			{
				int value;
				if (!int.TryParse(id.Trim(), out value))
				{
					return false;
				}
			}
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from " + table);
			strSql.Append(" where " + key + " in (" + idlist + ")  ");
			return DbHelperSQL.ExecuteSql(strSql.ToString()) > 0;
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public T GetModel(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select  top 1 * from " + table + " with(nolock) where " + key + "=@id");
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
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select * ");
			strSql.Append(" FROM " + table + " with(nolock) ");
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
			strSql.Append(" * ");
			strSql.Append(" FROM " + table + " with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select count(1) FROM " + table + " with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			object obj = DbHelperSQL.GetSingle(strSql.ToString());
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
		/// 分页获取数据列表(第startIndex到第endIndex行)
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT * FROM ( ");
			strSql.Append(" SELECT ROW_NUMBER() OVER (");
			if (!string.IsNullOrEmpty(orderby.Trim()))
			{
				strSql.Append("order by T." + orderby );
			}
			else
			{
				strSql.Append("order by T." + key + " desc");
			}
			strSql.Append(")AS Row, T.*  from " + table + " T ");
			if (!string.IsNullOrEmpty(strWhere.Trim()))
			{
				strSql.Append(" WHERE " + strWhere);
			}
			strSql.Append(" ) TT");
			strSql.Append(" WHERE TT.Row between @startIndex and @endIndex");
			SqlParameter[] parameters = {
					new SqlParameter("@startIndex", SqlDbType.Int),
					new SqlParameter("@endIndex", SqlDbType.Int)};
			parameters[0].Value = startIndex;
			parameters[1].Value = endIndex;
			return DbHelperSQL.Query(strSql.ToString(), parameters);
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere,string TableList,string TableName,string SelectOrderId,string SelectOrder,out int recordcount)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
					new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),
					new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),
					new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount",SqlDbType.Int)
					};
			parameters[0].Value = TableList;
			parameters[1].Value = TableName;
			parameters[2].Value = strWhere;
			parameters[3].Value = SelectOrderId;
			parameters[4].Value = SelectOrder;
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			parameters[7].Direction = ParameterDirection.Output;

			return DbHelperSQL.RunProcedure("getdataset",parameters,TableName,out recordcount);
		}
	}

	/// <summary>
	/// 数据访问基类 of the tbl_ex_sc* tables (school add-on): the members their BLLs share with
	/// TblCommonsDao (tbl_demo).
	/// </summary>
	public abstract class TblExScDao<T> : TableDao<T> where T : class
	{
		protected TblExScDao(string table) : base(table, "id")
		{ }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			return DeleteRow(id);
		}

		/// <summary>
		/// 得到一个对象实体(第一条)
		/// </summary>
		public T GetUModel()
		{
			DataSet ds = DbHelperSQL.Query("select  top 1 * from " + table + " with(NOLOCK) ");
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
		/// 获取白名单收录数据(配置的条数值)
		/// </summary>
		public DataSet GetCollectWhiteList(string startNum)
		{
			return new TblCommonsDao().GetCollectWhiteList(startNum);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetListUserid(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select userid ");
			strSql.Append(" FROM " + table + " with(nolock) ");
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbHelperSQL.Query(strSql.ToString());
		}
	}
}
