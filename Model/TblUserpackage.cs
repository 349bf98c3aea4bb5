/*
 * Links a package id to a user id along with an ismms int, each held in a private field behind a
 * get/set property.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// TblUserpackage:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class TblUserpackage
    {
        public TblUserpackage()
        { }
        #region Model
        private int _packageid;
        private int _userid;
        /// <summary>
        /// ismms is an int, so any value can be stored; it reads 0 until set.
        /// </summary>
        private int _ismms;
        public int packageid
        {
            set { _packageid = value; }
            get { return _packageid; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }
        #endregion Model

    }
}
