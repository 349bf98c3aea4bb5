/*
 * Holds one send task together with user and channel details: ids, names, message text and count,
 * status and lock values, file paths, scheduling indexes, priority, phone type and timing. Every
 * property only reads or writes its field. Fields such as realname, company and interfaceName are
 * plain strings that nothing here fills in from other records.
 */
using System; 


namespace Model
{
    /// <summary>
    /// taskuserinterface:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class taskuserinterface
    {
        public taskuserinterface()
        { }

        private int _taskid;
        private int _interfaceid;
        private int _userid;
        private string _taskname;
        private string _msgcontent;
        private int _msgcount;
        private string _remark;
        private int _status;
        /// <summary>
        /// startTime is a string that nothing here parses, while createTime is a DateTime that
        /// reads DateTime.MinValue until set.
        /// </summary>
        private string _starttime;
        private string _errormsg;
        /// <summary>
        /// success is the only nullable field, so an unset result reads null, distinct from 0.
        /// </summary>
        private int? _success;
        /// <summary>
        /// filepath and absolutepath are independent strings; neither is derived from the other.
        /// </summary>
        private string _filepath;
        private string _absolutepath;
        private DateTime _createtime;
        /// <summary>
        /// islocked and status are ints with no range enforced.
        /// </summary>
        private int _islocked;
        private string _realname;
        private string _company;
        private string _interfaceName;
        /// <summary>
        /// parenttaskid, currentIndex and WeekIndex are plain ints that read 0 until set. Nothing
        /// here checks that a parent task exists or that an index is in range.
        /// </summary>
        private int _parenttaskid;
        private int _currentIndex;
        private int _weekIndex;
        private string _mobile;
        private int _priority;
        private int _phonetype;
        /// <summary>
        /// Property names here mix cases (PhoneType, WeekIndex, taskID, interfaceID, taskName,
        /// msgContent, startTime, errorMsg, createTime), while the fields use other spellings such
        /// as _phonetype and _taskid, so trace uses by the property spelling.
        /// </summary>
        public int PhoneType
        {
            set { _phonetype = value; }
            get { return _phonetype; }
        }

        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public int WeekIndex
        {
            set { _weekIndex = value; }
            get { return _weekIndex; }
        }
        public int currentIndex
        {
            set { _currentIndex = value; }
            get { return _currentIndex; }
        }

        public int priority
        {
            set { _priority = value; }
            get { return _priority; }
        }


        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }

        public int parenttaskid
        {
            set { _parenttaskid = value; }
            get { return _parenttaskid; }
        }


        public string company
        {
            set { _company = value; }
            get { return _company; }
        }

        public string interfaceName
        {
            set { _interfaceName = value; }
            get { return _interfaceName; }
        }

        public int islocked
        {
            set { _islocked = value; }
            get { return _islocked; }
        }

        public int taskID
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public int interfaceID
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }

        public string absolutepath
        {
            set { _absolutepath = value; }
            get { return _absolutepath; }
        }
        public string filepath
        {
            set { _filepath = value; }
            get { return _filepath; }
        }
        public string taskName
        {
            set { _taskname = value; }
            get { return _taskname; }
        }
        /// <summary>
        /// 如果为空串，表示是语音短信模式，且部分短信接口支持此模式，比如dcgg，CloudSerfsp
        /// </summary>
        public string msgContent
        {
            set { _msgcontent = value; }
            get { return _msgcontent; }
        }
        /// <summary>
        /// msgCount is stored as given and is not computed from msgContent.
        /// </summary>
        public int msgCount
        {
            set { _msgcount = value; }
            get { return _msgcount; }
        }
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public int status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public string startTime
        {
            set { _starttime = value; }
            get { return _starttime; }
        }
        public string errorMsg
        {
            set { _errormsg = value; }
            get { return _errormsg; }
        }
        public int? success
        {
            set { _success = value; }
            get { return _success; }
        }
        public DateTime createTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
    }
}
