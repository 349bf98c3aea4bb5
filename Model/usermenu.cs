/*
 * Pairs a user id with a menu id as one serializable row; both read 0 until set, and duplicate
 * pairs are not prevented here.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// usermenu:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class usermenu
    {
        public usermenu()
        { }
        #region Model
        private int _userid;
        private int _menuid;
        public int menuid
        {
            set { _menuid = value; }
            get { return _menuid; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }
}
