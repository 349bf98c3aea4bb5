/*
 * Holds one per-task summary: TaskID and TaskName, four nullable counters, Status, TotalCount,
 * UserID, company, realname, account and CreateTime. Properties are direct pass-throughs;
 * TotalCount is stored, not summed from the counters, so the figures can disagree if set
 * separately.
 */
using System;

namespace Model
{
    #region mmsstatuscount

    /// <summary>
    /// mmsstatuscount:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class mmsstatuscount
    {
        public mmsstatuscount()
        { }

        #region Model



        private int _taskid;
        private string _taskname;
        /// <summary>
        /// The four counters are int?, so an absent count is null rather than 0; for example
        /// acceptfail null plus success 5 evaluates to null in C#, so a sum needs ?? 0 or
        /// GetValueOrDefault on each term.
        /// </summary>
        private int? _acceptfail;
        private int? _noknow;
        private int? _success;
        private int? _sendfail;
        private int _status;
        private int _userid;
        private string _company;
        private string _realname;
        private string _account;
        /// <summary>
        /// CreateTime is a DateTime, so an unassigned value reads DateTime.MinValue.
        /// </summary>
        private DateTime _createtime;
        /// <summary>
        /// _totalcount is a plain int and starts at 0, unlike the nullable counters that start at
        /// null.
        /// </summary>
        private int _totalcount;
        public int TaskID
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public string TaskName
        {
            set { _taskname = value; }
            get { return _taskname; }
        }
        public string account
        {
            set { _account = value; }
            get { return _account; }
        }
        public int? acceptfail
        {
            set { _acceptfail = value; }
            get { return _acceptfail; }
        }
        public int? noknow
        {
            set { _noknow = value; }
            get { return _noknow; }
        }
        public int? success
        {
            set { _success = value; }
            get { return _success; }
        }
        public int? sendfail
        {
            set { _sendfail = value; }
            get { return _sendfail; }
        }
        public int Status
        {
            set { this._status = value; }
            get { return this._status; }
        }
        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public string company
        {
            set { _company = value; }
            get { return _company; }
        }
        public string realname
        {
            set { _realname = value; }
            get { return _realname; }
        }
        public DateTime CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int TotalCount
        {
            set { _totalcount = value; }
            get { return _totalcount; }
        }
        #endregion Model

    }

    #endregion
}
