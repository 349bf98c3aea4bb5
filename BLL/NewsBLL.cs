/*
 * Business layer for announcements and notices: most methods forward to one NewsDao, and
 * GetTipList, GetModelList and GetPageList all convert their first result table into Model.news
 * objects through DataTableToList. Paging reads the tbl_news table keyed on newid.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using Model;
using SQLServerDAL;
namespace BLL
{
	/// <summary>
	/// 系统公告、业务提醒
	/// </summary>
	public class NewsBLL
	{
		private readonly NewsDao dal=new NewsDao();
		public NewsBLL()
		{}

		#region  BasicMethod


		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			return dal.GetMaxId();
		}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int newid)
		{
			return dal.Exists(newid);
		}
        /// <summary>
        /// 右下角显示获取公告列表
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public List<Model.news> GetTipList(string where)
        {
            // Uses the DAO's separate tip query but the shared mapper, so that query must return
            // every column DataTableToList reads.
            DataSet ds = dal.GetTipList(where);
            return DataTableToList(ds.Tables[0]);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.news model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.news model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int newid)
		{
			
			return dal.Delete(newid);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.news GetModel(int newid)
		{
			
			return dal.GetModel(newid);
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
		public List<Model.news> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// Columns are read by name; each numeric or date field is set only when its text is
		/// non-empty, e.g. a row with an empty optuserid still becomes a model, with optuserid left
		/// at its default, while title and content are copied as text.
		/// </summary>
		public List<Model.news> DataTableToList(System.Data.DataTable dt)
		{
			List<Model.news> modelList = new List<Model.news>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.news model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.news();
					if(dt.Rows[n]["newid"].ToString()!="")
					{
						model.newid=int.Parse(dt.Rows[n]["newid"].ToString());
					}
					model.title=dt.Rows[n]["title"].ToString();
					model.content=dt.Rows[n]["content"].ToString();
					if(dt.Rows[n]["userid"].ToString()!="")
					{
						model.userid=int.Parse(dt.Rows[n]["userid"].ToString());
					}
					if(dt.Rows[n]["optuserid"].ToString()!="")
					{
						model.optuserid=int.Parse(dt.Rows[n]["optuserid"].ToString());
					}
					if(dt.Rows[n]["createtime"].ToString()!="")
					{
						model.createtime=DateTime.Parse(dt.Rows[n]["createtime"].ToString());
					}
					// issees is parsed as an integer, so a non-numeric value makes int.Parse throw
					// and ends the whole conversion.
					if(dt.Rows[n]["issees"].ToString()!="")
					{
						model.issees=int.Parse(dt.Rows[n]["issees"].ToString());
					}

					modelList.Add(model);
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得所有数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}

		#endregion  BasicMethod

        #region  分页BasicMethod
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.news> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // recordcount comes from the DAO's out parameter.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_news", "newid", SelectOrder, out recordcount);
            // No result table gives null rather than an empty list, so callers must check for
            // null.
            if (ds.Tables.Count == 0)
                return null;

            return DataTableToList(ds.Tables[0]);
        }
        #endregion  分页BasicMethod
	}
}
