/*
 * Business logic for the ml_numberdepository phone-number store. The basic methods forward to one
 * shared NumberDepositoryDao, and DataTableToList turns result rows into NumberDepository models
 * for GetModelList and GetPageList. The extension methods call DbHelperSQL directly for a bulk
 * insert, a transactional batch update, loading all mobiles into a set, and checking which given
 * mobiles exist. GetCount and GetNumberList let a caller first size and then take a slice of the
 * numbers that match a condition.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// 业务逻辑类NumberDepository 的摘要说明。
	/// </summary>
	public class NumberDepositoryBLL
	{
		/// <summary>
		/// Single DAO instance reused by every forwarding method of this object.
		/// </summary>
		private readonly SQLServerDAL.NumberDepositoryDao dal=new SQLServerDAL.NumberDepositoryDao();
		public NumberDepositoryBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string mobile)
		{
			return dal.Exists(mobile);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.NumberDepository model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.NumberDepository model)
		{
			return dal.Update(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			return dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.NumberDepository GetModel(int id)
		{
			
			return dal.GetModel(id);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string where)
		{
			return dal.GetList(where);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int top,string where,string order)
		{
			return dal.GetList(top,where,order);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.NumberDepository> GetModelList(string where)
		{
			DataSet ds = dal.GetList(where);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.NumberDepository> DataTableToList(DataTable dt)
		{
			List<Model.NumberDepository> modelList = new List<Model.NumberDepository>();
			int rowsCount = dt.Rows.Count;
			// An empty table yields an empty list, never null.
			if (rowsCount > 0)
			{
				NumberDepository model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new NumberDepository();
					// Integer columns are parsed only when their text is non-empty, so a DBNull
					// (which prints as an empty string) leaves the model default, while any other
					// non-numeric text makes int.Parse throw. String columns are copied as text,
					// with DBNull becoming an empty string.
					if(dt.Rows[n]["Id"].ToString()!="")
					{
						model.Id=int.Parse(dt.Rows[n]["Id"].ToString());
					}
					model.Mobile=dt.Rows[n]["Mobile"].ToString();
					if(dt.Rows[n]["City"].ToString()!="")
					{
						model.City=int.Parse(dt.Rows[n]["City"].ToString());
					}
					if(dt.Rows[n]["Area"].ToString()!="")
					{
						model.Area=int.Parse(dt.Rows[n]["Area"].ToString());
					}
					if(dt.Rows[n]["Park"].ToString()!="")
					{
						model.Park=int.Parse(dt.Rows[n]["Park"].ToString());
					}
					if(dt.Rows[n]["Amount"].ToString()!="")
					{
						model.Amount=int.Parse(dt.Rows[n]["Amount"].ToString());
					}
					if(dt.Rows[n]["Isp"].ToString()!="")
					{
						model.Isp=int.Parse(dt.Rows[n]["Isp"].ToString());
					}
					model.Address=dt.Rows[n]["Address"].ToString();
					if(dt.Rows[n]["Sex"].ToString()!="")
					{
						model.Sex=int.Parse(dt.Rows[n]["Sex"].ToString());
					}
					model.Prefix=dt.Rows[n]["Prefix"].ToString();
					if(dt.Rows[n]["Age"].ToString()!="")
					{
						model.Age=int.Parse(dt.Rows[n]["Age"].ToString());
					}
					model.Ext1=dt.Rows[n]["Ext1"].ToString();
					model.Ext2=dt.Rows[n]["Ext2"].ToString();
					model.Ext3=dt.Rows[n]["Ext3"].ToString();
					model.Ext4=dt.Rows[n]["Ext4"].ToString();
					model.Ext5=dt.Rows[n]["Ext5"].ToString();
					model.Ext6=dt.Rows[n]["Ext6"].ToString();
					model.Ext7=dt.Rows[n]["Ext7"].ToString();
					model.Ext8=dt.Rows[n]["Ext8"].ToString();
					model.Ext9=dt.Rows[n]["Ext9"].ToString();
					model.Ext10=dt.Rows[n]["Ext10"].ToString();
					model.Postfix=dt.Rows[n]["Postfix"].ToString();
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.NumberDepository> GetPageList(int pageSize,int pageIndex,string where,string colnums,out int recordCount,string order)
		{
			// Paging runs on the fixed table ml_numberdepository with id as the key column, and
			// the DAO fills recordCount through the out parameter.
			DataSet ds = dal.GetList(pageSize, pageIndex, where, colnums, "ml_numberdepository", "id", order, out recordCount);
            // Returns null, not an empty list, when the DAO gives back no table, so callers must
            // check for null.
            if (ds.Tables.Count == 0) return null;
			return DataTableToList(ds.Tables[0]);
		}
	
		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 删除数据
		/// </summary>
		public void Delete(string where)
		{
			dal.Delete(where);
		}

        /// <summary>
        /// 执行更新语句
        /// </summary>
        public int UpdateSql(string sql)
        {
            return dal.UpdateSql(sql);
        }
		/// <summary>
		/// 批量新增
		/// </summary>
		public void AddBat(DataTable insertCollection)
		{
			// Hands the whole DataTable to DbHelperSQL.SqlBulkUpdate with ml_numberdepository as
			// the target, bypassing the DAO.
			Common.DbHelperSQL.SqlBulkUpdate(insertCollection, "ml_numberdepository");
		}

         /// <summary>
        /// 批量更新
        /// </summary>
        public void UpdateBat(List<Model.NumberDepository> modeList)
        {
                System.Collections.Generic.List<Common.CommandInfo> sqllist = new System.Collections.Generic.List<Common.CommandInfo>();

                // Builds one parameterized UPDATE per model, matched on mobile, so every row whose
                // mobile equals the model's has all the listed columns overwritten and its Id left
                // unchanged. Every command is collected first and then run together by
                // ExecuteSqlTran.
                foreach (Model.NumberDepository model in modeList)
                {
                    SqlParameter[] parameters = {
					                        new SqlParameter("@Isp", model.Isp),						                        new SqlParameter("@City", model.City),						                        new SqlParameter("@Area", model.Area),						                        new SqlParameter("@Park", model.Park),						                        new SqlParameter("@Amount", model.Amount),						                        new SqlParameter("@Address", model.Address),						                        new SqlParameter("@Sex", model.Sex),						                        new SqlParameter("@Age", model.Age),						                        new SqlParameter("@Prefix", model.Prefix),						                        new SqlParameter("@Postfix", model.Postfix),						                        new SqlParameter("@Ext1", model.Ext1),						                        new SqlParameter("@Ext2", model.Ext2),						                        new SqlParameter("@Ext3", model.Ext3),						                        new SqlParameter("@Ext4", model.Ext4),						                        new SqlParameter("@Ext5", model.Ext5),						                        new SqlParameter("@Ext6", model.Ext6),						                        new SqlParameter("@Ext7", model.Ext7),						                        new SqlParameter("@Ext8", model.Ext8),						                        new SqlParameter("@Ext9", model.Ext9),						                        new SqlParameter("@Ext10", model.Ext10),						                        new SqlParameter("@Mobile", model.Mobile)};
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("update ml_numberdepository set ");
                    strSql.Append("city=@city,");
                    strSql.Append("area=@area,");
                    strSql.Append("park=@park,");
                    strSql.Append("amount=@amount,");
                    strSql.Append("isp=@isp,");
                    strSql.Append("address=@address,");
                    strSql.Append("sex=@sex,");
                    strSql.Append("age=@age,");
                    strSql.Append("prefix=@prefix,");
                    strSql.Append("Postfix=@Postfix,");
                    strSql.Append("Ext1=@Ext1,");
                    strSql.Append("Ext2=@Ext2,");
                    strSql.Append("Ext3=@Ext3,");
                    strSql.Append("Ext4=@Ext4,");
                    strSql.Append("Ext5=@Ext5,");
                    strSql.Append("Ext6=@Ext6,");
                    strSql.Append("Ext7=@Ext7,");
                    strSql.Append("Ext8=@Ext8,");
                    strSql.Append("Ext9=@Ext9,");
                    strSql.Append("Ext10=@Ext10");
                    strSql.Append(" where mobile=@mobile ");
                    Common.CommandInfo myCommandInfo = new Common.CommandInfo(strSql.ToString(), parameters, EffentNextType.None);
                    sqllist.Add(myCommandInfo);
                }
                // An empty modeList reaches this call with no commands.
                DbHelperSQL.ExecuteSqlTran(sqllist);

        }
		
		/// <summary>
		/// 加载手机号
		/// </summary>
		public void LoadMobileHashSet(HashSet<long> mobiles)
		{
			// Reads every mobile in the table and adds it to the caller's set, which is not
			// cleared first, and duplicates collapse in the HashSet.
			using (DataTable tbl = DbHelperSQL.Query("select mobile  from ml_numberdepository").Tables[0])
			{
				foreach (DataRow Dr in tbl.Rows) {
				    // The first character of each stored mobile is dropped before parsing, so a
				    // stored X12345 becomes 12345. A one-character value leaves an empty string
				    // that long.Parse rejects, an empty value makes Substring throw, and a
				    // remainder with non-digits also fails to parse.
				    mobiles.Add(long.Parse(Dr.ItemArray[0].ToString().Substring(1)));
				}
			}
		}
		/// <summary>
		/// 根据手机号查询存在号码库中的数据
		/// </summary>
		public List<string> GetIsExistList(string strMobiles)
		{
			List<string> result=new List<string>();
			// A null or empty input returns an empty list without querying.
			if(!string.IsNullOrEmpty(strMobiles))
			{
				List<string> quoted = new List<string>();
				foreach (string item in strMobiles.Split(','))
				{
				    // Each comma-separated item has surrounding whitespace and single quotes
				    // trimmed, its inner quotes doubled, and is then re-quoted, so the input 138,
				    // '139' yields the IN list '138','139'. An empty item, as in a,,b, becomes ''.
				    quoted.Add("'" + item.Trim().Trim('\'').Replace("'", "''") + "'");
				}
				string sql="select mobile from ml_numberdepository where mobile in(" + string.Join(",", quoted) + ")";
				DataTable tbl = DbHelperSQL.Query(sql).Tables[0];
				foreach (DataRow Dr in tbl.Rows) {
				    // Only mobiles found in the table come back, so the result may be shorter than
				    // the input.
				    result.Add(Dr["mobile"].ToString());
				}
			}
			return result;
		}
		/// <summary>
		/// 符合条件的号码数
		/// </summary>
		public int GetCount(string where)
		{
			return dal.GetCount(where);
		}

		/// <summary>
		/// 记录一次号码提取
		/// </summary>
		public void AddHistory(Model.NumberHistory model)
		{
			dal.AddHistory(model);
		}

		/// <summary>
		/// 提取符合条件的号码中第 begin 到第 end 个(从0起, 不含 end, 按 id)
		/// </summary>
		public List<string> GetNumberList(int begin, int end, string where)
		{
			List<string> result = new List<string>();
			// Asks the DAO for the first end matching rows ordered by id, then skips the first
			// begin of them. With begin 10 and end 20, the rows at positions 10 to 19 are
			// returned, ten numbers. If only 15 rows match, five come back, and a begin at or past
			// the row count gives an empty list.
			DataTable tbl = dal.GetList(end, where, "id").Tables[0];
			for (int n = begin; n < tbl.Rows.Count; n++)
			{
				result.Add(tbl.Rows[n]["mobile"].ToString());
			}
			return result;
		}
		#endregion  ExtensionMethod
	}
}
