/*
 * Business layer for repeated-mobile records over one RepeatMobilesDao. Simple calls pass straight
 * through, and several list methods convert rows one to one with
 * DataTablesHelper.getrepeatmobiles. GetModelListLogs and GetModelListRepeat instead group rows by
 * repeat count within an inclusive range taken from two numeric strings. The Logs path filters
 * while reading and emits groups in ascending count order. The Repeat path merges first, then
 * removes counts outside the range. GetPageList alone catches and logs dao errors, returning null
 * with recordcount 0.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// repeatmobilesBLL
	/// </summary>
	public class RepeatMobilesBLL
	{
		private readonly SQLServerDAL.RepeatMobilesDao dal = new SQLServerDAL.RepeatMobilesDao();
		public RepeatMobilesBLL()
		{}
		 
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		public int Add(Model.repeatmobiles model)
		{
			return dal.Add(model);
		}

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.repeatmobiles model)
        {
            return dal.Update(model);
        }
        public int UpdateU(Model.repeatmobiles model)
        {
            return dal.UpdateU(model);
        }
		public int Delete(int id)
		{
			
			return dal.Delete(id);
		}
		public Model.repeatmobiles GetModel(int id)
		{
			
			return dal.GetModel(id);
		}
        /// <summary>
        /// Looks up by a user id rather than the record id; the result for no match is whatever the
        /// dao returns.
        /// </summary>
        public Model.repeatmobiles GetUModel(int userid)
        {

            return dal.GetUModel(userid);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
        public DataSet GetCollectWhiteList(string startNum)
        {
            return dal.GetCollectWhiteList(startNum);
        }
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}

        /// <summary>
        /// 获得重复手机号码数据列表
        /// </summary>
		public List<Model.repeatmobiles> GetModelrList(string strWhere)
		{
			DataSet ds = dal.GetModelrList(strWhere);
			return WhiteDealDataTableToList(ds.Tables[0]);
		}
       
        /// <summary>
        /// Reads from dal.GetListLogs rather than dal.GetList, and converts each row to one model
        /// without grouping.
        /// </summary>
        public List<Model.repeatmobiles> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetListLogs(strWhere);
            return WhiteDealDataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得重复手机号码日志
        /// </summary>
        public List<Model.repeatmobiles> GetModelListLogs(string strWhere,string repeatst,string repeatet)
        {
            // repeatst and repeatet are the inclusive lower and upper repeat counts. int.Parse
            // throws on empty or non-numeric text before the dao is called, and st greater than et
            // yields an empty list.
            int st = int.Parse(repeatst);
            int et = int.Parse(repeatet);
            DataSet ds = dal.GetListsmsLogs(strWhere);
            return WhiteDealDataTableToListLogs(ds.Tables[0], st, et);
        }
        public List<Model.repeatmobiles> WhiteDealDataTableToListLogs(DataTable dt,int st,int et)
        {
            List<Model.repeatmobiles> modelList = new List<Model.repeatmobiles>();
            int rowsCount = dt.Rows.Count;
            // Both dictionaries are keyed by repeat count: one holds the comma-joined numbers and
            // the other how many numbers were joined, and every key is added to both together.
            Dictionary<int, string> mobilesByRepeatCount = new Dictionary<int, string>();
            Dictionary<int, int> mobileCountByRepeatCount = new Dictionary<int, int>();
            if (rowsCount > 0)
            {
                string mobile = "";
                int count = 0;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Reset for each row so a blank counts or Mobile cell becomes 0 or "", and the
                    // test below skips that row instead of reusing the previous row's values.
                    count = 0;
                    mobile = "";
                    if (dt.Rows[n]["counts"].ToString() != "")
                    {
                        count = int.Parse(dt.Rows[n]["counts"].ToString());
                    }
                    if (dt.Rows[n]["Mobile"].ToString() != "")
                    {
                        mobile = dt.Rows[n]["Mobile"].ToString();
                    }
                    // Rows with count 0, a blank number, or a count outside st..et are dropped.
                    // For example, with st=2, et=3 and rows (A,2), (B,3), (C,2), (D,5): key 2 gets
                    // "A,C" with 2 numbers, key 3 gets "B" with 1, and D is skipped. A number in
                    // two rows is joined twice.
                    if (count > 0 && !string.IsNullOrEmpty(mobile) && count >= st && count<=et)
                    {
                        if (mobilesByRepeatCount.ContainsKey(count))
                        {
                            mobilesByRepeatCount[count] = mobilesByRepeatCount[count] + "," + mobile;
                            mobileCountByRepeatCount[count] = mobileCountByRepeatCount[count] + 1;
                        }
                        else
                        {
                            mobilesByRepeatCount[count] = mobile;
                            mobileCountByRepeatCount[count] = 1;
                        }
                    }
                }
                // Walking st..et in order emits one model per count present, sorted by ascending
                // count. The example gives Count 2 with sums 2, then Count 3 with sums 1.
                for (int i = st; i <= et; i++)
                {
                    if (mobileCountByRepeatCount.ContainsKey(i))
                    {
                        Model.repeatmobiles repeat = new Model.repeatmobiles();
                        repeat.Count = i;
                        repeat.mobiles = mobilesByRepeatCount[i];
                        repeat.sums = mobileCountByRepeatCount[i];
                        modelList.Add(repeat);
                    }
                }
                
            }
            
            return modelList;
        }
        public List<Model.repeatmobiles> GetModelListRepeat(string strWhere, string repeatst, string repeatet)
        {
            int st = int.Parse(repeatst);
            int et = int.Parse(repeatet);
            // Here the range is applied after grouping, by RemoveAll on Count, instead of while
            // reading rows as GetModelListLogs does.
            DataSet ds = dal.GetModelListRepeat(strWhere);
            List<Model.repeatmobiles> result = WhiteDealDataTableToListRepeat(ds.Tables[0]);
            result.RemoveAll(r => r.Count < st || r.Count > et);
            return result;
        }
        public List<Model.repeatmobiles> WhiteDealDataTableToListRepeat(DataTable dt)
        {
            List<Model.repeatmobiles> modelList = new List<Model.repeatmobiles>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    // Each row first becomes its own model; the loop below merges them.
                    modelList.Add(DataTablesHelper.getrepeatmobiles(dt.Rows[n]));
                }

                Dictionary<int, string> mobilesByRepeatCount = new Dictionary<int, string>();
                Dictionary<int, int> phonenumberSumByRepeatCount = new Dictionary<int, int>();
                // 将信息先保存到字典中
                foreach (repeatmobiles r in modelList)
                {
                    // Models sharing a Count are merged by joining their mobiles strings with
                    // commas and adding their phonenumber values. For example, Count 2 rows
                    // ("A",1) and ("B,C",2) give "A,B,C" and 3.
                    if (mobilesByRepeatCount.ContainsKey(r.Count))
                    {
                        mobilesByRepeatCount[r.Count] = mobilesByRepeatCount[r.Count] + "," + r.mobiles;
                        phonenumberSumByRepeatCount[r.Count] = phonenumberSumByRepeatCount[r.Count] + r.phonenumber;
                    }
                    else
                    {
                        mobilesByRepeatCount[r.Count] = r.mobiles;
                        phonenumberSumByRepeatCount[r.Count] = r.phonenumber;
                    }
                }
                // 重新创建集合
                modelList = new List<repeatmobiles>();
                repeatmobiles repeat = null;
                // The merged list follows the dictionary's enumeration order and is not sorted by
                // Count. Only Count, mobiles and phonenumber are set on the new models.
                foreach (KeyValuePair<int, string> kv in mobilesByRepeatCount)
                {
                    repeat = new repeatmobiles();
                    repeat.Count = kv.Key;
                    repeat.mobiles = kv.Value;
                    repeat.phonenumber = phonenumberSumByRepeatCount[kv.Key];
                    modelList.Add(repeat);
                }
            }

            return modelList;
        }

        /// <summary>
        /// A plain one-row-to-one-model conversion; WhiteDealDataTableToList and
        /// WhiteDealDataTableToListUserid have the same body.
        /// </summary>
        public List<Model.repeatmobiles> DataTableToList(DataTable dt)
		{
			List<Model.repeatmobiles> modelList = new List<Model.repeatmobiles>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				for (int n = 0; n < rowsCount; n++)
				{
					modelList.Add(DataTablesHelper.getrepeatmobiles(dt.Rows[n]));
				}
			}
			return modelList;
		}

        public List<Model.repeatmobiles> WhiteDealDataTableToList(DataTable dt)
        {
            List<Model.repeatmobiles> modelList = new List<Model.repeatmobiles>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    modelList.Add(DataTablesHelper.getrepeatmobiles(dt.Rows[n]));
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
        /// 获取分页数据列表
        /// </summary>
        public List<Model.repeatmobiles> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            try
            {
                // "tbl_repeatmobiles" and "id" are fixed here, and the dao sets recordcount on
                // success.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_repeatmobiles", "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0) return null;
                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // Any error from the dao or the conversion is logged three times (message, source,
                // full text) and becomes a null result, so callers see failure only as null.
                LogsHelper.Error("RepeatMobilesBLL {0} # ", ex.Message);
                LogsHelper.Error("RepeatMobilesBLL {0} # ", ex.Source);
                LogsHelper.Error("RepeatMobilesBLL {0} # ", ex.ToString());
                // recordcount is an out parameter, so it must be assigned on this path as well.
                recordcount = 0;
                return null;
            }
        }

        #region 用户白名单
        public List<Model.repeatmobiles> GetModelListUserid(string strWhere)
        {
            // Rows come from dal.GetListUserid and are converted one to one.
            DataSet ds = dal.GetListUserid(strWhere);
            return WhiteDealDataTableToListUserid(ds.Tables[0]);
        }
		public List<Model.repeatmobiles> WhiteDealDataTableToListUserid(DataTable dt)
		{
			List<Model.repeatmobiles> modelList = new List<Model.repeatmobiles>();
			int rowsCount = dt.Rows.Count; 
			if (rowsCount > 0)
			{
				for (int n = 0; n < rowsCount; n++)
				{
					modelList.Add(DataTablesHelper.getrepeatmobiles(dt.Rows[n]));
				}
			}
			return modelList;
		}
        #endregion
	}
}
