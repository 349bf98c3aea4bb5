/*
 * Holds one sub-task record as a serializable data object, with each private field exposed through
 * a public property that has a plain getter and setter. No member checks or links values to one
 * another. A new instance starts with Status, TotalCount, CurrentIndex, InterfaceId and Priority
 * at zero, IsLocked at "0" and CreateTime at the local clock time when it was built; the other
 * fields start null or zero.
 */
using System;

namespace Model
{
    /// <summary>
    /// Runtime serialization carries every instance field, so adding a field also changes the
    /// serialized form of the type.
    /// </summary>
    [Serializable]
    public class vmssubtask
    {
        public vmssubtask()
        {
        }

        #region Model
		 private int _subtaskid;
        private int _taskid;
        private int _status = 0;
		private string _filepath;
        private int _totalcount = 0;
        /// <summary>
        /// CurrentIndex and TotalCount are separate ints, and nothing here keeps CurrentIndex
        /// between 0 and TotalCount, so callers must hold that range themselves.
        /// </summary>
        private int _currentindex = 0;
        private int _interfaceid = 0;
        /// <summary>
        /// The default of 0 is outside the 1 to 3 values listed on Priority, so a fresh instance
        /// has none of the listed priorities until one is assigned.
        /// </summary>
        private int _priority = 0;
        private int _userid;
		private string _filerelativepath;
		private string _taskname;
        /// <summary>
        /// The lock flag is a string rather than a bool; the setter accepts any string, including
        /// null, not only "0" or "1".
        /// </summary>
        private string _islocked = "0";
		/// <summary>
		/// Stays null unless assigned, so readers must handle a missing scheduled time.
		/// </summary>
		private DateTime? _sendtime;
		private string _remark;
        /// <summary>
        /// The initializer runs for every new instance, including one built by the empty
        /// constructor, and stamps local time; the setter can still replace it with null.
        /// </summary>
        private DateTime? _createtime = DateTime.Now;
		private string _mobiles;
        private string _deputycall;
		private string _callingmobile;
        /// <summary>
        /// 子任务ID
        /// </summary>
        public int SubTaskID
        {
            set { _subtaskid = value; }
            get { return _subtaskid; }
        }

		/// <summary>
		/// 主任务ID
		/// </summary>
		public int TaskID
		{
			set{ _taskid=value;}
			get{return _taskid;}
		}
		/// <summary>
		/// 当前子任务状态
		/// </summary>
		public int Status
		{
			set{ _status=value;}
			get{return _status;}
		}
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            set { _filepath = value; }
            get { return _filepath; }
        }
        /// <summary>
        /// 号码总个数
        /// </summary>
        public int TotalCount
        {
            set { _totalcount = value; }
            get { return _totalcount; }
        }
		/// <summary>
		/// 当前发送记录索引
		/// </summary>
		public int CurrentIndex
		{
			set{ _currentindex=value;}
			get{return _currentindex;}
		}
        /// <summary>
        /// 接口账户ID
        /// </summary>
        public int InterfaceId
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        /// <summary>
        /// 优先级 1:高、2：普通、3：低
        /// </summary>
        public int Priority
        {
            set { _priority = value; }
            get { return _priority; }
        }
		/// <summary>
		/// 用户表ID
		/// </summary>
		public int UserID
		{
			set{ _userid=value;}
			get{return _userid;}
		}
		/// <summary>
		/// 原始上传文件相对web应用的相对路径
		/// </summary>
		public string FileRelativePath
		{
			set{ _filerelativepath=value;}
			get{return _filerelativepath;}
		}
		/// <summary>
		/// 任务名称
		/// </summary>
		public string TaskName
		{
			set{ _taskname=value;}
			get{return _taskname;}
		}
        /// <summary>
        /// 是否已锁定 0：没有 1：已锁定
        /// </summary>
        public string IsLocked
        {
            set { _islocked = value; }
            get { return _islocked; }
        }
		/// <summary>
		/// 定时发送时间
		/// </summary>
		public DateTime? SendTime
		{
			set{ _sendtime=value;}
			get{return _sendtime;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
		/// <summary>
		/// 手机号码列表
		/// </summary>
		public string Mobiles
		{
			set{ _mobiles=value;}
			get{return _mobiles;}
		}
        /// <summary>
        /// 替代号码
        /// </summary>
        public string DeputyCall
        {
            set { _deputycall = value; }
            get { return _deputycall; }
        }
        /// <summary>
        /// 显示无名
        /// </summary>
        public string CallingMobile
        {
            set { _callingmobile = value; }
            get { return _callingmobile; }
        }
		#endregion Model

    }
}
