using System;
using System.Collections.Generic;

using System.Data;

namespace BLL
{
	/// <summary>
	/// 上行回复 BLL(tbl_mo_log、tbl_sms_call_temp)
	/// </summary>
	public class CallBLL
	{
		private readonly SQLServerDAL.CallDao dal = new SQLServerDAL.CallDao();
		public CallBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 获取回复临时表的前几行
		/// </summary>
		public List<Model.tempcall> GetTempModelList(int num, string strWhere, string filedOrder, string table)
		{
			DataSet ds = dal.GetList(num, strWhere, filedOrder, table);
			List<Model.tempcall> modelList = new List<Model.tempcall>();
			for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
			{
				modelList.Add(Common.DataTablesHelper.gettempcall(ds.Tables[0].Rows[n]));
			}
			return modelList;
		}

		/// <summary>
		/// 分页获取回复列表,table为回复表名
		/// </summary>
		public List<Model.call> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder, string table)
		{
			try
			{
				DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, table, "id", SelectOrder, out recordcount);
				if (ds.Tables.Count == 0)
					return null;
				List<Model.call> modelList = new List<Model.call>();
				for (int n = 0; n < ds.Tables[0].Rows.Count; n++)
				{
					modelList.Add(Common.DataTablesHelper.getcall(ds.Tables[0].Rows[n]));
				}
				return modelList;
			}
			catch (Exception ex)
			{
				Common.LogsHelper.Error("CallBLL {0} # ", ex.Message);
				Common.LogsHelper.Error("CallBLL {0} # ", ex.ToString());
				recordcount = 0;
				return null;
			}
		}

		/// <summary>
		/// 分页获取回复列表(新接口),table为回复表名
		/// </summary>
		public List<Model.callnew> GetPagenewList(int PageSize, int PageIndex, string strWhere, string TableList, ref int recordcount, string SelectOrder, string table)
		{
			try
			{
				DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, table, "id", SelectOrder, out recordcount);
				if (ds.Tables.Count == 0)
					return null;
				return NewDataTableToList(ds.Tables[0]);
			}
			catch (Exception ex)
			{
				Common.LogsHelper.Error("CallBLL {0} # ", ex.Message);
				Common.LogsHelper.Error("CallBLL {0} # ", ex.ToString());
				recordcount = 0;
				return null;
			}
		}

		/// <summary>
		/// 获取前几行回复(新接口)
		/// </summary>
		public List<Model.callnew> GetPagenewList(int Top, string strWhere, string filedOrder, string table)
		{
			DataSet ds = dal.GetList(Top, strWhere, filedOrder, table);
			return NewDataTableToList(ds.Tables[0]);
		}

		/// <summary>
		/// 将DataTable的List复制到新的Model对象LIST中
		/// </summary>
		public List<Model.callnew> NewDataTableToList(DataTable dt)
		{
			List<Model.callnew> modelList = new List<Model.callnew>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.callnew model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.callnew();
					if (dt.Rows[n]["LOG_ID"].ToString() != "")
					{
						model.LOG_ID = int.Parse(dt.Rows[n]["LOG_ID"].ToString());
					}
					if (dt.Rows[n]["InterfaceID"].ToString() != "")
					{
						model.InterfaceID = int.Parse(dt.Rows[n]["InterfaceID"].ToString());
					}
					model.Mobile = dt.Rows[n]["Mobile"].ToString();
					if (dt.Rows[n]["UserID"].ToString() != "")
					{
						model.UserID = int.Parse(dt.Rows[n]["UserID"].ToString());
					}
					model.Content = dt.Rows[n]["Content"].ToString();
					model.AccessCode = dt.Rows[n]["AccessCode"].ToString();
					model.ExtNo = dt.Rows[n]["ExtNo"].ToString();
					if (dt.Rows[n]["DeliverTime"].ToString() != "")
					{
						model.DeliverTime = DateTime.Parse(dt.Rows[n]["DeliverTime"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod
	}
}
