/*
 * Holds one menu node with id, menuid, parentmenuid, menulevel and menuname, as a serializable
 * object with unchecked properties.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// menu:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class menu
    {
        public menu()
        { }
        #region Model
        private string _menuname;
        private int _menuid;
        /// <summary>
        /// parentmenuid and menulevel are stored as given, so nothing here keeps a level consistent
        /// with its parent or stops a menu naming itself as parent.
        /// </summary>
        private int _parentmenuid;
        private int _id;
        private int _menulevel;
        public int menulevel
        {
            set { _menulevel = value; }
            get { return _menulevel; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int menuid
        {
            set { _menuid = value; }
            get { return _menuid; }
        }
        public int parentmenuid
        {
            set { _parentmenuid = value; }
            get { return _parentmenuid; }
        }
        public string menuname
        {
            set { _menuname = value; }
            get { return _menuname; }
        }
        #endregion Model

    }
}
