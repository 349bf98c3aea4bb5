/*
 * Holds one notice with a title, content, creation time, a seen flag and two user ids, exposed
 * through plain get/set properties.
 */
using System; 
 

namespace Model
{
    /// <summary>
    /// TblNewsTips:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    public partial class TblNewsTips
    {
        public TblNewsTips()
        { }
        #region Model
        private int _newid;
        private string _title;
        private string _content;
        /// <summary>
        /// userid and optuserid are nullable, so an unset user reads null. Meanwhile issees reads 0
        /// and createtime reads DateTime.MinValue until assigned.
        /// </summary>
        private int? _userid;
        private int? _optuserid;
        private DateTime _createtime;
        /// <summary>
        /// issees is an int, not a bool, so any value can be stored; nothing here limits it to 0 or
        /// 1.
        /// </summary>
        private int _issees;
        public int issees
        {
            set { _issees = value; }
            get { return _issees; }
        }
        public DateTime createtime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        public int newid
        {
            set { _newid = value; }
            get { return _newid; }
        }
        public string title
        {
            set { _title = value; }
            get { return _title; }
        }
        public string content
        {
            set { _content = value; }
            get { return _content; }
        }
        public int? userid
        {
            set { _userid = value; }
            get { return _userid; }
        }
        public int? optuserid
        {
            set { _optuserid = value; }
            get { return _optuserid; }
        }
        #endregion Model

    }
}
