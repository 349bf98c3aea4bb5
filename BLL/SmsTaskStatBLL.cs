/*
 * Business-layer wrapper for task send statistics. It forwards lookups to a SmsTaskStatDao and
 * turns the returned first DataTable into lists of Model.SmsTaskStat. The aggregating methods
 * build SQL fragments that name the grouping keys (user, user per day or month, task, or user and
 * interface) and hand them to the data layer. A matching converter then copies those key columns
 * plus the shared counter columns, skipping empty values. The column names the data layer produces
 * must therefore match the names each converter reads. SMS and MMS variants call different
 * data-layer queries, but their converters read the same columns.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// SmsTaskStat
	/// </summary>
	public partial class SmsTaskStatBLL
	{
		/// <summary>
		/// Single data-access object shared by all methods of this instance.
		/// </summary>
		private readonly SmsTaskStatDao dal=new SmsTaskStatDao();
		public SmsTaskStatBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int TaskID)
		{
			return dal.Exists(TaskID);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.SmsTaskStat GetModel(int TaskID)
		{
			return dal.GetModel(TaskID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.SmsTaskStat> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Reads only the first table. DataTableToList needs every column it names to be
			// present, because the row indexer throws on an unknown column name.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// Sums statistics grouped by the comma-separated column list in groupby. The same string
		/// tells DataTableToGroupList which key columns to copy, so every name in it must be a
		/// plain result column.
		/// </summary>
		public List<Model.SmsTaskStat> GetSumModelList(string strWhere,string groupby)
		{
			DataSet ds = dal.GetSumModelList(strWhere,groupby);
			return DataTableToGroupList(ds.Tables[0], groupby);
		}
        /// <summary>
        /// 获得用户级别的数据总和列表列表
        /// </summary>
        public List<Model.SmsTaskStat> GetSumUserModelList(string strWhere, string groupby)
        {
            // User-level sums. The groupby string is passed unchanged to both the data layer and
            // the converter, so the two agree on which keys exist.
            DataSet ds = dal.GetSumUserModelList(strWhere, groupby);
            return DataTableToGroupList(ds.Tables[0], groupby);
        }
        /// <summary>
        /// 获得自定义接口级别的数据总和列表列表
        /// </summary>
        public List<Model.SmsTaskStat> GetSumManagerModelList(string strWhere, string groupby)
        {
            // The converter always receives userid,interfaceid, whatever groupby was sent to the
            // data layer. Each result row must therefore carry both columns, and deductnum as
            // well, since userid is among the keys.
            DataSet ds = dal.GetSumManagerModelList(strWhere, groupby);
            return DataTableToGroupList(ds.Tables[0], "userid,interfaceid");
        }
        /// <summary>
        /// DataTable获得数据总和列表转换成List
        /// </summary>
        public List<Model.SmsTaskStat> DataTableToGroupList(DataTable dt, string groupby)
		{
			List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.SmsTaskStat model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.SmsTaskStat();
                     // Split does not trim, so after userid, interfaceid the second piece keeps
                     // its leading space and is looked up under that exact name. The lists passed
                     // in use no spaces after commas.
                     string[] groupbyarr = groupby.Split(",".ToCharArray());
                     foreach (string fieldString in groupbyarr)
                     {
                         // An empty value, as from a NULL, leaves that key at the model's default.
                         if (dt.Rows[n][fieldString].ToString() != "")
                         {
                             if (fieldString == "userid")
                             {
                                 model.UserID=int.Parse(dt.Rows[n][fieldString].ToString());
                                 // deductnum is read only when userid is a grouping key. Results
                                 // grouped without userid need no deductnum column, and the field
                                 // stays unset.
                                 if (dt.Rows[n]["deductnum"].ToString() != "")
                                 {
                                     model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                                 }
                             }
                             else if (fieldString == "interfaceid")
                             {
                                 model.InterfaceID = int.Parse(dt.Rows[n][fieldString].ToString());
                             }
                             else if (fieldString == "taskid")
                             {
                                 model.TaskID = int.Parse(dt.Rows[n][fieldString].ToString());
                             }
                         }
                     }
                    
					// Every counter column must exist in the result even though empty values are
					// skipped.
					if (dt.Rows[n]["Count0"].ToString() != "")
					{
						model.Count0=int.Parse(dt.Rows[n]["Count0"].ToString());
					}
					if (dt.Rows[n]["Count1"].ToString() != "")
					{
						model.Count1=int.Parse(dt.Rows[n]["Count1"].ToString());
					}
					if (dt.Rows[n]["Count2"].ToString() != "")
					{
						model.Count2=int.Parse(dt.Rows[n]["Count2"].ToString());
					}
					if (dt.Rows[n]["Count10"].ToString() != "")
					{
						model.Count10=int.Parse(dt.Rows[n]["Count10"].ToString());
					}
					if (dt.Rows[n]["Count20"].ToString() != "")
					{
						model.Count20=int.Parse(dt.Rows[n]["Count20"].ToString());
					}
					if (dt.Rows[n]["CountTotal"].ToString() != "")
					{
						model.CountTotal=int.Parse(dt.Rows[n]["CountTotal"].ToString());
					}
					if (dt.Rows[n]["SubmitTotal"].ToString() != "")
					{
						model.SubmitTotal=int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
		/// <summary>
		/// DataTable转换成List
		/// </summary>
		public List<Model.SmsTaskStat> DataTableToList(DataTable dt)
		{
			List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.SmsTaskStat model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.SmsTaskStat();
					if(dt.Rows[n]["InterfaceID"].ToString()!="")
					{
						model.InterfaceID=int.Parse(dt.Rows[n]["InterfaceID"].ToString());
					}
					if(dt.Rows[n]["taskID"].ToString()!="")
					{
						model.TaskID=int.Parse(dt.Rows[n]["taskID"].ToString());
					}
					if(dt.Rows[n]["UserID"].ToString()!="")
					{
						model.UserID=int.Parse(dt.Rows[n]["UserID"].ToString());
					}
					if(dt.Rows[n]["StatTime"].ToString()!="")
					{
						// DateTime.Parse follows the current culture, so stored text that culture
						// cannot read makes the conversion throw.
						model.StatTime=DateTime.Parse(dt.Rows[n]["StatTime"].ToString());
					}
					if(dt.Rows[n]["Count0"].ToString()!="")
					{
						model.Count0=int.Parse(dt.Rows[n]["Count0"].ToString());
					}
					if(dt.Rows[n]["Count1"].ToString()!="")
					{
						model.Count1=int.Parse(dt.Rows[n]["Count1"].ToString());
					}
					if(dt.Rows[n]["Count2"].ToString()!="")
					{
						model.Count2=int.Parse(dt.Rows[n]["Count2"].ToString());
					}
					if(dt.Rows[n]["Count10"].ToString()!="")
					{
						model.Count10=int.Parse(dt.Rows[n]["Count10"].ToString());
					}
					if(dt.Rows[n]["Count20"].ToString()!="")
					{
						model.Count20=int.Parse(dt.Rows[n]["Count20"].ToString());
					}
					if(dt.Rows[n]["CountTotal"].ToString()!="")
					{
						model.CountTotal=int.Parse(dt.Rows[n]["CountTotal"].ToString());
					}
					if(dt.Rows[n]["SubmitTotal"].ToString()!="")
					{
						model.SubmitTotal=int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
					}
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
        public List<Model.SmsTaskStat> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Passes the table name and the id key column to the data layer's paging query, which
            // also sets recordcount. A result with no table yields null instead of an empty list.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_sms_task_stat", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
		#endregion  BasicMethod
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendStatisAllUserModelList(string strWhere)
        {
            // Grouping by userid alone gives one summed row per user. fields and grouby name the
            // same column, so the selected key and the grouping key match.
            string fields = "userid";
            string grouby = "userid";
            DataSet ds = dal.GetSendStatisUserModelList(strWhere, fields, grouby);
            // The converter reads userid directly, which works here because the selected key
            // column is exactly userid.
            return DataTableSendAllStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据总和列表转换成List
        /// </summary>
        public List<Model.SmsTaskStat> DataTableSendAllStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();
                    // userid is parsed with no emptiness check, so a row whose userid is NULL
                    // turns into empty text and makes int.Parse throw.
                    model.UserID = int.Parse(dt.Rows[n]["userid"].ToString());
                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendStatisDayUserModelList(string strWhere)
        {
            // SQL Server CONVERT style 120 renders StatTime as yyyy-mm-dd hh:mi:ss, and
            // varchar(10) keeps only yyyy-mm-dd, so sums are per user per day. The alias "as
            // StatTime" names the result column the converter reads. The group-by text repeats the
            // expression without the alias.
            string fields = "userid, convert(varchar(10),StatTime,120) as StatTime ";
            string grouby = "userid, convert(varchar(10),StatTime,120) ";
            DataSet ds = dal.GetSendStatisUserModelList(strWhere, fields, grouby);
            return DataTableSendDayMonthStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendStatisMonthUserModelList(string strWhere)
        {
            // varchar(7) keeps only yyyy-mm of the same style-120 text, so the sums become per
            // user per month while the converter still finds a StatTime column.
            string fields = "userid, convert(varchar(7),StatTime,120) as StatTime ";
            string grouby = "userid, convert(varchar(7),StatTime,120) ";
            DataSet ds = dal.GetSendStatisUserModelList(strWhere, fields, grouby);
            return DataTableSendDayMonthStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据DataTableSendDayMonthStatisToGroupList
        /// </summary>
        public List<Model.SmsTaskStat> DataTableSendDayMonthStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();
                    // As with the per-user totals, an empty userid makes int.Parse throw.
                    model.UserID = int.Parse(dt.Rows[n]["userid"].ToString());
                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    // Here StatTime is copied only when non-empty, so a NULL period leaves
                    // taststattime at its default.
                    if (dt.Rows[n]["StatTime"].ToString() != "")
                    {
                        model.taststattime = dt.Rows[n]["StatTime"].ToString();
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 统计彩信的发送结果
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendMmsStatisAllUserModelList(string strWhere)
        {
            // Same per-user grouping as GetSendStatisAllUserModelList, but against the data
            // layer's MMS query.
            string fields = "userid";
            string grouby = "userid";
            DataSet ds = dal.GetSendMmsStatisUserModelList(strWhere, fields, grouby);
            return DataTableMmsAllSendStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据总和列表转换成List
        /// </summary>
        public List<Model.SmsTaskStat> DataTableMmsAllSendStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();
                    model.UserID = int.Parse(dt.Rows[n]["userid"].ToString());
                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendMmsStatisDayUserModelList(string strWhere)
        {
            // Per-user daily MMS sums. The style-120 date text is cut to yyyy-mm-dd and aliased as
            // StatTime for the converter.
            string fields = "userid, convert(varchar(10),StatTime,120) as StatTime ";
            string grouby = "userid, convert(varchar(10),StatTime,120) ";
            DataSet ds = dal.GetSendMmsStatisUserModelList(strWhere, fields, grouby);
            return DataTableMmsDayMonthSendStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendMmsStatisMonthUserModelList(string strWhere)
        {
            // Monthly MMS sums keyed by the yyyy-mm text of StatTime, aliased so the converter
            // finds a StatTime column.
            string fields = "userid, userid, convert(varchar(7),StatTime,120) as StatTime ";
            string grouby = "userid, userid, convert(varchar(7),StatTime,120) ";
            DataSet ds = dal.GetSendMmsStatisUserModelList(strWhere, fields, grouby);
            return DataTableMmsDayMonthSendStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据DataTableSendDayMonthStatisToGroupList
        /// </summary>
        public List<Model.SmsTaskStat> DataTableMmsDayMonthSendStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();
                    model.UserID = int.Parse(dt.Rows[n]["userid"].ToString());
                    // Unlike the SMS day/month converter, StatTime is copied without a check. A
                    // NULL period therefore becomes an empty string instead of leaving the field
                    // at its default.
                    model.taststattime = dt.Rows[n]["StatTime"].ToString();
                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 统计用户的发送结果，返回多个用户的集合
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendStatisShowSmsUserModelList(string strWhere)
        {
            // Grouping by taskid gives one summed row per task. No userid is selected, so the
            // converter does not touch UserID.
            string fields = "taskid";
            string grouby = "taskid";
            DataSet ds = dal.GetSendStatisUserModelList(strWhere, fields, grouby);
            return DataTableSendShowStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据总和列表转换成List
        /// </summary>
        public List<Model.SmsTaskStat> DataTableSendShowStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();

                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    if (dt.Rows[n]["TaskID"].ToString() != "")
                    {
                        model.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 统计彩信的发送结果
        /// </summary>
        /// <param name="strWhere">条件</param>
        /// <returns>结果和条数</returns>
        public List<Model.SmsTaskStat> GetSendStatisShowMmsUserModelList(string strWhere)
        {
            // Per-task MMS sums, using the same fields and group-by as the SMS version but the MMS
            // data-layer query.
            string fields = "taskid";
            string grouby = "taskid";
            DataSet ds = dal.GetSendMmsStatisUserModelList(strWhere, fields, grouby);
            return DataTableMmsShowSendStatisToGroupList(ds.Tables[0], grouby);
        }
        /// <summary>
        /// DataTable获得数据总和列表转换成List
        /// </summary>
        public List<Model.SmsTaskStat> DataTableMmsShowSendStatisToGroupList(DataTable dt, string groupby)
        {
            List<Model.SmsTaskStat> modelList = new List<Model.SmsTaskStat>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.SmsTaskStat model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.SmsTaskStat();
                    if (dt.Rows[n]["deductnum"].ToString() != "")
                    {
                        model.deductnum = int.Parse(dt.Rows[n]["deductnum"].ToString());
                    }
                    if (dt.Rows[n]["TaskID"].ToString() != "")
                    {
                        model.TaskID = int.Parse(dt.Rows[n]["TaskID"].ToString());
                    }
                    if (dt.Rows[n]["Count0"].ToString() != "")
                    {
                        model.Count0 = int.Parse(dt.Rows[n]["Count0"].ToString());
                    }
                    if (dt.Rows[n]["Count1"].ToString() != "")
                    {
                        model.Count1 = int.Parse(dt.Rows[n]["Count1"].ToString());
                    }
                    if (dt.Rows[n]["Count2"].ToString() != "")
                    {
                        model.Count2 = int.Parse(dt.Rows[n]["Count2"].ToString());
                    }
                    if (dt.Rows[n]["Count10"].ToString() != "")
                    {
                        model.Count10 = int.Parse(dt.Rows[n]["Count10"].ToString());
                    }
                    if (dt.Rows[n]["Count20"].ToString() != "")
                    {
                        model.Count20 = int.Parse(dt.Rows[n]["Count20"].ToString());
                    }
                    if (dt.Rows[n]["CountTotal"].ToString() != "")
                    {
                        model.CountTotal = int.Parse(dt.Rows[n]["CountTotal"].ToString());
                    }
                    if (dt.Rows[n]["SubmitTotal"].ToString() != "")
                    {
                        model.SubmitTotal = int.Parse(dt.Rows[n]["SubmitTotal"].ToString());
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
	}
}
