/*
 * Holds one request record with a channel id, user id, task id, two time strings, the creating
 * user, the creation time and an Isdeals int, each stored without checks.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// TblSmsLogRepush:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class TblSmsLogRepush
    {
        public TblSmsLogRepush()
        { }
        #region Model
        private int _id;
        /// <summary>
        /// The ids are non-nullable ints, so an unset InterfaceID, UserID or TaskID reads 0 rather
        /// than null.
        /// </summary>
        private int _InterfaceID;
        private int _UserID;
        private int _TaskID;
        /// <summary>
        /// AddTimeSt and AddTimeEt are plain strings, so nothing here parses them, checks their
        /// format or compares them.
        /// </summary>
        private string _AddTimeSt;
        private string _AddTimeEt;
        private int _CreateUserID;
        private DateTime _CreateTime;
        /// <summary>
        /// Isdeals is a bare int with no range enforced; it reads 0 until set, and CreateTime reads
        /// DateTime.MinValue.
        /// </summary>
        private int _Isdeals;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int InterfaceID
        {
            set { _InterfaceID = value; }
            get { return _InterfaceID; }
        }
        public int UserID
        {
            set { _UserID = value; }
            get { return _UserID; }
        }
        public int TaskID
        {
            set { _TaskID = value; }
            get { return _TaskID; }
        }
        public string AddTimeSt
        {
            set { _AddTimeSt = value; }
            get { return _AddTimeSt; }
        }
        public string AddTimeEt
        {
            set { _AddTimeEt = value; }
            get { return _AddTimeEt; }
        }
        public int CreateUserID
        {
            set { _CreateUserID = value; }
            get { return _CreateUserID; }
        }
        public DateTime CreateTime
        {
            set { _CreateTime = value; }
            get { return _CreateTime; }
        }
        public int Isdeals
        {
            set { _Isdeals = value; }
            get { return _Isdeals; }
        }
        #endregion Model

    }
}
