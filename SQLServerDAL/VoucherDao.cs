/*
 * Reads and writes rows of the tbl_voucher table through the static DbHelperSQL helper, and keeps
 * no state of its own between calls. Each method builds its SQL text in a StringBuilder and hands
 * it to one DbHelperSQL call, together with a SqlParameter array where one is used. The single-row
 * methods bind their values as parameters. The list and statistics methods splice caller-supplied
 * where, order and group text straight into the statement. GetModel maps one row onto a
 * Model.Voucher, while the two statistics methods turn the voucher amounts into one summed column
 * per vouchertype label.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Common;
using Model;
namespace SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Vouchers
	/// </summary>
	public class VoucherDao
	{
		public VoucherDao()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Delegates entirely to DbHelperSQL.GetMaxID with column userid and table tbl_voucher,
			// so the value returned is whatever that helper computes for the userid column.
			return DbHelperSQL.GetMaxID("userid", "tbl_voucher"); 
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			// The statement yields a row count for the given id, and DbHelperSQL.Exists turns that
			// count into the returned bool.
			strSql.Append("select count(1) from tbl_voucher");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.Exists(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Voucher model)
		{
			StringBuilder strSql=new StringBuilder();
			// Only five columns are written; id is produced by the database, and GetModel later
			// reads createtime, vouchertype and actoptuserid, which this insert never supplies.
			strSql.Append("insert into tbl_voucher(");
			strSql.Append("voucher,userid,optuserid,company,ismms)");
			strSql.Append(" values (");
			strSql.Append("@voucher,@userid,@optuserid,@company,@ismms)");
			// Batching SCOPE_IDENTITY into the same command returns the identity created by this
			// insert in this scope, not one created by a trigger or another session.
			strSql.Append(";select SCOPE_IDENTITY() as id");
			// Values are assigned below by position, so this array order and the index assignments
			// must change together.
			SqlParameter[] parameters = {					
					new SqlParameter("@voucher", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@optuserid", SqlDbType.Int,4),
					new SqlParameter("@company", SqlDbType.VarChar,50),
                    new SqlParameter("@ismms",SqlDbType.Int,4)
                                        };
            parameters[0].Value = model.voucher;
			parameters[1].Value = model.userid;
			parameters[2].Value = model.optuserid;
			parameters[3].Value = model.company;
            parameters[4].Value = model.ismms;

            // The insert and the identity select run as one command, and the first column of the
            // first result row becomes obj.
            object obj = DbHelperSQL.GetSingle(strSql.ToString(), parameters);
            if (obj == null)
            {
                // A null result is reported as 0, so callers can treat 0 as the case where no new
                // id came back.
                return 0;
            }
            else
            {
                // SCOPE_IDENTITY returns a numeric value, which Convert.ToInt32 narrows to int;
                // for example, a returned 42 becomes 42.
                return Convert.ToInt32(obj);
            }
            
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Voucher model)
		{
			StringBuilder strSql=new StringBuilder();
			// Only voucher, userid, optuserid and company are set, so every other column, ismms
			// and vouchertype included, keeps its stored value.
			strSql.Append("update tbl_voucher set ");
			strSql.Append("voucher=@voucher,");
			strSql.Append("userid=@userid,");
			strSql.Append("optuserid=@optuserid,");
			strSql.Append("company=@company");
			strSql.Append(" where id=@id ");
			// Here @id comes first, unlike the array in Add, and the index assignments below
			// follow this order.
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4),
					new SqlParameter("@voucher", SqlDbType.Int,4),
					new SqlParameter("@userid", SqlDbType.Int,4),
					new SqlParameter("@optuserid", SqlDbType.Int,4),
					new SqlParameter("@company", SqlDbType.VarChar,50)};
			// The where clause uses model.id, so the model must carry the id of an existing row;
			// if no row matches, the update touches zero rows.
			parameters[0].Value = model.id;
			parameters[1].Value = model.voucher;
			parameters[2].Value = model.userid;
			parameters[3].Value = model.optuserid;
			parameters[4].Value = model.company;

			// The result of DbHelperSQL.ExecuteSql is returned unchanged.
			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbl_voucher ");
			// The id is bound as a parameter, so only the row with that exact id is targeted; a
			// non-matching id deletes nothing.
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			return DbHelperSQL.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Voucher GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Because the query selects every column, the reads below need the id, createtime,
			// voucher, userid, ismms, optuserid, vouchertype, company and actoptuserid columns, or
			// the DataRow indexer throws.
			strSql.Append("select  top 1 * from tbl_voucher ");
			strSql.Append(" where id=@id ");
			SqlParameter[] parameters = {
					new SqlParameter("@id", SqlDbType.Int,4)			};
			parameters[0].Value = id;

			// The model is built before the query, but it is returned only when a row comes back.
			Model.Voucher model = new Model.Voucher();
			DataSet ds = DbHelperSQL.Query(strSql.ToString(), parameters);
			// The first table of the DataSet holds the query result, and at most one row because
			// of top 1.
			if (ds.Tables[0].Rows.Count > 0)
			{
				// A NULL column reads as DBNull, whose ToString is an empty string, so each guard
				// like this leaves the property at its Voucher default instead of passing an empty
				// string to int.Parse.
				if (ds.Tables[0].Rows[0]["id"].ToString() != "")
				{
					model.id = int.Parse(ds.Tables[0].Rows[0]["id"].ToString());
				}
				if (ds.Tables[0].Rows[0]["createtime"].ToString() != "")
				{
					// DateTime.Parse reads the text form of the stored value and uses the current
					// culture to do it.
					model.createtime = DateTime.Parse(ds.Tables[0].Rows[0]["createtime"].ToString());
				}
				if (ds.Tables[0].Rows[0]["voucher"].ToString() != "")
				{
					model.voucher = int.Parse(ds.Tables[0].Rows[0]["voucher"].ToString());
				}
				if (ds.Tables[0].Rows[0]["userid"].ToString() != "")
				{
					model.userid = int.Parse(ds.Tables[0].Rows[0]["userid"].ToString());
				}
                if (ds.Tables[0].Rows[0]["ismms"].ToString() != "")
                {
                    model.ismms = int.Parse(ds.Tables[0].Rows[0]["ismms"].ToString());
                }
				if (ds.Tables[0].Rows[0]["optuserid"].ToString() != "")
				{
					model.optuserid = int.Parse(ds.Tables[0].Rows[0]["optuserid"].ToString());
				}
				// vouchertype and company are copied without a guard, so a NULL in either becomes
				// an empty string rather than the default.
				model.vouchertype = ds.Tables[0].Rows[0]["vouchertype"].ToString();
				model.company = ds.Tables[0].Rows[0]["company"].ToString();
				if (ds.Tables[0].Rows[0]["actoptuserid"].ToString() != "")
				{
					model.actoptuserid = int.Parse(ds.Tables[0].Rows[0]["actoptuserid"].ToString());
				}
				return model;
			}
			else
			{
				// A missing id yields null, not an empty model, so callers must check the result
				// before use.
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
			strSql.Append(" FROM tbl_voucher ");
			// strWhere must not be null, because Trim is called on it; an empty or whitespace-only
			// value leaves out the where clause and returns every row.
			if(strWhere.Trim()!="")
			{
				// The condition text is appended verbatim, so it must be a complete SQL boolean
				// expression written against tbl_voucher columns.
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
			// A Top of zero or less adds no top clause, so all matching rows come back; for
			// example, Top 10 produces "select  top 10  * ".
			if(Top>0)
			{
				strSql.Append(" top "+Top.ToString());
			}
			strSql.Append(" * ");
			strSql.Append(" FROM tbl_voucher ");
			// As in the single-argument overload, a null strWhere throws on Trim, and blank text
			// means no filter.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			// The order by clause is always appended, so filedOrder must be a non-empty ordering
			// expression or the statement is incomplete.
			strSql.Append(" order by " + filedOrder);
			return DbHelperSQL.Query(strSql.ToString());
		}


		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere, string TableList,string TableName,string SelectOrderId,string SelectOrder,out int recordcount)
		{
			// These names and sizes must match the parameters of the getdataset stored procedure;
			// longer strings are cut to the declared sizes, for example 4000 characters for the
			// where text.
			SqlParameter[] parameters = {
					new SqlParameter("@TableList", SqlDbType.VarChar, 500),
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
			// PageIndex is bound to @intPageNo and PageSize to @intPageSize, so the page numbering
			// follows whatever convention the procedure uses.
			parameters[5].Value = PageIndex;
			parameters[6].Value = PageSize;
			// Only @RecordCount is an output parameter, and its value comes back to the caller
			// through recordcount.
			parameters[7].Direction = ParameterDirection.Output;
			// TableName is sent to the procedure as @TableName and is also passed to RunProcedure
			// itself.
			return DbHelperSQL.RunProcedure("getdataset", parameters,TableName,out recordcount);
		}

		


		#endregion  BasicMethod


        #region ExtensionMethod



        /// <summary>
        /// 获取点券统计结果
        /// </summary>
        public DataSet getVouchersCount(string strWhere, string SelectOrder, string SelectGroup)
        {
            // Builds one aggregate query that returns a column per vouchertype label for the SMS,
            // MMS and voice groups, plus a final task-stop column, each holding the summed voucher
            // amount. With no grouping the result is a single row of totals; with SelectGroup it
            // is one row per group. A worked case: rows of one type with voucher 5, NULL and 3
            // give that column 8, while rows of every other type add 0 to it.
            StringBuilder strSql = new StringBuilder();


            strSql.Append("select ");
            // SelectGroup goes both into the select list and into the group by clause below, so it
            // must be a column list that is valid in both places; if it is null or empty, neither
            // place gets it.
            if (!string.IsNullOrEmpty(SelectGroup))
            {
                strSql.Append(SelectGroup).Append(", ");
            }
            // The inner case turns a NULL voucher into 0, the outer else adds 0 for rows of other
            // types, and isnull turns the sum into 0 when no rows are present at all.
            strSql.Append("isnull(sum(case when vouchertype = '短信充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelbackvoucher, ");
            

            // The MMS block repeats the SMS pattern, with its own labels and column aliases
            // prefixed mms.
            strSql.Append("isnull(sum(case when vouchertype = '彩信充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelbackvoucher, ");


            // The voice block follows the same pattern, with aliases prefixed vms.
            strSql.Append("isnull(sum(case when vouchertype = '语音充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelbackvoucher, ");
            // This last aggregate has no trailing comma, because the from clause comes right after
            // it.
            strSql.Append("isnull(sum(case when vouchertype = '任务终止返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as taskstopvoucher ");

            strSql.Append("from tbl_voucher");

            // Unlike GetList, this check uses IsNullOrEmpty, so a null strWhere simply leaves out
            // the filter instead of throwing.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }

            if (!string.IsNullOrEmpty(SelectGroup))
            {
                // Grouping by the same text that was put into the select list keeps those selected
                // columns legal next to the aggregates.
                strSql.Append(" group by " + SelectGroup);
            }

            if (!string.IsNullOrEmpty(SelectOrder))
            {
                // The ordering may name either the group columns or any of the aggregate aliases,
                // since SQL Server allows select-list aliases in order by.
                strSql.Append(" order by " + SelectOrder);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取点券统计结果
        /// </summary>
        public DataSet getVouchersMeCount(string strWhere, string SelectOrder, string SelectGroup)
        {
            // Builds the same statement as getVouchersCount, column for column and clause for
            // clause, so both methods return identically shaped results for the same arguments.
            StringBuilder strSql = new StringBuilder();


            strSql.Append("select ");
            // As in getVouchersCount, the group text is placed in front of the aggregates and is
            // repeated later in the group by clause.
            if (!string.IsNullOrEmpty(SelectGroup))
            {
                strSql.Append(SelectGroup).Append(", ");
            }
            strSql.Append("isnull(sum(case when vouchertype = '短信充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '短信失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还短信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as smsdelbackvoucher, ");


            strSql.Append("isnull(sum(case when vouchertype = '彩信充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '彩信失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还彩信' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as mmsdelbackvoucher, ");


            strSql.Append("isnull(sum(case when vouchertype = '语音充值' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsrechargvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音消费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsconsumvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音扣费' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmschargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音退还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsreturnbackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音扣除' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdeductionvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '语音失败返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsfailurereturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除扣除语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelchargebackvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除返还语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelreturnvoucher, ");
            strSql.Append("isnull(sum(case when vouchertype = '删除退还语音' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as vmsdelbackvoucher, ");
            // The final aggregate, like its counterpart above, has no trailing comma, so the from
            // clause follows directly.
            strSql.Append("isnull(sum(case when vouchertype = '任务终止返还' then (case when voucher IS NULL THEN 0 ELSE voucher END) else 0 end),0) as taskstopvoucher ");

            strSql.Append("from tbl_voucher");

            // A null or empty strWhere leaves out the filter, so the sums then cover the whole
            // table.
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql.Append(" where " + strWhere);
            }

            if (!string.IsNullOrEmpty(SelectGroup))
            {
                strSql.Append(" group by " + SelectGroup);
            }

            // The ordering is applied only when given; otherwise the order of the grouped rows is
            // not specified by the query.
            if (!string.IsNullOrEmpty(SelectOrder))
            {
                strSql.Append(" order by " + SelectOrder);
            }
            return DbHelperSQL.Query(strSql.ToString());
        }

        #endregion ExtensionMethod


	}
}
