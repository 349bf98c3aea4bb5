/*
 * Provides read and list access to templates through one TemplateDao and has no add, update or
 * delete methods. DataTableToList builds each Model.Template by reading its columns by name.
 * GetPageList takes the source table name from the caller, logs any exception and returns null
 * with a zero record count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLServerDAL;
using Model;
namespace BLL
{
    /// <summary>
    /// TemplateBLL
    /// </summary>
    public class TemplateBLL
    {
        /// <summary>
        /// Each instance creates its own DAO, used by every method.
        /// </summary>
        private readonly TemplateDao dal = new TemplateDao();
        public TemplateBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            return dal.Exists(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Template GetModel(int id)
        {

            return dal.GetModel(id);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Template> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Template> DataTableToList(DataTable dt)
        {
            List<Model.Template> modelList = new List<Model.Template>();


            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Template model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Template();
                    // id is parsed only when its text is not empty, so a DBNull id keeps the
                    // default. Non-numeric text makes int.Parse throw and ends the conversion. The
                    // six text columns are copied as they are, with DBNull becoming "".
                    if (dt.Rows[n]["id"].ToString() != "")
                    {
                        model.id = int.Parse(dt.Rows[n]["id"].ToString());
                    }
                    model.basicname = dt.Rows[n]["basicname"].ToString();
                    model.moname = dt.Rows[n]["moname"].ToString();
                    model.mtname = dt.Rows[n]["mtname"].ToString();
                    model.templatename = dt.Rows[n]["templatename"].ToString();
                    model.dllpath = dt.Rows[n]["dllpath"].ToString();
                    model.classname = dt.Rows[n]["classname"].ToString();


                    modelList.Add(model);
                }
            }
            return modelList;
        }


        /// <summary>
        /// 得到前几行数据=(分表)
        /// </summary>
        public List<Model.Template> GetPageList(int PageSize, int PageIndex, string strWhere, string TableList, out int recordcount, string SelectOrder, string table)
        {
            try
            {
                // The caller-supplied table is used as the source, but the key column is always
                // "id". For example, passing some table name pages that table by its id column.
                DataSet ds = dal.GetList(PageSize, PageIndex, strWhere, TableList, table, "id", SelectOrder, out recordcount);
                if (ds.Tables.Count == 0) return null;

                return DataTableToList(ds.Tables[0]);
            }
            catch (Exception ex)
            {
                // The exception is logged as message, source and full text, then recordcount is
                // set to 0 and null returned. Null also means that no table came back, while an
                // empty list means no rows.
                Common.LogsHelper.Error("TemplateBLL {0} # ", ex.Message);
                Common.LogsHelper.Error("TemplateBLL {0} # ", ex.Source);
                Common.LogsHelper.Error("TemplateBLL {0} # ", ex.ToString());
                recordcount = 0;
                return null;
            }
        }
        #endregion  BasicMethod
    }
}
