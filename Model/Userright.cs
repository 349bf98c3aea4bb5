/*
 * Holds one permission row tying a user id to an interface id and an interface group id, with an
 * int type alongside.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// Userright:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class Userright
    {
        public Userright()
        { }
        #region Model
        private int _id;
        /// <summary>
        /// type, interfaceid and interfacegroupid are stored independently; nothing here ties which
        /// id is used to the type value.
        /// </summary>
        private int _type;
        private int _userid;
        private int _interfaceid;
        private int _interfacegroupid;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int type
        {
            set { _type = value; }
            get { return _type; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int interfaceid
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        public int interfacegroupid
        {
            set { _interfacegroupid = value; }
            get { return _interfacegroupid; }
        }
        #endregion Model

    }
}
