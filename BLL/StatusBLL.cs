using System;
using System.Collections.Generic;

using System.Data;

namespace BLL
{
	/// <summary>
	/// 短信状态 BLL(tbl_sms_log、tbl_returnstatusYYYYMM、tbl_sms_status_temp)
	/// </summary>
	public class StatusBLL
	{
		private readonly SQLServerDAL.StatusDao dal = new SQLServerDAL.StatusDao();
		public StatusBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 分页获取状态列表,table为状态表名
		/// </summary>
		public List<Model._status> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder, string table)
		{
			try
			{
				DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, table, "id", SelectOrder, out recordcount);
				if (ds.Tables.Count == 0)
					return null;
				return DataTableToList(ds.Tables[0]);
			}
			catch (Exception ex)
			{
				Common.LogsHelper.Error("StatusBLL {0} # ", ex.Message);
				Common.LogsHelper.Error("StatusBLL {0} # ", ex.ToString());
				recordcount = 0;
				return null;
			}
		}

		/// <summary>
		/// 获取状态临时表的前几行
		/// </summary>
		public List<Model.tempstatus> GetTempModelList(int num, string strWhere, string filedOrder, string table)
		{
			DataSet ds = dal.GetList(num, strWhere, filedOrder, table);
			return TempDataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model._status> GetModelList(string strWhere, string table)
		{
			DataSet ds = dal.GetList(strWhere, table);
			return DataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 状态统计
		/// </summary>
		public Model.statuscount GetStatusCountModel(string table, string strWhere)
		{
			return DataTableToCount(dal.GetStatusCount(table, strWhere));
		}

		/// <summary>
		/// 状态统计
		/// </summary>
		public Model.statuscount getstatuscount(string strWhere, string table)
		{
			return DataTableToCount(dal.GetStatusCount(table, strWhere));
		}

		/// <summary>
		/// 状态统计(任务统计表,条件为统计表字段)
		/// </summary>
		public Model.statuscount GetStatusALLCountModel(string table, string strWhere)
		{
			return DataTableToCount(dal.GetStatusALLCount(strWhere));
		}

		/// <summary>
		/// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		public List<Model._status> DataTableToList(DataTable dt)
		{
			List<Model._status> modelList = new List<Model._status>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model._status model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = Common.DataTablesHelper.getstatusalls(dt.Rows[n]);
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 将临时表DataTable复制到新的Model对象LIST中
		/// </summary>
		public List<Model.tempstatus> TempDataTableToList(DataTable dt)
		{
			List<Model.tempstatus> modelList = new List<Model.tempstatus>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.tempstatus model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.tempstatus();
					if (dt.Rows[n]["id"].ToString() != "")
					{
						model.id = int.Parse(dt.Rows[n]["id"].ToString());
					}
					if (dt.Rows[n]["interfaceid"].ToString() != "")
					{
						model.interfaceid = int.Parse(dt.Rows[n]["interfaceid"].ToString());
					}
					model.ErrorCode = dt.Rows[n]["ErrorCode"].ToString();
					model.mobile = dt.Rows[n]["mobile"].ToString();
					if (dt.Rows[n]["userid"].ToString() != "")
					{
						model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if (dt.Rows[n]["taskid"].ToString() != "")
					{
						model.taskid = int.Parse(dt.Rows[n]["taskid"].ToString());
					}
					if (dt.Rows[n]["ReportTime"].ToString() != "")
					{
						model.ReportTime = DateTime.Parse(dt.Rows[n]["ReportTime"].ToString());
					}
					if (dt.Rows[n]["status"].ToString() != "")
					{
						model.status = int.Parse(dt.Rows[n]["status"].ToString());
					}
					model.Extno = dt.Rows[n]["Extno"].ToString();
					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 统计结果复制到Model对象
		/// </summary>
		public Model.statuscount DataTableToCount(DataSet ds)
		{
			Model.statuscount model = new Model.statuscount();
			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				model.success = Common.DataConverter.StrToInt(row["success"].ToString(), 0);
				model.sendfail = Common.DataConverter.StrToInt(row["sendfail"].ToString(), 0);
				model.acceptfail = Common.DataConverter.StrToInt(row["acceptfail"].ToString(), 0);
				model.noknow = Common.DataConverter.StrToInt(row["noknow"].ToString(), 0);
			}
			return model;
		}
		#endregion  BasicMethod
	}
}
