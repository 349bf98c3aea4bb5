/*
 * Business layer for mobile number-segment records: most methods forward to one MobileAreaDao, and
 * GetModelList converts rows to Model.mobilearea through DataTableToList. Single records are
 * fetched by NumberSegment text, while Exists and Delete take the numeric id.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using SQLServerDAL;
using System.Web;
namespace BLL
{
	/// <summary>
	/// 手机号码归属地
	/// </summary>
	public class MobileAreaBLL
	{
		private readonly MobileAreaDao dal=new MobileAreaDao();
		public MobileAreaBLL()
		{}
		#region  BasicMethod
	    /// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.mobilearea model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Model.mobilearea model)
		{
			// The DAO's outcome is not returned, so a caller cannot tell whether a row was
			// changed; Delete behaves the same way.
			dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int id)
		{
			
			dal.Delete(id);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.mobilearea GetModel(string NumberSegment)
		{
			
			return dal.GetModel(NumberSegment);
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
		public List<Model.mobilearea> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
        /// <summary>
        /// Only id is parsed, and only when its text is non-empty; the four text columns are copied
        /// as strings, so a DBNull cell becomes an empty string.
        /// </summary>
        public List<Model.mobilearea> DataTableToList(System.Data.DataTable dt)
		{
			List<Model.mobilearea> modelList = new List<Model.mobilearea>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Model.mobilearea model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Model.mobilearea();
					if(dt.Rows[n]["id"].ToString()!="")
					{
						model.id=int.Parse(dt.Rows[n]["id"].ToString());
					}
					model.NumberSegment=dt.Rows[n]["NumberSegment"].ToString();
					model.Area=dt.Rows[n]["Area"].ToString();
					model.AreaName=dt.Rows[n]["AreaName"].ToString();
					model.CardType=dt.Rows[n]["CardType"].ToString();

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
	}
}
