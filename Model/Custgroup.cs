/*
 * Holds a customer group's id, name, description and owning user id as a serializable object whose
 * properties store values unchecked.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// Custgroup:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class Custgroup
    {
        public Custgroup()
        { }
        #region Model
        private int _custgroupid;
        private string _custgroupname;
        private string _custgroupdesc;
        /// <summary>
        /// userid is nullable, so a group with no owning user reads null rather than 0.
        /// </summary>
        private int? _userid;
        public int custgroupid
        {
            set { _custgroupid = value; }
            get { return _custgroupid; }
        }
        public string custgroupname
        {
            set { _custgroupname = value; }
            get { return _custgroupname; }
        }
        public string custgroupdesc
        {
            set { _custgroupdesc = value; }
            get { return _custgroupdesc; }
        }
        public int? userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        #endregion Model

    }
}
