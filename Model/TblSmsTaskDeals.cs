/*
 * Holds one row of seven values: an id, a taskid stored as text, integer tasktype, dealflags and
 * userid, a descs string and a createtime, with properties that pass values straight to private
 * fields.
 */
using System;

namespace Model
{
    #region TblSmsTaskDeals

    /// <summary>
    /// TblSmsTaskDeals:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public class TblSmsTaskDeals
    {
        public TblSmsTaskDeals()
        { }

        #region Model



        private int _id;
        /// <summary>
        /// taskid is a string, while TblSmsTaskResend and mmslog keep TaskID as int, so matching
        /// rows across them needs a conversion.
        /// </summary>
        private string _taskid;
        private int _tasktype;
        private int _dealflags;
        private string _descs;
        private int _userid;
        /// <summary>
        /// An unassigned createtime reads as DateTime.MinValue, not null.
        /// </summary>
        private DateTime _createtime;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string taskid
        {
            set { _taskid = value; }
            get { return _taskid; }
        }
        public int tasktype
        {
            set { _tasktype = value; }
            get { return _tasktype; }
        }
        public int dealflags
        {
            set { _dealflags = value; }
            get { return _dealflags; }
        }
        public string descs
        {
            set { _descs = value; }
            get { return _descs; }
        }
        public int userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        #endregion Model

    }

    #endregion
}
