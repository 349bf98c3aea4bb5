/*
 * Business-layer access to voucher records and to voucher statistics grouped per user.
 * Single-record, existence, add, update, delete and raw list calls go straight to the DAO.
 * GetModelByCache adds a read-through cache whose exceptions are silently discarded.
 * DataTableToList maps each DataRow to a Voucher field by field, parsing non-empty text and
 * leaving empty columns unset. The two statistics methods fetch grouped totals through separate
 * DAO queries. One mapper takes the user id from the userid column and the other from the
 * optuserid column, and both fill the same sms, mms and vms counters.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
	/// <summary>
	/// voucherBLL
	/// </summary>
	public class VoucherBLL
	{
		/// <summary>
		/// Each BLL instance owns its own DAO, and every database call in this class goes through
		/// it.
		/// </summary>
		private readonly SQLServerDAL.VoucherDao dal=new SQLServerDAL.VoucherDao();
		public VoucherBLL()
		{}

         /// <summary>
     /// 获取充值记录最大那条记录的Id
     /// </summary>
     /// <returns></returns>
      public int GetMaxId()
      {
          // The value is whatever the DAO's max-id query returns, passed through unchanged.
          return dal.GetMaxId();
      }

		#region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(Model.Voucher model)
        {
            return dal.Add(model);
        }
        /// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(Model.Voucher model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public int Delete(int id)
        {
            return dal.Delete(id);
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Voucher GetModel(int id)
		{
			return dal.GetModel(id);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Model.Voucher GetModelByCache(int id)
		{
			
			// The key is the prefix plus the id, so id 12 gives "tbl_voucherModel-12". Anything
			// that invalidates this entry must build the same key.
			string CacheKey = "tbl_voucherModel-" + id;
			object objModel = LTP.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// Any exception from loading or caching is discarded by the empty catch with no
				// logging. The method then returns null, or a model that was loaded but not
				// cached.
				try
				{
					objModel = dal.GetModel(id);
					if (objModel != null)
					{
						// The lifetime in minutes comes from the "ModelCache" setting as an
						// absolute expiry with no sliding window. A setting of 20 keeps the entry
						// for 20 minutes after it is stored.
						int ModelCache = LTP.Common.ConfigHelper.GetConfigInt("ModelCache");
						LTP.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch{}
			}
			// A null from a miss or a swallowed failure passes through the cast, so callers must
			// check for null.
			return (Model.Voucher)objModel;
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
            // Top, the filter and the order string are passed to the DAO unchanged.
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Voucher> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // The DAO result must contain at least one table, because Tables[0] is read without
            // the count check that GetPageList performs.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// Every row produces exactly one Voucher, so the list length equals the row count, and an
        /// empty table gives an empty list. Every column named below must exist in the table,
        /// because the DataRow string indexer throws ArgumentException for an unknown column name.
        /// </summary>
        public List<Voucher> DataTableToList(DataTable dt)
        {
            List<Voucher> modelList = new List<Voucher>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {

                Voucher model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Voucher();
                    // A database null in a DataRow is DBNull, whose ToString() is "". Each check
                    // like this one therefore skips null columns and leaves the model field at its
                    // default.
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        // int.Parse accepts only integer text: "42" becomes 42. A decimal like
                        // "4.5" throws FormatException, and a value beyond the int range throws
                        // OverflowException. Nothing in this method catches either, so one bad row
                        // aborts the whole conversion.
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    if (dt.Rows[n]["createtime"].ToString() != "")
                    {
                        // DateTime.Parse uses the current thread culture. The stored text must
                        // therefore be in a format that culture accepts, or a FormatException ends
                        // the conversion.
                        model.createtime = DateTime.Parse(dt.Rows[n]["createtime"].ToString());
                    }
                    if (dt.Rows[n]["voucher"].ToString() != "")
                    {
                        model.voucher = int.Parse(dt.Rows[n]["voucher"].ToString());
                    }
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    if (dt.Rows[n]["ismms"].ToString() != "")
                    {
                        model.ismms = int.Parse(dt.Rows[n]["ismms"].ToString());
                    }
                    if (dt.Rows[n]["optuserid"].ToString() != "")
                    {
                        model.optuserid = int.Parse(dt.Rows[n]["optuserid"].ToString());
                    }
                    // money and price are kept as raw strings without parsing. price is read only
                    // when money is non-empty, so a row with a price but an empty money column
                    // leaves price unset.
                    if (dt.Rows[n]["money"].ToString() != "")
                    {
                        model.money = dt.Rows[n]["money"].ToString();
                        if (dt.Rows[n]["price"].ToString() != "")
                        {
                            model.price = dt.Rows[n]["price"].ToString();
                        }
                    }
                    // remainpoint is the only numeric field given an explicit 0 when its column is
                    // empty. Every other numeric field keeps whatever default the Voucher class
                    // gives it.
                    if (dt.Rows[n]["remainpoint"].ToString() != "")
                    {
                        model.remainpoint = int.Parse(dt.Rows[n]["remainpoint"].ToString());
                    }
                    else
                    {
                        model.remainpoint = 0;
                    }
                    // These three text columns are copied without an empty check, so a database
                    // null becomes "" rather than null in the model.
                    model.remark = dt.Rows[n]["remark"].ToString();
                    model.vouchertype = dt.Rows[n]["vouchertype"].ToString();
                    model.company = dt.Rows[n]["company"].ToString();
                    // actoptuserid follows the same rule: it is parsed when present and otherwise
                    // left at its default.
                    if (dt.Rows[n]["actoptuserid"].ToString() != "")
                    {
                        model.actoptuserid = int.Parse(dt.Rows[n]["actoptuserid"].ToString());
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
			// The empty string is passed down as the filter condition.
			return GetList("");
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Voucher> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            // The table "tbl_voucher" and the key column "id" are fixed here. The DAO sets
            // recordcount. Unlike the lookup by cache, this method has no catch, so DAO or parsing
            // exceptions reach the caller.
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_voucher", "id", SelectOrder, out recordcount);
            // A result with no tables returns null, not an empty list, so callers must handle
            // both.
            if (ds.Tables.Count == 0){
                return null;
            }
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// The filter, order and grouping strings are passed unchanged to the DAO's grouped totals
        /// query. The first table is then mapped with userid as the grouping column.
        /// </summary>
        public List<vouchersstatis> getVouchersCount(string strWhere, string SelectOrder, string SelectGroup)
        {
            DataSet ds = dal.getVouchersCount(strWhere, SelectOrder, SelectGroup);
            // No tables gives null. Otherwise each grouped row becomes one statistics object.
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            return DataTableToStatisList(ds.Tables[0]);
        }

        /// <summary>
        /// This follows the same path as getVouchersCount but uses the DAO's other totals query.
        /// Its rows are mapped by DataTableToStatisMeList, which reads the user id from optuserid.
        /// </summary>
        public List<vouchersstatis> getVouchersMeCount(string strWhere, string SelectOrder, string SelectGroup)
        {
            DataSet ds = dal.getVouchersMeCount(strWhere, SelectOrder, SelectGroup);
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            return DataTableToStatisMeList(ds.Tables[0]);
        }


        /// <summary>
        /// The table must contain userid and all thirty-three sms, mms and vms total columns read
        /// below, or the DataRow indexer throws ArgumentException. Each row gives one
        /// vouchersstatis, so an empty table gives an empty list.
        /// </summary>
        public List<vouchersstatis> DataTableToStatisList(DataTable dt)
        {
            List<vouchersstatis> modelList = new List<vouchersstatis>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {

                vouchersstatis model;

                for (int n = 0; n < rowsCount; n++)
                {
                    model = new vouchersstatis();
                    // The grouping key is read from the userid column. The Me variant below reads
                    // it from optuserid into the same property.
                    if (dt.Rows[n]["userid"].ToString() != "")
                    {
                        model.userid = int.Parse(dt.Rows[n]["userid"].ToString());
                    }
                    // The same rule applies to every total below: an empty or null column leaves
                    // the field at its default, and otherwise the text must parse as an int. "150"
                    // becomes 150, while "150.00" throws FormatException and stops the whole
                    // conversion.
                    if (dt.Rows[n]["smsrechargvoucher"].ToString() != "")
                    {
                        model.smsrechargvoucher = int.Parse(dt.Rows[n]["smsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsconsumvoucher"].ToString() != "")
                    {
                        model.smsconsumvoucher = int.Parse(dt.Rows[n]["smsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smschargebackvoucher"].ToString() != "")
                    {
                        model.smschargebackvoucher = int.Parse(dt.Rows[n]["smschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsreturnvoucher"].ToString() != "")
                    {
                        model.smsreturnvoucher = int.Parse(dt.Rows[n]["smsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsreturnbackvoucher"].ToString() != "")
                    {
                        model.smsreturnbackvoucher = int.Parse(dt.Rows[n]["smsreturnbackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdeductionvoucher"].ToString() != "")
                    {
                        model.smsdeductionvoucher = int.Parse(dt.Rows[n]["smsdeductionvoucher"].ToString()); 
                    }

                    if (dt.Rows[n]["smsfailurereturnvoucher"].ToString() != "")
                    {
                        model.smsfailurereturnvoucher = int.Parse(dt.Rows[n]["smsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelchargebackvoucher"].ToString() != "")
                    {
                        model.smsdelchargebackvoucher = int.Parse(dt.Rows[n]["smsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelreturnvoucher"].ToString() != "")
                    {
                        model.smsdelreturnvoucher = int.Parse(dt.Rows[n]["smsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelbackvoucher"].ToString() != "")
                    {
                        model.smsdelbackvoucher = int.Parse(dt.Rows[n]["smsdelbackvoucher"].ToString());
                    }

                    // The mms block repeats the eleven sms counters with the mms prefix. Each
                    // column is checked and parsed on its own, so a null in one total does not
                    // affect the others in the same row.
                    if (dt.Rows[n]["mmsrechargvoucher"].ToString() != "")
                    {
                        model.mmsrechargvoucher = int.Parse(dt.Rows[n]["mmsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsconsumvoucher"].ToString() != "")
                    {
                        model.mmsconsumvoucher = int.Parse(dt.Rows[n]["mmsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmschargebackvoucher"].ToString() != "")
                    {
                        model.mmschargebackvoucher = int.Parse(dt.Rows[n]["mmschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsreturnvoucher"].ToString() != "")
                    {
                        model.mmsreturnvoucher = int.Parse(dt.Rows[n]["mmsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsreturnbackvoucher"].ToString() != "")
                    {
                        model.mmsreturnbackvoucher = int.Parse(dt.Rows[n]["mmsreturnbackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsdeductionvoucher"].ToString() != "")
                    {
                        model.mmsdeductionvoucher = int.Parse(dt.Rows[n]["mmsdeductionvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsfailurereturnvoucher"].ToString() != "")
                    {
                        model.mmsfailurereturnvoucher = int.Parse(dt.Rows[n]["mmsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelchargebackvoucher"].ToString() != "")
                    {
                        model.mmsdelchargebackvoucher = int.Parse(dt.Rows[n]["mmsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelreturnvoucher"].ToString() != "")
                    {
                        model.mmsdelreturnvoucher = int.Parse(dt.Rows[n]["mmsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelbackvoucher"].ToString() != "")
                    {
                        model.mmsdelbackvoucher = int.Parse(dt.Rows[n]["mmsdelbackvoucher"].ToString());
                    }


                    // The vms block repeats the same eleven counters again. A new counter has to
                    // be added here, in the matching place in DataTableToStatisMeList and in the
                    // DAO queries, or the two result shapes drift apart.
                    if (dt.Rows[n]["vmsrechargvoucher"].ToString() != "")
                    {
                        model.vmsrechargvoucher = int.Parse(dt.Rows[n]["vmsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsconsumvoucher"].ToString() != "")
                    {
                        model.vmsconsumvoucher = int.Parse(dt.Rows[n]["vmsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmschargebackvoucher"].ToString() != "")
                    {
                        model.vmschargebackvoucher = int.Parse(dt.Rows[n]["vmschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsreturnvoucher"].ToString() != "")
                    {
                        model.vmsreturnvoucher = int.Parse(dt.Rows[n]["vmsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsreturnbackvoucher"].ToString() != "")
                    {
                        model.vmsreturnbackvoucher = int.Parse(dt.Rows[n]["vmsreturnbackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsdeductionvoucher"].ToString() != "")
                    {
                        model.vmsdeductionvoucher = int.Parse(dt.Rows[n]["vmsdeductionvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsfailurereturnvoucher"].ToString() != "")
                    {
                        model.vmsfailurereturnvoucher = int.Parse(dt.Rows[n]["vmsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelchargebackvoucher"].ToString() != "")
                    {
                        model.vmsdelchargebackvoucher = int.Parse(dt.Rows[n]["vmsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelreturnvoucher"].ToString() != "")
                    {
                        model.vmsdelreturnvoucher = int.Parse(dt.Rows[n]["vmsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelbackvoucher"].ToString() != "")
                    {
                        model.vmsdelbackvoucher = int.Parse(dt.Rows[n]["vmsdelbackvoucher"].ToString());
                    }

                    // The model is added whether or not any column had a value. A row of all-null
                    // totals therefore still appears, with every counter at its default.
                    modelList.Add(model);
                }
            }
            return modelList;

        }


        /// <summary>
        /// The column mapping is the same as DataTableToStatisList except for the grouping column.
        /// The table must therefore contain optuserid plus the same thirty-three total columns.
        /// </summary>
        public List<vouchersstatis> DataTableToStatisMeList(DataTable dt)
        {
            List<vouchersstatis> modelList = new List<vouchersstatis>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {

                vouchersstatis model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new vouchersstatis();
                    if (dt.Rows[n]["optuserid"].ToString() != "")
                    {
                        // optuserid is stored in the userid property, so code that reads either
                        // statistics list uses the same property for the grouping id. A result row
                        // with an empty optuserid leaves userid at its default.
                        model.userid = int.Parse(dt.Rows[n]["optuserid"].ToString());
                    }
                    // The counters from here on are parsed exactly as in DataTableToStatisList:
                    // empty text is skipped, and integer text such as "8" becomes 8.
                    if (dt.Rows[n]["smsrechargvoucher"].ToString() != "")
                    {
                        model.smsrechargvoucher = int.Parse(dt.Rows[n]["smsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsconsumvoucher"].ToString() != "")
                    {
                        model.smsconsumvoucher = int.Parse(dt.Rows[n]["smsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smschargebackvoucher"].ToString() != "")
                    {
                        model.smschargebackvoucher = int.Parse(dt.Rows[n]["smschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsreturnvoucher"].ToString() != "")
                    {
                        model.smsreturnvoucher = int.Parse(dt.Rows[n]["smsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["smsreturnbackvoucher"].ToString() != "")
                    {
                        model.smsreturnbackvoucher = int.Parse(dt.Rows[n]["smsreturnbackvoucher"].ToString());
                    }


                    if (dt.Rows[n]["smsdeductionvoucher"].ToString() != "")
                    {
                        model.smsdeductionvoucher = int.Parse(dt.Rows[n]["smsdeductionvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsfailurereturnvoucher"].ToString() != "")
                    {
                        model.smsfailurereturnvoucher = int.Parse(dt.Rows[n]["smsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelchargebackvoucher"].ToString() != "")
                    {
                        model.smsdelchargebackvoucher = int.Parse(dt.Rows[n]["smsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelreturnvoucher"].ToString() != "")
                    {
                        model.smsdelreturnvoucher = int.Parse(dt.Rows[n]["smsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["smsdelbackvoucher"].ToString() != "")
                    {
                        model.smsdelbackvoucher = int.Parse(dt.Rows[n]["smsdelbackvoucher"].ToString());
                    }

                    // The mms counters follow, with the same empty check and int.Parse rule.
                    if (dt.Rows[n]["mmsrechargvoucher"].ToString() != "")
                    {
                        model.mmsrechargvoucher = int.Parse(dt.Rows[n]["mmsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsconsumvoucher"].ToString() != "")
                    {
                        model.mmsconsumvoucher = int.Parse(dt.Rows[n]["mmsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmschargebackvoucher"].ToString() != "")
                    {
                        model.mmschargebackvoucher = int.Parse(dt.Rows[n]["mmschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsreturnvoucher"].ToString() != "")
                    {
                        model.mmsreturnvoucher = int.Parse(dt.Rows[n]["mmsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsreturnbackvoucher"].ToString() != "")
                    {
                        model.mmsreturnbackvoucher = int.Parse(dt.Rows[n]["mmsreturnbackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["mmsdeductionvoucher"].ToString() != "")
                    {
                        model.mmsdeductionvoucher = int.Parse(dt.Rows[n]["mmsdeductionvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsfailurereturnvoucher"].ToString() != "")
                    {
                        model.mmsfailurereturnvoucher = int.Parse(dt.Rows[n]["mmsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelchargebackvoucher"].ToString() != "")
                    {
                        model.mmsdelchargebackvoucher = int.Parse(dt.Rows[n]["mmsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelreturnvoucher"].ToString() != "")
                    {
                        model.mmsdelreturnvoucher = int.Parse(dt.Rows[n]["mmsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["mmsdelbackvoucher"].ToString() != "")
                    {
                        model.mmsdelbackvoucher = int.Parse(dt.Rows[n]["mmsdelbackvoucher"].ToString());
                    }

                    // The vms counters follow, matching the vms block of the other mapper column
                    // for column.
                    if (dt.Rows[n]["vmsrechargvoucher"].ToString() != "")
                    {
                        model.vmsrechargvoucher = int.Parse(dt.Rows[n]["vmsrechargvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsconsumvoucher"].ToString() != "")
                    {
                        model.vmsconsumvoucher = int.Parse(dt.Rows[n]["vmsconsumvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmschargebackvoucher"].ToString() != "")
                    {
                        model.vmschargebackvoucher = int.Parse(dt.Rows[n]["vmschargebackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsreturnvoucher"].ToString() != "")
                    {
                        model.vmsreturnvoucher = int.Parse(dt.Rows[n]["vmsreturnvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsreturnbackvoucher"].ToString() != "")
                    {
                        model.vmsreturnbackvoucher = int.Parse(dt.Rows[n]["vmsreturnbackvoucher"].ToString());
                    }
                    if (dt.Rows[n]["vmsdeductionvoucher"].ToString() != "")
                    {
                        model.vmsdeductionvoucher = int.Parse(dt.Rows[n]["vmsdeductionvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsfailurereturnvoucher"].ToString() != "")
                    {
                        model.vmsfailurereturnvoucher = int.Parse(dt.Rows[n]["vmsfailurereturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelchargebackvoucher"].ToString() != "")
                    {
                        model.vmsdelchargebackvoucher = int.Parse(dt.Rows[n]["vmsdelchargebackvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelreturnvoucher"].ToString() != "")
                    {
                        model.vmsdelreturnvoucher = int.Parse(dt.Rows[n]["vmsdelreturnvoucher"].ToString());
                    }

                    if (dt.Rows[n]["vmsdelbackvoucher"].ToString() != "")
                    {
                        model.vmsdelbackvoucher = int.Parse(dt.Rows[n]["vmsdelbackvoucher"].ToString());
                    }

                    // Each row is added unconditionally, so the list length equals the number of
                    // grouped rows the DAO returned.
                    modelList.Add(model);
                }
            }
            return modelList;

        }




		#endregion  BasicMethod
	}
}
