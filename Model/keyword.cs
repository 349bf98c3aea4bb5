/*
 * Holds a text pair and two ids: keywordinfo and keywordz text plus keywordid and InterfaceID,
 * each behind a get/set property.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// keyword:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class keyword
    {
        public keyword()
        { }
        #region Model
        private int _keywordid;
        private int _InterfaceID;
        /// <summary>
        /// Both text fields start empty, so keywordinfo and keywordz return "" rather than null
        /// until assigned. Note that keywordinfo is backed by _keyword, not by a field of its own
        /// name.
        /// </summary>
        private string _keyword = "";
        private string _keywordz = "";
        /// <summary>
        /// 关键字
        /// </summary>
        public string keywordinfo
        {
            set { _keyword = value; }
            get { return _keyword; }
        }
        /// <summary>
        /// 回复内容
        /// </summary>
        public string keywordz
        {
            set { _keywordz = value; }
            get { return _keywordz; }
        }
        public int keywordid
        {
            set { _keywordid = value; }
            get { return _keywordid; }
        }

        public int InterfaceID
        {
            set { _InterfaceID = value; }
            get { return _InterfaceID; }
        }

        #endregion Model

    }
}
