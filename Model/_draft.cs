/*
 * Holds a draftid, a user id, content text and an islong int, each behind a plain get/set property
 * with no checks.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// _draft:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class _draft
    {
        public _draft()
        { }
        #region Model
        private int _draftid;
        private string _content;
        private int _userid;
        /// <summary>
        /// islong is an int rather than a bool, so any value is stored; it reads 0 until set, and
        /// content reads null.
        /// </summary>
        private int _islong;
        public int draftid
        {
            set { _draftid = value; }
            get { return _draftid; }
        }
        public int islong
        {
            set { _islong = value; }
            get { return _islong; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        #endregion Model

    }
}
