/*
 * Holds one log row: MMsID and Id strings, task id and name, Mobile and mobilearea, send and
 * deliver times, status, user and interface ids, WeekIndex, extno, three deal markers, ActualCount
 * and two error-code strings. Seventeen properties wrap private fields, while SubmitErrorCode and
 * ReportErrorCode are auto-properties without an explicit field.
 */
using System;

namespace Model
{
    #region mmslog

    /// <summary>
    /// mmslog:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class mmslog
    {
        /// <summary>
        /// Nothing is set here, so SendTime and DeliverTime read DateTime.MinValue until assigned,
        /// and a row cannot signal a missing time with null.
        /// </summary>
        public mmslog()
        { }

        #region Model



        private string _mmsid;
        private string _taskname;
        private string _mobile;
        private int _taskid;
        private DateTime _sendtime;
        private int _status;
        private DateTime _delivertime;
        private int _userid;
        private int _interfaceid;
        /// <summary>
        /// WeekIndex is stored as a string, not an int, and is never derived from SendTime here.
        /// </summary>
        private string _weekIndex;
        /// <summary>
        /// _id and _mmsid are separate strings exposed as Id and MMsID; setting one never touches
        /// the other.
        /// </summary>
        private string _id;
        private string _mobilearea;
        private int _actualCount;
        /// <summary>
        /// isdeal, dealflags and dealStatus are three independent ints; only dealStatus has an
        /// initializer, and its 0 equals the int default.
        /// </summary>
        private int _isdeal;
        private int _dealflags;
        private int _dealStatus = 0;
        private string _extno;
        /// <summary>
        /// 通道返回的提交失败错误代码
        /// </summary>
        public string SubmitErrorCode { get; set; }
        /// <summary>
        /// 通道返回的接收失败错误代码
        /// </summary>
        public string ReportErrorCode { get; set; }
        public string extno
        {
            set { _extno = value; }
            get { return _extno; }
        }
        public int dealStatus
        {
            set { _dealStatus = value; }
            get { return _dealStatus; }
        }
        public int dealflags
        {
            set { _dealflags = value; }
            get { return _dealflags; }
        }
        public int isdeal
        {
            set { _isdeal = value; }
            get { return _isdeal; }
        }
        public int ActualCount
        {
            set { _actualCount = value; }
            get { return _actualCount; }
        }
        public string mobilearea
        {
            set { _mobilearea = value; }
            get { return _mobilearea; }
        }
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string WeekIndex
        {
            set { _weekIndex = value; }
            get { return _weekIndex; }
        }
        /// <summary>
        /// MMsID is cased differently from its field _mmsid, so search for both spellings when
        /// renaming.
        /// </summary>
        public string MMsID
        {
            set { _mmsid = value; }
            get { return _mmsid; }
        }
        public string TaskName
        {
            set { _taskname = value; }
            get { return _taskname; }
        }
        public string Mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        public int TaskID
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public DateTime SendTime
        {
            set { _sendtime = value; }
            get { return _sendtime; }
        }
        public int Status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public DateTime DeliverTime
        {
            set { _delivertime = value; }
            get { return _delivertime; }
        }
        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int InterfaceID
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        #endregion Model

    }

    #endregion
}
