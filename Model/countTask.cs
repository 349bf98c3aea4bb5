/*
 * Holds one row of per-user task counts, combining user identity (userid, account, company,
 * realname), interface identity (interfaceid, interfacename) and five int tallies. Each property
 * stores and returns its value as given, so the class does not check that success stays within
 * total or that allsuccess relates to alltotalsuccess.
 */
using System;

namespace Model
{
    /// <summary>
    /// ModEL counttask
    /// </summary>
    [Serializable]
    public class counttask
    {

        private int _userid;
        private string _company;
        private string _realname;
        private string _account;
        /// <summary>
        /// All five counters default to 0. A success of 30 with a total of 50 is kept exactly as
        /// assigned, and a ratio such as 30 / 50 = 0.6 must be computed by the caller with
        /// non-integer arithmetic, because int division would give 0.
        /// </summary>
        private int _tasknum;
        private int _total;
        private int _success;

        private int _interfaceid;
        private string _interfacename;

        private int _allsuccess;
        private int _alltotalsuccess;
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int allsuccess
        {

            set { _allsuccess = value; }
            get { return _allsuccess; }

        }

        public int alltotalsuccess
        {

            set { _alltotalsuccess = value; }
            get { return _alltotalsuccess; }

        }

        public int interfaceid
        {

            set { _interfaceid = value; }
            get { return _interfaceid; }

        }

        public string interfacename
        {

            set { _interfacename = value; }
            get { return _interfacename; }

        }
        public string account
        {
            set { _account = value; }
            get { return _account; }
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
        public int tasknum
        {
            set { _tasknum = value; }
            get { return _tasknum; }
        }
        public int total
        {
            set { _total = value; }
            get { return _total; }
        }
        public int success
        {
            set { _success = value; }
            get { return _success; }
        }






    }
}
