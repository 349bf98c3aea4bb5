/*
 * Holds one row of repeat-status data for a task: an id, taskid and userid, four status strings,
 * an isdeals flag, an ismms flag and two timestamps. Every value passes through its property
 * without conversion or checks, so times stay as text and statuses are whatever strings were
 * assigned.
 */
using System;

namespace Model
{
    /// <summary>
    /// Modelt Tbltaskstatusrepeat
    /// </summary>
    [Serializable]
    public class Tbltaskstatusrepeat
    {

        private int _id;
        private int _taskid;
        private int _userid;
        /// <summary>
        /// createtime and updatetime are strings, so sorting or comparing them follows text rules,
        /// not date rules, unless the caller parses them first.
        /// </summary>
        private string _createtime;
        private string _status10;
        private string _status20;
        private string _status2;
        private string _status0;
        private int _isdeals;
        private string _updatetime;
        /// <summary>
        /// The explicit 0 equals the int default, the same start _isdeals gets without an
        /// initializer; both are ints, so values other than 0 and 1 are accepted.
        /// </summary>
        private int _ismms = 0;
        public int ismms
        {
            set { _ismms = value; }
            get { return _ismms; }
        }

        public string updatetime
        {
            set { _updatetime = value; }
            get { return _updatetime; }
        }


        public int isdeals
        {
            set { _isdeals = value; }
            get { return _isdeals; }
        }
        public string status0
        {
            set { _status0 = value; }
            get { return _status0; }
        }
        public string status2
        {
            set { _status2 = value; }
            get { return _status2; }
        }
        public string status20
        {
            set { _status20 = value; }
            get { return _status20; }
        }
        public string status10
        {
            set { _status10 = value; }
            get { return _status10; }
        }
        public string createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }


    }
}
