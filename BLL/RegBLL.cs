/*
 * Thin pass-through to one SQLServerDAL.RegDao per instance. Update forwards a Model.reg and
 * returns the DAO's int, and GetModel fetches a model without any key argument.
 */
using LTP.Common;

namespace BLL
{
    public class RegBLL
    {
        private readonly SQLServerDAL.RegDao dal = new SQLServerDAL.RegDao();
        public RegBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public int Update(Model.reg model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.reg GetModel()
        {
            return dal.GetModel();
        }
        #endregion  BasicMethod
    }
}
