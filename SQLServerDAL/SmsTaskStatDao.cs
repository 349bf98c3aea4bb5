/*
 * Reads SMS task statistics from SQL Server: single-task lookups in tbl_sms_task_stat, plain and
 * paged lists, and reports that sum delivery counters from tbl_sms_task_damo_stat (or
 * tbl_mms_task_stat for MMS), grouped by columns the caller chooses. The class keeps no fields, so
 * its methods can be called in any order. Each method builds SQL text in a StringBuilder and
 * passes it to Common.DbHelperSQL. Only the TaskID lookups and the paging call bind values as
 * SqlParameters; the other methods put the where, select and group-by fragments into the SQL text
 * exactly as given.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Common;
using Model;

namespace SQLServerDAL
{
    /// <summary>
    /// SmsTaskStatDao 是对数据库表:[tbl_sms_task_stat]的操作类
    /// </summary>
    public class SmsTaskStatDao
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int TaskID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from tbl_sms_task_stat");
            strSql.Append(" where TaskID=@TaskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4)};
            parameters[0].Value = TaskID;

            return Common.DbHelperSQL.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.SmsTaskStat GetModel(int TaskID)
        {

            StringBuilder strSql = new StringBuilder();
            // top 1 reads only the first matching row, and deductnum is not selected here, unlike
            // in GetList.
            strSql.Append("select  top 1 TaskID,InterfaceID,UserID,StatTime,Count0,Count1,Count2,Count10,Count20,CountTotal from tbl_sms_task_stat ");
            strSql.Append(" where TaskID=@TaskID ");
            SqlParameter[] parameters = {
					new SqlParameter("@TaskID", SqlDbType.Int,4)			};
            parameters[0].Value = TaskID;

            Model.SmsTaskStat model = new Model.SmsTaskStat();
            DataSet ds = Common.DbHelperSQL.Query(strSql.ToString(), parameters);
            // When no row matches the TaskID, the method returns null rather than an empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {

                // A NULL column arrives as DBNull, whose ToString() is an empty string, so that
                // property keeps the value a new SmsTaskStat already has.
                if (ds.Tables[0].Rows[0]["TaskID"].ToString() != "")
                {
                    model.TaskID = int.Parse(ds.Tables[0].Rows[0]["TaskID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["InterfaceID"].ToString() != "")
                {
                    model.InterfaceID = int.Parse(ds.Tables[0].Rows[0]["InterfaceID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["UserID"].ToString() != "")
                {
                    model.UserID = int.Parse(ds.Tables[0].Rows[0]["UserID"].ToString());
                }
                if (ds.Tables[0].Rows[0]["StatTime"].ToString() != "")
                {
                    // The value goes through ToString() and DateTime.Parse in the current culture,
                    // which drops fractional seconds; for example, 10:15:30.250 comes back as
                    // 10:15:30.
                    model.StatTime = DateTime.Parse(ds.Tables[0].Rows[0]["StatTime"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Count0"].ToString() != "")
                {
                    model.Count0 = int.Parse(ds.Tables[0].Rows[0]["Count0"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Count1"].ToString() != "")
                {
                    model.Count1 = int.Parse(ds.Tables[0].Rows[0]["Count1"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Count2"].ToString() != "")
                {
                    model.Count2 = int.Parse(ds.Tables[0].Rows[0]["Count2"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Count10"].ToString() != "")
                {
                    model.Count10 = int.Parse(ds.Tables[0].Rows[0]["Count10"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Count20"].ToString() != "")
                {
                    model.Count20 = int.Parse(ds.Tables[0].Rows[0]["Count20"].ToString());
                }
                if (ds.Tables[0].Rows[0]["CountTotal"].ToString() != "")
                {
                    model.CountTotal = int.Parse(ds.Tables[0].Rows[0]["CountTotal"].ToString());
                }
                return model;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// groupby is used both as the leading select columns and as the group by list, so it must
        /// be plain columns or expressions valid in both places; for example, 'UserID,InterfaceID'
        /// gives one row per user and interface. The Count sums have no isnull, so a group whose
        /// values are all NULL yields DBNull in those columns, while deductnum, SubmitTotal and
        /// CountTotal give 0.
        /// </summary>
        public DataSet GetSumModelList(string strWhere, string groupby)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select " + groupby + ",isnull(sum(deductnum),0) as deductnum,sum(Count0) as Count0,sum(Count1) as Count1,sum(Count2) as Count2,sum(Count10) as Count10,sum(Count20) as Count20,isnull(sum(phoneNum),0) as SubmitTotal,isnull(sum(num),0) as CountTotal ");
            strSql.Append(" FROM tbl_sms_task_damo_stat with(NOLOCK) ");
            // strWhere must not be null, because Trim() is called on it. A blank string drops the
            // where clause and aggregates the whole table.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by " + groupby);

            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// Runs the same aggregation inside derived table a so the result can be sorted. desc
        /// follows the whole groupby list, so only its last column sorts descending:
        /// 'UserID,InterfaceID' orders by UserID ascending, then by InterfaceID descending.
        /// </summary>
        public DataSet GetSumUserModelList(string strWhere, string groupby)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from (select ");
            strSql.Append(groupby);
            strSql.Append(",isnull(sum(deductnum),0) as deductnum,sum(Count0) as Count0,sum(Count1) as Count1,sum(Count2) as Count2,sum(Count10) as Count10,sum(Count20) as Count20,isnull(sum(phoneNum),0) as SubmitTotal,isnull(sum(num),0) as CountTotal ");
            strSql.Append(" FROM tbl_sms_task_damo_stat with(NOLOCK) ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where ");
                strSql.Append(strWhere);
            }
            strSql.Append(" group by " + groupby + ") a order by " + groupby + " desc");

            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// tbl_sms_task_damo_stat m and tbl_user n are comma-joined, so the join condition has to
        /// come from strWhere; without one, every stat row pairs with every user. Grouping is fixed
        /// to n.businessuserid and m.interfaceid whatever groupby says, so groupby may select only
        /// those columns or expressions over them. The outer order by also needs columns named
        /// userid and interfaceid, for example 'n.businessuserid as userid,m.interfaceid'.
        /// </summary>
        public DataSet GetSumManagerModelList(string strWhere, string groupby)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from (select " + groupby + ",isnull(sum(m.deductnum),0) as deductnum,sum(m.Count0) as Count0,sum(m.Count1) as Count1,sum(m.Count2) as Count2,sum(m.Count10) as Count10,sum(m.Count20) as Count20,isnull(sum(m.phoneNum),0) as SubmitTotal,isnull(sum(m.num),0) as CountTotal ");
            strSql.Append(" FROM tbl_sms_task_damo_stat m,tbl_user n ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            strSql.Append(" group by n.businessuserid,m.interfaceid) a order by userid,interfaceid desc");

            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select TaskID,InterfaceID,UserID,StatTime,deductnum,Count0,Count1,Count2,Count10,Count20,CountTotal ");
            strSql.Append(" FROM tbl_sms_task_stat ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return Common.DbHelperSQL.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            // A Top of 0 or less omits the top clause and returns all matching rows; Top=20 yields
            // 'select  top 20 TaskID,...'.
            if (Top > 0)
            {
                strSql.Append(" top " + Top.ToString());
            }
            strSql.Append(" TaskID,InterfaceID,UserID,StatTime,deductnum,Count0,Count1,Count2,Count10,Count20,CountTotal ");
            strSql.Append(" FROM tbl_sms_task_stat ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // filedOrder is always appended, so an empty value leaves a bare order by that the
            // server rejects.
            strSql.Append(" order by " + filedOrder);
            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere, string TableList, string TableName, string SelectOrderId, string SelectOrder, out int recordcount)
        {
            // Paging runs in the stored procedure getdataset. The select list, table, where text,
            // key column and sort text go in as strings, PageIndex as @intPageNo and PageSize as
            // @intPageSize.
            SqlParameter[] parameters = {
					new SqlParameter("@TableList",SqlDbType.VarChar,500),
					new SqlParameter("@TableName", SqlDbType.VarChar,50),
					new SqlParameter("@SelectWhere", SqlDbType.VarChar,4000),
                    new SqlParameter("@SelectOrderId", SqlDbType.VarChar,20),	
                    new SqlParameter("@SelectOrder", SqlDbType.VarChar,200),			
                    new SqlParameter("@intPageNo", SqlDbType.Int),
					new SqlParameter("@intPageSize", SqlDbType.Int),
					new SqlParameter("@RecordCount", SqlDbType.Int) };
            parameters[0].Value = TableList;
            parameters[1].Value = TableName;
            parameters[2].Value = strWhere;
            parameters[3].Value = SelectOrderId;
            parameters[4].Value = SelectOrder;
            parameters[5].Value = PageIndex;
            parameters[6].Value = PageSize;
            // @RecordCount is marked as output so the procedure can write it back; recordcount is
            // then filled by RunProcedure.
            parameters[7].Direction = ParameterDirection.Output;

            return Common.DbHelperSQL.RunProcedure("getdataset", parameters, TableName, out recordcount);
        }

        /// <summary>
        /// 获取数据列表
        /// </summary> 
        public DataSet GetSendStatisUserModelList(string strWhere, string queryGroup,string groupby)
        {
            // A null or empty groupby returns null before any SQL is built, so callers must check
            // for null and not just for empty tables.
            if (string.IsNullOrEmpty(groupby))
            {
                return null;
            }
            StringBuilder strSql = new StringBuilder();
            // queryGroup is the select list and groupby is the group by list, which lets the
            // select alias grouped columns. Every non-aggregate in queryGroup must still be
            // covered by groupby, for example queryGroup 'UserID as uid' with groupby 'UserID'.
            strSql.Append("select ");
            strSql.Append(queryGroup);
            strSql.Append(",isnull(sum(deductnum),0) as deductnum,sum(Count0) as Count0,sum(Count1) as Count1,sum(Count2) as Count2,sum(Count10) as Count10,sum(Count20) as Count20,isnull(sum(phoneNum),0) as SubmitTotal,isnull(sum(num),0) as CountTotal ");
            strSql.Append(" FROM tbl_sms_task_damo_stat with(NOLOCK)  ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where ");
                strSql.Append(strWhere);
            }
            strSql.Append(" group by ");
            strSql.Append(groupby);

            return Common.DbHelperSQL.Query(strSql.ToString());
        }

        /// <summary>
        /// 获取彩信数据列表
        /// </summary> 
        public DataSet GetSendMmsStatisUserModelList(string strWhere, string queryGroup, string groupby)
        {
            if (string.IsNullOrEmpty(groupby))
            {
                return null;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ");
            strSql.Append(queryGroup);
            // Unlike the SMS reports, SubmitTotal and CountTotal are both sum(CountTotal), so the
            // two always match, and tbl_mms_task_stat is read without NOLOCK.
            strSql.Append(",isnull(sum(deductnum),0) as deductnum,sum(Count0) as Count0,sum(Count1) as Count1,sum(Count2) as Count2,sum(Count10) as Count10,sum(Count20) as Count20,sum(CountTotal) as SubmitTotal,sum(CountTotal) as CountTotal ");
            strSql.Append(" FROM tbl_mms_task_stat ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where ");
                strSql.Append(strWhere);
            }
            strSql.Append(" group by ");
            strSql.Append(groupby);

            return Common.DbHelperSQL.Query(strSql.ToString());
        }
    }
}
