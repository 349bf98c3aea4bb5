/*
 * Holds one buffered inbound message as a serializable record of ids, a mobile number, text, an
 * extension number, flags and two timestamps. Each property reads and writes its own private field
 * with no checks, conversions or links between members, so values come back exactly as assigned.
 */
using System;

namespace Model
{
    /// <summary>
    /// 上行缓冲
    /// </summary>
    [Serializable]
    public class tempcall
    {
        /// <summary>
        /// The empty constructor leaves every field at its type's default: strings null, ints 0 and
        /// both times DateTime.MinValue.
        /// </summary>
        public tempcall()
        { }
        #region Model

        private string _mid;
        private int _interfaceid;
        private string _mobile;
        private int _userid;
        private int _taskid;
        private string _content;
        /// <summary>
        /// _updatetime and _addtime are never filled in automatically; a record that was never
        /// given times reads DateTime.MinValue for both.
        /// </summary>
        private DateTime _updatetime;
        /// <summary>
        /// _isread is an int flag rather than a bool, so any value can be stored, and code testing
        /// it has to compare against the specific number it expects.
        /// </summary>
        private int _isread;
        /// <summary>
        /// _status has no summary and no initializer; it reads 0 until set and is independent of
        /// _isread.
        /// </summary>
        private int _status;
        private int _id;
        private DateTime _addtime;

        /// <summary>
        /// _extno is exposed through Extno, the only capitalized property in this class, so
        /// anything that maps members by exact name sees Extno rather than extno.
        /// </summary>
        private string _extno;
        public string Extno
        {
            get { return _extno; }
            set { _extno = value; }
        }
        /// <summary>
        /// 上行编号
        /// </summary>
        public string mid
        {
            set { _mid = value; }
            get { return _mid; }
        }
        /// <summary>
        /// 通道id
        /// </summary>
        public int interfaceid
        {
            set { _interfaceid = value; }
            get { return _interfaceid; }
        }
        /// <summary>
        /// 手机号
        /// </summary>
        public string mobile
        {
            set { _mobile = value; }
            get { return _mobile; }
        }
        /// <summary>
        /// 用户账号
        /// </summary>
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 任务编号
        /// </summary>
        public int taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        /// <summary>
        /// 上行内容
        /// </summary>
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }
        /// <summary>
        /// 是否已经移动
        /// </summary>
        public int isread
        {
            set { _isread = value; }
            get { return _isread; }
        }
        public int status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        /// <summary>
        /// id
        /// </summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 建立时间
        /// </summary>
        public DateTime addtime
        {
            set { _addtime = value; }
            get { return _addtime; }
        }
        #endregion Model
    }
}
