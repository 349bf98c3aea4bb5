/*
 * A serializable record that pairs a history string with an integer record id, the owning user's
 * id and an add time held as text. Each property reads or writes its backing field directly, with
 * no checks or conversion.
 */
using System;

namespace Model
{
    /// <summary>
    /// 用户历史
    /// </summary>
    [Serializable]
    public class NumberHistory
    {
        #region Models
        private int _id;
        private string _history;
        private int _userid;
        /// <summary>
        /// The add time is kept as a plain string, so nothing here parses it or enforces a date
        /// format.
        /// </summary>
        private string _adddate;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 历史
        /// </summary>
        public string History
        {
            set { _history = value; }
            get { return _history; }
        }
        /// <summary>
        /// 用户Id
        /// </summary>
        public int Userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public string AddDate
        {
            set { _adddate = value; }
            get { return _adddate; }
        }
        #endregion Models

    }
}
