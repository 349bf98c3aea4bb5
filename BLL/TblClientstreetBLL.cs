/*
 * Gives callers access to client street records by forwarding calls to one TblClientstreetDao. It
 * adds a read-through cache for single records and turns DataSet rows into model lists.
 * GetModelList and GetPageList both pass rows through DataTableToList, which hands each row to
 * Common.DataTablesHelper.getTblClientstreetall. GetDateSetGroupbys runs fourteen grouped count
 * queries under one condition and folds them into one TblClientstreetCounts per groupid, keyed by
 * the groups the first query finds. Between calls, only the DAO and the process-wide DataCache
 * hold state.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
using SQLServerDAL;

namespace BLL{
    /// <summary>
    /// TblClientstreet
    /// </summary>
    public class TblClientstreetBLL
    {
        /// <summary>
        /// One DAO instance is created per BLL object, and every data access in this class goes
        /// through it.
        /// </summary>
        private readonly TblClientstreetDao dal=new TblClientstreetDao();
        public TblClientstreetBLL()
        {}
  
	    /// <summary>
        /// 是否存在该记录
	    /// </summary>
	    public bool Exists(int clientid)
		{
			return dal.Exists(clientid);
		}

        /// <summary>
        /// 是否存在数据
        /// </summary>
        public bool isExists(string mobile)
        {
            return dal.isExists(mobile);
        }

        /// <summary>
        /// 供应商是否存在数据
        /// </summary>
        public bool isExists(string mobile, string groupid, int userid)
        {
            return dal.isExists(mobile, groupid, userid);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
		public int Add(Model.TblClientstreet model)
		{
			return dal.Add(model);
		}
		/// <summary>
        /// 更新一条数据
		/// </summary>
		public int Update(Model.TblClientstreet model)
		{
			return dal.Update(model);
		}
		/// <summary>
        /// 删除一条数据
		/// </summary>
		public int Delete(int clientid)
		{
			return dal.Delete(clientid);
		}


        /// <summary>
        /// 删除用户组对应的记录
        /// </summary>
        public int DeleteGroup(int groupid)
        {
            return dal.DeleteGroup(groupid);

        }
		/// <summary>
        /// 得到一个对象实体
		/// </summary>
		public Model.TblClientstreet GetModel(int clientid)
		{
			return dal.GetModel(clientid);
		}
        /// <summary>
        /// 得到一个对象实体，缓存
        /// </summary>
        public Model.TblClientstreet GetModelByCache(int clientid)
        {

            // The key joins a fixed prefix with the id, so clientid 42 is cached as
            // tbl_clientstreetModel-42 and each record has its own entry.
            string CacheKey = "tbl_clientstreetModel-" + clientid;
            object objModel = LTP.Common.DataCache.GetCache(CacheKey);
            // Only a cache miss reaches the database; a hit is returned as it is, and expiry is
            // left to DataCache.
            if (objModel == null)
            {
                // Every exception is swallowed. If dal.GetModel throws, objModel stays null and
                // the method returns null; if reading the config or SetCache throws after the
                // fetch, the fetched model is still returned but not cached.
                try
                {
                    objModel = dal.GetModel(clientid);
                    // A missing record is never cached, so lookups for an absent id reach the
                    // database on every call.
                    if (objModel != null)
                    {
                        // The entry gets an absolute expiry ModelCache minutes ahead and
                        // TimeSpan.Zero as the second span; with ModelCache set to 30 and a fetch
                        // at 10:00, the entry expires at 10:30 however often it is read.
                        int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
                        LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
                    }
                }
                catch { }
            }
            // Casting null yields null, so callers must handle both a missing record and a failed
            // lookup.
            return (Model.TblClientstreet)objModel;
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
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblClientstreet> GetModelList(string strWhere)
        {
            // This assumes the DAO returns at least one table; DataTableToList then drops rows
            // that the helper maps to null.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetModelListMobile(string strWhere)
        {
            // Returns the same unmapped DataSet as GetList(strWhere).
            return dal.GetList(strWhere);
        }


        /// <summary>
        /// 返回统计的信息
        /// </summary>
        public DataSet GetDateSetGroupby(string selects, string groupbys, string strWhere)
        {
            return dal.GetDateSetGroupby(selects,groupbys, strWhere);
        }

        /// <summary>
        /// 返回统计字典集合
        /// </summary>
        public Dictionary<int, TblClientstreetCounts> GetDateSetGroupbys(string selects, string groupbys, string strWhere)
        {
            //人数统计
            DataSet ds = dal.GetDateSetGroupby("groupid, groupname, count(*) as countnums", "groupid, groupname", strWhere);

            // 统计关爱家庭数
            DataSet ds_1 = dal.GetDateSetGroupby("groupid, familyid, count(*) as countnums", "groupid, familyid", strWhere);

            // 统计困难市民数
            DataSet ds_2 = dal.GetDateSetGroupby("groupid, familyid, familycitizens, count(*) as countnums", "groupid, familyid, familycitizens", strWhere);

            // 统计居住状况
            DataSet ds_3 = dal.GetDateSetGroupby("groupid, familylives, count(*) as countnums", "groupid, familylives", strWhere);

            // 统计经济状况
            DataSet ds_4 = dal.GetDateSetGroupby("groupid, familymoney, count(*) as countnums", "groupid, familymoney", strWhere);

            // 统计特殊人群
            DataSet ds_5 = dal.GetDateSetGroupby("groupid, familyspecial, count(*) as countnums", "groupid, familyspecial", strWhere);

            // 统计育龄妇女
            DataSet ds_6 = dal.GetDateSetGroupby("groupid, familychildbearing, count(*) as countnums", "groupid, familychildbearing", strWhere);

            // 统计独居老人
            DataSet ds_7 = dal.GetDateSetGroupby("groupid, familyalone, count(*) as countnums", "groupid, familyalone", strWhere);

            // 统计优抚对象
            DataSet ds_8 = dal.GetDateSetGroupby("groupid, familyfront, count(*) as countnums", "groupid, familyfront", strWhere);

            // 统计性别分布
            DataSet ds_9 = dal.GetDateSetGroupby("groupid, familysexs, count(*) as countnums", "groupid, familysexs", strWhere);

            // 统计健康状况
            DataSet ds_10 = dal.GetDateSetGroupby("groupid, familyhealth, count(*) as countnums", "groupid, familyhealth", strWhere);

            // 统计政治面貌
            DataSet ds_11 = dal.GetDateSetGroupby("groupid, familypolitics, count(*) as countnums", "groupid, familypolitics", strWhere);

            // 统计是否退休
            DataSet ds_12 = dal.GetDateSetGroupby("groupid, familyretire, count(*) as countnums", "groupid, familyretire", strWhere);

            // 统计就业状况
            DataSet ds_13 = dal.GetDateSetGroupby("groupid, familyemployment, count(*) as countnums", "groupid, familyemployment", strWhere);
            

            // Keys come only from the first query's groupids; every later loop updates an existing
            // entry and skips rows whose groupid is not already present.
            Dictionary<int, TblClientstreetCounts> dic = new Dictionary<int, TblClientstreetCounts>();

            // 统计基础信息
            if (ds.Tables.Count > 0)
            {
                // Reused for each loop's category text.
                string category = "";

                // countnum holds the current row's countnums in the single-category loops and is
                // set afresh on each row before use.
                int countnum = 0;

                // Each row of the first query is one (groupid, groupname) pair with its row count,
                // which becomes clientnums. If one groupid appears with two names, the later row
                // overwrites the earlier one, so clientnums then reflects that last row only.
                for (int i = 0, k = ds.Tables[0].Rows.Count; i < k; i++)
                {

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    // A NULL groupid or countnums becomes an empty string through ToString, and
                    // int.Parse then throws FormatException; nothing here catches it, so the whole
                    // method aborts.
                    tmpmodel.groupid = int.Parse(ds.Tables[0].Rows[i]["groupid"].ToString());
                    tmpmodel.groupname = ds.Tables[0].Rows[i]["groupname"].ToString();
                    tmpmodel.clientnums = int.Parse(ds.Tables[0].Rows[i]["countnums"].ToString());
                    dic[tmpmodel.groupid] = tmpmodel;

                }

                // groupid is shared by all later loops and reassigned at the top of each
                // iteration. ds_1 through ds_13 are read at Tables[0] without the Tables.Count
                // check used for ds, so each query must return a table.
                int groupid = 0;
                // 统计关爱家庭数
                for (int i = 0, k = ds_1.Tables[0].Rows.Count; i < k; i++)
                {
                    // Rows here are distinct (groupid, familyid) pairs, so adding 1 per row counts
                    // distinct families per group and ignores countnums. For example, members with
                    // familyid 11, 11 and 12 in group 5 give two rows, so familyid1 = 2.
                    groupid = int.Parse(ds_1.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    // The fresh instance is replaced at once by the stored entry, so counts set by
                    // earlier loops are kept.
                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];
                    tmpmodel.familyid1 += 1;

                    // Writing back stores the updated counts under the same key, whether the type
                    // is copied by value or by reference.
                    dic[groupid] = tmpmodel;
                }


                // 统计困难群众
                for (int i = 0, k = ds_2.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_2.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    // Rows are (groupid, familyid, familycitizens) triples, so a family counts
                    // once per distinct flag value. A family whose members are all 是 adds 1 to
                    // familycitizens1, one with both 是 and 否 members adds 1 to each counter, and
                    // other trimmed values are ignored.
                    category = ds_2.Tables[0].Rows[i]["familycitizens"].ToString().Trim();
                    if (category == "是")
                    {

                        tmpmodel.familycitizens1 += 1;
                    }
                    else if (category == "否")
                    {
                        tmpmodel.familycitizens2 += 1;
                    }

                    dic[groupid] = tmpmodel;
                }


                // 统计居住状况
                for (int i = 0, k = ds_3.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_3.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_3.Tables[0].Rows[i]["familylives"].ToString().Trim();
                    // From here on, each row is one (groupid, category) pair, so countnums is
                    // already the group total and is assigned rather than added. For example, 7
                    // records in group 5 marked 租赁 give familylives1 = 7.
                    countnum = int.Parse(ds_3.Tables[0].Rows[i]["countnums"].ToString());
                    // The trimmed text must match exactly; any other value, including an empty one
                    // from NULL, leaves both fields unchanged.
                    if (category == "租赁")
                    {

                        tmpmodel.familylives1 = countnum;
                    }
                    else if (category == "常住")
                    {
                        tmpmodel.familylives2 = countnum;
                    }

                    dic[groupid] = tmpmodel;
                }

                // 统计经济状况

                for (int i = 0, k = ds_4.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_4.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_4.Tables[0].Rows[i]["familymoney"].ToString().Trim();
                    countnum = int.Parse(ds_4.Tables[0].Rows[i]["countnums"].ToString());
                    // The three recognised labels fill familymoney1 to familymoney3 in the order
                    // tested, and unmatched labels are skipped.
                    if (category == "低保")
                    {
                        tmpmodel.familymoney1 = countnum;
                    }
                    else if (category == "低边")
                    {
                        tmpmodel.familymoney2 = countnum;
                    }
                    else if (category == "其它")
                    {
                        tmpmodel.familymoney3 = countnum;
                    }


                    // The key is tmpmodel.groupid, which equals groupid because the first loop
                    // stored each entry under its own groupid.
                    dic[tmpmodel.groupid] = tmpmodel;

                }


                // 统计家庭特殊

                for (int i = 0, k = ds_5.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_5.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_5.Tables[0].Rows[i]["familyspecial"].ToString().Trim();
                    countnum = int.Parse(ds_5.Tables[0].Rows[i]["countnums"].ToString());
                    // The six labels fill familyspecial1 to familyspecial6 in the order tested; a
                    // label outside these six is dropped.
                    if (category == "两参")
                    {
                        tmpmodel.familyspecial1 = countnum;
                    }
                    else if (category == "伤残军人")
                    {
                        tmpmodel.familyspecial2 = countnum;
                    }
                    else if (category == "烈属")
                    {
                        tmpmodel.familyspecial3 = countnum;
                    }
                    else if (category == "复员军人")
                    {
                        tmpmodel.familyspecial4 = countnum;
                    }
                    else if (category == "义务兵")
                    {
                        tmpmodel.familyspecial5 = countnum;
                    }
                    else if (category == "其它")
                    {
                        tmpmodel.familyspecial6 = countnum;
                    }

                    dic[groupid] = tmpmodel;
                    
                }


                // 统计育龄妇女

                for (int i = 0, k = ds_6.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_6.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_6.Tables[0].Rows[i]["familychildbearing"].ToString().Trim();
                    countnum = int.Parse(ds_6.Tables[0].Rows[i]["countnums"].ToString());
                    if (category == "是")
                    {
                        // This is a plain yes/no split: 是 goes to the first field and 否 to the
                        // second, and the same pattern repeats for familyalone, familyfront and
                        // familyretire.
                        tmpmodel.familychildbearing1 = countnum;
                    }
                    else if (category == "否")
                    {
                        tmpmodel.familychildbearing2 = countnum;
                    }


                    dic[groupid] = tmpmodel;
                    
                }


                // 统计独居老人

                for (int i = 0, k = ds_7.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_7.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_7.Tables[0].Rows[i]["familyalone"].ToString().Trim();
                    countnum = int.Parse(ds_7.Tables[0].Rows[i]["countnums"].ToString());
                    if (category == "是")
                    {
                        tmpmodel.familyalone1 = countnum;
                    }
                    else if (category == "否")
                    {
                        tmpmodel.familyalone2 = countnum;
                    }


                    dic[groupid] = tmpmodel;
                   
                }


                // 统计优抚对象

                for (int i = 0, k = ds_8.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_8.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_8.Tables[0].Rows[i]["familyfront"].ToString().Trim();
                    countnum = int.Parse(ds_8.Tables[0].Rows[i]["countnums"].ToString());
                    if (category == "是")
                    {
                        tmpmodel.familyfront1 = countnum;
                    }
                    else if (category == "否")
                    {
                        tmpmodel.familyfront2 = countnum;
                    }


                    dic[groupid] = tmpmodel;

                }


                // 统计性别分布

                for (int i = 0, k = ds_9.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_9.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_9.Tables[0].Rows[i]["familysexs"].ToString().Trim().Trim();
                    countnum = int.Parse(ds_9.Tables[0].Rows[i]["countnums"].ToString());
                    // The value is trimmed before matching, so entries with surrounding spaces
                    // still land in familysexs1 or familysexs2.
                    if (category == "男")
                    {
                        tmpmodel.familysexs1 = countnum;
                    }
                    else if (category == "女")
                    {
                        tmpmodel.familysexs2 = countnum;
                    }

                    dic[groupid] = tmpmodel;

                   
                }


                // 统计健康状况

                for (int i = 0, k = ds_10.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_10.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_10.Tables[0].Rows[i]["familyhealth"].ToString().Trim();
                    countnum = int.Parse(ds_10.Tables[0].Rows[i]["countnums"].ToString());
                    // The three health labels fill familyhealth1 to familyhealth3; a record with
                    // another label adds to none of them.
                    if (category == "良好")
                    {
                        tmpmodel.familyhealth1 = countnum;
                    }
                    else if (category == "大病")
                    {
                        tmpmodel.familyhealth2 = countnum;
                    }
                    else if (category == "残疾")
                    {
                        tmpmodel.familyhealth3 = countnum;
                    }


                    dic[groupid] = tmpmodel;
                   
                }


                // 统计政治面貌

                for (int i = 0, k = ds_11.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_11.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_11.Tables[0].Rows[i]["familypolitics"].ToString().Trim();
                    countnum = int.Parse(ds_11.Tables[0].Rows[i]["countnums"].ToString());
                    // Only the two listed political labels are counted, so familypolitics1 plus
                    // familypolitics2 can be less than clientnums.
                    if (category == "群众")
                    {
                        tmpmodel.familypolitics1 = countnum;
                    }
                    else if (category == "党员")
                    {
                        tmpmodel.familypolitics2 = countnum;
                    }

                    dic[groupid] = tmpmodel;

                   
                }


                // 统计是否退休

                for (int i = 0, k = ds_12.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_12.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_12.Tables[0].Rows[i]["familyretire"].ToString().Trim();
                    countnum = int.Parse(ds_12.Tables[0].Rows[i]["countnums"].ToString());
                    if (category == "是")
                    {
                        tmpmodel.familyretire1 = countnum;
                    }
                    else if (category == "否")
                    {
                        tmpmodel.familyretire2 = countnum;
                    }

                    dic[groupid] = tmpmodel;
                   
                }


                // 统计就业状况

                for (int i = 0, k = ds_13.Tables[0].Rows.Count; i < k; i++)
                {
                    groupid = int.Parse(ds_13.Tables[0].Rows[i]["groupid"].ToString());

                    if (!dic.ContainsKey(groupid))
                    {
                        continue;
                    }

                    TblClientstreetCounts tmpmodel = new TblClientstreetCounts();
                    tmpmodel = dic[groupid];

                    category = ds_13.Tables[0].Rows[i]["familyemployment"].ToString().Trim();
                    countnum = int.Parse(ds_13.Tables[0].Rows[i]["countnums"].ToString());

                    // 退休 here is a familyemployment value counted apart from the familyretire loop
                    // above, so the same record can add to both familyretire1 and
                    // familyemployment2.
                    if (category == "就业")
                    {
                        tmpmodel.familyemployment1 = countnum;
                    }
                    else if (category == "退休")
                    {
                        tmpmodel.familyemployment2 = countnum;
                    }
                    else if (category == "失业")
                    {
                        tmpmodel.familyemployment3 = countnum;
                    }


                    dic[groupid] = tmpmodel;
                    
                }
            }

            // The dictionary is empty when the first query returns no table, and groups missing
            // from the first query never appear, even if later queries have rows for them.
            return dic;
        }

        /// <summary>
        /// Builds one model per row with only familycalls set, and every other field keeps its
        /// default. The table must have a familycalls column, and a NULL value becomes an empty
        /// string.
        /// </summary>
        public List<Model.TblClientstreet> DataTableToListMobile(DataTable dt)
        {
            List<Model.TblClientstreet> modelList = new List<Model.TblClientstreet>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    Model.TblClientstreet model = new Model.TblClientstreet();
                 
                    model.familycalls = dt.Rows[n]["familycalls"].ToString();
                    modelList.Add(model);
                }

            }
            return modelList;
        }

		/// <summary>
		/// 对象实体绑定数据
		/// </summary>
		public List<Model.TblClientstreet> DataTableToList(DataTable dt)
		{
            // Each row is mapped by Common.DataTablesHelper.getTblClientstreetall. Rows it maps to
            // null are skipped, so the list can be shorter than the table, and an empty table
            // gives an empty list rather than null.
            List<Model.TblClientstreet> modelList = new List<Model.TblClientstreet>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                for (int n = 0; n < rowsCount; n++)
                {
                    Model.TblClientstreet model = Common.DataTablesHelper.getTblClientstreetall(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }

            }
            return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			// Passes an empty condition string to GetList(string).
			return GetList("");
		}

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblClientstreet> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // Passes the caller's page size, page index, condition, TableList and order to the
            // DAO, together with the fixed source group_client_street_view and key column id; the
            // DAO fills recordcount.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "group_client_street_view", "id", SelectOrder, out recordcount);

            // No table yields null rather than an empty list, so callers must check for both.
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }

    }
}
