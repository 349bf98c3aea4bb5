using System;
using System.Data;
using System.Collections.Generic;
using Common;
using Model;
namespace BLL
{
    /// <summary>
    /// 号段强制分流
    /// </summary>
    public class TblConfigSegsortsBLL
    {
        private readonly SQLServerDAL.TblConfigSegsortsDao dal = new SQLServerDAL.TblConfigSegsortsDao();
        public TblConfigSegsortsBLL()
        { }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Model.TblConfigSegsorts model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.TblConfigSegsorts model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.TblConfigSegsorts GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.TblConfigSegsorts> DataTableToList(DataTable dt)
        {
            List<Model.TblConfigSegsorts> modelList = new List<Model.TblConfigSegsorts>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.TblConfigSegsorts model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = DataTablesHelper.getTblConfigSegsorts(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public List<Model.TblConfigSegsorts> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder)
        {
            DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, "tbl_config_segsorts", "id", SelectOrder, out recordcount);
            if (ds.Tables.Count == 0) return null;
            return DataTableToList(ds.Tables[0]);
        }
    }
}
