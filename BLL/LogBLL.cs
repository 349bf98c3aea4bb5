using System;
using System.Data;
using System.Collections.Generic;
using Model;
namespace BLL
{
	/// <summary>
	/// 操作日志
	/// </summary>
	public class LogBLL
	{
		private readonly SQLServerDAL.LogDao dal=new SQLServerDAL.LogDao();
		public LogBLL()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Model.Log model)
		{
			return dal.Add(model);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Model.Log> DataTableToList(DataTable dt)
		{
			List<Model.Log> modelList = new List<Model.Log>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.Log model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.Log();
					if(dt.Rows[n]["logid"].ToString()!="")
					{
						model.logid=int.Parse(dt.Rows[n]["logid"].ToString());
					}
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					model.logtype=dt.Rows[n]["logtype"].ToString();
					model.content=dt.Rows[n]["content"].ToString();
					model.ip=dt.Rows[n]["ip"].ToString();
					model.account=dt.Rows[n]["account"].ToString();
					model.realname=dt.Rows[n]["realname"].ToString();
					if(dt.Rows[n]["addtime"].ToString()!="")
					{
						model.addtime=DateTime.Parse(dt.Rows[n]["addtime"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
		#endregion  BasicMethod

		#region  分页BasicMethod
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public List<Model.Log> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
		{
			DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "log_user_view", "logid", SelectOrder, out recordcount);
			if (ds.Tables.Count == 0)
				return null;

			return DataTableToList(ds.Tables[0]);
		}
		#endregion  分页BasicMethod
	}
}
