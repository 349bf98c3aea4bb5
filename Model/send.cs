/*
 * Holds one telephone entry for a task as serializable fields, where every field except teleid and
 * telephone is nullable.
 */
namespace Model
{
    using System;

    [Serializable]
    public class send
    {
        private int _teleid;
        private string _telephone;
        /// <summary>
        /// taskid, createtime and status are nullable, so an unset value reads null, and a stored 0
        /// or DateTime.MinValue stays distinguishable from a value that was never given.
        /// </summary>
        private int? _taskid;
        private DateTime? _createtime;
        private int? _status;
        public send()
        { }
        public int teleid
        {
            set { _teleid = value; }
            get { return _teleid; }
        }
        public string telephone
        {
            set { _telephone = value; }
            get { return _telephone; }
        }
        public int? taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public DateTime? createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int? status
        {
            set { this._status = value; }
            get { return this._status; }
        }
    }
}
